/*
 * Shows three loot card choices. When one is picked, it plays select on that choice and reject on
 * the others, fades the background, gives the card to the deck and moves itself to the Garbage
 * layer. Options must be called before Chosen, since Options supplies the deck.
 */
using Objects.Cards;
using Objects.Cards.Piles;
using UnityEngine;

namespace Objects {
    public class Loot : MonoBehaviour {
        /// <summary>
        /// Trigger names are hashed once and reused, while Fade is passed as a plain string.
        /// </summary>
        private static readonly int SELECT = Animator.StringToHash("Select");
        private static readonly int REJECT = Animator.StringToHash("Reject");

        public Animator background;

        public LootChoice left;
        public LootChoice center;
        public LootChoice right;

        private Deck deck;
        
        public void Options(Deck deck, Card left, Card center, Card right) {
            this.deck = deck;
            
            this.left.DisplayCard(this, left);
            this.center.DisplayCard(this, center);
            this.right.DisplayCard(this, right);
        }
        
        public void Chosen(LootChoice chosen, Card card) {
            background.SetTrigger("Fade");

            chosen.animator.SetTrigger(SELECT);

            foreach (LootChoice choice in new[] {left, center, right}) {
                if (choice != chosen) {
                    choice.animator.SetTrigger(REJECT);
                }
            }
            
            deck.Loot(card);

            gameObject.layer = LayerMask.NameToLayer("Garbage");

        }
    }
}
