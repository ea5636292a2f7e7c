/*
 * Spawns at a uniformly random point in the rectangle from position to position plus size, at the
 * spawner's own z.
 */
using UnityEngine;

namespace Objects.Spawners {
    public class RectangleSpawner : Spawner {
        public Vector2 size;

        protected override GameObject Spawn() {
            return Spawn(new Vector3(Random.Range(position.x, position.x + size.x), Random.Range(position.y, position.y + size.y), transform.position.z));
        }
    }
}
