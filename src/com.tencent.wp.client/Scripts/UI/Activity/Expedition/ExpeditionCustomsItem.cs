/*
 * Displays one stage cell on an expedition page. Init maps the record's open and current flags to
 * a background sprite state, shows the box image only when the stage has a box, and labels the
 * stage number. State can be called alone to restyle the cell; it restarts or kills the looping
 * arrow tween to match. Cached gameObject and transform properties hide the base ones, and
 * OnDispse kills the tween and drops both caches.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Common.Tools;

public class ExpeditionCustomsItem: MonoBehaviour
{
    public AtlasImage imgBg;

    public Text txtName;

    public Image imgBox;

    public Image imgArrow;

    public Transform tfArrow;

    private GameObject mGo;

    private Transform mTf;

    private ExpeditionCustomsItemVo mData;

    public void Init(ExpeditionCustomsItemVo data)
    {
        mData = data;
        // State 2 means open and current, 1 open only, 3 locked; the number becomes the last digit
        // of the sprite name.
        if (data.IsOpen && data.IsCurrent)
        {
            State(2);
        }
        else if (data.IsOpen)
        {
            State(1);
        }
        else
        {
            State(3);
        }
        DoAction(data.IsCurrent);
        // A BoxId of -1 means the stage has no box, so the box image is hidden.
        imgBox.enabled = (data.BoxId == -1 ? false : true);
        txtName.text = string.Format("第{0}关", data.ID);
    }

    //展示状态
    public void State(int st)
    {
        imgBg.spriteName = string.Format("image_swyz_d0{0}", st);
        DoAction(st == 2);
    }

    //播放动画
    private void DoAction(bool play)
    {
        if (play)
        {
            imgArrow.enabled = true;
            tfArrow.DOLocalMoveY(88, 0.2f).OnComplete(OnMoveComplete);
        }
        else
        {
            imgArrow.enabled = false;
            tfArrow.DOKill();
        }
    }

    public int ID
    {
        get
        {
            if (mData == null)
                return -1;
            return mData.ID;
        }
    }

    private void OnMoveComplete()
    {
        // Bobs the arrow between y 88 and 77: from 88 it moves down to 77 over 0.5s, otherwise
        // back up to 88 over 0.3s, and chains itself so the loop runs until DOKill.
        tfArrow.DOLocalMoveY((tfArrow.localPosition.y != 88 ? 88 : 77), ((tfArrow.localPosition.y != 88) ? 0.3f : 0.5f)).OnComplete(OnMoveComplete);
    }

    public GameObject gameObject
    {
        get
        {
            if (mGo == null)
            {
                mGo = base.gameObject;
            }
            return mGo;
        }
    }

    public Transform transform
    {
        get
        {
            if (mTf == null)
            {
                mTf = base.transform;
            }
            return mTf;
        }
    }
	public void GetLocalPos(Transform tf, ref Vector2 ve)
    {
        // Puts this cell's world position into tf's local space; the view uses it to measure how
        // far a stage is from the list panel.
        ve = tf.InverseTransformPoint(transform.position);
    }

    public void OnDispse()
    {
        tfArrow.DOKill();
        mGo = null;
        mTf = null;
    }
}
