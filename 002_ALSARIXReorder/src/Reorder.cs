/*
 * Holds a list of components with one bool flag each, plus a Snapshot reference. It destroys
 * itself in Awake, so the data is only available until Unity wakes it.
 */
using UnityEngine;

namespace ALSARIX.Reorder {

    [DisallowMultipleComponent]
    [AddComponentMenu("")]

    public sealed class Reorder : MonoBehaviour {
        
        public Snapshot snapshot;
        public UnityEngine.Component[] components;
        public bool[] states;
        
        // ********************************** Instance Methods **********************************
        
        void Awake() {
            UnityEngine.Object.Destroy(this);
        }
    }
}
