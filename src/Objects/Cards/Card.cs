/*
 * A card whose draw animation fires the Animator trigger named Draw, hashed once.
 */
using UnityEngine;

namespace Objects.Cards {
    public class Card : MonoBehaviour {
        private static readonly int DRAW = Animator.StringToHash("Draw");

        public Animator animator;

        public void AnimateDraw() {
            animator.SetTrigger(DRAW);
        }
    }
}
