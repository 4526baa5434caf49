/*
 * Shows the reward screen at the end of a king defense run. Init clears the grid, writes the
 * defense level reached, and builds one reward icon for each treasure, item and resource taken
 * from MapDataManager. The icons are queued in mList and shown one at a time. Each icon is
 * parented to mGrid and flipped in by a rotate tween, and that tween's completion callback places
 * the next icon. The OK button resets the map entry state held by MapDataManager and loads the
 * base scene. OnDestroy kills any tweens still running on the queued icons.
 */
using UnityEngine.UI;
using Common.Utils;
using UnityEngine;
using UnityEngine.EventSystems;
using Common.Base;
using System.Collections.Generic;
using DG.Tweening;
using Common.Tools;
using NetProto;

/// <summary>
/// 国王防卫结束结算界面
/// </summary>

public class SettlementPanel : MonoBehaviour
{
    /// <summary>
    /// Layout parent that each reward icon is moved into when its turn in the reveal comes.
    /// </summary>
    public GameObject mGrid;
    public GameObject mOkBtn;
    public Text mDefNum;

    /// <summary>
    /// Icons built by Init that are waiting to be revealed, in the order treasures, items,
    /// resources. It is null once a reveal has finished.
    /// </summary>
    private List<Transform> mList;
    /// <summary>
    /// Number of queued icons, fixed when Init finishes, so OnDestroy knows how many tweens to
    /// stop.
    /// </summary>
    private int mArrLength = 0;
    /// <summary>
    /// Index of the next icon that OnRotateComplete will reveal.
    /// </summary>
    private int mIndex = 0;
    // Use this for initialization
    void Start()
    {
        EventTriggerManager.SetClickHandler(mOkBtn, OnOkBtnClick);
    }

    private void OnOkBtnClick(GameObject go, PointerEventData eventData)
    {
        Messenger.Broadcast("KING_DEFENSE_SUCCESS_OK_BTN_CLICK");
        gameObject.SetActive(false);
        
        // The view type and entry mode are written to MapDataManager before LoadScene is called.
        MonoSingleton<MapDataManager>.GetInstance().ActivityViewType = ActivityCanvas.ActivityView.DEFENCE_OVER;
        EnterMapModle entertype = MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle();
        MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(EnterMapModle.NONE);
        Singleton<GSceneManager>.GetInstance().LoadScene("fight_base_grassland_new");
    }

    private void ClearGrid()
    {
        // Walks the children from last to first. Destroy takes effect later in the frame, so the
        // old icons are gone by the next frame.
        for (int i = mGrid.transform.childCount - 1; i >= 0; --i)
        {
            GameObject.Destroy(mGrid.transform.GetChild(i).gameObject);
        }
    }

