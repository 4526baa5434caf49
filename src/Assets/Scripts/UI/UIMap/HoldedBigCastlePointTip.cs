/*
 * Finds the point by id in MapDataManager's point collection, then uses its resource-building data
 * id to look up the produce type. It shows the icon for that type and the point's production
 * speed.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;
using Common.Base;
using NetProto;

/// <summary>
/// 已占领的资源据点（大城堡）提示：产出资源和产量
/// </summary>
public class HoldedBigCastlePointTip : MonoBehaviour
{
    public AtlasImage ResourceIcon;
    public Text ProdeceSpeed;

    public void Init(int pointID)
    {
        msg_ResPoint info = MonoSingleton<MapDataManager>.GetInstance().GetMapPointCollect()[pointID].ResPointInfo;
        int sourceType = Singleton<TableDataManager>.GetInstance().resourseBuildingTable.GetInt((int)info.dataid, "producetype");
        ResourceIcon.spriteName = UIHellper.GetSpriteNameDependOnSource(sourceType);
        ProdeceSpeed.text = info.speed.ToString();
    }
}
