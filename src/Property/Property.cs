/*
 * Keeps a static pointer to the most recently awakened instance, so GetInstance returns null
 * before any Awake; exposes logging-output and input-check flags plus a fixed log level.
 */
using UnityEngine;

namespace Property
{
    public class Property : MonoBehaviour
    {
        public static Property _Property;

        void Awake()
        {
            _Property = this;
        }

        public static Property GetInstance()
        {
            return _Property;
        }
        
        
        public const int LOG_LEVEL_NOW = 3;

        public bool IS_OUTPUT_CONSOLE;
        public bool IS_OUTPUT_LOCAL_LOG;
        public bool IS_OUTPUT_SERVER_LOG;
        public bool IS_INPUT_CHECK;

    }
}
