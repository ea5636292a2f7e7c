/*
 * Each frame, rotates this object to point along forwards as turned by the main camera, which is
 * cached at Start, and uses the camera's up as its up.
 */
using UnityEngine;

namespace Objects {
    public class Billboard : MonoBehaviour {
        public Vector3 forwards;
        private Camera camera;
        
        private void Start() {
            camera = Camera.main;
        }
        
        private void Update() {
            Transform watch = camera.transform;
            
            transform.rotation = Quaternion.LookRotation(watch.rotation * forwards, watch.up);
        }
    }
}
