/*
 * Shows a captain's skill steps and upgrades them one step at a time. InitCaptainData is the entry
 * point: it draws every icon from the captainSkills table, greys the steps above curSkill, and
 * enables upgrading only when the player owns enough of the cost item. It also caches that cost in
 * tempCostItemId and tempCostItemCount. Clicking upgrade sends a request; the handler for message
 * 20904 applies the new step, deducts the cached cost locally and calls InitCaptainData again.
 * mCacheIndex keeps the selected icon across these refreshes and is reset to 0 when the panel
 * closes.
 */
using UnityEngine;
using Common.Base;
using Common.Tools;
using DG.Tweening;
using NetProto;

public class CaptianSkillPanel : UIPanel {

    public UnityEngine.UI.Image ImageFrontBg;

    public UnityEngine.UI.Image ImageArrow;

    /// <summary>
    /// Icon i shows step i+1. Each icon's GameObject name must end in its index digit, which
    /// OnSkillIconClick parses. Each icon's parent x position is where the arrow is placed.
    /// </summary>
    public AtlasImage[] ImageSkillIcons;

    public UnityEngine.UI.Text TextSkillName;

    public UnityEngine.UI.Text TextSkillDes;

    public UnityEngine.UI.Button ButtonUpLevel;

    public UnityEngine.UI.Button BtnClose;

    /// <summary>
    /// Shows the owned and required amounts as "owned/required", or a localized string once the
    /// last step is reached.
    /// </summary>
    public UnityEngine.UI.Text TextNeedPerHave;   //消耗和拥有资源提示

    /// <summary>
    /// Filled to owned / required. Unity clamps the value to the slider's range, so owning more
    /// than required just shows a full bar.
    /// </summary>
    public UnityEngine.UI.Slider UpLevelSlider;

    CommanderHeroData mCaptainData;
    /// <summary>
    /// Gate for OnBtnUpLevelClick: true only while curSkill is below 4 and the owned count meets
    /// the cost of the next step.
    /// </summary>
    bool UpLevelToggle;

    /// <summary>
    /// Index of the selected icon. It survives InitCaptainData refreshes, so the description shown
    /// stays put after an upgrade.
    /// </summary>
    int mCacheIndex = 0;//缓存一下这个index

    /// <summary>
    /// Cost of the next step, recorded by InitCaptainData so the success handler can deduct it from
    /// the local item count. Both values are zeroed after the deduction.
    /// </summary>
    int tempCostItemId;
    int tempCostItemCount;
    /// <summary>
    /// One effect per step; the effect for step n sits at index n-1. OnOpenPanel and the success
    /// handler touch indices 0 to 3, so the array needs at least four entries.
    /// </summary>
    public GameObject[] mNewSkillEffect;

    public GameObject StrengthenTip;
    public UnityEngine.UI.Text StrengthenTipText;
    public GameObject StrengthenIcon1;
    public GameObject StrengthenIcon2;


