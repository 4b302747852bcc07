// Engine stand-in: Unity's Input, with the project's input settings (named buttons and axes
// mapped to keys). Keys come from the start: those held in this frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, KeypadEnter = 271,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
        JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), previous = new HashSet<KeyCode>(), pending = new HashSet<KeyCode>();
        static bool freshPress;

        /// <summary>The project's input settings: each named button and its key.</summary>
        static readonly Dictionary<string, KeyCode> buttons = new Dictionary<string, KeyCode>
        {
            ["Shot (keyboard)"] = KeyCode.Z,
            ["Slow Move (keyboard)"] = KeyCode.X,
            ["Quit Game (keyboard)"] = KeyCode.Escape,
            ["Retry Game(keyboard)"] = KeyCode.R,
            ["Shot (joystick)"] = KeyCode.JoystickButton0,
            ["UI Cancel"] = KeyCode.JoystickButton1,
            ["Slow Move (joystick)"] = KeyCode.JoystickButton2,
            ["Quit Game (joystick)"] = KeyCode.JoystickButton6,
            ["Retry Game (joystick)"] = KeyCode.JoystickButton7,
        };
        /// <summary>Keyboard axes: negative and positive keys. Joystick axes have no keys.</summary>
        static readonly Dictionary<string, (KeyCode neg, KeyCode pos)> axes = new Dictionary<string, (KeyCode, KeyCode)>
        {
            ["Move LeftRight (keyboard)"] = (KeyCode.LeftArrow, KeyCode.RightArrow),
            ["Move UpDown (keyboard)"] = (KeyCode.DownArrow, KeyCode.UpArrow),
            ["Horizontal"] = (KeyCode.LeftArrow, KeyCode.RightArrow),
            ["Vertical"] = (KeyCode.DownArrow, KeyCode.UpArrow),
        };

        /// <summary>From the next frame on, these keys are held; the first of those frames presses them anew.</summary>
        public static void SetKeys(params KeyCode[] keys)
        {
            pending = new HashSet<KeyCode>(keys);
            freshPress = true;
        }
        /// <summary>Text typed in the next frame (Input.inputString).</summary>
        public static void Type(string text) { pendingText = text ?? ""; }
        static string pendingText = "";
        public static string inputString { get; private set; } = "";
        internal static void Advance()
        {
            inputString = pendingText;
            pendingText = "";
            previous = freshPress ? new HashSet<KeyCode>() : held;
            held = pending;
            freshPress = false;
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !previous.Contains(key);
        public static bool anyKeyDown { get { foreach (KeyCode k in held) if (!previous.Contains(k)) return true; return false; } }

        static KeyCode Button(string name) =>
            buttons.TryGetValue(name, out KeyCode k) ? k : throw new ArgumentException("Input Button " + name + " is not setup.");
        public static bool GetButton(string name) => GetKey(Button(name));
        public static bool GetButtonDown(string name) => GetKeyDown(Button(name));

        public static float GetAxisRaw(string name)
        {
            if (axes.TryGetValue(name, out var a)) return (GetKey(a.pos) ? 1f : 0f) - (GetKey(a.neg) ? 1f : 0f);
            if (name.Contains("(joystick")) return 0f;
            throw new ArgumentException("Input Axis " + name + " is not setup.");
        }
        /// <summary>
        /// Unlike Unity, which smooths keyboard axes toward their target over several frames, this
        /// stub returns the raw value at once, so GetAxis jumps straight to -1, 0 or 1.
        /// </summary>
        public static float GetAxis(string name) => GetAxisRaw(name);
    }
}
