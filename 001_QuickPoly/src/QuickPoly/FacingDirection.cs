/*
 * Chooses whether FacingModifier keeps, reverses or doubles a mesh's triangle winding.
 */
namespace QuickPoly
{
    public enum FacingDirection
    {
        Forward,
        Backward,
        Both
    }
}
