/*
 * Opens the given scene as soon as any key is held in a frame.
 */
using Utility;
using UnityEngine;

namespace Objects {
    public class NextScene : MonoBehaviour {
        public int scene;

        private void Update() {
            if (Input.anyKey) {
                Scenes.OpenScene(scene);
            }
        }
    }
}
