using System;
using UnityEngine;

namespace AntiCheatTools.CheatDetection
{
    /// <summary>
    /// Receives the cheats that the protected types detect and reports them.
    /// </summary>
    public static class CheatDetector
    {
        /// <summary>
        /// While TRUE, protected types report a change of their values made behind their back.
        /// </summary>
        public static bool IsDetectingMemoryModification { get; set; } = true;

        /// <summary>
        /// Reports that a value of the given type was modified in memory
        /// </summary>
        /// <param name="type">Type of the modified value</param>
        public static void DetectMemoryModification(Type type)
        {
            Debug.LogWarning("Memory modification detected on a value of " + type);
        }
    }
}
