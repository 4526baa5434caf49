/*
 * Shows a building's upgrade panel. It compares each attribute of the current level with the next
 * level, which is the buildings-table row at dataId + 1. It also shows that row's experience,
 * time, diamond cost and resource costs, and previews the next-level model. The resource rows read
 * NextLevelBuildingData, which only InitBuildingUpgrade fills, and they refresh on every
 * "ON_PLAYER_DATA_CHANGE" broadcast. Both upgrade buttons act on the building currently selected
 * in BuildingEditor, not on the one passed to InitBuildingUpgrade. They confirm through a message
 * box, send the levelup request, then close the panel through the Building panel returned by
 * Messenger.
 */
using System.Collections.Generic;
using UnityEngine;
using Common.Tools;
using DG.Tweening;
using Common.Base;
using UnityEngine.UI;
using System.Text;
using UnityEngine.EventSystems;

public class BuildingUpgrade : MonoBehaviour
{

	#region Instance Variables

	public Button BtnClose;
	public Button BtOKQuickly;
	public Button BtUpgradeTime;
	public Text Title;
	public GameObject ModelPanel;
	public Text NameText;
	public Text LevelUPText;
	public Text LevelText;
	public Text NeedDiamondCount;

	/// <summary>
	/// Attribute rows are indexed together with BeforeAttriButeText, AfterAttriButeText,
	/// AttriButeNameTeXT and AttriButeIcon. InitBuildingUpgrade hides the first six, so every one
	/// of these arrays needs at least six entries.
	/// </summary>
	public GameObject[] AttriButeObj;

	public Text[] BeforeAttriButeText;
	public Text[] AfterAttriButeText;
	public Text[] AttriButeNameTeXT;
	public AtlasImage[] AttriButeIcon;
	public AtlasImage[] ResourseIcon;

	public Text[] ResourseNames;
	public Text[] ResourseNum;


	/// <summary>
	/// Resource slots are indexed together with ResourseIcon, ResourseNames, ResourseNum and
	/// AddResourceButtons, so those arrays need an entry for every slot that gets filled.
	/// </summary>
	public List<GameObject> NeedResourse = new List<GameObject>();
	private MapBuilding CurLevelBuildingData;
	/// <summary>
	/// This single instance is reused: each InitBuildingUpgrade call re-initialises it through
	/// InitById, replacing the previous building's data.
	/// </summary>
	private MapBuilding NextLevelBuildingData = new MapBuilding();
	public AddResourceButton[] AddResourceButtons;

	#endregion

	#region MonoBehaviour Functions

