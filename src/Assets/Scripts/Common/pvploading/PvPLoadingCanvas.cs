/*
 * Fills the PvP loading screen for the map point currently selected in MapDataManager. The
 * player's own portrait, level, name, medal count and flag come from PlayerManager, and the
 * enemy's come from the point's PVP data. Each reward entry is then turned into the amount the
 * player would receive and written to the label for its resource type.
 */
using UnityEngine;
using NetProto;
using Common.Base;
using UnityEngine.UI;
using Common.Tools;
using Common;

public class PvPLoadingCanvas : MonoBehaviour
{
    public AtlasImage ImageMyPhoto;
    public Text TextMyLevel;
    public Text TextMyName;
    public Text TextMyJbCount;
    public AtlasImage ImageEnemyPhoto;
    public Text TextEnemyLevel;
    public Text TextEnemyName;
    public Text TextEnemyJbCount;
    public Text TextGoldCount;
    public Text TextWoodCount;
    public Text TextStoneCount;
    public Text TextObsidianCount;
    public Image ImageCanGetBg;
    public AtlasImage[] imgFlags;
    public void OpenPanel()
    {
        gameObject.SetActive(true);
        // The selected point's ID is used as the key into the map point collection.
        int mpIdx = MonoSingleton<MapDataManager>.GetInstance().GetMapPointOnlyID();
        BigMapPoint mapPointData = MonoSingleton<MapDataManager>.GetInstance().GetMapPointCollect()[mpIdx];
        msg_PvpPoint PvpPointData = mapPointData.PVPPointInfo;
        int rewardCount = PvpPointData.reward.Count;

        ImageMyPhoto.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
        ImageMyPhoto.spriteName = Singleton<PlayerManager>.GetInstance().PhotoIcon;
        TextMyLevel.text = "Lv." + Singleton<PlayerManager>.GetInstance().GetPlayerLevel().ToString();
        TextMyName.text = Singleton<PlayerManager>.GetInstance().Name;
        TextMyJbCount.text = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Resource_Medal).ToString();

        imgFlags[0].atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.NationalFlag);
        imgFlags[0].spriteName = Singleton<PlayerManager>.GetInstance().CountryIcon;

        ImageEnemyPhoto.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
        ImageEnemyPhoto.spriteName = Singleton<PlayerManager>.GetInstance().GetPhotoIconByID((int)PvpPointData.enemy_info.photo);
        TextEnemyLevel.text = "Lv." + PvpPointData.enemy_info.level;
        TextEnemyName.text = PvpPointData.enemy_info.name;
        TextEnemyJbCount.text = PvpPointData.enemy_info.money[7].ToString();

        imgFlags[1].atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.NationalFlag);
        imgFlags[1].spriteName = Util.GetPlayerContryIcon(PvpPointData.enemy_info.guid);

        Text[] returnTextAry = new Text[] { TextGoldCount, TextWoodCount, TextStoneCount, TextObsidianCount };
        int tempCount = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Resource_Medal);
        // The peerage row is picked by the player's medal count and supplies a flat bonus for each
        // resource type.
        PeerageData peerageData = Singleton<PeerageManager>.GetInstance().GetPeerageDataByCup(tempCount);
        for (int i = 0; i < PvpPointData.reward.Count; i++)
        {
            // Amount is res_num scaled by the family rob buff and cut to int, plus the peerage
            // bonus at index res_type-1 when that index is inside resourcenum, else 0. Example:
            // res_num 1000, buff 1.2, res_type 2 and resourcenum[1] of 50 give 1200 + 50 = 1250.
            int resourceCount = (int)((float)PvpPointData.reward[i].res_num * Singleton<FamilyManager>.GetInstance().GetFamilyRobBuffValue())
                + (PvpPointData.reward[i].res_type - 1 < (uint)peerageData.resourcenum.Length ? peerageData.resourcenum[PvpPointData.reward[i].res_type - 1] : 0);

            // A resource whose storage maximum is 0 for the player is shown as 0.
            if (Singleton<PlayerManager>.GetInstance().GetMoneyMax((SourceType)((int)PvpPointData.reward[i].res_type)) == 0)
            {
                resourceCount = 0;
            }

            // Types 1 to 4 go to the gold, wood, stone and obsidian labels in that order; other
            // types write nothing, and a label with no matching reward keeps its previous text.
            switch (PvpPointData.reward[i].res_type)
            {
                case 1:
                    returnTextAry[0].text = resourceCount.ToString();
                    break;
                case 2:
                    returnTextAry[1].text = resourceCount.ToString();
                    break;
                case 3:
                    returnTextAry[2].text = resourceCount.ToString();
                    break;
                case 4:
                    returnTextAry[3].text = resourceCount.ToString();
                    break;
            }
        }
    }
}
