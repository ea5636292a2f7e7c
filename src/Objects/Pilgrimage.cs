/*
 * Listens to a spawner and configures each new Pilgrim it creates with this object's movement and
 * destination box, after putting it at local z 0.
 */
using Objects.Spawners;
using UnityEngine;

namespace Objects {
    public class Pilgrimage : MonoBehaviour {
        public Spawner spawner;
        public Vector2 movement;
        public float destinationXMin;
        public float destinationXMax;
        public float destinationYMin;
        public float destinationYMax;
        
        void Start() {
            // Instances spawned before this subscription are not configured.
            spawner.Spawned += Spawned;
        }
        
        private void Spawned(GameObject instance) {
            // Every spawned prefab must carry a Pilgrim, or the next line throws.
            Pilgrim pilgrim = instance.GetComponent<Pilgrim>();

            var transform = pilgrim.transform;
            Vector3 position = transform.localPosition;
            position.z = 0;
            transform.localPosition = position;
            pilgrim.SetMovement(movement);
            pilgrim.SetDestination(destinationXMin, destinationXMax, destinationYMin, destinationYMax);
        }
    }
}
