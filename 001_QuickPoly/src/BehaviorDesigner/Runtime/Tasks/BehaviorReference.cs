using System;
using UnityEngine;
using BehaviorDesigner.Runtime;

namespace BehaviorDesigner.Runtime.Tasks
{
    /// <summary>
    /// Abstract, so subclasses can choose the trees by overriding GetExternalBehaviors, which by
    /// default returns the serialized array.
    /// </summary>
    [TaskDescription("Behavior Reference allows you to run another behavior tree within the current behavior tree.")]

    [HelpURL("http://www.opsive.com/assets/BehaviorDesigner/documentation.php?id=53")]
    [TaskIcon("BehaviorTreeReferenceIcon.png")]
    public abstract class BehaviorReference : Action
    {
        [Tooltip("External behavior array that this task should reference")]
        public ExternalBehavior[] externalBehaviors;
        [Tooltip("Any variables that should be set for the specific tree")]
        public SharedNamedVariable[] variables;

        /// <summary>
        /// Hidden from the inspector but still public. OnReset clears only externalBehaviors and
        /// leaves this and variables unchanged.
        /// </summary>
        [HideInInspector] public bool collapsed;

        /// <summary>
        /// Returns all of the available external behavior trees.
        /// </summary>
        /// <returns>All of the available external behavior trees.</returns>
        public virtual ExternalBehavior[] GetExternalBehaviors() { return externalBehaviors; }

        /// <summary>
        /// Resets the public variables.
        /// </summary>
        public override void OnReset() { externalBehaviors = null; }
    }
}
