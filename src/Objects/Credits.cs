/*
 * Plays the card's draw animation once when the scene starts.
 */
using Objects.Cards;
using UnityEngine;

namespace Objects {
    public class Credits : MonoBehaviour {
        public Card card;

        void Start() {
            card.AnimateDraw();
        }
    }
}
