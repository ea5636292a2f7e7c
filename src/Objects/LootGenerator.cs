/*
 * Coroutine that draws three cards by weight and shows them through a new Loot instance. It then
 * starts the controller's looting mode and waits until the controller stops reporting looting.
 */
using System.Collections;
using System.Collections.Generic;
using Controllers.Manual;
using Objects.Cards;
using Objects.Cards.Piles;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Objects {
    public class LootGenerator : MonoBehaviour {
        public CardController controller;
        public Deck deck;
        public Loot loot;

        public IEnumerator Generate(IEnumerable<LootWeight> table) {
            List<Card> cards = new List<Card>();

            // Each card is listed once per unit of weight, so weight 3 is three times as likely as
            // weight 1; zero or negative weight leaves the card out.
            foreach (LootWeight entry in table) {
                for (int index = 0; index < entry.weight; index++) {
                    cards.Add(entry.card);
                }
            }

            Card a;
            Card b;
            Card c;
            
            a = cards[Random.Range(0, cards.Count)];
            // Remove drops only the first copy, so a weighted card can be drawn again: with A
            // listed twice and B once, picking A leaves A and B. The table needs at least three
            // entries in total.
            cards.Remove(a);
            
            b = cards[Random.Range(0, cards.Count)];
            cards.Remove(b);
            
            c = cards[Random.Range(0, cards.Count)];
            cards.Remove(c);

            Loot instance = Instantiate(loot);
            instance.Options(deck, a, c, b);

            controller.Loot();
            yield return new WaitWhile(controller.IsLooting);
        }
    }
}
