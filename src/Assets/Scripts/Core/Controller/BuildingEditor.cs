///////////////////////////////////////////////////////////////////////////////////
///
/// 在场景中放置建筑
///
///////////////////////////////////////////////////////////////////////////////////
using UnityEngine;
using Common.Base;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Singleton that holds which object is selected across five exclusive kinds (building, heart tree,
/// carriage, businessman, flag) and which building is held or dragged. It also keeps the areas
/// where nothing may be placed, checks whether a footprint can go at a grid cell, and creates new
/// buildings at the free spot nearest the screen centre, opening the confirm panel for them.
/// </summary>
public class BuildingEditor : Singleton<BuildingEditor>
{
    /// <summary>
    /// Like the other three non-building selection fields, it is written only by its own
    /// SetCurSelected method, which clears the other kinds when given a non-null object.
    /// </summary>
    GameObject mCurSelectedHeartTree = null; //选中的心之大树对象

    GameObject mCurSelectedCarriage = null;

    GameObject mCurSelectedBusinessman = null;  //选中的商人



    GameObject mCurSelectedFlag = null;

    ///当前选中建筑(新建或者被选择)

    private GameObject CurSelectedBuilding = null;

    ///刚刚创建的，或者被拖曳的建筑

    private GameObject CurHoldBuilding = null;

    ///被拖曳的建筑

    private GameObject CurDragingBuilding = null;



    /// <summary>
    /// Null until the first BuildingCreate that finds a place. It is then taken from MapEditor in
    /// the map editor scene and from CreateBuildingConfirm elsewhere, and kept for the rest of the
    /// singleton's life.
    /// </summary>
    CreateBuildingConfirmPanel CreateBuildingConfirmCanvasBtnPanel = null;

    /// <summary>
    /// Cached together with the panel. Each successful BuildingCreate sets it back to interactable.
    /// </summary>
    Button CreateBuildingConfirmOkBtn = null;   // 确认建造按钮




    /// <summary>
    /// Filled only by InitCannotPlaceAreaList, which appends and never clears, so each call adds
    /// every area again. CanPlaceForBuilding reads it on every check.
    /// </summary>
    List<CannotPlaceArea> mCannotPlaceAreaList = new List<CannotPlaceArea>(); //城镇中心范围内 禁止放置的区域
    /// <summary>
    /// Each line of the text resource is split on '+'. Field 0 is ignored, and fields 1 to 3 are
    /// the area ID and the lower-left grid X and Z. Example: "x+7+3+4" gives area 7 at (3,4), with
    /// a side length equal to area 7's "floorspace" value in the buildings table. int.Parse throws
    /// on a non-numeric field.
    /// </summary>
    public void InitCannotPlaceAreaList()
    {
        string filePath = "Maps/CannotPlaceArea.txt";
        TextAsset textAsset = Util.LoadResource<TextAsset>(filePath);

        // A missing resource leaves the list empty, so placement checks skip the blocked-area
        // step.
        if (textAsset == null)
        {
            return;
        }

        Dictionary<int, int> dic = new Dictionary<int, int>();
        string man_str = textAsset.text;
        char[] container = { '\r', '\n' };
        // RemoveEmptyEntries drops blank lines and the empty piece between '\r' and '\n' in CRLF
        // text.
        string[] mapline = man_str.Split(container, StringSplitOptions.RemoveEmptyEntries);

        int areaID = 0;
        int gridIdX = 0;
        int girdIdZ = 0;
        for (int i = 0; i < mapline.Length; ++i)
        {
            char[] seperator = { '+' };
            string[] strTmp = mapline[i].Split(seperator, StringSplitOptions.RemoveEmptyEntries);
            // break, not continue: the first short line ends parsing, and every line after it is
            // ignored.
            if (strTmp.Length < 4)
                break;

            areaID = int.Parse(strTmp[1]);
            gridIdX = int.Parse(strTmp[2]);
            girdIdZ = int.Parse(strTmp[3]);

            CannotPlaceArea _temp = new CannotPlaceArea();
            _temp.Index = new GridIndex(gridIdX, girdIdZ);

            // The local dictionary keeps the table lookup to one per distinct area ID within a
            // single call.
            if (dic.ContainsKey(areaID))
            {
                _temp.Dimension = dic[areaID];
            }
            else
            {
                _temp.Dimension = TableDataManager.GetInstance().buildingsTable.GetInt(areaID, "floorspace");

                dic.Add(areaID, _temp.Dimension);
            }


            mCannotPlaceAreaList.Add(_temp);
        }
    }



    /// <summary>
    /// 城镇中心范围内 禁止放置的区域
    /// </summary>
    public List<CannotPlaceArea> GetCannotPlaceAreaList()
    {
        // Returns the live list itself, so anything a caller adds or removes changes later
        // placement checks.
        return mCannotPlaceAreaList;
    }

    /// <summary>
    /// 获得当前被选择的，或者刚刚新建的建筑
    /// </summary>
    /// <returns>当前被选择的，或者刚刚新建的建筑游戏对象</returns>
    public UnityEngine.GameObject GetCurSelectedBuilding()
    {
        return CurSelectedBuilding;
    }
    /// <summary>
    /// 设置当前被选择的，或者刚刚新建的建筑
    /// </summary>
    public void SetCurSelectedBuilding(UnityEngine.GameObject TempO)
    {
        if (TempO != null)
        {
            //同类对象，作为"或"关系关系处理
            SetCurSelectedBusinessman(null);
            SetCurSelectedHeartTree(null);
            SetCurSelectedCarriage(null);
            SetCurSelectedFlag(null);
        }

        AttachmentRender OldBuilding_Attachment = null;
        //老对象处理
        if (CurSelectedBuilding != null)
        {
            OldBuilding_Attachment = CurSelectedBuilding.GetComponent<AttachmentRender>();
        }
        // Switching to a different building hides the old one's arrow, attack range and attached
        // UI, then shows the same three on the new one.
        if (TempO != null && CurSelectedBuilding != TempO)
        {
            if (CurSelectedBuilding != null && OldBuilding_Attachment != null)
            {
                //目标更改，需要恢复老对象显示
                OldBuilding_Attachment.SetBuildingArrowActive(false);
                OldBuilding_Attachment.SetAttackRangeEffectActive(false);
                OldBuilding_Attachment.SetAttachmentUIActive(false);
            }

            //新对象作为"与"关系进行操作调用
            AttachmentRender TempO_Attachment = TempO.GetComponent<AttachmentRender>();
            // An object without AttachmentRender still becomes the selection; it just shows no
            // visuals.
            if (TempO_Attachment != null)
            {
                TempO_Attachment.SetBuildingArrowActive(true);
                TempO_Attachment.SetAttackRangeEffectActive(true);
                TempO_Attachment.SetAttachmentUIActive(true);
            }

        }
        // Clearing the selection hides the old building's visuals, the same as switching does.
        if (TempO == null && CurSelectedBuilding != null && OldBuilding_Attachment != null)
        {//清空选择
            OldBuilding_Attachment.SetBuildingArrowActive(false);
            OldBuilding_Attachment.SetAttackRangeEffectActive(false);
            OldBuilding_Attachment.SetAttachmentUIActive(false);
        }
        // Runs after both the switch and the clear branches, so the old building's colour is
        // restored whenever it is replaced, including by null.
        if (TempO != CurSelectedBuilding && CurSelectedBuilding != null && OldBuilding_Attachment != null)
        {

            OldBuilding_Attachment.SetBuildingColorToOriginal();
        }
        // Assigned last, because every branch above compares against the previous value.
        CurSelectedBuilding = TempO;
    }

    /// <summary>
    /// 获得刚刚新建的建筑
    /// </summary>
    /// <returns>刚刚新建的建筑游戏对象</returns>
    public UnityEngine.Object GetCurHoldBuilding()
    {
        // Returned as UnityEngine.Object, so callers must cast to GameObject. This class only
        // stores the value and never reads it itself.
        return CurHoldBuilding;
    }
    /// <summary>
    /// 设置被刚刚新建的建筑
    /// </summary>
    public void SetCurHoldBuilding(UnityEngine.GameObject TempO)
    {
        CurHoldBuilding = TempO;
    }
    /// <summary>
    /// 获得被拖曳的建筑
    /// </summary>
    /// <returns>被拖曳的建筑游戏对象</returns>
    public UnityEngine.Object GetCurDragingBuilding()
    {
        // Also returned as UnityEngine.Object. CancelDrag reads the field directly.
        return CurDragingBuilding;
    }
    /// <summary>
    /// 设置被拖曳的建筑
    /// </summary>
    public void SetCurDragingBuilding(UnityEngine.GameObject TempO)
    {
        CurDragingBuilding = TempO;
    }
    /// <summary>
    /// 取消拖曳
    /// </summary>
    public void CancelDrag()
    {
        if (GetCurDragingBuilding() == null)
        {
            return;
        }
        CurDragingBuilding.GetComponent<AttachmentRender>().SetGridsActive(false);
        CurDragingBuilding.GetComponent<AttachmentRender>().SetAttackRangeEffectActive(false);

        Building CurDragingBuilding_Building = CurDragingBuilding.GetComponent<Building>();
        // GridPosIndexForPlace still holds the committed position, so the logical grid position
        // goes back to it. The transform is then set from the same index and size, so the visible
        // model matches.
        CurDragingBuilding_Building.SetBuildingGridPos(CurDragingBuilding_Building.GetBuildingData().GridPosIndexForPlace);//返回原始位置
        CurDragingBuilding_Building.SetDraging(false);
        CurDragingBuilding.transform.position = Building.GetCenterPos(CurDragingBuilding_Building.GetBuildingData().GridPosIndexForPlace, CurDragingBuilding_Building.GetBuildingData().BuildingGridSize);
        // (0,0) is written as the reset drag index; it is not a sentinel such as (-1,-1).
        GridIndex tempGI = new GridIndex(0, 0);
        CurDragingBuilding_Building.SetDragingGridIndex(tempGI);
        SceneConfig.GetInstance().GetSceneGridPlane().gameObject.SetActive(false);
        // Clearing through SetCurSelectedBuilding hides the arrow and UI and restores the colour.
        // The selection is cleared before the drag reference is dropped.
        SetCurSelectedBuilding(null);
        SetCurDragingBuilding(null);
    }
    /// <summary>
    /// 判断该位置是否可以放置
    /// </summary>
    /// <param name="TempGI">坐标点</param>
    /// <param name="TempDimension">维度：一般建筑物占用防止范围："边长格子维度"</param>
    /// <param name="MyMapBuilding">该建筑物本身,MyMapBuilding在地图编辑器场景中为空</param>
    /// <returns>是否可以放置</returns>
    public static bool CanPlaceForBuilding(GridIndex TempGI, int TempDimension, MapBuilding MyMapBuilding = null)
    {
        //检测是否在网格范围内
        if (AttachmentRender.IsOutOfRange(TempGI, TempDimension, GridPlane.GetXGridCountForBuilding(), GridPlane.GetZGridCountForBuilding()))
        {
            return false;
        }
        //遍历玩家游戏场景内所有静态建筑
        Dictionary<int, MapBuilding>.Enumerator IDE_Player = PlayerData.GetInstance().GetNormalBuildingDatas().GetEnumerator();
        while (IDE_Player.MoveNext())
        {
            KeyValuePair<int, MapBuilding> item = IDE_Player.Current;
            // Null building entries are skipped. Pitfall and totem entries below have no such
            // check.
            if (item.Value == null)
                continue;
            //判断是否是同一建筑物
            //如果不为空，说明是本建筑物拖拽，但是MyMapBuilding不能为空
            if (MyMapBuilding != null && MyMapBuilding.id == IDE_Player.Current.Value.id && MyMapBuilding.type== IDE_Player.Current.Value.type)
            {
                continue;
            }
            if (AttachmentRender.IsOverlap(TempGI, TempDimension, IDE_Player.Current.Value.GridPosIndexForPlace, IDE_Player.Current.Value.BuildingGridSize))
            {
                return false;
            }
        }

        for (int i = 0; i < BuildingEditor.GetInstance().GetCannotPlaceAreaList().Count; i++)
        {
            if (AttachmentRender.IsOverlap(TempGI, TempDimension, BuildingEditor.GetInstance().GetCannotPlaceAreaList()[i].Index, BuildingEditor.GetInstance().GetCannotPlaceAreaList()[i].Dimension))
            {
                return false;
            }
        }

        // In these two modes the method returns true before the pitfall and totem loops run.
        if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
            MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {//主城以外不会出现陷阱或图腾

            return true;
        }

        Dictionary<int, TrapAndStatueBase>.Enumerator IDE_Player1 = PlayerData.GetInstance().GetMyAllPitfall().GetEnumerator();
        while (IDE_Player1.MoveNext())
        {
            KeyValuePair<int, TrapAndStatueBase> item = IDE_Player1.Current;
            // Only entries with IsSet true can block placement.
            if (!IDE_Player1.Current.Value.IsSet)
                continue;
            //判断是否是同一建筑物
            if (MyMapBuilding != null && MyMapBuilding.id == IDE_Player1.Current.Value.id && MyMapBuilding.type == IDE_Player1.Current.Value.type)
            {
                continue;
            }
            if (AttachmentRender.IsOverlap(TempGI, TempDimension, IDE_Player1.Current.Value.GridPosIndexForPlace, IDE_Player1.Current.Value.BuildingGridSize))
            {
                return false;
            }
        }

        Dictionary<int, TrapAndStatueBase>.Enumerator IDE_Player2 = PlayerData.GetInstance().GetMyAllTotem().GetEnumerator();
        while (IDE_Player2.MoveNext())
        {
            KeyValuePair<int, TrapAndStatueBase> item = IDE_Player2.Current;
            if (!IDE_Player2.Current.Value.IsSet)
                continue;
            //判断是否是同一建筑物
            if (MyMapBuilding != null && MyMapBuilding.id == IDE_Player2.Current.Value.id && MyMapBuilding.type == IDE_Player2.Current.Value.type)
            {
                continue;
            }
            if (AttachmentRender.IsOverlap(TempGI, TempDimension, IDE_Player2.Current.Value.GridPosIndexForPlace, IDE_Player2.Current.Value.BuildingGridSize))
            {
                return false;
            }
        }

        return true;

    }
    /// <summary>
    /// Offsets from the building plane origin are divided by the grid size and truncated toward
    /// zero by the int cast; Y is ignored. Example: origin x 0 and size 2 put x 5.9 at index 2. x
    /// -1 gives -0.5, which becomes index 0, not -1.
    /// </summary>
    public GridIndex GetGridIndex(Vector3 Pos)
    {
        GridIndex gi = new GridIndex(-1, -1);
        int offestX = (int)((Pos.x - GridPlane.GetBuildingPlaneOriginCoordinate().x) / GlobalConfig.GetInstance().GridSizeForBuilding);
        gi.XIndex = offestX;
        int offestZ = (int)((Pos.z - GridPlane.GetBuildingPlaneOriginCoordinate().z) / GlobalConfig.GetInstance().GridSizeForBuilding);
        gi.ZIndex = offestZ;
        return gi;
    }

    /// <summary>
    /// Casts a ray from the main camera through the centre of the screen and converts the first hit
    /// point to a grid index. Returns (-1,-1) when the ray hits no collider.
    /// </summary>
    private GridIndex GetScreenCenterGrid()
    {
        Ray ray = MainCamera.GetInstance().GetCamera().ScreenPointToRay(new Vector3(Screen.width / 2.0f, Screen.height / 2.0f, 0));
        RaycastHit hit = new RaycastHit();
        if (Physics.Raycast(ray, out hit))
        {
            return GetGridIndex(hit.point);
        }
        return new GridIndex(-1, -1);
    }
    //计算 建筑 与 对应格子之间的距离
    private float GetDistance(GridIndex LoftDown, int Dimension, GridIndex Target)
    {
        return (float)(Math.Pow(LoftDown.XIndex + (Dimension - 1) / 2.0f - Target.XIndex, 2) + Math.Pow(LoftDown.ZIndex + (Dimension - 1) / 2.0f - Target.ZIndex, 2));
    }
    /// <summary>
    /// Tries every lower-left cell where the footprint fits inside the grid and keeps the valid one
    /// with the smallest squared distance to the screen-centre cell. The strict comparison keeps
    /// the first of equal distances, scanning X outer and Z inner. Returns (-1,-1) when no cell is
    /// valid. Each candidate runs a full CanPlaceForBuilding check.
    /// </summary>
    private GridIndex GetPlaceGrid(MapBuilding Build)
    {
        GridIndex result = new GridIndex(-1, -1);
        GridIndex FindGrid = new GridIndex(-1, -1);
        GridIndex ScreenCenter = GetScreenCenterGrid();
        float TempDis; float MinDis = float.MaxValue;
        // The bound is inclusive: a 20-cell axis and a size-3 building try starts 0 through 17.
        for (int i = 0; i <= GridPlane.GetXGridCountForBuilding() - Build.BuildingGridSize; i++)
        {
            for (int j = 0; j <= GridPlane.GetZGridCountForBuilding() - Build.BuildingGridSize; j++)
            {
                FindGrid.XIndex = i; FindGrid.ZIndex = j;
                if (!CanPlaceForBuilding(FindGrid, Build.BuildingGridSize))
                {
                    continue;
                }
                else
                {
                    TempDis = GetDistance(FindGrid, Build.BuildingGridSize, ScreenCenter);
                    if (TempDis < MinDis)
                    {
                        MinDis = TempDis;
                        result.XIndex = FindGrid.XIndex;
                        result.ZIndex = FindGrid.ZIndex;
                    }
                }
            }
        }
        return result;
    }
    /// <summary>
    /// 在游戏场景中创建指定的建筑。为了确保坐标是逻辑坐标，生成后，需要调用SetBuildingGridPos(GridIndex GridPosIndex)设置准确的坐标
    /// </summary>
    /// <param name="BuildingID"> ID </param>
    /// <returns></returns>
    public void BuildingCreate(int BuildingID, int PitfallTotemID = -1, bool isPitfallOrTotem = false)
    {
        int DataIndex = 0;

        //地编和离线状态下新建建筑用假id
        if (SceneConfig.GetInstance().GetSceneType() == SceneType.MapEditor || NetController.GetInstance().NetworkGateIsNull())
        {
            // Milliseconds since startup, truncated: 12.3456 s gives 12345. The two placeholder
            // IDs can repeat only if two creations fall in the same millisecond.
            DataIndex = (int)(Time.realtimeSinceStartup * 1000);
        }
        else
        {
            DataIndex = PlayerData.GetInstance().GetNextBuildingID();
        }

        MapBuilding TempMB = null;
        if (isPitfallOrTotem)
        {
            // A highest bit of 1 selects a pitfall and 2 a totem. A non-negative PitfallTotemID
            // reuses the player's existing entry, and the dictionary indexer throws if that key is
            // absent.
            int highestBit = Util.GetHighestBitOfPitfallOrTotemID(BuildingID);
            if (highestBit == 1)
            {
                if (PitfallTotemID >= 0)
                {
                    TempMB = PlayerData.GetInstance().GetMyAllPitfall()[PitfallTotemID];
                }
                else
                {
                    TempMB = new PitfallBuilding();
                    ((PitfallBuilding)TempMB).InitById(DataIndex, BuildingID);
                }
            }
            else if (highestBit == 2)
            {
                if (PitfallTotemID >= 0)
                {
                    TempMB = PlayerData.GetInstance().GetMyAllTotem()[PitfallTotemID];
                }
                else
                {
                    TempMB = new TotemBuilding();
                    ((TotemBuilding)TempMB).InitById(DataIndex, BuildingID);
                }
            }
        }
        else
        {
            TempMB = new MapBuilding();
            TempMB.InitById(DataIndex, BuildingID);
        }



        // The search runs before any object exists, so a full map creates nothing.
        GridIndex gi = GetPlaceGrid(TempMB);
        if (gi.XIndex < 0 || gi.ZIndex < 0)
        {
        }
        else
        {
            GameObject tempO = null;
            // In the map editor, unit-spawning buildings are built through MapReader, which fills
            // mapBuilding via ref. The MapBuilding prepared above is kept if that parse returns no
            // object.
            if (SceneConfig.GetInstance().GetSceneType() == SceneType.MapEditor && IsPlaceArmyBuilding(BuildingID))
            {
                MapBuilding mapBuilding = null;
                tempO = MapReader.MapStrParse(SceneConfig.GetInstance().GetSceneGridPlane().gameObject, ref mapBuilding,
                    TempMB.id, BuildingID, gi.XIndex, gi.ZIndex, 0, false
                    );

                TempMB = tempO == null ? TempMB : mapBuilding;
            }
            else
            {
                TempMB.GridPosIndexForPlace = gi;
                // The centre comes from the lower-left cell and the footprint size. The path
                // grid's lower-left is then taken from that centre using the separate path size.
                TempMB.CenterPos = Building.GetCenterPos(TempMB.GridPosIndexForPlace, TempMB.BuildingGridSize);
                TempMB.GridPosIndexForPath = MapParser.GetLeftDownGrid(TempMB.PathGridSize,  TempMB.CenterPos);
                tempO = BuildingFactory.GetInstance().createBuilding(TempMB, 0);
            }
            // The panel and button are looked up only once, on the first successful creation.
            if (CreateBuildingConfirmCanvasBtnPanel == null)
            {
                if (SceneConfig.GetInstance().GetSceneType() == SceneType.MapEditor)
                {
                    CreateBuildingConfirmCanvasBtnPanel = MapEditor.GetInstance().CreateBuildingConfirmCanvasBtnPanel;
                    CreateBuildingConfirmOkBtn = MapEditor.GetInstance().CreateBuildingConfirmOkBtn;
                }
                else
                {
                    CreateBuildingConfirmCanvasBtnPanel = MonoSceneSingleton<CreateBuildingConfirm>.GetInstance().CreateBuildingConfirmCanvasBtnPanel;
                    CreateBuildingConfirmOkBtn = MonoSceneSingleton<CreateBuildingConfirm>.GetInstance().CreateBuildingConfirmOkBtn;
                }
            }

            CreateBuildingConfirmOkBtn.interactable = true;
            CreateBuildingConfirmCanvasBtnPanel.OpenPanel(null);
            // Selecting the new object shows its arrow, range and UI, and clears any other
            // selected kind.
            SetCurSelectedBuilding(tempO);

            // The panel was just opened, so the IsShow check inside passes and the panel moves to
            // the new building.
            SetCreateBuildingConfirmCanvasPos(TempMB.CenterPos, TempMB.GridPosIndexForPlace);

        }



    }

    /// <summary>
    /// 关闭CreateBuildingConfirm画布
    /// </summary>
    public void CloseCreateBuildingConfirmCanvas()
    {
        // Relies on an earlier successful BuildingCreate having cached the panel.
        CreateBuildingConfirmCanvasBtnPanel.ClosePanel(null,null);
    }

    /// <summary>
    /// 设置CreateBuildingConfirmOkBtn的可用状态，CreateBuildingConfirmCanvas打开时调用才生效，否则无效
    /// </summary>
    public void SetCreateBuildingConfirmBtnState(bool bEnable)
    {
        // A missing or hidden panel leaves the button unchanged; the next BuildingCreate sets it
        // back to interactable.
        if (false == IsCreateBuildingConfirmCanvasOpen())
        {
            return;
        }

        CreateBuildingConfirmOkBtn.interactable = bEnable;
    }

    /// <summary>
    /// 设置CreateBuildingConfirm画布的坐标，但只有当画布打开的时候才出现改动
    /// </summary>
    public void SetCreateBuildingConfirmCanvasPos(Vector3 BuildingPos, GridIndex buildingLeftDownGrid)
    {
        // Panel not yet cached: nothing to move.
        if (CreateBuildingConfirmCanvasBtnPanel == null)
        {
            return;
        }

        if (false == CreateBuildingConfirmCanvasBtnPanel.IsShow)
        {
            return;
        }

        // The panel is anchored at the lower-left grid cell's position; the BuildingPos argument
        // is not used.
        Util.SetAttachmentUIPosition(AttachmentUIType.MAIN_SCENE, CreateBuildingConfirmCanvasBtnPanel.gameObject, GridPlane.GetBuildingGridPosition(buildingLeftDownGrid),0);
    }

    public bool BuildingCanEdit()
    {
        // Always editable in the main scene and the map editor.
        if (SceneConfig.GetInstance().GetSceneType() == SceneType.Main || SceneConfig.GetInstance().GetSceneType() == SceneType.MapEditor)
            return true;
        // 争夺基地 搬砖状态/布防 阶段可编辑
        if (SceneConfig.GetInstance().GetSceneType() == SceneType.Fight)
        {
            // In a fight, editing is allowed only in the activity mode during the Battle state or
            // the intrusion mode during the Setup state; every other combination returns false.
            if(MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE
                && ActivityKingDefenseFightScriptManager.GetInstance().mState==KingDefState.Battle)
                return true;
            if(MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE
                && ActivityKingDefenseFightScriptManager.GetInstance().mState==KingDefState.Setup)
                return true;
        }
        return false;
    }

    public bool IsCreateBuildingConfirmCanvasOpen()
    {
        // False until the first successful BuildingCreate caches the panel.
        if (CreateBuildingConfirmCanvasBtnPanel == null)
        {
            return false;
        }

        return CreateBuildingConfirmCanvasBtnPanel.IsShow;
    }
    // 不允许取消时移动镜头
    // 均为神领
    public static bool IsSpecialBuildingForCameraFocus(int buildingID)
    {
        // Exactly one building ID matches.
        return (buildingID == 83601);
    }
    //刷兵建筑
    public static bool IsPlaceArmyBuilding(int buildingID)
    {
        // A fixed list of 24 IDs. BuildingCreate uses it to send map-editor creation of these
        // buildings through MapReader.
        switch (buildingID)
        {
            case 80301:
            case 80401:
            case 80501:
            case 82301:
            case 82401:
            case 82501:
            case 82601:
            case 82701:
            case 82801:
            case 82901:
            case 83001:
            case 83101:
            case 83201:
            case 83301:
            case 83401:
            case 83501:
            case 83701:
            case 83801:
            case 83901:
            case 84001:
            case 84101:
            case 84201:
            case 84301:
            case 84401:
                return true;
        }
        return false;
    }

    public void SetCurSelectedCarriage(GameObject carriage)
    {
        // Same exclusivity as the other setters. Passing null only stores it and broadcasts, so
        // clearing never calls back into the other setters and cannot recurse.
        if (carriage != null)
        {
            //同类对象，作为"或"关系关系处理
            SetCurSelectedBuilding(null);
            SetCurSelectedHeartTree(null);
            SetCurSelectedBusinessman(null);
            SetCurSelectedFlag(null);
        }

        mCurSelectedCarriage = carriage;
        if (carriage == null)
        {
            // The broadcast fires on every null assignment, including when another kind is
            // selected and this one was already empty.
            Messenger.Broadcast("UNSELECT_CARRIAGE");
        }
    }

    public void SetCurSelectedHeartTree(GameObject heartTree)
    {
        // Selecting a heart tree clears the building, businessman, carriage and flag selections.
        if (heartTree != null)
        {
            //同类对象，作为"或"关系关系处理
            SetCurSelectedBuilding(null);
            SetCurSelectedBusinessman(null);
            SetCurSelectedCarriage(null);
            SetCurSelectedFlag(null);
        }

        mCurSelectedHeartTree = heartTree;
        if (heartTree == null)
        {
            // Sent on every clear, even when nothing was selected.
            Messenger.Broadcast("UNSELECT_HEART_TREE");
        }
    }

    public void SetCurSelectedBusinessman(GameObject businessman)
    {
        // Selecting a businessman clears the building, heart tree, carriage and flag selections.
        if (businessman != null)
        {
            //同类对象，作为"或"关系关系处理
            SetCurSelectedBuilding(null);
            SetCurSelectedHeartTree(null);
            SetCurSelectedCarriage(null);
            SetCurSelectedFlag(null);
        }

        mCurSelectedBusinessman = businessman;
        if (businessman == null)
        {
            // Sent on every clear, including clears made while another kind is being selected.
            Messenger.Broadcast("UNSELECT_BUSINESSMAN");
        }
    }

    public void SetCurSelectedFlag(GameObject flag)
    {
        // Selecting a flag clears the building, heart tree, carriage and businessman selections.
        if (flag != null)
        {
            //同类对象，作为"或"关系关系处理
            SetCurSelectedBuilding(null);
            SetCurSelectedHeartTree(null);
            SetCurSelectedCarriage(null);
            SetCurSelectedBusinessman(null);
        }

        mCurSelectedFlag = flag;
        if (flag == null)
        {
            // Listeners receive this on every clear, whatever was selected before.
            Messenger.Broadcast("UNSELECT_FLAG");
        }
    }

    public GameObject GetCurSelectedCarriage()
    {
        return mCurSelectedCarriage;
    }

    public GameObject GetCurSelectedHeartTree()
    {
        return mCurSelectedHeartTree;
    }

    public GameObject GetCurSelectedBusinessman()
    {
        return mCurSelectedBusinessman;
    }

    public GameObject GetCurSelectedFlag()
    {
        return mCurSelectedFlag;
    }

    /// <summary>
    /// No cleanup is done; the selections and the cached panel keep their values.
    /// </summary>
    public override void OnUninitSingleton()
    {
    }
}
