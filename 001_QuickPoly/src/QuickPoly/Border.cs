/*
 * Abstract base for serializable border steps that change mesh data using a material.
 */
using System;
using UnityEngine;

namespace QuickPoly
{
    [Serializable]
    public abstract class Border
    {
        public abstract void ModifyData(MeshData data, Material material);
    }
}
