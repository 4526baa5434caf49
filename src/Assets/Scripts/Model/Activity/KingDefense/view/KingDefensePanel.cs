/*
 * Runs the entry screen of the king defense activity. Opening the panel registers button and
 * network handlers and sends a load request. The load reply stores attempts and difficulty data in
 * MapDataManager. If no run is in progress it enables or greys the difficulty buttons; if a run is
 * in progress it restores that run and enters it at once. A difficulty click sends a start
 * request. A successful start reply fills MapDataManager, records the commander, closes the panel
 * and moves the camera before the battle scene loads. The add-times button prices one extra
 * attempt from shareconfig values and the number bought so far, and sends a buy request after a
 * diamond check.
 */
using Common.Base;
using Common.Tools;
using Common.Utils;
using DG.Tweening;
using LitJson;
using NetProto;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 活动 - 国王防卫
/// </summary>
public class KingDefensePanel : UIPanel
{
    public Text mDesText;
    public GameObject mCloseBtn;
    public GameObject mGrid;
    public Text mAttNum;
    public GameObject mAddNumBtn;

    /// <summary>
    /// Difficulty buttons; the button at index i starts difficulty i + 1.
    /// </summary>
    public GameObject[] mDefenseBtn;
    /// <summary>
    /// Attempts bought, as returned by the last successful buy reply. It stays 0 until then and
    /// drives the price of the next purchase.
    /// </summary>
    private int buynums;

    /// <summary>
    /// World point the camera moves to before the battle scene loads, captured when the panel
    /// opens.
    /// </summary>
    private Vector3 mAttackTargetPos;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnOpenKingDefensePanel()
    {
        OpenPanel(null);
    }

