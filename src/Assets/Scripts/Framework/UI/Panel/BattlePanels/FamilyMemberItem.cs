using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Common;
using Common.Base;
using Common.Tools;

public class FamilyMemberItem : MonoBehaviour
{
    public AtlasImage ImageMemberHeadBg;
    public AtlasImage ImageMemberHead;
    public Image ImageNewOneSignal;
    public Text TextMemberIndex;
    public Text TextMemberLevel;
    public Text TextMemberName;
    public Text TextHonorNumv;
    public Text TextMemberJob;
    public Dropdown DropdownJobSelects;
    public Image ImageArrow;
    public Text TextMemberDonate;
    public Text TextMemberLastLogin;
    public Image ImageMemberSign;
    private bool IfMember = false;
    FamilyRequesterData mFamilyRequesterData;
    private FamilyMemberData mFamilyMemberData;
    public Button ButtonAgree;
    public Button ButtonDisAgree;
    public AtlasImage imgFlag;
    public Image ImageLeftBg;

    private int targetPostIDCache = -1;

    // Use this for initialization
    void Start()
    {
        EventTriggerManager.SetClickHandler(ImageLeftBg.gameObject, OnItemClick);
        EventTriggerManager.SetClickHandler(ButtonAgree.gameObject, OnButtonAgree);
        EventTriggerManager.SetClickHandler(ButtonDisAgree.gameObject, OnButtonDisAgree);
        EventTriggerManager.SetClickHandler(ImageArrow.gameObject, OnTextMemberJobClick);

    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(ImageLeftBg.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonAgree.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonDisAgree.gameObject, null);
        EventTriggerManager.SetClickHandler(ImageArrow.gameObject, null);

        DropdownJobSelects.onValueChanged.RemoveAllListeners();
        DropdownJobSelects.Hide();
    }

    public void InitFamilyRequesterData(FamilyRequesterData value)
    {
        IfMember = false;
        this.mFamilyRequesterData = value;

        ImageMemberHead.atlas = AtlasManager.GetInstance().GetAtlas("Herohead");
        ImageMemberHead.spriteName = PlayerManager.GetInstance().GetPhotoIconByID((int)mFamilyRequesterData.photo_id);
        TextMemberIndex.text = string.Empty;
        TextMemberLevel.text = "Lv." + mFamilyRequesterData.lv.ToString();
        TextMemberName.text = mFamilyRequesterData.name;
        TextHonorNumv.text = mFamilyRequesterData.cup.ToString();
#if UNITY_ANDROID || UNITY_IOS
        TextMemberName.text = StringUtil.SubStringWithSuffix(mFamilyRequesterData.name, 5, "...");
#endif
        TextMemberJob.gameObject.SetActive(true);
        TextMemberJob.text = Lang.GetUIString(18130);
        DropdownJobSelects.gameObject.SetActive(false);
        TextMemberDonate.text = string.Format("{0}/{1}",mFamilyRequesterData.donate,0);
        TextMemberLastLogin.gameObject.SetActive(false);
        ImageMemberSign.gameObject.SetActive(false);

        ButtonAgree.gameObject.SetActive(true);
        ButtonDisAgree.gameObject.SetActive(true);

        imgFlag.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.NationalFlag);
        imgFlag.spriteName = Util.GetPlayerContryIcon(mFamilyRequesterData.guid);

