/*
 * Opens the message box variants from prefabs under Resources paths. Each Show method instantiates
 * its prefab, passes the text and callback to that prefab's own controller component through Init,
 * and keeps the new instance in mbTemp. Only the most recent box is tracked, so CloseMessageBox
 * can destroy that one but none opened before it. ShortInfo is a plain holder that pairs a
 * ShortType with arrays of needed resource types and amounts.
 */
using UnityEngine;
using Common.Base;

public class ShortInfo
{
    public ShortType shortType;
    public int[] needTypes;
    public int[] needNumbers;
    /// <summary>
    /// Keeps the caller's arrays themselves, so later changes made by the caller show up here.
    /// </summary>
    public ShortInfo(ShortType stp, int[] nTypes, int[] nNumbers)
    {
        shortType = stp;
        needTypes = nTypes;
        needNumbers = nNumbers;
    }
}

public class MessageBoxManager : Singleton<MessageBoxManager>
{
    private GameObject mbTemp;
    /// <summary>
    /// Default empty okString and cancelString make the controller use its localized labels; pass
    /// null as cancelString to hide the cancel button.
    /// </summary>
    public void ShowMessageBox(string context, Callback<bool> callback, string okString = "", string cancelString = "", bool destroy = true)
    {
        GameObject newMBCanvas = MonoBehaviour.Instantiate<GameObject>(Util.LoadResource<GameObject>("Prefab/Common/MessageBoxCanvas"));
        newMBCanvas.GetComponent<MessageBoxCanvasController>().Init(context, callback, okString, cancelString, destroy);
        mbTemp = newMBCanvas;
    }

    /// <summary>
    /// Same controller on a different prefab, always destroyed after a choice.
    /// </summary>
    public void ShowMessageBoxSelect(string context, Callback<bool> callback, string okString = "", string cancelString = "")
    {
        GameObject newMBCanvas = MonoBehaviour.Instantiate<GameObject>(Util.LoadResource<GameObject>("Prefab/Common/MessageBoxSelectCanvas"));
        newMBCanvas.GetComponent<MessageBoxCanvasController>().Init(context, callback, okString, cancelString, true);
        mbTemp = newMBCanvas;
    }

    public void ShowMessageBoxTextHint(string context, Callback<bool> callback)
    {
        GameObject newMBCanvas = MonoBehaviour.Instantiate<GameObject>(Util.LoadResource<GameObject>("Prefab/Common/MessageBoxTextHintCanvas"));
        newMBCanvas.GetComponent<MessageBoxTextHintCanvas>().Init(context, callback);
        mbTemp = newMBCanvas;
    }

    public void ShowMessageBoxMaintain(string context, Callback callback)
    {

        GameObject newMBCanvas = MonoBehaviour.Instantiate<GameObject>(Util.LoadResource<GameObject>("Prefab/Common/MessageBoxMaintainCanvas"));
        newMBCanvas.GetComponent<MessageBoxMaintainCanvas>().Init(context, callback);
        mbTemp = newMBCanvas;
    }

    public void ShowMessageBoxSelectAddIcon(string context, Callback<bool> callback, SourceType type, int value)
    {
        GameObject newMBCanvas = MonoBehaviour.Instantiate<GameObject>(Util.LoadResource<GameObject>("Prefab/Common/MessageBoxSelectAddIconCanvas"));
        newMBCanvas.GetComponent<MessageBoxSelectAddIconCanvas>().Init(context, callback, type, value);
        mbTemp = newMBCanvas;
    }

    /// <summary>
    /// Shares its prefab with ShowMessageBoxResources; the two differ only in which init method of
    /// UIGeneralTipsCanvasWithSources they call.
    /// </summary>
    public void ShowMessageBoxWhenSourcesShort(Callback<bool> handler, int[] needSourceTypes, int[] needSourceNumbers)
    {
        GameObject newMBCanvas = MonoBehaviour.Instantiate<GameObject>(Util.LoadResource<GameObject>("Prefab/Common/MessageBoxResourcesCanvas"));
        newMBCanvas.GetComponent<UIGeneralTipsCanvasWithSources>().Init(handler, needSourceTypes, needSourceNumbers);
        mbTemp = newMBCanvas;
    }

    public void ShowMessageBoxResources(Callback<bool> handler, int[] needSourceTypes, int[] needSourceNumbers)
    {
        GameObject newMBCanvas = MonoBehaviour.Instantiate<GameObject>(Util.LoadResource<GameObject>("Prefab/Common/MessageBoxResourcesCanvas"));
        newMBCanvas.GetComponent<UIGeneralTipsCanvasWithSources>().InitResources(handler, needSourceTypes, needSourceNumbers);
        mbTemp = newMBCanvas;
    }

    public void CloseMessageBox()
    {
        // Unity's null check is also true once the box has destroyed itself after a click, so a
        // second close is skipped; mbTemp still points at it.
        if (mbTemp != null)
        {
            MonoBehaviour.Destroy(mbTemp);
        }
    }

    public override void OnUninitSingleton()
    {

    }
}
