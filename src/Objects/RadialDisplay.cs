/*
 * Each frame, sets an image's fill to the periodic timer's progress.
 */
using Objects.Triggers;
using UnityEngine;
using UnityEngine.UI;

namespace Objects {
    public class RadialDisplay : MonoBehaviour {
        public Image radial;
        public PeriodicTrigger timer;

        void Update() {
            radial.fillAmount = timer.Progress();
        }
    }
}
