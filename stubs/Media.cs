// Stand-in for Unity's animation, audio and rendering (UnityEngine) and for its bridge to Android's
// Java (AndroidJavaClass, AndroidJavaObject): they keep what the scripts set, and print what would be
// heard or handed to Android.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object { }
    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Material : Object { }

    public class Renderer : Behaviour
    {
        public Material material;
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public bool applyRootMotion = true;
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object value) ? (float)value : 0; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object value) && (bool)value; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }
    }

    public enum PlayMode { StopAll }

    /// <summary>The legacy animation component: it plays the clip that was last cross-faded.</summary>
    public class Animation : Behaviour
    {
        string playing;
        public bool IsPlaying(string name) { return playing == name; }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { playing = animation; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1, panStereo;
        public void Play() { Debug.Log("play: " + clip); }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { Debug.Log("sound: " + clip); }
    }

    /// <summary>Each call prints "android: CLASS.METHOD(ARGUMENTS)", a field "android: CLASS.FIELD"; what it gives back is named after that member.</summary>
    public class AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public T Call<T>(string methodName, params object[] args) { return Send<T>(methodName, args); }
        public void Call(string methodName, params object[] args) { Send<object>(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Send<T>(methodName, args); }
        public T GetStatic<T>(string fieldName) { return Send<T>(fieldName, null); }
        public override string ToString() { return className; }

        T Send<T>(string member, object[] args)
        {
            Debug.Log("android: " + className + "." + member + (args == null ? "" : "(" + string.Join(", ", args) + ")"));
            string result = className + "." + member;
            return (T)(typeof(T) == typeof(string) ? result : (object)new AndroidJavaObject(result));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
