/*
 * Holds one card offer for a Loot: DisplayCard shows a copy of the card on the Loot layer, and
 * Chosen reports the card it was given, not the copy, back to that Loot.
 */
using Objects.Cards;
using UnityEngine;

namespace Objects {
    public class LootChoice : MonoBehaviour {
        public Animator animator;
        
        private Loot loot;
        private Card card;

        public void DisplayCard(Loot loot, Card card) {
            this.loot = loot;
            this.card = card;

            Card copy = Instantiate(card, transform);
            copy.gameObject.layer = LayerMask.NameToLayer("Loot");
            copy.AnimateDraw();
        }

        public void Chosen() {
            loot.Chosen(this, card);
        }
    }
}
