/*
 * Fills one row of the family ranking from a FamilyRankData and forwards Visit clicks to the
 * callback supplied with that data, passing the family's coc_id. Both the row setup and the click
 * handler compare the row against the player's own family, and a click on the player's own family
 * is not forwarded.
 */
using Common.Base;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 家族排行榜元素
/// </summary>
public class FamilyRankItem : MonoBehaviour {

    public Text TextRank;

    public FmlFlagItem MFmlFlagItem;

    public Text TextLv;

    public Text TextMemNum;

    public Text TextHonorNum;

    public Text TextName;

    public Button ButtonVisit;

    private FamilyRankData mRankData;

    private Callback<System.UInt32> mVisitCall;

    // Use this for initialization
    void Start () {
        // Registered once here and cleared in OnDestroy, so the button keeps forwarding to
        // whatever callback the latest InitRankData stored.
        EventTriggerManager.SetClickHandler(ButtonVisit.gameObject, OnButtonVisitClick);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(ButtonVisit.gameObject, null);
    }

    public void InitRankData(FamilyRankData pRankData, Callback<System.UInt32> pViistCall)
    {
        mRankData = pRankData;
        mVisitCall = pViistCall;
        if (mRankData != null)
        {
            TextRank.text = GetRankStr(mRankData.rank_id);
            MFmlFlagItem.Init(mRankData.photo_id);
            TextLv.text = string.Format("Lv.{0}", mRankData.lv);
            // The member cap comes from the family table's family_people column for the family's
            // level. A family with 12 members and a cap of 30 shows 12/30.
            int iMax = Common.Base.Singleton<TableDataManager>.GetInstance().familyTable.GetInt((int)mRankData.lv, "family_people");
            TextMemNum.text = string.Format("{0}/{1}", mRankData.mem_n, iMax);
            TextHonorNum.text = mRankData.cup.ToString();
            TextName.text = mRankData.name;

            // 如果自己已经加入家族
            if (FamilyManager.GetInstance().GetFamilyData().ifInFamily)
            {
                // 判断是不是自己的家族
                if (FamilyManager.GetInstance().GetFamilyData().coc_id == mRankData.coc_id)
                {
                    // The material flag is false for the player's own family, and true for every
                    // other row or when the player has no family.
                    Util.SetMaterialNormalOrGray(ButtonVisit.gameObject, false);
                }
                else
                {
                    Util.SetMaterialNormalOrGray(ButtonVisit.gameObject, true);
                }
            }
            else
            {
                Util.SetMaterialNormalOrGray(ButtonVisit.gameObject, true);
            }
        }
    }

    private string GetRankStr(uint rank_id)
    {
        string tmpRankStr = string.Empty;
        // Ranks 1 to 3 get ordinal text. Any other value, including 0, is shown as its plain
        // number, so 4 becomes 4.
        switch (rank_id)
        {
            case 1:
                tmpRankStr = "1st";
                break;
            case 2:
                tmpRankStr = "2nd";
                break;
            case 3:
                tmpRankStr = "3rd";
                break;
            default:
                tmpRankStr = rank_id.ToString();
                break;
        }

        return tmpRankStr;
    }

    // 拜访家族
    private void OnButtonVisitClick(GameObject go, PointerEventData eventData)
    {
        // 如果自己已经加入家族
        if (FamilyManager.GetInstance().GetFamilyData().ifInFamily)
        {
            // 判断是不是自己的家族
            if (FamilyManager.GetInstance().GetFamilyData().coc_id == mRankData.coc_id)
            {
                return;
            }
        }

        mVisitCall(mRankData.coc_id);
    }
}
