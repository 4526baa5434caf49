/*
 * Builds a battle map from a text resource and creates the army placement areas that some of its
 * buildings need. MapFileLoad reads Maps/<name>.txt and splits it into lines. Each line becomes
 * integers through BuildingStringSplit and is handed to FightManager, except camera-focus
 * buildings, which only broadcast a world position. MapStrParse takes five such integers and
 * creates the map building data and a scene object; army placement buildings instead get a
 * placement area from InitPlaceArmyArea. InitPlaceArmyArea picks one of sixteen builders by area
 * position, and each builder computes a grid cell, world position, rotation and scale from
 * GlobalConfig sizes and the grid panel's scale, then instantiates a prefab and initialises its
 * PlaceArmyArea component. The class keeps no state of its own, so every call depends only on its
 * arguments and the shared singletons.
 */
using System.Collections.Generic;
using UnityEngine;
using Common.Base;
using System;
using System.Xml.Serialization;

/// <summary>
/// 读投点表Singleton类
/// </summary>
public class MapReader : Singleton<MapReader>
{   
    /// <summary>
    /// Loads the map text and creates its buildings one line at a time under TempGridPanel. Each
    /// line has the form 'a+b+c+d' with an optional fifth level field, and may be prefixed by 't'
    /// to mark a pitfall or totem. Fields 2 and 3 (0-based) form the GridIndex of the building. A
    /// missing resource makes the method return silently with nothing created.
    /// </summary>
    public void MapFileLoad(string mapName, GameObject TempGridPanel)
    {
        // The name is used verbatim, so 'Level1' gives the path Maps/Level1.txt.
        String mapPath = "Maps/" + mapName +".txt";
        var textAsset = Util.LoadResource<TextAsset>(mapPath);

        // A missing map is not treated as an error: nothing is created and nothing is broadcast.
        if (textAsset == null)
        {
            return;
        }
        string content = textAsset.text; //获取文件内容
        // Splitting on both '\r' and '\n' with RemoveEmptyEntries handles CRLF and LF files alike.
        // For example, 'A\r\nB\r\n' gives ['A', 'B'] with no blank entries between them, so blank
        // lines never reach the parser.
        char[] spliter = { '\r', '\n' };
        string[] LineBuilding = content.Split(spliter, StringSplitOptions.RemoveEmptyEntries);

        bool isPitfallOrTotem = false;

        for (var i=0; i < LineBuilding.Length; ++i)   //解析返回数据，一行一行读
        {
            // The flag is reset for every line so that a 't' prefix on one line never carries over
            // to the next one.
            isPitfallOrTotem = false; //初始化 
            
            // A leading 't' sets the pitfall/totem flag, and the prefix is removed so the rest
            // parses as numbers: 't3+1001+12+20' becomes '3+1001+12+20' with the flag set. The
            // stripped text is written back into the array before parsing.
            if(LineBuilding[i].Length > 0 && LineBuilding[i][0] == 't') //判断是否有道具
            {
                isPitfallOrTotem = true;
                LineBuilding[i] = LineBuilding[i].Substring(1);         //获取建筑类型数据
            }
            
            // BuildingStringSplit returns either an empty list or four or five ints. A non-numeric
            // field makes int.Parse throw, and nothing in this loop catches it, so the exception
            // leaves MapFileLoad.
            List<int> buildingParam = BuildingStringSplit(LineBuilding[i]);
            
            // Fewer than four values means the line had under four non-empty '+'-separated fields.
            // That line is skipped and the lines after it still load.
            if (buildingParam.Count < 4)
            {
                continue;//返回信息不能为空行，此类错误需报错并且不影响下一个数据解析
            }

            // Lines whose field 1 is a camera-focus id create no building. Their grid cell is
            // converted to a world position and broadcast on CAMERA_FOCUS_POS_INITED, and the loop
            // moves on. If several lines qualify, each one broadcasts, in file order.
            if (BuildingEditor.IsSpecialBuildingForCameraFocus(buildingParam[1]))
            {
                Vector3 tempInitPos = GridPlane.GetBuildingGridPosition(new GridIndex(buildingParam[2], buildingParam[3]));
                Messenger.Broadcast<Vector3>("CAMERA_FOCUS_POS_INITED", tempInitPos);
                continue;
            }

            // Level defaults to 0 when the line has only four fields; '3+1001+12+20+4' gives level
            // 4.
            int level = 0;
            if(buildingParam.Count > 4)
            {
                level = buildingParam[4];
            }
            // tempMap starts as null and is passed by ref, so the callee may assign building data
            // to it. A fresh null is used for every line, and the variable is not read after the
            // call.
            MapBuilding tempMap = null;
            // Fields 0 to 3 are passed unchanged and in file order, followed by the level and the
            // pitfall/totem flag.
            MonoSceneSingleton<FightManager>.GetInstance().CreateBuildingForFight(TempGridPanel, ref tempMap, buildingParam[0], buildingParam[1], buildingParam[2], buildingParam[3], level, isPitfallOrTotem);
        }
    }

    /// <summary>
    /// Parses a '+'-separated string into its leading integers. Null or empty input, and input with
    /// fewer than four non-empty fields, gives an empty list. Otherwise the first four fields are
    /// parsed, plus a fifth when present, and any later fields are ignored. Example:
    /// '3+1001+12+20+4+9' gives [3, 1001, 12, 20, 4].
    /// </summary>
    public static List<int> BuildingStringSplit(string buildingString)
    {
        List<int> tempResult = new List<int>();

        // String == compares by value and accepts null on either side, so neither test can throw
        // whatever order they are written in.
        if(buildingString == string.Empty || buildingString == null)
        {
            return tempResult;
        }

        // RemoveEmptyEntries drops empty fields, so doubled or trailing pluses shift the later
        // values left: '3++1001+12+20+' yields ['3', '1001', '12', '20'].
        string[] tempSplit = buildingString.Split(new Char[] { '+' }, StringSplitOptions.RemoveEmptyEntries);

        // An empty result, rather than an exception, is how a short line is reported; MapFileLoad
        // checks Count < 4 and skips the line.
        if(tempSplit.Length < 4)
        {
            return tempResult;
        }

        // int.Parse throws FormatException on non-integer text and OverflowException outside the
        // Int32 range. No value is added to the list after a throw, and the partial list is never
        // returned.
        tempResult.Add(int.Parse(tempSplit[0]));
        tempResult.Add(int.Parse(tempSplit[1]));
        tempResult.Add(int.Parse(tempSplit[2]));
        tempResult.Add(int.Parse(tempSplit[3]));

        // The fifth field is the only optional one, and fields beyond it are never read.
        if(tempSplit.Length >= 5)
        {
            tempResult.Add(int.Parse(tempSplit[4]));
        }

        return tempResult;
    }

