/*
 * Shows one good in the shop list and turns a click on it into the SET_SHOP_CUR_GOODS broadcast,
 * which ShopCanvas answers by opening its buy panel. Init must run before any click or cost
 * update, since both read the stored data. The price turns red when the player's balance of the
 * cost resource is below it, and a sold-out good is greyed and ignores clicks.
 */
using UnityEngine;
using Common.Tools;
using UnityEngine.UI;
using Common.Base;
using UnityEngine.EventSystems;
using NetProto;

public class ShoppingMalItem : MonoBehaviour {

    //元素
    public AtlasImage mFreamImg;
    public AtlasImage mIconImg;
	public Text mCostNumText;
    public AtlasImage mCostTypeImg;
    public Text mNumText;
	public Text mName;
    public Image mBuyBtn;
    public AtlasImage mTypeImg;
    
    private ShoppongMalItemData mData;

	// Use this for initialization
	void Start () {
        EventTriggerManager.SetClickHandler(mBuyBtn.gameObject, OnClickItem);
        EventTriggerManager.SetClickHandler(mIconImg.gameObject, OnClickItem);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void OnClickItem(GameObject go, PointerEventData eventData)
    {
        // Goods with Num 0 send nothing, so the buy panel never opens for them.
        if (mData.Num == 0)
        {
            return;
        }
        Messenger.Broadcast<ShoppongMalItemData>("SET_SHOP_CUR_GOODS", mData);
    }

    //初始化
    public void Init(ShoppongMalItemData data)
    {
        mData = data;
        mName.text = mData.Name;
        mFreamImg.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mData.Quality);
        mIconImg.atlas = Singleton<AtlasManager>.GetInstance().GetAtlas(string.Format("{0}", mData.AtlasName));
        mIconImg.spriteName = mData.IconPath;
		UpdataCostNum();
        mCostTypeImg.spriteName = _GetCostImgName(mData.CostType);
        mTypeImg.spriteName = mData.mTypeImgName;

        // With stock left, the count is shown and the normal material restored. At 0 the button
        // turns grey and the count text is set to 0 without being activated.
        if (mData.Num > 0)
        {
            mNumText.gameObject.SetActive(true);
            mNumText.text = mData.Num.ToString();
            mBuyBtn.material =  null;
        }
        else
        {
            mNumText.text = "0";
            mBuyBtn.material =  Util.LoadResource<Material>("Materials/ImageGray");
        }
    }

	public void UpdataCostNum()
	{
        // CostType is read as a SourceType to look up the player's balance, and the price is shown
        // in red when it exceeds that balance.
        if (mData.CostNum <= Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)mData.CostType))
		{
			mCostNumText.text = mData.CostNum.ToString();
		}
		else
		{
			mCostNumText.text = string.Format("<color=#DC0A0AFF>{0}</color>", mData.CostNum);
		}
	}

    private string _GetCostImgName(int type)
    {
        string iconPath = Singleton<TableDataManager>.GetInstance().resource.GetString((int)type, "icon");
        return iconPath;
    }
}
