using System;

namespace BehaviorDesigner.Runtime.Tasks
{
    /// <summary>
    /// Names the icon that a task is shown with.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TaskIconAttribute : Attribute
    {
        public TaskIconAttribute(string iconPath)
        {
        }
    }
}
