/*
 * The monthly sign-in panel. When opened, it compares the stored sign-in date with the server's
 * current day. If they differ, it requests fresh data (11600) and rebuilds on reply 21600;
 * otherwise it rebuilds from cached data. A rebuild removes old cells and spawns one cell per day
 * of the current month through a coroutine. Pressing the next unsigned day, while today is
 * unsigned, sends a sign-in (11601). Its reply, 21601, grants the rewards, updates SignInManager,
 * broadcasts SIGNIN_RESULT and rebuilds. Other presses show an info tooltip that a release hides.
 * The screen stays locked from each request until its reply.
 */
using UnityEngine;
using UnityEngine.UI;
using NetProto;
using Common.Base;
using Common.Tools;

public class UISignInList : UIPanel
{
    public GameObject ListContainer;

    public Button BtSingIn;

    public Button BtColse;

    public Text SignInTitle;

    public Text TextHaveSignDays;

    public GameObject ItemInformationPanel;

    public RectTransform rImageShowTipBg;

    public Text TextShowName;

    public Text TextShowRemark;


    void Start ()
    {
        // Registered for the object's lifetime, not per open, and removed in OnDestroy.
        NetMsgQueue.AddHandler(21600, OnLoadSignInResponse);
        NetMsgQueue.AddHandler(21601, OnSignInResponse);
    }

    void OnDestroy ()
    {
        NetMsgQueue.RemoveHandler(21600, OnLoadSignInResponse);
        NetMsgQueue.RemoveHandler(21601, OnSignInResponse);
    }
    protected override void OnOpenPanel()
    {

        // Server time is in milliseconds and is divided by 1000 into seconds before conversion.
        System.DateTime pTime = Util.GetDateTimeFromServerTimeStamps((long)ServerTimer.GetInstance().GetServerTime() / 1000);
        // Only the day of the month is compared.
        if(SignInManager.GetInstance().Date.Day != pTime.Day)
        {
            SendLoadSignData();
        }
        else
        {
            InitSignItems();
            
        }
    }

