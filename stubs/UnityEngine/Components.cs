// Stand-in for the Unity engine, not the engine itself: the components that the game's scripts
// use. Sound, animation and drawing are not simulated; their values are kept, and starting a sound,
// setting an animator parameter or a text prints a line.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }
    public class Material : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool isPlaying { get; private set; }
        bool Audible => enabled && gameObject.activeInHierarchy;

        public void Play()
        {
            if (!Audible) return;
            isPlaying = true;
            Engine.Log($"sound {name}: {clip?.name}");
        }
        public void PlayOneShot(AudioClip clip) { if (Audible) Engine.Log($"sound {name}: {clip?.name}"); }
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        void Set(string key, object value) { values[key] = value; Engine.Log($"anim {name}: {key} = {value}"); }
        public void SetBool(string name, bool value) => Set(name, value);
        public void SetFloat(string name, float value) => Set(name, value);
        public bool GetBool(string name) => values.TryGetValue(name, out object v) && (bool)v;
        public float GetFloat(string name) => values.TryGetValue(name, out object v) ? (float)v : 0;
    }

    /// <summary>A box of the set size around its object's position.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);
        internal Vector3 Min => transform.position - size / 2;
        internal Vector3 Max => transform.position + size / 2;

        internal bool Overlaps(Collider o, Vector3 offset)
        {
            Vector3 a = Min + offset, b = Max + offset, c = o.Min, d = o.Max;
            return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
        }
    }

    public class MeshCollider : Collider { }

    public class CharacterController : Collider
    {
        /// <summary>Moves only while enabled, and not into a collider that is not a trigger.</summary>
        public void Move(Vector3 motion)
        {
            if (enabled && gameObject.activeInHierarchy && Physics.Blocker(this, motion) == null) transform.position += motion;
        }
    }

    /// <summary>Falls under gravity while not kinematic.</summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        internal float speed;
        internal Collider contact;
    }

    public class Camera : Behaviour { public float fieldOfView = 60; }
    public class Light : Behaviour { }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
        public Material material;
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component { public float value; }
    public class RawImage : Component { public Color color; }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        string _text = "";
        public string text
        {
            get => _text;
            set { _text = value; UnityEngine.Engine.Log($"text {name}: \"{value.Replace("\n", "\\n")}\""); }
        }
    }
}
