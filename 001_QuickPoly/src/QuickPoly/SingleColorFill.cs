/*
 * Sets every vertex to white and writes the one chosen color into both gradient color slots, so
 * the gradient has a single color.
 */
using System;
using UnityEngine;

namespace QuickPoly
{
    [Serializable]
    public class SingleColorFill : Fill
    {
        public Color color = Color.white;

        public override void ModifyData(MeshData data, Material material)
        {
            FillWithWhite(data);
            // Setting A and B to the same color leaves the gradient with no visible change in
            // color.
            if (material.HasProperty("_GradientColorA"))
            {
                material.SetColor("_GradientColorA", color);
            }

            if (material.HasProperty("_GradientColorB"))
            {
                material.SetColor("_GradientColorB", color);
            }
        }
    }
}
