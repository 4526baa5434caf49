/*
 * Manages a placement zone mesh that the player touches to position an army before a fight. Update
 * shows the zone and pulses its alpha while FightManager is in PLACE_ARMY and the map mode is not
 * one of three defense modes; otherwise the zone hides itself. PRE_ARMY_PLACE turns the zone back
 * on and ARMYPLACE turns it off. Releasing a touch on the zone stores the grid cell under the
 * touch as the hero cell and broadcasts the area. CalculateArmyPos turns that cell and the
 * position set by Init into hero and soldier offsets, using the armymatrix table.
 */
using System;
using UnityEngine;
using Common.Base;

/// <summary>
/// Only the area field is broadcast in OnMouseUpByTrace; the args object itself is not sent.
/// </summary>
public class PlaceArmyAreaEventAgrs : EventArgs
{
    public PlaceArmyArea area;
}

public class PlaceArmyArea : MonoBehaviour
{
    private Renderer mRenderer;
    private PlaceArmyAreaPos ArmyAreaPos;
    private float mStartSetColorTime;
    /// <summary>
    /// Stays -1 until SetAreaBuildingID is called.
    /// </summary>
    private int mAreaBuildingID = -1;

    /// <summary>
    /// Holds (-1, -1) until Init copies a cell into it or a touch replaces it.
    /// </summary>
    private GridIndex PlaceHeroGridForPath = new GridIndex(-1, -1);                    //放置英雄的坐标

    private void Start()
    {
        mRenderer = gameObject.GetComponent<Renderer>();
        Messenger.AddListener<object>("CAMERADRAG", OnCameraDrag);
        Messenger.AddListener("CAMERAL_STRETCH", OnCameraStretch);
    }

