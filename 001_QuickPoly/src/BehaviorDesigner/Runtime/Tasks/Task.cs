namespace BehaviorDesigner.Runtime.Tasks
{
    /// <summary>
    /// Base class for every task of a behavior tree.
    /// </summary>
    public abstract class Task
    {
        /// <summary>
        /// Resets the public variables.
        /// </summary>
        public virtual void OnReset() { }
    }
}
