/*
 * Text hint box that passes the player's choice to its handler and then destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
public class MessageBoxTextHintCanvas : MonoBehaviour
{
    public Text HintText;
    public Callback<bool> mHandler;
    public void Init(string context, Callback<bool> handler)
    {
        HintText.text = context;
        mHandler = handler;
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
