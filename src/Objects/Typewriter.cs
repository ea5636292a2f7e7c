/*
 * Takes the label's text at Start, empties it, and retypes it one step per interval, where a step
 * is a character or the line break of an empty line. Key sounds play every soundInterval steps and
 * a return sound follows each non-empty line. Once all lines are typed, the onCompletion object is
 * shown.
 */
using System;
using Audio;
using TMPro;
using UnityEngine;

namespace Objects {
    public class Typewriter : MonoBehaviour {
        public float initialDelay = 0.0f;
        public float interval;
        public int soundInterval;
        public TextMeshProUGUI text;
        public AudioRandomizer keySound;
        public AudioRandomizer returnSound;
        public GameObject onCompletion;
        
        protected string[] lines;

        protected int line = 0;
        protected int character = 0;
        protected int total = 0;

        protected float delay;

        protected bool done = false;
        
        void Start() {
            lines = text.text.Split('\n');
            text.text = "";

            // The first step waits for the initial delay plus one interval.
            delay = interval + initialDelay;
        }
        
        void Update() {
            if (!done) {
                delay -= Time.deltaTime;
                
                if (delay <= 0.0f) {
                    done = Type();

                    if (done && onCompletion != null) {
                        onCompletion.gameObject.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only once all lines are typed; otherwise it consumes one step. For the
        /// lines Hi and an empty line, the steps are H, then i with its line break, then the blank
        /// line's break, then done.
        /// </summary>
        protected bool Type() {
            if (line >= lines.Length) {
                return true;
            }

            if (lines[line].Length == 0) {
                TypeReturn();
            } else {
                // soundInterval must be positive, because zero throws DivideByZeroException.
                TypeCharacter(total % soundInterval == 0);
                
                if (character >= lines[line].Length) {
                    TypeReturn(true);
                }
            }

            // Reset rather than added, so any time overshooting the step is dropped.
            delay = interval;
            total++;
            
            return false;
        }
        
        protected virtual void TypeCharacter(bool sound = false) {
            text.text += lines[line][character];
            character++;

            if (sound) {
                keySound.Play();
            }
        }
        
        protected void TypeReturn(bool sound = false) {
            text.text += '\n';
            line++;
            character = 0;

            if (sound) {
                returnSound.Play();
            }
        }
    }
}
