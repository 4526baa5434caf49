/*
 * Fills one score tier's reward strip. It first removes the reward items already under Container.
 * It then clones one FamilyPveRewardItemInMap for each resource entry and each goods entry in
 * family_pvereward row rewardID.
 */
using Common.Tools;
using Common.Base;
using UnityEngine;
using UnityEngine.UI;

public class ScoreRewards : MonoBehaviour
{
    public Text ScoreText;
    public Transform Container;

    public void Init(int score, int rewardID)
    {
        // GetComponentsInChildren skips inactive children by default. Destroy takes effect at the
        // end of the frame, so the old items still exist while the new ones are added.
        FamilyPveRewardItemInMap[] allItems = Container.GetComponentsInChildren<FamilyPveRewardItemInMap>();
        foreach (var item in allItems)
        {
            Destroy(item.gameObject);
        }

        var atlason = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Currency);
        var atlasitem = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
        var item1 = Util.LoadResource<FamilyPveRewardItemInMap>("Prefab/Control/FamilyPveRewardItemInMap");
        // Types and values are parallel arrays indexed together, so the value array must be at
        // least as long as the type array.
        var resourceTypes = Singleton<TableDataManager>.GetInstance().family_pvereward.GetIntArray(rewardID, "familypve_resourcetype");
        var resourceValues = Singleton<TableDataManager>.GetInstance().family_pvereward.GetIntArray(rewardID, "familypve_resourcenum");
        for (int i = 0; i < resourceTypes.Length; i++)
        {
            // A negative type marks an empty slot, which is skipped.
            if (resourceTypes[i] < 0)
            {
                continue;
            }
            var newitem = Instantiate(item1);
            newitem.transform.SetParent(Container);
            newitem.transform.localScale = Vector3.one;
            newitem.transform.localRotation = Quaternion.identity;
            newitem.transform.localPosition = Vector3.zero;
            // Resources use the Currency atlas with quality -1, while goods use the Goods atlas
            // and the item's own quality.
            newitem.Init(
                Singleton<TableDataManager>.GetInstance().resource.GetString(resourceTypes[i], "icon_bg"), atlason, -1, resourceValues[i]);
        }

        var goodsTypes = Singleton<TableDataManager>.GetInstance().family_pvereward.GetIntArray(rewardID, "familypve_goods");
        var goodValues = Singleton<TableDataManager>.GetInstance().family_pvereward.GetIntArray(rewardID, "familypve_value");
        // Same layout as the resource loop, except icon and quality come from itemsTable.
        for (int i = 0; i < goodsTypes.Length; i++)
        {
            if (goodsTypes[i] < 0)
            {
                continue;
            }
            var newitem = Instantiate(item1);
            newitem.transform.SetParent(Container);
            newitem.transform.localScale = Vector3.one;
            newitem.transform.localRotation = Quaternion.identity;
            newitem.transform.localPosition = Vector3.zero;
            newitem.Init(
                Singleton<TableDataManager>.GetInstance().itemsTable.GetString(goodsTypes[i], "icon"), atlasitem, Singleton<TableDataManager>.GetInstance().itemsTable.GetInt(goodsTypes[i], "quality"), goodValues[i]);
        }
    }
}
