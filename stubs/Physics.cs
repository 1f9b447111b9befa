// Stand-in for Unity's 2D physics: bodies fall by gravity and move by their velocity; boxes are
// axis-aligned and only triggers are reported (StandIn.Host runs both each frame).
using UnityEngine;

namespace UnityEngine {
    public enum ForceMode2D {
        Impulse
    }

    public class Rigidbody2D : Component {
        public Vector2 velocity;
        public float rotation;
        public float gravityScale = 1;
        public float mass = 1;

        public void AddForce(Vector2 force, ForceMode2D mode) {
            velocity = velocity + force * (1 / mass);
        }

        public void MoveRotation(float angle) {
            rotation = angle;
        }

        internal void Step(float deltaTime) {
            velocity = velocity + new Vector2(0, -9.81f * gravityScale * deltaTime);
            transform.position = transform.position + (Vector3)(velocity * deltaTime);
        }
    }

    public class Collider2D : Behaviour {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal bool Overlaps(BoxCollider2D other) {
            Vector3 distance = transform.position - other.transform.position + (Vector3)offset - other.offset;
            return System.Math.Abs(distance.x) < (size.x + other.size.x) / 2 && System.Math.Abs(distance.y) < (size.y + other.size.y) / 2;
        }
    }
}
