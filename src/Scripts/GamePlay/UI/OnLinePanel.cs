/*
 * A popup that shows the next online reward, either a currency or an item, with a countdown and a
 * claim button. Init fills the icon, count and tooltip from the timechest table and starts the
 * countdown. Update then refreshes it about once a second while mOnLineRun is set. A claim is sent
 * only after LastTime reaches zero. A successful response updates OnLineRewardManager, shows the
 * gained rewards, broadcasts REFRESH_ONLINE and closes the panel.
 */
using Common.Base;
using Common.Tools;
using System.Collections.Generic;
using NetProto;
using UnityEngine;
using UnityEngine.UI;

public class OnLinePanel:UIPanel
{

    public AtlasImage mFream;//头像框
    public AtlasImage mIcon;//图标
    public Text mResNum;//资源数量

    public GameObject mCloseBtn;

    public Image mGetImg;
    public Text mGetText;
    public Image mFontBg;

    private int ID = 0;

    /// <summary>
    /// Gates the per-second refresh in Update; RefreshOnLineTime sets it while time remains and
    /// clears it once the reward is ready.
    /// </summary>
    private bool mOnLineRun = false;
    private float mLastRefreshTime = 0.0f;

    private void OnEnable()
    {
        EventTriggerManager.SetClickHandler(mCloseBtn, OnCloseClick);
        EventTriggerManager.SetClickHandler(mFontBg.gameObject, null);
        // A click on the panel's own background closes it, the same as the close button.
        EventTriggerManager.SetClickHandler(this.gameObject, OnCloseClick);
    }

    private void OnDisable()
    {
        EventTriggerManager.SetClickHandler(mCloseBtn, null);
        EventTriggerManager.SetClickHandler(this.gameObject, null);
    }
    void Update()
    {
        // Throttled by unscaled real time, so the countdown text changes at most once per second.
        if (OnLineRewardManager.GetInstance().mRewardID > 0 && mOnLineRun && Time.realtimeSinceStartup - mLastRefreshTime >= 1.0f)
        {
            RefreshOnLineTime();
        }
    }

    void RefreshOnLineTime()
    {
        // The timestamp is taken first, so the next tick waits a full second whichever branch
        // runs.
        mLastRefreshTime = Time.realtimeSinceStartup;
        if (OnLineRewardManager.GetInstance().mRewardID > 0)
        {
            if (OnLineRewardManager.GetInstance().LastTime > 0)
            {
                mOnLineRun = true;
                mGetText.text = AttachmentRender.FormatTimeStr((int)OnLineRewardManager.GetInstance().LastTime);
            }
            else
            {
                // At zero the ticking stops, the claim text is shown, and the gray material is
                // removed so the button looks active.
                mOnLineRun = false;
                mGetText.text = Lang.GetUIString(19105);
                mGetImg.material = null;
            }
        }
        else
        {
            mOnLineRun = false;
            // With no current reward there is nothing to show, so the panel closes.
            ClosePanel();
        }
    }

