/*
 * Sets which way a mesh faces by rewriting its triangle index order. Forward leaves the data
 * unchanged. Backward reverses the winding of each triangle. Any other direction doubles the
 * vertices, colors and UVs, and adds a reversed copy of every triangle that points at the second
 * copy of the vertices, so the mesh can be seen from both sides.
 */
using System;
using UnityEngine;

namespace QuickPoly
{
    [Serializable]
    public class FacingModifier
    {
        public FacingDirection facingDirection;

        public void ModifyData(MeshData data)
        {
            // Forward returns early, so the data keeps the winding it already has.
            if(facingDirection == FacingDirection.Forward)
            {
                return;
            }

            if(facingDirection == FacingDirection.Backward)
            {
                data.Triangles = CalculateBackwardTriangles(data.Triangles);
            }
            else
            {
                // Each array becomes two back-to-back copies of itself; indices from n up point at
                // the copy, where n is the original vertex count.
                var newVertices = new Vector3[data.Vertices.Length * 2];
                Array.Copy(data.Vertices, newVertices, data.Vertices.Length);
                Array.Copy(data.Vertices, 0, newVertices, data.Vertices.Length, data.Vertices.Length);
                data.Vertices = newVertices;

                var newColors = new Color[data.Colors.Length * 2];
                Array.Copy(data.Colors, newColors, data.Colors.Length);
                Array.Copy(data.Colors, 0, newColors, data.Colors.Length, data.Colors.Length);
                data.Colors = newColors;

                var newUV = new Vector2[data.UV.Length * 2];
                Array.Copy(data.UV, newUV, data.UV.Length);
                Array.Copy(data.UV, 0, newUV, data.UV.Length, data.UV.Length);
                data.UV = newUV;

                var newTriangles = new int[data.Triangles.Length * 2];
                Array.Copy(data.Triangles, newTriangles, data.Triangles.Length);
                // data.Vertices is already doubled at this point, so Vertices.Length/2 is the
                // original count n.
                var i = data.Triangles.Length;
                while (i < data.Triangles.Length * 2)
                {
                    // Each original triangle (a,b,c) becomes (b+n,a+n,c+n); with n=4, (0,1,2)
                    // becomes (5,4,6), which is the copied triangle with reversed winding.
                    newTriangles[i] = data.Triangles[i + 1 - data.Triangles.Length] + (data.Vertices.Length/2);
                    newTriangles[i+1] = data.Triangles[i - data.Triangles.Length] + (data.Vertices.Length/2);
                    newTriangles[i+2] = data.Triangles[i+2 - data.Triangles.Length] + (data.Vertices.Length/2);
                    i = i + 3;
                }

                data.Triangles = newTriangles;
            }
        }

        /// <summary>
        /// Swaps the first two indices of each triangle, so (0,1,2) becomes (1,0,2) and the face
        /// flips. The array length must be a multiple of three.
        /// </summary>
        private int[] CalculateBackwardTriangles(int[] originalTriangles)
        {
            var toReturn = new int[originalTriangles.Length];
            for (var i = 0; i < originalTriangles.Length; i += 3)
            {
                toReturn[i] = originalTriangles[i + 1];
                toReturn[i + 1] = originalTriangles[i];
                toReturn[i + 2] = originalTriangles[i + 2];
            }
            return toReturn;
        }
    }
}
