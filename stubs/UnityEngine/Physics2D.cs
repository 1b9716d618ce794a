// A stand-in for the Unity engine, written from what the scripts in src/ call: boxes, bodies under
// gravity, and the points and pairs where boxes meet.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Collider2D : Behaviour {
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(Vector2 center, Vector2 otherSize) {
            Vector2 at = transform.position;
            return Mathf.Abs(at.x - center.x) < (size.x + otherSize.x) / 2
                && Mathf.Abs(at.y - center.y) < (size.y + otherSize.y) / 2;
        }
    }

    public class Collision2D {
        public GameObject gameObject;
    }

    // A body of mass 1.
    public class Rigidbody2D : Component {
        public bool isKinematic;
        public Vector2 velocity;

        public void AddForce(Vector2 force) {
            velocity += force * Physics2D.step;
        }
    }

    public static class Physics2D {
        public const float step = 0.02f;
        public const float gravity = 9.81f;

        public static Collider2D OverlapPoint(Vector2 point) {
            return Boxes().FirstOrDefault(box => Mathf.Abs(box.transform.position.x - point.x) <= box.size.x / 2
                                              && Mathf.Abs(box.transform.position.y - point.y) <= box.size.y / 2);
        }

        internal static IEnumerable<BoxCollider2D> Boxes() {
            return Engine.All<BoxCollider2D>().Where(box => box.enabled);
        }

        // Moves each body that is not kinematic by its velocity under gravity; a falling body comes
        // to rest on top of a box whose object has no body.
        internal static void Simulate() {
            foreach (Rigidbody2D body in Engine.All<Rigidbody2D>().Where(body => !body.isKinematic)) {
                body.velocity.y -= gravity * step;
                Vector3 from = body.transform.position;
                Vector3 to = from + (Vector3)(body.velocity * step);
                BoxCollider2D own = body.GetComponent<BoxCollider2D>();
                foreach (BoxCollider2D ground in Boxes().Where(box => own != null && box.GetComponent<Rigidbody2D>() == null)) {
                    float top = ground.transform.position.y + ground.size.y / 2;
                    float half = own.size.y / 2;
                    if (from.y - half >= top - 0.001f && to.y - half < top
                        && Mathf.Abs(to.x - ground.transform.position.x) < (own.size.x + ground.size.x) / 2) {
                        to.y = top + half;
                        body.velocity.y = 0;
                    }
                }
                body.transform.position = to;
            }
        }
    }
}
