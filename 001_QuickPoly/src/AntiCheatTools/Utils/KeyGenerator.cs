/*
 * Removes this component from its GameObject as soon as Awake runs.
 */
using UnityEngine;

namespace AntiCheatTools.Utils
{
    public class KeyGenerator : MonoBehaviour
    {
        private void Awake()
        {
            Destroy(this);
        }
    }
}
