// Stand-in for the Unity engine (not the engine itself): the camera, rays and box colliders, with only
// the members that the clock scripts and the start call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>The one camera: it looks along +z from z = -10, one screen point to one unit of x and y.</summary>
    public class Camera
    {
        public static Camera main { get; } = new Camera();

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(new Vector3(position.x, position.y, -10f), new Vector3(0f, 0f, 1f));
        }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }

        public Vector3 origin { get; }
        public Vector3 direction { get; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public class Collider
    {
        public GameObject gameObject { get; internal set; }
    }

    /// <summary>An axis-aligned box of the given size around its object's place.</summary>
    public class BoxCollider : Collider
    {
        public BoxCollider(GameObject gameObject, Vector3 size)
        {
            this.gameObject = gameObject;
            this.size = size;
            Physics.colliders.Add(this);
        }

        public Vector3 size { get; }
    }

    public static class Physics
    {
        internal static readonly List<BoxCollider> colliders = new List<BoxCollider>();

        /// <summary>Hits the nearest active object whose box collider the ray passes through within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = maxDistance;
            foreach (BoxCollider box in colliders)
            {
                if (!box.gameObject.activeSelf)
                {
                    continue;
                }
                Vector3 c = box.gameObject.transform.position;
                float enter = 0f, exit = float.PositiveInfinity;
                if (Slab(ray.origin.x, ray.direction.x, c.x, box.size.x, ref enter, ref exit)
                    && Slab(ray.origin.y, ray.direction.y, c.y, box.size.y, ref enter, ref exit)
                    && Slab(ray.origin.z, ray.direction.z, c.z, box.size.z, ref enter, ref exit)
                    && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>Narrows [enter, exit] to the part of the ray inside the box along one axis.</summary>
        private static bool Slab(float origin, float direction, float center, float size, ref float enter, ref float exit)
        {
            float low = center - size / 2f, high = center + size / 2f;
            if (direction == 0f)
            {
                return origin >= low && origin <= high;
            }
            float t1 = (low - origin) / direction, t2 = (high - origin) / direction;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }
    }
}
