/*
 * Shows the activity-points bar and its reward boxes. Show slides the panel into view, loads the
 * point maximum once and, when asked to apply values at once, sets the slider and redraws the
 * boxes through SetBoxState. SetProgressBar adds one point to the shown value and redraws the same
 * way, while Updata marks a single box as claimed. Hide slides the panel down, then OnDispose
 * stops the tweens and the shake timer. The claimed-id list and the click callback given to Show
 * are kept for every later redraw.
 */
using Common.Base;
using Common.Tools;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



public class TasksLiveness : MonoBehaviour
{

    public Text txtLiveness;
    public ItemSlot[] itemSlot;
    public GameObject[] mEffects;
    public Slider slider;
    //进度条图片
    public GameObject tfImgBar;
    //进度条长度
    private Vector2 mChangeEndSize = Vector2.zero;

    //外部调用隐藏逻辑
    private RectTransform mTrans;
    /// <summary>
    /// Nonzero while the shake timer started by DoFlicker is running; OnDispose deletes the timer
    /// and resets this to 0.
    /// </summary>
    private uint mTimerId;
    /// <summary>
    /// Rects shaken on each timer tick.
    /// </summary>
    private List<RectTransform> mList;

    /// <summary>
    /// 显示界面
    /// </summary>
    /// <param name="num">活跃度数值</param>
    /// <param name="getIdList">已领取的id集合</param>
    /// <param name="immediately">是否立即执行，否会有动画</param>
    public void Show(int num, List<uint> getIdList, Callback<ItemSlot.SlotType, object, object> callBack, bool immediately = true)
    {
        if (mTrans == null)
        {
            mTrans = transform as RectTransform;
        }
        mGetIdList = getIdList;
        mCallBack = callBack;
        // Only a hidden panel is moved below its own height and animated back to 0, so repeated
        // Show calls don't restart the slide.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
            mTrans.DOKill();
            mTrans.anchoredPosition = new Vector2(0, -mTrans.sizeDelta.y);
            mTrans.DOAnchorPosY(0, 0.2f);
        }

