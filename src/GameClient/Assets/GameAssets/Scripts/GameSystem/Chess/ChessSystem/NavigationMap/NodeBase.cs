/*
 * Grid coordinates and a per-cell node for path search on a chess navigation map; GridNode packs
 * its block, open and closed flags, its own index and its parent's index into two ints.
 */
using System;
using UnityEngine;

[Serializable]
public struct GridIndex
{
    public int XIndex;
    public int ZIndex;
    public GridIndex(int x, int z)
    {
        XIndex = x;
        ZIndex = z;
    }
}

/// <summary>
/// A value type, so copies are independent; only the constructor sets CostMultiple to -1, while
/// default(GridNode) leaves it 0.
/// </summary>
public struct GridNode
{
    public int F;
    public int G;
    public int H;
    
    /// <summary>
    /// Bit 0 block, bit 1 open, bit 2 closed, bits 15-22 ParentZIndex, bits 23 and up ParentXIndex.
    /// </summary>
    private int Flags;
    /// <summary>
    /// Bits 8-15 hold XIndex and bits 0-7 ZIndex; for example, X 3 and Z 5 give 0x0305.
    /// </summary>
    private int IndexFlag;
    public bool BlockedByBuilding;
    public int CurPathID;
    public float CostMultiple;
    public GridNode(int i = 0)
    {
        F = 0;
        G = 0;
        H = 0;
        
        Flags = 0;
        IndexFlag = 0;
        CurPathID = 0;
        CostMultiple = -1f;
        BlockedByBuilding = false;

        ParentXIndex = 0;
        ParentZIndex = 0;
    }
    /// <summary>
    /// Setters do not mask the value, so indices must stay within 0..255 or they spill into
    /// neighbouring bits.
    /// </summary>
    public int ParentZIndex  { get { return (Flags>>15) & 0xFF; }  set { Flags = (Flags & ~0x7F8000) | (value << 15);} }
    public int XIndex{ get { return (IndexFlag & 0xFFFF) >> 8; } set { IndexFlag = (IndexFlag & ~0xFF00) | (value<<8); } }
    public int ZIndex { get { return (IndexFlag) & 0xFF; } set { IndexFlag = (IndexFlag & ~0xFF) | (value); } }
    public int ParentXIndex { get { return (Flags>>23); } set { Flags = (Flags & 0x7FFFFF) | (value << 23);} }
    public bool bIsBlock { get { return ((Flags & 0x01) != 0); } set { Flags = (Flags & ~0x01) | (value ? 0x01 : 0); } }
    public bool bInOpen { get { return ((Flags & 0x02) != 0); } set { Flags = (Flags & ~0x02) | (value ? 0x02 : 0); } }
    public bool bInClose { get { return ((Flags & 0x04) != 0); } set { Flags = (Flags & ~0x04) | (value ? 0x04 : 0); } }
    
}
