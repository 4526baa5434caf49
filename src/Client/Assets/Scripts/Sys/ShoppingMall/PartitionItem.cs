/*
 * Shows one shop section header and keeps section selection exclusive. A click broadcasts this
 * item, and every subscribed item shows its frame only when it is the one broadcast.
 */
using Common.Tools;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 每个购物分区的名字条
/// </summary>
public class PartitionItem : MonoBehaviour
{
    public Text NameText;  //名字的text
    public AtlasImage BgImg; //底图   
    public AtlasImage FreamImg;//背景图
    ShopData mData; //这个ui对应的数据



    // Use this for initialization
    void Start()
    {
        EventTriggerManager.SetClickHandler(gameObject, OnClickItem);
        // Each instance listens for the same event, which is what lets one click clear the frames
        // of all the other items.
        Messenger.AddListener<PartitionItem>("SET_SHOP_CUR_PARTITION", SetCurItem);
    }

    // Update is called once per frame
    void Update()
    {

    }

    //设置当前Item是被选中的
    public void SetCurItem(PartitionItem curitem)
    {
        if (curitem == this)
        {
            FreamImg.gameObject.SetActive(true);
        }
        else
        {
            // The null check lets items whose frame reference isn't set ignore the broadcast.
            if (FreamImg != null)
                FreamImg.gameObject.SetActive(false);
        }
    }


    void OnClickItem(GameObject go, PointerEventData eventData)
    {
        Messenger.Broadcast<PartitionItem>("SET_SHOP_CUR_PARTITION", this);

    }

    //初始化 
    public void Init(ShopData data)
    {
        mData = data;
        NameText.text = mData.ShopName;
        // On Init, the frame starts visible only for the section matching the mall manager's
        // current ClickType.
        if (mData.mID == ShoppingMalManager.GetInstance().ClickType)
        {
            FreamImg.gameObject.SetActive(true);
        }
        else
        {
            FreamImg.gameObject.SetActive(false);
        }
        BgImg.spriteName = _GetBGName(mData.mID);
    }

    public int GetId()
    {
        return mData.mID;
    }
    /// <summary>
    /// Ids with no matching case return an empty sprite name.
    /// </summary>
    string _GetBGName(int id)
    {
        string bgname = string.Empty;
        switch (id)
        {
            case (int)ShopType.Normal:
                bgname = "button_zszq";
                break;
            case (int)ShopType.Activite:
                bgname = "button_jfzq";
                break;
            case (int)ShopType.RYShop:
                bgname = "button_ryzq";
                break;
            case 4:
                bgname = "button_lhszq";
                break;

        }
        return bgname;
    }


}