        // The maximum is read from the shared config table once; zero means it is not loaded yet.
        if (mLivenessMax == 0)
        {
            string str = Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100077, "value");
            mLivenessMax =int.Parse(str);
        }
        if (immediately)
        {
            // Fraction of the maximum, so 60 points with a maximum of 120 gives 0.5. The bar image
            // is shown only above zero.
            slider.value = (float)num / mLivenessMax;
            tfImgBar.SetActive(slider.value > 0);
            txtLiveness.text = num.ToString();
            SetBoxState();
        }       
    }

    private List<uint> mGetIdList;
    private Callback<ItemSlot.SlotType, object, object> mCallBack;
    /// <summary>
    /// Box i uses the i-th id of the activity box table, so the table must list at least as many
    /// ids as itemSlot has slots. A box below its activity threshold is gray and unclickable. A
    /// reached box already in the claimed list shows the opened sprite. A reached box that is not
    /// yet claimed shows the closed sprite, its effect and the click callback.
    /// </summary>
    private void SetBoxState()
    {
        TableInfo info = Singleton<TableDataManager>.GetInstance().activityboxTable;
        List<int> ids = info.GetIDList();
        for (int i = 0; i < itemSlot.Length; i++)
        {
            int act = info.GetInt(ids[i], "activity");
            itemSlot[i].InitItem(info.GetInt(ids[i], "itemid"), true, act);
            itemSlot[i].TempData = ids[i];
            mEffects[i].SetActive(false);
            // The threshold is compared with the number in txtLiveness, so that text must be set
            // before this runs.
            if (int.Parse(txtLiveness.text) < act)
            {
                //未达到领取条件
                Material im = Util.LoadResource<Material>("Materials/ImageGray"); 

                var temp = itemSlot[i].imgIcon;
                itemSlot[i].imgQuality.material = im;
                temp.material = im;

                itemSlot[i].ClickCallBack = null;
                mEffects[i].SetActive(false);
                continue;
            }
            else
            {
                itemSlot[i].imgIcon.material = null;
                if (mGetIdList.Contains((uint)ids[i]))
                {
                    itemSlot[i].imgIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
                    itemSlot[i].imgIcon.spriteName = "goods_activitybox02";
                    itemSlot[i].ClickCallBack = null;
                    mEffects[i].SetActive(false);
                }
                else
                {
                    itemSlot[i].imgIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
                    itemSlot[i].imgIcon.spriteName = "goods_activitybox01";
                    //唯一时显示特效，之后显示开启宝箱后的特效
                    mEffects[i].SetActive(true);

                    itemSlot[i].ClickCallBack = mCallBack;
                }
                var temp = itemSlot[i].imgIcon;
                Material im = null;
                itemSlot[i].imgQuality.material = im;
                temp.material = null;
                

            }

        }
    }

    /// <summary>
    /// 闪烁动画
    /// </summary>
    /// <param name="img"></param>
    private void DoFlicker(Image img)
    {
        // Fades the image to the opposite of its current alpha over 0.7 s and calls itself on
        // completion, so it blinks until its tween is killed. The first call starts a 5000 ms
        // repeating timer that shakes every collected rect.
        img.DOFade(img.color.a != 0 ? 0 : 1, 0.7f).OnComplete(() => { DoFlicker(img); }).SetEase(Ease.InCubic);
        if (mTimerId == 0)
        {
            mList = new List<RectTransform>();
            mTimerId = TimerManager.AddTimer(5000, 5000, OnTimer);
        }
        mList.Add(img.rectTransform);
    }

    private void OnTimer()
    {
        for (int i = 0; i < mList.Count; i++)
        {
            Vector2 temp = mList[i].anchoredPosition;
            float a = temp.x + 3;
            // Moves 3 units right and back in four 0.08 s yoyo loops, starting from the current
            // position.
            mList[i].DOAnchorPosX(a, 0.08f).SetLoops(4, LoopType.Yoyo).ChangeStartValue(mList[i].anchoredPosition, -1);
        }
    }

    public void Updata(uint id)
    {
        for (int i = 0; i < itemSlot.Length; i++)
        {
            // TempData holds the table id set in SetBoxState; the first matching box switches to
            // the opened sprite and loses its click callback.
            if (uint.Parse(itemSlot[i].TempData.ToString()) == id)
            {
                itemSlot[i].ClickCallBack = null;
                mEffects[i].SetActive(false);
                itemSlot[i].imgIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
                itemSlot[i].imgIcon.spriteName = "goods_activitybox02";
                break;
            }
        }
    }

    public void Hide()
    {
        if (mTrans == null)
        {
            mTrans = transform as RectTransform;
        }
        // Slides down by its own height, then OnMoveComplete disposes and deactivates the panel.
        mTrans.DOAnchorPosY(-mTrans.sizeDelta.y, 0.2f).OnComplete(OnMoveComplete);
    }

    private void OnMoveComplete()
    {
        OnDispose();
        gameObject.SetActive(false);
    }


    #region //进度条相关
    private int mLivenessMax;
    private int mChangePointNum;
    /// <summary>
    /// 设置进度条
    /// </summary>
    public void SetProgressBar()
    {
        // Adds one point to the displayed value, treating empty text as 0, so 5 becomes 6. Show
        // must already have loaded mLivenessMax for the slider fraction.
        mChangePointNum = !string.IsNullOrEmpty(txtLiveness.text) ? int.Parse(txtLiveness.text) : 0;
        mChangePointNum++;
        txtLiveness.transform.DOKill();
        // Pulses the label to 1.3 scale and then back to 1.
        txtLiveness.transform.DOScale(1.3f, 0.1f).OnComplete(LivenessScaleComplete);
        OnPointChangeHander();
    }

    private void LivenessScaleComplete()
    {
        txtLiveness.transform.DOScale(1, 0.2f);
    }

    private void OnPointChangeHander()
    {
        txtLiveness.text = mChangePointNum.ToString();
        // Once the bar image is shown, this code does not hide it again.
        if (!tfImgBar.activeSelf)
        {
            tfImgBar.SetActive(mChangePointNum != 0);
        }
        slider.value = ((float)mChangePointNum / (mLivenessMax));
        SetBoxState();
    }
    #endregion

    public void OnDispose()
    {
        // mTrans must already be set by Show or Hide.
        mTrans.DOKill();

        if (mTimerId > 0)
        {
            TimerManager.DelTimer(mTimerId);
            mTimerId = 0;
        }

        if (mList != null)
        {
            for (int i = 0; i < mList.Count; i++)
            {
                mList[i].DOKill();
            }
            mList.Clear();
            mList = null;
        }
    }
}
