/*
 * Drives a confirm dialog. Init fills the text and button labels and wires the buttons. OnSubmit
 * reports the choice to the handler and, unless told not to, unhooks the buttons and destroys the
 * dialog.
 */
using Common.Base;
using UnityEngine;
using UnityEngine.UI;

public class MessageBoxCanvasController : MonoBehaviour
{
    public Text ContextText;
    public Button btnOK;
    public Button btnCancel;
    public Text OKText;
    public Text CancelText;


    private Callback<bool> mHandler;
    private bool mDestroy = true;
    public void Init(string context, Callback<bool> handler, string okString, string cancelString, bool destroy = true)
    {
        // With no text the dialog is never shown: the handler gets true at once, and because
        // mDestroy still holds its default of true, the object is destroyed.
        if (string.IsNullOrEmpty(context))
        {//防止 空了
            mHandler = handler;
            OnSubmit(true);
            return;
        }
        if (btnOK != null)
        {
            btnOK.onClick.AddListener(OnOk);
            btnCancel.onClick.AddListener(OnCancel);
        }

        this.mDestroy = destroy;
        // Turns literal backslash-n sequences in the text into real line breaks.
        ContextText.text = context.Replace("\\n", "\n");
        mHandler = handler;

        if (!string.IsNullOrEmpty(okString))
        {
            OKText.text = okString;
        }
        else
        {
            OKText.text = Common.Base.Lang.GetUIString(17225);
        }

        if (btnCancel != null)
        {
            btnCancel.gameObject.SetActive(true);
        }
        // The cancel label has three cases: non-empty text is used as is, an empty string falls
        // back to a localized default, and null hides the button and drops its listener.
        if (!string.IsNullOrEmpty(cancelString))
        {
            CancelText.text = cancelString;
        }
        else if (cancelString == string.Empty)
        {
            CancelText.text = Common.Base.Lang.GetUIString(17104);
        }
        else if (btnCancel != null && cancelString == null)
        {//cancel为空不显示
            btnCancel.gameObject.SetActive(false);
            btnCancel.onClick.RemoveListener(OnCancel);
        }

    }
    void OnOk()
    {
        OnSubmit(true);
    }
    void OnCancel()
    {
        OnSubmit(false);
    }

    public void OnSubmit(bool ok)
    {
        if (mHandler != null)
        {
            mHandler(ok);
        }

        if (mDestroy)
        {
            if (btnOK != null)
            {
                btnOK.onClick.RemoveListener(OnOk);
                btnCancel.onClick.RemoveListener(OnCancel);
            }
            Destroy(gameObject);
        }
    }
}
