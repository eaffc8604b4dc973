// Stand-ins for Unity's asset and device types src touches (Texture2D, Sprite, Material, Font, AudioClip,
// AudioSource, Animator, Rigidbody2D, Handheld, AndroidJavaObject/Proxy, Inspector attributes),
// written for this project. They hold state and do nothing else: no pixels, sound, physics or Java.
using System;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3 }

    /// <summary>
    /// Unity's LoadImage resizes the texture to the decoded image and returns false for data it
    /// cannot read, but here it always returns true.
    /// </summary>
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

    public class Material : Object
    {
        public void SetFloat(string name, float value) { }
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
        bool m_paused;

        public void Play() { isPlaying = true; m_paused = false; }
        public void Stop() { isPlaying = false; m_paused = false; }
        public void Pause() { m_paused = isPlaying; isPlaying = false; }
        public void UnPause() { isPlaying |= m_paused; m_paused = false; }
    }

    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;
        public void SetInteger(string name, int value) { }
    }

    public class Rigidbody2D : Component
    {
        public void AddForce(Vector2 force) { }
    }

    public static class Handheld
    {
        public static void Vibrate() { }
    }

    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string methodName, params object[] args) { }
        /// <summary>
        /// Gives default(T) without calling Java, whereas Unity returns the Java method's result.
        /// </summary>
        public T Call<T>(string methodName, params object[] args) => default(T);
    }

    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface) { }
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class HideInInspector : Attribute { }
}
