/*
 * Turns a Unity plane into two grids, one for buildings and one for pathfinding, and converts
 * between world positions and cell indices. InitGridPlane must run first. It stores the plane's
 * lower-left corner and both sets of cell counts in static fields, which every static converter
 * then reads, and it builds the path node table. Because those fields are static, the last plane
 * initialized sets the grid for all callers.
 */
using UnityEngine;
using Common.Base;

/// <summary>
/// 场景格子面板（Unity 平面，边长 localScale*10，中心在 position）。
/// 建筑格子边长 GridSizeForBuilding，寻路格子边长 GridSizeForPath，两套格子都从面板左下角(x,z 最小)起算。
/// </summary>
public class GridPlane : MonoBehaviour
{
    private static Vector3 sOrigin;
    private static int sXGridCountForBuilding;
    private static int sZGridCountForBuilding;
    private static int sXGridCountForPath;
    private static int sZGridCountForPath;

    private GridNode[][] mGridMap = new GridNode[0][];

    /// <summary>
    /// 按面板大小计算格子数，建立寻路格子表
    /// </summary>
    public void InitGridPlane()
    {
        GlobalConfig config = Singleton<GlobalConfig>.GetInstance();
        float width = transform.localScale.x * 10f;
        float height = transform.localScale.z * 10f;
        // The plane mesh is 10 units per unit of scale, so scale 5 gives a width of 50. The origin
        // is the minimum x,z corner at the plane's height.
        sOrigin = new Vector3(transform.position.x - width / 2f, transform.position.y, transform.position.z - height / 2f);
        // Counts are truncated: width 50 with cell size 3 gives 16 cells, and the leftover strip
        // gets no cell.
        sXGridCountForBuilding = (int)(width / config.GridSizeForBuilding);
        sZGridCountForBuilding = (int)(height / config.GridSizeForBuilding);
        sXGridCountForPath = (int)(width / config.GridSizeForPath);
        sZGridCountForPath = (int)(height / config.GridSizeForPath);

        // The table is indexed [x][z]; each node starts with value 0 and holds its own indices.
        mGridMap = new GridNode[sXGridCountForPath][];
        for (int x = 0; x < sXGridCountForPath; x++)
        {
            mGridMap[x] = new GridNode[sZGridCountForPath];
            for (int z = 0; z < sZGridCountForPath; z++)
            {
                GridNode node = new GridNode(0);
                node.XIndex = x;
                node.ZIndex = z;
                mGridMap[x][z] = node;
            }
        }
    }

    public GridNode[][] GetGridMap()
    {
        return mGridMap;
    }

    public static int GetXGridCountForBuilding() { return sXGridCountForBuilding; }
    public static int GetZGridCountForBuilding() { return sZGridCountForBuilding; }
    public static int GetXGridCountForPath() { return sXGridCountForPath; }
    public static int GetZGridCountForPath() { return sZGridCountForPath; }

    public static Vector3 GetBuildingPlaneOriginCoordinate()
    {
        return sOrigin;
    }

    public Vector3 GetPathPlaneOriginCoordinate()
    {
        // Both grids share the same origin.
        return sOrigin;
    }

    /// <summary>
    /// 坐标所在的建筑格子（可能在面板外）
    /// </summary>
    public static GridIndex GetBuildingGridOriginIndex(Vector3 pos)
    {
        float size = Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding;
        // FloorToInt is used instead of a cast so that a position just below the origin gives -1
        // rather than 0.
        return new GridIndex(Mathf.FloorToInt((pos.x - sOrigin.x) / size), Mathf.FloorToInt((pos.z - sOrigin.z) / size));
    }

    /// <summary>
    /// 坐标所在的寻路格子（可能在面板外）
    /// </summary>
    public static GridIndex GetPathGridOriginIndex(Vector3 pos)
    {
        float size = Singleton<GlobalConfig>.GetInstance().GridSizeForPath;
        return new GridIndex(Mathf.FloorToInt((pos.x - sOrigin.x) / size), Mathf.FloorToInt((pos.z - sOrigin.z) / size));
    }

    /// <summary>
    /// 坐标所在的寻路格子，面板外的坐标取最近的边缘格子
    /// </summary>
    public static GridIndex GetPathGridIndex(Vector3 pos)
    {
        GridIndex index = GetPathGridOriginIndex(pos);
        // With 32 cells, index -2 becomes 0 and index 40 becomes 31.
        index.XIndex = Mathf.Clamp(index.XIndex, 0, sXGridCountForPath - 1);
        index.ZIndex = Mathf.Clamp(index.ZIndex, 0, sZGridCountForPath - 1);
        return index;
    }

    /// <summary>
    /// 建筑格子中心的世界坐标
    /// </summary>
    public static Vector3 GetBuildingGridPosition(GridIndex index)
    {
        float size = Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding;
        // Adding 0.5 gives the cell center: index 2 with cell size 3 lies 7.5 from the origin.
        return new Vector3(sOrigin.x + (index.XIndex + 0.5f) * size, sOrigin.y, sOrigin.z + (index.ZIndex + 0.5f) * size);
    }

    /// <summary>
    /// 寻路格子中心的世界坐标
    /// </summary>
    public static Vector3 GetPathGridPosition(GridIndex index)
    {
        float size = Singleton<GlobalConfig>.GetInstance().GridSizeForPath;
        return new Vector3(sOrigin.x + (index.XIndex + 0.5f) * size, sOrigin.y, sOrigin.z + (index.ZIndex + 0.5f) * size);
    }

    /// <summary>
    /// 建筑格子中心所在的寻路格子
    /// </summary>
    public static GridIndex ConvertToPathGridIndex(GridIndex buildingIndex)
    {
        // Uses the building cell's center, so the result is the path cell under that center,
        // clamped to the plane.
        return GetPathGridIndex(GetBuildingGridPosition(buildingIndex));
    }
}
