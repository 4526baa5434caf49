/*
 * Shows the upgrade preview for one map building and sends its level-up request.
 * InitBuildingUpgrade takes the current building data and loads the next level into a reused
 * MapBuilding by asking for dataId + 1. It then fills the attribute rows, name, level, unlock
 * text, build time, diamond cost and resource costs from the buildings table. The resource rows
 * are refreshed again whenever ON_PLAYER_DATA_CHANGE is broadcast. Both upgrade buttons go through
 * a confirmation box; its callbacks re-read the building selected in BuildingEditor, check
 * diamonds, call BuildingUpgrade.NetBuildingLevelUP and then close the owning building panel.
 */
using UnityEngine;
using Common.Base;
using System.Collections.Generic;
using NetProto;
using System;
using UnityEngine.UI;
using Common.Tools;
using UnityEngine.EventSystems;



public class MainBaseBuildingUpgrade : MonoBehaviour
{
    public Button BtnClose;
    public Button BtOK;
    public Button BtUpgradeTime;
    public Text Title;
    public GameObject ModelPanel;
    public Text NameText;
    public Text LevelUPText;
    public Text LevelText;
    public Text NeedDiamondCount;
    public Text UnLockText;
    public GameObject[] AttriButeObj;
    public Text[] BeforeAttriButeText;
    public Text[] AfterAttriButeText;
    public Text[] AttriButeNameTeXT;
    public AtlasImage[] AttriButeIcon;
    public List<GameObject> NeedResourse = new List<GameObject>();
    public Text[] ResourseNames;
    public AtlasImage[] ResourseIcon;
    public Text[] ResourseNum;
    public AddResourceButton[] AddResourceButtons;


    private MapBuilding CurLevelBuildingData = null;
    /// <summary>
    /// Created once and re-filled by InitById on every InitBuildingUpgrade call rather than
    /// replaced, so the ON_PLAYER_DATA_CHANGE handler always reads the latest previewed level.
    /// </summary>
    private MapBuilding NextLevelBuildingData = new MapBuilding();
    /// <summary>
    /// Maps each building kind to the attribute type ids shown as rows, in screen order; filled
    /// once by InitType. Kinds with no entry get no rows.
    /// </summary>
    private Dictionary<MapBuildingCreateableType, int[]> mTypeDic = new Dictionary<MapBuildingCreateableType, int[]>();
    /// <summary>
    /// Guards InitType so the dictionary is filled only once; a second fill would throw, because
    /// Dictionary.Add rejects a key already present.
    /// </summary>
    private bool mIsFirst = true;

    void Start()
    {
        EventTriggerManager.SetClickHandler(BtnClose.gameObject, CloseUI);
        EventTriggerManager.SetClickHandler(BtOK.gameObject, LevelUPImmediate);
        EventTriggerManager.SetClickHandler(BtUpgradeTime.gameObject, LevelUPNormal);
        // Registered here and removed in OnDestroy, so the cost colours follow the player's
        // changing stock while the panel exists.
        Messenger.AddListener("ON_PLAYER_DATA_CHANGE", SetNeedResourse);
    }

    void Update()
    {

    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(BtnClose.gameObject, null);
        EventTriggerManager.SetClickHandler(BtOK.gameObject, null);
        EventTriggerManager.SetClickHandler(BtUpgradeTime.gameObject, null);
        Messenger.RemoveListener("ON_PLAYER_DATA_CHANGE", SetNeedResourse);
    }

