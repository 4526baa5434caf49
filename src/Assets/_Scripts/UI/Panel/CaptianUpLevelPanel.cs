/*
 * Lets the player choose how many of one experience item, CAPTIAN_UP_LEVEL_ITEMID, to spend on a
 * captain and previews the result. heroID holds the level in its last two digits, and the
 * captainTable row at heroID + n gives the stats n levels higher. The add and reduce buttons
 * change AddNum, recompute mAddExp and call InitData again. InitData predicts the levels gained,
 * caps them at the base building level and sets mIsOverflow. OK sends the request, after a
 * confirmation box when overflowing. A one-shot response handler removes the spent items,
 * refreshes the captain, shows the success panel and hides this one.
 */
using UnityEngine;
using Common.Tools;
using UnityEngine.UI;
using Common.Base;
using NetProto;

public class CaptianUpLevelPanel : MonoBehaviour
{
    /// <summary>
    /// The only item this panel counts and spends. Its itemsTable row also supplies the experience
    /// per item and the tip text.
    /// </summary>
    private const int CAPTIAN_UP_LEVEL_ITEMID = 100201;

    public GameObject mFrontBg;
    public GameObject mCloseBtn;
    public GameObject mCancelBtn;
    public GameObject mOkBtn;

    public AtlasImage mCaptianIcon;
    public Text mCaptianName;

    public Text mBeforLevel;
    public Text mAfterLevel;

    public Text mExpNum;
    /// <summary>
    /// mSliderVoid shows the progress including the chosen items; mSliderReal shows only the
    /// current progress.
    /// </summary>
    public Slider mSliderVoid;
    public Slider mSliderReal;

    public Text mHpBefor;
    public Text mHpAfter;

    public Text mAtkBefor;
    public Text mAtkAfter;

    public Text mDefBefor;
    public Text mDefAfter;

    public Text mMrBefor;
    public Text mMrAfter;

    public AtlasImage mExpImg;

    public Text mExpItemHaveNum;
    public Text mExpItemUsedNum;

    public Image mReduceBtn;
    public Image mAddBtn;

    public GameObject MethodBg;
    public Text mItemName;
    public Text MethodText;

    public CaptianUpLevelSuccess mCaptianUpLevelSuccess;

    private CaptainInformationPanelLive mCaptainInformationPanelLive;
    private CommanderHeroData mData;

    /// <summary>
    /// mAddExp is always AddNum times the item's captainexp value. Both are reset to 0 in OnEnable.
    /// </summary>
    private int mAddExp = 0;
    private int AddNum = 0;