    protected override void OnClosePanel()
    {
        //close
        SignInItems[] items = ListContainer.GetComponentsInChildren<SignInItems>();
        // Destroy takes effect at the end of the frame; the panel then broadcasts so the sign-in
        // red point is refreshed.
        foreach(SignInItems item in items)
        {
            Destroy(item.gameObject);
        }

        Messenger.Broadcast("RED_POINT_SIGN_CHANGE");
    }

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(BtColse.gameObject, ClosePanel);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(BtColse.gameObject, null);
    }

    private void SendSignInMsg()
    {
        // Locks input until OnSignInResponse unlocks it.
        LockCanvasManager.GetInstance().LockScreen();
        msg_c2g_sign_result proto = new msg_c2g_sign_result();
        proto.charguid = PlayerManager.GetInstance().Guid;
        NetController.Send<msg_c2g_sign_result>(11601, proto, true);
    }

    private void OnSignInResponse(object sender, System.EventArgs pk)
    {
        // Unlocks before checking the result, so a failed sign-in also frees the screen.
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_sign_result pCallback = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_sign_result>();
        if (pCallback.result == (int)Result.RESULT_OK)
        {
            // add_hero may be null or empty, and heroes are added only when present.
            if(pCallback.add_hero!=null && pCallback.add_hero.Count>0)
            {
                ArmyHeroManager.GetInstance().AddHero(pCallback.add_hero, FirebaseAnalytics.Param.sign_result);
            }
            PlayerManager.GetInstance().SetMoney(pCallback.money, FirebaseAnalytics.Param.sign_result, 0);
            for (int i = 0; i < pCallback.add_item.Count; i++)
            {
                // Each granted item has its count increased and its new flag copied from the
                // reply.
                ItemManager.GetInstance().GetSpecialItem(pCallback.add_item[i].itemid).AddItemCount((int)pCallback.add_item[i].count);
                ItemManager.GetInstance().GetSpecialItem(pCallback.add_item[i].itemid).isNesItem = pCallback.add_item[i].isnew;
            }
            // Items, money and heroes are gathered in that order into one queue for the reward
            // display.
            System.Collections.Generic.Queue<GetObj> items = UIHellper.GetDataQueue(new object[]
                {
                    pCallback.add_item,
                    pCallback.add_money,
                    pCallback.add_hero
                }
            );

            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(items, null);

            // Setting TodayFlag to 1 stops the next cell from sending another sign-in and removes
            // its glow on rebuild.
            SignInManager.GetInstance().TodayFlag = 1;
            SignInManager.GetInstance().SignDays = (int)pCallback.sign_day;
            // Cells listening for this count cover the one whose index equals the new sign day.
            Messenger.Broadcast<int>("SIGNIN_RESULT", SignInManager.GetInstance().SignDays);
            TextHaveSignDays.text = SignInManager.GetInstance().SignDays.ToString();
            InitSignItems();
        }

    }

    private void SendLoadSignData()
    {
        LockCanvasManager.GetInstance().LockScreen();
        msg_c2g_sign_load proto = new msg_c2g_sign_load();
        proto.charguid = PlayerManager.GetInstance().Guid;
        NetController.Send<msg_c2g_sign_load>(11600, proto, true);
    }

    private void OnLoadSignInResponse(object sender, System.EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_sign_load pCallback = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_sign_load>();
        // The manager is refilled from the server reply before the cells are rebuilt from it.
        SignInManager.GetInstance().InitDatasFromServer(pCallback);
        //show all icon
        InitSignItems();
    }

    /// <summary>
    /// 初始化Items
    /// </summary>
    private void InitSignItems()
    {
        GameObject temps = Util.LoadResource<GameObject>("Prefab/Control/SignInItems");
        SignInItems[] itemsComponenets = ListContainer.GetComponentsInChildren<SignInItems>();
        foreach (SignInItems item in itemsComponenets)
        {
            // DestroyImmediate removes old cells at once, so they are gone before new cells are
            // added under the same container.
            Object.DestroyImmediate(item.gameObject);
        }

        // Stops any spawn still running, so two quick rebuilds do not both add cells.
        StopAllCoroutines();

        System.Collections.Generic.List<SignInData> curMouseData = SignInManager.GetInstance().GetCurMonthsSignInList();

        StartCoroutine(IEHeroListLoadForBase(curMouseData, temps));
        TextHaveSignDays.text = SignInManager.GetInstance().SignDays.ToString();

        // The localized string is split on '|' into month names; Month 1 to 12 maps to index 0 to
        // 11, so it needs at least 12 parts.
        string[] str = (Lang.GetUIString(210401)).Split('|');
       
        SignInTitle.text = str[SignInManager.GetInstance().Date.Month - 1];

    }

    private void OnItemClick(Vector3 pos, SignInData pSignInData, int pIndex, bool ifShow)
    {
   
        // A press on the next unsigned day, while today is unsigned, signs in instead of showing a
        // tip. A release on that cell falls through and hides the tip.
        if (SignInManager.GetInstance().TodayFlag != 1 && pIndex == (SignInManager.GetInstance().SignDays + 1))
        {
            if(ifShow)
            {
                SendSignInMsg();
                return;
            }
        }

        if (ifShow)
        {
            TextShowName.text = pSignInData.name;
            TextShowRemark.text = pSignInData.remark;
            ItemInformationPanel.transform.position = pos;
            ItemInformationPanel.gameObject.SetActive(true);

            // The tip background is sized to the remark's height plus 30. It is measured again
            // after 0.03 s and 0.1 s so it follows the text's height once layout has run.
            rImageShowTipBg.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, TextShowRemark.GetComponent<RectTransform>().rect.height+30);

            Invoke("SetInfosKuang", 0.03f);
            Invoke("SetInfosKuang", 0.1f);

        }
        else
        {
            ItemInformationPanel.gameObject.SetActive(false);
        }
    }

    void SetInfosKuang()
    {
        rImageShowTipBg.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, TextShowRemark.GetComponent<RectTransform>().rect.height + 30);
    }

    System.Collections.IEnumerator IEHeroListLoadForBase(System.Collections.Generic.List<SignInData> newlist, GameObject temps)
    {
        for (int i = 0; i < newlist.Count; i++)
        {
            // One cell every 0.01 s; i + 1 gives the 1-based day index that SignInItems compares
            // with SignDays.
            var clone = GameObject.Instantiate(temps) as GameObject;
            clone.transform.SetParent(ListContainer.transform);
            clone.transform.localScale = Vector3.one;
            clone.transform.localPosition = Vector3.zero;
            clone.transform.localRotation = Quaternion.identity;
            // The name carries the data id so each cell can be told apart in the hierarchy.
            clone.name = "SignInItem" + newlist[i].dataID;

            clone.GetComponent<SignInItems>().InitData(newlist[i], i + 1, OnItemClick);
            yield return new WaitForSeconds(0.01f);
        }
        yield return null;

    }
}
