using System;

namespace BehaviorDesigner.Runtime.Tasks
{
    /// <summary>
    /// Describes what a task does.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TaskDescriptionAttribute : Attribute
    {
        public TaskDescriptionAttribute(string description)
        {
        }
    }
}