    protected override void OnOpenPanel()
    {
        base.OnOpenPanel();
        // Scale is forced to zero first so the 0.3 second tween always grows the panel from
        // nothing to full size.
        transform.localScale = Vector3.zero;
        for (int i = 0; i < 4; i++)
        {
            mNewSkillEffect[i].SetActive(false);
        }
        transform.DOScale(1, 0.3f).SetEase(Ease.InOutCirc);
    }

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonUpLevel.gameObject, OnBtnUpLevelClick);
        EventTriggerManager.SetClickHandler(BtnClose.gameObject, OnCloseHandler);
        for (int i = 0; i < ImageSkillIcons.Length; i++)
        {
            EventTriggerManager.SetClickHandler(ImageSkillIcons[i].gameObject, OnSkillIconClick);
        }
        // Registered here and removed in RemoveEventHandlers with the same delegate, so skill
        // replies are only handled while the panel's handlers are attached.
        NetMsgQueue.AddHandler(20904, OnSkillStrongCallBack);
        EventTriggerManager.SetClickHandler(ImageFrontBg.gameObject, null);
        // Clicking the panel's own root object closes it the same way BtnClose does.
        EventTriggerManager.SetClickHandler(gameObject, OnCloseHandler);
        // Both strengthen icons open the same tip, and that tip reads its item id from
        // StrengthenIcon1 only.
        EventTriggerManager.SetClickHandler(StrengthenIcon1, OnStrengthenIconClick);
        EventTriggerManager.SetClickHandler(StrengthenIcon2, OnStrengthenIconClick);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonUpLevel.gameObject, null);
        EventTriggerManager.SetClickHandler(BtnClose.gameObject, null);
        for (int i = 0; i < ImageSkillIcons.Length; i++)
        {
            EventTriggerManager.SetClickHandler(ImageSkillIcons[i].gameObject, null);
        }
        NetMsgQueue.RemoveHandler(20904, OnSkillStrongCallBack);
        EventTriggerManager.SetClickHandler(ImageFrontBg.gameObject, null);
        EventTriggerManager.SetClickHandler(gameObject, null);
        EventTriggerManager.SetClickHandler(StrengthenIcon1, null);
        EventTriggerManager.SetClickHandler(StrengthenIcon2, null);
    }

    protected override void OnClosePanel()
    {
        // Reopening starts on the first icon with the item tip hidden.
        mCacheIndex = 0;
        StrengthenTip.SetActive(false);
    }

    /// <summary>
    /// 技能升级返回
    /// </summary>
    void OnSkillStrongCallBack(object sender, System.EventArgs pk)
    {
        // The event args must be an EventArgsNetPackage; the cast throws otherwise.
        var pkg = ((EventArgsNetPackage)pk).package;
        msg_g2c_captain_skill_strong msg = pkg.GetProtoData<msg_g2c_captain_skill_strong>();
        //更新服务器时间
        Singleton<ServerTimer>.GetInstance().UpdateTime(msg.server_timestamps);

        // A result of 0 means the upgrade took effect. Any other result skips every local update,
        // but the broadcast below still runs.
        if (msg.result == 0)
        {
            // The new step is written to the manager's captain, looked up by dataid, and to
            // mCaptainData, which the InitCaptainData call below reads.
            Singleton<CommanderHeroManager>.GetInstance().GetSpecialCaptainByDataId((int)msg.dataid).curSkill = (int)msg.skill_step;
            mCaptainData.curSkill = (int)msg.skill_step;
            // Lights only the effect of the new step. For example, skill_step 3 activates
            // mNewSkillEffect[2] and hides the other three.
            for (int i = 1; i < 5; i++)
            {
                if (i == msg.skill_step)
                {
                    mNewSkillEffect[i - 1].SetActive(true);
                }
                else
                {
                    mNewSkillEffect[i - 1].SetActive(false);
                }
            }
            //改变本地材料
            ItemData item = Singleton<ItemManager>.GetInstance().GetSpecialItem(tempCostItemId);
            // Deducts the amount cached when the button was last enabled, not an amount sent by
            // the server.
            item.ReduceItemCount(tempCostItemCount);
            tempCostItemId = 0;
            tempCostItemCount = 0;
            // Redraws with the new step. This greys the icons again, computes the cost of the
            // following step and keeps the selected icon.
            InitCaptainData(mCaptainData);
        }
        // Sent for both success and failure results, carrying the cached captain data.
        Messenger.Broadcast("CAPTAIN_CANVAS_PANEL_CONTROL", CaptainCanvasSonPanel.CaptainSkill, mCaptainData, false);

    }

    /// <summary>
    /// 点击技能按钮
    /// </summary>
    void OnSkillIconClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        var goName = go.name;
        // Takes only the last character of the name, so "Skill2" gives index 2. A name ending in a
        // non-digit makes int.Parse throw a FormatException.
        mCacheIndex = int.Parse(goName[goName.Length - 1].ToString());
        OnSkillIconSelect(mCacheIndex);
    }
    /// <summary>
    /// 发送技能升级请求
    /// </summary>
    void OnBtnUpLevelClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // A greyed button still receives clicks; they do nothing while the toggle is false.
        if (UpLevelToggle)
        {
            GLogger.LogInformation(1, "network", "C向G发送技能统帅升级包");
            msg_c2g_captain_skill_strong msg = new msg_c2g_captain_skill_strong();
            msg.guid = Singleton<PlayerManager>.GetInstance().Guid;
            msg.dataid = (uint)mCaptainData.heroID;
            NetController.Send(10904, msg, true);
        }
    }

    /// <summary>
    /// 点击道具Tip展示
    /// </summary>
    void OnStrengthenIconClick(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // The icons act as a toggle: a click while the tip is open just closes it.
        if (StrengthenTip.activeSelf)
        {
            StrengthenTip.SetActive(false);
            return;
        }
        var itemid = StrengthenIcon1.GetComponent<ItemSlot>().ItemId;
        var itemName = Singleton<TableDataManager>.GetInstance().itemsTable.GetString(itemid, "name");
        var itemTip = Singleton<TableDataManager>.GetInstance().itemsTable.GetString(itemid, "remarks");

        // The first line is the item name in white at size 19; the second line is its remarks
        // text.
        StrengthenTipText.text = string.Format("<color=#ffffff><size=19>{0}</size></color>\n{1}", itemName, itemTip);

        StrengthenTip.SetActive(true);
    }

    void OnCloseHandler(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Shrinks the panel to zero over 0.2 seconds, and only then closes it through
        // OnScaleComplete.
        transform.DOScale(0, 0.2f).OnComplete(OnScaleComplete);
    }

    void OnScaleComplete()
    {
        ClosePanel(null, null);
    }

    /// <summary>
    /// 刷新技能数据
    /// </summary>
    public void InitCaptainData(CommanderHeroData captainData)
    {
        // Redraws icons, cost, progress and button state from the given captain. curSkill is the
        // highest unlocked step and must be at least 1, because it is used as costNum[curSkill -
        // 1].
        mCaptainData = captainData;
        int curSkill = mCaptainData.curSkill;
        // Icon names are indexed by step - 1 and need at least as many entries as ImageSkillIcons.
        string[] tempIcons = Singleton<TableDataManager>.GetInstance().captainSkills.GetStringArray(captainData.SkillID, "icon");
        // 设置技能图标
        for (int i = 0; i < ImageSkillIcons.Length; i++)
        {
            // Unlocked steps show in colour; the others get the ImageGray material. For example,
            // curSkill 2 leaves icons 0 and 1 in colour and greys icons 2 and 3.
            if (i + 1 <= curSkill)
            {
                ImageSkillIcons[i].spriteName = tempIcons[i];
                ImageSkillIcons[i].material = null;
            }
            else
            {
                ImageSkillIcons[i].spriteName = tempIcons[i];
                ImageSkillIcons[i].material = Util.LoadResource<Material>("Materials/ImageGray");
            }
        }
        //设置技能升级界面
        // 升级道具信息
        int costType = Singleton<TableDataManager>.GetInstance().captainSkills.GetInt(mCaptainData.SkillID, "upcostitemtype");
        // costNum[k] is the amount needed to go from step k+1 to step k+2. For example, curSkill 2
        // reads costNum[1].
        int[] costNum = Singleton<TableDataManager>.GetInstance().captainSkills.GetIntArray(mCaptainData.SkillID, "upcostitemamount");
        // Step 4 is treated as the last one; at that step the else branch locks the button and
        // fills the bar.
        if (mCaptainData.curSkill < 4)//升级条件是否满足
        {
            GLogger.Log(curSkill.ToString());
            if (Singleton<ItemManager>.GetInstance().GetSpecialItemNumber(costType) >= costNum[curSkill - 1])
            {
                ButtonUpLevel.GetComponent<UnityEngine.UI.Image>().material = null;
                UpLevelToggle = true;
            }
            else
            {
                ButtonUpLevel.GetComponent<UnityEngine.UI.Image>().material = Util.LoadResource<Material>("Materials/ImageGray");
                UpLevelToggle = false;
            }
            // 进度条
            UpLevelSlider.gameObject.SetActive(true);
            // Multiplying by 1.0f avoids integer division. Owning 3 of a required 5 gives 0.6,
            // where integer division would give 0.
            UpLevelSlider.value = Singleton<ItemManager>.GetInstance().GetSpecialItemNumber(costType) * 1.0f / costNum[curSkill - 1];

            TextNeedPerHave.text = string.Format("{0}/{1}", Singleton<ItemManager>.GetInstance().GetSpecialItemNumber(costType), costNum[curSkill - 1]);
            // Cached so that OnSkillStrongCallBack can reduce the local item count by exactly this
            // amount.
            tempCostItemId = costType;
            tempCostItemCount = costNum[curSkill - 1];
        }
        else
        {
            // At the last step the button is disabled and greyed, the bar is shown full and a
            // localized string replaces the count.
            UpLevelToggle = false;
            UpLevelSlider.value = 1;
            TextNeedPerHave.text = Lang.GetUIString(211202);
            ButtonUpLevel.GetComponent<UnityEngine.UI.Image>().material = Util.LoadResource<Material>("Materials/ImageGray");
        }
        // Reapplies the selected icon so its name, description and arrow reflect the refreshed
        // data.
        OnSkillIconSelect(mCacheIndex);

    }

    /// <summary>
    /// 点击技能Icon展示文字
    /// </summary>
    void OnSkillIconSelect(int index = 0)
    {
        // Names and descriptions are indexed by icon index, matching ImageSkillIcons.
        string[] tempDesArray = Singleton<TableDataManager>.GetInstance().captainSkills.GetStringArray(mCaptainData.SkillID, "remarks");
        string[] tempNameArray = Singleton<TableDataManager>.GetInstance().captainSkills.GetStringArray(mCaptainData.SkillID, "skillname");
        // 设置技能统帅描述
        TextSkillDes.text = tempDesArray[index];
        // 设置技能统帅名称
        TextSkillName.text = tempNameArray[index];
        // 箭头移动x位置
        float x, y;
        Vector3 pos = ImageArrow.transform.localPosition;
        y = pos.y;
        // Only x follows the icon's parent; y keeps the arrow's current height and z is set to 0.
        x = ImageSkillIcons[index].transform.parent.localPosition.x;
        ImageArrow.transform.localPosition = new Vector3(x, y, 0);
    }
}
