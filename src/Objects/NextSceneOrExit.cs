/*
 * On any key, quits through Scenes if Escape is held and otherwise opens the given scene.
 */
using Utility;
using UnityEngine;

namespace Objects {
    public class NextSceneOrExit : MonoBehaviour {
        public int scene;

        private void Update() {
            if (Input.anyKey) {
                // Escape also counts for anyKey, so it has to be tested inside.
                if (Input.GetKey(KeyCode.Escape)) {
                    Scenes.Quit();
                } else {
                    Scenes.OpenScene(scene);
                }
            }
        }
    }
}
