namespace BehaviorDesigner.Runtime
{
    /// <summary>
    /// A variable that is set by name on a referenced tree.
    /// </summary>
    public class SharedNamedVariable
    {
    }
}
