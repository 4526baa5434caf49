/*
 * Shows one trap or totem's evolution screen. Init stores the item, draws its current and
 * next-quality frames and attribute rows, and gathers spare copies of the same kind as materials.
 * Pressing OK sends the chosen material ids to the server with code 10806 and locks the screen.
 * The reply on 20806 raises the item's quality on success, removes the used copies from the
 * player's collections, shows the success panel and calls Init again to redraw. The material list
 * is shared by UpdataCostItem, SendEvolve and the reply handler, so Init must run before any send.
 */
using Common.Tools;
using NetProto;
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Common.Base;

public class EvolutionPanel : UIPanel
{
    public Button ButtonClose;
    public GameObject mGrid;
    public Image mOkBtn;
    public Text mOkBtnText;
    public AtlasImage mFrameImg;
    public AtlasImage mItemIcon;
    public AtlasImage mAfterFrameImg;
    public AtlasImage mAfterItemIcon;
    public Text mAfterMaxLevelLabel;

    public GameObject AttributeGrid;

    public GameObject effects_ui_pubblue;
    public Renderer effectsKuang;

    public GameObject mToImg;
    public AtlasImage CostIcon;
    public AtlasImage CostFream;
    public GameObject CostBgImg;
    public Text mCostNum;
    public GameObject mWenhaoToolTip;
    public GameObject mWenHaoObj;
    /// <summary>
    /// Counts the attribute rows built by the latest UpDataItemInfo call.
    /// </summary>
    private int mEffectLength;

    /// <summary>
    /// Filled only through SetMaterialItem, which skips duplicates and stops at the evolve cost for
    /// the current quality; Init sets it to null and UpdataCostItem refills it.
    /// </summary>
    private List<TrapAndStatueBase> mCurMaterialDatas = new List<TrapAndStatueBase>();    // 当前选中的材料

    #region 数据区
    //当前查看物
    private TrapAndStatueBase mData;

    public TrapEvolutionSuccessPanel mTrapEvolutionSuccessPanel;

    /// <summary>
    /// Run once on close and then cleared, so a callback set by SetCloseCallBack fires at most
    /// once.
    /// </summary>
    private Callback mCloseBack;
    #endregion

