/*
 * A dialog that revives a dead captain at a cost in a special item. Init shows the cost and owned
 * count and stores an optional cancel callback. OnEnable binds both buttons and the handler for
 * reply 20903, and OnDisable unbinds them, so replies are only handled while the panel is shown.
 * The revive button sends request 10903 with the player guid and the captain's id. On a successful
 * reply, the captain is marked alive, the item is deducted and change messages are broadcast. The
 * panel closes and asks the captain panel to close on any reply.
 */
using Common.Base;
using Common.Tools;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
   
public class ResurrectionCommandPanel : MonoBehaviour
{


    public AtlasImage ResIcon;
    public GameObject mCloseBtn;
    public GameObject mResurrectBtn;
    public UnityEngine.UI.Text mValueText;
    public UnityEngine.UI.Text mNumText;
	private CommanderHeroData mCaptainData;
    private Callback mCancelCallBack;
    // Use this for initialization
    void Start ()
    {
    }
    void OnEnable()
    {
        EventTriggerManager.SetClickHandler(mCloseBtn, CloseBtnClick);
        EventTriggerManager.SetClickHandler(mResurrectBtn, mResurrectBtnClick);

        NetMsgQueue.AddHandler(20903, OnReliveCallBack);
    }
    void OnDisable()
    {
        EventTriggerManager.SetClickHandler(mCloseBtn, null);
        EventTriggerManager.SetClickHandler(mResurrectBtn, null);
        NetMsgQueue.RemoveHandler(20903, OnReliveCallBack);
    }

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Must run before either button is used, since both the cost display and the request read
	/// mCaptainData.
	/// </summary>
	public void Init(CommanderHeroData data,Callback pCancelCallBack = null)
	{
        ResIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
        ResIcon.spriteName = "goods_xiaohao_mlzy02";
        mCaptainData = data;
        mCancelCallBack = pCancelCallBack;
        // The localized format string receives the item cost as its first argument.
        mValueText.text = string.Format(Lang.GetUIString(211211), mCaptainData.RebornCostItemAmount);
 
        // Shows cost over owned; e.g. a cost of 2 with 5 owned gives "2/5".
        mNumText.text = string.Format("{0}/{1}", mCaptainData.RebornCostItemAmount,ItemManager.GetInstance().GetSpecialItem(mCaptainData.RebornCostItemID).GetItemCount());
   
    }

    public void CloseBtnClick(GameObject go, PointerEventData eventData)
    {
        this.gameObject.SetActive(false);
        if (mCancelCallBack != null)
        {
            mCancelCallBack();
            // The callback is cleared after one call, so closing twice does not run it twice.
            mCancelCallBack = null;
        }
    }
    public void mResurrectBtnClick(GameObject go, PointerEventData eventData) 
    {
        SendResurrect();
    }

    /// <summary>
	/// 发送复活信息
	/// </summary>
	public void SendResurrect()
	{
        msg_c2g_captain_recover_speed proto = new msg_c2g_captain_recover_speed();
        proto.guid = PlayerManager.GetInstance().Guid;
        // The captain's heroID is cast to uint to fit the protocol field.
        proto.dataid = (uint)mCaptainData.heroID;
        NetController.Send<msg_c2g_captain_recover_speed>(10903, proto, true);
    }
    /// <summary>
    /// 收到复活消息
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="pk"></param>
    void OnReliveCallBack(object sender, System.EventArgs pk)
    {
        msg_g2c_captain_recover_speed pCallback = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_captain_recover_speed>();
        // Local state changes only after the server confirms success.
        if (pCallback.result == (int)Result.RESULT_OK)
        {
            mCaptainData.ifAlive = true;
            mCaptainData.diedTime = 0;
            ItemData pitem = ItemManager.GetInstance().GetSpecialItem(mCaptainData.RebornCostItemID);
            // Deducts locally the same amount the server charged, so the item count matches
            // without reloading.
            pitem.ReduceItemCount(mCaptainData.RebornCostItemAmount);
            Messenger.Broadcast<int>("CAPTAIN_DATA_CHANGE", mCaptainData.heroID);
            Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
        }
        // Hides the panel and closes the captain panel whether or not the revive succeeded.
        this.gameObject.SetActive(false);
        Messenger.Broadcast<SquadCanvasSonPanels, PanelOperation>("SQUAD_CANVAS_PANEL_CONTROL", SquadCanvasSonPanels.captainPanel, PanelOperation.OnClose);
    }
}
