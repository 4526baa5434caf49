/*
 * Slides three cloud panels over a given time: on show they snap to mPos1 and tween to mPos2, on
 * hide the reverse. The first two panels move along X and the third along Y. Only the third
 * tween's completion calls OnComplete, which deactivates the object if the last request was a
 * hide.
 */
using DG.Tweening;
using UnityEngine;

public class CloudMask : MonoBehaviour
{
    public RectTransform[] tfs;

    /// <summary>
    /// Entries pair by index with tfs, so tfs needs at least three elements for OnShow's tweens.
    /// </summary>
    private Vector2[] mPos1 = new Vector2[]{new Vector2(-938,-58),new Vector2(981,-58),new Vector2(47,-624)};
	private Vector2[] mPos2 = new Vector2[]{new Vector2(-251,-58),new Vector2(352,-58),new Vector2(47,-319)};
    private bool mShow;

    void Start()
    {
    }

    public void OnShow(bool show, float time)
    {
        mShow = show;
        gameObject.SetActive(true);
        Vector2[] mPos;
        if (show)
        {
			mPos = mPos2;
			for (int i = 0; i < tfs.Length; i++) {
				tfs [i].anchoredPosition = mPos1[i];
			}
		}
        else
        {
            mPos = mPos1;
            for (int i = 0; i < tfs.Length; i++) {
				tfs [i].anchoredPosition = mPos2[i];
			}
        }

        tfs[0].DOLocalMoveX(mPos[0].x, time).SetEase(Ease.InOutCirc);
        tfs[1].DOLocalMoveX(mPos[1].x, time).SetEase(Ease.InOutCirc);
        tfs[2].DOLocalMoveY(mPos[2].y, time).SetEase(Ease.InOutCirc).OnComplete(OnComplete);
    }



    void OnComplete()
    {
        if (!mShow)
        {
            gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        for (int i = 0, num = tfs.Length; i < num; i++)
        {
            if (tfs[i] != null)
            {
                tfs[i].DOKill();
            }
        }
    }
}
