/*
 * Drives one entry of the building shop list, together with the event args used to tell entries
 * that a building was made. InitBuilding fills the name, icon, description, build time and cost
 * rows. SetAlreadyCreateText compares how many buildings of this creatable type exist with how
 * many the current base level allows; at the limit it masks and grays the entry and shows the base
 * level needed next. OnClick opens level selection in the map editor; in play it checks for an
 * idle worker and the count limit before CreateBuildingFromUI starts placement. The event handlers
 * at the end redo the count display or the cost colours.
 */
using Common.Tools;
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;
using Common.Base;

/// <summary>
/// Carries the creatable type of a newly made building, so OnBuildingCreate can refresh only the
/// entries of that type.
/// </summary>
public class EventArgsBuildingCreate : EventArgs
{
    public MapBuildingCreateableType CreateableType;
    public EventArgsBuildingCreate(MapBuildingCreateableType TempType)
    {
        this.CreateableType = TempType;
    }
}
public class BuildingPanel : MonoBehaviour
{
    public UnityEngine.UI.Text Name;
    public UnityEngine.UI.Text Represent;   //建築物介紹文字
    public Common.Tools.AtlasImage Head;
    public GameObject CheckPanel;
    public UnityEngine.UI.Text CreateNeedTime;
    public UnityEngine.UI.Text AlreadyCreateNum;    //已擁有建築物個數
    public UnityEngine.UI.Text AlreadyCreateText;   //已擁有建築物個數text框
    public GameObject CannotCreateMaskPanel;        //已達可擁有建築最大值遮罩
    public UnityEngine.UI.Text CannotCreateText;    //已達可擁有建築最大值提示
    public GameObject ResourcePanel;                //資源條，遮罩時關閉
    public List<GameObject> NeedResource = new List<GameObject>();
    public BuildingData mBuildingData;
    public UnityEngine.UI.Button CheckBtn;
    public UnityEngine.UI.Button CheckPanelBtn;
    /// <summary>
    /// The icon material from before the first graying, kept so SetBuildingIconGray can put it
    /// back.
    /// </summary>
    private Material mBuildingIconOriginMaterial;               //建築物原始圖片材質資訊
    /// <summary>
    /// Set only by SetAlreadyCreateText and read through CanCreate.
    /// </summary>
    private bool mCanCreate;

