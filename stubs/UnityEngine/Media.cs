// Stand-in for Unity's camera, renderers, sprites and audio. Art is a named placeholder; a sound
// that plays prints "sound NAME".
using System;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    // Orthographic, looking along +z; its aspect is the screen's.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

        float HalfWidth => orthographicSize * Screen.width / Screen.height;

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 eye = transform.position;
            return new Vector3((p.x - eye.x) / (2 * HalfWidth) + 0.5f, (p.y - eye.y) / (2 * orthographicSize) + 0.5f, p.z - eye.z);
        }

        public Ray ScreenPointToRay(Vector3 point)
        {
            Vector3 eye = transform.position;
            Vector3 origin = new Vector3(eye.x + (point.x / Screen.width - 0.5f) * 2 * HalfWidth, eye.y + (point.y / Screen.height - 0.5f) * 2 * orthographicSize, eye.z);
            return new Ray(origin, new Vector3(0, 0, 1));
        }
    }

    public class AudioSource : Behaviour
    {
        // Set by the host: the clip's length in seconds, looping, and playing when enabled.
        public float clipLength = 1;
        public bool loop, playOnAwake;
        bool playing;
        double endsAt;

        public bool isPlaying => playing && (loop || Engine.now < endsAt);

        public void Play()
        {
            if (!enabled || !gameObject.activeInHierarchy)
                return;
            Console.WriteLine("sound " + name);
            playing = true;
            endsAt = Engine.now + clipLength;
        }

        public void Stop() => playing = false;

        void OnEnable()
        {
            if (playOnAwake)
                Play();
        }

        void OnDisable() => Stop();
    }
}
