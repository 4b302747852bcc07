// Engine stand-in: renderers, sprites, cameras, animators and audio keep their state only; there
// is no screen or sound device here. Missing art and sound are blank placeholders.
using System;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Material : Object { public Color color = Color.white; public Vector2 mainTextureOffset; }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
    }

    public class Camera : Behaviour
    {
        public static Camera main { get { foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) return go.GetComponent<Camera>(); return null; } }
        public float orthographicSize = 5f;
    }

    /// <summary>Plays no animation. Given an event name and a frame count (the scene's animation
    /// event), it sends that message to its object when the count runs out.</summary>
    public class Animator : Behaviour
    {
        public string eventName;
        public int eventFrames;
        int elapsed;
        public float speed = 1f;
        internal override void EngineUpdate()
        {
            if (string.IsNullOrEmpty(eventName)) return;
            if (++elapsed == eventFrames) gameObject.SendMessage(eventName);
        }
        public void SetTrigger(string name) { }
        public void SetBool(string name, bool value) { }
        public void Play(string state) { }
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public static class AudioSettings
    {
        public static double dspTime => Time.unscaledTime;
    }

    /// <summary>Keeps what is playing and at what volume.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake;
        public bool isPlaying { get; private set; }
        public AudioClip lastPlayed { get; private set; }
        public void Play() { isPlaying = true; lastPlayed = clip; }
        public void PlayOneShot(AudioClip c) { isPlaying = true; lastPlayed = c; }
        public void PlayOneShot(AudioClip c, float volumeScale) => PlayOneShot(c);
        public void PlayScheduled(double time) => Play();
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = "Main" };
        public static void LoadScene(string name) => Debug.LogWarning("LoadScene " + name + ": one scene only");
    }
}

namespace UnityEngine.Assertions
{
    public static class Assert
    {
        public static void IsTrue(bool condition) { if (!condition) throw new Exception("Assertion failed"); }
        public static void IsNotNull(object value) { if (value == null) throw new Exception("Assertion failed: null"); }
    }
}
