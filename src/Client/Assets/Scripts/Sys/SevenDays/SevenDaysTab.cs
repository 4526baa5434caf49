/*
 * Drives one day tab of the seven-day event. Init sets the label, badge and lock; a click on an
 * unlocked tab broadcasts its day number.
 */
using Common.Base;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SevenDaysTab : MonoBehaviour
{
    //天数标签
    public Text mName;

    //锁
    public Image mLock;

    public GameObject mTip;
    public Text mTipNum;

    int days;

    //可领取数量
    int num;

    //锁着，不可点击
    bool misLock;

    // Use this for initialization
    void Start()
    {
        EventTriggerManager.SetClickHandler(gameObject, GetBtnClick);
    }

    // Update is called once per frame
    void Update()
    {

    }

    //初始化显示，day  为第几天
    //num  可领取数量
    //islock  是否锁住，未锁时字体变为白色

    public void Init(int day, int num, bool islock)
    {
        // Init receives a zero-based day and stores it one-based; that one-based value is what
        // gets broadcast.
        days = day + 1;
        mName.text = string.Format(Lang.GetUIString(17418), day + 1);

        if (islock == false)
        {
            mName.color = new Color(255, 255, 255, 255);
        }

        //是否显示提示数
        if (num > 0)
        {
            mTip.SetActive(true);
            if (num > 9)
            {
                // Badge counts above 9 are shown as an ellipsis so the badge stays small.
                mTipNum.text = "...";
            }
            else
            {
                mTipNum.text = num.ToString();
            }
        }
        else
        {
            mTip.SetActive(false);
        }

        //是否显示锁
        mLock.gameObject.SetActive(islock);
        misLock = islock;

    }

    void GetBtnClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Locked tabs swallow the click, so no day change is broadcast.
        if (misLock == true)
        {
            return;
        }

        Messenger.Broadcast<int>("SEVEN_DAYS_CHANGE_DAY", days);
    }
}