    void SetLevelUPText()
    {
        // Both the title and the time line read the next level's row: the experience gained by
        // upgrading, and the build time formatted through Util.GetNeedTimeStr.
        Title.text = string.Format(Lang.GetUIString(211301),TableDataManager.GetInstance().buildingsTable.GetInt(NextLevelBuildingData.dataId, "gainplayerexp"));
        var requiretime = TableDataManager.GetInstance().buildingsTable.GetInt(NextLevelBuildingData.dataId, "requiretime");
        LevelUPText.text = string.Format(Lang.GetUIString(211306), Util.GetNeedTimeStr((UInt64)requiretime));
        
    }
    public void InitBuildingUpgrade(MapBuilding TempBuildingData)
    {
        if(mIsFirst)
        {
            mIsFirst = false;
            InitType();
        }
        // Hide the first three attribute rows before the loop below re-enables one row per
        // attribute id of this building.
        for (int i = 0; i < 3; i++ )
        {
            AttriButeObj[i].SetActive(false);
        }
        
        CurLevelBuildingData = TempBuildingData;
        // The preview is the row at dataId + 1 with the same instance id; for example, a building
        // at dataId 1203 previews row 1204.
        NextLevelBuildingData.InitById(CurLevelBuildingData.id, CurLevelBuildingData.dataId + 1);

        // Unknown kinds return an empty array, which leaves the loop below with nothing to show.
        int[] tempInts = this._GetTypeArr(CurLevelBuildingData.CreateableType);

        // Row i shows attribute tempInts[i]; for example, BingYing's ids {1, 2, 3} fill rows 0 to
        // 2. The row widget arrays must be at least as long as the longest id list, which is five.
        for (int i = 0; i < tempInts.Length; ++i)
        {
            AttriButeObj[i].SetActive(true);
            AttriButeNameTeXT[i].text = UIHellper.GetShowNameByType((BuildAttributeType)(tempInts[i]), 
                CurLevelBuildingData);
            AttriButeIcon[i].spriteName = UIHellper.GetShowIconByType((BuildAttributeType)(tempInts[i]), CurLevelBuildingData);
            var tempstr = UIHellper.GetShowValuesByBuildData((BuildAttributeType)(tempInts[i]), CurLevelBuildingData);
            BeforeAttriButeText[i].text = tempstr.ToString();

            var tempNext = UIHellper.GetShowValuesByBuildData((BuildAttributeType)(tempInts[i]), NextLevelBuildingData);
            // The right column does not show the next level's raw value. It shows what
            // GetPerCentRange derives from the current and next values, prefixed with "+ ".
            AfterAttriButeText[i].text = string.Format("+ {0}", UIHellper.GetPerCentRange(tempstr,tempNext));


        }


        NameText.text = string.Format(Lang.GetUIString(211307), CurLevelBuildingData.Name, NextLevelBuildingData.LevelNum);
        LevelText.text =  "LV"+CurLevelBuildingData.LevelNum.ToString();
        // Each '|'-separated entry of the unlock list goes on its own line; for example, "A|B"
        // becomes two lines.
        string tempunlockfunction = NextLevelBuildingData.unlockfunction.Replace("|", "\r\n");
        UnLockText.text = tempunlockfunction;
        SetLevelUPText();
        SetNeedDiamondCount();
        SetNeedResourse();
        BuildingNamePanel.SetModel(ModelPanel, NextLevelBuildingData);
        // Invoke calls Delay01 by its string name after 0.2 seconds, so renaming that method stops
        // the broadcast without a compile error.
        Invoke("Delay01", 0.2f);
    }
    void Delay01()
    {
        Messenger.Broadcast("NOTIFY_BUILDING_UPLEVEL_PANEL_OPEN");
    }

    void SetNeedDiamondCount()
    {
        // The diamond cost is read from the next level's row, not the current one.
        NeedDiamondCount.text = TableDataManager.GetInstance().buildingsTable.GetInt(NextLevelBuildingData.dataId, "diamondcost").ToString();
    }

    void SetNeedResourse()
    {
        // upgradecosttype and upgradecostnumber are parallel arrays: entry i gives a resource type
        // and its required amount.
        int[] buildingUpgradeResType = TableDataManager.GetInstance().buildingsTable.GetIntArray(
            NextLevelBuildingData.dataId, "upgradecosttype");
        int[] buildingUpgradeResCount = TableDataManager.GetInstance().buildingsTable.GetIntArray(
            NextLevelBuildingData.dataId, "upgradecostnumber");
        // Walks the UI slots, not the costs: slots past the last cost type are hidden, and costs
        // beyond the slot count are not shown.
        for (int i = 0; i < NeedResourse.Count; i++)
        {
            if (i >= buildingUpgradeResType.Length)
            {
                NeedResourse[i].SetActive(false);
                continue;
            }

            ResourseIcon[i].spriteName =  TableDataManager.GetInstance().resource.GetString(
                buildingUpgradeResType[i], "icon");
            ResourseNames[i].text = TableDataManager.GetInstance().resource.GetString(
                buildingUpgradeResType[i], "name");
            // An amount the player can cover is shown plainly; otherwise it is wrapped in a
            // rich-text color tag. For example, a cost of 500 with 300 in stock gets the tag.
            if (buildingUpgradeResCount[i] <= PlayerManager.GetInstance().GetMoney((SourceType)buildingUpgradeResType[i]))
            {
                ResourseNum[i].text = buildingUpgradeResCount[i].ToString();
            }
            else
            {
                ResourseNum[i].text = "<color=#DC0A0AFF>" + buildingUpgradeResCount[i] + "</color>";
            }
            // Tells the slot's add button which resource it tops up.
            AddResourceButtons[i].resType = (SourceType)buildingUpgradeResType[i];
            NeedResourse[i].SetActive(true);
        }
    }
    public void AddDiamond()
    {

    }
	void CloseUI(GameObject obj, PointerEventData eventData)
	{
		// Without a MainCanvas in the scene, nothing is closed.
		GameObject uiRoot = GameObject.Find ("MainCanvas");
		if (uiRoot == null) 
		{			
			return;
		}
        // Closing goes through the Building panel fetched via Messenger, so this view closes as
        // part of that panel; if no panel is returned, nothing happens.
        UIBuildingUpgradesList panel = (UIBuildingUpgradesList)Messenger.
            RequireValue<PanelName>("GET_UI_PANEL",
            PanelName.Building);

        if (panel == null)
		{
			return;
		}
        panel.CloseUI(null, null);
	}

