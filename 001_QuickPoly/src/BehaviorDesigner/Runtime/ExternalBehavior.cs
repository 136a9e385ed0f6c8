namespace BehaviorDesigner.Runtime
{
    /// <summary>
    /// A behavior tree kept outside of the tree that references it.
    /// </summary>
    public class ExternalBehavior
    {
    }
}