	// Use this for initialization
	void Start()
	{
		EventTriggerManager.SetClickHandler(BtnClose.gameObject, CloseUI);
		EventTriggerManager.SetClickHandler(BtOKQuickly.gameObject, LevelUPImmediate);
		EventTriggerManager.SetClickHandler(BtUpgradeTime.gameObject, LevelUPNormal);
		// Re-runs the cost display whenever player data changes, so costs turn red or back to
		// normal as balances move.
		Messenger.AddListener("ON_PLAYER_DATA_CHANGE", SetNeedResourse);
	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// Handlers and the listener are removed so that later clicks or broadcasts no longer call into
	/// this destroyed component.
	/// </summary>
	void OnDestroy()
	{
		EventTriggerManager.SetClickHandler(BtnClose.gameObject, null);
		EventTriggerManager.SetClickHandler(BtOKQuickly.gameObject, null);
		EventTriggerManager.SetClickHandler(BtUpgradeTime.gameObject, null);
		Messenger.RemoveListener("ON_PLAYER_DATA_CHANGE", SetNeedResourse);
	}

	#endregion

	#region Private Functions

	private void SetLevelUPText()
	{
		// The experience shown comes from the next-level row, because upgrading earns that row's
		// "gainplayerexp".
		Title.text = string.Format(Lang.GetUIString(211301), Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(NextLevelBuildingData.dataId, "gainplayerexp"));
		int needTime = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(NextLevelBuildingData.dataId, "requiretime");
		LevelUPText.text = string.Format(Lang.GetUIString(211306), Util.GetNeedTimeStr((ulong)needTime));
	}


	#endregion

	#region Public Functions

	public void InitBuildingUpgrade(MapBuilding TempBuildingData)
	{
		//隐藏掉所有的属性相关
		for(int i = 0; i < 6; ++i)
		{
			AttriButeObj[i].SetActive(false);
		}
		
		CurLevelBuildingData = TempBuildingData;
		// Same building instance id, next table row; for example, dataId 1005 previews row 1006.
		NextLevelBuildingData.InitById(CurLevelBuildingData.id, CurLevelBuildingData.dataId + 1);
		// The number of attribute types decides how many rows appear; more than six would index
		// past the six hidden rows.
		int[] AttriBuTypeArr = UIHellper.GetTypeArr(CurLevelBuildingData.CreateableType);
		for (int i = 0; i < AttriBuTypeArr.Length; ++i)
		{
			AttriButeObj[i].SetActive(true);


			AttriButeNameTeXT[i].text = UIHellper.GetShowNameByType((BuildAttributeType)AttriBuTypeArr[i], CurLevelBuildingData);
			AttriButeIcon[i].spriteName = UIHellper.GetShowIconByType((BuildAttributeType)AttriBuTypeArr[i], CurLevelBuildingData);

			string cur = UIHellper.GetShowValuesByBuildData((BuildAttributeType)AttriBuTypeArr[i], CurLevelBuildingData);
			BeforeAttriButeText[i].text = cur.ToString();
			string next = UIHellper.GetShowValuesByBuildData((BuildAttributeType)AttriBuTypeArr[i], NextLevelBuildingData);
			// The after column shows GetPerCentRange of the current and next display strings with
			// a "+ " prefix, not the raw next value.
			AfterAttriButeText[i].text = string.Format("+ {0}", UIHellper.GetPerCentRange(cur, next));
		}

        NameText.text = string.Format(Lang.GetUIString(211307), CurLevelBuildingData.Name, NextLevelBuildingData.LevelNum);
		LevelText.text = "LV" + CurLevelBuildingData.LevelNum.ToString();

		SetLevelUPText();
		SetNeedDiamondCount();
		SetNeedResourse();

		BuildingNamePanel.SetModel(ModelPanel, NextLevelBuildingData);

		// Invoke finds the method by its string name, so renaming Delay01 would silently stop this
		// broadcast.
		Invoke("Delay01", 0.2f);
	}

	void Delay01()
	{
		Messenger.Broadcast("NOTIFY_BUILDING_UPLEVEL_PANEL_OPEN");
	}

	private void SetNeedDiamondCount()
	{
		NeedDiamondCount.text = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(NextLevelBuildingData.dataId, "diamondcost").ToString();
	}

	private void SetNeedResourse()
	{
		int[] costTypes = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(NextLevelBuildingData.dataId, "upgradecosttype");
		int[] costNums = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(NextLevelBuildingData.dataId, "upgradecostnumber");
		// Slots beyond the number of cost types are hidden; with two cost types and four slots,
		// slots 2 and 3 are switched off. costNums is read at the same index, so it must be at
		// least as long as costTypes.
		for (int i = 0; i < NeedResourse.Count; ++i)
		{
			if (i >= costTypes.Length)
			{
				NeedResourse[i].SetActive(false);
				continue;
			}

			ResourseIcon[i].spriteName = Singleton<TableDataManager>.GetInstance().resource.GetString(costTypes[i], "icon");
			ResourseNames[i].text = Singleton<TableDataManager>.GetInstance().resource.GetString(costTypes[i], "name");
			// The cost is drawn in red only when the player holds less than it; holding exactly
			// the cost counts as enough.
			if (costNums[i] <= Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)costTypes[i]))
			{
				ResourseNum[i].text = costNums[i].ToString();
			}
			else
			{
				ResourseNum[i].text = string.Format("<color=#DC0A0AFF>{0}</color>", costNums[i]);
			}
			// Points this slot's add button at the resource type it displays.
			AddResourceButtons[i].resType = (SourceType)costTypes[i];
			NeedResourse[i].SetActive(true);
		}
	}

    public void AddDiamond()
    {
    }

    /// <summary>
    /// Closes through the UIBuildingUpgradesList panel rather than hiding this object, and does
    /// nothing if MainCanvas or that panel is not found. The send paths call it with null
    /// arguments.
    /// </summary>
    private void CloseUI(GameObject go, PointerEventData eventData)
    {
        GameObject obj = GameObject.Find("MainCanvas");
        if ( obj == null)
            return;
        var buildingUpgradeCanvas = 
            (UIBuildingUpgradesList)Messenger.RequireValue<PanelName>(
            "GET_UI_PANEL", PanelName.Building);
        if (buildingUpgradeCanvas == null)
            return;

        buildingUpgradeCanvas.CloseUI(null, null);
    }

    /// <summary>
    /// Runs as the message-box callback; a false answer cancels. It re-reads the selected building,
    /// so the cost is checked against whatever is selected when the player answers.
    /// </summary>
    private void OnUseDiamondSupplyCheck(bool Tempb)
    {
        if(Tempb == false)
        {
            return;
        }

        MapBuilding TempMapBuildData =
            Singleton<BuildingEditor>.GetInstance()
            .GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData();

        int needDiamond = CreateBuildingConfirm.NeedDiamondNum(TempMapBuildData.dataId + 1);
        if (needDiamond > Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond))
        {
            UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), Lang.GetUIString(14103), string.Empty);
        }
        else
        {
            NetBuildingLevelUP(TempMapBuildData.id, false);
            CloseUI(null, null);
        }
    }

    /// <summary>
    /// If the next-level row needs diamonds, the player must confirm first; otherwise the request
    /// is sent straight away. The red-point broadcast fires in both cases, even before the box is
    /// answered.
    /// </summary>
    public void LevelUPNormal(GameObject go, PointerEventData eventData)
    {
        if (Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() == null)
            return;

        MapBuilding TempMapBuildData = 
            Singleton<BuildingEditor>.GetInstance()
            .GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData();

        
        int needDiamond = CreateBuildingConfirm.NeedDiamondNum(TempMapBuildData.dataId +1);
        if (needDiamond > 0)
        {
            string str = string.Format(Lang.GetUIString(214104), needDiamond);
            Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(str, OnUseDiamondSupplyCheck, SourceType.Diamond, needDiamond);
        }
        else
        {
            NetBuildingLevelUP(TempMapBuildData.id, false);
            CloseUI(null, null);
        }

        Messenger.Broadcast("RED_POINT_BUILD_CHANGE");
    }

    private void OnIfImmediateCheck(bool Tempb)
    {
        if(Tempb == false)
        {
            return;
        }

        // The balance is checked again here because it may have changed while the confirmation box
        // was open.
        int cur_id = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData().dataId;
        int needDiamond = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(cur_id + 1, "diamondcost");
        if (Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond) < needDiamond)
        {
            UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), Lang.GetUIString(14103), string.Empty);
        }
        else
        {
            MapBuilding TempMapBuildData =
               Singleton<BuildingEditor>.GetInstance()
               .GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData();
            NetBuildingLevelUP(TempMapBuildData.id, true);
            CloseUI(null, null);
        }
    }

    /// <summary>
    /// Unlike the normal path, this always asks for confirmation, even when the diamond cost is
    /// zero.
    /// </summary>
    public void LevelUPImmediate(GameObject go, PointerEventData eventData)
    {
        if (Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() == null)
            return;

        // 立即升级 判定
        int cur_id = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData().dataId;
        int needDiamond = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(cur_id + 1, "diamondcost");

        string str = string.Format(Lang.GetUIString(211308), needDiamond);
        Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(str, OnIfImmediateCheck, SourceType.Diamond, needDiamond);

        
    }

    /// <summary>
    /// Static so other panels can send the same request. It does nothing in the map editor scene.
    /// It sends message 10103 with the building instance id (not its dataId) and is_immediately set
    /// to 1 or 0, then locks the screen.
    /// </summary>
    public static void NetBuildingLevelUP(int BuildingNum, bool bImmediately)
    {
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
            return;

        NetProto.msg_c2g_building_levelup msg = new NetProto.msg_c2g_building_levelup();

        msg.guid = Singleton<PlayerManager>.GetInstance().Guid;
        msg.buildId = (uint)BuildingNum;
        msg.is_immediately = (uint)(bImmediately == false ? 0 : 1);
        NetController.Send<NetProto.msg_c2g_building_levelup>(10103, msg, true);
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }
	#endregion
}
