// Stand-in for the Unity engine (not the engine itself): plain box physics with no rotation, as
// the scripts use it: gravity and landing, trigger messages and a ray.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        private static int count;
        internal readonly int id = ++count;

        public Vector3 size = Vector3.one;
        public Vector3 center;
        public bool isTrigger;

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody rb) return rb;
                return null;
            }
        }

        internal (Vector3 min, Vector3 max) Box(Vector3 at)
        {
            var scale = transform.LossyScale;
            var middle = at + Vector3.Scale(scale, center);
            var half = Vector3.Scale(new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z)), size) * 0.5f;
            return (middle - half, middle + half);
        }

        internal (Vector3 min, Vector3 max) Box() => Box(transform.position);
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;

        public void MovePosition(Vector3 position) => transform.position = position;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        private const float Gravity = 9.81f;
        internal static readonly Dictionary<(int, int), (Collider, Collider)> overlaps = new Dictionary<(int, int), (Collider, Collider)>();

        private static List<Collider> Colliders() =>
            Engine.LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).ToList();

        private static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b, bool withY = true) =>
            a.min.x < b.max.x && b.min.x < a.max.x && a.min.z < b.max.z && b.min.z < a.max.z &&
            (!withY || a.min.y < b.max.y && b.min.y < a.max.y);

        internal static void Step()
        {
            var colliders = Colliders();
            foreach (var rb in colliders.Select(c => c.attachedRigidbody).Where(r => r != null && !r.isKinematic).Distinct().ToList())
            {
                var v = rb.velocity;
                v.y -= Gravity * Time.deltaTime;
                var position = rb.transform.position + v * Time.deltaTime;
                var body = rb.gameObject.components.OfType<Collider>().FirstOrDefault(c => !c.isTrigger);
                // A solid stops a body here only when the body lands on its top. Sideways or
                // upward contact passes through, and no OnCollision messages are sent, unlike
                // Unity's solver.
                if (body != null && v.y <= 0)
                {
                    // Comes to rest on top of a solid collider that it falls onto.
                    foreach (var ground in colliders.Where(c => !c.isTrigger && c.attachedRigidbody != rb))
                    {
                        var box = body.Box(position);
                        var top = ground.Box().max.y;
                        if (Overlap(box, ground.Box(), false) && box.min.y <= top && (box.min.y + box.max.y) / 2 >= top)
                        {
                            position.y += top - box.min.y;
                            v.y = 0;
                        }
                    }
                }
                rb.transform.position = position;
                rb.velocity = v;
            }

            var now = new Dictionary<(int, int), (Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (!a.isTrigger && !b.isTrigger || ra == null && rb == null || ra == rb) continue;
                    if (Overlap(a.Box(), b.Box())) now[(Math.Min(a.id, b.id), Math.Max(a.id, b.id))] = (a, b);
                }
            foreach (var pair in now.Where(p => !overlaps.ContainsKey(p.Key)).ToList()) Notify(pair.Value, "OnTriggerEnter");
            foreach (var pair in overlaps.Where(p => !now.ContainsKey(p.Key)).ToList())
            {
                var (a, b) = pair.Value;
                if (Active(a) && Active(b)) Notify(pair.Value, "OnTriggerExit");
            }
            overlaps.Clear();
            foreach (var pair in now) overlaps[pair.Key] = pair.Value;
        }

        private static bool Active(Collider c) => !c.destroyed && Engine.IsLive(c.gameObject) && c.gameObject.activeInHierarchy;

        private static void Notify((Collider a, Collider b) pair, string message)
        {
            Tell(pair.a, pair.b, message);
            Tell(pair.b, pair.a, message);
        }

        /// <summary>The scripts of the collider's object, and of the nearest parent with a Rigidbody, hear of other.</summary>
        private static void Tell(Collider self, Collider other, string message)
        {
            if (!Active(self) || !Active(other)) return;
            var targets = new List<GameObject> { self.gameObject };
            var rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) targets.Add(rb.gameObject);
            foreach (var mb in targets.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                Engine.Send(mb, message, other);
        }

        /// <summary>The nearest solid collider crossed, ignoring those that hold the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var dir = direction.normalized;
            float best = float.MaxValue;
            // Triggers are never hit here, while Unity's raycast hits them by default.
            foreach (var c in Colliders().Where(c => !c.isTrigger))
            {
                var (min, max) = c.Box();
                if (Overlap((origin, origin), (min, max))) continue;
                float near = 0, far = maxDistance;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = origin[axis], d = dir[axis], lo = min[axis], hi = max[axis];
                    if (Math.Abs(d) < 1e-6f)
                    {
                        if (o < lo || o > hi) far = -1;
                        continue;
                    }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < best)
                {
                    best = near;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }
    }
}
