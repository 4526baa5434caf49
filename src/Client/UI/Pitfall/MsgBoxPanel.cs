/*
 * Pop-up showing one item's quality frame, icon and name. Either button hides it and reports the
 * choice to the callback given to ShowPanel: true for OK and false for close.
 */
using UnityEngine;
using Common.Tools;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MsgBoxPanel : MonoBehaviour
{
    public Image mItemFreamImg;
    public Image mItemIconImg;

    public GameObject mOkBtn;
    public GameObject mCloseBtn;

    public Text mName;

    public Callback<bool> mCallBack;

	// Use this for initialization
	void Start ()
    {
        EventTriggerManager.SetClickHandler(mOkBtn, ClosePanel);
        EventTriggerManager.SetClickHandler(mCloseBtn, ClosePanel);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(mOkBtn, null);
        EventTriggerManager.SetClickHandler(mCloseBtn, null);
    }
	
    public void ShowPanel(int qt,string icon,string  name,Callback<bool> callback)
    {
        mCallBack = callback;
        mItemFreamImg.sprite = Util.LoadResource<Sprite>(UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)qt));
        // The icon is loaded by name from the Totemandtrap texture folder.
        mItemIconImg.sprite = Util.LoadResource<Sprite>("Textures/Totemandtrap/" + icon + ".png");
        mName.text = name;
    }

    /// <summary>
    /// ShowPanel must set mCallBack before any click; the clicked object decides which value is
    /// passed.
    /// </summary>
    private void ClosePanel(GameObject go, PointerEventData eventdata)
    {
        if(go == mOkBtn)
        {
            mCallBack(true);
        }
        else if(go == mCloseBtn)
        {
            mCallBack(false);
        }
        this.gameObject.SetActive(false);
    }
}
