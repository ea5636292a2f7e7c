using UnityEngine;
using Objects.Cards.Piles;

namespace Objects {
    public class FirstTurn : MonoBehaviour {
        public Collection hand;
        public Deck deck;

        // Start is called before the first frame update
        void Start() {
            // Opening hand: three separate draws from the deck into the hand.
            deck.Draw(hand);
            deck.Draw(hand);
            deck.Draw(hand);
        }
    }
}
