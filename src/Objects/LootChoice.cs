using Objects.Cards;
using UnityEngine;

namespace Objects {
    public class LootChoice : MonoBehaviour {
        public Animator animator;
        
        private Loot loot;
        private Card card;

        public void DisplayCard(Loot loot, Card card) {
            this.loot = loot;
            // The original card, not the displayed copy, is what Chosen hands to the deck.
            this.card = card;

            Card card1 = Instantiate(card, transform);
            card1.gameObject.layer = LayerMask.NameToLayer("Loot");
            card1.AnimateDraw();
        }

        public void Chosen() {
            loot.Chosen(this, card);
        }
    }
}