    public void Init()
    {
        ClearGrid();
        // On a win the current defense level is shown as reached. On a loss the level before it is
        // shown; for example, losing at level 7 shows 6.
        if (MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().isWin)
        {        
            mDefNum.text = MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetCurDefenseLevel().ToString();
        }
        else
        {
            mDefNum.text = (MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetCurDefenseLevel() - 1).ToString();
        }

        List<msg_item> itemList = MonoSingleton<MapDataManager>.GetInstance().GetRewardItemList();
        List<msg_treasure> treasureList = MonoSingleton<MapDataManager>.GetInstance().GetRewardTreasureList();
        List<msg_RewardRes> resources = MonoSingleton<MapDataManager>.GetInstance().GetRewardResource();
        // The list is reused if it still exists. It is recreated if an earlier reveal already set
        // it to null.
        if (mList != null)
        {
            mList.Clear();
        }
        else
        {
            mList = new List<Transform>();
        }
       
        //伏羲鼎/藏宝图 礼包
        for (int i = 0; i < treasureList.Count; i++)
        {
            // Each reward gets its own instance of the RewardIcon prefab. The icon stays
            // unparented until the reveal reaches it.
            GameObject go = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/RewardIcon"));
            if (go == null)
            {
                continue;
            }
            string icon = Singleton<TableDataManager>.GetInstance().treasureTable.GetString(treasureList[i].treasureid, "icon");
            AtlasImage goImg = go.transform.FindChild("Image").gameObject.GetComponent<AtlasImage>();
            goImg.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Teasure);
            goImg.spriteName = icon;
            // A treasure reward always shows a count of 1 and takes its frame grade from its own
            // qt value.
            go.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "1";
            go.transform.FindChild("FreamImg").gameObject.GetComponent<AtlasImage>().spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)treasureList[i].qt);
            mList.Add(go.transform);
            UIHellper.SetClickTip(go, TipTypes.Treasure, treasureList[i].treasureid);
        }

        //非资源物品
        for (int i = 0; i < itemList.Count; i++)
        {
            GameObject go = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/RewardIcon"));
            if (go == null)
            {
                continue;
            }
            ItemType type = Singleton<ItemManager>.GetInstance().GetItemType(itemList[i].itemid);
            string icon = Singleton<TableDataManager>.GetInstance().itemsTable.GetString(itemList[i].itemid, "icon");
            // An item's frame grade comes from the quality column of the items table, not from the
            // message.
            int quality = Singleton<TableDataManager>.GetInstance().itemsTable.GetInt(itemList[i].itemid, "quality");
            Atlas atlas = null;
            atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
            AtlasImage goImg = go.transform.FindChild("Image").gameObject.GetComponent<AtlasImage>();
            goImg.atlas = atlas;
            goImg.spriteName = icon;
            go.transform.FindChild("Text").gameObject.GetComponent<Text>().text = UIHellper.ConvertInt(itemList[i].count);
            go.transform.FindChild("FreamImg").gameObject.GetComponent<AtlasImage>().spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)quality);
            mList.Add(go.transform);
            UIHellper.SetClickTip(go, TipTypes.Item, (int)itemList[i].itemid);
        }

        for(int i = 0; i < resources.Count; ++i)
        {
            // A negative res_type ends the loop, so no resource entry after it is shown.
            if (resources[i].res_type < 0)
            {
                break;
            }

            GameObject go = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/RewardIcon"));
            if (go == null)
            {
                continue;
            }

            AtlasImage goImg = go.transform.FindChild("Image").gameObject.GetComponent<AtlasImage>();
            goImg.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Currency);
            goImg.spriteName = UIHellper.GetSpriteNameDependOnSourceBg((int)resources[i].res_type);
            go.transform.FindChild("Text").gameObject.GetComponent<Text>().text = UIHellper.ConvertInt(resources[i].res_num);
            mList.Add(go.transform);
            UIHellper.SetClickTip(go, TipTypes.Resource, (int)resources[i].res_type);
        }

        // Resets the reveal state and then calls OnRotateComplete directly to place the first
        // icon. Later icons are placed from the tween callbacks.
        mIndex = 0;
        mArrLength = mList.Count;

        OnRotateComplete();
    }

    void OnRotateComplete()
    {
        // All icons are placed, so the list is emptied and dropped, which makes OnDestroy skip its
        // tween cleanup. With no rewards at all, this branch runs on the very first call.
        if (mIndex >= mArrLength)
        {
            mList.Clear();
            mList = null;
            return;
        }
        mList[mIndex].SetParent(mGrid.transform);
        mList[mIndex].localPosition = Vector3.zero;
        mList[mIndex].localScale = Vector3.one;
        // Each icon starts turned 140 degrees around Y and rotates back to face front over 1
        // second with InCirc easing. On completion this method runs again for the next index, so
        // five rewards take about five seconds to appear.
        mList[mIndex].localRotation = Quaternion.Euler(new Vector3(0, 140, 0));
        mList[mIndex].DOLocalRotate(Vector3.zero, 1.0f).SetEase(Ease.InCirc).OnComplete(OnRotateComplete);

        // The index is advanced after the tween starts. The callback fires later, so it sees the
        // new value.
        ++mIndex;
    }

    void OnDestroy()
    {
        if (mList != null)
        {
            // Stops the tweens of every queued icon so that no completion callback reaches this
            // destroyed panel.
            for (int i = 0; i < mArrLength; ++i)
            {
                mList[i].DOKill();
            }
            mList.Clear();
            mList = null;
        }
    }
}
