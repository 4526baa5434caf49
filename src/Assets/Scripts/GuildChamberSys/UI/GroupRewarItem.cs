/*
 * Fills one reward row from the group reward table for a given row id. Every frame slot is hidden
 * first, then currency rewards and item rewards are written into the same slot arrays one after
 * another. A running slot index makes items follow the resources: with two resources and one item,
 * slots 0 and 1 hold resources and slot 2 holds the item. Last, the rank label shows either a
 * range of group levels or a single level.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using Common.Tools;

public class GroupRewarItem : MonoBehaviour
{
    public Text mRankText;
    public Text[] ResNum;
    public AtlasImage[] ResFream;
    public AtlasImage[] ResIcon;
    public GameObject mBgImg;

    void Start()
    {
    }

    void Update()
    {
    }

    public void SetInfo(int id)
    {
        // Resets four slots, so a row reused for a shorter reward list does not keep icons from
        // its previous id.
        for (int i = 0; i < 4; i++)
        {
            ResFream[i].gameObject.SetActive(false);
        }
        TableInfo grouprewardTable = Singleton<TableDataManager>.GetInstance().grouprewardTable;
        int iGroupLevelUpLimit = grouprewardTable.GetInt(id, "groupleveluplimit");
        int iGroupLevelDownLimit = grouprewardTable.GetInt(id, "groupleveldownlimit");
        int[] pveItems = grouprewardTable.GetIntArray(id, "rewarditemid");
        int[] pveItemNum = grouprewardTable.GetIntArray(id, "rewarditemnum");
        int[] iRewardResType = grouprewardTable.GetIntArray(id, "rewardrestype");
        int[] iRewardResNum = grouprewardTable.GetIntArray(id, "rewardresnum");
        int itemCount = pveItems.Length;
        int resCount = iRewardResType.Length;
        // Next free slot. It is shared by both loops, so item slots start right after the resource
        // slots.
        int barCount = 0;
        // A first entry of -1 marks the list as empty, so nothing is shown even though the array
        // has one element.
        if (resCount > 0 && iRewardResType[0] != -1)
        {
            for (int i = 0; i < resCount; i++)
            {
                Atlas atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Currency);
                // Each filled slot is switched back on here, after the reset above.
                ResFream[barCount].gameObject.SetActive(true);
                ResIcon[barCount].atlas = atlas;
                ResIcon[barCount].spriteName = Singleton<TableDataManager>.GetInstance().resource.GetString(iRewardResType[barCount], "icon_bg");
                // Currency rewards always use the white-quality frame. Items below use a frame
                // that matches their table quality.
                ResFream[barCount].spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade(QualityEnum.WHITE_QUALITY);
                ResNum[barCount].text = iRewardResNum[barCount].ToString();
                barCount++;
            }
        }
        // Same -1 empty marker as for resources. Item ids key the items table for both the icon
        // and the quality.
        if (itemCount > 0 && pveItems[0] != -1)
        {
            for (int i = 0; i < itemCount; i++)
            {
                Atlas atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
                ResFream[barCount].gameObject.SetActive(true);
                ResIcon[barCount].atlas = atlas;
                ResIcon[barCount].spriteName = Singleton<TableDataManager>.GetInstance().itemsTable.GetString(pveItems[i], "icon");
                int quality = Singleton<TableDataManager>.GetInstance().itemsTable.GetInt(pveItems[i], "quality");
                ResFream[barCount].spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)quality);
                ResNum[barCount].text = pveItemNum[i].ToString();
                barCount++;
            }
        }
        // When the upper and lower limits differ, the two-argument range text is used, e.g. 1 and
        // 3. When they are equal, e.g. both 5, the single-value text is used.
        if (iGroupLevelUpLimit != iGroupLevelDownLimit)
            mRankText.text = string.Format(Lang.GetUIString(217222), iGroupLevelUpLimit, iGroupLevelDownLimit);
        else
            mRankText.text = string.Format(Lang.GetUIString(217223), iGroupLevelUpLimit);
    }

}
