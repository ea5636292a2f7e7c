using UnityEngine;

namespace Objects {
    public class Freeze : MonoBehaviour {
        /// <summary>
        /// Brings this object and everything under it to rest.
        /// </summary>
        public void Stop() {
            foreach (Rigidbody2D body in GetComponentsInChildren<Rigidbody2D>()) {
                body.velocity = Vector2.zero;
            }
        }
    }
}
