/*
 * Shows the result of an event from eventTable: Init opens the panel and fills its name,
 * background picture, introduction and button label, and OnOkBtnClick closes it.
 */
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.UI;

public class ResultEventPanel : UIPanel
{
    public Text ResultName;

    public Common.Tools.AtlasImage mBgImg;

    public Text mInfo;

    public GameObject mBtn;

    public Text mBtnText;

    private int ID;

    private int Type;

    private string bgName;

    private string Name;

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void OnEnable()
    {
    }

    private void OnDestroy()
    {
    }

    private void OnDisable()
    {
        // Clears any click handler left on the button while the panel is disabled.
        EventTriggerManager.SetClickHandler(mBtn, null);
    }

    public void Init(int eventid)
    {
        TableInfo eventTable = Singleton<TableDataManager>.GetInstance().eventTable;
        OpenPanel(null);
        ResultName.text = eventTable.GetString(eventid, "name");
        mBgImg.spriteName = eventTable.GetString(eventid, "bigpicture");
        mInfo.text = eventTable.GetString(eventid, "introduction");
        mBtnText.text = Lang.GetUIString(13525);
    }

    public void OnOkBtnClick()
    {
        ClosePanel(null, null);
    }
}
