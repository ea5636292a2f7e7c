/*
 * Base for spawners: each listed trigger calls Trigger, which asks the subclass for a spot through
 * Spawn. A random prefab is then instantiated there with the spawner's rotation, parented to the
 * spawner, and announced through Spawned.
 */
using Objects.Triggers;
using UnityEngine;

namespace Objects.Spawners {
    public abstract class Spawner : MonoBehaviour {
        public Vector2 position;

        public GameObject[] prefabs;
        
        public Trigger[] triggers;
        
        void Start() {
            foreach (Trigger trigger in triggers) {
                trigger.Triggered += Trigger;
            }
        }

        public virtual void Trigger() {
            Spawn();
        }
        
        protected abstract GameObject Spawn();

        protected GameObject Spawn(Vector3 position) {
            GameObject instance = Instantiate(prefabs[Random.Range(0, prefabs.Length)], position, transform.rotation);

            instance.transform.parent = transform;

            // Raised after parenting, so handlers can read and change the local position.
            Spawned?.Invoke(instance);

            return instance;
        }

        public delegate void SpawnEvent(GameObject instance);
        public virtual event SpawnEvent Spawned;
    }
}
