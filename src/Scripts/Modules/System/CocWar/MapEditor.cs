/*
 * Singleton holding references to the map editor's canvases, panels and confirm button for other
 * editor scripts, such as BuildingLevelSelectUI hiding the level panel; its uninit hook does
 * nothing.
 */
using Common;
using Common.Base;

public class MapEditor : Singleton<MapEditor>
{
    /// <summary>
    /// 主摄像机(其实是编辑模式下的主菜单)
    /// </summary>
    public UnityEngine.GameObject MainCanvas;

    public  UnityEngine.GameObject  NamePanel;

    public UnityEngine.GameObject BuildingLevelSelectCanvas;

    public CreateBuildingConfirmPanel CreateBuildingConfirmCanvasBtnPanel;

    public UnityEngine.UI.Button CreateBuildingConfirmOkBtn;

    public UnityEngine.GameObject BuildingUpgradesCanvas;
    
    public override void OnUninitSingleton() { }
}
