/*
 * Snapshot keeps its own copies of two parallel arrays: components and one bool flag per
 * component, which IsComponentExpanded treats as the expanded state. It can be filled from two
 * arrays, from one array with a single shared flag, or from a Reorder's fields. It can answer a
 * lookup for one component and write its copies back into a Reorder.
 */
using UnityEngine;

namespace ALSARIX.Reorder {
    
    public class Snapshot {
        
        /// <summary>
        /// Parallel arrays: entry i of _states belongs to entry i of _components, and every
        /// constructor gives both the same length.
        /// </summary>
        UnityEngine.Component[] _components;
        bool[] _states;

        // ********************************** Constructors **********************************
        
        public Snapshot(UnityEngine.Component[] components, bool[] states) {
            // The length comes from components, so states must be at least as long or the loop
            // throws IndexOutOfRangeException, and any extra states are ignored.
            _components =  new UnityEngine.Component[components.Length];
            _states = new bool[components.Length];
            for (int i = 0; i < components.Length; i++) {
                _components[i] = components[i];
                _states[i] = states[i];
            }
        }
    
        /// <summary>
        /// For example, three components with state false give three false entries.
        /// </summary>
        public Snapshot(UnityEngine.Component[] components, bool state) {
            _components =  new UnityEngine.Component[components.Length];
            _states = new bool[components.Length];
            for (int i = 0; i < components.Length; i++) {
                _components[i] = components[i];
                _states[i] = state;
            }
        }

        public Snapshot(Reorder reorder) {
            // The same length rule applies: reorder.states must be at least as long as
            // reorder.components.
            _components =  new UnityEngine.Component[reorder.components.Length];
            _states = new bool[_components.Length];
            for (int i = 0; i < _components.Length; i++) {
                _components[i] = reorder.components[i];
                _states[i] = reorder.states[i];
            }
        }

        // ********************************** Properties **********************************
        
        public int Length { get { return _states.Length; } }
        
        // ********************************** Instance Methods **********************************
        
        public bool IsComponentExpanded(UnityEngine.Component component) {
            // This is a linear search that compares component references, and the first match wins
            // if a component appears twice.
            for (int i = 0; i < _components.Length; i++) {
                if (_components[i]==component) return _states[i];
            }
            // A component that is not in the snapshot counts as not expanded.
            return false;
        }
        
        public void CopyTo(Reorder reorder) {
            // New arrays replace the Reorder's own, so later edits to the Reorder do not change
            // this snapshot.
            reorder.components = new UnityEngine.Component[_components.Length];
            reorder.states = new bool[_components.Length];
            for(int i = 0; i < _components.Length; i++) {
                reorder.components[i] = _components[i];
                reorder.states[i] = _states[i];        
            }
        }
    }
}