    /// <summary>
    /// Creates the map data and scene object for one building. buildingFactor2 is checked as the
    /// building type id, and buildingFactor3/buildingFactor4 form its grid cell. TempM is only
    /// created when the caller passes null, and because it is passed by ref the caller receives the
    /// created data. Army placement buildings become placement areas and return a building object
    /// only in the map editor. Every other building is created through BuildingFactory with
    /// buildingFactor5, and in the map editor it is first registered with PlayerData.
    /// </summary>
    public static GameObject MapStrParse(GameObject TempGridPanel, ref MapBuilding TempM, int buildingFactor1, int buildingFactor2,
                                                int buildingFactor3, int buildingFactor4, int buildingFactor5 = 0 , bool isPitfallOrTotem = false)
    {
        #region 初始化  
        // Data passed in by the caller is kept as it is, so factors 1 to 4 and isPitfallOrTotem
        // only take effect when TempM is null.
        if (TempM == null)
            TempM = MapParser.InitMapBuildingData(buildingFactor1, buildingFactor2, buildingFactor3, buildingFactor4, isPitfallOrTotem);                         //创建建筑数据  
        #endregion

        ////////////////////////检测是否有兵营/////////////
        if (BuildingEditor.IsPlaceArmyBuilding(buildingFactor2))
        {
            // Army placement buildings take a separate path. The area is described by a position
            // and an anchor cell and then built by InitPlaceArmyArea, and this branch always
            // returns before the generic building creation below.
            ArmyPlaceArea TempArea = new ArmyPlaceArea();

            #region 读取城区兵营
            // Each listed type id maps to exactly one area position, and that position then
            // decides which InitPlaceArmyArea builder runs. An id that passes IsPlaceArmyBuilding
            // but is not listed leaves AreaPos at the value ArmyPlaceArea starts with.
            switch (buildingFactor2)            //判断兵营位置
            {
                case 83301: TempArea.AreaPos = PlaceArmyAreaPos.UP_RIGHT; break;
                case 82301: TempArea.AreaPos = PlaceArmyAreaPos.UP_MIDDLE; break;
                case 83201: TempArea.AreaPos = PlaceArmyAreaPos.UP_LEFT; break;
                case 83501: TempArea.AreaPos = PlaceArmyAreaPos.RIGHT_UP; break;
                case 82501: TempArea.AreaPos = PlaceArmyAreaPos.RIGHT_MIDDLE; break;
                case 83401: TempArea.AreaPos = PlaceArmyAreaPos.RIGHT_DOWN; break;
                case 83101: TempArea.AreaPos = PlaceArmyAreaPos.DOWN_RIGHT; break;
                case 80501: TempArea.AreaPos = PlaceArmyAreaPos.DOWN_MIDDLE; break;
                case 83001: TempArea.AreaPos = PlaceArmyAreaPos.DOWN_LEFT; break;
                case 82901: TempArea.AreaPos = PlaceArmyAreaPos.LEFT_DOWN; break;
                case 80301: TempArea.AreaPos = PlaceArmyAreaPos.LEFT_MIDDLE; break;
                case 82801: TempArea.AreaPos = PlaceArmyAreaPos.LEFT_UP; break;
                case 80401: TempArea.AreaPos = PlaceArmyAreaPos.LEFTANDDOWN; break;
                case 82401: TempArea.AreaPos = PlaceArmyAreaPos.RIGHTANDUP; break;
                case 82601: TempArea.AreaPos = PlaceArmyAreaPos.LEFTANDUP; break;
                case 82701: TempArea.AreaPos = PlaceArmyAreaPos.RIGHTANDDOWN; break;
                case 83701: TempArea.AreaPos = PlaceArmyAreaPos.SINGLE_TWO; break;
                case 83801: TempArea.AreaPos = PlaceArmyAreaPos.SINGLE_ONE; break;
                case 83901: TempArea.AreaPos = PlaceArmyAreaPos.SINGLE_EIGHT; break;
                case 84001: TempArea.AreaPos = PlaceArmyAreaPos.SINGLE_FOUR; break;
                case 84101: TempArea.AreaPos = PlaceArmyAreaPos.SINGLE_FIVE; break;
                case 84201: TempArea.AreaPos = PlaceArmyAreaPos.SINGLE_SIX; break;
                case 84301: TempArea.AreaPos = PlaceArmyAreaPos.SINGLE_THREE; break;
                case 84401: TempArea.AreaPos = PlaceArmyAreaPos.SINGLE_SEVEN; break;
            }
            #endregion
            // The building grid cell is mapped to world space and then back onto the path grid,
            // because the area builders offset in path-grid cells. Stepping one cell back in X and
            // Z then gives the anchor. Example: if the building maps to path cell (21, 31), the
            // anchor is (20, 30).
            GridIndex tempBuildingGridIndex = new GridIndex(buildingFactor3, buildingFactor4);       //世界位置变换
            Vector3 tempResult = GridPlane.GetBuildingGridPosition(tempBuildingGridIndex);
            tempBuildingGridIndex = GridPlane.GetPathGridIndex(tempResult);
            tempBuildingGridIndex.XIndex -= 1; tempBuildingGridIndex.ZIndex -= 1;                    //要以左上角为基准

            // LeftUpGrid is the anchor every builder offsets from. It is used both for the
            // builder's grid info and, through GetPathGridPosition, for its world position.
            TempArea.LeftUpGrid = new GridIndex(tempBuildingGridIndex.XIndex, tempBuildingGridIndex.ZIndex);

            // InitPlaceArmyArea returns null for any AreaPos that none of its builders handle.
            GameObject tempArmyArea = InitPlaceArmyArea(TempArea, TempGridPanel);//countnumber不用

            GameObject tempBuildingGo = null;
            // Only the map editor gets a visible building object for an army building. The area is
            // parented to that object, so moving or destroying the building also moves or destroys
            // the area with it.
            if (SceneConfig.GetInstance().GetSceneType() == SceneType.MapEditor)
            {
                tempBuildingGo = BuildingFactory.GetInstance().createBuilding(TempM, 0);
                tempArmyArea.transform.parent = tempBuildingGo.transform;
            }

            if (tempArmyArea != null && SceneConfig.GetInstance().GetSceneType() != SceneType.MapEditor)
            {
                // In the four listed replay modes, and outside the map editor, this block links
                // the area to TempM.id and registers it with FightCommandPlayer. The two calls
                // after the block run for every scene type as well.
                if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.FIGHT_VIDEO_REPLAY 
                    || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.FIGHT_PVE_VIDEO_REPLAY 
                    || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_FIGHT_PVE_VIDEO_REPLAY
                    || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_FIGHT_PVP_VIDEO_REPLAY) //战斗回放
                {
                    tempArmyArea.GetComponent<PlaceArmyArea>().SetAreaBuildingID(TempM.id);
                    MonoSingleton<FightCommandPlayer>.GetInstance().AddPlaceArmyArea(TempM.id, tempArmyArea.GetComponent<PlaceArmyArea>());
                }
            }

            // TempM.id ties the area to its building, and FightCommandPlayer stores the area under
            // that same id.
            tempArmyArea.GetComponent<PlaceArmyArea>().SetAreaBuildingID(TempM.id);       //根据放置兵营区域数据找到对应的建筑id 
            MonoSingleton<FightCommandPlayer>.GetInstance().AddPlaceArmyArea(TempM.id, tempArmyArea.GetComponent<PlaceArmyArea>());
            // tempBuildingGo is only assigned in the map editor, so outside it the caller receives
            // null for army buildings.
            return tempBuildingGo;
        }

