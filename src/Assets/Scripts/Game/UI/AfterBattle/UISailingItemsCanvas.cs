/*
 * Runs a sell dialog for one item stack. The player picks a quantity from 1 up to the owned count,
 * and the dialog shows that quantity times the unit price. InitItemData must run before any button
 * is used, because every handler reads mItemData and sellCount. OK locks the screen, registers a
 * handler for message 20400 and sends message 10400. The response handler unregisters itself,
 * updates money and the stored item count, and asks the warehouse to refresh. It then closes the
 * panel if none of the item is left, or rebuilds the dialog at quantity 1.
 */
using Common.Tools;
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UISailingItemsCanvas : UIPanel
{
    ItemData mItemData;

    public Common.Tools.AtlasImage ImageObjIcon;
    public Common.Tools.AtlasImage ImageObjBg;
    public Text TextObjName;
    public Text TextObjCount;
    public Image ImageFrontBg;

    public GameObject goSalePriceBG;
    public Text TextSaledPrice;

    public GameObject goSaleGetBG;
    public Text TextSaleGetCount;

    public Text TextInputNum;
    public Text TextItemDes;
    public Text TextChooseCountPromt;
    public GameObject ButtonPlus;
    public GameObject ButtonReduce;
    public GameObject ButtonMax;
    public GameObject goCancleBtn;
    public GameObject goOkBtn;

	/// <summary>
	/// Quantity to sell: 1 after InitItemData, changed only by the plus, reduce and max handlers,
	/// and set to 0 when the panel closes.
	/// </summary>
	int sellCount;

	bool isPlusButtonPressed  = false;
	bool isReduceButtonPressed  = false;

    int mCurType;

    public void InitItemData(ItemData data)
    {
		sellCount = 1;

        mItemData = data;
        ImageObjIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
        ImageObjIcon.spriteName = mItemData.icon;
        ImageObjBg.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum._CommonIcon);
        ImageObjBg.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mItemData.quality);

        TextObjName.text = mItemData.name;
        TextObjCount.text = mItemData.GetItemCount().ToString();

        // Shows the total price, not the unit price: with price 50 and sellCount 3 the text reads
        // "150".
        TextSaledPrice.text = (sellCount*mItemData.price).ToString();

        // Shown as chosen/owned; with 1 chosen out of 12 owned this reads "1/12".
        TextInputNum.text = sellCount.ToString() +"/"+mItemData.GetItemCount();
        TextItemDes.text = mItemData.remarks;

        SetThreeBtns();
    }

    public void OnPlusButtonClick(GameObject obj ,UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (sellCount < mItemData.GetItemCount())
        {
            isPlusButtonPressed  = true;
        }
    }

    public void OnReduceButtonClick(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (sellCount >0)
        {
            isReduceButtonPressed  = true;
        }
    }

	public void OnMaxButtonClick ()
	{
        sellCount = mItemData.GetItemCount();
		TextInputNum.text = sellCount.ToString() +"/"+mItemData.GetItemCount();
        TextSaledPrice.text = (sellCount*mItemData.price).ToString();
		SetThreeBtns ();
	}

    /// <summary>
    /// Steps the quantity on pointer-up and stops at the owned count, then refreshes both texts and
    /// the button tint.
    /// </summary>
    public void OnPlusButtonUp(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (sellCount <mItemData.GetItemCount())
        {
            sellCount++;
            TextInputNum.text = sellCount.ToString()+"/"+mItemData.GetItemCount(); 
            TextSaledPrice.text = (sellCount*mItemData.price).ToString();
            SetThreeBtns();
        }
    }

    public void OnReduceButtonUp(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // The lower bound is 1, so a press of reduce at quantity 1 does nothing.
        if (sellCount >1)
        {
            sellCount--;
            TextInputNum.text = sellCount.ToString()+"/"+mItemData.GetItemCount();
            TextSaledPrice.text = (sellCount*mItemData.price).ToString();
            SetThreeBtns();
        }
    }

	/// <summary>
	/// Tints the buttons from the current quantity: Max and Plus turn gray once sellCount reaches
	/// the owned count, and Reduce turns gray at 1. With 5 owned and sellCount 5, only Reduce stays
	/// normal.
	/// </summary>
	void SetThreeBtns()
	{
		int maxNum = GetMaxNum ();
		int minNum = 1;
		Util.SetMaterialNormalOrGray (ButtonMax.gameObject, maxNum > sellCount);
		Util.SetMaterialNormalOrGray (ButtonPlus.gameObject, maxNum > sellCount);
		Util.SetMaterialNormalOrGray (ButtonReduce.gameObject, minNum < sellCount);
	}

	int GetMaxNum()
	{
        return mItemData.GetItemCount();
    }

    public void OnOkClick(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {

        // The handler is added on each OK press and removed in OnSellItemsResponse, and the screen
        // stays locked until that response arrives.
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
        NetMsgQueue.AddHandler(20400, OnSellItemsResponse);

        NetProto.msg_c2g_items_sale send = new NetProto.msg_c2g_items_sale();
        send.guid = Singleton<PlayerManager>.GetInstance().Guid;
        NetProto.msg_item it = new NetProto.msg_item();
        it.itemid = mItemData.itemID;
        it.isnew = false;
        // The count goes into the request as uint, taken from the sellCount shown when OK was
        // pressed.
        it.count = (uint)sellCount;
        send.item = it;

        NetController.Send(10400, send, true);
    }

    public void OnSellItemsResponse(object sender, System.EventArgs pk)
    {
        // Unlocking and unregistering happen before the result is checked, so a failed sale also
        // frees the screen and drops the handler.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        NetMsgQueue.RemoveHandler(20400, OnSellItemsResponse);
        var package = (pk as EventArgsNetPackage).package;
        msg_g2c_items_sale data = package.GetProtoData<msg_g2c_items_sale>();
        if (data.result == msg_g2c_items_sale.status.success)
        {
            if (data.itemid == mItemData.itemID)
            {
                Singleton<PlayerManager>.GetInstance().SetMoney(data.money, FirebaseAnalytics.Param.items_sale, data.itemid);
                ItemData itemdata = Singleton<ItemManager>.GetInstance().GetSpecialItem(data.itemid);
                // The stored count is reduced by the local sellCount; the response's own count is
                // not used here.
                itemdata.ReduceItemCount(sellCount);

                Messenger.Broadcast<ItemType[]>("REFRESH_WAREHOUSE",new ItemType[1]);

                //如果都没有的话，则关闭当前面板
                if(mItemData.GetItemCount() == 0)
                {
                    ClosePanel(null,null);
                }
                else
                {
                    // Another sale is possible, so InitItemData resets the quantity to 1 and
                    // redraws every text from the updated count.
                    InitItemData(mItemData);
                }
            }
        }

    }

    void Start()
    {
        // Plus and reduce act on pointer-up, while cancel, OK and a press on the panel root act on
        // pointer-down.
        EventTriggerManager.SetUpHandler(ButtonPlus, OnPlusButtonUp);
        EventTriggerManager.SetUpHandler(ButtonReduce, OnReduceButtonUp);
        EventTriggerManager.SetDownHandler(goCancleBtn, ClosePanel);
        EventTriggerManager.SetDownHandler(goOkBtn, OnOkClick);
        EventTriggerManager.SetDownHandler(gameObject, ClosePanel);
        // ImageFrontBg gets a pointer-down handler of its own that does nothing, alongside the
        // root's close handler.
        EventTriggerManager.SetDownHandler(ImageFrontBg.gameObject, FuncEmpty);
    }

    void FuncEmpty(GameObject go,PointerEventData eventData)
    {
    }

    void OnDestroy()
    {
        // Passing null clears each handler registered in Start; this list has to match Start's
        // list.
        EventTriggerManager.SetUpHandler(ButtonPlus, null);
        EventTriggerManager.SetUpHandler(ButtonReduce, null);
        EventTriggerManager.SetDownHandler(goCancleBtn, null);
        EventTriggerManager.SetDownHandler(goOkBtn, null);
        EventTriggerManager.SetDownHandler(gameObject, null);
        EventTriggerManager.SetDownHandler(ImageFrontBg.gameObject, null);
    }

    protected override void OnClosePanel()
    {
        sellCount = 0 ;
    }
}
