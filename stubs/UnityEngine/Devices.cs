// Stand-in for the devices Unity drives, which are not rebuilt here: audio (AudioSource and
// AudioClip keep their state; starting a clip prints one line naming it) and the renderer
// (Renderer, Material, Light, ParticleSystem, TextMesh, Texture2D and Sprite keep their values).
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, time, spatialBlend, minDistance = 1f, maxDistance = 500f, dopplerLevel = 1f;
        public bool loop, mute;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Pause or Stop, even for a clip that does not loop; in
            // Unity it turns false once such a clip ends.
            isPlaying = clip != null;
            if (clip) Console.WriteLine("[audio] " + clip.name + (loop ? " (loop)" : ""));
        }
        public void PlayOneShot(AudioClip oneShot, float volumeScale)
        {
            if (oneShot) Console.WriteLine("[audio] " + oneShot.name + " at " + volumeScale.ToString("0.##"));
        }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }

    public class Material
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
        public void SetTextureOffset(string name, Vector2 value) { mainTextureOffset = value; }
    }

    public class Renderer : Component
    {
        Material own;
        /// <summary>
        /// A first read makes a fresh white Material; Unity instead returns a copy of the
        /// renderer's shared material.
        /// </summary>
        public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1f, startSpeed = 5f, startLifetime = 5f;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Clear() { }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { rect = rect, name = texture.name }; }
    }
}
