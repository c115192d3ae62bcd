// A stand-in of the Unity engine (Unity 4 API): a plain physics of axis-aligned boxes, with no rotation or mass in collisions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    // A box of the given size centred on its transform.
    public class Collider : Component {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger, enabled = true;
    }

    public struct RaycastHit {
        public float distance;
        public Collider collider;
    }

    public class Collision2D {
        public GameObject gameObject;
    }

    // Moved by its velocity each fixed step, with no gravity.
    public class Rigidbody : Component {
        public Vector3 velocity;

        public bool SweepTest(Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
            hitInfo = Physics.Cast(transform.position, collider.size * 0.5f, direction, maxDistance, transform).OrderBy(hit => hit.distance).FirstOrDefault();
            return hitInfo.collider;
        }
    }

    public class Rigidbody2D : Component {
        public Vector2 velocity;
        public float angularVelocity;

        /// <summary>
        /// Velocity gains force times the fixed step, as for mass 1; Unity divides by the body's
        /// mass.
        /// </summary>
        public void AddForce(Vector2 force) { velocity = new Vector2(velocity.x + force.x * Time.fixedDeltaTime, velocity.y + force.y * Time.fixedDeltaTime); }
        public void AddTorque(float torque) { angularVelocity += torque * Time.fixedDeltaTime; }
    }

    public static class Physics {
        const float Tolerance = 0.01f;
        static readonly HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>(), contacts = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Casts a box of half size radius rather than a sphere.
        /// </summary>
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance) {
            return Cast(origin, new Vector3(radius, radius, radius), direction, maxDistance, null).ToArray();
        }

        // Every solid collider that a box of half size `half`, moved from `center` along the unit `direction`, meets within `distance`.
        // Colliders of `self` and its children are left out, and so are those that the box already overlaps by more than the tolerance.
        internal static List<RaycastHit> Cast(Vector3 center, Vector3 half, Vector3 direction, float distance, Transform self) {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider other in All<Collider>().Where(c => c.enabled && !c.isTrigger && !(self && Under(c.transform, self)))) {
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                for (int i = 0; i < 2; i++) {
                    float gap = other.transform.position[i] - center[i], reach = half[i] + other.size[i] / 2;
                    if (Mathf.Abs(direction[i]) < 1e-6f) {
                        if (Mathf.Abs(gap) >= reach - Tolerance) exit = -1;
                        continue;
                    }
                    float a = (gap - reach) / direction[i], b = (gap + reach) / direction[i];
                    enter = Math.Max(enter, Math.Min(a, b));
                    exit = Math.Min(exit, Math.Max(a, b));
                }
                if (enter > -Tolerance && enter <= distance && enter < exit) hits.Add(new RaycastHit { distance = Math.Max(enter, 0), collider = other });
            }
            return hits;
        }

        internal static void Step() {
            // Bodies pass through colliders here, where a Unity Rigidbody is stopped by them.
            foreach (Rigidbody body in All<Rigidbody>()) body.transform.position += body.velocity * Time.fixedDeltaTime;
            foreach (Rigidbody2D body in All<Rigidbody2D>()) {
                body.velocity.y -= 9.81f * Time.fixedDeltaTime;
                body.transform.Rotate(new Vector3(0, 0, 1), body.angularVelocity * Time.fixedDeltaTime);
                body.velocity = new Vector2(Slide(body, Vector3.right, body.velocity.x), Slide(body, Vector3.up, body.velocity.y));
            }

            List<Collider> all = All<Collider>().Where(c => c.enabled).ToList();
            HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>(), touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++) {
                    Collider a = all[i], b = all[j];
                    if (Under(a.transform, b.transform) || Under(b.transform, a.transform)) continue;
                    Vector3 gap = a.transform.position - b.transform.position, reach = (a.size + b.size) * 0.5f;
                    // Triggers give OnTriggerEnter only, with no stay or exit message, and need no
                    // rigidbody; Unity sends OnTriggerStay and OnTriggerExit too and needs a
                    // rigidbody on one side.
                    if ((a.isTrigger || b.isTrigger) && Mathf.Abs(gap.x) < reach.x && Mathf.Abs(gap.y) < reach.y) overlapping.Add((a, b));
                    // 3D colliders here raise 2D collision messages when either object has a
                    // Rigidbody2D; in Unity, 2D bodies only meet Collider2D shapes.
                    if (!a.isTrigger && !b.isTrigger && (a.rigidbody2D || b.rigidbody2D) && Mathf.Abs(gap.x) <= reach.x + Tolerance && Mathf.Abs(gap.y) <= reach.y + Tolerance) touching.Add((a, b));
                }
            Track(overlaps, overlapping, "OnTriggerEnter", null);
            Track(contacts, touching, "OnCollisionEnter2D", "OnCollisionExit2D");
        }

        // Moves the body along one axis up to the first solid collider, and returns the speed left on that axis.
        static float Slide(Rigidbody2D body, Vector3 direction, float speed) {
            float distance = Mathf.Abs(speed) * Time.fixedDeltaTime;
            if (speed < 0) direction = direction * -1;
            Collider box = body.collider;
            if (box)
                foreach (RaycastHit hit in Cast(body.transform.position, box.size * 0.5f, direction, distance, body.transform)) {
                    distance = Math.Min(distance, hit.distance);
                    speed = 0;
                }
            body.transform.position += direction * distance;
            return speed;
        }

        static void Track(HashSet<(Collider, Collider)> pairs, HashSet<(Collider, Collider)> now, string enter, string exit) {
            foreach ((Collider, Collider) pair in pairs.Except(now).ToList()) {
                pairs.Remove(pair);
                if (exit != null) Notify(pair, exit);
            }
            foreach ((Collider, Collider) pair in now)
                if (pairs.Add(pair)) Notify(pair, enter);
        }

        // Trigger messages carry the other collider; 2D collision messages carry a Collision2D with the other object.
        static void Notify((Collider a, Collider b) pair, string message) {
            bool collision = message.EndsWith("2D");
            Engine.Send(pair.a.gameObject, message, collision ? new Collision2D { gameObject = pair.b.gameObject } : pair.b);
            Engine.Send(pair.b.gameObject, message, collision ? new Collision2D { gameObject = pair.a.gameObject } : pair.a);
        }

        static List<T> All<T>() where T : Component {
            return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null).ToList();
        }

        static bool Under(Transform t, Transform root) {
            for (; t; t = t.parent)
                if (t == root) return true;
            return false;
        }
    }
}
