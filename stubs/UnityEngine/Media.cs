// Stand-in for the Unity engine's animation, camera, rendering and audio (Animator, Camera, Renderer, Material,
// AudioClip, AudioSource): they keep their values, nothing is drawn and no sound is heard. An AudioClip is a name
// with no sound data, a blank placeholder; PlayClipAtPoint prints "sound <clip name>".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetInteger(string name, int value) { integers[name] = value; }
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
        public float aspect = 16f / 9;
    }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material material = new Material();

        /// <summary>
        /// A box at the object's position, its lossy scale as size.
        /// </summary>
        public Bounds bounds { get { return transform.Box(Vector3.one); } }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake;
        float level = 1;

        /// <summary>
        /// Held within 0..1.
        /// </summary>
        public float volume
        {
            get { return level; }
            set { level = Math.Clamp(value, 0, 1); }
        }

        public void Play() { }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { Console.WriteLine("sound " + clip.name); }
    }
}
