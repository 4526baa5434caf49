/*
 * Shows one owned commander as a list entry with icon, name, a level taken from heroID % 100, a
 * check mark when it is the chosen one, and a grey icon with a revive countdown when it is dead.
 * InitCommander must run before Update or any handler, since they all read mCommData. Clicks on a
 * living entry broadcast a choose request, and the owning panel answers with
 * SQUAD_CHOOSE_COMMANDER_SURE, which every entry hears to move the check mark. A successful revive
 * reply from the server marks the matching entry's data alive, spends the cost item and redraws
 * it.
 */
using System;
using Common.Base;
using Common.Tools;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SquadCommandItem : MonoBehaviour {
    public Image CommanderBGImg;
    public AtlasImage ComamderIconImg;
    public Text CommanderNameTxt;
    public Text TextComanderLevel;
    public Image DuiHaoImg;

    /// <summary>
    /// True while this entry shows the check mark; together with ifAlive it decides whether a click
    /// selects or is ignored.
    /// </summary>
    private bool isselected;

    //复活
    public GameObject ImageReliveBg;
    public Slider ReliveSlider;
    public Text TextRelivePmt;
    public Text TextReliveLeftTime;

    /// <summary>
    /// Set by InitCommander; the revive reply handler changes this object in place.
    /// </summary>
    private CommanderHeroData mCommData;

    /// <summary>
    /// Real time of the last countdown redraw in Update, so the slider and text refresh at most
    /// about once per second.
    /// </summary>
    private float timer = 0;

    void Start() {
        EventTriggerManager.SetClickHandler(gameObject, OnHeroSelectClick);
        // Every handler registered here is removed in OnDestroy with the same key, so the two
        // lists must change together.
        Messenger.AddListener<int>("SQUAD_CHOOSE_COMMANDER_SURE", OnSquadChooseCaptain);

        NetMsgQueue.AddHandler(20903, OnReliveCallBack);
        Messenger.AddListener<int>("CAPTAIN_RELIVE_COMPETE", OnCaptainReliveComplete);
    }

    void OnDestroy() {
        EventTriggerManager.SetClickHandler(gameObject, null);
        Messenger.RemoveListener<int>("SQUAD_CHOOSE_COMMANDER_SURE", OnSquadChooseCaptain);

        NetMsgQueue.RemoveHandler(20903, OnReliveCallBack);
        Messenger.RemoveListener<int>("CAPTAIN_RELIVE_COMPETE", OnCaptainReliveComplete);
    }

    /// <summary>
    /// 当有指挥官复活完毕时
    /// </summary>
    /// <param name="dataid"></param>
    private void OnCaptainReliveComplete(int dataid) {
        // Compares heroID / 100 on both sides, so ids that differ only in the last two digits
        // count as the same commander; e.g. 1203 and 1205 both give 12.
        if (mCommData.heroID / 100 == dataid / 100) {
            InitCommander(mCommData);
        }
    }

    private void OnSquadChooseCaptain(int obj) {
        // Every entry hears this broadcast, so the matching entry turns its mark on and all others
        // turn theirs off.
        isselected = mCommData.heroID / 100 == obj / 100;
        DuiHaoImg.gameObject.SetActive(isselected);
    }

    public void InitCommander(CommanderHeroData data) {
        mCommData = data;
        ComamderIconImg.spriteName = mCommData.chosecaptain;
        CommanderNameTxt.text = mCommData.name;
        // e.g. heroID 1203 shows "Lv.3".
        TextComanderLevel.text = string.Format("Lv.{0}", mCommData.heroID % 100);

        // Here the mark follows the current battle commander, compared by id rather than heroID;
        // with no battle commander nothing is marked.
        if (CommanderHeroManager.GetInstance().GetCurBattleCommander() == null) {
            isselected = false;
        } else {
            isselected = (CommanderHeroManager.GetInstance().GetCurBattleCommander().id == mCommData.id);
        }
        DuiHaoImg.gameObject.SetActive(isselected);
        //待复活
        if (mCommData.ifAlive) {
            ImageReliveBg.gameObject.SetActive(false);
            ComamderIconImg.material = null;
        } else {
            //如果已死亡，变灰
            ComamderIconImg.material = Util.LoadResource<Material>("Materials/ImageGray");

            float diedTimeSeconds = mCommData.diedTime;
            float timeDuration = mCommData.RecoverTime;
            float RecoverySeconds = diedTimeSeconds + timeDuration;
            // Seconds left = diedTime + RecoverTime - server time, clamped at 0; e.g. died at 1000
            // with 600 to recover, at server time 1300 that leaves 300 and the slider shows 1 -
            // 300/600 = 0.5.
            float surRecoverymaxSeconds = Mathf.Max(0f, RecoverySeconds - ServerTimer.GetInstance().GetServerTime());
            ReliveSlider.value = 1f - surRecoverymaxSeconds / timeDuration;
            TextReliveLeftTime.text = Util.GetNeedTimeStr((ulong)surRecoverymaxSeconds);
        }
    }

    ///计时器
    void Update() {
        // Runs only for an active dead entry and uses unscaled real time, so the countdown keeps
        // going when game time is paused; it repeats InitCommander's countdown arithmetic with
        // long values.
        if (this.gameObject.activeSelf && !mCommData.ifAlive && Time.realtimeSinceStartup > timer + 1f) {
            timer = Time.realtimeSinceStartup;
            long diedTimeSeconds = mCommData.diedTime;
            long timeDuration = mCommData.RecoverTime;
            long RecoverySeconds = diedTimeSeconds + timeDuration;
            long surRecoverymaxSeconds = Math.Max(0L, RecoverySeconds - (long)ServerTimer.GetInstance().GetServerTime());
            ReliveSlider.value = 1f - ((float)surRecoverymaxSeconds / (float)timeDuration);
            TextReliveLeftTime.text = Util.GetNeedTimeStr((ulong)surRecoverymaxSeconds);
        }
    }

    public void OnHeroSelectClick(GameObject go, PointerEventData eventData) {
        // A click that passes this check on a living entry means it is not selected, so the flag
        // broadcast below is true and the panel stores this heroID as its pending choice.
        if (isselected == true && mCommData.ifAlive == true) {
            return;
        } else {
            if (mCommData.ifAlive == true)
            {
                Messenger.Broadcast<int, bool>("SQUAD_CHOOSE_CAPTAIN", mCommData.heroID, !isselected);
            }
            else
            {
                //如果是死亡的
                Messenger.Broadcast<CommanderHeroData>("SQUAD_OPEN_RESURRECTION_COMMAND_PANL", mCommData);
            }
        }
    }

    //请求复活
    void OnIfUseReliveStone(bool ifuse) {
        // The message box closes whatever the answer; only a yes sends the speed-up request with
        // this entry's heroID.
        MessageBoxManager.GetInstance().CloseMessageBox();
        if (ifuse) {
            NetProto.msg_c2g_captain_recover_speed msg = new NetProto.msg_c2g_captain_recover_speed();
            msg.guid = PlayerManager.GetInstance().Guid;
            msg.dataid = (uint)mCommData.heroID;
            NetController.Send<NetProto.msg_c2g_captain_recover_speed>(10903, msg, true);
        }
    }

    void OnReliveCallBack(object sender, EventArgs pk) {
        // Every entry receives each reply; only the one whose heroID / 100 matches the returned
        // dataid updates, but each of them broadcasts the red-point refresh on success.
        var msgData = ((EventArgsNetPackage)pk).package.GetProtoData<NetProto.msg_g2c_captain_recover_speed>();
        if (msgData.result == NetProto.msg_g2c_captain_recover_speed.status.success) {
            if ((int)(msgData.dataid / 100) == mCommData.heroID / 100) {
                // Marks alive and clears diedTime locally and deducts the reborn cost from the
                // local item store, then redraws so the grey icon and countdown are replaced.
                mCommData.ifAlive = true;
                mCommData.diedTime = 0;
                var costItem = ItemManager.GetInstance().GetSpecialItem(mCommData.RebornCostItemID);
                costItem.ReduceItemCount(mCommData.RebornCostItemAmount);
                InitCommander(mCommData);
            }

            //红点
            Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
        }
    }
}
