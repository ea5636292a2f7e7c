/*
 * Base component holding the Triggered event that spawners subscribe to and subclasses override.
 */
using UnityEngine;

namespace Objects.Triggers {
    public class Trigger : MonoBehaviour {
        public virtual event TriggerEvent Triggered;
        
        public delegate void TriggerEvent();
    }
}
