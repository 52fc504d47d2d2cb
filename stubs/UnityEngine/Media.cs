// Stand-in for the Unity engine: rendering, animation and audio kept as data (not Unity's code).
// Nothing is drawn and no sound is played; the host and tests read what would be shown.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Vector2 mainTextureOffset;
        public Color color = Color.white;
    }

    public class Renderer : Behaviour
    {
        Material materialField;
        public Material material { get => materialField ??= new Material(); set => materialField = value; }
        public string sortingLayerName = "Default";
        public int sortingOrder;
        public int sortingLayerID;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        /// <summary>A sprite is one unit square, scaled by its transform.</summary>
        public Bounds bounds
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
        /// <summary>Every trigger set, in order.</summary>
        public List<string> triggers = new List<string>();
        string state = "";

        public void SetTrigger(string name) => triggers.Add(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetFloat(string name, float value) => floats[name] = value;
        public void Play(string stateName) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = state };

        internal override void Cloned()
        {
            bools = new Dictionary<string, bool>(bools);
            floats = new Dictionary<string, float>(floats);
            triggers = new List<string>(triggers);
        }
    }

    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name };
    }

    /// <summary>An audio source with no device: it keeps whether it would be playing.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public float volume = 1f;
        bool playing, paused;
        public bool isPlaying => playing && !paused;

        public void Play() { playing = true; paused = false; }
        public void Stop() { playing = false; paused = false; }
        public void Pause() { paused = true; }
        public void UnPause() { paused = false; }

        /// <summary>The clip PlayClipAtPoint played last.</summary>
        public static AudioClip lastClipAtPoint;
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) => PlayClipAtPoint(c, position, 1f);
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) => lastClipAtPoint = c;
        internal static void Reset() => lastClipAtPoint = null;
    }
}
