using System.Linq;
using Objects;
using UnityEngine;

namespace Controllers.Manual {
    public class CardController : MonoBehaviour {
        private bool looting;

        public void Loot() {
            looting = true;
        }

        /// <summary>
        /// Stays true until the loot on offer has been picked, which moves it onto layer "Garbage".
        /// </summary>
        public bool IsLooting() {
            int garbage = LayerMask.NameToLayer("Garbage");

            looting = looting && FindObjectsByType<Loot>(FindObjectsSortMode.None).Any(loot => loot.gameObject.layer != garbage);

            return looting;
        }
    }
}
