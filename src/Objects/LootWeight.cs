/*
 * Pairs a card with an integer weight; Serializable lets Unity store it in serialized fields.
 */
using System;
using Objects.Cards;

namespace Objects {
    [Serializable]
    public struct LootWeight {
        public Card card;
        public int weight;
    }
}
