/*
 * Tracks the witch's health, shows it as one heart badge per point, and plays a sound with the
 * Summon animation trigger on request. When damage takes health to zero or below, it logs a loss
 * and loads the Overrun scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Objects {
    public class Witch : MonoBehaviour {
        public Animator animator;

        public BadgeIndicator badges;
        public Audio.AudioRandomizer sound;

        public int health = 3;

        private static readonly int SUMMON = Animator.StringToHash("Summon");

        public void AnimateSummon() {
            sound.Play();
            animator.SetTrigger(SUMMON);
        }

        public IEnumerator Damage(int power) {
            health -= power;
            UpdateBadges();
            if (health <= 0) {
                Debug.Log("You lose!");
                Utility.Scenes.OpenScene("Overrun");
            }

            // The single yield lets callers wait on this as a coroutine. The scene switch happens
            // before it.
            yield return null;
        }

        private void Start() {
            UpdateBadges();
        }

        private void UpdateBadges() {
            List<Badge> badgeUpdates = new();
            // Health at zero or below adds no hearts, because the loop never runs.
            for (int a = 0; a < health; a++) {
                badgeUpdates.Add(Badge.Heart);
            }

            badges.UpdateBadges(badgeUpdates);
        }
    }
}
