/*
 * One cell of the promotion shop grid. Init fills in the name, quality frame, icon and price from
 * a goods record, and grays the button when the stock is 0. Clicking the button broadcasts the
 * record on SET_SHOP_CUR_GOODS so the shop view can open its buy panel; sold-out cells ignore
 * clicks.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;
using Common.Base;
using UnityEngine.EventSystems;
public class XSGMItem : MonoBehaviour
{
    public Image mOkBtn;
    public AtlasImage mFream;
    public AtlasImage mItemIcon;
    public AtlasImage mCostType;
    public Text mName;
    public Text mNum;
    public Text mPrice;
    ShoppongMalItemData mData;
    void Start()
    {
        EventTriggerManager.SetClickHandler(mOkBtn.gameObject, OnClickItem);
    }

    void Update()
    {

    }
    void OnClickItem(GameObject go, PointerEventData eventData)
    {
        // Sold-out cells send nothing, which matches the gray button that Init sets.
        if (mData.Num == 0)
        {
            return;
        }
        Messenger.Broadcast<ShoppongMalItemData>("SET_SHOP_CUR_GOODS", mData);
    }
    public void Init(ShoppongMalItemData data)
    {
        mData = data;
        mName.text = mData.Name;
        mFream.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mData.Quality);
        mItemIcon.atlas = Singleton<AtlasManager>.GetInstance().GetAtlas(string.Format("{0}", mData.AtlasName));
        mItemIcon.spriteName = mData.IconPath;
        UpdataCostNum();
        // With stock, the cell shows the count and clears the gray; with none, it shows 0 and
        // loads the gray material.
        if (mData.Num > 0)
        {
            mNum.gameObject.SetActive(true);
            mNum.text = string.Format(Lang.GetUIString(18962), mData.Num);
            mOkBtn.material = null;
        }
        else
        {
            mNum.text = string.Format(Lang.GetUIString(18962), 0);
            mOkBtn.material = Util.LoadResource<Material>(string.Format("Materials/ImageGray"));
        }
    }

    public void UpdataCostNum()
    {
        mPrice.text = mData.CostNum.ToString();
    }
    string _GetCostImgName(int type)
    {
        string name = Singleton<TableDataManager>.GetInstance().resource.GetString(type, "icon");
        return name;
    }
}
