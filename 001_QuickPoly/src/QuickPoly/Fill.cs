/*
 * Abstract base for fills, which rewrite a mesh's vertex colors and may set properties on its
 * material.
 */
using System;
using UnityEngine;

namespace QuickPoly
{
    [Serializable]
    public abstract class Fill
    {
        public abstract void ModifyData(MeshData data, Material material);

        /// <summary>
        /// Replaces Colors with a new array that has one white entry per vertex.
        /// </summary>
        protected void FillWithWhite(MeshData data)
        {
            data.Colors = new Color[data.Vertices.Length];
            for (int i = 0; i < data.Colors.Length; i++)
            {
                data.Colors[i] = Color.white;
            }
        }
    }
}
