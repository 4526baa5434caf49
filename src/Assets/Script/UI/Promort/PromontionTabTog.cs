/*
 * Drives one tab toggle of the promotion panel. Init binds it to a PromontionTabTogVo and shows
 * the entry's name. When the toggle is switched on, it passes that to the data's ClickCall. The
 * UPDATA_PROMOINTION_TIP message makes it re-read the red-dot count, and OnDestroy removes both
 * listeners.
 */
using Common.Base;
using UnityEngine;
using UnityEngine.UI;

public class PromontionTabTog : MonoBehaviour
{
    public Toggle tog;  //tog文本
    public Text txtName;  //按钮名称
    public GameObject goMark;  //选中标记
    public Image mTip;  //红点标记
    public Text mTipNum; //红点数字

    private PromontionTabTogVo mData;

    public void Init(PromontionTabTogVo vo)
    {
        mData = vo;
        Messenger.AddListener("UPDATA_PROMOINTION_TIP", OnRefreshActiviTip);
        txtName.text = mData.Name;
        tog.onValueChanged.AddListener(OnTabChange);
        OnRefreshActiviTip();
    }

    private void OnRefreshActiviTip() 
    {
        // When the entry is new, the dot always shows and a zero count leaves its number blank;
        // otherwise the dot shows only for a count above zero.
        int num = mData.GetCompleteNum();
        if (mData.GetifNewOne())
        {
            mTip.gameObject.SetActive(true);
            mTipNum.text = num.ToString();
            if (num==0)
            {
                mTipNum.text = string.Empty;
            }
        }
        else
        {
            mTip.gameObject.SetActive(num>0);
            mTipNum.text = num.ToString();
        }
    }

    private void OnTabChange(bool isOn)
    {
        if (isOn)
        {
            mData.ClickCall(mData);
        }
    }

    private int ID
    {
        get
        {
            return mData.ID;
        }
    }

    private void OnDestroy()
    {
        tog.onValueChanged.RemoveListener(OnTabChange);
        Messenger.RemoveListener("UPDATA_PROMOINTION_TIP", OnRefreshActiviTip);
        mData = null;
    }
}
