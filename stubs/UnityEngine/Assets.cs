// Stand-ins for Unity's asset and device types src touches (Texture2D, Sprite, Material, Font, AudioClip,
// AudioSource, Animator, Rigidbody2D, Handheld, AndroidJavaObject/Proxy, Inspector attributes),
// written for this project. They hold state and do nothing else: no pixels, sound, physics or Java.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3 }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        // Keeps the size; the image bytes are not decoded.
        public bool LoadImage(byte[] data) => true;
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite();
    }

    // Setters replace the table instead of changing it, so an Instantiate copy (shallow) keeps its own values.
    public class Material : Object
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => floats = new Dictionary<string, float>(floats) { [name] = value };
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
    }

    public class Font : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public float panStereo { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
    }

    // (SetInteger replaces its table too.)
    public class Animator : Behaviour
    {
        Dictionary<string, int> ints = new Dictionary<string, int>();

        public float speed { get; set; } = 1f;
        public void SetInteger(string name, int value) => ints = new Dictionary<string, int>(ints) { [name] = value };
        public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
    }

    public class Rigidbody2D : Component
    {
        // Forces are added up, not simulated.
        public Vector2 totalForce { get; private set; }
        public void AddForce(Vector2 force) => totalForce += force;
    }

    public static class Handheld
    {
        public static void Vibrate() { }
    }

    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) => default(T);
        public void Dispose() { }
    }

    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface) { }
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    public class HideInInspector : Attribute { }
}
