/*
 * Two-button box that reports the result through an EventHandler, passing a null sender and an
 * EventArgsMessageBox whose bIsOK carries the choice; OnClick then destroys the box.
 */
using System;
using Common.Base;
using UnityEngine;
using UnityEngine.UI;

public class EventArgsMessageBox : EventArgs
{
    public bool bIsOK;
    public EventArgsMessageBox(bool Tempb)
    {
        bIsOK = Tempb;
    }
}

public class MessageBoxController : MonoBehaviour
{
    public Text Context;
    public Text Value;
    public Text Title;

    private event EventHandler mHandler;



    public void Init(string context, EventHandler handler, string boxTitle)
    {
        Context.text = context;
        // Handlers are added with +=, so calling Init twice on one box fires both handlers on
        // click.
        mHandler += handler;

        Value.text = Lang.GetUIString(12622);
        if (boxTitle != null)
        {
            Title.text = boxTitle;
        }
    }
    public void Init(string context, EventHandler handler, SourceType type,int value)
    {
        Context.text = context;
        mHandler += handler;

        // Shows the number directly followed by the localized suffix.
        Value.text = value + Lang.GetUIString(12622);
    }
    public void OnClick(bool ok)
    {
        if (mHandler == null)
        {
            Destroy(gameObject);
            return;
        }
        mHandler(null, new EventArgsMessageBox(ok));
        Destroy(gameObject);
    }
}
