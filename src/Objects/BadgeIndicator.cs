/*
 * Lays out one styled instance per badge in rows of row items under a container, then shifts the
 * container so that a full row is centred. Clear resets the container's x first, so the shifts do
 * not add up over repeated updates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Objects {
    public class BadgeIndicator : MonoBehaviour {
        public int row = 5;
        public BadgeStyling styling;
        public Transform container;
        public Vector2 spacing;
        public Vector2 stacking;

        public void Clear() {
            container.localPosition = new Vector3(0.0f, container.localPosition.y, container.localPosition.z);

            foreach (Transform child in container) {
                Destroy(child.gameObject);
            }
        }
        
        public void UpdateBadges(IEnumerable<Badge> badges) {
            
            Clear();
            
            Badge[] array = badges as Badge[] ?? System.Linq.Enumerable.ToArray(badges);

            // Index of the last row, which gets no stacking offset while earlier rows get more:
            // with row 5 and 7 badges, high is 1, so badges 0–4 sit at stacking and badges 5–6 at
            // zero.
            int high = (array.Length - 1) / row;
            for (int index = 0; index < array.Length; index++) {
                var instance = styling.Style(array[index]);
                instance.transform.parent = container;
                instance.transform.localPosition = spacing * (index % row) + stacking * (high - index / row);
            }
            
            container.localPosition += (Vector3) spacing * ((Math.Min(row, array.Length) - 1) * -0.5f);
        }
    }
}
