/*
 * Checks the QuickPoly mesh modifiers on a four-vertex quad: each fill turns the vertex colours
 * white and writes its colours, type and coords to the material only where the material declares
 * the property. The gradient rows trace how the percentage moves the two colours, and
 * FacingModifier is checked for keeping, reversing and doubling the triangles.
 */
using System.Linq;
using QuickPoly;
using UnityEngine;
using Xunit;

public class QuickPolyTests
{
    static readonly Color Red = new Color(1, 0, 0);

    /// <summary>
    /// Red vertex colours let the tests see the fills replace them with white; the quad is two
    /// triangles, 0-1-2 and 0-2-3.
    /// </summary>
    static MeshData Quad() => new MeshData
    {
        Vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 1, 0), new Vector3(0, 1, 0) },
        Colors = new[] { Red, Red, Red, Red },
        UV = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) },
        Triangles = new[] { 0, 1, 2, 0, 2, 3 }
    };

    /// <summary>
    /// Declares the four properties that the fills look for, so that each one gets set.
    /// </summary>
    static Material GradientMaterial() => new Material("_GradientColorA", "_GradientColorB", "_GradientType", "_GradientCoords");

    [Fact]
    public void EmptyFillWhitensEachVertex()
    {
        var data = Quad();
        var material = GradientMaterial();
        new EmptyFill().ModifyData(data, material);
        Assert.Equal(Enumerable.Repeat(Color.white, 4), data.Colors);
        // EmptyFill writes nothing to the material, so reading colour A gives the default that
        // Material returns for a property never set.
        Assert.Equal(default(Color), material.GetColor("_GradientColorA"));
    }

    [Fact]
    public void SingleColorFillSetsBothGradientColours()
    {
        var data = Quad();
        var material = GradientMaterial();
        new SingleColorFill { color = Red }.ModifyData(data, material);
        Assert.Equal(Enumerable.Repeat(Color.white, 4), data.Colors);
        Assert.Equal(Red, material.GetColor("_GradientColorA"));
        Assert.Equal(Red, material.GetColor("_GradientColorB"));
    }

    /// <summary>
    /// The rows show colour B falling from 1 to 0 over the first half and A over the second: at
    /// 0.25, A is 1 and B is 1 - 2 × 0.25 = 0.5; at 0.75, A is 2 - 2 × 0.75 = 0.5 and B is 0.
    /// </summary>
    [Theory]
    [InlineData(0f, 1f, 1f)]
    [InlineData(0.25f, 1f, 0.5f)]
    [InlineData(0.5f, 1f, 0f)]
    [InlineData(0.75f, 0.5f, 0f)]
    [InlineData(1f, 0f, 0f)]
    public void RadialGradientFillSetsColoursByPercentage(float percentage, float greyA, float greyB)
    {
        var data = Quad();
        var material = GradientMaterial();
        new RadialGradientFill { percentage = percentage }.ModifyData(data, material);
        Assert.Equal(Enumerable.Repeat(Color.white, 4), data.Colors);
        Assert.Equal(new Color(greyA, greyA, greyA), material.GetColor("_GradientColorA"));
        Assert.Equal(new Color(greyB, greyB, greyB), material.GetColor("_GradientColorB"));
        Assert.Equal(1f, material.GetFloat("_GradientType"));
        Vector4 coords = material.GetVector("_GradientCoords");
        Assert.Equal((0.5f, 0.5f, 0.5f), (coords.x, coords.y, coords.w));
        // The z coordinate is compared within 0.0001 because it is not exactly representable.
        Assert.Equal(1.2071f, coords.z, 0.0001f);
    }

    [Fact]
    public void FillsSkipPropertiesThatTheShaderLacks()
    {
        // Only _GradientType is declared, so that is the one property set; the colours and coords
        // read back as defaults.
        var material = new Material("_GradientType");
        new RadialGradientFill().ModifyData(Quad(), material);
        new SingleColorFill().ModifyData(Quad(), material);
        Assert.Equal(1f, material.GetFloat("_GradientType"));
        Assert.Equal(default(Color), material.GetColor("_GradientColorA"));
        Assert.Equal(default(Color), material.GetColor("_GradientColorB"));
        Assert.Equal(default(Vector4), material.GetVector("_GradientCoords"));
    }

    [Fact]
    public void FacingModifierTurnsTheMesh()
    {
        var forward = Quad();
        new FacingModifier { facingDirection = FacingDirection.Forward }.ModifyData(forward);
        Assert.Equal(Quad().Triangles, forward.Triangles);

        var backward = Quad();
        new FacingModifier { facingDirection = FacingDirection.Backward }.ModifyData(backward);
        // Backward swaps the first two indices of each triangle, reversing the winding: 0-1-2
        // becomes 1-0-2 and 0-2-3 becomes 2-0-3, with no vertices added.
        Assert.Equal(new[] { 1, 0, 2, 2, 0, 3 }, backward.Triangles);
        Assert.Equal(4, backward.Vertices.Length);

        var both = Quad();
        new FacingModifier { facingDirection = FacingDirection.Both }.ModifyData(both);
        Assert.Equal(Quad().Vertices.Concat(Quad().Vertices), both.Vertices);
        Assert.Equal(8, both.Colors.Length);
        Assert.Equal(Quad().UV.Concat(Quad().UV), both.UV);
        // The copy's indices are shifted by 4 and then swapped like Backward: 0-1-2 becomes 4-5-6
        // and then 5-4-6.
        Assert.Equal(new[] { 0, 1, 2, 0, 2, 3, 5, 4, 6, 6, 4, 7 }, both.Triangles);
    }
}
