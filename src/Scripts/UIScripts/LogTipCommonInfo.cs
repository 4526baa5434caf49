/*
 * Fills the shared part of a log tip: the compensation diamonds with their claim button, and one
 * hero item per hero in the log. Init must supply the record before the button is used, because
 * OnReceiveDiamond ignores clicks while no record is stored. Start connects the button and
 * OnDestroy disconnects it.
 */
using Common.Base;
using Common.Utils;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// 通用的日志，包括加的英雄，可以获得的钻石
/// </summary>
public class LogTipCommonInfo : MonoBehaviour {
    
	public Transform HeroContainer;
	public Text DiamondCount;

    public GameObject DiamondPanel;
    public GameObject ReceiveButton;

	private msg_LogInfos mLogInfo;

	// Use this for initialization
	public void Init (msg_LogInfos logInfo) {
        mLogInfo = logInfo;
        InitUIInfo();
	}

    private void InitUIInfo()
    {
        if (mLogInfo == null)
        {
            return;
        }
        // With no positive compensation, both the diamond panel and the claim button are hidden.
        if (mLogInfo.compensation_diamond <= 0)
        {
            DiamondPanel.SetActive(false);
            ReceiveButton.SetActive(false);
        }
        else
        {
            DiamondCount.text = mLogInfo.compensation_diamond.ToString();
        }

        // A hero item whose prefab fails to load, or that lacks a LogTipHeroItem component, is
        // skipped and the loop continues with the next hero.
        for (int i = 0; i < mLogInfo.hero_arr.Count; i++)
        {
            GameObject heroItem = Instantiate(Util.LoadResource<GameObject>("Prefab/Control/LogTipHeroItem"));
            if (heroItem == null)
                continue;
            var item = heroItem.GetComponent<LogTipHeroItem>();
            if (item == null)
                continue;
            item.Init(mLogInfo.hero_arr[i]);
            heroItem.transform.SetParent(HeroContainer);
            heroItem.transform.localPosition = Vector3.zero;
            heroItem.transform.localScale = Vector3.one;
            heroItem.transform.localRotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// Stores the compensation amount in MapDataManager before sending the claim with the player's
    /// guid. Afterwards it locks the screen.
    /// </summary>
    public void OnReceiveDiamond(GameObject go, PointerEventData eventData)
    {
        if (mLogInfo == null)
        {
            return;
        }
        msg_c2g_map_get_log_reward send = new msg_c2g_map_get_log_reward();
        send.guid = Common.Base.Singleton<PlayerManager>.GetInstance().Guid;

        MonoSingleton<MapDataManager>.GetInstance().SetLogDiamondRewardCount((int)mLogInfo.compensation_diamond);
        NetController.Send<msg_c2g_map_get_log_reward>(10632, send, true);
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }

	// Use this for initialization
	void Start () 
    {
        EventTriggerManager.SetClickHandler(ReceiveButton, OnReceiveDiamond);
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(ReceiveButton, null);
    }
}
