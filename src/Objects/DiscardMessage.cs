/*
 * Shows or hides this object and sets its label to the word Discard followed by a count.
 */
using TMPro;
using UnityEngine;

namespace Objects {
    public class DiscardMessage : MonoBehaviour {
        public TextMeshPro text;

        public void UpdateVisible(bool visible) {
            gameObject.SetActive(visible);
        }

        public void UpdateCount(int count) {
            text.text = $"Discard {count}";
        }
    }
}
