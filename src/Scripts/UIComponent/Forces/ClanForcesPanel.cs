/*
 * Shows the prince power ranking and the reward boxes. OnOpenPanel registers click handlers and
 * the RED_CLAN listener, then runs InitData. InitData reads ClanForcesManger to set the box
 * sprites and the reward button look, ranks princes by Force, puts the top three in fixed icons
 * and the rest in ClanItem rows. OnClosePanel removes the same handlers and listener. SetTipShow
 * toggles the ranking tip from the lobby count and cooldown, and reruns on each RED_CLAN message.
 */
using Common.Base;
using Common.Tools;
using Common.Utils;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class ClanForcesPanel : UIPanel
{
    /// <summary>
    /// Opened by the reward button and closed by a click on itself.
    /// </summary>
    public GameObject mGetRewardPanel;
    public GameObject mRankOfPowerPanel;
    public GameObject mLobbySuccessPanel;

    public GameObject mCloseBtn;
    public GameObject mGetRewardBtn;
    public GameObject mRankOfPowerBtn;
    public GameObject mGetRewardTip;
    public GameObject mRankOfPowerTip;

    public GameObject mGrid;

    public AtlasImage mFirstIcon;
    public AtlasImage mSenIcon;
    public AtlasImage mThrIcon;

    public Text mMyRankText;

    public AtlasImage mBox1;
    public AtlasImage mBox2;
    public AtlasImage mBox3;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    protected override void OnOpenPanel()
    {
        base.OnOpenPanel();
        EventTriggerManager.SetClickHandler(mCloseBtn, ClosePanel);
        EventTriggerManager.SetClickHandler(mGetRewardBtn, OnGetRewardClick);
        EventTriggerManager.SetClickHandler(mRankOfPowerBtn, OnRankOfPowerClick);
        EventTriggerManager.SetClickHandler(mBox1.gameObject, OnBoxClick);
        EventTriggerManager.SetClickHandler(mBox2.gameObject, OnBoxClick);
        EventTriggerManager.SetClickHandler(mBox3.gameObject, OnBoxClick);
        EventTriggerManager.SetClickHandler(mGetRewardPanel, OnCloseGetReward);

        Messenger.AddListener("RED_CLAN", SetTipShow);

        InitData();

        // The guide step is delayed by one frame's duration through Invoke, so it runs after this
        // open has finished.
        if (TaskGuideHandler.GetInstance().CurGuidetype == TaskGuideType.Game_of_Thrones)
        {
            Invoke("OnTaskGuide", Time.deltaTime);
        }
    }

    private void OnTaskGuide()
    {
        Messenger.Broadcast<TaskGuideType, Transform>("CHECK_NEXT_TASK_GUIDE_STEP", TaskGuideType.Game_of_Thrones,
           mRankOfPowerBtn.transform);
    }

    protected override void OnClosePanel()
    {
        base.OnClosePanel();
        EventTriggerManager.SetClickHandler(mCloseBtn, null);
        EventTriggerManager.SetClickHandler(mGetRewardBtn, null);
        EventTriggerManager.SetClickHandler(mRankOfPowerBtn, null);
        EventTriggerManager.SetClickHandler(mBox1.gameObject, null);
        EventTriggerManager.SetClickHandler(mBox2.gameObject, null);
        EventTriggerManager.SetClickHandler(mBox3.gameObject, null);
        EventTriggerManager.SetClickHandler(mGetRewardPanel, null);
        Messenger.RemoveListener("RED_CLAN", SetTipShow);
        Messenger.Broadcast("NOTIFY_Close_ClanForcesPanel");
    }

    void OnGetRewardClick(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // The reward panel opens only when at least one box flag is set.
        if (!ClanForcesManger.GetInstance().IsCanGetBox())
        {
            return;
        }
        mGetRewardPanel.SetActive(true);
    }

    void OnRankOfPowerClick(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        mRankOfPowerPanel.SetActive(true);
        mRankOfPowerPanel.GetComponent<RankOfPowerPanel>().InitData();
    }

    void OnBoxClick(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
    }

    void OnCloseGetReward(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        mGetRewardPanel.SetActive(false);
    }

    public void InitData()
    {
        // Box sprites are updated only when some flag is set. Otherwise they keep their previous
        // sprites, the button gets the gray material and the tip is hidden.
        if (ClanForcesManger.GetInstance().IsCanGetBox())
        {
            if (!ClanForcesManger.GetInstance().IsGetBox(0))
            {
                mBox1.spriteName = "throne_box02";
            }
            else
            {
                mBox1.spriteName = "throne_box01";
            }
            if (!ClanForcesManger.GetInstance().IsGetBox(1))
            {
                mBox2.spriteName = "throne_box02";
            }
            else
            {
                mBox2.spriteName = "throne_box01";
            }
            if (!ClanForcesManger.GetInstance().IsGetBox(2))
            {
                mBox3.spriteName = "throne_box02";
            }
            else
            {
                mBox3.spriteName = "throne_box01";
            }
            // Setting the material to null restores the button's normal look.
            mGetRewardBtn.GetComponent<Image>().material = null;
            mGetRewardTip.SetActive(true);

        }
        else
        {
            mGetRewardBtn.GetComponent<Image>().material = Util.LoadResource<Material>("Materials/ImageGray");
            mGetRewardTip.SetActive(false);
        }

        // Rebuilds the grid from scratch on each call, so repeated InitData calls don't stack
        // rows.
        ClearGrid();

        List<PrinceData> list = new List<PrinceData>();
        list.AddRange(ClanForcesManger.GetInstance().GetPrinceDic().Values);
        _sortPrinceDataList(list);
        // The top three fill the fixed icons, so the prince table needs at least three rows.
        mFirstIcon.spriteName = list[0].Icon;
        mSenIcon.spriteName = list[1].Icon;
        mThrIcon.spriteName = list[2].Icon;

        GameObject obj = Util.LoadResource<GameObject>("Prefab/Control/ClanItem");
        for (int i = 0; i < list.Count; i++)
        {
            // The entry with ID 9999 writes its 1-based rank into mMyRankText, even when it is in
            // the top three. If no such entry exists, the text keeps its old value.
            if (list[i].ID == 9999)
            {
                mMyRankText.text = string.Format(Lang.GetUIString(18502), i + 1);
            }
            // The first three are shown by the icons, so grid rows start at rank 4.
            if (i < 3)
            {
                continue;
            }
            GameObject childobj = Instantiate(obj);
            childobj.transform.SetParent(mGrid.transform);
            childobj.transform.localScale = Vector3.one;
            childobj.transform.localRotation = Quaternion.identity;
            childobj.transform.localPosition = Vector3.zero;
            var itemView = childobj.GetComponent<ClanItem>();
            itemView.InitData(list[i], i + 1);
        }
        Messenger.Broadcast("NOTIFY_Open_ClanForcesPanel");
        SetTipShow();
    }

    public void ClearGrid()
    {
        // Unity destroys objects at the end of the frame, so childCount stays the same while this
        // loop runs.
        for (int i = mGrid.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(mGrid.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// The tip shows only when lobbies remain and GetLobbyTime reports no cooldown.
    /// </summary>
    public void SetTipShow()
    {
        if (ClanForcesManger.GetInstance().GetLobbyNum() <= 0)
        {
            mRankOfPowerTip.SetActive(false);
            return;
        }
        if (ClanForcesManger.GetInstance().GetLobbyTime() > 0)
        {
            mRankOfPowerTip.SetActive(false);
        }
        else
        {
            mRankOfPowerTip.SetActive(true);
        }
    }

    /// <summary>
    /// Sorts in place by Force, highest first, swapping whenever a later entry is stronger. For
    /// example, forces 5, 9, 7 become 9, 5, 7 at i=0 and 9, 7, 5 at i=1. Swaps can reorder entries
    /// with equal Force, so ties have no fixed order.
    /// </summary>
    void _sortPrinceDataList(List<PrinceData> listvalue)
    {
        if (listvalue.Count <= 1)
        {
            return;
        }
        for (int i = 0; i < listvalue.Count - 1; i++)
        {
            for (int j = i + 1; j < listvalue.Count; ++j)
            {
                if (listvalue[i].Force < listvalue[j].Force)
                {
                    PrinceData temp = listvalue[i];
                    listvalue[i] = listvalue[j];
                    listvalue[j] = temp;
                }
            }
        }
    }
}
