/*
 * Maps each badge value to a fresh instance of its prefab and hands the new object to the caller,
 * who decides where it lives; values with no matching case throw ArgumentOutOfRangeException.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Objects {
    public class BadgeStyling : MonoBehaviour {
        public GameObject heart;
        public GameObject spook;
        public GameObject poison;
        public GameObject sleep;

        public GameObject Style(Badge badge) {
            return badge switch {
                Badge.Heart    => Object.Instantiate(heart),
                Badge.Spook    => Object.Instantiate(spook),
                Badge.Poison   => Object.Instantiate(poison),
                Badge.Sleep    => Object.Instantiate(sleep),
                Badge.Stuck    => throw new NotImplementedException(),
                Badge.Slow     => throw new NotImplementedException(),
                _              => throw new ArgumentOutOfRangeException(nameof(badge), badge, null)
            };
        }
    }
}
