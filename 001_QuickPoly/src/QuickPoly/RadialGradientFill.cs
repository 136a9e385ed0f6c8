/*
 * Sets every vertex to white, then sets the radial gradient's colors, type and two center points
 * on the material.
 */
using System;
using UnityEngine;

namespace QuickPoly
{
    [Serializable]
    public class RadialGradientFill : Fill
    {
        public Color colorA = Color.white;
        public Color colorB = Color.black;
        [Range(0f, 1f)]
        public float percentage = 0.5f;

        public override void ModifyData(MeshData data, Material material)
        {
            FillWithWhite(data);

            Color currentColorA;
            Color currentColorB;
            // Percentage moves one end color toward the other: 0.25 gives a lerp factor of 0.5, so
            // B lies halfway to A; 0.5 keeps both colors; 1 turns A into B.
            if (percentage < 0.5f)
            {
                currentColorB = Color.Lerp(colorB, colorA, -2 * percentage + 1);
                currentColorA = colorA;
            }
            else
            {
                currentColorA = Color.Lerp(colorA, colorB, 2 * percentage - 1f);
                currentColorB = colorB;
            }

            // Each property is set only if the material's shader declares it, so other materials
            // are left as they are.
            if(material.HasProperty ("_GradientColorA"))
            {
                material.SetColor("_GradientColorA", currentColorA);
            }

            if (material.HasProperty("_GradientColorB"))
            {
                material.SetColor("_GradientColorB", currentColorB);
            }

            if(material.HasProperty("_GradientType"))
            {
                material.SetFloat("_GradientType", 1);
            }

            // With the 0.5 offset, the centers become (0.5,0.5) and about (1.207,0.5), packed as
            // x,y,z,w into _GradientCoords.
            var centerA = new Vector2(0.0f, 0.0f);
            var centerB = new Vector2(Mathf.Sqrt(2.0f) / 2.0f, 0.0f);

            var normalizationOffset = new Vector2(0.5f, 0.5f);

            centerA = centerA + normalizationOffset;
            centerB = centerB + normalizationOffset;

            if(material.HasProperty("_GradientCoords"))
            {
                material.SetVector("_GradientCoords", new Vector4(centerA.x, centerA.y, centerB.x, centerB.y));
            }
        }
    }
}
