/*
 * Shows the defence level list, the selected level's details and rewards, and the
 * remaining-attempts counter, and starts a defence battle. Show registers the button, network and
 * messenger handlers and builds the level list from the guard, defense, resource and item tables.
 * Selecting a level toggle goes through the vo callback into OnClickItem, which fills the info
 * panel. A battle starts in OnGuard and moves through the squad screen, a fight request and then a
 * load-status request whose reply loads the map scene, with the screen locked during each request.
 * Clear undoes every registration and OnDispose destroys the built items, so each Show must be
 * paired with Clear.
 */
using System.Collections.Generic;
using Common.Base;
using Common.Tools;
using Common.Utils;
using NetProto;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class KingdefenceView : MonoBehaviour
{
    public GameObject goClose;
    public GameObject goHelp;
    public Transform tfGrid;
    public Text txtInfoTitel;
    public Text txtInfoDesc;
    public Transform tfInfoGrid;
    public Text txtWave;
    public Button btnGuard;
    public Text txtGuard;
    public Text txtTimes;
    public GameObject goAddTimes;
    public Image imgAddTimes;
    /// <summary>
    /// Panel opened by the add-times button; its success broadcast comes back into OnUpdateTimes.
    /// </summary>
    public KingdefenceBuyTimes kingdefenceBuyTimes;
    public ToggleGroup toggleGroup;

    /// <summary>
    /// Level entries built by ShowList; null means the list is rebuilt on the next Show.
    /// </summary>
    private List<KingdefenceViewItem> mCacheList;
    /// <summary>
    /// Reward entries currently shown, taken from mAwardPool and handed back by RemoveAward.
    /// </summary>
    private List<KingdefenceViewInfoItem> mAwardCacheList;
    /// <summary>
    /// Template used by OnCreate; null also means the reward pool has not been set up yet.
    /// </summary>
    private KingdefenceViewInfoItem mKingdefenceViewInfoItem;
    private ObjectPool<KingdefenceViewInfoItem> mAwardPool;
    /// <summary>
    /// The selected level; OnGuard requires it to be set, and OnDefenceLoad uses its ID to enter
    /// the map.
    /// </summary>
    private KingdefenceViewItemVo mCurKingdefenceViewItemVo;
    /// <summary>
    /// Purchases already made, compared with the cap in config row 100059 and passed to the buy
    /// panel.
    /// </summary>
    private uint mBuyTimes;

	void Start ()
    {
	
	}

    public void Show(uint leftDefencem,uint buyTimes)
    {
        mBuyTimes = buyTimes;
        gameObject.SetActive(true);
        EventTriggerManager.SetClickHandler(goClose, OnClose);
        EventTriggerManager.SetClickHandler(goHelp, OnHelp);
        // Handlers are added on every Show and removed only in Clear, so Show must not run again
        // before the view is closed.
        btnGuard.onClick.AddListener(OnGuard);
        NetMsgQueue.AddHandler(21407, OnKingdefenceFightResponse);
        NetMsgQueue.AddHandler(21502, OnDefenceLoad);
        Messenger.AddListener<uint, uint>("King_defence_BuyTimes_Success", OnUpdateTimes);
        

        txtTimes.text = string.Format("剩余防守次数：{0}",leftDefencem);
        
        // OnDispose nulls the list on close, so each reopen rebuilds it from the tables and
        // selects the first level again.
        if (mCacheList == null)
        {
            ShowList(GetData());
        }
        // In C#, an int minus a uint is evaluated as a long, so more purchases than the cap give a
        // negative number rather than wrapping around; e.g. cap 3 with 3 purchases gives 0, which
        // grays the add-times button and removes its handler.
        if ((int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100059, "value")) - mBuyTimes)>0)
        {
            imgAddTimes.material = null;
            EventTriggerManager.SetClickHandler(goAddTimes, OnAddTimes);
        }
        else
        {
            imgAddTimes.material = Util.LoadResource<Material>("Materials/ImageGray"); 
            EventTriggerManager.SetClickHandler(goAddTimes, null);
        }
        
    }

    /// <summary>
    /// Handles the buy panel's success broadcast: defence is the new remaining-attempts count and
    /// buy is the new purchase count. They rerun the same cap check as Show and also update the
    /// player's stored count.
    /// </summary>
    private void OnUpdateTimes(uint defence,uint buy)
    {
        mBuyTimes = buy;
        if ((int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100059, "value")) - mBuyTimes) > 0)
        {
            imgAddTimes.material = null;
            EventTriggerManager.SetClickHandler(goAddTimes, OnAddTimes);
        }
        else
        {
            imgAddTimes.material = Util.LoadResource<Material>("Materials/ImageGray");
            EventTriggerManager.SetClickHandler(goAddTimes, null);
        }
        txtTimes.text = string.Format("剩余防守次数：{0}", defence);
        PlayerManager.GetInstance().ActivityKdTimes = defence;
    }

    private void OnKingdefenceFightResponse(object sender, EventArgs pk)
    {
        // The lock from NetKingDefenceFight is released first, so a non-zero result leaves the
        // screen unlocked and changes nothing else.
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_kingdefence_fight data = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_kingdefence_fight>();
        if(data.result ==0)
        {
            MapDataManager.GetInstance().CurWaveCanSkip = data.can_skip;
            MapDataManager.GetInstance().isfristwava = true;
            MapDataManager.GetInstance().magic_uint_info = data.magic_ids.ConvertAll(m => m.magic_id);
            MapDataManager.GetInstance().ActivityViewType = ActivityCanvas.ActivityView.DEFENCE_OVER;
            // The screen is locked again for the load-status request sent by NetDefenseLoad, and
            // OnDefenceLoad releases that lock.
            LockCanvasManager.GetInstance().LockScreen();
            NetDefenseLoad();
        }
    }

    private void OnDefenceLoad(object sender, EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_defence_load_status data = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_defence_load_status>();
        if (data.result == 0)
        {
            // Each returned hero's soldier count is written into the hero list before the scene
            // loads.
            for (int i = 0; i < data.hero.Count;i++ )
            {
                ArmyHeroManager.GetInstance().GetAHeroFromList((int)data.hero[i].hero_id).SetCurSoliderCount((int)data.hero[i].soldier_num);
            }

            MapDataManager.GetInstance().SetAttendCommanderInfo(null);
            MapDataManager.GetInstance().SetAttendCommanderInfo(data.captain);
            // The selected level's ID becomes the map entry target, which is why a level must be
            // selected before the fight starts, as OnGuard checks.
            MapDataManager.GetInstance().SetEnterMapInfo(-1, -1, EnterMapModle.ACTIVITY_KING_DEFENSE, mCurKingdefenceViewItemVo.ID, true);
            GSceneManager.GetInstance().LoadScene(MapDataManager.GetInstance().GetEnterSceneName());
        }
        // Server time is updated from every load reply, whether or not it succeeded.
        ServerTimer.GetInstance().UpdateTime(data.server_timestampms);
    }

    private void NetDefenseLoad()
    {
        msg_c2g_defence_load_status package = new msg_c2g_defence_load_status();
        package.charguid = PlayerManager.GetInstance().Guid;
        NetController.Send<msg_c2g_defence_load_status>(11502, package, true);
    }

    private void ShowList(List<KingdefenceViewItemVo> list)
    {
        // One prefab instance is made per level, parented under tfGrid and joined to toggleGroup
        // so that only one level is selected at a time.
        GameObject obj = Util.LoadResource<GameObject>("Prefab/Control/KingdefenceViewItem");
        KingdefenceViewItem kwItem = obj.GetComponent<KingdefenceViewItem>();

        mCacheList = new List<KingdefenceViewItem>();
        for (int i = 0; i < list.Count; i++)
        {
            KingdefenceViewItem item = GameObject.Instantiate<KingdefenceViewItem>(kwItem);
            item.transform.SetParent(tfGrid);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            item.tog.group = toggleGroup;
            item.Init(list[i]);
            // Turning the first toggle on after Init has attached its listener fires OnChange,
            // which calls OnClickItem and fills the info panel with the first level.
            if (i == 0)
            {
                item.tog.isOn = true;
            }
            mCacheList.Add(item);
        }



    }

    private List<KingdefenceViewItemVo> GetData()
    {
        TableInfo tableGuard = TableDataManager.GetInstance().guardTable;
        TableInfo tableKingDefence = TableDataManager.GetInstance().defenseTable;
        TableInfo tableRes = TableDataManager.GetInstance().resource;
        TableInfo tableItem = TableDataManager.GetInstance().itemsTable;
        // One level per guard table row, keyed by that row's ID.
        List<int> IDs = tableGuard.GetIDList();
        List<KingdefenceViewItemVo> dataList = new List<KingdefenceViewItemVo>();
        for (int i = 0; i < IDs.Count; i++)
        {
            KingdefenceViewItemVo vo = new KingdefenceViewItemVo();
            vo.ID = IDs[i];
            vo.Name = tableGuard.GetString(vo.ID, "name");
            vo.BgIcon = tableGuard.GetString(vo.ID, "picture");
            vo.Desc = tableGuard.GetString(vo.ID, "desc");
            vo.Hard = tableGuard.GetInt(vo.ID, "hardness");
            vo.OpenLevel = tableGuard.GetInt(vo.ID, "level");
            vo.Chapterid = tableGuard.GetIntArray(vo.ID, "chapterid");
            vo.CallBck = OnClickItem;
            vo.AwardList = new List<KingdefenceViewInfoItemVo>();

            // Rewards come from the defense table row of the last chapter id, so each level needs
            // at least one chapter; e.g. Chapterid {201, 202, 203} reads rewards from row 203 and
            // OnClickItem reports 3 waves.
            int chapter = vo.Chapterid[vo.Chapterid.Length-1];
            int[] gaintype = tableKingDefence.GetIntArray(chapter, "gaintype");
            int[] gainamount = tableKingDefence.GetIntArray(chapter, "gainamount");
            for (int j = 0; j < gaintype.Length;j++ )
            {
                KingdefenceViewInfoItemVo kivo = new KingdefenceViewInfoItemVo();
                kivo.MyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Currency);
                kivo.Icon = tableRes.GetString(gaintype[j], "icon");
                // -1 marks a currency reward, which KingdefenceViewInfoItem shows without a
                // quality frame; the item rewards below carry the item's own quality.
                kivo.Quatily = -1;
                kivo.Num = (uint)gainamount[j];
                vo.AwardList.Add(kivo);
            }
            int[] itemtype = tableKingDefence.GetIntArray(chapter, "itemtype");
            int[] itemamount = tableKingDefence.GetIntArray(chapter, "itemamount");
            for (int k = 0; k < itemtype.Length; k++ )
            {
                KingdefenceViewInfoItemVo kivo = new KingdefenceViewInfoItemVo();
                kivo.MyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
                kivo.Icon = tableItem.GetString(itemtype[k], "icon");
                kivo.Quatily = tableItem.GetInt(itemtype[k], "quality");
                kivo.Num = (uint)itemamount[k];
                vo.AwardList.Add(kivo);
            }

            dataList.Add(vo);
        }
        return dataList;
    }

    private void OnClickItem(KingdefenceViewItemVo data)
    {
        // Clicking the level already shown does nothing, so its reward list is not rebuilt.
        if (mCurKingdefenceViewItemVo != null && mCurKingdefenceViewItemVo.ID == data.ID)
        {
            return;
        }
        mCurKingdefenceViewItemVo = data;
        txtWave.text = string.Format("进攻波数：{0}波", mCurKingdefenceViewItemVo.Chapterid.Length);
        txtInfoTitel.text = mCurKingdefenceViewItemVo.Name;
        txtInfoDesc.text = mCurKingdefenceViewItemVo.Desc;
        ShowAwardList(mCurKingdefenceViewItemVo.AwardList);
        // IsOpen was set by KingdefenceViewItem.Init from the base building level. A locked level
        // grays the guard button, shows the level needed to open it and makes the button
        // non-interactable.
        if(data.IsOpen)
        {
           btnGuard.image.material = null;
           txtGuard.text = "进行防守"; 
        }
        else
        {
            btnGuard.image.material = Util.LoadResource<Material>("Materials/ImageGray");
            txtGuard.text = string.Format("主基地达到{0}级开启",data.OpenLevel);
        }
        btnGuard.interactable = data.IsOpen;
    }

    private void ShowAwardList(List<KingdefenceViewInfoItemVo> list)
    {
        // The template, the cache list and the pool are created together on first use and dropped
        // together in OnDispose.
        if (mKingdefenceViewInfoItem == null)
        {
            GameObject obj = Util.LoadResource<GameObject>("Prefab/Control/KingdefenceViewInfoItem");
            mKingdefenceViewInfoItem = obj.GetComponent<KingdefenceViewInfoItem>();
            mAwardCacheList = new List<KingdefenceViewInfoItem>();
            mAwardPool = new ObjectPool<KingdefenceViewInfoItem>(OnCreate, OnCleaner);
        }
        // Previous rewards go back to the pool before the new ones are taken, so pooled entries
        // are reused across selections.
        RemoveAward();
        for (int i = 0; i < list.Count; i++)
        {
            KingdefenceViewInfoItem item = mAwardPool.GetObject();
            item.gameObject.SetActive(true);
            item.Init(list[i]);
            (item.transform as RectTransform).SetAsFirstSibling();
            mAwardCacheList.Add(item);
        }
    }

    private void RemoveAward()
    {
        for (int i = 0; i < mAwardCacheList.Count; i++)
        {
            // The entry is deactivated before going back to the pool, and ShowAwardList
            // reactivates it when it is taken out again.
            mAwardCacheList[i].gameObject.SetActive(false);
            mAwardPool.DisposeObject(mAwardCacheList[i]);
        }
        mAwardCacheList.Clear();
    }

    private KingdefenceViewInfoItem OnCreate()
    {
        KingdefenceViewInfoItem item = GameObject.Instantiate<KingdefenceViewInfoItem>(mKingdefenceViewInfoItem);
        item.transform.SetParent(tfInfoGrid);
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;
        return item;
    }

    /// <summary>
    /// Cleanup callback given to the pool; it destroys the entry's GameObject.
    /// </summary>
    private void OnCleaner(KingdefenceViewInfoItem item)
    {
        GameObject.Destroy(item.gameObject);
    }

    private void OnClose(GameObject go, PointerEventData data)
    {
        Clear();
        // After tearing the view down, asks the activity canvas to switch to the MIAN view.
        Messenger.Broadcast<ActivityCanvas.ActivityView, object>("OPEN_ACTIVITY_HELP_VIEW", ActivityCanvas.ActivityView.MIAN, null);
    }

    private void Clear()
    {
        EventTriggerManager.SetClickHandler(goClose, null);
        EventTriggerManager.SetClickHandler(goHelp, null);
        btnGuard.onClick.RemoveListener(OnGuard);
        EventTriggerManager.SetClickHandler(goAddTimes, null);
        NetMsgQueue.RemoveHandler(21407, OnKingdefenceFightResponse);
        NetMsgQueue.RemoveHandler(21502, OnDefenceLoad);
        Messenger.RemoveListener<uint, uint>("King_defence_BuyTimes_Success", OnUpdateTimes);
        gameObject.SetActive(false);
        OnDispose();
    }

    /// <summary>
    /// Clear also runs on destruction, so the network and messenger registrations do not outlive
    /// the view even if it was never closed.
    /// </summary>
    private void OnDestroy()
    {
        Clear();
    }

    private void OnHelp(GameObject go, PointerEventData data)
    {
        Messenger.Broadcast<ActivityCanvas.ActivityView, object>("OPEN_ACTIVITY_HELP_VIEW",
           ActivityCanvas.ActivityView.HELP, TableDataManager.GetInstance().jiemianwenziTable.GetString(15291, "tips"));
    }

    private void OnGuard()
    {
        if (mCurKingdefenceViewItemVo != null)
        {
            // The fight request is sent only when the squad screen calls NetKingDefenceFight back;
            // with no level selected, nothing happens.
            MonoSceneSingleton<SquadUIBridge>.GetInstance().ShowSquad(SquadShowType.Activity_pve, NetKingDefenceFight, null);   
        }
    }

    private void NetKingDefenceFight()
    {
        // The screen stays locked until OnKingdefenceFightResponse gets the reply.
        LockCanvasManager.GetInstance().LockScreen();
        msg_c2g_kingdefence_fight package = new msg_c2g_kingdefence_fight();
        package.charguid = PlayerManager.GetInstance().Guid;
        NetController.Send<msg_c2g_kingdefence_fight>(11407,package,true);
    }

    private void OnAddTimes(GameObject go, PointerEventData data)
    {
        kingdefenceBuyTimes.Show(mBuyTimes);
    }

    /// <summary>
    /// Destroys the level and reward entries, empties the pool and resets the selection and
    /// purchase count, so the next Show rebuilds everything from the tables.
    /// </summary>
    public void OnDispose()
    {
        if (mCacheList != null)
        {
            for (int i = 0; i < mCacheList.Count; i++)
            {
                mCacheList[i].OnDispose();
                GameObject.Destroy(mCacheList[i].gameObject);
            }
            mCacheList.Clear();
            mCacheList = null;
        }

        if (mAwardPool != null)
        {
            mAwardPool.Clear();
            mAwardPool = null;
        }
        if (mAwardCacheList != null)
        {
            for (int i = 0; i < mAwardCacheList.Count; i++)
            {
                GameObject.Destroy(mAwardCacheList[i].gameObject);
            }
            mAwardCacheList.Clear();
            mAwardCacheList = null;
        }
        mKingdefenceViewInfoItem = null;
        mCurKingdefenceViewItemVo = null;
        mBuyTimes = 0;
    }

}