        ImageNewOneSignal.gameObject.SetActive(false);
    }

    public void InitMemberData(FamilyMemberData value,int pIndex)
    {
        IfMember = true;
        this.mFamilyMemberData = value;

        ImageMemberHead.atlas = AtlasManager.GetInstance().GetAtlas("Herohead");
        ImageMemberHead.spriteName = PlayerManager.GetInstance().GetPhotoIconByID((int)mFamilyMemberData.photo_id);
        TextMemberIndex.text= pIndex.ToString();
        TextMemberLevel.text = "Lv." + mFamilyMemberData.lv.ToString();
        TextMemberName.text = mFamilyMemberData.name;
        TextHonorNumv.text = mFamilyMemberData.cup.ToString();
#if UNITY_ANDROID || UNITY_IOS
        TextMemberName.text = StringUtil.SubStringWithSuffix(mFamilyMemberData.name, 5, "...");
#endif
        TextMemberJob.gameObject.SetActive(false);
        TextMemberDonate.text = string.Format("{0}/{1}",mFamilyMemberData.contribution, mFamilyMemberData.his_contr);
        TextMemberLastLogin.gameObject.SetActive(true);
        if(mFamilyMemberData.offline_tm == 0)
        {
            TextMemberLastLogin.text = Lang.GetUIString(18005);
        }
        else
        {
            TextMemberLastLogin.text = Util.GetAppearTimeStr(Singleton<ServerTimer>.GetInstance().GetServerTime() - (mFamilyMemberData.offline_tm * 1000ul)).ToString();
        }
  
        uint joinTime = mFamilyMemberData.join_tm;
        uint effectiveTime = uint.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString((int)NationalConfigIDType.NewOneTime, "value"));
        ulong SecondsBetweenTime = (Singleton<ServerTimer>.GetInstance().GetServerTime() / 1000) - joinTime;
        long EffectiveDiffTime = effectiveTime - (long)SecondsBetweenTime;
        if (EffectiveDiffTime > 0)
        {
            ImageNewOneSignal.gameObject.SetActive(true);
        }
        else
        {
            ImageNewOneSignal.gameObject.SetActive(false);
        }
        ImageMemberSign.gameObject.SetActive(mFamilyMemberData.is_sign);

        ButtonAgree.gameObject.SetActive(false);
        ButtonDisAgree.gameObject.SetActive(false);

        imgFlag.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.NationalFlag);
        imgFlag.spriteName = Util.GetPlayerContryIcon(mFamilyMemberData.guid);
        SetUnOpenStatus();
        DropdownJobSelects.GetComponent<UIHide>().SetCallBack(SetUnOpenStatus);
    }

    void SetUnOpenStatus()
    {
        DropdownJobSelects.gameObject.SetActive(false);
        TextMemberJob.gameObject.SetActive(true);
        TextMemberJob.text = mFamilyMemberData.GetJobName();

        bool showArrow = false;
        if (FamilyCanvas.GetOpenFromType() == FamilyOpenFromType.MyFamily)
        {
            if(mFamilyMemberData.guid != PlayerManager.GetInstance().Guid)
            {
                if (Singleton<TableDataManager>.GetInstance().family_peopleTable.GetInt(FamilyManager.GetInstance().GetMyPostInFamily(), "manage_people") == 1)
                {
                    if (mFamilyMemberData.post > FamilyManager.GetInstance().GetMyPostInFamily())
                    {
                        showArrow = true;
                    }
                }
            }

        }

        ImageArrow.gameObject.SetActive(showArrow);
    }

    void OnTextMemberJobClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        UpdateDropDown();
    }

    void UpdateDropDown()
    {
        if (FamilyCanvas.GetOpenFromType() == FamilyOpenFromType.MyFamily)
        {
            if (mFamilyMemberData.guid == PlayerManager.GetInstance().Guid)
                return;
            if (Singleton<TableDataManager>.GetInstance().family_peopleTable.GetInt(FamilyManager.GetInstance().GetMyPostInFamily(), "manage_people") == 1)
            {
                if (mFamilyMemberData.post > FamilyManager.GetInstance().GetMyPostInFamily())
                {
                    DropdownJobSelects.gameObject.SetActive(true);

                    DropdownJobSelects.onValueChanged.RemoveAllListeners();
                    DropdownJobSelects.onValueChanged.AddListener(OnDropdownJobSelectsValueChanged);
                    TextMemberJob.text = string.Empty;
                    DropdownJobSelects.ClearOptions();
                    List<Dropdown.OptionData> ldata = new List<Dropdown.OptionData>();
                    
                    List<PostChange> PostChanges = GetDropdownJobSelects();
                    for (int i = 0; i < PostChanges.Count; i++)
                    {
                        Dropdown.OptionData tempData = new Dropdown.OptionData();
                        tempData.text = PostChanges[i].tartgetName;
                        tempData.image = DropdownJobSelects.GetComponent <Image>().sprite;
                        ldata.Add(tempData);
                    }
                    DropdownJobSelects.AddOptions(ldata);
                    SetDefaltLabel();
                    DropdownJobSelects.Show();
                }
            }
        }
    }

    void SetDefaltLabel()
    {
        targetPostIDCache = -1;
        List<PostChange> PostChanges = GetDropdownJobSelects();
        for (int i = 0; i < PostChanges.Count; i++)
        {
            if (PostChanges[i].targetID == mFamilyMemberData.post)
            {
                DropdownJobSelects.value = i;
            }
        }
    }

    class PostChange
    {
        public int targetID;
        public string tartgetName = string.Empty;
    }

    private List<PostChange> GetDropdownJobSelects()
    {
        List<PostChange> PostChanges = new List<PostChange>();
        TableInfo kTableInfo = Singleton<TableDataManager>.GetInstance().family_peopleTable;
        List<int> poslist = kTableInfo.GetIDList();
        for (int i = 0; i < poslist.Count; i++)
        {
            if (poslist[i] > FamilyManager.GetInstance().GetMyPostInFamily())
            {
                PostChange temp = new PostChange();
                temp.tartgetName = kTableInfo.GetString(poslist[i], "family_position");
                temp.targetID = poslist[i];
                PostChanges.Add(temp);
            }
        }
        if (FamilyManager.GetInstance().GetMyPostInFamily() == 0)
        {
            PostChange temp = new PostChange();
            temp.tartgetName = Lang.GetUIString(18034);
            temp.targetID = 0;
            PostChanges.Add(temp);
        }
        return PostChanges;
    }

    private void OnDropdownJobSelectsValueChanged(int arg0)
    {
        List<PostChange> PostChanges = GetDropdownJobSelects();
        int targetPost = PostChanges[arg0].targetID;
        if (mFamilyMemberData.post != targetPost)
        {
            targetPostIDCache = targetPost;
            if (mFamilyMemberData.post > targetPost)
            {
                if(targetPost != 0)
                {
                    string temp = string.Format(Lang.GetUIString(217801), mFamilyMemberData.name, GetPostNameByID((int)mFamilyMemberData.post), GetPostNameByID(targetPost));
                    MessageBoxManager.GetInstance().ShowMessageBox(temp, OnSureChangePost, Lang.GetUIString(217810), Lang.GetUIString(217811));
                }
                else
                {
                    string temp = string.Format(Lang.GetUIString(217803), mFamilyMemberData.name);
                    MessageBoxManager.GetInstance().ShowMessageBox(temp, OnSureGiveMaster, Lang.GetUIString(217810), Lang.GetUIString(217811));
                }
            }
            else
            {
                string temp = string.Format(Lang.GetUIString(217802), mFamilyMemberData.name, GetPostNameByID((int)mFamilyMemberData.post), GetPostNameByID(targetPost));
                MessageBoxManager.GetInstance().ShowMessageBox(temp, OnSureChangePost, Lang.GetUIString(217810), Lang.GetUIString(217811));
            }
        }
    }

    void OnSureGiveMaster(bool arg1)
    {
        if (arg1)
        {
            if(targetPostIDCache == 0)
            {
                SendChangePostMsg();
            }
        }
        else
        {
            SetDefaltLabel();
            SetUnOpenStatus();
        }
    }

    void OnSureChangePost(bool arg1)
    {
        if (arg1)
        {
            if (targetPostIDCache != -1)
            {
                SendChangePostMsg();
            }
        }
        else
        {
            SetDefaltLabel();
            SetUnOpenStatus();
        }
    }

    void SendChangePostMsg()
    {
        NetProto.msg_c2g_coc_change_post kMsg = new NetProto.msg_c2g_coc_change_post();
        kMsg.guid = Singleton<PlayerManager>.GetInstance().Guid;
        kMsg.post = (uint)targetPostIDCache;
        kMsg.tar_guid = mFamilyMemberData.guid;
        NetMsgQueue.AddHandler(22311, OnSendChangePostMsgResponse);
        NetController.Send<NetProto.msg_c2g_coc_change_post>(12311, kMsg, true);
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }

    void OnSendChangePostMsgResponse(object sender, EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        NetMsgQueue.RemoveHandler(22311, OnSendChangePostMsgResponse);
        NetProto.msg_g2c_coc_change_post kMsg = ((EventArgsNetPackage)pk).package.GetProtoData<NetProto.msg_g2c_coc_change_post>();

        if (kMsg.result == (int)NetProto.SCRESULT.SC_SUCCESS)
        {
            Singleton<FamilyManager>.GetInstance().Oncoc_change_post(kMsg);
            if (mFamilyMemberData.guid == kMsg.tar_guid)
            {
                mFamilyMemberData.post = kMsg.tar_post;
            }
            Messenger.Broadcast("Coc_member_sync_push");
        }
    }

    string GetPostNameByID(int id)
    {
        return Singleton<TableDataManager>.GetInstance().family_peopleTable.GetString(id, "family_position");
    }

    void OnItemClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (FamilyCanvas.GetOpenFromType() == FamilyOpenFromType.MyFamily)
        {
            //点击自己
            if (mFamilyMemberData != null && mFamilyMemberData.guid == PlayerManager.GetInstance().Guid)
                return;
            if (IfMember)
            {
                if (mFamilyMemberData != null)
                {
                    Messenger.Broadcast<FamilyMemberData, Vector3>("FamilyClickMemberItem", mFamilyMemberData, transform.position);
                }
            }
        }
    }

    void OnButtonDisAgree(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (!IfMember)
        {
            if (mFamilyRequesterData != null)
            {
                int manageJoin = Singleton<TableDataManager>.GetInstance().family_peopleTable.GetInt(FamilyManager.GetInstance().GetMyPostInFamily(), "manage_join");
                if(manageJoin == 1)
                {
                    SendDealReqResultToServer(false);
                }
                else
                {
                    MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217806), MessageAlertType.CENTRE);//没有权限
                }


            }
        }
    }

    void OnDisAgreeResponse(object sender, EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        NetMsgQueue.RemoveHandler(22305, OnDisAgreeResponse);
        NetProto.msg_g2c_coc_req_refuse kMsg = ((EventArgsNetPackage)pk).package.GetProtoData<NetProto.msg_g2c_coc_req_refuse>();

        if (kMsg.result == (int)NetProto.SCRESULT.SC_SUCCESS)
        {
            Singleton<FamilyManager>.GetInstance().OnDisAgreeOtherResponse(kMsg);
        }
    }

    void OnButtonAgree(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (!IfMember)
        {
            if (mFamilyRequesterData != null)
            {
                int manageJoin = Singleton<TableDataManager>.GetInstance().family_peopleTable.GetInt(FamilyManager.GetInstance().GetMyPostInFamily(), "manage_join");
                if (manageJoin == 1)
                {
                    SendDealReqResultToServer(true);
                }
                else
                {
                    MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217806), MessageAlertType.CENTRE);//没有权限
                }
            }
        }
    }

    void OnAgreeResponse(object sender, EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        NetMsgQueue.RemoveHandler(22304, OnAgreeResponse);
        NetProto.msg_g2c_coc_req_agree kMsg = ((EventArgsNetPackage)pk).package.GetProtoData<NetProto.msg_g2c_coc_req_agree>();

        if (kMsg.result == (int)NetProto.SCRESULT.SC_SUCCESS)
        {
            Singleton<FamilyManager>.GetInstance().OnAgreeOtherResponse(kMsg);
            if (kMsg.tar_guid == mFamilyRequesterData.guid)
            {
                Messenger.Broadcast("Coc_reqer_sync_push");
            }

        }
    }

    void SendDealReqResultToServer(bool pIfAgree)
    {
        if (pIfAgree)
        {
            NetMsgQueue.AddHandler(22304, OnAgreeResponse);
            NetProto.msg_c2g_coc_req_agree kMsg = new NetProto.msg_c2g_coc_req_agree();
            kMsg.guid = Singleton<PlayerManager>.GetInstance().Guid;
            kMsg.tar_guid = mFamilyRequesterData.guid;
            NetController.Send<NetProto.msg_c2g_coc_req_agree>(12304, kMsg, true);
            Singleton<LockCanvasManager>.GetInstance().LockScreen();
        }
        else
        {
            NetMsgQueue.AddHandler(22305, OnDisAgreeResponse);
            NetProto.msg_c2g_coc_req_refuse kMsg = new NetProto.msg_c2g_coc_req_refuse();
            kMsg.guid = Singleton<PlayerManager>.GetInstance().Guid;
            kMsg.tar_guid = mFamilyRequesterData.guid;
            NetController.Send<NetProto.msg_c2g_coc_req_refuse>(12305, kMsg, true);
            Singleton<LockCanvasManager>.GetInstance().LockScreen();
        }
    }
}
