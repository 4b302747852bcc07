// Engine stand-in: Unity's 2D physics, reduced to what the game uses: Rigidbody2D velocity moving
// its object each frame, and circle/box trigger colliders with Enter/Stay/Exit messages between
// layers that collide in the project's layer settings.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        Vector2 v;
        /// <summary>As in Unity, a NaN or infinite velocity is refused with an error and the old one kept.</summary>
        public Vector2 velocity
        {
            get => v;
            set
            {
                if (float.IsFinite(value.x) && float.IsFinite(value.y)) v = value;
                else Debug.LogError("Rigidbody2D.velocity assign attempt for '" + gameObject.name + "' is not valid. Input velocity is { " + value.x + ", " + value.y + " }.");
            }
        }
        public float gravityScale;
    }

    /// <summary>
    /// There is no isTrigger flag, so every enabled collider acts as a trigger and only OnTrigger
    /// messages are sent. In Unity, colliders that are not triggers block each other and send
    /// OnCollision messages instead.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        /// <summary>The Rigidbody2D on this object or the nearest parent.</summary>
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D rb && rb != null) return rb;
                return null;
            }
        }
        internal Vector2 Center => transform.position + transform.rotation * Scaled(offset);
        internal Vector2 Scaled(Vector2 v) { Vector3 s = transform.lossyScale; return new Vector2(v.x * Math.Abs(s.x), v.y * Math.Abs(s.y)); }
        /// <summary>The box's half extents along its own axes (a circle gives its radius twice).</summary>
        internal virtual Vector2 HalfExtents => Vector2.zero;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
        internal override Vector2 HalfExtents => new Vector2(WorldRadius, WorldRadius);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 HalfExtents => Scaled(size) / 2f;
    }

    public struct LayerMask
    {
        /// <summary>The project's layer names.</summary>
        static readonly string[] names = new string[32];
        static LayerMask()
        {
            names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
            names[8] = "Player"; names[9] = "Bullet(Player)"; names[10] = "Bullet(Enemy)"; names[11] = "Enemy"; names[12] = "DestroyArea";
            names[13] = "Bullet(Fade)";
        }
        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? names[layer] ?? "" : "";
        public static int NameToLayer(string name) => Array.IndexOf(names, name);
    }

    public static class Physics2D
    {
        /// <summary>The project's layer collision settings: pairs of layers that meet. Layer 13 meets nothing.</summary>
        static readonly HashSet<(int, int)> matrix = new HashSet<(int, int)> { (8, 10), (8, 11), (9, 11), (9, 12), (10, 12), (8, 12) };
        public static bool GetIgnoreLayerCollision(int a, int b)
        {
            if (a == 13 || b == 13) return true;
            if (a == 0 || b == 0) return false;
            return !matrix.Contains((Math.Min(a, b), Math.Max(a, b)));
        }

        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Step()
        {
            var colliders = new List<Collider2D>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    // Position moves by velocity alone because gravityScale is never read. In
                    // Unity, a dynamic body with a nonzero gravityScale also accelerates under
                    // gravity.
                    if (c is Rigidbody2D rb && !c.destroyed) go.transform.position += (Vector3)(rb.velocity * Time.deltaTime);
                    if (c is Collider2D col && col.enabled && !c.destroyed) colliders.Add(col);
                }
            }
            var byLayer = new Dictionary<int, List<Shape>>();
            foreach (Collider2D c in colliders)
            {
                if (!byLayer.TryGetValue(c.gameObject.layer, out var l)) byLayer[c.gameObject.layer] = l = new List<Shape>();
                l.Add(new Shape(c));
            }
            var now = new List<(Collider2D, Collider2D)>();
            var layers = new List<int>(byLayer.Keys);
            layers.Sort();
            for (int i = 0; i < layers.Count; i++)
                for (int j = i; j < layers.Count; j++)
                {
                    if (GetIgnoreLayerCollision(layers[i], layers[j])) continue;
                    List<Shape> a = byLayer[layers[i]], b = byLayer[layers[j]];
                    for (int x = 0; x < a.Count; x++)
                        for (int y = i == j ? x + 1 : 0; y < b.Count; y++)
                        {
                            Rigidbody2D ra = a[x].body, rb = b[y].body;
                            if ((ra is null && rb is null) || (ra is not null && ReferenceEquals(ra, rb))) continue;
                            if (Overlap(a[x], b[y])) now.Add(Order(a[x].collider, b[y].collider));
                        }
                }
            var nowSet = new HashSet<(Collider2D, Collider2D)>(now);
            var ended = new List<(Collider2D, Collider2D)>();
            foreach (var p in contacts) if (!nowSet.Contains(p)) ended.Add(p);
            foreach (var p in now) Send(p, contacts.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var p in ended)
            {
                contacts.Remove(p);
                // A contact ended by destruction, deactivation or a layer change goes silently.
                if (Live(p.Item1) && Live(p.Item2) && !GetIgnoreLayerCollision(p.Item1.gameObject.layer, p.Item2.gameObject.layer))
                    Send(p, "OnTriggerExit2D");
            }
            foreach (var p in now) contacts.Add(p);
        }

        static bool Live(Collider2D c) => c != null && c.enabled && c.gameObject.activeInHierarchy;

        static (Collider2D, Collider2D) Order(Collider2D a, Collider2D b) =>
            a.GetHashCode() <= b.GetHashCode() ? (a, b) : (b, a);

        static void Send((Collider2D, Collider2D) p, string message)
        {
            Deliver(p.Item1, p.Item2, message);
            Deliver(p.Item2, p.Item1, message);
        }

        static void Deliver(Collider2D self, Collider2D other, string message)
        {
            if (!Live(self) || other.destroyed) return;
            Rigidbody2D rb = self.attachedRigidbody;
            foreach (Component c in self.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) mb.Invoke(message, other);
            if (rb != null && rb.gameObject != self.gameObject)
                foreach (Component c in rb.gameObject.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed) mb.Invoke(message, other);
        }

        /// <summary>A collider's world shape for this step: centre, axes, half extents, and whether it is a circle.</summary>
        readonly struct Shape
        {
            public readonly Collider2D collider;
            public readonly Rigidbody2D body;
            public readonly Vector2 center, right, up, half;
            public readonly bool circle;
            public Shape(Collider2D c)
            {
                collider = c;
                body = c.attachedRigidbody;
                center = c.Center;
                Quaternion r = c.transform.rotation;
                right = r * Vector3.right; up = r * Vector3.up;
                half = c.HalfExtents;
                circle = c is CircleCollider2D;
            }
        }

        /// <summary>Separating-axis test between two oriented boxes, or a circle and a box, or two circles.</summary>
        static bool Overlap(in Shape a, in Shape b)
        {
            if (a.circle && b.circle)
            {
                float r = a.half.x + b.half.x;
                return (a.center - b.center).sqrMagnitude <= r * r;
            }
            if (a.circle) return CircleBox(a, b);
            if (b.circle) return CircleBox(b, a);
            Vector2 d = b.center - a.center;
            foreach (Vector2 axis in new[] { a.right, a.up, b.right, b.up })
                if (Math.Abs(Dot(d, axis)) > Radius(a, axis) + Radius(b, axis)) return false;
            return true;
        }
        static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;
        static float Radius(in Shape c, Vector2 axis) => c.half.x * Math.Abs(Dot(c.right, axis)) + c.half.y * Math.Abs(Dot(c.up, axis));
        static bool CircleBox(in Shape c, in Shape box)
        {
            Vector2 d = c.center - box.center, h = box.half;
            float lx = Dot(d, box.right), ly = Dot(d, box.up);
            float nx = Math.Clamp(lx, -h.x, h.x), ny = Math.Clamp(ly, -h.y, h.y);
            float r = c.half.x;
            return (lx - nx) * (lx - nx) + (ly - ny) * (ly - ny) <= r * r;
        }
    }
}
