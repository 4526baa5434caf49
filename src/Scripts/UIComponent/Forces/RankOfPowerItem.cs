/*
 * One row of the power ranking: rank, prince icon, name, force and friendship, plus a lobby
 * button. The button is grayed when no lobbies remain or a cooldown is running. While the row is
 * enabled, it refreshes on each RED_CLAN message. The first row can trigger the next guide step on
 * its lobby button.
 */
using UnityEngine;
using Common.Tools;
using UnityEngine.UI;
using Common.Base;

public class RankOfPowerItem : MonoBehaviour {

    public Text mRankNum;
    public GameObject mLobbyBtn;
    public AtlasImage mIcon;
    public Text mNameText;
    public Text mForceText;
    public Text mFriendlyText;
    public Text mRelationShipText;
    private PrinceData mData;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Handlers are added on enable and removed on disable and destroy, so a hidden row doesn't
    /// react to RED_CLAN.
    /// </summary>
    void OnEnable()
    {
        EventTriggerManager.SetClickHandler(mLobbyBtn, OnLobbyHandler);
        Messenger.AddListener("RED_CLAN", SetBtnImg);
    }


    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(mLobbyBtn, null);
        Messenger.RemoveListener("RED_CLAN", SetBtnImg);
    }

    void OnDisable()
    {
        EventTriggerManager.SetClickHandler(mLobbyBtn, null);
        Messenger.RemoveListener("RED_CLAN", SetBtnImg);
    }

    /// <summary>
    /// Same rule as ClanForcesPanel.SetTipShow: the normal material shows only when lobbies remain
    /// and the cooldown is zero.
    /// </summary>
    public void SetBtnImg()
    {
        if (ClanForcesManger.GetInstance().GetLobbyNum() <= 0)
        {
            mLobbyBtn.GetComponent<Image>().material = Util.LoadResource<Material>("Materials/ImageGray");
            return;
        }
        if (ClanForcesManger.GetInstance().GetLobbyTime() >0)
        {
            mLobbyBtn.GetComponent<Image>().material = Util.LoadResource<Material>("Materials/ImageGray");
        }
        else
        { 
            mLobbyBtn.GetComponent<Image>().material = null;
        }
    }

    public void Init(PrinceData data, int rank, bool ifFistOne = false)
    {
        mData = data;
        // ID 9999 gets no lobby button, and dashes replace its friendship and relationship.
        if (data.ID == 9999)
        {
            mLobbyBtn.SetActive(false);
            mFriendlyText.text = "---";
            mRelationShipText.text = "---";
        }
        else
        {
            mLobbyBtn.SetActive(true);
            mFriendlyText.text = data.Friendship.ToString();
            mRelationShipText.text = UIHellper.GetRelationship(data.Friendship);
        }
        mRankNum.text = rank.ToString();
        mIcon.spriteName = data.Icon;
        mNameText.text = data.Name;
        mForceText.text = data.Force.ToString();
        // SetBtnImg below checks both the count and the cooldown, so its material is the one that
        // stays.
        if (ClanForcesManger.GetInstance().GetLobbyNum() <= 0)
        {
            mLobbyBtn.GetComponent<Image>().material = Util.LoadResource<Material>("Materials/ImageGray");
        }
        else
        {
            mLobbyBtn.GetComponent<Image>().material = null;
        }
        SetBtnImg();
        // Only the first row is hooked to the guide, after a 0.1 s Invoke delay. Other rows remove
        // any GuideAgentController from their button.
        if (ifFistOne)
        {
            Invoke("OnTaskGuide", 0.1f);
        }
        else
        {
            if (mLobbyBtn.GetComponent<GuideAgentController>() != null)
            {
                Destroy(mLobbyBtn.GetComponent<GuideAgentController>());
            }
        }
    }

    private void OnTaskGuide()
    {
        Messenger.Broadcast<TaskGuideType, Transform>("CHECK_NEXT_TASK_GUIDE_STEP", TaskGuideType.Game_of_Thrones,
            mLobbyBtn.transform);
    }


    void OnLobbyHandler(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (ClanForcesManger.GetInstance().GetLobbyNum() <= 0)
        {
            return;
        }
        if (ClanForcesManger.GetInstance().GetLobbyTime() > 0)
        {
            return;
        }
    }
}
