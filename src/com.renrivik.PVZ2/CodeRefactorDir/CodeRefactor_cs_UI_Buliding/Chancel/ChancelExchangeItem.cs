/*
 * One shop entry for buying a seal. InitChancelExchangeItem stores the item and its buy callback,
 * then fills the name, quality frame, atlas icon, description and the cost icon from the resource
 * table. UpdataCostNum compares CostNum with the player's money of the item's CostType. It shows a
 * plain number and a normal button when affordable, and red text with a gray button otherwise. The
 * buy click runs the same check again and calls the callback only when it passes.
 */
using Common.Base;
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;

public class ChancelExchangeItem : MonoBehaviour {

    public AtlasImage ImageChanelQuality;
    public AtlasImage ImageChancelIcon;
    public Text TextChancelName;
    public Text TextChancelQuality;
    public AtlasImage ImageResIcon;
    public Text TextCostRes;
    public Text TextChancelDes;
    public Button ButtonBuy;


    ShoppongMalItemData mShowItemData;
    Callback<ShoppongMalItemData> mBuyFunc;
	// Use this for initialization
	void Start () 
    {
        EventTriggerManager.SetClickHandler(ButtonBuy.gameObject, OnButtonBuyClick);
	}

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(ButtonBuy.gameObject, null);
    }

    public void InitChancelExchangeItem(ShoppongMalItemData pShowItemData, Callback<ShoppongMalItemData> pBuyFunc)
    {
        mShowItemData = pShowItemData;
        mBuyFunc = pBuyFunc;

        if (mShowItemData != null)
        {
            TextChancelName.text = mShowItemData.Name;
            ImageChanelQuality.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mShowItemData.Quality);
            TextChancelQuality.text = UIHellper.GetStrQualityNameOnGrade((QualityEnum)mShowItemData.Quality);
            ImageChancelIcon.atlas = Common.Base.Singleton<AtlasManager>.GetInstance().GetAtlas(string.Format("{0}", mShowItemData.AtlasName));
            ImageChancelIcon.spriteName = mShowItemData.IconPath;
            UpdataCostNum();
            ImageResIcon.spriteName = _GetCostImgName(mShowItemData.CostType);
            TextChancelDes.text = mShowItemData.Represent;
        }
    }

    void OnButtonBuyClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Checks the balance at click time, so a button drawn as affordable earlier does nothing
        // if the money has since dropped below CostNum.
        if (mShowItemData.CostNum <= Common.Base.Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)mShowItemData.CostType))
        {
            mBuyFunc(mShowItemData);
        }
    }

    /// <summary>
    /// Public so the owner can redraw the cost state after balances change; requires
    /// InitChancelExchangeItem to have set mShowItemData.
    /// </summary>
    public void UpdataCostNum()
    {
        if (mShowItemData.CostNum <= Common.Base.Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)mShowItemData.CostType))
        {
            TextCostRes.text = mShowItemData.CostNum.ToString();
            // A null material returns the button image to its default look.
            ButtonBuy.GetComponent<Image>().material = null;
        }
        else 
        {
            // A rich-text color tag paints an unaffordable cost red.
            TextCostRes.text = string.Format("<color=#DC0A0AFF>{0}</color>", mShowItemData.CostNum);
            ButtonBuy.GetComponent<Image>().material = Util.LoadResource<Material>("Materials/ImageGray");
        }
    }

    string _GetCostImgName(int type)
    {
        // CostType is used as the row id, and its icon column gives the cost sprite name.
        string aImageName = Common.Base.Singleton<TableDataManager>.GetInstance().resource.GetString(type, "icon");
        return aImageName;
    }
}
