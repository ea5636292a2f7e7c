/*
 * Runs the wizard side of each turn. Iterate lets every wizard-faction combatant act in sequence,
 * then decides whether to summon another. Summoned combatants are set to the Wizard faction,
 * facing backwards (Forwards -1), and activate at the battlefield's back transform. The ratio of
 * summoned to amount feeds each entry's probability curve. Once amount is reached and no wizard
 * remains, the Survived scene loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Objects.Combatants;
using UnityEngine;

namespace Objects {
    public class WizardArmy : MonoBehaviour {
        public int amount = 10;
        public Audio.AudioRandomizer ambiance;
        public Battlefield battlefield;

        public SummonProbability[] summons;

        [Serializable]
        public struct SummonProbability {
            public Combatant combatant;

            public AnimationCurve probability;
        }

        private int summoned = 0;

        private void Summon(Combatant summon) {
            Combatant combatant = Instantiate(summon);
            combatant.Faction = "Wizard";
            combatant.Forwards = -1;
            summoned++;
            StartCoroutine(combatant.Activate(battlefield.back.position, battlefield.back.rotation));
        }

        private void SummonMinimal() {
            Summon(summons[0].combatant);
        }

        private void SummonProbabilistic() {
            // Luck climbs from 0 toward 1 as summons accumulate, so 4 of 10 gives 0.4. Entries are
            // tried in array order, so earlier entries take precedence, and if every roll fails
            // nothing is summoned this turn.
            float luck = (float)summoned / amount;

            foreach (SummonProbability summon in summons) {
                if (UnityEngine.Random.Range(0f, 1f) <= summon.probability.Evaluate(luck)) {
                    Summon(summon.combatant);
                    return;
                }
            }
        }

        [ContextMenu("Summon")]
        private void SummonForce() {
            float luck = (float)summoned / amount;
            Dictionary<Combatant, float> probabilities = new Dictionary<Combatant, float>();

            foreach (SummonProbability summon in summons) {
                probabilities[summon.combatant] = summon.probability.Evaluate(luck);
            }

            // This is a weighted pick over the curve values. With weights 1 and 3, a roll in 0..1
            // picks the first and a roll in 1..4 picks the second. A combatant listed twice
            // collapses to one key holding the later weight.
            float roll = UnityEngine.Random.Range(0f, probabilities.Values.Sum());
            foreach (KeyValuePair<Combatant, float> kvp in probabilities) {
                if (roll <= kvp.Value) {
                    Summon(kvp.Key);
                    return;
                }

                roll -= kvp.Value;
            }
        }

        [ContextMenu("Iterate")]
        public IEnumerator Iterate() {
            ambiance.Play();
            foreach (Combatant combatant in Army()) {
                yield return StartCoroutine(combatant.Iterate());
            }

            yield return new WaitForEndOfFrame();

            // The first turn summons summons[0]. An emptied field forces a weighted summon until
            // amount is reached.
            if (summoned == 0) {
                SummonMinimal();
            }
            else if (summoned >= amount) {
                if (!Army().Any()) {
                    Utility.Scenes.OpenScene("Survived");
                }
            }
            else if (!Army().Any()) {
                SummonForce();
            }
            else {
                SummonProbabilistic();
            }
            ambiance.Stop();
        }

        private static IEnumerable<Combatant> Army() {
            return FindObjectsByType<Combatant>(FindObjectsSortMode.None).Where(combatant => combatant.Faction == "Wizard");
        }
    }
}
