/*
 * Confirm box whose OK label shows a price, drawn in red when the player holds less than that
 * amount of the given currency.
 */
using Common.Base;
using UnityEngine;
using UnityEngine.UI;
public class MessageBoxSelectAddIconCanvas : MonoBehaviour
{
    public Text ContextText;
    public Text OkText;
    private Callback<bool> mHandler;

    public void Init(string context, Callback<bool> handler,SourceType type,int value)
    {
        ContextText.text = context;
        mHandler = handler;
        // With a value of 50 and 30 in hand the label turns red; with a value of 30 and 30 in hand
        // it stays plain.
        if (value <= Common.Base.Singleton<PlayerManager>.GetInstance().GetMoney(type))
        {
            OkText.text = value.ToString();
        }
        else
        {
            OkText.text = string.Format("<color=#DC0A0AFF>{0}</color>", value);
        }
    }

    public void OnSubmit(bool ok)
    {
        if (mHandler != null)
        {
            mHandler(ok);
        }
        Destroy(gameObject);
    }
}
