/*
 * Shows one guild PVE activity as a list entry and lets permitted members start it. InitData fills
 * the name, background, difficulty pips, checkpoint count, duration and a grid of currency and
 * item rewards, then styles the attack button from the member's post permission and the guild
 * level. Clicking the button repeats the permission and level checks, requires a positive
 * BattleNum, and broadcasts Family_Open_Pve with the activity id.
 */
using Common.Base;
using System;
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;
using UnityEngine.EventSystems;

public class FamilyPveFightItem : MonoBehaviour
{
    public AtlasImage mFreamItem;
    public AtlasImage mIcon;
    public Text mName;
    public Image[] Diff;
    public Text mAttackpointNumText;
    public Text mTimeText;
    public GameObject mGrid;
    public Image AttactImg;
    public Text mAttactText;
    private FamilyPVEFightData mData;


    // Use this for initialization
    void Start()
    {
        EventTriggerManager.SetClickHandler(AttactImg.gameObject, new VoidPointerDataDelegate(OpenAtt));
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Reads mData, so InitData must run before the button is clicked. A post without the
    /// manage_pve flag, or a guild below the unlock level, returns silently; InitData has already
    /// grayed the button in both cases.
    /// </summary>
    public void OpenAtt(GameObject go, PointerEventData eventData)
    {
        var postInFamily = Singleton<FamilyManager>.GetInstance().GetMyPostInFamily();
        var dataid = Singleton<TableDataManager>.GetInstance().family_peopleTable.GetInt(postInFamily, "manage_pve"); //这处方式有权限 1

        if ((dataid == 1) && Singleton<FamilyManager>.GetInstance().GetFamilyData().lv >= mData.Level)
        {
            if (Singleton<FamilyPveManager>.GetInstance().BattleNum <= 0)
            {
                MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217864), MessageAlertType.CENTRE);
                return;
            }

            Messenger.Broadcast("Family_Open_Pve", mData.ID);
        }
        else
        {
            return;
        }
    }

    public void InitData(FamilyPVEFightData data)
    {
        mData = data;

        // Old reward cells are destroyed first. Unity's Object.Destroy takes effect at the end of
        // the frame, so the old cells still sit in the grid while the new ones are added.
        ClearGrid();
        mIcon.spriteName = mData.BGImg;
        mName.text = mData.Name;

        // Exactly three pips are handled, so Diff needs three images. A difficulty of 2 turns pips
        // 0 and 1 on and pip 2 off.
        for (int i = 0; i < 3; i++)
        {
            if (i < data.Diffculty)
            {
                Diff[i].gameObject.SetActive(true);
            }
            else
            {
                Diff[i].gameObject.SetActive(false);
            }
        }

        mAttackpointNumText.text = string.Format(Lang.GetUIString(18403), mData.GuanKa.Length);
        // The table duration is cast to ulong and multiplied by 1000 before formatting, so 3600 is
        // passed as 3600000.
        mTimeText.text = string.Format(Lang.GetUIString(18404), Util.GetNeedTimeStr((ulong)mData.Time * 1000));

        var prefab = Util.LoadResource<FamilyPveRewardItem>("Prefab/Control/FamilyPveRewardItem");
        // ResType and ResNum are read by the same index, and a type of -1 marks an empty slot.
        // Currency cells pass quality -1 so their frame is hidden.
        for (int i = 0; i < mData.ResType.Length; i++)
        {
            if (mData.ResType[i] != -1)
            {
                var item = GameObject.Instantiate(prefab);
                item.transform.SetParent(mGrid.transform);
                item.transform.localScale = Vector3.one;
                item.transform.localRotation = Quaternion.identity;
                item.transform.localPosition = Vector3.zero;

                var atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Currency);
                var icon = Singleton<TableDataManager>.GetInstance().resource.GetString(mData.ResType[i], "icon_bg");
                item.Init(icon, atlas, -1, mData.ResNum[i]);
            }
        }

        for (int i = 0; i < mData.ItemID.Length; i++)
        {
            // Item slots with ids of zero or below are skipped. ItemNum is indexed in parallel
            // with ItemID, and the frame follows the item's table quality.
            if (mData.ItemID[i] <= 0)
                continue;

            var item = GameObject.Instantiate(prefab);
            item.transform.SetParent(mGrid.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localRotation = Quaternion.identity;
            item.transform.localPosition = Vector3.zero;

            var atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
            var icon = Singleton<TableDataManager>.GetInstance().itemsTable.GetString(mData.ItemID[i], "icon");
            var quity = Singleton<TableDataManager>.GetInstance().itemsTable.GetInt(mData.ItemID[i], "quality");
            item.Init(icon, atlas, quity, mData.ItemNum[i]);
        }

        var postInFamily = Singleton<FamilyManager>.GetInstance().GetMyPostInFamily();
        var dataid = Singleton<TableDataManager>.GetInstance().family_peopleTable.GetInt(postInFamily, "manage_pve");

        // Without permission the button is always gray, and shows the required level if the guild
        // is below it or the normal label otherwise. With permission it is gray only while the
        // guild level is too low; clearing the material restores normal colours.
        if (dataid != 1)
        {
            AttactImg.material = Util.LoadResource<Material>("Materials/ImageGray");
            if (Singleton<FamilyManager>.GetInstance().GetFamilyData().lv < mData.Level)
            {
                mAttactText.text = string.Format(Lang.GetUIString(18407), mData.Level);
                mAttactText.fontSize = 17;
            }
            else
            {
                mAttactText.text = Lang.GetUIString(18406);
                mAttactText.fontSize = 22;
            }
        }
        else
        {
            if (Singleton<FamilyManager>.GetInstance().GetFamilyData().lv < mData.Level)
            {
                mAttactText.text = string.Format(Lang.GetUIString(18407), mData.Level);
                mAttactText.fontSize = 17;
                AttactImg.material = Util.LoadResource<Material>("Materials/ImageGray");
            }
            else
            {
                mAttactText.text = Lang.GetUIString(18406);
                mAttactText.fontSize = 22;
                AttactImg.material = null;
            }
        }
    }

    /// <summary>
    /// 清理节点
    /// </summary>
    public void ClearGrid()
    {
        // Removes every child of the grid, whatever created it.
        for (var i = mGrid.transform.childCount - 1; i >= 0; i--)
        {
            UnityEngine.Object.Destroy(mGrid.transform.GetChild(i).gameObject);
        }
    }
}
