/*
 * Checks that the marker attributes on a BehaviorReference subclass can be read back by
 * reflection, with Rename giving its target name, and that a BehaviorReference hands back the very
 * array set on externalBehaviors until OnReset clears it to null.
 */
using System.Reflection;
using Beebyte.Obfuscator;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Xunit;

public class BehaviorAndObfuscatorTests
{
    [Rename("EnemyPatrol"), Skip, SkipRename, ReplaceLiteralsWithName]
    class PatrolReference : BehaviorReference
    {
        [ObfuscateLiterals]
        public void Patrol() { }
    }

    [Fact]
    public void ObfuscatorAttributesAreFoundByReflection()
    {
        var type = typeof(PatrolReference);
        Assert.Equal("EnemyPatrol", type.GetCustomAttribute<RenameAttribute>().GetTarget());
        Assert.True(type.IsDefined(typeof(SkipAttribute)));
        Assert.True(type.IsDefined(typeof(SkipRenameAttribute)));
        Assert.True(type.IsDefined(typeof(ReplaceLiteralsWithNameAttribute)));
        Assert.True(type.GetMethod("Patrol").IsDefined(typeof(ObfuscateLiteralsAttribute)));
    }

    [Fact]
    public void BehaviorReferenceGivesItsExternalBehaviorsUntilReset()
    {
        var behaviors = new[] { new ExternalBehavior(), new ExternalBehavior() };
        var task = new PatrolReference { externalBehaviors = behaviors };
        // Assert.Same checks identity, so the getter must return the array it was given and not a
        // copy.
        Assert.Same(behaviors, task.GetExternalBehaviors());
        task.OnReset();
        Assert.Null(task.GetExternalBehaviors());
    }
}
