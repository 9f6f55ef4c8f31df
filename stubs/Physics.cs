// Stand-in for Unity's physics, cameras and navigation (UnityEngine, UnityEngine.AI): a rigidbody
// moves by its velocity, a ray meets a sphere round each collider, and an agent walks straight to
// its destination, with no nav mesh.
using UnityEngine.AI;

namespace UnityEngine
{
    public enum RigidbodyConstraints { FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size;
    }

    public class CapsuleCollider : Collider { }

    public class Collision
    {
        public Collider collider;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Any object tagged MainCamera is returned here without checking whether its camera is
        /// enabled, while Unity's Camera.main takes only an enabled one.
        /// </summary>
        public static Camera main { get { return GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class RectTransformUtility
    {
        // The crosshair sits at the screen's centre, so its ray is the camera's forward.
        public static Ray ScreenPointToRay(Camera cam, Vector3 screenPos) { return new Ray(cam.transform.position, cam.transform.forward); }
    }

    public static class Physics
    {
        const float radius = 1;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                Vector3 to = c.transform.position - ray.origin;
                float along = Vector3.Dot(to, ray.direction), aside = Vector3.Dot(to, to) - along * along;
                if (!c.enabled || to.magnitude <= radius || along < 0 || aside > radius * radius)
                    continue;
                float distance = along - (float)System.Math.Sqrt(radius * radius - aside);
                if (distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, distance = distance };
            }
            return hitInfo.collider != null;
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        /// <summary>
        /// In this stub, stoppingDistance is kept but never read, so Move takes an agent all the
        /// way to its destination. Unity's agent halts within that distance.
        /// </summary>
        public float speed = 3.5f, stoppingDistance;
        bool hasPath, stopped;
        public Vector3 destination { get; private set; }
        public Vector3 desiredVelocity { get { return hasPath && !stopped ? (destination - transform.position).normalized * speed : Vector3.zero; } }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return hasPath = true;
        }

        public void Stop() { stopped = true; }
        public void Resume() { stopped = false; }
        public void ResetPath() { hasPath = false; }

        internal void Move()
        {
            Vector3 to = destination - transform.position;
            if (enabled && hasPath && !stopped)
                transform.position = to.magnitude <= speed * Time.deltaTime ? destination : transform.position + to.normalized * (speed * Time.deltaTime);
        }
    }
}
