/*
 * Static shortcuts for Unity scene loading, by name or build index, and for quitting the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Utility {
    public static class Scenes {
        public static void OpenScene(string scene) {
            SceneManager.LoadScene(scene);
        }

        public static void OpenScene(int scene) {
            SceneManager.LoadScene(scene);
        }

        public static void Quit() {
            Application.Quit();
        }
    }
}