    void OnCloseClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventdata)
    {
        ClosePanel();
    }

    public void OnGetClick()
    {
        // Clicks during the countdown are ignored; the server is asked only when the reward is
        // ready.
        if (OnLineRewardManager.GetInstance().LastTime > 0)
            return;
        SendGet();
    }

    public void Init(int id)
    {
        ID = id;
        TableInfo timeChest = TableDataManager.GetInstance().timechestTable;
        if (ID > 0)
        {
            // Uses the manager's reward id, not the id passed in, to decide whether the countdown
            // runs.
            RefreshOnLineTime();

            // Grayed while waiting, normal when claimable.
            if (OnLineRewardManager.GetInstance().LastTime > 0)
            {
                string strPath = "Materials/ImageGray";
                mGetImg.material = Util.LoadResource<Material>(strPath);
            }
            else
            {
                mGetImg.material = null;
            }

            int[] resourceid = TableDataManager.GetInstance().timechestTable.GetIntArray(ID, "resourceid");
            // A non-negative first resourceid marks a currency reward; otherwise the first itemsid
            // entry is used. Only the first entry of each array is displayed.
            if (resourceid[0] >= 0)
            {
                mFream.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum._CommonIcon);
                mFream.spriteName = "btn_hero02";
                mIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Currency);
                mIcon.spriteName = TableDataManager.GetInstance().resource.GetString(resourceid[0], "icon_bg");
                mResNum.text = TableDataManager.GetInstance().timechestTable.GetIntArray(ID, "resourcenum")[0].ToString();


                // The tooltip component is added only once and then reused when Init runs again.
                if (mFream.GetComponent<GeneralTipController>() == null)
                {
                    mFream.gameObject.AddComponent<GeneralTipController>();
                }
                if (mFream.GetComponent<GeneralTipController>() != null)
                {
                    string title = TableDataManager.GetInstance().resource.GetString(resourceid[0], "name");
                    string content = TableDataManager.GetInstance().resource.GetString(resourceid[0], "application");
                    mFream.GetComponent<GeneralTipController>().SetTips(content, title);
                }
            }
            else
            {
                int[] itemsid = TableDataManager.GetInstance().timechestTable.GetIntArray(ID, "itemsid");
                if (itemsid[0] > 0)
                {
                    int qua = TableDataManager.GetInstance().itemsTable.GetInt(itemsid[0], "quality");
                    mFream.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum._CommonIcon);
                    // The frame sprite depends on the item's quality value from itemsTable.
                    mFream.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)qua);
                    mIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
                    mIcon.spriteName = TableDataManager.GetInstance().itemsTable.GetString(itemsid[0], "icon");
                    mResNum.text = TableDataManager.GetInstance().timechestTable.GetIntArray(ID, "itemsnum")[0].ToString();


                    if (mFream.GetComponent<GeneralTipController>() == null)
                    {
                        mFream.gameObject.AddComponent<GeneralTipController>();
                    }
                    if (mFream.GetComponent<GeneralTipController>() != null)
                    {
                        string title = ItemManager.GetInstance().GetSpecialItem(itemsid[0]).name;
                        string content = ItemManager.GetInstance().GetSpecialItem(itemsid[0]).remarks;
                        mFream.GetComponent<GeneralTipController>().SetTips(content, title);
                    }
                }
            }
        }
        else
        {
            // An id of 0 or below means no reward, so the panel closes.
            ClosePanel();
        }
    }

    public void SendGet()
    {
        msg_c2g_olreward_reward post = new msg_c2g_olreward_reward();
        post.guid = PlayerManager.GetInstance().Guid;
        // Input stays locked until OnGetResponse runs. The handler is registered before sending so
        // the reply cannot arrive unhandled.
        LockCanvasManager.GetInstance().LockScreen();
        NetMsgQueue.AddHandler((int)NetProto.PROTOCODE.SPID_MSG_G2C_OLREWARD_REWARD, OnGetResponse);
        NetController.Send((int)NetProto.PROTOCODE.SPID_MSG_C2G_OLREWARD_REWARD, post);

    }
    void OnGetResponse(object sender, System.EventArgs pk)
    {
        // Unlocking and removing the handler happen for every result, so a later reply does not
        // reach this panel twice.
        LockCanvasManager.GetInstance().UnlockScreen();
        NetMsgQueue.RemoveHandler((int)PROTOCODE.SPID_MSG_G2C_OLREWARD_REWARD, OnGetResponse);

        msg_g2c_olreward_reward result = new msg_g2c_olreward_reward();

        result = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_olreward_reward>();


        // On any other result code nothing else changes and the panel stays open.
        if (result.result == (int)RESULTCODE.RC_SUCCEED)
        {
            // The clock is synced first so that SetRewardTime stamps the new reward with the
            // updated server time.
            ServerTimer.GetInstance().UpdateTime(result.server_timestampms);
            OnLineRewardManager.GetInstance().SetRewardTime(result.reward_id, result.reward_tm);
            PlayerManager.GetInstance().SetMoney(result.money,FirebaseAnalytics.Param.onLineReward);
            ItemManager.GetInstance().SetItemsFormServer(result.item);

            Queue<GetObj> queue = UIHellper.GetDataQueue(result.add_res, result.item);
            GeneralGetObjsCanvas.GetInstance().StartShow(queue);
            mOnLineRun = true;
            this.Init(result.reward_id);
            // Other listeners refresh their online-reward display before this panel closes.
            Messenger.Broadcast("REFRESH_ONLINE");
            ClosePanel();
        }
    }
}
