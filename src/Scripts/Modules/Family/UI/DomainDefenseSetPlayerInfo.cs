/*
 * Drives one defense slot of a building: it shows a lock, an add button or a member card, and
 * turns add and cancel clicks into requests. Init stores the building ID and slot index, which the
 * slot later uses to filter FAMILY_DOMAIN_DEFENSE_CHANGE broadcasts and to address its requests.
 * Both buttons first check the caller's post against the manage_defense column and refuse during
 * the FIGHT stage. Add then broadcasts a request to open the member selection panel; cancel sends
 * a set-defense request with guid 0 through DomainPlayerSelect.NetSetDefense. Pressing a button
 * does not redraw the slot itself; it changes when the broadcast arrives.
 */
using Common.Base;
using Common.Tools;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DomainDefenseSetPlayerInfo : MonoBehaviour 
{
    public AtlasImage   PlayerHead;
    public Text         PlayerLevel;
    public Text         PlayerName;
    public Text         PlayerCupNum;

    public GameObject   CancelBtn;
    public GameObject   PlayerInfoArea;
    public GameObject   AddImage;
    public GameObject   LockImage;

    //个人信息
    private FamilyMemberData mDefensePlayerInfo;
    //当前据点ID
    private int mOwnerBuilding;
    //当前位置
    private int mDefensePos = -1;

	// Use this for initialization
	void Start () 
    {
        // Registered here and unregistered in OnDestroy. Every slot instance receives every change
        // and filters by building and position itself.
        Messenger.AddListener<int, int, uint, uint, ulong>("FAMILY_DOMAIN_DEFENSE_CHANGE", OnDefensePlayersChanged);

        EventTriggerManager.SetClickHandler(AddImage, OnAddBtnClick);
        EventTriggerManager.SetClickHandler(CancelBtn, OnDefenseCancelBtnClick);
	}

    void OnDestroy()
    {
        Messenger.RemoveListener<int, int, uint, uint, ulong>("FAMILY_DOMAIN_DEFENSE_CHANGE", OnDefensePlayersChanged);
        EventTriggerManager.SetClickHandler(AddImage, null);
        EventTriggerManager.SetClickHandler(CancelBtn, null);
    }

    void OnEnable()
    { }

    void OnDisable()
    { }

	// Update is called once per frame
	void Update () 
    {
	
	}

    /// <summary>
    /// 成员位置发生变化
    /// </summary>
    /// <param name="guid">当前发生位置的guid</param>
    void OnDefensePlayersChanged(int posX, int posY, uint buildingID, uint pos, ulong guid)
    {
        // Each slot ignores changes for other buildings or other positions; posX and posY are not
        // used here.
        if (mOwnerBuilding != (int)buildingID)
            return;
        if (mDefensePos != (int)pos)
            return;
        // A positive guid means a member took this slot and is looked up in FamilyManager; zero
        // means the slot was cleared.
        if(guid > 0)
        {
            //有人进入防守
            FamilyMemberData data = Singleton<FamilyManager>.GetInstance().GetMemberDataByGuid(guid);
            Init((int)buildingID, (int)pos, DomainDefenseSetPlayerInfoShowType.PLAYER, data);
        }
        else
        {
            //有人退出防守
            Init((int)buildingID, (int)pos, DomainDefenseSetPlayerInfoShowType.ADD, null);
        }
    }

    void OnDefenseCancelBtnClick(GameObject go, PointerEventData eventData)
    {
        // The caller's post indexes family_peopleTable; a manage_defense value of 0 means that
        // post may not change defenders.
        int nMyPos = Singleton<FamilyManager>.GetInstance().GetMyPostInFamily();
        int nCanManage = Singleton<TableDataManager>.GetInstance().family_peopleTable.GetInt(nMyPos, "manage_defense");
        if(nCanManage == 0)
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217870), MessageAlertType.CENTRE);
            return;
        }
        if(UIFamilyPVPEntryCanvas.GetPVPCurStage() == FamilyPVPStage.FIGHT)
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217871), MessageAlertType.CENTRE);
            return;
        }
        // Guid 0 asks the server to clear this slot; the slot switches back to the add state only
        // when the change broadcast arrives.
        DomainPlayerSelect.NetSetDefense((uint)mOwnerBuilding, (uint)mDefensePos, 0);
    }

    void OnAddBtnClick(GameObject go, PointerEventData eventData)
    {
        int nMyPos = Singleton<FamilyManager>.GetInstance().GetMyPostInFamily();
        int nCanManage = Singleton<TableDataManager>.GetInstance().family_peopleTable.GetInt(nMyPos, "manage_defense");
        if (nCanManage == 0)
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217870), MessageAlertType.CENTRE);
            return;
        }
        if (UIFamilyPVPEntryCanvas.GetPVPCurStage() == FamilyPVPStage.FIGHT)
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217871), MessageAlertType.CENTRE);
            return;
        }
        //打开成员选择面板
        Messenger.Broadcast<int, int>("FAMILY_DOMAIN_OPEN_PLAYER_SELECT_PANEL", mOwnerBuilding, mDefensePos);
    }

    /// <summary>
    /// Only the PLAYER state reads playerData, so LOCK and ADD may pass null. The building and
    /// position are stored in every case, which lets the click and broadcast handlers address this
    /// slot afterwards.
    /// </summary>
    public void Init(int buildingID, int pos, DomainDefenseSetPlayerInfoShowType type, FamilyMemberData playerData = null)
    {
        if (type == DomainDefenseSetPlayerInfoShowType.LOCK)
        {
            //没有开启
            PlayerInfoArea.SetActive(false);
            AddImage.SetActive(false);
            LockImage.SetActive(true);
        }
        else if(type == DomainDefenseSetPlayerInfoShowType.ADD)
        {
            //可添加但是该位置没有成员
            PlayerInfoArea.SetActive(false);
            AddImage.SetActive(true);
            LockImage.SetActive(false);
        }
        else if(type == DomainDefenseSetPlayerInfoShowType.PLAYER)
        {
            //该位置已经被成员填充
            PlayerInfoArea.SetActive(true);
            AddImage.SetActive(false);
            LockImage.SetActive(false);
            // playerData must be non-null here, because InitPlayerInfo reads its fields directly.
            mDefensePlayerInfo = playerData;
            InitPlayerInfo();
        }
        mOwnerBuilding = buildingID;
        mDefensePos = pos;
    }

    private void InitPlayerInfo()
    {
        PlayerHead.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
        PlayerHead.spriteName = Singleton<PlayerManager>.GetInstance().GetPhotoIconByID((int)mDefensePlayerInfo.photo_id);
        // Level is prefixed with "Lv.", so level 12 shows as "Lv.12".
        PlayerLevel.text = "Lv." + mDefensePlayerInfo.lv.ToString();
        PlayerName.text = mDefensePlayerInfo.name;
        PlayerCupNum.text = mDefensePlayerInfo.cup.ToString();
    }
}
