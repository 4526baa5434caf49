/*
 * Fills one resource or item row from an AddResourceItemVo and passes clicks on its use button
 * back through the callback given to Init. Init must run before ID is read or a click arrives,
 * since both use the stored vo. OnDespose only detaches the click handler.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Tools;
/// <summary>
/// 无资源或者道具
/// </summary>
public class AddResourceItem : MonoBehaviour
{
    public AtlasImage imgIcon;
    public AtlasImage imgKuang;
    public Text txtName;
    public Text txtDesc;
    public Text txtNum;
    public GameObject btnUse;
    public Image imgBtnUse;

    private AddResourceItemVo mData;
    private Callback<AddResourceItemVo> mCallback;
    public void Init(AddResourceItemVo vo, Callback<AddResourceItemVo> callback)
    {
        mData = vo;
        mCallback = callback;
        imgIcon.spriteName = mData.Icon;
        txtName.text = mData.Name;
        txtDesc.text = mData.Desc;
        // Zero or negative stock shows a red 0, grays the button and removes its click handler, so
        // OnClickThis cannot fire; e.g. OwnNum -2 also displays 0.
        if (mData.OwnNum <= 0)
        {
            txtNum.text = "<color=#ff0000>0</color>";
            imgBtnUse.material = Util.LoadResource<Material>("Materials/ImageGray");
            EventTriggerManager.SetClickHandler(btnUse, null);
        }
        else
        {
            txtNum.text = mData.OwnNum.ToString();
            imgBtnUse.material = null;
            EventTriggerManager.SetClickHandler(btnUse, OnClickThis);
        }


    }

    private void OnClickThis(GameObject go, PointerEventData data)
    {
        if (mCallback != null)
        {
            mCallback(mData);
        }
    }

    public int ID
    {
        get { return mData.ID; }
    }

    public void OnDespose()
    {
        EventTriggerManager.SetClickHandler(btnUse, null);
    }
}