    private void OnUseDiamondSupplyCheck(bool Tempb)
    {
        if (!Tempb)
        {
            return;
        }

        // Re-reads the building selected in BuildingEditor at confirm time instead of using
        // CurLevelBuildingData.
        MapBuilding TempData = BuildingEditor.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData();
        int TempDiamondNum = CreateBuildingConfirm.NeedDiamondNum(TempData.dataId + 1);

        // Diamonds are checked again on confirm; if the player is short, the buy-diamond prompt is
        // shown and no request is sent.
        if (TempDiamondNum > PlayerManager.GetInstance().GetMoney(SourceType.Diamond))
        {
            UIHellper.ShowIfGoToBuyDiamondMessageBox(
                Lang.GetUIString(214102),
                Lang.GetUIString(14103),
                string.Empty);
            return;
        }

        // Passes false, the same flag LevelUPNormal uses when no diamonds are needed; the
        // immediate path passes true.
        BuildingUpgrade.NetBuildingLevelUP(TempData.id, false);
        CloseUI(null, null);
    }

    public void LevelUPNormal(GameObject obj, PointerEventData eventData)
    {
        // Nothing happens unless BuildingEditor has a selected building.
        if (null == BuildingEditor.GetInstance().GetCurSelectedBuilding())
        {
            return;
        }
        MapBuilding TempData = BuildingEditor.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData();
        // A non-zero CreateBuildingConfirm.NeedDiamondNum for the next row means the normal
        // upgrade also costs diamonds. The player must then confirm through a box showing that
        // amount; zero sends the request at once.
        int TempDiamondNum = CreateBuildingConfirm.NeedDiamondNum(TempData.dataId + 1);
        if (TempDiamondNum > 0)
        {
            string slash = string.Format(Lang.GetUIString(214104),TempDiamondNum);
            MessageBoxManager.GetInstance().ShowMessageBoxSelectAddIcon(slash,
                OnUseDiamondSupplyCheck, SourceType.Diamond, TempDiamondNum);
        }
        else
        {
            BuildingUpgrade.NetBuildingLevelUP(TempData.id, false);
            CloseUI(null, null);
        }
    }

    private void OnIfImmediateCheck(bool Tempb)
    {
        if (!Tempb)
        {
            return ;
        }
        int tempCurId = BuildingEditor.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData().dataId;
        // The cost is re-read from the diamondcost column of the next row, the same value the
        // confirmation box showed.
        int NeedDiamondCount = TableDataManager.GetInstance().buildingsTable.GetInt(tempCurId + 1, "diamondcost");

        if (PlayerManager.GetInstance().GetMoney(SourceType.Diamond) < NeedDiamondCount)    //买钻
        {
            UIHellper.ShowIfGoToBuyDiamondMessageBox(
                 Lang.GetUIString(214102),
                  Lang.GetUIString(14103),
                 string.Empty);
        }
        else
        {
            MapBuilding TempData = BuildingEditor.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData();
            BuildingUpgrade.NetBuildingLevelUP(TempData.id, true);
            CloseUI(null, null);
        }
    }