    private void Awake()
    {
        // These two listeners are removed only in OnDestroy, so they keep firing while the object
        // is inactive; that is what lets PRE_ARMY_PLACE switch the zone back on.
        Messenger.AddListener("PRE_ARMY_PLACE", OnPreArmyPlace);
        Messenger.AddListener("ARMYPLACE", OnArmyPlace);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("PRE_ARMY_PLACE", OnPreArmyPlace);
        Messenger.RemoveListener("ARMYPLACE", OnArmyPlace);
        Messenger.RemoveListener<object>("CAMERADRAG", OnCameraDrag);
        Messenger.RemoveListener("CAMERAL_STRETCH", OnCameraStretch);
    }
    private void Update()
    {
        // In the map editor the zone neither pulses nor hides itself.
        if (MonoSceneSingleton<SceneConfig>.instance.GetSceneType() == SceneType.MapEditor)
        {
            return;
        }
        if (MonoSingleton<MapDataManager>.instance == null) return;
        // During placement outside the three defense modes the alpha pulses every frame. Otherwise
        // the object deactivates itself, which also stops Update until PRE_ARMY_PLACE activates it
        // again.
        if (MonoSceneSingleton<FightManager>.instance.GetFightManagerState() == FightManagerState.PLACE_ARMY
            && MonoSingleton<MapDataManager>.instance.GetEnterMapModle() != EnterMapModle.DEFENSE
            && MonoSingleton<MapDataManager>.instance.GetEnterMapModle() != EnterMapModle.ACTIVITY_KING_DEFENSE
            && MonoSingleton<MapDataManager>.instance.GetEnterMapModle() != EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            SetMyColor();
        }
        else if (gameObject.active)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 获得摆放英雄的坐标
    /// </summary>
    public GridIndex GetPlaceHeroGridForPath()
    {
        return PlaceHeroGridForPath;
    }

    public void SetPlaceHeroGridForPath(int x, int z)
    {
        PlaceHeroGridForPath.XIndex = x;
        PlaceHeroGridForPath.ZIndex = z;
    }


    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(PlaceArmyAreaPos TempPAAP, GridIndex TempHeroPos)
    {
        // Copies the X and Z indices into the existing field and enables the mesh collider so
        // touches can reach the zone.
        ArmyAreaPos = TempPAAP;
        PlaceHeroGridForPath.XIndex = TempHeroPos.XIndex;
        PlaceHeroGridForPath.ZIndex = TempHeroPos.ZIndex;
        gameObject.GetComponent<MeshCollider>().enabled = true;
    }

    /// <summary>
    /// 将结果结构体
    /// </summary>
    public PlaceArmyAreaPos GetArmyAreaPos()
    {
        return ArmyAreaPos;
    }

    /// <summary>
    /// 计算摆放阵型的位置
    /// </summary>
    public void CalculateArmyPos(ArmyData TempAD)
    {
        // The hero gets an absolute path-grid position, while the soldiers below get positions
        // relative to the hero.
        TempAD.hero.offset = GridPlane.GetPathGridPosition(PlaceHeroGridForPath);

        int TempCalssId;
        // Each side, corner or single position maps to a base row id in hundreds. Adding the
        // soldier count picks the row: LEFT_UP with 3 soldiers reads row 103. An unlisted position
        // gets base 0, so its row equals the soldier count.
        switch (ArmyAreaPos)
        {
            case PlaceArmyAreaPos.LEFT_DOWN:
            case PlaceArmyAreaPos.LEFT_MIDDLE:
            case PlaceArmyAreaPos.LEFT_UP:
            case PlaceArmyAreaPos.SINGLE_TWO: TempCalssId = 100; break;
            case PlaceArmyAreaPos.DOWN_RIGHT:
            case PlaceArmyAreaPos.DOWN_MIDDLE:
            case PlaceArmyAreaPos.DOWN_LEFT:
            case PlaceArmyAreaPos.SINGLE_EIGHT: TempCalssId = 300; break;
            case PlaceArmyAreaPos.UP_LEFT:
            case PlaceArmyAreaPos.UP_MIDDLE:
            case PlaceArmyAreaPos.UP_RIGHT:
            case PlaceArmyAreaPos.SINGLE_FOUR: TempCalssId = 400; break;
            case PlaceArmyAreaPos.RIGHT_UP:
            case PlaceArmyAreaPos.RIGHT_MIDDLE:
            case PlaceArmyAreaPos.RIGHT_DOWN:
            case PlaceArmyAreaPos.SINGLE_SIX: TempCalssId = 600; break;
            case PlaceArmyAreaPos.LEFTANDUP:
            case PlaceArmyAreaPos.SINGLE_THREE: TempCalssId = 700; break;
            case PlaceArmyAreaPos.LEFTANDDOWN:
            case PlaceArmyAreaPos.SINGLE_ONE: TempCalssId = 200; break;
            case PlaceArmyAreaPos.RIGHTANDUP:
            case PlaceArmyAreaPos.SINGLE_FIVE: TempCalssId = 500; break;
            case PlaceArmyAreaPos.RIGHTANDDOWN:
            case PlaceArmyAreaPos.SINGLE_SEVEN: TempCalssId = 800; break;
            default: TempCalssId = 0; break;
        }
        TempCalssId += TempAD.soldiers.Length;
        // One GridIndex is reused for every soldier in the loop.
        GridIndex TempGridIndex = new GridIndex(-1, -1);
        Vector3 TempHeroPos = GridPlane.GetPathGridPosition(PlaceHeroGridForPath);
        for (int i = 0; i < TempAD.soldiers.Length; i++)
        {
            // Column "soldierN" holds an [x, z] offset from the hero cell. For example, offset {1,
            // -2} with hero cell (10, 10) gives cell (11, 8); that cell's world position minus the
            // hero's position becomes the soldier's offset.
            int[] soldierPos = Singleton<TableDataManager>.GetInstance().armymatrixTable.GetIntArray(TempCalssId, "soldier" + (i + 1));
            TempGridIndex.XIndex = PlaceHeroGridForPath.XIndex + soldierPos[0];
            TempGridIndex.ZIndex = PlaceHeroGridForPath.ZIndex + soldierPos[1];
            TempAD.soldiers[i].offset = GridPlane.GetPathGridPosition(TempGridIndex) - TempHeroPos;
        }
    }

    public void OnMouseDownByTrace()
    {
        if (MonoSceneSingleton<SceneConfig>.instance.GetSceneType() == SceneType.MapEditor)
        {
            return;
        }
        if (Util.IsPointerOverUIObject(Input.mousePosition))
        {
            return;
        }
        if (MonoSceneSingleton<FightManager>.instance.GetFightManagerState() == FightManagerState.PLACE_ARMY)
        {

        }
    }

    /// <summary>
    /// 当合法地方抬起手指,放置英雄
    /// </summary>
    /// <param name="clickPos">Click position.</param> 点击坐标
    public void OnMouseUpByTrace(Vector3 clickPos)//点击
    {
        // A release that ends a land drag only clears the drag flag and places nothing.
        if (Land.IsLandDraged())
        {
            Land.SetLandDraged(false);
            return;
        }
        if (Util.IsPointerOverUIObject(Input.mousePosition))
        {
            return;
        }
        // Y is zeroed so that only the horizontal click position chooses the cell. This replaces
        // the stored index with the one returned by GridPlane.
        PlaceHeroGridForPath = GridPlane.GetPathGridOriginIndex(new Vector3(clickPos.x, 0, clickPos.z));
        PlaceArmyAreaEventAgrs eventargs = new PlaceArmyAreaEventAgrs();
        eventargs.area = this;
        Messenger.Broadcast<PlaceArmyArea>("TOUCH_PLACE_ARMY_AREA", eventargs.area);
    }

    private void OnPreArmyPlace()//准备放置战斗英雄
    {
        // Resetting to 0 while hidden makes SetMyColor restart the pulse phase when the zone is
        // shown again.
        if (!gameObject.active)
        {
            mStartSetColorTime = 0;
        }
        if (MonoSingleton<MapDataManager>.instance.GetEnterMapModle() != EnterMapModle.DEFENSE && MonoSingleton<MapDataManager>.instance.GetEnterMapModle() != EnterMapModle.ACTIVITY_KING_DEFENSE && MonoSingleton<MapDataManager>.instance.GetEnterMapModle() != EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            gameObject.SetActive(true);
        }
    }

    private void OnArmyPlace()//战斗英雄放置完毕
    {
        gameObject.SetActive(false);
    }

    private void SetMyColor()
    {
        if (mRenderer != null && mRenderer.material != null)
        {
            // A value under 0.01 means the pulse has not started yet; the phase origin is then set
            // one third of a second ahead.
            if (mStartSetColorTime < 0.01f)
            {
                mStartSetColorTime = Time.time + 1f / 3f;
            }

            Color mycolor = new Color(1, 1, 1, 1);
            // The sine has a period of 4/3 s. (sin + 1) / 2 lies in 0..1; multiplied by 0.5 and
            // plus 0.4, alpha lies in 0.4..0.9. At the phase origin, sin(0) = 0, which gives 0.65.
            float temp = (float)((Math.Sin(System.Math.PI * (Time.time - mStartSetColorTime) * 1.5) + 1) / 2 * 0.5 + 0.4);
            mycolor.a = mycolor.a * temp;
            mRenderer.material.color = mycolor;
        }
    }

    public int GetAreaBuildingID()
    {
        return mAreaBuildingID;
    }

    public void SetAreaBuildingID(int id)
    {
        mAreaBuildingID = id;
    }

    private void OnCameraDrag(object obj)
    {

    }

    private void OnCameraStretch()
    {

    }
}
