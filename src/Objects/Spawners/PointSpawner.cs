/*
 * Spawns at the position field, taken as world x and y, with z set to 0.
 */
using UnityEngine;

namespace Objects.Spawners {
    public class PointSpawner : Spawner {
        protected override GameObject Spawn() {
            return Spawn(new Vector3(position.x, position.y, 0));
        }
    }
}