    #region 系统函数
    /// <summary>
    /// 初始化
    /// </summary>
    protected override void OnOpenPanel()
    {
        base.OnOpenPanel();
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    protected override void OnClosePanel()
    {
        // Hides the border effect that Init turns on.
        effects_ui_pubblue.SetActive(false);
        if (mCloseBack != null)
        {
            mCloseBack();
            mCloseBack = null;
        }
    }

    /// <summary>
    /// 添加事件委托
    /// </summary>
    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, ClosePanel);
        EventTriggerManager.SetClickHandler(mOkBtn.gameObject, OnOkBtnClick);
        EventTriggerManager.SetClickHandler(mWenHaoObj, ShowwenhaoTopTip);
        EventTriggerManager.SetClickHandler(mWenhaoToolTip, ClosewenhaoTopTip);
        // Server reply to the evolve request that SendEvolve sends with code 10806.
        NetMsgQueue.AddHandler(20806, OnEvolveUpResponse);
        // Lets other panels push a material; UpdataCostItem also calls the same method directly.
        Messenger.AddListener<TrapAndStatueBase>("SET_TOTEM_EVOLU_MATERIAL", SetMaterialItem);
    }



    /// <summary>
    /// 取消注册事件委托
    /// </summary>
    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, null);
        NetMsgQueue.RemoveHandler(20806, OnEvolveUpResponse);
        EventTriggerManager.SetClickHandler(mWenHaoObj, null);
        EventTriggerManager.SetClickHandler(mWenhaoToolTip, null);
        EventTriggerManager.SetClickHandler(mOkBtn.gameObject, null);
    }
    void Start()
    {

    }


    void OnDestroy()
    {
        // Unregisters the click and network handlers when the panel object is destroyed.
        RemoveEventHandlers();
    }

    void OnDisable()
    {

    }
    #endregion

    #region 函数区

    public void RefreshPanel()
    {
    }

    private void OnOkBtnClick(GameObject go, PointerEventData eventData)
    {

        // Closes any active guide first, since OnTaskGuide may have pointed the guide at this
        // button.
        if (TaskGuideHandler.GetInstance() != null)
        {
            TaskGuideHandler.GetInstance().Close();
        }
        // IsMaxLevel 1 is the state UpDataItemInfo shows with a gray button and text 211902, so a
        // click then does nothing.
        if (mData.IsMaxLevel == 1)
        {
            return;
        }
        SendEvolve(true);
    }


    private void ShowwenhaoTopTip(GameObject go, PointerEventData eventdata)
    {
        mWenhaoToolTip.SetActive(true);
    }
    private void ClosewenhaoTopTip(GameObject go, PointerEventData eventdata)
    {
        mWenhaoToolTip.SetActive(false); ;
    }

    /// <summary>
    /// Adds data unless it is already present or the list already holds Evolvecost[Quality]
    /// entries; with a cost of 2, a third candidate is ignored. The list is recreated if Init left
    /// it null.
    /// </summary>
    private void SetMaterialItem(TrapAndStatueBase data)
    {
        if (mCurMaterialDatas == null)
        {
            mCurMaterialDatas = new List<TrapAndStatueBase>();
        }
        if (!mCurMaterialDatas.Contains(data))
        {
            if (mCurMaterialDatas.Count < mData.Evolvecost[mData.Quality])
            {
                mCurMaterialDatas.Add(data);
            }
        }
    }

    /// <summary>
    /// Builds the request from mData.OnlyId and each selected material's OnlyId. With b false or no
    /// materials, nothing is sent and the screen is not locked.
    /// </summary>
    private void SendEvolve(bool b)
    {
        if (b)
        {
            msg_c2g_trap_totem_evolve msg = new msg_c2g_trap_totem_evolve();
            msg.guid = Singleton<PlayerManager>.GetInstance().Guid;
            if (mCurMaterialDatas == null || mCurMaterialDatas.Count == 0)
            {
                return;
            }
            msg.id = (uint)mData.OnlyId;
            for (int i = 0; i < mCurMaterialDatas.Count; i++)
            {
                msg.select_id.Add((uint)mCurMaterialDatas[i].OnlyId);
            }
            NetController.Send<msg_c2g_trap_totem_evolve>(10806, msg, true);
            // Stays locked until OnEvolveUpResponse unlocks it.
            Singleton<LockCanvasManager>.GetInstance().LockScreen();
        }
    }

    /// <summary>
    /// 响应升级/进阶
    /// </summary>
    private void OnEvolveUpResponse(object Sender, EventArgs Pack)
    {
        msg_g2c_trap_totem_evolve msg = new msg_g2c_trap_totem_evolve();
        msg = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_trap_totem_evolve>();
        // Result 0 means success; on any other result only the unlock, sound and red-point
        // broadcast below run.
        if (msg.result == 0)
        {
            // A highest-bit value of 1 marks a pitfall id and 2 a totem id; the two branches
            // differ only in the collection the spent materials leave.
            if (Util.GetHighestBitOfPitfallOrTotemID(mData.dataId) == 1)
            {
                // Quality is raised only when the reply names this item, and InitById then reloads
                // its table data for the new quality.
                if ((uint)((PitfallBuilding)mData).OnlyId == msg.id)
                {
                    ((PitfallBuilding)mData).Quality++;
                    mData.InitById(mData.OnlyId, mData.dataId);
                }

                for (int i = 0; i < mCurMaterialDatas.Count; i++)
                {
                    // Consumed copies are removed from the player's pitfall dictionary by OnlyId.
                    Singleton<PlayerData>.GetInstance().GetMyAllPitfall().Remove(mCurMaterialDatas[i].OnlyId);
                }
            }
            else if (Util.GetHighestBitOfPitfallOrTotemID(mData.dataId) == 2)
            {
                if ((uint)((TotemBuilding)mData).OnlyId == msg.id)
                {
                    ((TotemBuilding)mData).Quality++;
                    mData.InitById(mData.OnlyId, mData.dataId);
                }

                for (int i = 0; i < mCurMaterialDatas.Count; i++)
                {
                    // Consumed copies are removed from the player's totem dictionary by OnlyId.
                    Singleton<PlayerData>.GetInstance().GetMyAllTotem().Remove(mCurMaterialDatas[i].OnlyId);
                }
            }

            // Init redraws with the new quality and rebuilds the material list from the copies
            // that are left.
            mTrapEvolutionSuccessPanel.Info(mData);
            Init(mData);
            Messenger.Broadcast<OpenTrapListType, TrapAndStatueBase>
            ("SET_TOTEM_UPLEVELOREVOLUTION", OpenTrapListType.EVOTOTEM, mData);
        }
        // Runs for every result, so the lock set in SendEvolve is lifted even on failure.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_tt_up");
        Messenger.Broadcast("RED_POINT_BUILD_CHANGE");
    }

    public void SetCloseCallBack(Callback pCallback)
    {
        mCloseBack = pCallback;
    }



    #endregion

    #region  填数据
    /// <summary>
    /// 展现当前点击数据
    /// </summary>
    public void Init(TrapAndStatueBase data)
    {
        // The material list is reset here so that UpdataCostItem, reached through UpDataItemInfo,
        // refills it for the new item. With null data the method stops here.
        mData = data;
        mCurMaterialDatas = null;
        if (data == null)
        {
            return;
        }
        mItemIcon.gameObject.SetActive(true);
        mAfterItemIcon.gameObject.SetActive(true);
        UpDataItemInfo();
        effects_ui_pubblue.SetActive(true);

        // Maps quality + 1 to an effect material index: 1 gives 1, 2 and 3 give 2, 4 and 5 give 3,
        // 6 and 7 give 4, and other values stay unchanged. For example, Quality 4 gives 5, which
        // is reduced to 3 and loads effects_ui_pubblue_3.
        int num = mData.Quality + 1;
        if (num == 3)
        {
            num -= 1;
        }
        else if (num == 4)
        {
            num -= 1;
        }
        else if (num == 5)
        {
            num -= 2;
        }
        else if (num == 6)
        {
            num -= 2;
        }
        else if (num == 7)
        {
            num -= 3;
        }

        effectsKuang.material = Resources.Load<Material>(string.Format("Materials/effects_ui_pubblue_{0}", num));
        OnTaskGuide();
    }

    /// <summary>
    /// During a trap or totem evolution guide, tells the guide system to move to its final step and
    /// point at the OK button.
    /// </summary>
    private void OnTaskGuide()
    {
        TaskGuideType type = TaskGuideHandler.GetInstance().CurGuidetype;
        switch (type)
        {
            case TaskGuideType.Trap_Evolution:
            case TaskGuideType.Totem_Evolution:
                Messenger.Broadcast<TaskGuideType, Transform>("CHECK_NEXT_TASK_GUIDE_STEP", TaskGuideType.Complete_All, mOkBtn.transform);
                break;
        }
    }

    /// <summary>
    /// 清空容器
    /// </summary>
    private void ClearContainer()
    {
        for (int i = mGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(mGrid.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 清空属性容器
    /// </summary>
    private void ClearAttGrid()
    {
        // Called by UpDataItemInfo so that each redraw starts with no attribute rows.
        for (int i = AttributeGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(AttributeGrid.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 更新界面显示数据
    /// </summary>
    private void UpDataItemInfo()
    {
        TrapAndStatueBase tempdata = mData;
        // Current-quality frame and icon; the cost slot shows the same icon because the materials
        // are copies of this item.
        mFrameImg.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)tempdata.Quality);
        mItemIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Totemandtrap);
        mItemIcon.spriteName = tempdata.Icon;

        CostIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Totemandtrap);
        CostIcon.spriteName = tempdata.Icon;
        CostFream.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)tempdata.Quality);

        ClearAttGrid();

        // Qualities below 6 can still evolve and get a before/after preview; quality 6 and above
        // shows only the current values with a gray button.
        if (tempdata.Quality < 6)
        {
            if (tempdata.IsMaxLevel == 1)
            {
                mOkBtnText.text = Common.Base.Lang.GetUIString(211902);
                mOkBtn.material = Util.LoadResource<Material>("Materials/ImageGray");
            }
            else
            {
                mOkBtnText.text = Common.Base.Lang.GetUIString(11429);
                mOkBtn.material = null;
            }
            mAfterMaxLevelLabel.gameObject.SetActive(false);

          
            CostBgImg.SetActive(true);
            // A temporary object one quality higher, loaded with the same ids, supplies the
            // next-level value for each attribute row.
            TrapAndStatueBase nextdata = new TrapAndStatueBase() { Quality = tempdata.Quality + 1 };
            nextdata.InitById(mData.id, mData.dataId);
            nextdata.type = mData.type;
            // One row is built for each attribute type allowed by CreateableType.
            int[] typelist = UIHellper.GetTypeArr(mData.CreateableType);
            mToImg.gameObject.SetActive(true);
            mAfterFrameImg.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)(tempdata.Quality + 1));
            mAfterItemIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Totemandtrap);
            mAfterItemIcon.spriteName = tempdata.Icon;
            mEffectLength = 0;
            GameObject tempaObj = Util.LoadResource<GameObject>("Prefab/Control/TrapAttributeItem");
            for (int i = 0; i < typelist.Length; i++)
            {
                GameObject att = GameObject.Instantiate<GameObject>(tempaObj);
                att.transform.SetParent(AttributeGrid.transform);
                att.transform.localScale = Vector3.one;
                att.transform.localRotation = Quaternion.identity;
                att.transform.localPosition = Vector3.zero;
                var trapatt = att.GetComponent<TrapAttributeItem>();
                string name = UIHellper.GetShowNameByType((BuildAttributeType)typelist[i], mData);
                string bgicon = UIHellper.GetShowIconByType((BuildAttributeType)typelist[i], mData);
                string cur = UIHellper.GetShowValuesByBuildData((BuildAttributeType)typelist[i], mData);
                string next = UIHellper.GetShowValuesByBuildData((BuildAttributeType)typelist[i], nextdata);
                trapatt.InitInfo(name, cur, next, bgicon);
                mEffectLength++;
            }

            // Counts and selects materials only in this evolvable branch.
            this.UpdataCostItem();
        }
        else
        {
            mOkBtnText.text = Common.Base.Lang.GetUIString(211902);
            mOkBtn.material = Util.LoadResource<Material>("Materials/ImageGray");
            mAfterMaxLevelLabel.gameObject.SetActive(true);
            CostBgImg.SetActive(false);
            int[] typelist = UIHellper.GetTypeArr(mData.CreateableType);
            mToImg.gameObject.SetActive(false);
            mEffectLength = 0;
            GameObject tempaObj = Util.LoadResource<GameObject>("Prefab/Control/TrapAttributeItem");
            for (int i = 0; i < typelist.Length; i++)
            {
                GameObject att = GameObject.Instantiate<GameObject>(tempaObj);
                att.transform.SetParent(AttributeGrid.transform);
                att.transform.localScale = Vector3.one;
                att.transform.localRotation = Quaternion.identity;
                att.transform.localPosition = Vector3.zero;
                var trapatt = att.GetComponent<TrapAttributeItem>();
                string name = UIHellper.GetShowNameByType((BuildAttributeType)typelist[i], mData);
                string bgicon = UIHellper.GetShowIconByType((BuildAttributeType)typelist[i], mData);
                string cur = UIHellper.GetShowValuesByBuildData((BuildAttributeType)typelist[i], mData);
                // The next value is empty because there is no higher quality to show.
                trapatt.InitInfo(name, cur, string.Empty, bgicon);
                mEffectLength++;
            }
        }
    }

    /// <summary>
    /// Scans the pitfall dictionary for Flag items or the totem dictionary for Snare items, picking
    /// copies with the same dataId and quality, IsMaxLevel 2, not set, and not mData itself.
    /// thisnum counts every match while SetMaterialItem stops adding at the cost, so 3 matches with
    /// a cost of 2 show 3/2 and two ids are sent.
    /// </summary>
    private void UpdataCostItem()
    {
        int thisnum = 0;
        if (mData.type == MapBuildingType.Flag)
        {
            Dictionary<int, TrapAndStatueBase> trapdata = Singleton<PlayerData>.GetInstance().GetMyAllPitfall();
            List<TrapAndStatueBase> trapstate = new List<TrapAndStatueBase>();
            // Copies the values into a list so they can be read by index.
            trapstate.AddRange(trapdata.Values);
            for (int i = 0; i < trapstate.Count; i++)
            {
                if (mData.dataId == trapstate[i].dataId && trapstate[i].IsMaxLevel == 2 && trapstate[i].Quality == mData.Quality && trapstate[i].IsSet == false && !object.ReferenceEquals(mData, trapstate[i]))
                {
                    this.SetMaterialItem(trapstate[i]);
                    thisnum++;
                }
            }
        }
        else if (mData.type == MapBuildingType.Snare)
        {
            Dictionary<int, TrapAndStatueBase> totemdata = Singleton<PlayerData>.GetInstance().GetMyAllTotem();
            List<TrapAndStatueBase> totemstate = new List<TrapAndStatueBase>();
            totemstate.AddRange(totemdata.Values);
            for (int i = 0; i < totemstate.Count; i++)
            {
                if (mData.dataId == totemstate[i].dataId && totemstate[i].IsMaxLevel == 2 && totemstate[i].Quality == mData.Quality && totemstate[i].IsSet == false && !object.ReferenceEquals(mData, totemstate[i]))
                {
                    this.SetMaterialItem(totemstate[i]);
                    thisnum++;
                }
            }
        }
        mCostNum.text = string.Format("{0}/{1}", thisnum, mData.Evolvecost[mData.Quality]);
    }
    #endregion
}
