using System;
using UnityEngine;

namespace QuickPoly
{
    /// <summary>
    /// The data of a mesh that fills, borders and the facing modifier change.
    /// </summary>
    [Serializable]
    public class MeshData
    {
        public Vector3[] Vertices;
        public Color[] Colors;
        public Vector2[] UV;
        public int[] Triangles;
    }
}
