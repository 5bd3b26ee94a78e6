// Stand-in for the Unity engine (not Unity): box physics, trigger and collision messages, and ray casts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // An axis-aligned box of this size around the object's position.
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>
        /// The box ignores the object's rotation and scale, which Unity's colliders follow.
        /// </summary>
        internal Vector3 min => transform.position - size * 0.5f;
        internal Vector3 max => transform.position + size * 0.5f;
    }

    /// <summary>
    /// Acts as the same box as Collider; there is no radius, height or direction.
    /// </summary>
    public class CapsuleCollider : Collider { }

    /// <summary>
    /// Only FreezeAll stops a body here; Unity's enum also has per-axis position and rotation
    /// flags.
    /// </summary>
    public enum RigidbodyConstraints { None, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
    }

    public struct ContactPoint
    {
        public Vector3 normal;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;

        internal Collision(Collider other, Vector3 normal)
        {
            gameObject = other.gameObject;
            contacts = new[] { new ContactPoint { normal = normal } };
        }

        public Transform transform => gameObject.transform;
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Vector3 normal;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics
    {
        const float Skin = 0.001f;
        internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static List<Collider> Live() => Engine.objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();

        internal static void Step()
        {
            var colliders = Live();
            // Each body moves once, then is pushed out along the shortest axis of any overlapping
            // solid box, with no mass or friction as in Unity's solver.
            foreach (var body in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()))
            {
                if (body == null || body.constraints == RigidbodyConstraints.FreezeAll)
                    continue;
                if (body.useGravity)
                    body.velocity.y -= 9.81f * Time.deltaTime;
                body.transform.position += body.velocity * Time.deltaTime;
                var own = body.GetComponent<Collider>();
                foreach (var other in colliders)
                    if (own != null && !own.isTrigger && !other.isTrigger && other.gameObject != body.gameObject
                        && Touch(own, other, out var normal, out var depth) && depth > 0)
                        body.transform.position += normal * depth;
            }
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && (a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null)
                        && Touch(a, b, out var normal, out _))
                    {
                        Send(a, b, normal, contacts.Contains((a, b)) ? "Stay" : "Enter");
                        now.Add((a, b));
                    }
                }
            foreach (var (a, b) in contacts.Where(pair => !now.Contains(pair)))
                Send(a, b, Vector3.zero, "Exit");
            contacts = now;
        }

        // Whether the boxes meet, and the shortest way (normal, depth) that moves a out of b.
        static bool Touch(Collider a, Collider b, out Vector3 normal, out float depth)
        {
            normal = Vector3.zero;
            depth = float.MaxValue;
            Vector3 aMin = a.min, aMax = a.max, bMin = b.min, bMax = b.max;
            for (int i = 0; i < 3; i++)
            {
                float below = aMax[i] - bMin[i], above = bMax[i] - aMin[i], least = Math.Min(below, above);
                if (least < -Skin)
                    return false;
                if (least < depth)
                {
                    depth = least;
                    normal = Vector3.zero;
                    normal[i] = below < above ? -1 : 1;
                }
            }
            return true;
        }

        // Messages go to both objects; a body keeps its velocity into the other until they have been sent.
        static void Send(Collider a, Collider b, Vector3 normal, string kind)
        {
            if (a.isTrigger || b.isTrigger)
            {
                a.gameObject.Send("OnTrigger" + kind, b);
                b.gameObject.Send("OnTrigger" + kind, a);
                return;
            }
            a.gameObject.Send("OnCollision" + kind, new Collision(b, normal));
            b.gameObject.Send("OnCollision" + kind, new Collision(a, -normal));
            foreach (var (side, toward) in new[] { (a, normal), (b, -normal) })
            {
                var body = side.GetComponent<Rigidbody>();
                if (body != null && Vector3.Dot(body.velocity, toward) < 0)
                    body.velocity -= toward * Vector3.Dot(body.velocity, toward);
            }
        }

        // The nearest box on the ray, leaving out those that hold its origin; triggers count.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            direction = direction.normalized;
            bool found = false;
            foreach (var collider in Live())
            {
                Vector3 min = collider.min, max = collider.max, normal = Vector3.zero;
                float near = 0, far = maxDistance;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (direction[i] == 0)
                    {
                        if (origin[i] < min[i] || origin[i] > max[i])
                            far = -1;
                        continue;
                    }
                    float enter = (min[i] - origin[i]) / direction[i], leave = (max[i] - origin[i]) / direction[i];
                    if (enter > leave)
                        (enter, leave) = (leave, enter);
                    if (enter > near)
                    {
                        near = enter;
                        normal = Vector3.zero;
                        normal[i] = -Math.Sign(direction[i]);
                    }
                    far = Math.Min(far, leave);
                }
                if (near > 0 && near <= far)
                {
                    maxDistance = near;
                    found = true;
                    hitInfo = new RaycastHit { transform = collider.transform, normal = normal };
                }
            }
            return found;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) =>
            Raycast(start, end - start, out hitInfo, Vector3.Distance(start, end));

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) => Live()
            .Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && Vector3.Distance(position, Closest(c, position)) <= radius).ToArray();

        static Vector3 Closest(Collider collider, Vector3 point)
        {
            Vector3 min = collider.min, max = collider.max;
            for (int i = 0; i < 3; i++)
                point[i] = Math.Clamp(point[i], min[i], max[i]);
            return point;
        }
    }
}
