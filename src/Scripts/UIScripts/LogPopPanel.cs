/*
 * Shows a pop-up for a main-base defence log. Init stores the record and fills the title, enemy
 * name, level and cup count, and the loss list. Filling the pop-up also asks the server for the
 * fight video. The shared hero and diamond block is passed on to LogTipCommonInfo when one is
 * attached.
 */
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.UI;
using Common.Utils;

/// <summary>
/// 战斗日志弹出弹出
/// </summary>
public class LogPopPanel : MonoBehaviour
{
    public Text Title;
    public Text PlayerName;
    public Text PlayerLevel;
    public Text PlayerCupCount;

    public LogTipCommonInfo LogTipCommonInfo;

    public GameObject LoseResourceContainer;
	
    private msg_LogInfos mLogInfo;
	
    /// <summary>
    /// 初始化界面信息
    /// </summary>
    /// <param name="logInfo">日志信息</param>
    public void Init(msg_LogInfos logInfo)
    {
        mLogInfo = logInfo;
        InitUIInfo();
    }


    /// <summary>
    /// A null record leaves the pop-up untouched. Otherwise the video request is sent each time the
    /// pop-up is filled.
    /// </summary>
    private void InitUIInfo()
    {
        if (mLogInfo == null)
        {
            return;
        }
        SendFight_video(mLogInfo.video_id);

        // Only the two main-base results get a title; any other result clears it. Lost resources
        // are listed only for main_raided.
        switch (mLogInfo.result)
        {
            case msg_LogInfos.status.main_defended:
                Title.text = "主基地防守成功";
                break;
            case msg_LogInfos.status.main_raided:
                Title.text = "主基地防守失败";
                InitLoseResourceUI();
                break;
            default:
                Title.text = string.Empty;
                break;
        }
        PlayerName.text = mLogInfo.enemy_name;
        PlayerLevel.text = mLogInfo.enemy_lev.ToString();
        PlayerCupCount.text = mLogInfo.enemy_cups.ToString();
        if (LogTipCommonInfo != null)
        {
            LogTipCommonInfo.Init(mLogInfo);
        }
    }

    /// <summary>
    /// The position in lost_money is passed to each item as its resource index. Amounts of zero or
    /// less are skipped, so only resources actually lost appear.
    /// </summary>
    private void InitLoseResourceUI()
    {
        for (int i = 0; i < mLogInfo.lost_money.Count; i++)
        {
            if (mLogInfo.lost_money[i] <= 0)
            {
                continue;
            }
            GameObject lossResourceItme = Instantiate(Util.LoadResource<GameObject>("Prefab/Control/LossResourceItem"));
            lossResourceItme.GetComponent<lossResourceItem>().Init((int)i, (int)mLogInfo.lost_money[i]);
            lossResourceItme.transform.SetParent(LoseResourceContainer.transform);
            lossResourceItme.transform.localPosition = Vector3.zero;
            lossResourceItme.transform.localScale = Vector3.one;
            lossResourceItme.transform.localRotation = Quaternion.identity;
        }
    }

    void Awake()
    {
    }

    void Update()
    {
    }

    private void SendFight_video(uint video_id)
    {
        msg_c2g_map_fight_video data = new msg_c2g_map_fight_video();
        data.guid = Common.Base.Singleton<PlayerManager>.GetInstance().Guid;
        data.video_id = video_id;
        NetController.Send<msg_c2g_map_fight_video>(10631, data, true);
    }
}
