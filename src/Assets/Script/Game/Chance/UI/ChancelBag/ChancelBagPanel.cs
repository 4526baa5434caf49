/*
 * Shows the player's seals as a sorted grid on the left and a detail area on the right, in two
 * modes held in nowShowType. Mode 0 is single selection, with the right side describing the
 * selected seal. Mode 1 is multi-selection for decomposing, with the right side listing the summed
 * rewards of all selected seals. Grid items report clicks through Messenger events, and the panel
 * broadcasts the confirmed selection and mode back to them. Decompose requests go out as message
 * 12372 with the screen locked; the 22372 response unlocks it and, on success, updates
 * ChancelManager, rebuilds the bag and shows the gained objects.
 */
using UnityEngine;
using System.Collections;
using Common.Base;
using NetProto;
using UnityEngine.UI;
using Common.Tools;
using System.Collections.Generic;
using System;
using UnityEngine.EventSystems;
using System.Linq;

public class ChancelBagPanel : UIPanel
{
    public Transform GridRoot;
    public Button ButtonManyFenjie;
    public Button ButtonOneFenjie;
    public Button ButtonOneCancel;
    public GameObject OneContainer;
    public GameObject NoneContainer;
    public GameObject HaveContainer;
    public AtlasImage ImageSelectedChancelQulity;
    public AtlasImage ImageSelectedChancelIcon;
    public Text TextSelectedChancellName;
    public Text TextSelectedChancelQuality;
    public Text TextSelectedChancelDes;
    public Text[] TextAtributes;
    public Button ButtonOneFenjieRight;
    public GameObject MoreContainer;
    public Transform ChanceDesposeGetGridRoot;
    /// <summary>
    /// 0 means single-select view, 1 means multi-select decompose view.
    /// </summary>
    int nowShowType = 0;
    /// <summary>
    /// Uid of the seal shown on the right in mode 0; -1 means nothing has been chosen yet.
    /// </summary>
    int mOneSelectedID = -1;
    /// <summary>
    /// Uids picked in mode 1. The same list instance is broadcast to the grid items on every
    /// change.
    /// </summary>
    List<uint> mManySelectedIds = new List<uint>();
    void Start()
    {
    }
    void OnDestroy()
    {

    }
    protected override void OnOpenPanel()
    {
        InitBagPanel();
    }
    protected override void OnClosePanel()
    {
        CleanGrid();
    }

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonManyFenjie.gameObject, OnButtonManyFenjieClick);
        EventTriggerManager.SetClickHandler(ButtonOneFenjie.gameObject, OnButtonOneFenjieClick);
        EventTriggerManager.SetClickHandler(ButtonOneCancel.gameObject, OnButtonOneCancelClick);
        EventTriggerManager.SetClickHandler(ButtonOneFenjieRight.gameObject, OnButtonOneFenjieRightClick);
        Messenger.AddListener<int>("Chancel_Bag_Select_One", OnOneItemSelected);
        Messenger.AddListener<int>("Chancel_Bag_Select_Many", OnManyItemSelected);
        NetMsgQueue.AddHandler(22372, OnCocSealDecomposeResponse);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonManyFenjie.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonOneFenjie.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonOneCancel.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonOneFenjieRight.gameObject, null);
        Messenger.RemoveListener<int>("Chancel_Bag_Select_One", OnOneItemSelected);
        Messenger.RemoveListener<int>("Chancel_Bag_Select_Many", OnManyItemSelected);
        NetMsgQueue.RemoveHandler(22372, OnCocSealDecomposeResponse);
    }

    /// <summary>
    /// Opening always returns to single-select mode; the left grid rebuild then refreshes the right
    /// side as well.
    /// </summary>
    void InitBagPanel()
    {
        nowShowType = 0;
        CleanRightGrid();
        InitLeftBag();
    }

    /// <summary>
    /// Rebuilds every grid cell from ChancelManager's current data. It must run again after a
    /// decompose so that removed seals disappear from the grid.
    /// </summary>
    void InitLeftBag()
    {
        CleanGrid();
        int indexNum = 0;
        int emptyNum = 0;
        GameObject clonedTarget = Util.LoadResource<GameObject>("Prefab/Control/ChancelBagItem");

        List<ChancelData> tem = new List<ChancelData>();
        tem.AddRange(Singleton<ChancelManager>.GetInstance().GetChancelDatas().Values);
        List<ChancelData> currentValue = Util.AutoSort(tem, new MemberInfoStringBool[] { new MemberInfoStringBool("ifUseInPlatform", true), new MemberInfoStringBool("grade", true), new MemberInfoStringBool("uid", true) });

        foreach (ChancelData current in currentValue)
        {
            GameObject go = (GameObject)GameObject.Instantiate(clonedTarget);
            go.transform.SetParent(GridRoot);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.GetComponent<ChancelBagItem>().IniChancelBagItem(current, nowShowType);
            // Only the first sorted seal is considered as the default selection. It is used when
            // nothing is selected yet or when the previously selected uid is no longer in the bag,
            // for example after it was decomposed.
            if (indexNum == 0)
            {
                if (mOneSelectedID == -1)
                {
                    if (Singleton<ChancelManager>.GetInstance().GetChancelDatas().ContainsKey(current.uid))
                    {
                        mOneSelectedID = (int)current.uid;
                    }
                }
                else
                {
                    if (!Singleton<ChancelManager>.GetInstance().GetChancelDatas().ContainsKey((uint)mOneSelectedID))
                    {
                        mOneSelectedID = (int)current.uid;
                    }
                }
            }
            indexNum++;
        }

        // Pads the grid with empty cells. Below 20 seals it fills up to 20, so 5 seals get 15
        // blanks. Otherwise it adds 4 - n % 4, so 23 seals get 1 blank and 24 seals get a whole
        // extra row of 4.
        if(indexNum < 20)
        {
            emptyNum = 20 - indexNum;
        }else
        {
            emptyNum = 4-indexNum%4;
        }
        
        for(int i = 0;i<emptyNum;i++)
        {
            GameObject go2 = (GameObject)GameObject.Instantiate(clonedTarget);
            go2.transform.SetParent(GridRoot);
            go2.transform.localScale = Vector3.one;
            go2.transform.localPosition = Vector3.zero;
            go2.GetComponent<ChancelBagItem>().IniChancelBagItem(null, nowShowType);
        }

        if (nowShowType == 0)
        {
            ButtonManyFenjie.gameObject.SetActive(true);
            ButtonOneCancel.gameObject.SetActive(false);
            ButtonOneFenjie.gameObject.SetActive(false);
            // Greys the batch-decompose button when the bag is empty; the click handler itself
            // also refuses to act on an empty bag.
            if(indexNum == 0)
            {
                ButtonManyFenjie.GetComponent<Image>().material = Util.LoadResource<UnityEngine.Material>("Materials/ImageGray");
            }else
            {
                ButtonManyFenjie.GetComponent<Image>().material = null;
            }

        }
        else
        {
            ButtonManyFenjie.gameObject.SetActive(false);
            ButtonOneCancel.gameObject.SetActive(true);
            ButtonOneFenjie.gameObject.SetActive(true);
        }
        InitRight();
    }

    /// <summary>
    /// Toggles the same buttons as the end of InitLeftBag but leaves the grey material unchanged,
    /// so it is used when only the mode switches.
    /// </summary>
    void SetLeftBtnsStatus()
    {
        if(nowShowType==0)
        {
            ButtonManyFenjie.gameObject.SetActive(true);
            ButtonOneCancel.gameObject.SetActive(false);
            ButtonOneFenjie.gameObject.SetActive(false);
        }
        else
        {
            ButtonManyFenjie.gameObject.SetActive(false);
            ButtonOneCancel.gameObject.SetActive(true);
            ButtonOneFenjie.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Reads the selection again from ChancelManager each time, so a stale mOneSelectedID simply
    /// shows the empty state.
    /// </summary>
    void InitRight()
    {
        ChancelData cD = null;
        if (Singleton<ChancelManager>.GetInstance().GetChancelDatas().ContainsKey((uint)mOneSelectedID))
        {
            cD = Singleton<ChancelManager>.GetInstance().GetChancelDatas()[(uint)mOneSelectedID];
        }
        if (nowShowType==0)
        {
            OneContainer.gameObject.SetActive(true);
            MoreContainer.gameObject.SetActive(false);
            if (cD != null)
            {
                NoneContainer.gameObject.SetActive(false);
                HaveContainer.gameObject.SetActive(true);
                ImageSelectedChancelQulity.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)cD.GetGrade());
                ImageSelectedChancelIcon.spriteName = cD.GetChancelIcon();
                TextSelectedChancellName.text = cD.GetChancelName();
                TextSelectedChancelQuality.text = UIHellper.GetStrQualityNameOnGrade((QualityEnum)cD.GetGrade());
                TextSelectedChancelDes.text = cD.GetChancelDes();
                // Clears every attribute line first so that lines left over from a seal with more
                // properties do not remain; then fills one line per property in order.
                for(int i = 0;i<TextAtributes.Length;i++)
                {
                    TextAtributes[i].text = "";
                }
                for(int i = 0;i<cD.property.Count;i++)
                {
                    TextAtributes[i].text = cD.GetImpactDes()[i];
                }
                ButtonOneFenjieRight.GetComponent<Image>().material = null;
            }        
            else
            {
                NoneContainer.gameObject.SetActive(true);
                HaveContainer.gameObject.SetActive(false);
                // Only the look is greyed here; OnButtonOneFenjieRightClick does its own check for
                // a valid selection.
                ButtonOneFenjieRight.GetComponent<Image>().material = Util.LoadResource<UnityEngine.Material>("Materials/ImageGray");
            }
        }
        else
        {
            OneContainer.gameObject.SetActive(false);
            MoreContainer.gameObject.SetActive(true);
            // Sums rewards across all selected seals, keyed by item id. If seal A yields item 5 ×2
            // and seal B yields item 5 ×3, the result is a single entry 5 → 5. Uids no longer in
            // the bag are skipped.
            Dictionary<int, int> tDic = new Dictionary<int, int>();
            for(int i = 0;i<mManySelectedIds.Count;i++)
            {
                if(Singleton<ChancelManager>.GetInstance().GetChancelDatas().ContainsKey(mManySelectedIds[i]))
                {
                    ChancelData della = Singleton<ChancelManager>.GetInstance().GetChancelDatas()[mManySelectedIds[i]];
                    int[] getid = Singleton<TableDataManager>.GetInstance().jiangyinTable.GetIntArray((int)della.data_id, "getitem_id");
                    int[] getnum = Singleton<TableDataManager>.GetInstance().jiangyinTable.GetIntArray((int)della.data_id, "getitem_num");
                    // getitem_id and getitem_num are read as parallel arrays, pairing each id with
                    // the count at the same index.
                    for (int j = 0; j < getid.Length; j++)
                    {
                        if (tDic.ContainsKey(getid[j]))
                        {
                            tDic[getid[j]] = tDic[getid[j]] + getnum[j];
                        }
                        else
                        {
                            tDic.Add(getid[j], getnum[j]);
                        }
                    }
                }
            }
            CleanRightGrid();
            Dictionary<int, int>.Enumerator enumer =  tDic.GetEnumerator();
            GameObject go =  Util.LoadResource<GameObject>("Prefab/Control/ChanceDesposeGetItem");
            while (enumer.MoveNext())
            {
                GameObject go2 = (GameObject)GameObject.Instantiate(go);
                go2.transform.SetParent(ChanceDesposeGetGridRoot);
                go2.transform.localScale = Vector3.one;
                go2.transform.localPosition = Vector3.zero;
                go2.GetComponent<ChanceDesposeGetItem>().InitChanceDesposeGetItem(enumer.Current);
            }
        }
    }

    /// <summary>
    /// Switches to multi-select with an empty selection. Broadcasting the mode and the empty list
    /// lets the grid items change their display and clear their marks.
    /// </summary>
    void OnButtonManyFenjieClick(GameObject go, PointerEventData eventData)
    {
        if(Singleton<ChancelManager>.GetInstance().GetChancelDatas().Count==0)
        {
            return;
        }
        nowShowType = 1;
        mManySelectedIds.Clear();
        Messenger.Broadcast<int>("Chancel_SetShowBagType", nowShowType);
        Messenger.Broadcast<List<uint>>("Chancel_Bag_Select_Many_For_Sure", mManySelectedIds);
        InitRight();

        SetLeftBtnsStatus();
    }

    /// <summary>
    /// Leaves multi-select and discards the picked uids; the single selection in mOneSelectedID is
    /// kept.
    /// </summary>
    void OnButtonOneCancelClick(GameObject go, PointerEventData eventData)
    {
        nowShowType = 0;
        mManySelectedIds.Clear();
        Messenger.Broadcast<int>("Chancel_SetShowBagType", nowShowType);
        InitRight();
        SetLeftBtnsStatus();
    }

    /// <summary>
    /// Decomposes the single selected seal, but only when its ifUseInPlatform is 0. Any other value
    /// shows an alert instead, and nothing is sent while nothing valid is selected.
    /// </summary>
    void OnButtonOneFenjieRightClick(GameObject go, PointerEventData eventData)
    {
        if(mOneSelectedID != -1)
        {
            if(Singleton<ChancelManager>.GetInstance().GetChancelDatas().ContainsKey((uint)mOneSelectedID))
            {
                if(Singleton<ChancelManager>.GetInstance().GetChancelDatas()[(uint)mOneSelectedID].ifUseInPlatform == 0)
                {
                    msg_c2g_coc_seal_decompose msg = new msg_c2g_coc_seal_decompose();
                    // The screen stays locked until OnCocSealDecomposeResponse runs.
                    Singleton<LockCanvasManager>.GetInstance().LockScreen();
                    msg.guid = Singleton<PlayerManager>.GetInstance().Guid;
                    msg.seal_uid.Add((uint)mOneSelectedID);
                    NetController.Send<msg_c2g_coc_seal_decompose>(12372, msg);
                }else
                {
                    MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Common.Base.Lang.GetUIString(219222), MessageAlertType.CENTRE);
                }
                
            }
        }      
    }

    /// <summary>
    /// Unlocks the screen before checking the result, so a failed request also releases it. Failure
    /// leaves the bag and the selections unchanged.
    /// </summary>
    void OnCocSealDecomposeResponse(object sender, EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_coc_seal_decompose msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_coc_seal_decompose>();
        if (msg.result == ErrorCode.Success)
        {
            Singleton<ChancelManager>.GetInstance().Oncoc_seal_decompose(msg);
            mManySelectedIds.Clear();
            // nowShowType is left unchanged here, so after a batch decompose the panel stays in
            // multi-select mode with an empty selection.
            InitLeftBag();

            Queue<GetObj> q = UIHellper.GetDataQueue(msg.add_item, msg.add_res);
            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(q);
        }
    }

    /// <summary>
    /// Sends every picked uid in one request; with nothing picked it does nothing and the screen is
    /// not locked.
    /// </summary>
    void OnButtonOneFenjieClick(GameObject go, PointerEventData eventData)
    {
        if(mManySelectedIds.Count > 0)
        {
            msg_c2g_coc_seal_decompose msg = new msg_c2g_coc_seal_decompose();
            Singleton<LockCanvasManager>.GetInstance().LockScreen();
            msg.guid = Singleton<PlayerManager>.GetInstance().Guid;
            for(int i = 0;i<mManySelectedIds.Count;i++)
            {
                msg.seal_uid.Add(mManySelectedIds[i]);
            }
            NetController.Send<msg_c2g_coc_seal_decompose>(12372, msg);
        }
    }

    /// <summary>
    /// Only objects carrying ChancelBagItem are destroyed, which includes the padding cells.
    /// </summary>
    void CleanGrid()
    {
        ChancelBagItem[] giArr = this.GridRoot.GetComponentsInChildren<ChancelBagItem>();
        foreach (ChancelBagItem gi in giArr)
        {
            GameObject.Destroy(gi.gameObject);
        }
    }

    void CleanRightGrid()
    {
        ChanceDesposeGetItem[] giArr = this.ChanceDesposeGetGridRoot.GetComponentsInChildren<ChanceDesposeGetItem>();
        foreach (ChanceDesposeGetItem gi in giArr)
        {
            GameObject.Destroy(gi.gameObject);
        }
    }

    /// <summary>
    /// Toggles membership: a first click adds the uid and a second removes it. Uids not found in
    /// ChancelManager are ignored without any broadcast.
    /// </summary>
    void OnManyItemSelected(int pID)
    {
        if(Singleton<ChancelManager>.GetInstance().GetChancelDatas().ContainsKey((uint)pID))
        {
            if(mManySelectedIds.Contains((uint)pID))
            {
                mManySelectedIds.Remove((uint)pID);

            }else
            {
                mManySelectedIds.Add((uint)pID); 
            }
            Messenger.Broadcast<List<uint>>("Chancel_Bag_Select_Many_For_Sure", mManySelectedIds);
            InitRight();
        }
    }

    /// <summary>
    /// Stores the selection only if the seal still exists, then echoes it back so the grid items
    /// can show which one is selected.
    /// </summary>
    void OnOneItemSelected(int pID)
    {
        if(Singleton<ChancelManager>.GetInstance().GetChancelDatas().ContainsKey((uint)pID))
        {
            mOneSelectedID = pID;
            Messenger.Broadcast<int>("Chancel_Bag_Select_One_For_Sure", mOneSelectedID);
            InitRight();
        }
    }

}
