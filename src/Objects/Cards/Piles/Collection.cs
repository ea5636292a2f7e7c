using System.Collections.Generic;
using UnityEngine;

namespace Objects.Cards.Piles {
    /// <summary>
    /// A pile whose cards are the cards under its transform.
    /// </summary>
    public class Collection : MonoBehaviour {
        public IEnumerable<Card> Cards() {
            foreach (Transform child in transform) {
                Card card = child.GetComponent<Card>();

                if (card != null) {
                    yield return card;
                }
            }
        }
    }
}
