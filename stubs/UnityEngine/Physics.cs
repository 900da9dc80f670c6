// A plain stand-in for the Unity engine's 2D physics: bodies and colliders that the host moves and
// touches (it sends OnTriggerEnter2D/Exit2D and OnCollisionEnter2D/Exit2D with SendMessage), and
// queries over the colliders as they stand. Nothing is simulated.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            // ForceMode2D.Force changes nothing here, while Unity applies it to the velocity over
            // its next physics step.
            if (mode == ForceMode2D.Impulse)
            {
                // An impulse adds force / mass, and the mass is 1.
                velocity += force;
            }
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
    }

    public class Collision2D
    {
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 normal;
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return Colliders(layerMask).Where(collider =>
            {
                Box(collider, out var min, out var max);
                var nearest = new Vector2(Math.Clamp(point.x, min.x, max.x), Math.Clamp(point.y, min.y, max.y));
                return (point - nearest).magnitude <= radius;
            }).ToArray();
        }

        // Hits nearest first; the normal is the box's up turned by its rotation.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            direction = direction.normalized;
            var hits = new List<(float, RaycastHit2D)>();
            foreach (var collider in Colliders(layerMask))
            {
                Box(collider, out var min, out var max);
                float near = 0, far = distance;
                if (Slab(origin.x, direction.x, min.x, max.x, ref near, ref far) && Slab(origin.y, direction.y, min.y, max.y, ref near, ref far))
                {
                    hits.Add((near, new RaycastHit2D { collider = collider, normal = collider.transform.rotation * Vector3.up }));
                }
            }
            return hits.OrderBy(hit => hit.Item1).Select(hit => hit.Item2).ToArray();
        }

        static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (direction == 0)
            {
                return origin >= min && origin <= max;
            }
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        static IEnumerable<Collider2D> Colliders(int layerMask)
        {
            return Object.FindObjectsOfType<Collider2D>().Where(collider => collider.enabled && (layerMask & 1 << collider.gameObject.layer) != 0);
        }

        // The collider's box: BoxCollider2D size (1 x 1 for others) times the object's scale.
        static void Box(Collider2D collider, out Vector2 min, out Vector2 max)
        {
            var box = collider as BoxCollider2D;
            var size = box != null ? box.size : new Vector2(1, 1);
            var scale = collider.transform.lossyScale;
            // The box is always axis-aligned: the collider's rotation is ignored here, unlike
            // Unity.
            var half = new Vector2(Math.Abs(size.x * scale.x) / 2, Math.Abs(size.y * scale.y) / 2);
            Vector2 center = collider.transform.position;
            min = center - half;
            max = center + half;
        }
    }

    public static class Physics
    {
        // 3D physics: nothing here uses it.
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
        }
    }

    public struct LayerMask
    {
        int mask;

        public static implicit operator int(LayerMask layerMask)
        {
            return layerMask.mask;
        }

        public static implicit operator LayerMask(int mask)
        {
            return new LayerMask { mask = mask };
        }

        // Layer names come from the project's own settings, ProjectSettings/TagManager.asset.
        public static int NameToLayer(string layerName)
        {
            var path = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset");
            return File.ReadLines(path).Select(line => line.Trim()).Where(line => line.StartsWith("-"))
                .Select(line => line.Substring(1).Trim()).ToList().IndexOf(layerName);
        }
    }
}
