/*
 * Popup for picking the seal on one platform. InitChancelChoosePanel clears the grid, collects the
 * seals allowed for the platform's hero, sorts them, builds a ChancelChooseItem per seal, and
 * shows the details of the first seal or an empty view. A row click comes back as
 * "Chancel_Select_Chancel", which updates the details and rebroadcasts a confirmation to the rows.
 * A row button calls OnItemSelected, which sends the set-seal request, locks the screen and, on a
 * success reply, either rebuilds the list or closes. The caller's close callback runs once when
 * the panel closes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using NetProto;
using Common.Base;
using Common.Tools;

public class ChancelChoosePanel : UIPanel {

    public Button ButtonClose;

    // 选中的将印界面
    public GameObject HaveContainer;
    public AtlasImage ImageSelectedChancelQulity;
    public AtlasImage ImageSelectedChancelIcon;
    public Text TextSelectedChancelDes;
    public Text TextSelectedChancelQuality;
    public Text TextSelectedChancellName;
    public Text[] TextAtributes;
    
    /// <summary>
    /// The platform being edited and the caller's close callback; both are set by
    /// InitChancelChoosePanel and reused by RefleshUI.
    /// </summary>
    ChancelPlatformData mPlatformData;
    Callback mCloseCallback;

    // 没有可以选择的选中的界面
    public GameObject NoneContainer;
    public Button ButtonGetChancel;
    public ChancelGetPanel MChancelGetPanel;

    public Transform GridRoot;

    /// <summary>
    /// Uid of the seal last confirmed through a row click.
    /// </summary>
    uint mCurSelectID;
	// Use this for initialization
	void Start () 
    {
	}

    void OnDestroy()
    {
    }

    protected override void OnOpenPanel()
    {
        CleanGrid();
    }

    protected override void OnClosePanel()
    {
        CleanGrid();       

        // The callback is cleared after it runs, so a second close does not fire it again.
        if (mCloseCallback != null)
        {
            mCloseCallback();
            mCloseCallback = null;
        }
    }

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, ClosePanel);
        EventTriggerManager.SetClickHandler(ButtonGetChancel.gameObject, OnButtonGetChancelClick);
        Messenger.AddListener<uint>("Chancel_Select_Chancel", OnChancelSelectChancel);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonGetChancel.gameObject, null);
        Messenger.RemoveListener<uint>("Chancel_Select_Chancel", OnChancelSelectChancel);
    }

    public void InitChancelChoosePanel(ChancelPlatformData pPlatformData, Callback pCallback)
    {
        // Clears the grid before rebuilding, so calls from RefleshUI or after a removal reply do
        // not add rows on top of old ones.
        CleanGrid();

        mPlatformData = pPlatformData;
        mCloseCallback = pCallback;

        if (mPlatformData != null)
        {
            List<ChancelData> aListChancel = GetOkChancels();
            for (int i = 0; i < aListChancel.Count; i++)
            {
                // Gives the platform's current seal sortHelp 1 and all others 0, making it the
                // first sort key below, ahead of grade and data_id.
                if (aListChancel[i].uid == mPlatformData.seal_uid)
                {
                    aListChancel[i].sortHelp = 1;
                }
                else
                {
                    aListChancel[i].sortHelp = 0;
                }
            }
            List<ChancelData> aRealList = Util.AutoSort<ChancelData>(aListChancel, new MemberInfoStringBool[]{
                new MemberInfoStringBool("sortHelp", true), 
                new MemberInfoStringBool("grade", true), 
                new MemberInfoStringBool("data_id", true) });
            GameObject aResObj = Util.LoadResource<GameObject>("Prefab/Control/ChancelChooseItem");
            for (int i = 0; i < aRealList.Count; i++)
            {
                GameObject aItemObj = UnityEngine.Object.Instantiate(aResObj) as GameObject;
                aItemObj.transform.SetParent(GridRoot);
                aItemObj.transform.localPosition = Vector3.zero;
                aItemObj.transform.localScale = Vector3.one;
                aItemObj.transform.localRotation = Quaternion.identity;

                // Only the seal now on the platform is marked as in use, and only index 0 starts
                // highlighted, matching the details shown for aRealList[0].
                aItemObj.GetComponent<ChancelChooseItem>().InitChancelChooseItem(aRealList[i], mPlatformData.seal_uid == aRealList[i].uid, i == 0, OnItemSelected);
            }

            // With no usable seals, the empty view with its get button is shown.
            if (aRealList.Count > 0)
            {
                InitSelectedPart(aRealList[0]);
            }
            else 
            {
                InitSelectedPart(null);
            }
            
        }
    }

    /// <summary>
    /// A seal not on any platform is kept when the platform has no hero, or when the hero's
    /// canUseChancels contains its data_id. A hero uid missing from the dictionary is logged and
    /// adds nothing. A seal already on a platform is kept only if it is this platform's seal. The
    /// Contains check stops a data_id listed twice from adding the same seal twice.
    /// </summary>
    List<ChancelData> GetOkChancels()
    {
        List<ChancelData> aRetList = new List<ChancelData>();
        foreach (KeyValuePair<uint, ChancelData> item in Common.Base.Singleton<ChancelManager>.GetInstance().GetChancelDatas())
        {
            if (item.Value.ifUseInPlatform == 0)
            {
                
                if (mPlatformData.hero_uid == mPlatformData.GetNoHero())
                {
                    aRetList.Add(item.Value);
                }
                else if(Common.Base.Singleton<ArmyHeroManager>.GetInstance().GetHerosDic().ContainsKey((int)mPlatformData.hero_uid))
                {
                    ArmyHeroData aHeroData = Common.Base.Singleton<ArmyHeroManager>.GetInstance().GetHerosDic()[(int)mPlatformData.hero_uid];
                    for (int i = 0; i < aHeroData.canUseChancels.Length; i++)
                    {
                        if (!aRetList.Contains(item.Value))
                        {
                            if (aHeroData.canUseChancels[i] == item.Value.data_id)
                            {
                                aRetList.Add(item.Value);
                            }
                        }
                    }
                }
                else
                {
                    GLogger.LogError("有错误");
                }
            }
            else 
            {
                if (item.Value.uid == mPlatformData.seal_uid)
                {
                    aRetList.Add(item.Value);
                }
            }
        }

        return aRetList;
    }

    void InitSelectedPart(ChancelData pData)
    {
        if (pData != null)
        {
            HaveContainer.gameObject.SetActive(true);
            NoneContainer.gameObject.SetActive(false);
            ImageSelectedChancelQulity.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)pData.GetGrade());
            ImageSelectedChancelIcon.spriteName = pData.GetChancelIcon();
            TextSelectedChancelDes.text = pData.GetChancelDes();
            TextSelectedChancelQuality.text = UIHellper.GetStrQualityNameOnGrade((QualityEnum)pData.GetGrade());
            TextSelectedChancellName.text = pData.GetChancelName();
            for (int i = 0; i < TextAtributes.Length; i++)
            {
                TextAtributes[i].text = "";
            }
            // Effect texts are filled only when their count equals the number of text slots;
            // otherwise every slot stays blank.
            if (TextAtributes.Length == pData.GetImpactDes().Count)
            {
                for (int i = 0; i < TextAtributes.Length; i++)
                {
                    TextAtributes[i].text = pData.GetImpactDes()[i];
                }
            }
            
        }
        else 
        {
            HaveContainer.gameObject.SetActive(false);
            NoneContainer.gameObject.SetActive(true);
        }
    }

    void OnButtonGetChancelClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // 打开入口界面
        MChancelGetPanel.OpenPanel(null);
        // Sets RefleshUI as the get panel's close callback, so the list is rebuilt with the same
        // platform and callback.
        MChancelGetPanel.SetCloseCallBack(RefleshUI);
    }

    void RefleshUI()
    {
        InitChancelChoosePanel(mPlatformData, mCloseCallback);
    }

    void OnChancelSelectChancel(uint arg1)
    {
        // An unknown uid is ignored; a known one updates the details and confirms the selection to
        // every row.
        if (Singleton<ChancelManager>.GetInstance().GetChancelDatas().ContainsKey(arg1))
        {
            mCurSelectID = arg1;
            InitSelectedPart(Singleton<ChancelManager>.GetInstance().GetChancelDatas()[mCurSelectID]);
            Messenger.Broadcast<uint>("Chancel_Select_Chancel_For_Sure", mCurSelectID);
        }
    }

    void CleanGrid()
    {
        List<ChancelChooseItem> aItems = this.GridRoot.GetComponentsInChildren<ChancelChooseItem>().ToList();
        for (int i = 0; i < aItems.Count; i++)
        {
            Destroy(aItems[i].gameObject);
        }
    }

    /// <summary>
    /// Builds the request from the player guid, the platform's hero and the platform id. The seal
    /// is the chosen uid, or the GetNoChancel value when removing. The reply handler is registered
    /// before sending, and the screen stays locked until the reply.
    /// </summary>
    void OnItemSelected(uint arg1, bool ifAdd)
    {
        msg_c2g_coc_seal_set_hero_seal aNeedSend = new msg_c2g_coc_seal_set_hero_seal();
        aNeedSend.guid = Common.Base.Singleton<PlayerManager>.GetInstance().Guid;
        aNeedSend.hero_uid = mPlatformData.hero_uid;
        if (ifAdd)
        {
            aNeedSend.seal_uid = arg1;
        }
        else 
        {
            aNeedSend.seal_uid = mPlatformData.GetNoChancel();
        }
        aNeedSend.plat_id = mPlatformData.id;
        NetMsgQueue.AddHandler((int)Class_msg_g2c_data_Def.MSG_G2C_COC_SEAL_SET_HERO_SEAL_RET, OnChangePlatFormResponse);
        NetController.Send((int)Class_msg_c2g_call_Def.MSG_C2G_COC_SEAL_SET_HERO_SEAL_CALL, aNeedSend, true);
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }

    void OnChangePlatFormResponse(object sender, System.EventArgs pk)
    {
        // Unlocks the screen and removes the handler before anything else, so each request is
        // handled once. A nonzero result changes nothing further and leaves the panel open.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        NetMsgQueue.RemoveHandler((int)Class_msg_g2c_data_Def.MSG_G2C_COC_SEAL_SET_HERO_SEAL_RET, OnChangePlatFormResponse);
        var msg = (pk as EventArgsNetPackage).package.GetProtoData<NetProto.msg_g2c_coc_seal_set_hero_seal>();
        if (msg.result == 0)
        {
            Singleton<ChancelManager>.GetInstance().Oncoc_seal_set_hero_seal(msg);
            // The first coc_plat entry of the reply decides what happens next. An empty seal means
            // a removal, so the list is rebuilt with that seal now free. Anything else means the
            // equip succeeded, and the panel closes, which fires the caller's callback.
            if (msg.coc_plat[0].seal_uid == mPlatformData.GetNoChancel())
            {
                InitChancelChoosePanel(mPlatformData, mCloseCallback); 
            }
            else 
            {
                ClosePanel(null, null);
            }
        }
    }
}
