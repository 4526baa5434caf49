/*
 * StartShow shows the tip, tweens the text's width from 0 to 200 over 2 seconds at a fixed height
 * of 30, waits 3 seconds, then hides it and calls the given callback.
 */
using UnityEngine;
using DG.Tweening;

public class ShowShopCanClickTip:MonoBehaviour
{

    public RectTransform TextPmt;

    private Callback mShowOverCall; 

    public void StartShow(Callback pShowOverCall)
    {
        gameObject.SetActive(true);
        mShowOverCall = pShowOverCall;
        TextPmt.sizeDelta = new Vector2(0, 30);
        DOTween.ToAxis(() => { return TextPmt.sizeDelta; },
                  x => { TextPmt.sizeDelta = x;},
                  200f, 2.0f, AxisConstraint.X).OnComplete(OnShowComplete);
    }

    private void OnShowComplete()
    {
        // Invoke finds EndShow by name, so renaming that method silently stops the tip from
        // closing.
        Invoke("EndShow", 3);
    }

    private void EndShow()
    {
        gameObject.SetActive(false);
        mShowOverCall();
    }
}
