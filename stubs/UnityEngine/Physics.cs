// Stand-in for the Unity engine (not Unity itself): trigger colliders in the screen's plane.
// Each frame every pair of enabled colliders on active objects is tested; a new overlap calls
// OnTriggerEnter on both objects' scripts and an ended one OnTriggerExit.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        static int count;
        internal readonly int id = ++count;
        public bool enabled = true;
        public Vector3 center;
        internal Vector3 worldCenter { get { return transform.TransformPoint(center); } }
        internal bool live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal float worldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal Vector3 half { get { Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), 0); } }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    internal static class Physics
    {
        internal static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

        internal static void Step()
        {
            List<Collider> all = Engine.AllObjects().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.live).OrderBy(c => c.id).ToList();
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (Overlap(all[i], all[j])) now.Add(Tuple.Create(all[i], all[j]));
            // Any two live colliders send these messages here, unlike Unity, which also needs a
            // collider marked as a trigger and a Rigidbody on one of the two objects.
            foreach (Tuple<Collider, Collider> p in now.Where(p => !touching.Contains(p)).ToArray()) Send(p, "OnTriggerEnter");
            foreach (Tuple<Collider, Collider> p in touching.Where(p => !now.Contains(p) && p.Item1.live && p.Item2.live).ToArray()) Send(p, "OnTriggerExit");
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Send(Tuple<Collider, Collider> p, string message)
        {
            foreach (Component c in p.Item1.gameObject.components.ToArray()) Engine.Call(c, message, p.Item2);
            foreach (Component c in p.Item2.gameObject.components.ToArray()) Engine.Call(c, message, p.Item1);
        }

        static bool Overlap(Collider a, Collider b)
        {
            if (a is BoxCollider && b is SphereCollider) return Overlap(b, a);
            Vector3 ca = a.worldCenter, cb = b.worldCenter;
            if (a is SphereCollider sa && b is SphereCollider sb)
                return new Vector3(ca.x - cb.x, ca.y - cb.y, 0).magnitude < sa.worldRadius + sb.worldRadius;
            BoxCollider bb = (BoxCollider)b;
            if (a is SphereCollider s)
            {
                Vector3 h = bb.half;
                float dx = ca.x - Mathf.Clamp(ca.x, cb.x - h.x, cb.x + h.x), dy = ca.y - Mathf.Clamp(ca.y, cb.y - h.y, cb.y + h.y);
                return dx * dx + dy * dy < s.worldRadius * s.worldRadius;
            }
            Vector3 ha = ((BoxCollider)a).half, hb = bb.half;
            return Math.Abs(ca.x - cb.x) < ha.x + hb.x && Math.Abs(ca.y - cb.y) < ha.y + hb.y;
        }
    }
}
