using System.Collections.Generic;
using UnityEngine;

namespace Objects.Cards.Piles {
    public class Deck : MonoBehaviour {
        public List<Card> cards = new List<Card>();

        /// <summary>
        /// Takes one card at random out of the deck and puts an instance of it into the collection;
        /// an empty deck draws nothing.
        /// </summary>
        public void Draw(Collection collection) {
            if (cards.Count == 0) {
                return;
            }

            Card card = cards[Random.Range(0, cards.Count)];
            cards.Remove(card);

            Instantiate(card, collection.transform).AnimateDraw();
        }

        public void Loot(Card card) {
            cards.Add(card);
        }
    }
}
