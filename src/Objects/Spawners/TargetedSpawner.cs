/*
 * Spawns each time at the target's current world position plus offset.
 */
using UnityEngine;

namespace Objects.Spawners {
    public class TargetedSpawner : PointSpawner {
        public Transform target;
        public Vector3 offset;
        
        public override void Trigger() {
            Spawn(target.position + offset);
        }
    }
}