    protected override void OnOpenPanel()
    {
        base.OnOpenPanel();

        //难度选择btn监听
        for (int i = 0; i < mDefenseBtn.Length; ++i)
        {
            // All difficulty buttons share one handler, which finds the clicked button by
            // comparing it with the array.
            EventTriggerManager.SetClickHandler(mDefenseBtn[i], DefenseBtn);
        }
        EventTriggerManager.SetClickHandler(mCloseBtn, ClosePanel);
        EventTriggerManager.SetClickHandler(mAddNumBtn, BuyNumBtnClick);
        //加载活动数据
        NetMsgQueue.AddHandler((ushort)NetProto.MSG_G2C.MSG_G2C_KINGDEFENCE_LOAD, OnLoadKingDefenceResponse);
        //开始国王防卫
        NetMsgQueue.AddHandler((ushort)NetProto.MSG_G2C.MSG_G2C_KINGDEFENCE_START, OnLoadKingDefenceStartResponse);     

        // Converts the pointer position at the moment of opening into a world point at a depth of
        // the camera's y minus 200 units.
        mAttackTargetPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.transform.position.y - 200.0f));

        // The request is sent after the handlers above are registered, so its reply has a
        // receiver.
        SendKingDefenceLoad();
    }

    protected override void OnClosePanel()
    {
        base.OnClosePanel();
        // Only the close and add-times click handlers and the load and start message handlers are
        // detached here. OnOpenPanel registers them again on the next open.
        EventTriggerManager.SetClickHandler(mCloseBtn, null);
        EventTriggerManager.SetClickHandler(mAddNumBtn, null);
        NetMsgQueue.RemoveHandler((ushort)NetProto.MSG_G2C.MSG_G2C_KINGDEFENCE_LOAD, OnLoadKingDefenceResponse);
        NetMsgQueue.RemoveHandler((ushort)NetProto.MSG_G2C.MSG_G2C_KINGDEFENCE_START, OnLoadKingDefenceStartResponse);
    }

    /// <summary>
    /// 加载活动数据
    /// </summary>
    void SendKingDefenceLoad()
    {
        //发送加载活动数据请求
        msg_c2g_kingdefence_load message = new msg_c2g_kingdefence_load();
        message.charguid = Singleton<PlayerManager>.GetInstance().Guid;
        // The screen stays locked until OnLoadKingDefenceResponse unlocks it.
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
        NetController.Send((ushort)NetProto.MSG_C2G.MSG_C2G_KINGDEFENCE_LOAD, message, true);
    }

    void OnLoadKingDefenceResponse(object Sender, EventArgs Pack)
    {
        // The screen is unlocked before the result is checked, so a failed load also releases it.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        EventArgsNetPackage net = Pack as EventArgsNetPackage;
        msg_g2c_kingdefence_load message = net.package.GetProtoData<msg_g2c_kingdefence_load>();
        // On a failure result nothing else is changed.
        if (message.result == EC.SUCCESS)
        {        
            MonoSingleton<MapDataManager>.GetInstance().CurWaveCanSkip = message.can_skip;
            MonoSingleton<MapDataManager>.GetInstance().king_num = (int)message.remain_times;
            MonoSingleton<MapDataManager>.GetInstance().opendiff = (int)message.open_diff;

            mAttNum.text = String.Format(Lang.GetUIString(15254), message.remain_times);

            // With no run in progress, buttons up to open_diff are enabled while attempts remain;
            // otherwise all buttons are greyed.
            if (!message.is_started)
            {
                MonoSingleton<MapDataManager>.GetInstance().ishalfKingDef = false;
                if (MonoSingleton<MapDataManager>.GetInstance().king_num > 0)
                {
                    SetDefenseBtnType((int)MonoSingleton<MapDataManager>.GetInstance().opendiff);
                }
                else
                {
                    SetDefenseBtnType(0);
                }
            }
            else
            {
                // A run is already in progress, so every button is greyed. The saved level, skill
                // points, magic coins and magic data are restored, and the player is sent into the
                // run without choosing a difficulty.
                SetDefenseBtnType(0);
                MonoSingleton<MapDataManager>.GetInstance().ishalfKingDef = true;
                MonoSingleton<MapDataManager>.GetInstance().level_id = (int)message.level_id;
                MonoSingleton<MapDataManager>.GetInstance().skill_point = (int)message.skill_point;
                MonoSingleton<MapDataManager>.GetInstance().magic_coin = (int)message.magic_coin;
                MonoSingleton<MapDataManager>.GetInstance().magic_id = message.magic_id;
                MonoSingleton<MapDataManager>.GetInstance().magic_info = message.magic_info;

                MonoSingleton<MapDataManager>.GetInstance().ActivityViewType = ActivityCanvas.ActivityView.DEFENCE;
                // The entry info is set before DoMoveToTarget, whose callback reads the scene name
                // from MapDataManager.
                MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(-1, -1, EnterMapModle.ACTIVITY_KING_DEFENSE, (int)message.defenc_id, true);
                     
                SetCommanderInfo();
                OnClosePanel();
                DoMoveToTarget();
            }
        }
    }

    /// <summary>
    /// 开始国王防卫
    /// </summary>
    void SendKingDefenceStart(uint diff_lv)
    {
        // Difficulties above the unlocked level are ignored silently; for example, diff_lv 3 with
        // opendiff 2 sends nothing.
        if (diff_lv > MonoSingleton<MapDataManager>.GetInstance().opendiff)
        {
            return;
        }

        //发送开始国王防卫请求
        msg_c2g_kingdefence_start message = new msg_c2g_kingdefence_start();
        message.charguid = Singleton<PlayerManager>.GetInstance().Guid;
        message.diff_lv = diff_lv;
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
        NetController.Send((ushort)NetProto.MSG_C2G.MSG_C2G_KINGDEFENCE_START, message, true);
    }

    void OnLoadKingDefenceStartResponse(object Sender, EventArgs Pack)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        EventArgsNetPackage net = Pack as EventArgsNetPackage;
        msg_g2c_kingdefence_start message = net.package.GetProtoData<msg_g2c_kingdefence_start>();
        if (message.result == EC.SUCCESS)
        {
            MonoSingleton<MapDataManager>.GetInstance().CurWaveCanSkip = message.can_skip;
            // A fresh start flags the first wave and takes the magic ids from the reply. The
            // resumed path in the load reply restores saved magic data instead.
            MonoSingleton<MapDataManager>.GetInstance().isfristwava = true;
            MonoSingleton<MapDataManager>.GetInstance().magic_uint_info = message.magic_ids;

            MonoSingleton<MapDataManager>.GetInstance().ActivityViewType = ActivityCanvas.ActivityView.DEFENCE;
            MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(-1, -1, EnterMapModle.ACTIVITY_KING_DEFENSE, (int)message.defenc_id, true);
            
            SetCommanderInfo();
            OnClosePanel();
            DoMoveToTarget();
        }
    }


    /// <summary>
    /// 发送购买国王防卫次数
    /// </summary>
    public void SendBuyNum()
    {
        msg_c2g_kingdefence_buy_times message = new msg_c2g_kingdefence_buy_times();
        message.charguid = Singleton<PlayerManager>.GetInstance().Guid;
        // The buy reply handler is registered for each request and removes itself when the reply
        // arrives.
        NetMsgQueue.AddHandler((ushort)NetProto.MSG_G2C.MSG_G2C_KINGDEFENCE_BUY_TIMES, OnBuyNumResponse);
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
        NetController.Send((ushort)NetProto.MSG_C2G.MSG_C2G_KINGDEFENCE_BUY_TIMES, message, true);
    }

    /// <summary>
    /// 购买国王防卫回调
    /// </summary>
    void OnBuyNumResponse(object Sender, EventArgs Pack)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        EventArgsNetPackage net = Pack as EventArgsNetPackage;
        msg_g2c_kingdefence_buy_times message = net.package.GetProtoData<msg_g2c_kingdefence_buy_times>();
        NetMsgQueue.RemoveHandler((ushort)NetProto.MSG_G2C.MSG_G2C_KINGDEFENCE_BUY_TIMES, OnBuyNumResponse);

        if (message.result == EC.SUCCESS)
        {
            MonoSingleton<MapDataManager>.GetInstance().king_num = (int)message.remain_times;
            // buynums feeds the price computed on the next add-times click.
            buynums = (int)message.buy_times;

            Singleton<PlayerManager>.GetInstance().SetMoney(message.money, FirebaseAnalytics.Param.buyDefenceTimes, 0);

            mAttNum.text = String.Format(Lang.GetUIString(15254), message.remain_times);

            // The buttons are refreshed because a purchase can take the attempt count from zero to
            // positive.
            if (MonoSingleton<MapDataManager>.GetInstance().king_num > 0)
            {
                SetDefenseBtnType((int)MonoSingleton<MapDataManager>.GetInstance().opendiff);
            }
            else
            {
                SetDefenseBtnType(0);
            }
            Messenger.Broadcast("KING_NUM_CHANGE");
        }
    }

    /// <summary>
    /// ui移动到指定位置
    /// </summary>
    void DoMoveToTarget()
    {
        // The camera glides for 0.5 seconds. Only after it arrives is the scene name read and the
        // scene loaded.
        Camera.main.transform.DOMove(mAttackTargetPos, 0.5f).OnComplete(() =>
        {
            Singleton<GSceneManager>.GetInstance().LoadScene(
                MonoSingleton<MapDataManager>.GetInstance().GetEnterSceneName()
                );
        });
    }

    /// <summary>
    /// 设置指挥官
    /// </summary>
    public void SetCommanderInfo()
    {
        msg_Captain mycaptain = new msg_Captain();
        CommanderHeroData CommanderItem = Singleton<CommanderHeroManager>.GetInstance().GetIsBattleCommander();
        // With no commander in battle, null is stored, so no commander info is carried into the
        // run.
        if (CommanderItem != null)
        {
            mycaptain.dataid = (uint)CommanderItem.heroID;
            mycaptain.skill_step = (uint)CommanderItem.curSkill;
            MonoSingleton<MapDataManager>.GetInstance().SetAttendCommanderInfo(mycaptain);
        }
        else
        {
            MonoSingleton<MapDataManager>.GetInstance().SetAttendCommanderInfo(null);
        }
    }

    public void RefrshData()
    {

    }

    /// <summary>
    ///  保卫btn
    /// </summary>
    /// <param name="go"></param>
    /// <param name="eventData"></param>
    void DefenseBtn(GameObject go, PointerEventData eventData)
    {
        // 次数不够不让点击进入
        if (MonoSingleton<MapDataManager>.GetInstance().king_num <= 0)
        {
            return;
        }

        for (uint i = 0; i < mDefenseBtn.Length; ++i )
        {
            if (go == mDefenseBtn[i])
            {
                // Button index i maps to difficulty i + 1, so the first button asks for difficulty
                // 1.
                SendKingDefenceStart(i + 1);
            }
        }
    }

    /// <summary>
    /// 立即购买
    /// </summary>
    void OnIfImmediateCheck(bool Tempb)
    {
        // Only a confirmed dialog continues.
        if (!Tempb)
            return;

        // The price is recomputed with the same formula as in BuyNumBtnClick, which built the
        // amount shown in the dialog.
        int addoneprice = int.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100061, "value"));
        int addonepricecode = int.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100062, "value"));

        int num = 0;
        if (buynums > 0)
        {
            // Integer arithmetic truncates addonepricecode / 100 before multiplying. For example,
            // price 20, code 250 and buynums 3 give 20 * (2 * 3) = 120. With buynums 0 the base
            // price of 20 is used.
            num = addoneprice * ((addonepricecode / 100) * Math.Max(buynums, 0));
        }
        else
        {
            num = addoneprice;
        };
                
        // With too few diamonds, the go-to-buy dialog opens instead of the request being sent.
        if (Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond) < num)
        {
            UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), Lang.GetUIString(14103));
            return;
        }
        else
        {
            SendBuyNum();
            return;
        }
    }

    /// <summary>
    /// 添加次数点击
    /// </summary>
    /// <param name="go"></param>
    /// <param name="eventData"></param>
    void BuyNumBtnClick(GameObject go, PointerEventData eventData)
    {
        int addoneprice = int.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100061, "value"));
        int addonepricecode = int.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100062, "value"));

        int num = 0;
        if (buynums > 0)
        {
            num = addoneprice * ((addonepricecode / 100) * Math.Max(buynums, 0));
        }
        else
        {
            num = addoneprice;
        };
        string str = string.Format(Lang.GetUIString(215216), num);
        // The dialog calls OnIfImmediateCheck with the player's choice.
        Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(str, OnIfImmediateCheck, SourceType.Diamond,num);
    }

    /// <summary>
    /// Enables the first num buttons and greys the rest with the ImageGray material. For example,
    /// num 2 with four buttons leaves buttons 0 and 1 normal and buttons 2 and 3 grey; num 0 greys
    /// them all.
    /// </summary>
    void SetDefenseBtnType(int num)
    {
        for (uint i = 0; i < mDefenseBtn.Length;++i)
        {
            if (i < num)
            {
                mDefenseBtn[i].GetComponent<Image>().material = null;
            }
            else
            {
                mDefenseBtn[i].GetComponent<Image>().material = Util.LoadResource<Material>("Materials/ImageGray");
            }
        }
    }
}
