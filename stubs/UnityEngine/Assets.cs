// Stand-in for the Unity engine: cameras, renderers, textures, fonts, sounds and web forms as
// plain state. There is no renderer and no sound device.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
    }

    public class Material : Object
    {
        public Color color;
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat
    {
        RGB24
    }

    public class Texture2D : Texture
    {
        byte[] pixels;

        // A blank placeholder: the art is missing.
        public Texture2D() : this(64, 64, TextureFormat.RGB24, false)
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        // Nothing is rendered, so the screen reads back blank.
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        // The raw pixels stand for the encoded image.
        public byte[] EncodeToPNG()
        {
            return (byte[])pixels.Clone();
        }
    }

    public class Font : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void PlayOneShot(AudioClip sound)
        {
        }
    }

    public class WWWForm
    {
        // Field name and value; a binary field's value is its bytes.
        public readonly List<KeyValuePair<string, object>> fields = new List<KeyValuePair<string, object>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, object>(fieldName, value));
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName)
        {
            fields.Add(new KeyValuePair<string, object>(fieldName, contents));
        }
    }
}
