// Stand-in for Unity's physics and camera (UnityEngine): Rigidbody moved each fixed step with no
// gravity, SphereCollider as the one shape with OnTriggerEnter on overlap, Raycast and SphereCast
// against a layer mask, and a perspective Camera over the screen's size.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Step moves every active Rigidbody by its velocity and angular velocity. It then tests each
    /// pair of active SphereColliders for overlap and keeps the overlapping pairs in touching, so
    /// OnTriggerEnter fires only on the step a pair starts to overlap. Raycast and SphereCast share
    /// one ray–sphere test, and Camera projects using the screen's size as its aspect.
    /// </summary>
    public enum ForceMode { Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        /// <summary>
        /// Mass is 1, so an impulse and a velocity change are the same; the game uses no other mode.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force;
        }
    }

    public class Collider : Component
    {
        /// <summary>
        /// Step skips pairs where neither collider is a trigger, so solid colliders pass through
        /// each other and no OnCollisionEnter is sent, unlike Unity.
        /// </summary>
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal Vector3 Center { get { return transform.position; } }

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public float distance;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 GetPoint(float distance)
        {
            return origin + direction * distance;
        }
    }

    public struct Plane
    {
        Vector3 normal;
        float distance;

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            normal = inNormal.normalized;
            distance = -Vector3.Dot(normal, inPoint);
        }

        /// <summary>
        /// False for a ray parallel to the plane or pointing away from it.
        /// </summary>
        public bool Raycast(Ray ray, out float enter)
        {
            float d = Vector3.Dot(ray.direction, normal);
            if (Math.Abs(d) < 1e-6f)
            {
                enter = 0;
                return false;
            }
            enter = -(Vector3.Dot(ray.origin, normal) + distance) / d;
            return enter > 0;
        }
    }

    public static class Physics
    {
        static readonly HashSet<int> ignored = new HashSet<int>();
        static HashSet<Tuple<SphereCollider, SphereCollider>> touching = new HashSet<Tuple<SphereCollider, SphereCollider>>();

        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            // Unlike Unity's, this takes no third argument, so a pair of layers once ignored stays
            // ignored until Reset.
            ignored.Add(Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2));
        }

        static bool Ignored(int layer1, int layer2)
        {
            return ignored.Contains(Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2));
        }

        static List<SphereCollider> ActiveColliders()
        {
            var found = new List<SphereCollider>();
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is SphereCollider s)
                            found.Add(s);
            return found;
        }

        /// <summary>
        /// Moves the bodies, then sends OnTriggerEnter to both objects of each pair that starts to
        /// overlap, where one is a trigger and one has a Rigidbody.
        /// </summary>
        internal static void Step(float dt)
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                Rigidbody body = go.activeInHierarchy ? go.GetComponent<Rigidbody>() : null;
                if (body == null)
                    continue;
                body.position += body.velocity * dt;
                float w = body.angularVelocity.magnitude;
                if (w > 0f)
                    body.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, body.angularVelocity) * body.rotation;
            }
            List<SphereCollider> colliders = ActiveColliders();
            var now = new HashSet<Tuple<SphereCollider, SphereCollider>>();
            var entered = new List<Tuple<SphereCollider, SphereCollider>>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    SphereCollider a = colliders[i], b = colliders[j];
                    if (!a.isTrigger && !b.isTrigger)
                        continue;
                    if (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null)
                        continue;
                    if (a.gameObject == b.gameObject || Ignored(a.gameObject.layer, b.gameObject.layer))
                        continue;
                    float r = a.WorldRadius + b.WorldRadius;
                    if ((a.Center - b.Center).sqrMagnitude > r * r)
                        continue;
                    var pair = Tuple.Create(a, b);
                    now.Add(pair);
                    if (!touching.Contains(pair))
                        entered.Add(pair);
                }
            // Pairs that stop overlapping simply drop out; no OnTriggerStay or OnTriggerExit is
            // ever sent, unlike Unity.
            touching = now;
            foreach (var pair in entered)
            {
                Enter(pair.Item1, pair.Item2);
                Enter(pair.Item2, pair.Item1);
            }
        }

        static void Enter(SphereCollider self, SphereCollider other)
        {
            if (!self.gameObject.activeInHierarchy || !other.gameObject.activeInHierarchy)
                return;
            foreach (Component c in self.gameObject.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed)
                    Engine.Call(b, "OnTriggerEnter", other);
        }

        static bool Cast(Vector3 origin, float castRadius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            float best = float.MaxValue;
            foreach (SphereCollider s in ActiveColliders())
            {
                if ((layerMask & (1 << s.gameObject.layer)) == 0)
                    continue;
                float r = s.WorldRadius + castRadius;
                Vector3 oc = origin - s.Center;
                float b = Vector3.Dot(oc, dir);
                float c = oc.sqrMagnitude - r * r;
                float disc = b * b - c;
                if (c <= 0f || disc < 0f)
                    continue;
                float t = -b - (float)Math.Sqrt(disc);
                if (t < 0f || t > maxDistance || t >= best)
                    continue;
                best = t;
                hitInfo = new RaycastHit { transform = s.transform, distance = t };
            }
            return hitInfo.transform != null;
        }

        /// <summary>
        /// The nearest collider in the mask that the ray enters; one around the origin is missed.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Cast(origin, 0f, direction, out hitInfo, maxDistance, layerMask);
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Cast(origin, radius, direction, out hitInfo, maxDistance, layerMask);
        }

        internal static void Reset()
        {
            ignored.Clear();
            touching.Clear();
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>
        /// The first enabled camera on an active object tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera"))
                        return c;
                return null;
            }
        }

        float TanHalf { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
        /// <summary>
        /// Unity takes the aspect from the camera and its viewport; here it is always the full
        /// screen's width over its height.
        /// </summary>
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float x = (2f * pos.x / Screen.width - 1f) * TanHalf * Aspect;
            float y = (2f * pos.y / Screen.height - 1f) * TanHalf;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }

        /// <summary>
        /// Pixels from the bottom left; z is the depth in front of the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            if (p.z == 0f)
                return new Vector3(0, 0, 0);
            float x = (p.x / (p.z * TanHalf * Aspect) + 1f) * 0.5f * Screen.width;
            float y = (p.y / (p.z * TanHalf) + 1f) * 0.5f * Screen.height;
            return new Vector3(x, y, p.z);
        }
    }
}
