// Stand-in for the game engine's transforms, camera and rendering state, written from what src/
// calls of them. It keeps positions and rotations through the hierarchy and draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => _parent; set => SetParent(value, true); }
        public Transform root => _parent is null ? this : _parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        Vector3 lossyScale => _parent is null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

        public Vector3 position
        {
            get => _parent is null ? localPosition : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, localPosition);
            set => localPosition = _parent is null ? value : Vector3.Scale(Inverse(_parent.lossyScale), Quaternion.Inverse(_parent.rotation) * (value - _parent.position));
        }

        public Quaternion rotation
        {
            get => _parent is null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;

        static Vector3 Inverse(Vector3 s) => new Vector3(1 / s.x, 1 / s.y, 1 / s.z);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (_parent is null) Engine.roots.Remove(gameObject); else _parent.children.Remove(this);
            _parent = p;
            if (p is null) Engine.roots.Add(gameObject); else p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
            Engine.Refresh(gameObject);
        }

        public void Translate(Vector3 v) => position += rotation * v;

        public void Translate(Vector3 v, Space space) => position += space == Space.World ? v : rotation * v;

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

        public void RotateAround(Vector3 point, Vector3 axis, float degrees)
        {
            Quaternion q = Quaternion.AngleAxis(degrees, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 target)
        {
            Vector3 dir = target - position;
            if (dir.magnitude > 1e-6f) rotation = Quaternion.LookRotation(dir, Vector3.up);
        }

        /// <summary>
        /// A child by its path of names, inactive ones included.
        /// </summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part && !c.destroyed);
                if (t is null) return null;
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed at 1920 by 1080 and can be assigned. In Unity, Screen.width and
        /// Screen.height are read-only and report the real screen.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public class Camera : Behaviour
    {
        internal static List<Camera> all = new List<Camera>();

        public bool orthographic;
        public float orthographicSize = 5;
        public float fieldOfView = 60;

        public static Camera main => all.FirstOrDefault(c => c.gameObject.tag == "MainCamera");

        void OnEnable() => all.Add(this);
        void OnDisable() => all.Remove(this);

        float aspect => (float)Screen.width / Screen.height;

        /// <summary>
        /// Half the view's height at distance z: the same at every distance when orthographic.
        /// </summary>
        float HalfHeight(float z) => orthographic ? orthographicSize : MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2) * z;

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = HalfHeight(local.z);
            return new Vector3(0.5f + local.x / (2 * h * aspect), 0.5f + local.y / (2 * h), local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = HalfHeight(p.z);
            Vector3 local = new Vector3((p.x / Screen.width - 0.5f) * 2 * h * aspect, (p.y / Screen.height - 0.5f) * 2 * h, p.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Behaviour
    {
        List<Material> own = new List<Material> { new Material() };

        public Material material { get => own[0]; set => own[0] = value; }

        /// <summary>
        /// A new array each time, of the renderer's own materials; assigning replaces them.
        /// </summary>
        public Material[] materials { get => own.ToArray(); set => own = value.ToList(); }

        /// <summary>
        /// This stub tests only the object's position against the main camera's view. Unity judges
        /// visibility from the renderer's bounds against any camera.
        /// </summary>
        public bool isVisible
        {
            get
            {
                if (!enabled || !gameObject.activeInHierarchy || Camera.main is null) return false;
                Vector3 v = Camera.main.WorldToViewportPoint(transform.position);
                return v.z > 0 && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
            }
        }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class Sprite : Object
    {
        public Bounds bounds;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    /// <summary>
    /// The glow around an object; scripts find it by its name and switch it through enabled.
    /// </summary>
    public class Halo : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Nothing is played. isPlaying stays true until Stop, whereas in Unity it turns false when
        /// the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    /// <summary>
    /// Clips are art: the scene gives each state a length, the event called at its end and the
    /// state that follows. The first state plays when the object is enabled.
    /// </summary>
    public class Animator : Behaviour
    {
        class State
        {
            public string name, endEvent, next;
            public float length;
        }

        readonly List<State> states = new List<State>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        State current;
        float time;

        public void AddState(string name, float length, string endEvent = null, string next = null) =>
            states.Add(new State { name = name, length = length, endEvent = endEvent, next = next });

        /// <summary>
        /// Both calls jump straight to the named state. Unity sets a trigger parameter for the
        /// controller's transitions, and CrossFade blends over the given seconds.
        /// </summary>
        public void SetTrigger(string name) => Play(name);
        public void CrossFade(string name, float seconds) => Play(name);
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;

        void Play(string name)
        {
            current = states.FirstOrDefault(s => s.name == name);
            time = 0;
        }

        void OnEnable() => Play(states.FirstOrDefault()?.name);

        void Update()
        {
            if (current is null) return;
            time += Time.deltaTime;
            if (time < current.length) return;
            State ended = current;
            current = null;
            if (ended.endEvent != null) gameObject.SendMessage(ended.endEvent);
            if (ended.next != null && current is null) Play(ended.next);
        }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1;
        public bool loop;
        float startSpeed, lifetimeMultiplier = 1, playedAt;
        bool playing;

        public MainModule main => new MainModule { system = this };

        public struct MainModule
        {
            internal ParticleSystem system;

            public MinMaxCurve startSpeed { get => system.startSpeed; set => system.startSpeed = value.constant; }
            public float startLifetimeMultiplier { get => system.lifetimeMultiplier; set => system.lifetimeMultiplier = value; }
        }

        public struct MinMaxCurve
        {
            public float constant;

            public static implicit operator MinMaxCurve(float f) => new MinMaxCurve { constant = f };
        }

        void OnEnable()
        {
            playing = true;
            playedAt = Time.time;
        }

        /// <summary>
        /// Aliveness here ends duration seconds after enabling unless the system loops. Unity also
        /// waits for emitted particles to die, and the stored lifetime multiplier plays no part in
        /// this check.
        /// </summary>
        bool SelfAlive => playing && gameObject.activeInHierarchy && (loop || Time.time - playedAt < duration);

        IEnumerable<ParticleSystem> Family(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };

        public bool IsAlive(bool withChildren = true) => Family(withChildren).Any(p => p.SelfAlive);

        public void Stop(bool withChildren = true)
        {
            foreach (ParticleSystem p in Family(withChildren)) p.playing = false;
        }
    }
}
