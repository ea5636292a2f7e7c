/*
 * Moves by a fixed step every frame until its position falls inside a destination box, then
 * destroys itself; the spawning side sets both the step and the box.
 */
using UnityEngine;

namespace Objects {
    public class Pilgrim : MonoBehaviour {
        private Vector3 movement;
        private float destinationXMin;
        private float destinationXMax;
        private float destinationYMin;
        private float destinationYMax;
        
        void Update() {
            // The step is applied per frame, not scaled by Time.deltaTime.
            transform.position += movement;

            // The x bounds and the upper y bound are inclusive, while the lower y bound is
            // exclusive.
            if (destinationXMin <= transform.position.x && transform.position.x <= destinationXMax && destinationYMin < transform.position.y && transform.position.y <= destinationYMax) {
                Destroy(gameObject);
            }
        }
        
        public void SetMovement(Vector3 movement) {
            this.movement = movement;
        }
        
        public void SetDestination(float destinationXMin, float destinationXMax, float destinationYMin, float destinationYMax) {
            this.destinationXMin = destinationXMin;
            this.destinationXMax = destinationXMax;
            this.destinationYMin = destinationYMin;
            this.destinationYMax = destinationYMax;
        }
    }
}
