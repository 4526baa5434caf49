/*
 * When enabled with IfHasDefaultShow set, selects one descendant UIButtonSignal, the first by
 * default; OpenIndex picks another for the next enable only, because the index then resets to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButtonsTopParent : MonoBehaviour {
    private int mOpendIdx = 0;
    public bool IfHasDefaultShow = true;



    private void Start()
    {
    }

    public void OnOpened()
    {

    }
    public int OpenIndex
    {
        set
        {
            mOpendIdx = value;
        }
    }

    private void OnEnable()
    {
        if (IfHasDefaultShow)
        {
            UIButtonSignal[] allsignals = this.GetComponentsInChildren<UIButtonSignal>();
            if (allsignals.Length > 0)
                allsignals[mOpendIdx].OnSelectThisOne();
            mOpendIdx = 0;
        }
    }
}
