/*
 * Lets the player compose a family flag value from an icon, a background colour and a frame
 * colour, previews it, and passes the value to a callback on confirm. The value packs the three
 * parts in decimal as icon*10000 + background*100 + frame, so the default 10201 means icon 1,
 * background 2, frame 1. Clicks arrive as the "ColorChooseItemSelect" message (id, kind). The
 * matching part is replaced, the flag is rebuilt and previewed, and "ColorChooseItemSelectForSure"
 * is broadcast so the choosers can update their highlight. Background and frame are kept different
 * by moving the other colour when they would match.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using Common.Base;

public class ChangeFlagColorPanel : UIPanel
{
    public Button ButtonClose;

    public FmlFlagItem mFmlFlagItem;

    public Transform ColorChooseIconGrid;

    public Transform ColorChooseRectBack;
    public Transform ColorChooseRectFront;

    public Button ButtonConFirm;

    /// <summary>
    /// The full packed flag value. The three fields below are always re-derived from it at the
    /// start of each click, so they never drift from it.
    /// </summary>
    private uint mFlagValue = 0;
    //旗子值前两位,当前选择的图形
    private uint mFlagValue2 = 0;
    //旗子值中间两位,当前方框底色
    private uint mFlagValue0 = 0;
    //旗子值最后两位,当前方框颜色
    private uint mFlagValue1 = 0;
    /// <summary>
    /// Cleared on close, so InitCallBack must be called again for each showing or the confirm
    /// button does nothing.
    /// </summary>
    private Callback<uint> mCallback;
    // Use this for initialization
    void Start()
    {
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, ClosePanel);
        EventTriggerManager.SetClickHandler(ButtonConFirm.gameObject, OnButtonConFirmClick);

        Messenger.AddListener<int, int>("ColorChooseItemSelect", OnItemClick);
    }

    /// <summary>
    /// arg1 is the chosen id. arg2 chooses which part it replaces: 0 background, 1 frame, 2 icon.
    /// Any other kind is ignored.
    /// </summary>
    private void OnItemClick(int arg1, int arg2)
    {
        if (arg2 == 0)
        {
            mFlagValue2 = mFlagValue / 10000;
            mFlagValue0 = mFlagValue % 10000 / 100;
            mFlagValue1 = mFlagValue % 100;

            mFlagValue0 = (uint)arg1;
            // If the new background equals the frame, the frame moves up one, or down one once it
            // is not below the colour count. With 5 colours, picking background 3 while the frame
            // is 3 turns the frame into 4. With the frame at 5, it becomes 4.
            if (mFlagValue0 == mFlagValue1)
            {
                List<int> idList = TableDataManager.GetInstance().family_colorTable.GetIDList();
                if (mFlagValue1 < idList.Count)
                {
                    mFlagValue1 = (uint)(mFlagValue1 + 1);
                }
                else
                {
                    mFlagValue1 = (uint)(mFlagValue1 - 1);
                }
                // The frame's highlight is broadcast first, because the frame changed as a side
                // effect; the background's own highlight follows below.
                Messenger.Broadcast<int,int>("ColorChooseItemSelectForSure", (int)mFlagValue1, 1);
            }

            mFlagValue = mFlagValue2 * 10000 + mFlagValue0 * 100 + mFlagValue1;

            mFmlFlagItem.Init(mFlagValue);
            Messenger.Broadcast<int, int>("ColorChooseItemSelectForSure", (int)mFlagValue0, 0);
        }

        if (arg2 == 1)
        {
            mFlagValue2 = mFlagValue / 10000;
            mFlagValue0 = mFlagValue % 10000 / 100;
            mFlagValue1 = mFlagValue % 100;

            mFlagValue1 = (uint)arg1;
            // If the new frame equals the background, the background moves down one, or up to 2
            // when it is 1. For example, with background 1, picking frame 1 turns the background
            // into 2.
            if (mFlagValue0 == mFlagValue1)
            {
                if (mFlagValue0 > 1)
                {
                    mFlagValue0 = (uint)(mFlagValue0 - 1);
                }
                else
                {
                    mFlagValue0 = (uint)(mFlagValue0 + 1);
                }
                Messenger.Broadcast<int, int>("ColorChooseItemSelectForSure", (int)mFlagValue0, 0);
            }
            mFlagValue = mFlagValue2 * 10000 + mFlagValue0 * 100 + mFlagValue1;

            mFmlFlagItem.Init(mFlagValue);
            Messenger.Broadcast<int, int>("ColorChooseItemSelectForSure", (int)mFlagValue1, 1);
        }

        if (arg2 == 2)
        {
            mFlagValue2 = mFlagValue / 10000;
            mFlagValue0 = mFlagValue % 10000 / 100;
            mFlagValue1 = mFlagValue % 100;

            mFlagValue2 = (uint)arg1;
            // Only the icon part changes; the colours need no clash check.
            mFlagValue = mFlagValue2 * 10000 + mFlagValue0 * 100 + mFlagValue1;

            mFmlFlagItem.Init(mFlagValue);
            Messenger.Broadcast<int, int>("ColorChooseItemSelectForSure", (int)mFlagValue2, 2);
        }
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonConFirm.gameObject, null);

        Messenger.RemoveListener<int, int>("ColorChooseItemSelect", OnItemClick);
    }
    protected override void OnOpenPanel()
    {
        InitChangeFlagColorPanel();
    }
    protected override void OnClosePanel()
    {
        mCallback = null;

        CleanGrid();
    }
    private void InitChangeFlagColorPanel()
    {
        // Without a shown family, or when the player is not in a family, the panel starts from 0,
        // which becomes the default value below.
        if (FamilyCanvas.GetCurShowFamilyData() == null)
        {
            mFlagValue = 0;
        }
        else
        {
            if (FamilyManager.GetInstance().GetFamilyData().ifInFamily)
            {
                mFlagValue = FamilyCanvas.GetCurShowFamilyData().photo_id;
            }
            else
            {
                mFlagValue = 0;
            }
        }

        
        if (mFlagValue == 0)
        {
            mFlagValue = 10201;
        }
        // A nonzero stored value of 10000 or less is kept but gets no preview.
        if (mFlagValue > 10000)
        {
            mFmlFlagItem.Init(mFlagValue);
        }

        List<int> iconIDList = TableDataManager.GetInstance().family_iconTable.GetIDList();
        List<int> colorIDList = TableDataManager.GetInstance().family_colorTable.GetIDList();

        GameObject pItemIcon = Util.LoadResource<GameObject>("Prefab/Control/FmlIconChooseItem");
        GameObject pItemColor = Util.LoadResource<GameObject>("Prefab/Control/ColorChooseItem");
        for (int i = 0; i < iconIDList.Count; i++)
        {
            GameObject tmpItemIcon = GameObject.Instantiate<GameObject>(pItemIcon);
            tmpItemIcon.transform.SetParent(ColorChooseIconGrid);
            tmpItemIcon.transform.localPosition = Vector3.zero;
            tmpItemIcon.transform.localScale = Vector3.one;
            tmpItemIcon.GetComponent<FmlIconChooseItem>().InitIcon(iconIDList[i]);
        }

        


        // The same colour list is built twice: the background row with kind 0 and the frame row
        // with kind 1. Each item reports that kind with its clicks.
        for (int i = 0; i < colorIDList.Count; i++)
        {
            GameObject tmpItemColor = GameObject.Instantiate<GameObject>(pItemColor);
            tmpItemColor.transform.SetParent(ColorChooseRectBack);
            tmpItemColor.transform.localPosition = Vector3.zero;
            tmpItemColor.transform.localScale = Vector3.one;
            tmpItemColor.GetComponent<ColorChooseItem>().InitColor(colorIDList[i],0);
        }

        for (int i = 0; i < colorIDList.Count; i++)
        {
            GameObject tmpItemColor = GameObject.Instantiate<GameObject>(pItemColor);
            tmpItemColor.transform.SetParent(ColorChooseRectFront);
            tmpItemColor.transform.localPosition = Vector3.zero;
            tmpItemColor.transform.localScale = Vector3.one;
            tmpItemColor.GetComponent<ColorChooseItem>().InitColor(colorIDList[i], 1);
        }
    }
    public void InitCallBack(Callback<uint> onFamilyFlagChange)
    {
        mCallback = onFamilyFlagChange;
    }
    private void CleanGrid()
    {
        // All three containers are emptied on close, so the next open rebuilds them without
        // duplicates.
        FmlIconChooseItem[] tmpIconList = ColorChooseIconGrid.GetComponentsInChildren<FmlIconChooseItem>();
        ColorChooseItem[] tmpColorListBack = ColorChooseRectBack.GetComponentsInChildren<ColorChooseItem>();
        ColorChooseItem[] tmpColorListFront = ColorChooseRectFront.GetComponentsInChildren<ColorChooseItem>();
        for (int i = 0; i < tmpIconList.Length; i++)
        {
            GameObject.Destroy(tmpIconList[i].gameObject);
        }

        for (int i = 0; i < tmpColorListBack.Length; i++)
        {
            GameObject.Destroy(tmpColorListBack[i].gameObject);
        }

        for (int i = 0; i < tmpColorListFront.Length; i++)
        {
            GameObject.Destroy(tmpColorListFront[i].gameObject);
        }
    }

    void OnButtonConFirmClick(GameObject go, PointerEventData eventData)
    {
        // With no callback set, the click is ignored and the panel stays open.
        if (mCallback != null)
        {
            mCallback(mFlagValue);
            ClosePanel(null, null);
        }
    }
}
