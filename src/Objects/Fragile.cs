/*
 * Loses integrity by the relative speed of each 2D or 3D collision contact, both on entry and on
 * every physics step while the contact lasts. Once integrity reaches zero, it swaps itself for an
 * optional remains object.
 */
using UnityEngine;

namespace Objects {
    public class Fragile : MonoBehaviour {
        public float integrity;
        public GameObject remains;
        /// <summary>
        /// Guards against a second fracture, since Destroy only takes effect at the end of the
        /// frame and more collision callbacks can arrive before then.
        /// </summary>
        private bool fractured;

        private void OnCollisionEnter2D(Collision2D collision) {
            EvaluateCollision(collision);
        }

        private void OnCollisionEnter(Collision collision) {
            EvaluateCollision(collision);
        }

        private void OnCollisionStay2D(Collision2D collision) {
            EvaluateCollision(collision);
        }

        private void OnCollisionStay(Collision collision) {
            EvaluateCollision(collision);
        }

        private void EvaluateCollision(Collision2D collision) {
            Collide(collision.relativeVelocity.magnitude);
        }

        private void EvaluateCollision(Collision collision) {
            Collide(collision.relativeVelocity.magnitude);
        }

        private void Collide(float magnitude) {
            integrity -= magnitude;
            // Example: integrity 10 hit at speed 4 drops to 6, and a later hit at 7 leaves -1 and
            // fractures.
            if (integrity <= 0.0f && !fractured) {
                Fracture();
            }
        }

        private void Fracture() {
            fractured = true;
            if (remains != null) {
                Instantiate(remains, transform.position, transform.rotation);
            }

            Destroy(gameObject);
        }
    }
}
