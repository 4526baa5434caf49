/*
 * Family map modes, numbered 0 to 3 in declaration order.
 */
namespace Common.Base
{
    /// <summary>The family map modes.</summary>
    public enum FamilyMapType
    {
        Family_Domain,
        Family_Pve_Fight,
        Family_PVP_Fight,
        Family_PVP_Fight_Entry,
    }
}
