/*
 * Exposes a Span from the world x of front to that of back, recomputed on every read.
 */
using Data;
using UnityEngine;

namespace Objects {
    public class Battlefield : MonoBehaviour {
        public Transform front;
        public Transform back;

        public Span Span {
            get { return new Span(front.position.x, back.position.x); }
        }
    }
}
