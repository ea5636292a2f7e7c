/*
 * Declares a component with no fields or behaviour of its own.
 */
using UnityEngine;

namespace Objects {
    public class Tracker : MonoBehaviour {
    }
}
