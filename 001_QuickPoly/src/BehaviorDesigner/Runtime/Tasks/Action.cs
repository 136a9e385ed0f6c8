namespace BehaviorDesigner.Runtime.Tasks
{
    /// <summary>
    /// Base class for any custom Actions. Handles any initialization of the task.
    /// </summary>
    public abstract class Action : Task
    {
    }
}
