// Stand-in for the Unity engine: rendering, animation and audio kept as data (not Unity's code).
// Nothing is drawn and no sound is played; the host and tests read what would be shown.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Vector2 mainTextureOffset;
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; mainTextureOffset = source.mainTextureOffset; }
    }

    public class Sprite : Object { }

    public class Renderer : Behaviour
    {
        Material materialField;
        public Material material { get => materialField ??= new Material(); set => materialField = value; }
        public Material sharedMaterial { get => material; set => material = value; }
        public string sortingLayerName = "Default";
        public int sortingOrder;
        public int sortingLayerID;
        public virtual Bounds bounds => new Bounds { center = transform.position, extents = Vector3.zero };
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
        public bool flipX, flipY;
        /// <summary>A sprite is one unit square, scaled by its transform.</summary>
        public override Bounds bounds
        {
            get { var s = transform.lossyScale; return new Bounds { center = transform.position, extents = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), 0) / 2 }; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic = true;
        public Color backgroundColor = Color.black;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    /// <summary>An animator with no clips: parameters are kept, and the state is what the host sets with Play.</summary>
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>Every trigger set, in order.</summary>
        public List<string> triggers = new List<string>();
        string state = "";
        public float speed = 1f;

        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out var v) ? v : 0;
        public void Play(string stateName) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = state };

        internal override void Cloned()
        {
            bools = new Dictionary<string, bool>(bools);
            floats = new Dictionary<string, float>(floats);
            ints = new Dictionary<string, int>(ints);
            triggers = new List<string>(triggers);
        }
    }

    public class AudioClip : Object
    {
        public float length;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>An audio source with no device: it keeps whether it would be playing.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute, playOnAwake = true;
        public float volume = 1f, pitch = 1f;
        bool playing, paused;
        public bool isPlaying => playing && !paused;

        public void Play() { playing = true; paused = false; }
        public void Stop() { playing = false; paused = false; }
        public void Pause() { paused = true; }
        public void UnPause() { paused = false; }
        public void PlayOneShot(AudioClip c, float volumeScale = 1f) => lastClipAtPoint = c;

        /// <summary>The clip PlayClipAtPoint played last, and how many it has played.</summary>
        public static AudioClip lastClipAtPoint;
        public static int clipsPlayedAtPoint;
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) => PlayClipAtPoint(c, position, 1f);
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { lastClipAtPoint = c; clipsPlayedAtPoint++; }
        internal static void Reset() { lastClipAtPoint = null; clipsPlayedAtPoint = 0; }
    }
}
