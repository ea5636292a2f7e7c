using System.Collections;
using System.Linq;
using Data;
using UnityEngine;

namespace Objects.Combatants {
    public class Combatant : MonoBehaviour {
        public float step = 1.0f;
        public int power = 1;

        public string Faction { get; set; }

        /// <summary>
        /// +1 walks toward the back of the battlefield, -1 toward its front.
        /// </summary>
        public int Forwards { get; set; } = 1;

        public IEnumerator Activate(Vector3 position, Quaternion rotation) {
            transform.position = position;
            transform.rotation = rotation;

            yield break;
        }

        /// <summary>
        /// One turn: a step forwards; at the end of the battlefield it hits the witch and leaves.
        /// </summary>
        public IEnumerator Iterate() {
            Span span = FindObjectsByType<Battlefield>(FindObjectsSortMode.None).First().Span;
            float end = Forwards < 0 ? span.Start : span.End;

            Vector3 position = transform.position;
            position.x += Forwards * step;
            transform.position = position;

            if ((position.x - end) * Forwards >= 0.0f) {
                Witch witch = FindObjectsByType<Witch>(FindObjectsSortMode.None).First();

                yield return StartCoroutine(witch.Damage(power));

                Destroy(gameObject);
            }
        }
    }
}