    /// <summary>
    /// Set by InitData when the predicted level would reach the base building level. While set,
    /// adding is blocked and OK asks for confirmation.
    /// </summary>
    private bool mIsOverflow = false;
    /// <summary>
    /// heroID captured when the request is sent. It is later passed to the success panel as the
    /// "before" row.
    /// </summary>
    private int beforheroid;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        // Counts reset on every enable. The texts only reflect this after the next InitData call.
        mAddExp = 0;
        AddNum = 0;
        EventTriggerManager.SetClickHandler(mCloseBtn, OnCloseClickHandler);
        EventTriggerManager.SetClickHandler(mCancelBtn, OnCloseClickHandler);
        EventTriggerManager.SetClickHandler(mAddBtn.gameObject, AddBtnClick);
        EventTriggerManager.SetClickHandler(mReduceBtn.gameObject, RedeceBtnClick);
        EventTriggerManager.SetClickHandler(mOkBtn.gameObject, OkBtnClick);
        EventTriggerManager.SetClickHandler(mExpItemHaveNum.gameObject, OnIconClick);
        // A click on the panel's root closes it, as the close and cancel buttons do.
        EventTriggerManager.SetClickHandler(gameObject, OnCloseClickHandler);
        EventTriggerManager.SetClickHandler(mFrontBg.gameObject, null);
    }

    void OnDisable()
    {
        EventTriggerManager.SetClickHandler(mCloseBtn, null);
        EventTriggerManager.SetClickHandler(mCancelBtn, null);
        EventTriggerManager.SetClickHandler(mAddBtn.gameObject, null);
        EventTriggerManager.SetClickHandler(mReduceBtn.gameObject, null);
        EventTriggerManager.SetClickHandler(mOkBtn.gameObject, null);
        EventTriggerManager.SetClickHandler(mExpItemHaveNum.gameObject, null);
        EventTriggerManager.SetClickHandler(gameObject, null);
        EventTriggerManager.SetClickHandler(mFrontBg.gameObject, null);
        // The item tip is hidden on disable so that it never reappears already open.
        MethodBg.SetActive(false);
    }

    public void SendCaptianUpLevel(bool b)
    {
        // b decides whether to send; false returns without sending anything.
        if (!b)
        {
            return;
        }
        msg_c2g_captain_user_exp_item msg = new msg_c2g_captain_user_exp_item();
        msg.guid = Singleton<PlayerManager>.GetInstance().Guid;
        msg.dataid = (uint)mData.heroID;
        beforheroid = mData.heroID;
        msg.itemid = (uint)CAPTIAN_UP_LEVEL_ITEMID;
        msg.count = AddNum;
        // The handler is added right before sending and removes itself when it runs, so it lives
        // for one reply.
        NetMsgQueue.AddHandler(20906, OnUserExpResponse);
        NetController.Send(10906, msg, true);
    }

    public void OnUserExpResponse(object sender, System.EventArgs Pack)
    {
        // Removed first, so the handler is detached whatever the result is.
        NetMsgQueue.RemoveHandler(20906, OnUserExpResponse);
        var packge = ((EventArgsNetPackage)Pack).package;
        msg_g2c_captain_user_exp_item msg = packge.GetProtoData<msg_g2c_captain_user_exp_item>();
        // A non-zero result changes nothing else; the panel stays open with the current selection.
        if (msg.result == 0)
        {
            // Removes the item list reported by the server in del_item, not AddNum as counted
            // locally.
            Singleton<ItemManager>.GetInstance().RomoveItems(msg.del_item, "魔龙升级消耗道具");
            Singleton<CommanderHeroManager>.GetInstance().RefreshBattleCommanderInfo(msg.new_captain);
            mCaptianUpLevelSuccess.gameObject.SetActive(true);
            // The success panel reads both ids as captainTable rows: the heroID from before the
            // send and the new captain's dataid.
            mCaptianUpLevelSuccess.InitData(beforheroid, (int)msg.new_captain.dataid);
            mCaptainInformationPanelLive.InitCaptainData(mData);
            // Hiding the panel triggers OnDisable, which detaches the click handlers.
            gameObject.SetActive(false);
        }

    }

    public void InitData(CommanderHeroData data, CaptainInformationPanelLive CaptainInformationPanelLive)
    {
        // Rebuilds the whole preview from mData and the current mAddExp and AddNum. Every add or
        // reduce click calls it again.
        mCaptainInformationPanelLive = CaptainInformationPanelLive;
        mData = data;

        mIsOverflow = false;//先设置为没超出
        mCaptianName.text = mData.name;
        mCaptianIcon.spriteName = mData.fightIcon;
        // The level is the last two digits of heroID; for example, 1207 shows "Lv.7".
        mBeforLevel.text = string.Format("Lv.{0}", mData.heroID % 100);

        // Progress inside the current level is (curExp - accumulateexp) / requiredexp. For
        // example, curExp 1500, accumulateexp 1200 and requiredexp 600 give 0.5.
        mSliderReal.value = (mData.curExp - mData.accumulateexp) * 1.0f / mData.requiredexp;

        // Number of levels gained; the -1 result from _GetLevelByExp is treated as 0.
        int level = _GetLevelByExp(mAddExp);
        if (level == -1)
        {
            level = 0;
          
        }

        // When no level is gained, the target label and stat deltas still use row heroID + 1. The
        // void slider shows fractional progress that includes the added experience.
        if (level == 0)
        {
            mAfterLevel.text = string.Format("Lv.{0}", (mData.heroID + 1) % 100);
            mExpNum.text = string.Format("{0}/{1}", mAddExp + mData.curExp - mData.accumulateexp, mData.requiredexp);
            mSliderVoid.value = (mAddExp + mData.curExp - mData.accumulateexp) * 1.0f / mData.requiredexp;

            mHpBefor.text = mData.attackable.hp.ToString();
            // Each delta is the target row's table value minus the captain's current stat.
            mHpAfter.text = string.Format("+ {0}", Singleton<TableDataManager>.GetInstance().captainTable.GetInt(mData.heroID + 1, "life") - mData.attackable.hp);

            mAtkBefor.text = mData.damage.baseDamage.ToString();
            mAtkAfter.text = string.Format("+ {0}", Singleton<TableDataManager>.GetInstance().captainTable.GetInt(mData.heroID + 1, "attack") - mData.damage.baseDamage);

            mDefBefor.text = mData.damage.guard.ToString();
            mDefAfter.text = string.Format("+ {0}", Singleton<TableDataManager>.GetInstance().captainTable.GetInt(mData.heroID + 1, "defense") - mData.damage.guard);

            mMrBefor.text = mData.damage.magicalDamageDec.ToString();
            mMrAfter.text = string.Format("+ {0}", Singleton<TableDataManager>.GetInstance().captainTable.GetFloat(mData.heroID + 1, "magicresistance") - mData.damage.magicalDamageDec);
            mAddBtn.material = null;
        }
        else
        {
            // At least one level is gained, so the void bar is shown full.
            mSliderVoid.value = 1;
            // Checks the predicted level against the base building level. For example, level 7
            // plus 2 levels against a base of 10 gives 9 < 10, so no overflow; against a base of 9
            // it overflows.
            if (mData.heroID % 100 + level < Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel())
            {
                mHpBefor.text = mData.attackable.hp.ToString();
                mHpAfter.text = string.Format("+ {0}", Singleton<TableDataManager>.GetInstance().captainTable.GetInt(mData.heroID + level, "life") - mData.attackable.hp);

                mAtkBefor.text = mData.damage.baseDamage.ToString();
                mAtkAfter.text = string.Format("+ {0}", Singleton<TableDataManager>.GetInstance().captainTable.GetInt(mData.heroID + level, "attack") - mData.damage.baseDamage);

                mDefBefor.text = mData.damage.guard.ToString();
                mDefAfter.text = string.Format("+ {0}", Singleton<TableDataManager>.GetInstance().captainTable.GetInt(mData.heroID + level, "defense") - mData.damage.guard);

                mMrBefor.text = mData.damage.magicalDamageDec.ToString();
                mMrAfter.text = string.Format("+ {0}", Singleton<TableDataManager>.GetInstance().captainTable.GetFloat(mData.heroID + level, "magicresistance") - mData.damage.magicalDamageDec);
                mExpNum.text = string.Format("{0}/{1}", mAddExp + mData.curExp - mData.accumulateexp, mData.requiredexp);
                mAddBtn.material = null;
            }
            else
            {
                mIsOverflow = true;
                // Clamps the preview to the base building level. Level 7 with a base of 9 gives
                // level = 2, so stats are read from row heroID + 2.
                level = Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() - mData.heroID % 100;
                mExpNum.text = string.Format("<color=#ff0000>{0}</color>/{1}", mAddExp + mData.curExp - mData.accumulateexp, mData.requiredexp);

                mHpBefor.text = mData.attackable.hp.ToString();
                mHpAfter.text = string.Format("+ {0}", Singleton<TableDataManager>.GetInstance().captainTable.GetInt(mData.heroID + level, "life") - mData.attackable.hp);

                mAtkBefor.text = mData.damage.baseDamage.ToString();
                mAtkAfter.text = string.Format("+ {0}", Singleton<TableDataManager>.GetInstance().captainTable.GetInt(mData.heroID + level, "attack") - mData.damage.baseDamage);

                mDefBefor.text = mData.damage.guard.ToString();
                mDefAfter.text = string.Format("+ {0}", Singleton<TableDataManager>.GetInstance().captainTable.GetInt(mData.heroID + level, "defense") - mData.damage.guard);

                mMrBefor.text = mData.damage.magicalDamageDec.ToString();
                mMrAfter.text = string.Format("+ {0}", Singleton<TableDataManager>.GetInstance().captainTable.GetFloat(mData.heroID + level, "magicresistance") - mData.damage.magicalDamageDec);

                // Greys the add button; AddBtnClick also returns early while mIsOverflow is set.
                mAddBtn.material = Util.LoadResource<Material>("Materials/ImageGray");

            }

            mAfterLevel.text = string.Format("Lv.{0}", (mData.heroID + level) % 100);
        }

        // Shows the owned count and the "chosen/owned" text.
        int num = Singleton<ItemManager>.GetInstance().GetSpecialItemNumber(CAPTIAN_UP_LEVEL_ITEMID);
        mExpItemHaveNum.text = num.ToString();
        mExpItemUsedNum.text = string.Format("{0}/{1}", AddNum, num);

        // OK is greyed when nothing is chosen or nothing is owned. OkBtnClick itself only checks
        // AddNum.
        if (AddNum <= 0 || num <= 0)
        {
            mOkBtn.GetComponent<UnityEngine.UI.Image>().material = Util.LoadResource<Material>("Materials/ImageGray");
        }
        else
        {
            mOkBtn.GetComponent<UnityEngine.UI.Image>().material = null;
        }
    }

    private void OnCloseClickHandler(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        gameObject.SetActive(false);
    }

    public void AddBtnClick(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (mIsOverflow)
        {
            return;
        }

        // AddNum is clamped to the owned count. For example, with 3 owned, a click at AddNum 3
        // goes to 4 and back to 3; with captainexp 100 that gives mAddExp 300.
        AddNum++;
        int num = Singleton<ItemManager>.GetInstance().GetSpecialItemNumber(CAPTIAN_UP_LEVEL_ITEMID);
        if (AddNum > num)
        {
            AddNum = num;
        }
        mAddExp = AddNum * Singleton<TableDataManager>.GetInstance().itemsTable.GetInt(CAPTIAN_UP_LEVEL_ITEMID, "captainexp");
        InitData(mData, mCaptainInformationPanelLive);
    }


    public void RedeceBtnClick(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Floors at 0 and is not blocked by mIsOverflow. Reducing can therefore drop the preview
        // below the cap and clear the flag on the next InitData.
        AddNum--;
        if (AddNum < 0)
        {
            AddNum = 0;
        }
        mAddExp = AddNum * Singleton<TableDataManager>.GetInstance().itemsTable.GetInt(CAPTIAN_UP_LEVEL_ITEMID, "captainexp");

        InitData(mData, mCaptainInformationPanelLive);
    }

    public void OkBtnClick(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (AddNum <= 0)
        {
            return;
        }
        if (mIsOverflow)
        {
            // SendCaptianUpLevel is passed as the message box callback and sends only when it
            // receives true.
            Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(211214), SendCaptianUpLevel, string.Empty, string.Empty);
        }
        else
        {
            SendCaptianUpLevel(true);
        }
    }

    public void OnIconClick(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // A second click closes the tip.
        if (MethodBg.activeSelf)
        {
            MethodBg.SetActive(false);
            return;
        }
        MethodBg.SetActive(true);
        mItemName.text = Singleton<TableDataManager>.GetInstance().itemsTable.GetString(CAPTIAN_UP_LEVEL_ITEMID, "name");
        MethodText.text = Singleton<TableDataManager>.GetInstance().itemsTable.GetString(CAPTIAN_UP_LEVEL_ITEMID, "remarks");
    }


    public void OnIconDown(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Always shows the tip rather than toggling it; OnIconUp hides it again.
        MethodBg.SetActive(true);
        mItemName.text = Singleton<TableDataManager>.GetInstance().itemsTable.GetString(CAPTIAN_UP_LEVEL_ITEMID, "name");
        MethodText.text = Singleton<TableDataManager>.GetInstance().itemsTable.GetString(CAPTIAN_UP_LEVEL_ITEMID, "remarks");
    }

    public void OnIconUp(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        MethodBg.SetActive(false);
    }

    private int _GetLevelByExp(int exp)
    {
        // Starts at -1. Each pass compares curExp + exp with the accumulateexp of row heroID +
        // level + 1 and counts a level while the total is strictly greater. A result of -1 means
        // the total does not pass the current row's value, 0 means no level is gained, and n means
        // n levels. The loop stops once num + level reaches 20. For example, thresholds of 1200,
        // 1800 and 2500 with a total of 1900 return 1.
        int num = mData.heroID % 100;
        int level = -1;
        int curexp = mData.curExp;
        int AddExp = mData.curExp + exp;

        for (int i = 0; i < 21; i++)
        {
            //达到了最高等级就不加了
            if (num + level == 20)
            {
                return level;
            }
            int levelup = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(mData.heroID + level + 1, "accumulateexp");
            if (AddExp > levelup)
            {
                level++;
            }
            else
            {
                return level;
            }
        }

        return level;
    }
}
