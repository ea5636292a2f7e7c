/*
 * Keeps at most one live spawn: a trigger spawns only after the last instance has been destroyed.
 */
using UnityEngine;

namespace Objects.Spawners {
    public class InstancedSpawner : PointSpawner {
        private GameObject instance;
        
        public override void Trigger() {
            if (instance == null) {
                instance = Spawn();
            }
        }
    }
}
