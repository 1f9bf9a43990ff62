// Stand-in for the Unity engine: animator flags, sound, mesh, material and PNG textures.
using System;
using System.Collections.Generic;
using StbImageSharp;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

        /// <summary>
        /// Stores a flag under any name. Unity's Animator instead warns that the parameter does not
        /// exist unless the controller defines it.
        /// </summary>
        public void SetBool(string name, bool value)
        {
            m_Bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return m_Bools.TryGetValue(name, out bool value) && value;
        }
    }

    // Stands in for the speaker: a clip that starts prints one line.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("[audio] " + clip);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("[audio] " + clip);
        }
    }

    // A named placeholder: no sound data.
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class MeshRenderer : Behaviour
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Texture2D : Object
    {
        Color[] m_Pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            m_Pixels = new Color[width * height];
        }

        public int width { get; private set; }
        public int height { get; private set; }

        // Bottom row first.
        public Color[] GetPixels()
        {
            return (Color[])m_Pixels.Clone();
        }

        public void SetPixels(Color[] colors)
        {
            m_Pixels = (Color[])colors.Clone();
        }

        internal void Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public static class ImageConversion
    {
        /// <summary>
        /// Returns true whenever FromMemory returns, whereas Unity's LoadImage returns false for
        /// data it cannot decode.
        /// </summary>
        public static bool LoadImage(this Texture2D texture, byte[] data)
        {
            ImageResult image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
            var pixels = new Color[image.Width * image.Height];
            for (int i = 0; i < pixels.Length; i++)
            {
                int at = ((image.Height - 1 - i / image.Width) * image.Width + i % image.Width) * 4;
                pixels[i] = new Color(image.Data[at] / 255f, image.Data[at + 1] / 255f, image.Data[at + 2] / 255f, image.Data[at + 3] / 255f);
            }
            texture.Resize(image.Width, image.Height);
            texture.SetPixels(pixels);
            return true;
        }
    }
}
