// Stand-in for the game engine's physics, written from what src/ calls of it: rigidbodies move by
// their velocity, colliders that come to overlap get their collision or trigger message, rays find
// colliders by layer. Not the engine itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;

        void OnEnable() => Physics.colliders.Add(this);
        void OnDisable() => Physics.colliders.Remove(this);

        internal virtual Vector3 Closest(Vector3 p) => transform.position;
        internal virtual float Radius => 0;
        internal bool Contains(Vector3 p) => Vector3.Distance(Closest(p), p) <= Radius;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float Radius
        {
            get
            {
                Vector3 s = transform.localScale;
                for (Transform p = transform.parent; p != null; p = p.parent) s = Vector3.Scale(s, p.localScale);
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    /// <summary>
    /// An axis-aligned box of size around its object's position, for walls.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 Closest(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(Math.Clamp(p.x, c.x - size.x / 2, c.x + size.x / 2),
                Math.Clamp(p.y, c.y - size.y / 2, c.y + size.y / 2),
                Math.Clamp(p.z, c.z - size.z / 2, c.z + size.z / 2));
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        void OnEnable() => Physics.bodies.Add(this);
        void OnDisable() => Physics.bodies.Remove(this);

        public void AddForce(Vector3 force, ForceMode mode) => velocity += force * Time.fixedDeltaTime;
    }

    public static class Physics
    {
        internal static List<Collider> colliders = new List<Collider>();
        internal static List<Rigidbody> bodies = new List<Rigidbody>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        internal static void Reset()
        {
            colliders.Clear();
            bodies.Clear();
            touching.Clear();
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 onA = a.Closest(b.transform.position);
            return Vector3.Distance(b.Closest(onA), onA) < a.Radius + b.Radius;
        }

        /// <summary>
        /// One fixed step: bodies move, and each pair of colliders that has just come to overlap
        /// is told, both sides, by a trigger message where either is a trigger.
        /// </summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody b in bodies.ToArray()) b.transform.position += b.velocity * dt;
            Collider[] all = colliders.ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
            {
                for (int j = i + 1; j < all.Length; j++)
                {
                    if (!Overlap(all[i], all[j])) continue;
                    now.Add((all[i], all[j]));
                    if (!touching.Contains((all[i], all[j]))) entered.Add((all[i], all[j]));
                }
            }
            touching = now;
            foreach ((Collider a, Collider b) in entered)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    a.gameObject.SendMessage("OnTriggerEnter", b);
                    b.gameObject.SendMessage("OnTriggerEnter", a);
                }
                else
                {
                    a.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject });
                    b.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject });
                }
            }
        }

        /// <summary>
        /// Whether the ray meets a collider on the mask's layers within maxDistance; as in the
        /// engine, a collider that holds the origin is not met.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            Vector3 dir = direction.normalized;
            foreach (Collider c in colliders.Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && !c.Contains(origin)))
            {
                for (float d = 0; d <= maxDistance; d += 0.05f)
                {
                    if (c.Contains(origin + dir * d)) return true;
                }
            }
            return false;
        }
    }

    public struct LayerMask
    {
        static readonly string[] names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "bullet", "enemy", "enemyBullet", "bomb", "food", "water", "asteroid", "cor_enemyBullet",
            "op_enemy", "op_bomb", "electric"
        };

        public static int NameToLayer(string name) => name == "" ? -1 : Array.IndexOf(names, name);
        public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] : "";
    }
}
