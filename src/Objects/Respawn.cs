/*
 * Trigger zone that handles a character, or one of its body parts, entering. It stops the
 * character's Freeze component if one is present, and after delay seconds moves the character to
 * the spawn point and plays Climb; anything else entering is destroyed.
 */
using Utility;
using UnityEngine;

namespace Objects {
    public class Respawn : MonoBehaviour {
        public Transform spawn;
        public float delay;
        
        public Animator animator;

        private float timer;
        
        private Transform spawning;

        private void Update() {
            if (spawning != null) {
                timer -= Time.deltaTime;

                if (timer <= 0) {
                    Spawn();
                    spawning = null;
                }
            }
        }

        private void OnTriggerEnter2D(Collider2D other) {
            if (other.tag.Equals("Character")) {
                // Another entry restarts the countdown and retargets it.
                timer = delay;
                spawning = other.transform;
            } else if (other.tag.Equals("BodyPart")) {
                timer = delay;
                spawning = other.transform.parent;
            }

            if (spawning != null) {
                Freeze freeze = spawning.GetComponent<Freeze>();
                
                if (freeze != null) {
                    freeze.Stop();
                }
            } else {
                Destroy(other.gameObject);
            }
        }

        private void Spawn() {
            spawning.position = spawn.position;
            animator.Play("Climb");
        }
    }
}