    public void LevelUPImmediate(GameObject obj, PointerEventData eventData)
    {
        if (null == BuildingEditor.GetInstance().GetCurSelectedBuilding())
        {
            return;
        }
        int tempCurId = BuildingEditor.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData().dataId;
        int NeedDiamondCount = TableDataManager.GetInstance().buildingsTable.GetInt(tempCurId + 1, "diamondcost");
        // This path always asks for confirmation, even when the cost is 0; the balance check and
        // the request happen in OnIfImmediateCheck.
        string content = string.Format(Lang.GetUIString(211308), NeedDiamondCount);
        MessageBoxManager.GetInstance().ShowMessageBoxSelectAddIcon(content, 
            OnIfImmediateCheck, SourceType.Diamond, NeedDiamondCount);
    }

    private void InitType()
    {
        // Ids are cast to BuildAttributeType when shown; their order here is the row order on
        // screen.
        mTypeDic.Add(MapBuildingCreateableType.JianTa, new int[] { 1, 2 ,3 ,4 ,5});
        mTypeDic.Add(MapBuildingCreateableType.TuShiChe, new int[] { 1, 2, 3, 4, 5 });
        mTypeDic.Add(MapBuildingCreateableType.JuNuTa, new int[] { 1, 2, 3, 4, 5 });
        mTypeDic.Add(MapBuildingCreateableType.ShanDianTa, new int[] { 1, 2, 3, 4, 5 });
        mTypeDic.Add(MapBuildingCreateableType.FaShiTa, new int[] { 1, 2,3 ,4 ,5 });
        mTypeDic.Add(MapBuildingCreateableType.BingTa, new int[] { 1, 2,3 ,4 ,5 });
        mTypeDic.Add(MapBuildingCreateableType.HUOYANTA, new int[] { 1, 2, 3, 4, 5 });

        mTypeDic.Add(MapBuildingCreateableType.BingYing, new int[] { 1, 2, 3 });
        mTypeDic.Add(MapBuildingCreateableType.QiShiDaTing, new int[] { 1, 2, 3 });
        mTypeDic.Add(MapBuildingCreateableType.TieJiangPu, new int[] { 1, 2, 3 });
        mTypeDic.Add(MapBuildingCreateableType.NeiZhengDaTing, new int[] { 1, 2, 3 });
        mTypeDic.Add(MapBuildingCreateableType.HuiTuShi, new int[] { 1, 2, 3 });
        mTypeDic.Add(MapBuildingCreateableType.XueShiTa, new int[] { 1, 2, 3 });
        mTypeDic.Add(MapBuildingCreateableType.TanXianXueHui, new int[] { 1, 2, 3 });
        mTypeDic.Add(MapBuildingCreateableType.ZhuJidi, new int[] { 1, 2, 3 });
        mTypeDic.Add(MapBuildingCreateableType.JiuGuan, new int[] { 1, 2, 3 });
        mTypeDic.Add(MapBuildingCreateableType.LongXue, new int[] { 1, 2, 3 });

        mTypeDic.Add(MapBuildingCreateableType.DiLeiXianJing, new int[] { 4,10,11});
        mTypeDic.Add(MapBuildingCreateableType.DingShenXianJing, new int[] { 4, 10, 11,12 });
        mTypeDic.Add(MapBuildingCreateableType.ChaoFengXianJing, new int[] { 1, 2, 3,10, 11 });
        mTypeDic.Add(MapBuildingCreateableType.ZhaoHuanXianJing, new int[] { 10, 14, 15, 16 });
        mTypeDic.Add(MapBuildingCreateableType.DEBUFF_XIANJING, new int[] { 10, 12});
        mTypeDic.Add(MapBuildingCreateableType.GongJiDiaoXiang, new int[] { 1, 2, 3, 12 });
        mTypeDic.Add(MapBuildingCreateableType.WULI_FANGYU_DiaoXiang, new int[] { 1, 2, 3, 12 });
        mTypeDic.Add(MapBuildingCreateableType.MOFA_FANGYU_Diaoxiang, new int[] { 1, 2, 3, 12 });
        mTypeDic.Add(MapBuildingCreateableType.ShengMingDiaoxiang, new int[] { 1, 2, 3, 12 });
        mTypeDic.Add(MapBuildingCreateableType.HuiFuDiaoxiang, new int[] { 1, 2, 3, 12 });
    }

    /// <summary>
    /// Returns the array stored in mTypeDic itself, so changing it alters later displays; unknown
    /// kinds get a new empty array.
    /// </summary>
    private int[] _GetTypeArr(MapBuildingCreateableType type)
    {
        if (mTypeDic.ContainsKey(type))
        {
            return mTypeDic[type];
        }
        return new int[0];
    }
}
