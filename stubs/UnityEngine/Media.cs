// Engine stand-in: renderers, sprites, cameras, animators and audio keep their state only; there
// is no screen or sound device here. Missing art and sound are blank placeholders.

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Camera : Behaviour { }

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
        public bool isPlaying { get; private set; }
        public AudioClip lastPlayed { get; private set; }
        public void Play() { isPlaying = true; lastPlayed = clip; }
        public void PlayOneShot(AudioClip c) { isPlaying = true; lastPlayed = c; }
        public void PlayOneShot(AudioClip c, float volumeScale) => PlayOneShot(c);
        public void PlayScheduled(double time) => Play();
        public void Stop() { isPlaying = false; }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>One scene only; the namespace is imported by the game's scripts.</summary>
    public static class SceneManager { }
}

namespace UnityEngine.Assertions
{
    /// <summary>Imported by the game's scripts; no assertion is called.</summary>
    public static class Assert { }
}
