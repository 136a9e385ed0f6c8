/*
 * A fill that only resets every vertex color to white and leaves the material untouched.
 */
using System;
using UnityEngine;

namespace QuickPoly
{
    [Serializable]
    public class EmptyFill : Fill
    {


        public override void ModifyData(MeshData data, Material material)
        {
            FillWithWhite(data);
        }
    }
}
