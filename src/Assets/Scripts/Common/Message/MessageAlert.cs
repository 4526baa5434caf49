/*
 * Shows one floating alert label, animates it in and out with DOTween, then reports back and
 * destroys itself. Show sets the text, sizes the background to fit it and starts one of two tween
 * sequences chosen by MessageAlertType. The last tween of each sequence calls OnComplete, which
 * runs the stored callback and then destroys the object. Immediately cuts a running alert short,
 * and mStart keeps it from restarting an exit that is already under way.
 */
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;



public class MessageAlert : MonoBehaviour
{




    public Text txt;
    public RectTransform tfTxt;
    public Image img;
    public RectTransform tfImg;
    /// <summary>
    /// Cached by the tf getter; OnDispose and OnDestroy clear it, so the next access looks it up
    /// again.
    /// </summary>
    private RectTransform mTf;
    public RectTransform tf
    {
        get
        {
            if (mTf == null)
            {
                mTf = gameObject.GetComponent<RectTransform>();
            }
            return mTf;
        }
    }


    /// <summary>
    /// Set when the exit tween starts, either by OnStart or by Immediately; Show resets it.
    /// </summary>
    private bool mStart = false;
    private Callback<GameObject> mback;
    private MessageAlertType mType;
    public void Show(string str, Callback<GameObject> back, MessageAlertType type)
    {
        mback = back;
        mType = type;

        tf.localScale = Vector3.one;
        tf.localRotation = Quaternion.identity;

        mStart = false;
        txt.text = str;
        gameObject.SetActive(true);
        // Background width follows the text: a preferredWidth of 200 gives a size of 330 by 50.
        tfImg.sizeDelta = new Vector2(txt.preferredWidth + 130, 50);
        if (mType == MessageAlertType.CENTRE)
        {
            tf.localPosition = new Vector3(0, -70, 0);
            img.DOFade(0.4f, 0.4f).SetDelay(3);
            txt.DOFade(0.4f, 0.4f).SetDelay(3);
            tf.DOLocalMoveY(0, 0.2f);
            // CENTRE path: start at -70, rise to 0 in 0.2s, then after 3s fade to alpha 0.4 and
            // move to -70 + 308.02 = 238.02, the same spot Immediately uses by default.
            tf.DOLocalMoveY(-70 + 308.02f, 0.4f).SetDelay(3).SetEase(Ease.InCubic).OnComplete(OnComplete).OnStart(OnStart);
        }
        else if (mType == MessageAlertType.BOTTOM)
        {

            // BOTTOM starts one alert height below the screen's lower edge, rises 150 units and
            // fades fully out after 4s; it attaches no OnStart, so mStart stays false.
            tf.localPosition = new Vector3(0, -Screen.height * 0.5f - tf.sizeDelta.y, 0);
            tf.DOLocalMoveY(tf.localPosition.y + 150, 0.2f).SetEase(Ease.InCubic);
            txt.DOFade(0, 0.4f).SetDelay(4);
            img.DOFade(0, 0.4f).SetDelay(4).OnComplete(OnComplete);
        }
    }
    private void OnComplete()
    {

        if (mback != null)
        {
            mback(gameObject);
        }

        OnDispose();

        Destroy(gameObject);
    }

    public void OnDispose()
    {
        mTf = null;
        mback = null;
    }


    private void OnStart()
    {
        mStart = true;
    }

    public void Immediately(float yy = 238.02f)
    {
        if (mStart)
        {
            return;
        }
        mStart = true;

        tf.DOKill();
        img.DOKill();
        txt.DOKill();

        img.DOFade(0.4f, 0.4f);
        txt.DOFade(0.4f, 0.4f);
        if (mType == MessageAlertType.CENTRE)
        {
            tf.DOLocalMoveY(yy, 0.4f).SetEase(Ease.InCubic).OnComplete(OnComplete);
        }
        else if (mType == MessageAlertType.BOTTOM)
        {
            OnComplete();
        }


    }



    private void OnDestroy()
    {

        if (tf != null)
        {
            tf.DOKill();
        }

        if (img != null)
        {
            img.DOKill();
        }

        if (txt != null)
        {
            txt.DOKill();
        }
        mTf = null;
    }
}