    /// <summary>
    /// mBuildingData has to be assigned first, because SetNeedResource and SetAlreadyCreateText
    /// both read it.
    /// </summary>
    public void InitBuilding(BuildingData data)
    {
        mBuildingData = data;

        Name.text = mBuildingData.name;

        SetNeedResource();
        CreateNeedTime.text = Util.GetNeedTimeStr((ulong)mBuildingData.UpgradeNeedTime);
        SetAlreadyCreateText();
        Represent.text = mBuildingData.represent;

        //设置建筑物显示小图标
        if (data.type == 3 || data.type == 4)
        {
            // Types 3 and 4 take their icon from the Totemandtrap atlas, and OnClick treats the
            // same two types as pitfall or totem; every other type uses Buildingico.
            Head.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Totemandtrap);
        }
        else
        {
            Head.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Buildingico);
        }
        
        Head.spriteName = mBuildingData.icon;

        // In the map editor the description and build time are hidden.
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            Represent.gameObject.SetActive(false);
            CreateNeedTime.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Shows the overlay button and the description; a click on the overlay runs OnCheckPanelClick,
    /// which hides the button again.
    /// </summary>
    public void CheckInfo(GameObject go, PointerEventData eventData)
    {
        CheckPanelBtn.gameObject.SetActive(true);
        EventTriggerManager.SetClickHandler(CheckPanelBtn.gameObject, new VoidPointerDataDelegate(OnCheckPanelClick));
        Represent.gameObject.SetActive(true);
        Represent.text = mBuildingData.represent;
    }

    public void OnCheckPanelClick(GameObject go, PointerEventData eventData)
    {
        CheckPanelBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// 获取某类型建筑现有个数
    /// </summary>
    /// <param name="buildingData"></param>
    /// <returns></returns>
    private int GetAlreadyCreateNum(BuildingData buildingData)
    {
        // Returning 0 together with 65535 from GetAllowCreateNum means the count limit never
        // blocks the editor.
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            //地图编辑器支持放置多个
            return 0;
        }
        //基地单独判断
        if (buildingData.type == 7)
        {
            // The base counts as one already built, and GetAllowCreateNum allows one, so outside
            // the editor the base entry is always at its limit.
            return 1;
        }
        //通过枚举获取现有建筑个数
        int ret = 0;

        Dictionary<int, MapBuilding>
            buildingDic = Singleton<PlayerData>.GetInstance().GetNormalBuildingDatas();

        // Counting is by CreateableType, not by data id, so two buildings of the same type at
        // different levels count as 2; null entries are skipped.
        foreach (var building in buildingDic)
        {
            if (building.Value == null)
            {
                continue;
            }

            if (building.Value.CreateableType == buildingData.CreateableType)
            {
                ret++;
            }
        }

        return ret;
    }

    /// <summary>
    /// 获取某类建筑允许创建个数
    /// </summary>
    /// <param name="BuildingType"></param>
    /// <returns></returns>
    private int GetAllowCreateNum(int BuildingType)
    {

        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            //地图编辑器支持放置多个
            return 65535;
        }
        //基地单独判断
        if (mBuildingData.type == 7)
        {
            return 1;
        }

        // The allowed count is read from the common table row of the current base building data
        // id, in the column named by the numeric type, e.g. type 5 reads column "5".
        int baseBuildingDataID = Singleton<PlayerData>.GetInstance().GetBaseBuildingDataID();
        return Singleton<TableDataManager>.GetInstance().commonTable.GetInt(baseBuildingDataID, 
            BuildingType.ToString());
    }
    private void SetNeedResource()
    {
        for (int i = 0; i < NeedResource.Count; i++)
        {
            // Slots past the cost type array or marked -1 are hidden; the others get the resource
            // icon, the amount, and white or red text depending on whether the player holds at
            // least that amount.
            if (i >= mBuildingData.UpgradeCostType.Length || mBuildingData.UpgradeCostType[i] == -1)
            {
                NeedResource[i].SetActive(false);
            }
            else
            {
                NeedResource[i].GetComponent<Common.Tools.AtlasImage>().spriteName = UIHellper.GetSpriteNameDependOnSource(mBuildingData.UpgradeCostType[i]);
                // A slot without a "Value" child keeps its icon but gets no amount or colour.
                Transform temp = NeedResource[i].transform.FindChild("Value");
                if (temp == null)
                {
                    continue;
                }
                // upgradecostnumber uses the same index as UpgradeCostType, so the two arrays have
                // to line up.
                temp.gameObject.GetComponent<UnityEngine.UI.Text>().text = mBuildingData.upgradecostnumber[i] + "";
                if (Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)mBuildingData.UpgradeCostType[i]) >= mBuildingData.upgradecostnumber[i])
                {
                    temp.gameObject.GetComponent<UnityEngine.UI.Text>().color = Color.white;
                }
                else
                {
                    temp.gameObject.GetComponent<UnityEngine.UI.Text>().color = Color.red;
                }
            }
        }
    }

    /// <summary>
    /// 点击建造按钮的时候自动收缩UI，进入摆放模式
    /// </summary>
    /// <param name="go"></param>
    public void OnClick(GameObject go, PointerEventData eventData)
    {
        // The editor path sends the building id to the level selector, opens its Panel, closes the
        // upgrades canvas and broadcasts CLOSE_PANEL_HANDLER, and it skips the worker and limit
        // checks.
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            bool isPitfallOrTotem = (mBuildingData.type == 3) || (mBuildingData.type == 4);
            Singleton<MapEditor>.GetInstance().BuildingLevelSelectCanvas.GetComponent<BuildingLevelSelectUI>().SetCurSelectBuildingID(mBuildingData.dataId, isPitfallOrTotem);
            Singleton<MapEditor>.GetInstance().BuildingLevelSelectCanvas.transform.FindChild("Panel").gameObject.SetActive(true);
            Singleton<MapEditor>.GetInstance().BuildingUpgradesCanvas.GetComponent<UIPanel>().ClosePanel(null, null);
            Singleton<MapEditor>.GetInstance().BuildingUpgradesCanvas.SetActive(false);

            Messenger.Broadcast<UIPanel>("CLOSE_PANEL_HANDLER", null);

            return;
        }

        //没有空闲工人
        if (!Singleton<PlayerData>.GetInstance().HaveIdleWorker())
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.
                    GetUIString(210703), MessageAlertType.CENTRE);
            return;
        }

        //已达最大建筑数
        if (GetAlreadyCreateNum(mBuildingData) >= GetAllowCreateNum((int)mBuildingData.CreateableType))
        {
            // This repeats the test from SetAlreadyCreateText at click time, so it also counts
            // buildings made since the entry was drawn.
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.
                GetUIString(10642), MessageAlertType.CENTRE);
            return;
        }

        // Only the data id is passed, so PitfallTotemID stays -1 and isPitfallOrTotem stays false
        // here, even for types 3 and 4.
        CreateBuildingFromUI(mBuildingData.dataId);
        //新手指引发送消息
        Messenger.Broadcast<TaskGuideType,Transform>("CHECK_NEXT_TASK_GUIDE_STEP", TaskGuideType.Non,null);

    }
    #region 新接口,创建建筑物
    /// <summary>
    /// 创建建筑物从UI界面
    /// </summary>
    /// <param name="buildingID">表格ID</param>
    public static void CreateBuildingFromUI(int buildingID,int PitfallTotemID = -1,bool isPitfallOrTotem = false)
    {
        //如果建造確認畫布開啟中，清理舊建築
        if (Singleton<BuildingEditor>.GetInstance().IsCreateBuildingConfirmCanvasOpen())
        {
            // A building still waiting for confirmation is removed before the new one starts; if
            // none is selected, nothing gets created.
            GameObject tempSelectBuildingObj = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding();
            if (tempSelectBuildingObj == null)
            {
                return;
            }
            GameObject.Destroy(Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding());
        }
        // Placement order: cancel any drag, close the upgrades canvas, create the building,
        // stretch the camera, then hide the main UI if it exists.
        Singleton<BuildingEditor>.GetInstance().CancelDrag();
        // GameObject.Find only returns active objects, so a canvas with this exact name has to be
        // active when this runs.
        GameObject ShopCanvas = GameObject.Find("BuildingUpgradesCanvas").gameObject;
        ShopCanvas.GetComponent<UIPanel>().ClosePanel(null, null);
        Singleton<BuildingEditor>.GetInstance().BuildingCreate(buildingID, PitfallTotemID, isPitfallOrTotem);
        Messenger.Broadcast("CAMERAL_STRETCH");
        if (MonoSceneSingleton<UIMain>.GetInstance() != null)
        {
            MonoSceneSingleton<UIMain>.GetInstance().ShowMainUI(false);
        }
    }
    #endregion 
    /// <summary>
    /// Removes the CheckBtn handler that Start registered.
    /// </summary>
    private void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(CheckBtn.gameObject, null);
    }
    // Use this for initialization
    void Start()
    {
        // CheckBtn opens the description, and a click anywhere else on the entry runs OnClick.
        EventTriggerManager.SetClickHandler(CheckBtn.gameObject, new VoidPointerDataDelegate(CheckInfo));
        EventTriggerManager.SetClickHandler(gameObject, new VoidPointerDataDelegate(OnClick));
    }

    /// <summary>
    /// 是否可以继续建造
    /// </summary>
    public bool CanCreate
    {
        get
        {
            return mCanCreate;
        }
    }

    #region 关于显示UI 设置是否可以继续创建新的建筑事件
    /// <summary>
    /// 设置建筑物UI上显示的数量信息并设置图片灰显
    /// </summary>
    private void SetAlreadyCreateText()
    {
        // In the editor the counters are hidden and mCanCreate keeps its current value, false
        // unless set before.
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            AlreadyCreateNum.gameObject.SetActive(false);
            AlreadyCreateText.gameObject.SetActive(false);
            return;
        }
        int alreadyCreateNum = GetAlreadyCreateNum(mBuildingData);
        int allowCreateNum = GetAllowCreateNum((int)mBuildingData.CreateableType);
        int maxAllowCreateNum = GetMaxAllowCreateNum();
        // E.g. with 2 built and 3 allowed the entry stays open with costs shown; with 3 of 3 it is
        // masked, its cost rows are hidden and its icon is grayed.
        if (alreadyCreateNum < allowCreateNum)
        {
            CannotCreateMaskPanel.SetActive(false);
            ResourcePanel.SetActive(true);
            SetBuildingIconGray(false);
            mCanCreate = true;
        }
        else//已达可建造数量
        {
            CannotCreateMaskPanel.SetActive(true);
            ResourcePanel.SetActive(false);
            SetBuildingIconGray(true);
            mCanCreate = false;
            // If the allowed count already equals the count at top base level, message 10641 is
            // shown; otherwise 10640 gets the next base level that raises the count.
            if (allowCreateNum == maxAllowCreateNum)
            {
                CannotCreateText.text = Lang.GetUIString(10641);
            }
            else
            {
                int nextBaseBuildingLevel = GetNextBaseBuildingLevelForCanCreate(allowCreateNum);
                CannotCreateText.text = string.Format(Lang.GetUIString
                    (10640), nextBaseBuildingLevel);
            }
        }

        // Shown as built/allowed, e.g. "2/3".
        AlreadyCreateNum.text = alreadyCreateNum.ToString() + "/" + allowCreateNum.ToString();
    }

    /// <summary>
    /// 設置建築物icon灰顯
    /// </summary>
    /// <param name="bGray"></param>
    private void SetBuildingIconGray(bool bGray)
    {
        if (bGray)
        {
            // The original material is captured only once, so graying twice doesn't save the gray
            // material as the original.
            if (mBuildingIconOriginMaterial == null)
            {
                mBuildingIconOriginMaterial = Head.material;
            }
            // If the gray material fails to load, the icon keeps the material it has.
            var TempMaterial = Util.LoadResource<Material>("Materials/ImageGray");
            if (TempMaterial != null)
            {
                Head.material = TempMaterial;
            }

        }
        else
        {
            // If the icon was never grayed, the saved field is still null and that null is
            // assigned.
            Head.material = mBuildingIconOriginMaterial;
        }
    }

    /// <summary>
    /// 获取下一个解锁当前建造个数的基地等级
    /// </summary>
    /// <param name="currentCanCreateCount"></param>
    /// <returns></returns>
    private int GetNextBaseBuildingLevelForCanCreate(int currentCanCreateCount)
    {
        int currentBaseBuildingDataID = Singleton<PlayerData>.GetInstance().GetBaseBuildingDataID();
        // Base building data ids are taken as consecutive per level, so this is the id of the
        // max-level row, e.g. id 1003 at level 3 with max level 10 gives 1010.
        int endDataID = currentBaseBuildingDataID +
            Singleton<GlobalConfig>.GetInstance().BaseBuildingMaxLevel -
            Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel();

        // Scans the later rows for the first one that allows more than now; found at 1006 in the
        // example, it returns 10 - (1010 - 1006) = 6.
        for (int dataID = currentBaseBuildingDataID + 1; dataID <= endDataID; dataID++)
        {
            int allowCount = Singleton<TableDataManager>.GetInstance().commonTable.GetInt(dataID, ((int)mBuildingData.CreateableType).ToString());
            if (allowCount > currentCanCreateCount)
            {
                return Singleton<GlobalConfig>.GetInstance().BaseBuildingMaxLevel - (endDataID - dataID);
            }
        }
        return currentBaseBuildingDataID;
    }

    /// <summary>
    /// 获取最大解锁时候的建造数量
    /// </summary>
    /// <returns></returns>
    private int GetMaxAllowCreateNum()
    {
        int currentBaseBuildingDataID = Singleton<PlayerData>.GetInstance().GetBaseBuildingDataID();
        // The same max-level row as in GetNextBaseBuildingLevelForCanCreate; its count tells
        // SetAlreadyCreateText whether any upgrade can still raise the limit.
        int DataID = currentBaseBuildingDataID +
            Singleton<GlobalConfig>.GetInstance().BaseBuildingMaxLevel -
            Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel();
        return Singleton<TableDataManager>.GetInstance().commonTable.GetInt(DataID, ((int)mBuildingData.CreateableType).ToString());
    }

    /// <summary>
    /// Allowed counts depend on the base data id, so a base level-up redoes the counters and the
    /// mask.
    /// </summary>
    private void OnBaseBuildingLevelUP(object obj, EventArgs args)
    {
        SetAlreadyCreateText();
    }

    private void OnBuildingCreate(object obj, EventArgs args)
    {
        // The args must be an EventArgsBuildingCreate; only entries of the same creatable type
        // refresh.
        if (((EventArgsBuildingCreate)args).CreateableType == mBuildingData.CreateableType)
        {
            SetAlreadyCreateText();
        }
    }
    #endregion

    #region 监听资源发生变化刷新资源进度条变化
    /// <summary>
    /// 刷新建筑物资源条信息显示（主要是颜色的显示，资源够就白色，不够就红色）
    /// </summary>
    private void RefreshNeedResourceValueColor()
    {
        // Uses the same slot rules as SetNeedResource, but only recolours the amounts and leaves
        // icons and values alone.
        for (int i = 0; i < NeedResource.Count; i++)
        {
            if (i >= mBuildingData.UpgradeCostType.Length || mBuildingData.UpgradeCostType[i] == -1)
            {
                NeedResource[i].SetActive(false);
            }
            else
            {
                Transform temp = NeedResource[i].transform.FindChild("Value");
                if (temp == null)
                {
                    continue;
                }
                if (Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)mBuildingData.UpgradeCostType[i]) >= mBuildingData.upgradecostnumber[i])
                {
                    temp.gameObject.GetComponent<UnityEngine.UI.Text>().color = Color.white;
                }
                else
                {
                    temp.gameObject.GetComponent<UnityEngine.UI.Text>().color = Color.red;
                }
            }
        }
    }

    /// <summary>
    /// Any change in the player's resources redoes the red/white cost colours.
    /// </summary>
    private void OnPlayerMoneyChange(object obj, EventArgs args)
    {
        RefreshNeedResourceValueColor();
    }

    #endregion

}
