/*
 * Shows an online-time reward box with its countdown, along with the promotion's remaining time, a
 * featured hero portrait and a reward multiplier. Show runs on the LOAD_PROMOINTION_BASE1
 * broadcast while the view is enabled. Update repolls the countdown once a second while mOnLineRun
 * is set and a reward id exists. Once the countdown is over, clicking the box requests the reward.
 * A successful reply updates the shared reward timer and the player's holdings, then reruns Show.
 */
using Common.Tools;
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class PromotionView_9 : PromotionViewBse
{
    public Text mBoxTime;
    public Text mLastTime;
    public AtlasImage mBoxImg;
    public AtlasImage mHeroImg;
    public Text mBeishuNum;

    /// <summary>
    /// True while a countdown is ticking; Update polls RefreshOnLineTime only while it is set.
    /// </summary>
    bool mOnLineRun = false;
    /// <summary>
    /// Time.time of the last refresh, used to limit polling to once per second.
    /// </summary>
    float mLastRefreshTime = 0;

    protected override void AddEvent()
    {

    }
    protected override void OnDispose()
    {

    }
    protected override void RemoveEvent()
    {

    }

    protected override void Show(PromontionTabTogVo data)
    {
        // Clears any gray material first, so a box grayed earlier is restored when a reward is
        // available again.
        mBoxImg.material = null;
        RefreshOnLineTime();

        UpDataLastTime();

        // The hero id comes from a shared-config value; int.Parse throws if that value is not an
        // integer.
        int heroid = int.Parse(Common.Base.Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100192, "value"));
        string picId = Common.Base.Singleton<TableDataManager>.GetInstance().heroesTable.GetString(heroid, "bigphoto");
        mHeroImg.SpriteBlendName = "UIHeroBig/" + picId;
        mHeroImg.gameObject.SetActive(true);
        // The multiplier is shown as a factor: an addcoef of 50 gives (50 + 100) / 100 = 1.5.
        mBeishuNum.text = (((float)data.addcoef + 100) / 100).ToString();
    }


    void Start()
    {
        // Bound once in Start, so repeated Show calls do not rebind the box click.
        EventTriggerManager.SetClickHandler(mBoxImg.gameObject, OnGetClick);
    }

    void OnEnable()
    {
        Messenger.AddListener<PromontionTabTogVo>("LOAD_PROMOINTION_BASE1", Show);
    }

    void OnDisable()
    {
        Messenger.RemoveListener<PromontionTabTogVo>("LOAD_PROMOINTION_BASE1", Show);
    }

    void Update()
    {
        if (OnLineRewardManager.GetInstance().mRewardID > 0 && mOnLineRun)
        {
            if (Time.time - mLastRefreshTime >= 1)
            {
                RefreshOnLineTime();
            }
        }
    }

    private void RefreshOnLineTime()
    {
        mLastRefreshTime = Time.time;

        // Three states: a reward with time left ticks down; a reward whose time is up shows 0 and
        // stops polling; no reward id grays the box.
        if (OnLineRewardManager.GetInstance().mRewardID > 0)
        {
            if (OnLineRewardManager.GetInstance().LastTime > 0)
            {
                mOnLineRun = true;
                mBoxTime.text = AttachmentRender.FormatTimeStr((int)OnLineRewardManager.GetInstance().LastTime);
            }
            else
            {
                mOnLineRun = false;
                mBoxTime.text = AttachmentRender.FormatTimeStr(0);
            }
        }
        else
        {
            mOnLineRun = false;
            mBoxImg.material = Util.LoadResource<Material>(string.Format("Materials/ImageGray"));
        }
    }

    public void UpDataLastTime()
    {
        int endtime = (int)mData.CloseTime[0];
        ulong nowtime = Common.Base.Singleton<ServerTimer>.GetInstance().GetServerTime();
        ulong offtime = (ulong)endtime * 1000 > nowtime ? (ulong)endtime * 1000 - nowtime : 0;
        mLastTime.text = Util.GetNeedTimeStr(offtime);
    }

    void OnGetClick(GameObject go, PointerEventData eventdata)
    {
        // Clicks are ignored while the countdown is still running.
        if (OnLineRewardManager.GetInstance().LastTime > 0)
        {
            return;
        }
        SendGet();
    }

    public void SendGet()
    {
        NetProto.msg_c2g_olreward_reward req = new NetProto.msg_c2g_olreward_reward();
        req.guid = Common.Base.Singleton<PlayerManager>.GetInstance().Guid;
        LockCanvasManager.GetInstance().LockScreen();
        NetMsgQueue.AddHandler(NetProto.SERVER_MSG_CODE.GC_OLREWARD_REWARD, OnGetResponse);
        NetController.Send<NetProto.msg_c2g_olreward_reward>(NetProto.CLIENT_MSG_CODE.CG_OLREWARD_REWARD, req, true);
    }

    void OnGetResponse(object sender, System.EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        NetMsgQueue.RemoveHandler(NetProto.SERVER_MSG_CODE.GC_OLREWARD_REWARD, OnGetResponse);
        NetProto.msg_g2c_olreward_reward rsp = new NetProto.msg_g2c_olreward_reward();
        rsp = ((EventArgsNetPackage)pk).package.GetProtoData<NetProto.msg_g2c_olreward_reward>();
        if (rsp.result == 0)
        {
            Common.Base.Singleton<ServerTimer>.GetInstance().UpdateTime(rsp.server_timestampms);
            // The reply carries the next reward id and time, which replace the manager's state
            // before Show redraws the box.
            OnLineRewardManager.GetInstance().SetRewardTime(rsp.reward_id, rsp.reward_tm);

            PlayerManager.GetInstance().SetMoney(rsp.money, FirebaseAnalytics.Param.onLineReward);
            ItemManager.GetInstance().SetItemsFormServer(rsp.item, true, null);

            Queue<GetObj> mGetObjsQueue = UIHellper.GetDataQueue(new object[] { rsp.add_res, rsp.item });
            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(mGetObjsQueue, null);

            // Set before Show so that polling resumes; RefreshOnLineTime inside Show clears it
            // again if no countdown applies.
            mOnLineRun = true;

            Show(mData);

            Messenger.Broadcast("REFRESH_ONLINE");
        }
    }
}