        // Only the map editor registers the data with PlayerData before the object is created.
        // Flag and Snare types are marked IsSet and added to the pitfall and totem collections;
        // every other type goes to the general building data. The second argument of the two add
        // calls is passed as null.
        if (SceneConfig.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            // Flag data is handled as a PitfallBuilding and Snare data as a TotemBuilding. The
            // as-casts yield null if the object is of a different class.
            if (TempM.type == MapBuildingType.Flag)
            {
                (TempM as PitfallBuilding).IsSet = true;
                Singleton<PlayerData>.GetInstance().AddPitfallBuilding(TempM as PitfallBuilding, null);
            }
            else if (TempM.type == MapBuildingType.Snare)
            {
                (TempM as TotemBuilding).IsSet = true;
                Singleton<PlayerData>.GetInstance().AddTotemBuilding(TempM as TotemBuilding, null);
            }
            else
            {
                Singleton<PlayerData>.GetInstance().AddPlayertBuildingData(TempM);           //加入数据
            }
        }
        // buildingFactor5 reaches createBuilding only on this path; the army building path above
        // passes 0 instead. In MapFileLoad this fifth value is the level, which defaults to 0.
        return Singleton<BuildingFactory>.GetInstance().createBuilding(TempM, buildingFactor5);   //建筑数据初始化
    }

    /// <summary>
    /// Builds a straight area along the upper side for UP_LEFT, UP_MIDDLE and UP_RIGHT, with no
    /// rotation. The grid info is centred in X on the anchor and one cell higher in Z. Example:
    /// side width 5, height 3, path cell size 1, anchor (10, 20) at world (a, b) gives grid info
    /// (8, 21) and world position (a − 2, y, b + 1).
    /// </summary>
    private static GameObject InitUpPlaceArmyArea(ArmyPlaceArea tempArea, GameObject tempGridPanel)
    {
        int tempWidth = 0;
        int tempHight = 0;

        float tempWidthWorld = 0.0f;
        float tempHightWorld = 0.0f;

        Quaternion tempQuaternion = Quaternion.identity;
        Vector3 tempInitPos = new Vector3();

        GridIndex tempGridInfo = new GridIndex(-1, -1);

        // Converts a path-grid cell count into panel-scaled world units. The panel's X scale is
        // divided by the building grid's X cell count and by GridSizeForBuilding, then multiplied
        // by GridSizeForPath. Example: scale 100, 50 cells, building size 2 and path size 1 give
        // 100 / 50 / 2 * 1 = 1.0. The expression runs left to right in float because localScale.x
        // is a float.
        float tempGridToWorldSize = tempGridPanel.transform.localScale.x / GridPlane.GetXGridCountForBuilding() / Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;

        tempWidth = Singleton<GlobalConfig>.GetInstance().WidthForPlaceArmySide;
        tempHight = Singleton<GlobalConfig>.GetInstance().HightForPlaceArmySide;

        // Here the local x scale comes from the side width and the z scale from the side height.
        // The right and left builders swap these two.
        tempWidthWorld = tempWidth * tempGridToWorldSize;
        tempHightWorld = tempHight * tempGridToWorldSize;

        // Integer division centres the strip on odd widths: width 5 gives 2, so the grid info
        // starts two cells left of the anchor. Width 4 gives 1.
        tempGridInfo.XIndex = tempArea.LeftUpGrid.XIndex - (tempWidth - 1) / 2;
        tempGridInfo.ZIndex = tempArea.LeftUpGrid.ZIndex + 1;

        Vector3 tempInitPosAdd = GridPlane.GetPathGridPosition(tempArea.LeftUpGrid);
        // The world offset divides by 2.0f, so even widths land between cells. Width 4 shifts by
        // 1.5 path cells while the grid info above shifts by only 1.
        tempInitPos.x = tempInitPosAdd.x - (tempWidth - 1) / 2.0f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;
        // Every builder places its area at BuildingGridPlaneYOffset, whatever world y the anchor
        // cell itself has.
        tempInitPos.y = Singleton<GlobalConfig>.GetInstance().BuildingGridPlaneYOffset;
        tempInitPos.z = tempInitPosAdd.z + (tempHight - 1) / 2.0f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;
        tempQuaternion = Quaternion.Euler(0, 0, 0);

        GameObject tempResult = null;

        // UP_LEFT and UP_MIDDLE have their own prefabs. UP_RIGHT, and any other position that
        // reaches this builder, gets the right-hand prefab.
        if (tempArea.AreaPos == PlaceArmyAreaPos.UP_LEFT)
        {
            tempResult = (GameObject)UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/PlaceArmyAreaUpLeft"), tempInitPos, tempQuaternion);
        }
        else if (tempArea.AreaPos == PlaceArmyAreaPos.UP_MIDDLE)
        {
            tempResult = (GameObject)UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/PlaceArmyAreaUpMiddle"), tempInitPos, tempQuaternion);
        }
        else
        {
            tempResult = (GameObject)UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/PlaceArmyAreaUpRight"), tempInitPos, tempQuaternion);
        }

        // The PlaceArmyArea component is added at runtime. Init receives the area position and the
        // computed grid info, not the anchor itself.
        tempResult.AddComponent(typeof(PlaceArmyArea));
        PlaceArmyArea tempPlaceArmyArea = tempResult.GetComponent<PlaceArmyArea>();
        tempPlaceArmyArea.Init(tempArea.AreaPos, tempGridInfo);

        // Scale is set after Init. Vector3.zero is only a starting value, since x, y and z are all
        // assigned: x and z come from the world sizes and y is fixed at 1.
        Vector3 tempScale = Vector3.zero;
        tempScale.x = tempWidthWorld;
        tempScale.y = 1;
        tempScale.z = tempHightWorld;
        tempResult.transform.localScale = tempScale;
        return tempResult;
    }

    /// <summary>
    /// Builds a straight area along the right side, turned 90 degrees about Y. The grid info is one
    /// cell past the anchor in X and centred in Z. Example: side width 5, height 3, path size 1,
    /// anchor (10, 20) at (a, b) gives grid info (11, 22) and world position (a + 1, y, b + 2).
    /// </summary>
    private static GameObject InitRightPlaceArmyArea(ArmyPlaceArea tempArea, GameObject tempGridPanel)
    {
        int tempWidth = 0;
        int tempHight = 0;

        float tempWidthWorld = 0.0f;
        float tempHightWorld = 0.0f;

        Quaternion tempQuaternion = Quaternion.identity;
        Vector3 tempInitPos = new Vector3();

        GridIndex tempGridInfo = new GridIndex(-1, -1);

        float tempGridToWorldSize = tempGridPanel.transform.localScale.x / GridPlane.GetXGridCountForBuilding() / Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;

        tempHight = Singleton<GlobalConfig>.GetInstance().HightForPlaceArmySide;
        tempWidth = Singleton<GlobalConfig>.GetInstance().WidthForPlaceArmySide;

        // Sizes are crossed compared with the up and down builders: the x scale comes from the
        // side height and the z scale from the side width.
        tempWidthWorld = tempHight * tempGridToWorldSize;
        tempHightWorld = tempWidth * tempGridToWorldSize;

        tempGridInfo.XIndex = tempArea.LeftUpGrid.XIndex + 1;
        tempGridInfo.ZIndex = tempArea.LeftUpGrid.ZIndex + (tempWidth - 1) / 2;

        Vector3 tempInitPosAdd = GridPlane.GetPathGridPosition(tempArea.LeftUpGrid);
        tempInitPos.x = tempInitPosAdd.x + (tempHight - 1) / 2.0f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;
        tempInitPos.y = Singleton<GlobalConfig>.GetInstance().BuildingGridPlaneYOffset;
        tempInitPos.z = tempInitPosAdd.z + (tempWidth - 1) / 2.0f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;
        tempQuaternion = Quaternion.Euler(0, 90, 0);

        GameObject tempResult = null;

        // RIGHT_UP and RIGHT_MIDDLE have their own prefabs. RIGHT_DOWN, and any other position
        // that reaches this builder, gets the third one.
        if (tempArea.AreaPos == PlaceArmyAreaPos.RIGHT_UP)
        {
            tempResult = (GameObject)UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/PlaceArmyAreaRightUp"), tempInitPos, tempQuaternion);
        }
        else if (tempArea.AreaPos == PlaceArmyAreaPos.RIGHT_MIDDLE)
        {
            tempResult = (GameObject)UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/PlaceArmyAreaRightMiddle"), tempInitPos, tempQuaternion);
        }
        else
        {
            tempResult = (GameObject)UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/PlaceArmyAreaRightDown"), tempInitPos, tempQuaternion);
        }

        tempResult.AddComponent(typeof(PlaceArmyArea));
        PlaceArmyArea tempPlaceArmyArea = tempResult.GetComponent<PlaceArmyArea>();
        tempPlaceArmyArea.Init(tempArea.AreaPos, tempGridInfo);

        Vector3 tempScale = Vector3.zero;
        tempScale.x = tempWidthWorld;
        tempScale.y = 1;
        tempScale.z = tempHightWorld;
        tempResult.transform.localScale = tempScale;
        return tempResult;
    }

    /// <summary>
    /// Builds a straight area along the lower side, the mirror of the up builder, turned −180
    /// degrees about Y. The grid info is centred in X and one cell lower in Z. Example: side width
    /// 5, height 3, path size 1, anchor (10, 20) at (a, b) gives grid info (12, 19) and world
    /// position (a + 2, y, b − 1).
    /// </summary>
    private static GameObject InitDownPlaceArmyArea(ArmyPlaceArea tempArea, GameObject tempGridPanel)
    {
        int tempWidth = 0;
        int tempHight = 0;

        float tempWidthWorld = 0.0f;
        float tempHightWorld = 0.0f;

        Quaternion tempQuaternion = Quaternion.identity;
        Vector3 tempInitPos = new Vector3();

        GridIndex tempGridInfo = new GridIndex(-1, -1);

        float tempGridToWorldSize = tempGridPanel.transform.localScale.x / GridPlane.GetXGridCountForBuilding() / Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;

        tempWidth = Singleton<GlobalConfig>.GetInstance().WidthForPlaceArmySide;
        tempHight = Singleton<GlobalConfig>.GetInstance().HightForPlaceArmySide;

        tempWidthWorld = tempWidth * tempGridToWorldSize;
        tempHightWorld = tempHight * tempGridToWorldSize;

        // The centring goes toward +X here, where the up builder goes toward −X, so the same
        // integer division of (width − 1) / 2 applies in the opposite direction.
        tempGridInfo.XIndex = tempArea.LeftUpGrid.XIndex + (tempWidth - 1) / 2;
        tempGridInfo.ZIndex = tempArea.LeftUpGrid.ZIndex - 1;

        Vector3 tempInitPosAdd = GridPlane.GetPathGridPosition(tempArea.LeftUpGrid);
        tempInitPos.x = tempInitPosAdd.x + (tempWidth - 1) / 2.0f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;
        tempInitPos.y = Singleton<GlobalConfig>.GetInstance().BuildingGridPlaneYOffset;
        tempInitPos.z = tempInitPosAdd.z - (tempHight - 1) / 2.0f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;
        tempQuaternion = Quaternion.Euler(0, -180, 0);

        GameObject tempResult = null;

        // DOWN_LEFT and DOWN_MIDDLE have their own prefabs. DOWN_RIGHT, and any other position
        // that reaches this builder, gets the third one.
        if (tempArea.AreaPos == PlaceArmyAreaPos.DOWN_LEFT)
        {
            tempResult = (GameObject)UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/PlaceArmyAreaDownLeft"), tempInitPos, tempQuaternion);
        }
        else if (tempArea.AreaPos == PlaceArmyAreaPos.DOWN_MIDDLE)
        {
            tempResult = (GameObject)UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/PlaceArmyAreaDownMiddle"), tempInitPos, tempQuaternion);
        }
        else
        {
            tempResult = (GameObject)UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/PlaceArmyAreaDownRight"), tempInitPos, tempQuaternion);
        }

        tempResult.AddComponent(typeof(PlaceArmyArea));
        PlaceArmyArea tempPlaceArmyArea = tempResult.GetComponent<PlaceArmyArea>();
        tempPlaceArmyArea.Init(tempArea.AreaPos, tempGridInfo);

        Vector3 tempScale = Vector3.zero;
        tempScale.x = tempWidthWorld;
        tempScale.y = 1;
        tempScale.z = tempHightWorld;
        tempResult.transform.localScale = tempScale;
        return tempResult;
    }

    /// <summary>
    /// Builds a straight area along the left side, turned −90 degrees about Y, with the same
    /// crossed sizes as the right builder. The grid info is one cell before the anchor in X and
    /// centred toward −Z. Example: side width 5, height 3, path size 1, anchor (10, 20) at (a, b)
    /// gives grid info (9, 18) and world position (a − 1, y, b − 2).
    /// </summary>
    private static GameObject InitLeftPlaceArmyArea(ArmyPlaceArea tempArea, GameObject tempGridPanel)
    {
        int tempWidth = 0;
        int tempHight = 0;

        float tempWidthWorld = 0.0f;
        float tempHightWorld = 0.0f;

        Quaternion tempQuaternion = Quaternion.identity;
        Vector3 tempInitPos = new Vector3();

        GridIndex tempGridInfo = new GridIndex(-1, -1);

        float tempGridToWorldSize = tempGridPanel.transform.localScale.x / GridPlane.GetXGridCountForBuilding() / Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;

        tempHight = Singleton<GlobalConfig>.GetInstance().HightForPlaceArmySide;
        tempWidth = Singleton<GlobalConfig>.GetInstance().WidthForPlaceArmySide;

        tempWidthWorld = tempHight * tempGridToWorldSize;
        tempHightWorld = tempWidth * tempGridToWorldSize;

        tempGridInfo.XIndex = tempArea.LeftUpGrid.XIndex - 1;
        tempGridInfo.ZIndex = tempArea.LeftUpGrid.ZIndex - (tempWidth - 1) / 2;

        Vector3 tempInitPosAdd = GridPlane.GetPathGridPosition(tempArea.LeftUpGrid);
        tempInitPos.x = tempInitPosAdd.x - (tempHight - 1) / 2.0f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;
        tempInitPos.y = Singleton<GlobalConfig>.GetInstance().BuildingGridPlaneYOffset;
        tempInitPos.z = tempInitPosAdd.z - (tempWidth - 1) / 2.0f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;
        tempQuaternion = Quaternion.Euler(0, -90, 0);

        GameObject tempResult = null;

        // LEFT_UP and LEFT_MIDDLE have their own prefabs. LEFT_DOWN, and any other position that
        // reaches this builder, gets the third one.
        if (tempArea.AreaPos == PlaceArmyAreaPos.LEFT_UP)
        {
            tempResult = (GameObject)UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/PlaceArmyAreaLeftUp"), tempInitPos, tempQuaternion);
        }
        else if (tempArea.AreaPos == PlaceArmyAreaPos.LEFT_MIDDLE)
        {
            tempResult = (GameObject)UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/PlaceArmyAreaLeftMiddle"), tempInitPos, tempQuaternion);
        }
        else
        {
            tempResult = (GameObject)UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/PlaceArmyAreaLeftDown"), tempInitPos, tempQuaternion);
        }

        tempResult.AddComponent(typeof(PlaceArmyArea));
        PlaceArmyArea tempPlaceArmyArea = tempResult.GetComponent<PlaceArmyArea>();
        tempPlaceArmyArea.Init(tempArea.AreaPos, tempGridInfo);

        Vector3 tempScale = Vector3.zero;
        tempScale.x = tempWidthWorld;
        tempScale.y = 1;
        tempScale.z = tempHightWorld;
        tempResult.transform.localScale = tempScale;
        return tempResult;
    }

    /// <summary>
    /// Builds the LEFTANDDOWN corner area from the generic PlaceArmyArea prefab, rotated 225
    /// degrees. The grid info is the anchor itself. The size uses the middle width and height from
    /// config rather than the side ones.
    /// </summary>
    private static GameObject InitLeftDownPlaceArmyArea(ArmyPlaceArea tempArea, GameObject tempGridPanel)
    {
        float tempWidthWorld = 0.0f;
        float tempHightWorld = 0.0f;

        Quaternion tempQuaternion = Quaternion.identity;
        Vector3 tempInitPos = new Vector3();

        GridIndex tempGridInfo = new GridIndex(-1, -1);

        float tempGridToWorldSize = tempGridPanel.transform.localScale.x / GridPlane.GetXGridCountForBuilding() / Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;

        // Each size is the config value times 1.414213f (about √2), the grid-to-world size, and 2.
        // Example: middle width 2 with grid-to-world 1.0 gives 2 × 1.414213 × 1.0 × 2 ≈ 5.66.
        tempWidthWorld = Singleton<GlobalConfig>.GetInstance().WidthForPlaceArmyMiddle * 1.414213f * tempGridToWorldSize * 2;
        tempHightWorld = Singleton<GlobalConfig>.GetInstance().HightForPlaceArmyMiddle * 1.414213f * tempGridToWorldSize * 2;

        tempGridInfo.XIndex = tempArea.LeftUpGrid.XIndex;
        tempGridInfo.ZIndex = tempArea.LeftUpGrid.ZIndex;

        Vector3 tempInitPosAdd = GridPlane.GetPathGridPosition(tempArea.LeftUpGrid);
        // The fixed shift is 1.75f × 2 = 3.5 path cells on each axis, toward −x and −z for this
        // corner. Example: with a path cell size of 0.5, the centre moves 1.75 world units on each
        // axis.
        tempInitPos.x = tempInitPosAdd.x - 1.75f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath * 2;
        tempInitPos.y = Singleton<GlobalConfig>.GetInstance().BuildingGridPlaneYOffset;
        tempInitPos.z = tempInitPosAdd.z - 1.75f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath * 2;
        tempQuaternion = Quaternion.Euler(0, 225, 0);

        GameObject tempResult = (GameObject)UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/PlaceArmyArea"), tempInitPos, tempQuaternion);

        tempResult.AddComponent(typeof(PlaceArmyArea));
        PlaceArmyArea tempPlaceArmyArea = tempResult.GetComponent<PlaceArmyArea>();
        tempPlaceArmyArea.Init(tempArea.AreaPos, tempGridInfo);

        Vector3 tempScale = Vector3.zero;
        tempScale.x = tempWidthWorld;
        tempScale.y = 1;
        tempScale.z = tempHightWorld;
        tempResult.transform.localScale = tempScale;
        return tempResult;
    }

    /// <summary>
    /// Builds the RIGHTANDUP corner from the generic prefab, rotated 45 degrees. The grid info is
    /// the anchor plus one in both X and Z, and the centre is 3.5 path cells toward +x and +z. The
    /// size uses the same middle-area formula as the other corners.
    /// </summary>
    private static GameObject InitRightUpPlaceArmyArea(ArmyPlaceArea tempArea, GameObject tempGridPanel)
    {
        float tempWidthWorld = 0.0f;
        float tempHightWorld = 0.0f;

        Quaternion tempQuaternion = Quaternion.identity;
        Vector3 tempInitPos = new Vector3();

        GridIndex tempGridInfo = new GridIndex(-1, -1);

        float tempGridToWorldSize = tempGridPanel.transform.localScale.x / GridPlane.GetXGridCountForBuilding() / Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;

        tempWidthWorld = Singleton<GlobalConfig>.GetInstance().WidthForPlaceArmyMiddle * 1.414213f * tempGridToWorldSize * 2;
        tempHightWorld = Singleton<GlobalConfig>.GetInstance().HightForPlaceArmyMiddle * 1.414213f * tempGridToWorldSize * 2;

        tempGridInfo.XIndex = tempArea.LeftUpGrid.XIndex + 1;
        tempGridInfo.ZIndex = tempArea.LeftUpGrid.ZIndex + 1;

        Vector3 tempInitPosAdd = GridPlane.GetPathGridPosition(tempArea.LeftUpGrid);
        tempInitPos.x = tempInitPosAdd.x + 1.75f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath * 2;
        tempInitPos.y = Singleton<GlobalConfig>.GetInstance().BuildingGridPlaneYOffset;
        tempInitPos.z = tempInitPosAdd.z + 1.75f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath * 2;
        tempQuaternion = Quaternion.Euler(0, 45, 0);

        GameObject tempResult = (GameObject)UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/PlaceArmyArea"), tempInitPos, tempQuaternion);

        tempResult.AddComponent(typeof(PlaceArmyArea));
        PlaceArmyArea tempPlaceArmyArea = tempResult.GetComponent<PlaceArmyArea>();
        tempPlaceArmyArea.Init(tempArea.AreaPos, tempGridInfo);

        Vector3 tempScale = Vector3.zero;
        tempScale.x = tempWidthWorld;
        tempScale.y = 1;
        tempScale.z = tempHightWorld;
        tempResult.transform.localScale = tempScale;
        return tempResult;
    }

    /// <summary>
    /// Uses the same grid info, size, 3.5-cell shift toward −x and −z, and 225-degree rotation as
    /// the LEFTANDDOWN corner. Only the prefab differs: this one uses PlaceArmyAreaSingle.
    /// </summary>
    private static GameObject InitPlaceArmySingleOne(ArmyPlaceArea tempArea, GameObject tempGridPanel)
    {
        float tempWidthWorld = 0.0f;
        float tempHightWorld = 0.0f;

        Quaternion tempQuaternion = Quaternion.identity;
        Vector3 tempInitPos = new Vector3();

        GridIndex tempGridInfo = new GridIndex(-1, -1);

        float tempGridToWorldSize = tempGridPanel.transform.localScale.x / GridPlane.GetXGridCountForBuilding() / Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;

        tempWidthWorld = Singleton<GlobalConfig>.GetInstance().WidthForPlaceArmyMiddle * 1.414213f * tempGridToWorldSize * 2;
        tempHightWorld = Singleton<GlobalConfig>.GetInstance().HightForPlaceArmyMiddle * 1.414213f * tempGridToWorldSize * 2;

        tempGridInfo.XIndex = tempArea.LeftUpGrid.XIndex;
        tempGridInfo.ZIndex = tempArea.LeftUpGrid.ZIndex;

        Vector3 tempInitPosAdd = GridPlane.GetPathGridPosition(tempArea.LeftUpGrid);
        tempInitPos.x = tempInitPosAdd.x - 1.75f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath * 2;
        tempInitPos.y = Singleton<GlobalConfig>.GetInstance().BuildingGridPlaneYOffset;
        tempInitPos.z = tempInitPosAdd.z - 1.75f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath * 2;
        tempQuaternion = Quaternion.Euler(0, 225, 0);

        GameObject tempResult = (GameObject)UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/PlaceArmyAreaSingle"), tempInitPos, tempQuaternion);

        tempResult.AddComponent(typeof(PlaceArmyArea));
        PlaceArmyArea tempPlaceArmyArea = tempResult.GetComponent<PlaceArmyArea>();
        tempPlaceArmyArea.Init(tempArea.AreaPos, tempGridInfo);

        Vector3 tempScale = Vector3.zero;
        tempScale.x = tempWidthWorld;
        tempScale.y = 1;
        tempScale.z = tempHightWorld;
        tempResult.transform.localScale = tempScale;
        return tempResult;
    }

    /// <summary>
    /// Placed like a left side area: grid info X − 1 and centred toward −Z, centre shifted toward
    /// −x and −z, and crossed sizes. Unlike the left builder it is not rotated, so the x scale is
    /// the side height and the z scale the side width in world axes as well.
    /// </summary>
    private static GameObject InitPlaceArmySingleTwo(ArmyPlaceArea tempArea, GameObject tempGridPanel)
    {
        int tempWidth = 0;
        int tempHight = 0;

        float tempWidthWorld = 0.0f;
        float tempHightWorld = 0.0f;

        Quaternion tempQuaternion = Quaternion.identity;
        Vector3 tempInitPos = new Vector3();

        GridIndex tempGridInfo = new GridIndex(-1, -1);

        float tempGridToWorldSize = tempGridPanel.transform.localScale.x / GridPlane.GetXGridCountForBuilding() / Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;

        tempHight = Singleton<GlobalConfig>.GetInstance().HightForPlaceArmySide;
        tempWidth = Singleton<GlobalConfig>.GetInstance().WidthForPlaceArmySide;

        tempWidthWorld = tempHight * tempGridToWorldSize;
        tempHightWorld = tempWidth * tempGridToWorldSize;

        tempGridInfo.XIndex = tempArea.LeftUpGrid.XIndex - 1;
        tempGridInfo.ZIndex = tempArea.LeftUpGrid.ZIndex - (tempWidth - 1) / 2;

        Vector3 tempInitPosAdd = GridPlane.GetPathGridPosition(tempArea.LeftUpGrid);
        tempInitPos.x = tempInitPosAdd.x - (tempHight - 1) / 2.0f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;
        tempInitPos.y = Singleton<GlobalConfig>.GetInstance().BuildingGridPlaneYOffset;
        tempInitPos.z = tempInitPosAdd.z - (tempWidth - 1) / 2.0f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;
        tempQuaternion = Quaternion.Euler(0, 0, 0);

        GameObject tempResult = (GameObject)UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/PlaceArmyAreaSingle"), tempInitPos, tempQuaternion);

        tempResult.AddComponent(typeof(PlaceArmyArea));
        PlaceArmyArea tempPlaceArmyArea = tempResult.GetComponent<PlaceArmyArea>();
        tempPlaceArmyArea.Init(tempArea.AreaPos, tempGridInfo);

        Vector3 tempScale = Vector3.zero;
        tempScale.x = tempWidthWorld;
        tempScale.y = 1;
        tempScale.z = tempHightWorld;
        tempResult.transform.localScale = tempScale;
        return tempResult;
    }

    /// <summary>
    /// Matches the LEFTANDUP corner with the single prefab. The grid info is (X, Z + 1), the centre
    /// is 3.5 path cells toward −x and +z, and the rotation is −45 degrees.
    /// </summary>
    private static GameObject InitPlaceArmySingleThree(ArmyPlaceArea tempArea, GameObject tempGridPanel)
    {
        float tempWidthWorld = 0.0f;
        float tempHightWorld = 0.0f;

        Quaternion tempQuaternion = Quaternion.identity;
        Vector3 tempInitPos = new Vector3();

        GridIndex tempGridInfo = new GridIndex(-1, -1);

        float tempGridToWorldSize = tempGridPanel.transform.localScale.x / GridPlane.GetXGridCountForBuilding() / Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;

        tempWidthWorld = Singleton<GlobalConfig>.GetInstance().WidthForPlaceArmyMiddle * 1.414213f * tempGridToWorldSize * 2;
        tempHightWorld = Singleton<GlobalConfig>.GetInstance().HightForPlaceArmyMiddle * 1.414213f * tempGridToWorldSize * 2;

        tempGridInfo.XIndex = tempArea.LeftUpGrid.XIndex;
        tempGridInfo.ZIndex = tempArea.LeftUpGrid.ZIndex + 1;

        Vector3 tempInitPosAdd = GridPlane.GetPathGridPosition(tempArea.LeftUpGrid);
        tempInitPos.x = tempInitPosAdd.x - 1.75f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath * 2;
        tempInitPos.y = Singleton<GlobalConfig>.GetInstance().BuildingGridPlaneYOffset;
        tempInitPos.z = tempInitPosAdd.z + 1.75f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath * 2;
        tempQuaternion = Quaternion.Euler(0, -45, 0);

        GameObject tempResult = (GameObject)UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/PlaceArmyAreaSingle"), tempInitPos, tempQuaternion);

        tempResult.AddComponent(typeof(PlaceArmyArea));
        PlaceArmyArea tempPlaceArmyArea = tempResult.GetComponent<PlaceArmyArea>();
        tempPlaceArmyArea.Init(tempArea.AreaPos, tempGridInfo);

        Vector3 tempScale = Vector3.zero;
        tempScale.x = tempWidthWorld;
        tempScale.y = 1;
        tempScale.z = tempHightWorld;
        tempResult.transform.localScale = tempScale;
        return tempResult;
    }

    /// <summary>
    /// Identical to an up side area in grid info, world position, size and rotation. Only the
    /// single prefab differs.
    /// </summary>
    private static GameObject InitPlaceArmySingleFour(ArmyPlaceArea tempArea, GameObject tempGridPanel)
    {
        int tempWidth = 0;
        int tempHight = 0;

        float tempWidthWorld = 0.0f;
        float tempHightWorld = 0.0f;

        Quaternion tempQuaternion = Quaternion.identity;
        Vector3 tempInitPos = new Vector3();

        GridIndex tempGridInfo = new GridIndex(-1, -1);

        float tempGridToWorldSize = tempGridPanel.transform.localScale.x / GridPlane.GetXGridCountForBuilding() / Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;

        tempWidth = Singleton<GlobalConfig>.GetInstance().WidthForPlaceArmySide;
        tempHight = Singleton<GlobalConfig>.GetInstance().HightForPlaceArmySide;

        tempWidthWorld = tempWidth * tempGridToWorldSize;
        tempHightWorld = tempHight * tempGridToWorldSize;

        tempGridInfo.XIndex = tempArea.LeftUpGrid.XIndex - (tempWidth - 1) / 2;
        tempGridInfo.ZIndex = tempArea.LeftUpGrid.ZIndex + 1;

        Vector3 tempInitPosAdd = GridPlane.GetPathGridPosition(tempArea.LeftUpGrid);
        tempInitPos.x = tempInitPosAdd.x - (tempWidth - 1) / 2.0f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;
        tempInitPos.y = Singleton<GlobalConfig>.GetInstance().BuildingGridPlaneYOffset;
        tempInitPos.z = tempInitPosAdd.z + (tempHight - 1) / 2.0f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;
        tempQuaternion = Quaternion.Euler(0, 0, 0);

        GameObject tempResult = (GameObject)UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/PlaceArmyAreaSingle"), tempInitPos, tempQuaternion);

        tempResult.AddComponent(typeof(PlaceArmyArea));
        PlaceArmyArea tempPlaceArmyArea = tempResult.GetComponent<PlaceArmyArea>();
        tempPlaceArmyArea.Init(tempArea.AreaPos, tempGridInfo);

        Vector3 tempScale = Vector3.zero;
        tempScale.x = tempWidthWorld;
        tempScale.y = 1;
        tempScale.z = tempHightWorld;
        tempResult.transform.localScale = tempScale;
        return tempResult;
    }

    /// <summary>
    /// Matches the RIGHTANDUP corner with the single prefab: grid info one cell up in both X and Z,
    /// centre 3.5 path cells toward +x and +z, rotation 45 degrees.
    /// </summary>
    private static GameObject InitPlaceArmySingleFive(ArmyPlaceArea tempArea, GameObject tempGridPanel)
    {
        float tempWidthWorld = 0.0f;
        float tempHightWorld = 0.0f;

        Quaternion tempQuaternion = Quaternion.identity;
        Vector3 tempInitPos = new Vector3();

        GridIndex tempGridInfo = new GridIndex(-1, -1);

        float tempGridToWorldSize = tempGridPanel.transform.localScale.x / GridPlane.GetXGridCountForBuilding() / Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;

        tempWidthWorld = Singleton<GlobalConfig>.GetInstance().WidthForPlaceArmyMiddle * 1.414213f * tempGridToWorldSize * 2;
        tempHightWorld = Singleton<GlobalConfig>.GetInstance().HightForPlaceArmyMiddle * 1.414213f * tempGridToWorldSize * 2;

        tempGridInfo.XIndex = tempArea.LeftUpGrid.XIndex + 1;
        tempGridInfo.ZIndex = tempArea.LeftUpGrid.ZIndex + 1;

        Vector3 tempInitPosAdd = GridPlane.GetPathGridPosition(tempArea.LeftUpGrid);
        tempInitPos.x = tempInitPosAdd.x + 1.75f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath * 2;
        tempInitPos.y = Singleton<GlobalConfig>.GetInstance().BuildingGridPlaneYOffset;
        tempInitPos.z = tempInitPosAdd.z + 1.75f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath * 2;
        tempQuaternion = Quaternion.Euler(0, 45, 0);

        GameObject tempResult = (GameObject)UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/PlaceArmyAreaSingle"), tempInitPos, tempQuaternion);

        tempResult.AddComponent(typeof(PlaceArmyArea));
        PlaceArmyArea tempPlaceArmyArea = tempResult.GetComponent<PlaceArmyArea>();
        tempPlaceArmyArea.Init(tempArea.AreaPos, tempGridInfo);

        Vector3 tempScale = Vector3.zero;
        tempScale.x = tempWidthWorld;
        tempScale.y = 1;
        tempScale.z = tempHightWorld;
        tempResult.transform.localScale = tempScale;
        return tempResult;
    }

    /// <summary>
    /// Placed like a right side area: grid info X + 1 and centred toward +Z, centre shifted toward
    /// +x and +z, and crossed sizes. Unlike the right builder its rotation is 0 rather than 90
    /// degrees.
    /// </summary>
    private static GameObject InitPlaceArmySingleSix(ArmyPlaceArea tempArea, GameObject tempGridPanel)
    {
        int tempWidth = 0;
        int tempHight = 0;

        float tempWidthWorld = 0.0f;
        float tempHightWorld = 0.0f;

        Quaternion tempQuaternion = Quaternion.identity;
        Vector3 tempInitPos = new Vector3();

        GridIndex tempGridInfo = new GridIndex(-1, -1);

        float tempGridToWorldSize = tempGridPanel.transform.localScale.x / GridPlane.GetXGridCountForBuilding() / Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;

        tempHight = Singleton<GlobalConfig>.GetInstance().HightForPlaceArmySide;
        tempWidth = Singleton<GlobalConfig>.GetInstance().WidthForPlaceArmySide;

        tempWidthWorld = tempHight * tempGridToWorldSize;
        tempHightWorld = tempWidth * tempGridToWorldSize;

        tempGridInfo.XIndex = tempArea.LeftUpGrid.XIndex + 1;
        tempGridInfo.ZIndex = tempArea.LeftUpGrid.ZIndex + (tempWidth - 1) / 2;

        Vector3 tempInitPosAdd = GridPlane.GetPathGridPosition(tempArea.LeftUpGrid);
        tempInitPos.x = tempInitPosAdd.x + (tempHight - 1) / 2.0f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;
        tempInitPos.y = Singleton<GlobalConfig>.GetInstance().BuildingGridPlaneYOffset;
        tempInitPos.z = tempInitPosAdd.z + (tempWidth - 1) / 2.0f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;
        tempQuaternion = Quaternion.Euler(0, 0, 0);

        GameObject tempResult = (GameObject)UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/PlaceArmyAreaSingle"), tempInitPos, tempQuaternion);

        tempResult.AddComponent(typeof(PlaceArmyArea));
        PlaceArmyArea tempPlaceArmyArea = tempResult.GetComponent<PlaceArmyArea>();
        tempPlaceArmyArea.Init(tempArea.AreaPos, tempGridInfo);

        Vector3 tempScale = Vector3.zero;
        tempScale.x = tempWidthWorld;
        tempScale.y = 1;
        tempScale.z = tempHightWorld;
        tempResult.transform.localScale = tempScale;
        return tempResult;
    }

    /// <summary>
    /// Matches the RIGHTANDDOWN corner with the single prefab. The grid info is (X + 1, Z), the
    /// centre is 3.5 path cells toward +x and −z, and the rotation is 135 degrees.
    /// </summary>
    private static GameObject InitPlaceArmySingleSeven(ArmyPlaceArea tempArea, GameObject tempGridPanel)
    {
        float tempWidthWorld = 0.0f;
        float tempHightWorld = 0.0f;

        Quaternion tempQuaternion = Quaternion.identity;
        Vector3 tempInitPos = new Vector3();

        GridIndex tempGridInfo = new GridIndex(-1, -1);

        float tempGridToWorldSize = tempGridPanel.transform.localScale.x / GridPlane.GetXGridCountForBuilding() / Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;

        tempWidthWorld = Singleton<GlobalConfig>.GetInstance().WidthForPlaceArmyMiddle * 1.414213f * tempGridToWorldSize * 2;
        tempHightWorld = Singleton<GlobalConfig>.GetInstance().HightForPlaceArmyMiddle * 1.414213f * tempGridToWorldSize * 2;

        tempGridInfo.XIndex = tempArea.LeftUpGrid.XIndex + 1;
        tempGridInfo.ZIndex = tempArea.LeftUpGrid.ZIndex;

        Vector3 tempInitPosAdd = GridPlane.GetPathGridPosition(tempArea.LeftUpGrid);
        tempInitPos.x = tempInitPosAdd.x + 1.75f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath * 2;
        tempInitPos.y = Singleton<GlobalConfig>.GetInstance().BuildingGridPlaneYOffset;
        tempInitPos.z = tempInitPosAdd.z - 1.75f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath * 2;
        tempQuaternion = Quaternion.Euler(0, 135, 0);

        GameObject tempResult = (GameObject)UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/PlaceArmyAreaSingle"), tempInitPos, tempQuaternion);

        tempResult.AddComponent(typeof(PlaceArmyArea));
        PlaceArmyArea tempPlaceArmyArea = tempResult.GetComponent<PlaceArmyArea>();
        tempPlaceArmyArea.Init(tempArea.AreaPos, tempGridInfo);

        Vector3 tempScale = Vector3.zero;
        tempScale.x = tempWidthWorld;
        tempScale.y = 1;
        tempScale.z = tempHightWorld;
        tempResult.transform.localScale = tempScale;
        return tempResult;
    }

    /// <summary>
    /// Identical to a down side area in grid info, world position, size and −180-degree rotation.
    /// Only the single prefab differs.
    /// </summary>
    private static GameObject InitPlaceArmySingleEight(ArmyPlaceArea tempArea, GameObject tempGridPanel)
    {
        int tempWidth = 0;
        int tempHight = 0;

        float tempWidthWorld = 0.0f;
        float tempHightWorld = 0.0f;

        Quaternion tempQuaternion = Quaternion.identity;
        Vector3 tempInitPos = new Vector3();

        GridIndex tempGridInfo = new GridIndex(-1, -1);

        float tempGridToWorldSize = tempGridPanel.transform.localScale.x / GridPlane.GetXGridCountForBuilding() / Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;

        tempWidth = Singleton<GlobalConfig>.GetInstance().WidthForPlaceArmySide;
        tempHight = Singleton<GlobalConfig>.GetInstance().HightForPlaceArmySide;

        tempWidthWorld = tempWidth * tempGridToWorldSize;
        tempHightWorld = tempHight * tempGridToWorldSize;

        tempGridInfo.XIndex = tempArea.LeftUpGrid.XIndex + (tempWidth - 1) / 2;
        tempGridInfo.ZIndex = tempArea.LeftUpGrid.ZIndex - 1;

        Vector3 tempInitPosAdd = GridPlane.GetPathGridPosition(tempArea.LeftUpGrid);
        tempInitPos.x = tempInitPosAdd.x + (tempWidth - 1) / 2.0f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;
        tempInitPos.y = Singleton<GlobalConfig>.GetInstance().BuildingGridPlaneYOffset;
        tempInitPos.z = tempInitPosAdd.z - (tempHight - 1) / 2.0f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;
        tempQuaternion = Quaternion.Euler(0, -180, 0);

        GameObject tempResult = (GameObject)UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/PlaceArmyAreaSingle"), tempInitPos, tempQuaternion);

        tempResult.AddComponent(typeof(PlaceArmyArea));
        PlaceArmyArea tempPlaceArmyArea = tempResult.GetComponent<PlaceArmyArea>();
        tempPlaceArmyArea.Init(tempArea.AreaPos, tempGridInfo);

        Vector3 tempScale = Vector3.zero;
        tempScale.x = tempWidthWorld;
        tempScale.y = 1;
        tempScale.z = tempHightWorld;
        tempResult.transform.localScale = tempScale;
        return tempResult;
    }

    /// <summary>
    /// Builds the RIGHTANDDOWN corner from the generic prefab, rotated 135 degrees. The grid info
    /// is (X + 1, Z), and the centre is 3.5 path cells toward +x and −z.
    /// </summary>
    private static GameObject InitRightDownPlaceArmyArea(ArmyPlaceArea tempArea, GameObject tempGridPanel)
    {
        float tempWidthWorld = 0.0f;
        float tempHightWorld = 0.0f;

        Quaternion tempQuaternion = Quaternion.identity;
        Vector3 tempInitPos = new Vector3();

        GridIndex tempGridInfo = new GridIndex(-1, -1);

        float tempGridToWorldSize = tempGridPanel.transform.localScale.x / GridPlane.GetXGridCountForBuilding() / Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;

        tempWidthWorld = Singleton<GlobalConfig>.GetInstance().WidthForPlaceArmyMiddle * 1.414213f * tempGridToWorldSize * 2;
        tempHightWorld = Singleton<GlobalConfig>.GetInstance().HightForPlaceArmyMiddle * 1.414213f * tempGridToWorldSize * 2;

        tempGridInfo.XIndex = tempArea.LeftUpGrid.XIndex + 1;
        tempGridInfo.ZIndex = tempArea.LeftUpGrid.ZIndex;

        Vector3 tempInitPosAdd = GridPlane.GetPathGridPosition(tempArea.LeftUpGrid);
        tempInitPos.x = tempInitPosAdd.x + 1.75f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath * 2;
        tempInitPos.y = Singleton<GlobalConfig>.GetInstance().BuildingGridPlaneYOffset;
        tempInitPos.z = tempInitPosAdd.z - 1.75f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath * 2;
        tempQuaternion = Quaternion.Euler(0, 135, 0);

        GameObject tempResult = (GameObject)UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/PlaceArmyArea"), tempInitPos, tempQuaternion);

        tempResult.AddComponent(typeof(PlaceArmyArea));
        PlaceArmyArea tempPlaceArmyArea = tempResult.GetComponent<PlaceArmyArea>();
        tempPlaceArmyArea.Init(tempArea.AreaPos, tempGridInfo);

        Vector3 tempScale = Vector3.zero;
        tempScale.x = tempWidthWorld;
        tempScale.y = 1;
        tempScale.z = tempHightWorld;
        tempResult.transform.localScale = tempScale;
        return tempResult;
    }

    /// <summary>
    /// Builds the LEFTANDUP corner from the generic prefab, rotated −45 degrees. The grid info is
    /// (X, Z + 1), and the centre is 3.5 path cells toward −x and +z.
    /// </summary>
    private static GameObject InitLeftUpPlaceArmyArea(ArmyPlaceArea tempArea, GameObject tempGridPanel)
    {
        float tempWidthWorld = 0.0f;
        float tempHightWorld = 0.0f;

        Quaternion tempQuaternion = Quaternion.identity;
        Vector3 tempInitPos = new Vector3();

        GridIndex tempGridInfo = new GridIndex(-1, -1);

        float tempGridToWorldSize = tempGridPanel.transform.localScale.x / GridPlane.GetXGridCountForBuilding() / Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;

        tempWidthWorld = Singleton<GlobalConfig>.GetInstance().WidthForPlaceArmyMiddle * 1.414213f * tempGridToWorldSize * 2;
        tempHightWorld = Singleton<GlobalConfig>.GetInstance().HightForPlaceArmyMiddle * 1.414213f * tempGridToWorldSize * 2;

        tempGridInfo.XIndex = tempArea.LeftUpGrid.XIndex;
        tempGridInfo.ZIndex = tempArea.LeftUpGrid.ZIndex + 1;

        Vector3 tempInitPosAdd = GridPlane.GetPathGridPosition(tempArea.LeftUpGrid);
        tempInitPos.x = tempInitPosAdd.x - 1.75f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath * 2;
        tempInitPos.y = Singleton<GlobalConfig>.GetInstance().BuildingGridPlaneYOffset;
        tempInitPos.z = tempInitPosAdd.z + 1.75f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath * 2;
        tempQuaternion = Quaternion.Euler(0, -45, 0);

        GameObject tempResult = (GameObject)UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/PlaceArmyArea"), tempInitPos, tempQuaternion);

        tempResult.AddComponent(typeof(PlaceArmyArea));
        PlaceArmyArea tempPlaceArmyArea = tempResult.GetComponent<PlaceArmyArea>();
        tempPlaceArmyArea.Init(tempArea.AreaPos, tempGridInfo);

        Vector3 tempScale = Vector3.zero;
        tempScale.x = tempWidthWorld;
        tempScale.y = 1;
        tempScale.z = tempHightWorld;
        tempResult.transform.localScale = tempScale;
        return tempResult;
    }

    /// <summary>
    /// Routes an area to its builder by position. The three positions on each side share that
    /// side's builder, while each corner and each single position has a builder of its own. Every
    /// builder instantiates a new object and returns it to the caller. A position not listed
    /// returns null and instantiates nothing.
    /// </summary>
    public static GameObject InitPlaceArmyArea(ArmyPlaceArea tempArea, GameObject tempGridPanel)
    {
        switch (tempArea.AreaPos)
        {
            case PlaceArmyAreaPos.LEFT_DOWN:
            case PlaceArmyAreaPos.LEFT_MIDDLE:
            case PlaceArmyAreaPos.LEFT_UP:
                return InitLeftPlaceArmyArea(tempArea, tempGridPanel);
            case PlaceArmyAreaPos.UP_LEFT:
            case PlaceArmyAreaPos.UP_MIDDLE:
            case PlaceArmyAreaPos.UP_RIGHT:
                return InitUpPlaceArmyArea(tempArea, tempGridPanel);
            case PlaceArmyAreaPos.RIGHT_UP:
            case PlaceArmyAreaPos.RIGHT_MIDDLE:
            case PlaceArmyAreaPos.RIGHT_DOWN:
                return InitRightPlaceArmyArea(tempArea, tempGridPanel);
            case PlaceArmyAreaPos.DOWN_RIGHT:
            case PlaceArmyAreaPos.DOWN_MIDDLE:
            case PlaceArmyAreaPos.DOWN_LEFT:
                return InitDownPlaceArmyArea(tempArea, tempGridPanel);
            case PlaceArmyAreaPos.LEFTANDUP:
                return InitLeftUpPlaceArmyArea(tempArea, tempGridPanel);
            case PlaceArmyAreaPos.LEFTANDDOWN:
                return InitLeftDownPlaceArmyArea(tempArea, tempGridPanel);
            case PlaceArmyAreaPos.RIGHTANDUP:
                return InitRightUpPlaceArmyArea(tempArea, tempGridPanel);
            case PlaceArmyAreaPos.RIGHTANDDOWN:
                return InitRightDownPlaceArmyArea(tempArea, tempGridPanel);
            case PlaceArmyAreaPos.SINGLE_ONE:
                return InitPlaceArmySingleOne(tempArea, tempGridPanel);
            case PlaceArmyAreaPos.SINGLE_TWO:
                return InitPlaceArmySingleTwo(tempArea, tempGridPanel);
            case PlaceArmyAreaPos.SINGLE_THREE:
                return InitPlaceArmySingleThree(tempArea, tempGridPanel);
            case PlaceArmyAreaPos.SINGLE_FOUR:
                return InitPlaceArmySingleFour(tempArea, tempGridPanel);
            case PlaceArmyAreaPos.SINGLE_FIVE:
                return InitPlaceArmySingleFive(tempArea, tempGridPanel);
            case PlaceArmyAreaPos.SINGLE_SIX:
                return InitPlaceArmySingleSix(tempArea, tempGridPanel);
            case PlaceArmyAreaPos.SINGLE_SEVEN:
                return InitPlaceArmySingleSeven(tempArea, tempGridPanel);
            case PlaceArmyAreaPos.SINGLE_EIGHT:
                return InitPlaceArmySingleEight(tempArea, tempGridPanel);
            default:
                return null;
        }
    }

    /// <summary>
    /// There is nothing to release, because the class holds no fields and every object it creates
    /// is returned to its callers.
    /// </summary>
    public override void OnUninitSingleton()
    {
    }
}
