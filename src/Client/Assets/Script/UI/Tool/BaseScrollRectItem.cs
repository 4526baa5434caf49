/*
 * Abstract base for scroll list rows. Subclasses supply UpdateData and OnDispose, and the class
 * adds a write-only Active toggle plus a transform property that returns the assigned
 * rectTransform.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;

public abstract class BaseScrollRectItem : MonoBehaviour
{
    public int Index;
    public RectTransform rectTransform;
    public LayoutElement layoutElement;
    private GameObject mGo;


    public abstract void UpdateData(object obj);
    public abstract void OnDispose();

    public bool Active 
    { 
        set
        {
            if (mGo == null)
            {
                mGo = this.gameObject;
            }
            mGo.SetActive(value);
        } 
    }

    public Transform transform
    {
        get
        {
            return rectTransform;
        }
    }
}
