/*
 * Plays a reveal sequence for the items in a seal-random message, one at a time. InitMsg records
 * every item's data id and spawns the first item, passing OnShowOverOne as its completion
 * callback. Each callback advances mShowIndex and spawns the next item, so items appear strictly
 * in sequence. After the last one finishes, a click on the background closes the panel, and
 * closing runs the callback given to InitMsg.
 */
using UnityEngine;
using Common.Base;
using NetProto;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ChanceShowGetlView : UIPanel
{
    public UnityEngine.UI.Text TextGetSourcePmt;
    public Transform mGrid=null;
    public UnityEngine.UI.Text TextClickPmt;
    /// <summary>
    /// Index into dataIDs of the item currently being shown, and the count of items already
    /// finished.
    /// </summary>
    int mShowIndex = 0;
    int mShowNum = 0;
    /// <summary>
    /// Becomes true only after every item has finished showing; until then background clicks are
    /// ignored.
    /// </summary>
    bool ifCanClose = false;
    GameObject cloneTarget = null;
    private List<uint> dataIDs = new List<uint>();
    public Image ImageBg;
    Callback mCloseCallback = null;
    protected override void OnOpenPanel()
    {
        CleanGrid();
        mShowIndex = 0;
        mShowNum = 0;
        ifCanClose = false;
    }
    protected override void OnClosePanel()
    {
        CleanGrid();
        mShowIndex = 0;
        mShowNum = 0;
        ifCanClose = false;
        if (mCloseCallback != null)
            mCloseCallback();
    }

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ImageBg.gameObject, OnBgClick);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ImageBg.gameObject, null);
    }

    /// <summary>
    /// With an empty coc_seal list no item is spawned and ifCanClose stays false, so the background
    /// click never closes the panel.
    /// </summary>
    public void InitMsg(msg_g2c_coc_seal_random msg, Callback onShowComplete)
    {
        CleanGrid();
        mShowIndex = 0;
        mShowNum = msg.coc_seal.Count;
        ifCanClose = false;
        dataIDs.Clear();
        mCloseCallback = onShowComplete;
        for (int i = 0; i < msg.coc_seal.Count; i++)
        {
            dataIDs.Add(msg.coc_seal[i].data_id);
        }
        cloneTarget =Util.LoadResource<GameObject>("Prefab/Control/ShowGetChancelViewItem");
        if (msg.coc_seal.Count > 0)
        {
            AddOneItem(OnShowOverOne);
            string strOne = Singleton<TableDataManager>.GetInstance().resource.GetString((int)msg.add_res[0].res_type, "name");
            TextGetSourcePmt.text = string.Format(Common.Base.Lang.GetUIString(19314), strOne, msg.add_res[0].res_num);
            Vector3 v3 = TextGetSourcePmt.transform.localPosition;
            // Starts the source text at x = 960 so it slides back to x = 0 over 0.2 seconds.
            v3.x = 960;
            TextGetSourcePmt.transform.localPosition = v3;
            TextGetSourcePmt.transform.DOLocalMoveX(0, 0.2f);
            // Fades the click prompt out first; DoFlicker then keeps it pulsing.
            TextClickPmt.DOFade(0, 0.9f).OnComplete(DoFlicker);
        }
    }

    /// <summary>
    /// Reverses direction each time a fade ends: alpha 0 fades up to 1, otherwise down to 0, each
    /// over 0.9 seconds, then it queues itself again.
    /// </summary>
    void DoFlicker()
    {
        TextClickPmt.DOFade(TextClickPmt.color.a == 0?1:0, 0.9f).OnComplete(DoFlicker).SetEase(Ease.InCubic);
    }

    void AddOneItem(Callback pCallback)
    {
        GameObject go = (GameObject)GameObject.Instantiate(cloneTarget);
        go.transform.SetParent(mGrid);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.GetComponent<ShowGetChancelViewItem>().InitItem((int)dataIDs[mShowIndex], pCallback);
    }

	/// <summary>
	/// Example with three items: the callbacks move mShowIndex to 1 and 2, spawning items two and
	/// three, and the third callback makes it 3 and enables closing.
	/// </summary>
	void OnShowOverOne()
    {
        mShowIndex++;
        if (mShowNum == mShowIndex)
        {
            ifCanClose = true;
        }
        else
        {
            if (mShowIndex < mShowNum)
            {
                AddOneItem(OnShowOverOne);
            }
        }
    }
	
    void CleanGrid()
    {
        ShowGetChancelViewItem[] giArr = this.mGrid.GetComponentsInChildren<ShowGetChancelViewItem>();
        foreach (ShowGetChancelViewItem gi in giArr)
        {
            GameObject.Destroy(gi.gameObject);
        }
    }

    void OnBgClick(GameObject go, PointerEventData eventData)
    {
        if (ifCanClose == true)
        {
            ClosePanel();
        }
    }
}
