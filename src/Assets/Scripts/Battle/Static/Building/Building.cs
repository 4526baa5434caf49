/*
 * MonoBehaviour on each map building that holds its MapBuilding data and reacts to pointer input,
 * Messenger events and its own destruction. In base-editing scenes, OnMouseDown records where a
 * drag starts, OnMouseDrag snaps the model to grid cells as the pointer moves, and OnMouseUp hands
 * off to MouseUpInNotFightScene, which commits a valid drop into the data and sends the new
 * position to the server. In fight scenes the component preloads explosion, ruin and skill-power
 * effect objects, and OnDestroyBuilding records the death for replays, shakes the camera and
 * reveals those objects. Selection, hold and drag state is shared with other buildings through the
 * BuildingEditor singleton, and Start's subscriptions are removed again in OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using Common.Base;
using NetProto;

public class Building :
    MonoBehaviour,
    IPointerUpHandler
{
    /// <summary>
    /// Set only by Init. Start, OnDestroy and most handlers dereference it, so Init has to run
    /// before Start.
    /// </summary>
    private MapBuilding     m_Data;
    public float            InitAngle;
    public GameObject       LevelUpFlag;
    public Renderer         LevelUpFlagRenderer;
    public Texture2D        LevelUpFlagTexture1;
    public Texture2D        LevelUpFlagTexture2;
    public GameObject       BaseBuildingSubHPEffect;

    /// <summary>
    /// Set from outside through SetCanDropDown. MouseUpInNotFightScene commits a drop only while
    /// this is true; otherwise the building stays lifted and pending.
    /// </summary>
    private bool            bCanDropDown            = false;
    /// <summary>
    /// True once a drag has moved the building to a different cell, and until a valid drop. Also
    /// used to skip the over-UI check on mouse up.
    /// </summary>
    private bool            bDraging                = false;
    /// <summary>
    /// Cell the building is currently shown on during a drag. Fields are overwritten in place
    /// rather than replaced, because GetDragingGridIndex hands this same object out.
    /// </summary>
    private GridIndex       DragingGridIndex        = new GridIndex(-1, -1);
    private GameObject      mFrozenModel            = null;
    private UIMain          mUIMain;

    /// <summary>
    /// Cell that drag offsets are added to; it is captured on each mouse down.
    /// </summary>
    private GridIndex       BuildDragBeginPosition  = new GridIndex(-1, -1);
    /// <summary>
    /// Screen position where the press started. OnMouseUp sets x to -1, and OnMouseDrag ignores
    /// drags while x is negative, so only a drag that follows a fresh OnMouseDown moves the
    /// building.
    /// </summary>
    private Vector2         MouseDragBeginPosition  = Vector2.zero;

    private GameObject      mExplodeEffectGameObject            = null;
    private GameObject      mDestroyedModelGameObject           = null;

    private GameObject mSkillPowerEffect = null;
    /// <summary>
    /// Filled by GenerateSkillPowerEffect, which creates at most 15 objects, so the initial
    /// capacity of 16 avoids regrowth.
    /// </summary>
    private List<GameObject> mSkillPowerEffects = new List<GameObject>( 16 );

    /// <summary>
    /// Updated from NOTIFY_CAMERA_TOGGLE_INGUIDE. While false, OnMouseDrag does nothing.
    /// </summary>
    private bool guideToggle = true;

    private AudioClip mDeathAudioClip = null;

    /// <summary>
    /// One-shot hook. OnMouseDown invokes it on the next press that passes its checks and then
    /// clears it.
    /// </summary>
    public Callback TaskGuideHandlerCallBack;

    public void OnPointerUp(PointerEventData eventData)
    {
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            return;
        }
    }

    // Use this for initialization
    void Start ()
    {
        // Overrides the field initializer's (-1,-1) before the first drag.
        DragingGridIndex.XIndex = 0;
        DragingGridIndex.ZIndex = 0;

        //只有需要血量，能被攻击到的建筑才显示升级标示
        if (
            m_Data.type == MapBuildingType.NotBuild
         || m_Data.type == MapBuildingType.Unattackable
         || m_Data.type == MapBuildingType.Obstacle
        )
        {

        }
        else
        {
            // Only buildings outside the NotBuild, Unattackable and Obstacle types get these
            // subscriptions; OnDestroy removes them under the same type test.
            Messenger.AddListener<MapBuilding>("BUILDING_QUEUE_ICON_CLICK", OnBuildingQueueIconClick);
            Messenger.AddListener<GameObject>("BUILDING_DEATH_BY_ATTACK", OnDestroyBuilding);
            Messenger.AddListener("ACTIVITY_KING_DEFENSE_LEVEL_SWITCH", ActivityKingDefenseLevelSwitch);
            Messenger.AddListener("ON_PLAYER_DATA_CHANGE", UpdateLevelUpFlag);
            NetMsgQueue.AddHandler(20106, OnG2CSetBuildingsPos);
        }
        Messenger.AddListener<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", OnGuideToggleChange);

        Messenger.AddListener<GameObject>("BUILDING_BEGIN_PENDING", OnBuildingBeginPending);
        Messenger.AddListener("BUILDING_END_PENDING", OnBuildingEndPending);

        // Flags listen for trap resolution and snares for totem resolution. OnResolve then matches
        // the event's ItemID against the building's OnlyId.
        if (m_Data.type == MapBuildingType.Flag)
        {
            Messenger.AddListener<TranTotemResolveEventAgrs>("TRAP_RESOLVE", OnResolve);
        }
        else if (m_Data.type == MapBuildingType.Snare)
        {
            Messenger.AddListener<TranTotemResolveEventAgrs>("TOTEM_RESOLVE", OnResolve);
        }

        GameObject tempMainCanvas = GameObject.Find("MainCanvas");
        if (tempMainCanvas != null)
        {
            mUIMain = tempMainCanvas.GetComponent<UIMain>();
        }

        UpdateLevelUpFlag();
        // PreLoadResource runs synchronously up to its yield, so the effect prefabs and objects
        // exist before GenerateSkillPowerEffect below.
        if (SceneConfig.GetInstance().GetSceneType() == SceneType.Fight &&
            m_Data.type != MapBuildingType.NotBuild      &&
            m_Data.type != MapBuildingType.Unattackable  &&
            m_Data.type != MapBuildingType.Obstacle)
        {
            StartCoroutine(PreLoadResource());
        }

        // 活动远征战 远征战 硬核战 何以人元 公会boss战 pvp战 pve战 俘虏的反击战 玩家与自己战斗可以直接使用
        if (SceneConfig.GetInstance() != null && FightManager.GetInstance() != null &&
            FightManager.GetInstance().GetFightManagerState() != FightManagerState.GAME_OVER &&
            SceneConfig.GetInstance().GetSceneType() == SceneType.Fight &&
            (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPEDITION_ATTACK ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPLORE_HAR ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_PVE ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVE_ATTACK ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.LEGEND ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_PVP ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVP_ATTACK ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FRIENDS_BATTLE ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_SELF  ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FIGHT_BACK_PVP ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_ATTACK_PVP ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_ATTACK_PVE ||
            !Singleton<UserGuideManager>.GetInstance().GuideGroupIsCompleted(GuideGroupEnum.FirstFight)
            )
        )
        {
            // Creates the hidden skill-power effect objects now; OnDestroyBuilding shows them
            // under a matching list of modes.
            GenerateSkillPowerEffect();
        }

        if (m_Data.type == MapBuildingType.Base)
        {
            // Only the base listens: when another qualifying building is destroyed,
            // OnBuildingDeath takes HP off the base.
            Messenger.AddListener<MapBuilding>( "BUILDING_DESTROY", OnBuildingDeath );
        }
    }

    void Awake()
    {
        // In the main scene the two level-up textures are loaded from Resources, replacing any
        // inspector values before UpdateLevelUpFlag uses them.
        if (SceneConfig.GetInstance().GetSceneType() == SceneType.Main && LevelUpFlag != null)
        {
            LevelUpFlagRenderer = LevelUpFlag.GetComponent<Renderer>();
            LevelUpFlagTexture1 = Resources.Load<Texture2D>("Textures/building_createpoint");
            LevelUpFlagTexture2 = Resources.Load<Texture2D>("Textures/building_createpoint2");

        }
    }
	
	// Update is called once per frame
	void Update ()
    {
    }

    /// <summary>
    /// Reacts only to the destruction of a Tower, Barrack or NormalBuilding. The base loses a share
    /// of its max HP, using a percentage from shareconfig entry 100240 split across buildingCount -
    /// 1. Example: HpMax 10000, value 30, count 6 → 10000 * 30 / 100 / 5 = 600 HP removed.
    /// </summary>
    void OnBuildingDeath( MapBuilding building )
    {
        if( building.type != MapBuildingType.Tower && 
            building.type != MapBuildingType.Barrack &&
            building.type != MapBuildingType.NormalBuilding )
        {
            return;
        }

        Attackable attackable = GetComponent<Attackable>();
        int buildingCount = FightManager.GetInstance().GetSpecifyBuildingCount();
        float hp = ( attackable.GetHpMax() * float.Parse( TableDataManager.GetInstance().shareconfigTable.GetString( 100240, "value" ) ) / 100 )/ ( buildingCount - 1 );
        // The float share is truncated to int before subtraction.
        attackable.SetHp( attackable.GetHp() - (int)hp, SetHpSource.NONE );

        //show particle effect
        BaseBuildingSubHPEffect.SetActive( false );
        // Turning the effect off and then on reactivates it even when it is already active.
        BaseBuildingSubHPEffect.SetActive( true );
    }

    void OnGuideToggleChange(bool toggle)
    {
        guideToggle = toggle;
    }

    /// <summary>
    /// Hides the level-up flag first and shows it again only when every check passes. Those checks
    /// are: main scene, an idle worker, IsMaxLevel not 3, the level requirement for dataId + 1,
    /// and, for the base, a passed boss point when one is set. Runs on Start and on each
    /// ON_PLAYER_DATA_CHANGE.
    /// </summary>
    void UpdateLevelUpFlag()
    {
        if (LevelUpFlag == null)
        {
            return;
        }

        if (SceneConfig.GetInstance().GetSceneType() != SceneType.Main)
        {
            return;
        }

        LevelUpFlag.SetActive(false);

        if (Singleton<PlayerData>.GetInstance().HaveIdleWorker() == false)
        {
            return;
        }

        if( m_Data.IsMaxLevel == 3 )
        {
            return;
        }

        if( m_Data.type == MapBuildingType.Base )
        {
            // The base compares player level with commonTable's playerlvl for the next level id.
            // Other buildings compare the base level with the first entry of buildingsTable's
            // baselvl.
            if( PlayerManager.GetInstance().GetPlayerLevel() < TableDataManager.GetInstance().commonTable.GetInt( m_Data.dataId + 1, "playerlvl" ) )
            {
                return;
            }
        }
        else
        {
            if( PlayerData.GetInstance().GetBaseBuildingLevel() < TableDataManager.GetInstance().buildingsTable.GetIntArray( m_Data.dataId + 1, "baselvl" )[0] )
            {
                return;
            }
        }

        if( m_Data.type == MapBuildingType.Base )
        {
            int bossPointID = TableDataManager.GetInstance().commonTable.GetInt( m_Data.dataId + 1, "bosspointid" );
            // A bosspointid of -1 means the next base level has no boss-point requirement.
            if( bossPointID != -1 )
            {
                if( MapDataManager.GetInstance().IsPassedOfSpecifyBossPoint( bossPointID ) == false )
                {
                    return;
                }
            }
        }

        // The second texture marks an upgrade that needs diamonds, and the first one an upgrade
        // that does not.
        if (CreateBuildingConfirm.NeedDiamondNum(m_Data.dataId + 1) > 0)
        {
            LevelUpFlagRenderer.material.mainTexture = LevelUpFlagTexture2;
        }
        else
        {
            LevelUpFlagRenderer.material.mainTexture = LevelUpFlagTexture1;
        }

        LevelUpFlag.SetActive(true);
    }

    /// <summary>
    /// Between king-defense levels, destroyed buildings (no Attackable or HP ≤ 0) release their
    /// effect objects. Surviving ones return to full HP, and triggered flags are reset and hidden.
    /// </summary>
    void ActivityKingDefenseLevelSwitch()
    {
        Attackable attackable = gameObject.GetComponent<Attackable>();
        if (attackable == null || attackable.GetHp() <= 0)
        {
            Destroy(BaseBuildingSubHPEffect);
            Destroy(mExplodeEffectGameObject);
            Destroy(mDestroyedModelGameObject);

            for( int i = 0; i < mSkillPowerEffects.Count; ++i )
            {
                Destroy(mSkillPowerEffects[i]);
            }

            mSkillPowerEffects.Clear();
        }
        if (attackable == null)
        {
            return;
        }

        if (attackable.GetHp() <= 0)
        {
            return;
        }

        attackable.SetHp(attackable.GetHpMax(), SetHpSource.NONE);

        if (m_Data.type == MapBuildingType.Flag &&
            (m_Data as PitfallBuilding).IsTriggered == true)
        {
            (m_Data as PitfallBuilding).IsTriggered = false;
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Destroys this building when a resolve event names its OnlyId. Flags and snares read OnlyId
    /// from their PitfallBuilding or TotemBuilding data.
    /// </summary>
    void OnResolve(TranTotemResolveEventAgrs pk)
    {
        if (m_Data.type == MapBuildingType.Flag)
        {
            if (pk.ItemID == (m_Data as PitfallBuilding).OnlyId)
            {
                Destroy(gameObject);
            }
        }
        else if (m_Data.type == MapBuildingType.Snare)
        {
            if (pk.ItemID == (m_Data as TotemBuilding).OnlyId)
            {
                Destroy(gameObject);
            }
        }
    }


    /// <summary>
    /// Only the server timestamp is read from the reply. Each subscribed building passes it on to
    /// ServerTimer.
    /// </summary>
    void OnG2CSetBuildingsPos(object sender, EventArgs e)
    {
        msg_g2c_set_pos pack = new msg_g2c_set_pos();
        EventArgsNetPackage epk = (EventArgsNetPackage)e;
        pack = epk.package.GetProtoData<msg_g2c_set_pos>();
        Singleton<ServerTimer>.GetInstance().UpdateTime(pack.server_timestamps);
    }

    public void SetDraging(bool bDrag)
    {
        bDraging = bDrag;
    }

    public bool IsDraging()
    {
        return bDraging;
    }

    public void SetCanDropDown(bool bCanDrop)
    {
        bCanDropDown = bCanDrop;
    }

    public bool IsCanDropDown()
    {
        return bCanDropDown;
    }

    /// <summary>
    /// Handles a release on this building outside combat. A drop is committed into the data and
    /// sent to the server when valid, and selection toggles on a plain click. A land drag or an
    /// open confirm dialog for another building only clears the land-drag flag. QUEUE_ICON clicks
    /// bypass the land-drag check and never deselect.
    /// </summary>
    public void MouseUpInNotFightScene( BuildingClickType clickType = BuildingClickType.NONE )
    {
        if (Singleton<BuildingEditor>.GetInstance().IsCreateBuildingConfirmCanvasOpen() &&
            Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() != gameObject)
        {
            if (Land.IsLandDraged())
            {
                Land.SetLandDraged(false);
            }

            return;
        }
        if (Land.IsLandDraged() == false || clickType == BuildingClickType.QUEUE_ICON)
        {
            // Writes the dragged cell into the data before selection changes, so
            // NetChangeBuildingPos below reads the new position.
            if (IsDraging() && IsCanDropDown())
            {
                SetBuildingGridPos(DragingGridIndex);
            }

            // Clicking a different building cancels any drag on the previous one, selects this one
            // and clears pending state.
            if (Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() != gameObject)
            {
                Singleton<BuildingEditor>.GetInstance().CancelDrag();
                Singleton<BuildingEditor>.GetInstance().SetCurSelectedBuilding(gameObject);

				//取消选中时通知
				Messenger.Broadcast("BUILDING_END_PENDING");
            }
            else
            {
                if (IsCanDropDown())
                {
                    Singleton<BuildingEditor>.GetInstance().SetCurDragingBuilding(null);

                    AttachmentRender attachmentRender = gameObject.GetComponent<AttachmentRender>();
                    attachmentRender.SetAttachmentUIActive(true);
                }

                // A plain click, with no drag, no open dialog and no queue icon, on the
                // already-selected building deselects it.
                if (Singleton<BuildingEditor>.GetInstance().IsCreateBuildingConfirmCanvasOpen() == false &&
                    IsDraging() == false &&
                    Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() == gameObject &&
                    clickType != BuildingClickType.QUEUE_ICON)
                {

                    Singleton<BuildingEditor>.GetInstance().SetCurSelectedBuilding(null);
                }
            }

            if (IsDraging())
            {
                // Valid drop: hide the footprint grids and the scene grid plane, reset the drag
                // cell, then send the new position.
                if (IsCanDropDown())
                {
                    gameObject.GetComponent<AttachmentRender>().SetGridsActive(false);
                    SetDraging(false);
                    SceneConfig.GetInstance().GetSceneGridPlane().gameObject.SetActive(false);
                    DragingGridIndex.XIndex = 0;
                    DragingGridIndex.ZIndex = 0;

                    NetChangeBuildingPos();

					//松手后通知
					Messenger.Broadcast("BUILDING_END_PENDING");
                }
                else
                {
					//长按拖动到障碍物所在位置时通知
					Messenger.Broadcast<GameObject>("BUILDING_BEGIN_PENDING", gameObject);
                }
            }
        }
        else
        {
            Land.SetLandDraged(false);
        }

        // Mouse up always ends the hold, whatever path ran above.
        Singleton<BuildingEditor>.GetInstance().SetCurHoldBuilding(null);
    }

    /// <summary>
    /// Sends the selected building's placement to the server. It returns first in the map editor,
    /// with no network gate, while the create-confirm dialog is open, or in king-defense modes.
    /// </summary>
    void NetChangeBuildingPos()
    {
        if (SceneConfig.GetInstance().GetSceneType() == SceneType.MapEditor)
            return;

        if (Singleton<NetController>.GetInstance().NetworkGateIsNull())
        {
            return;
        }

        if (Singleton<BuildingEditor>.GetInstance().IsCreateBuildingConfirmCanvasOpen())
        {
            return;
        }

        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            return;
        }

        // Reads the data of BuildingEditor's current selection, which the mouse-up path has just
        // set to this building or kept on it.
        var temp = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData();

        // Flags and snares are placed by OnlyId through CreateBuildingConfirm; all other types use
        // message 10106 below.
        if (temp.type == MapBuildingType.Flag || temp.type == MapBuildingType.Snare)
        {
            int onlydId = (temp as TrapAndStatueBase).OnlyId;
            CreateBuildingConfirm.NetSetPitfallOrTotemPos(onlydId, temp.GridPosIndexForPlace);
        }
        else
        {

            if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle()
                != EnterMapModle.ACTIVITY_KING_DEFENSE
                || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle()
                != EnterMapModle.INTRUSION_KING_DEFENSE
                )
            {
                NetChangeNormalBuildingPos(temp);
            }
        }
    }

    /// <summary>
    /// The grid Z index travels in the message's posY field.
    /// </summary>
    void NetChangeNormalBuildingPos(MapBuilding building)
    {
        msg_c2g_set_pos message = new msg_c2g_set_pos();
        message.guid = PlayerManager.GetInstance().Guid;
        message.buildId = (uint)building.id; //realId
        message.posX = building.GridPosIndexForPlace.XIndex;
        message.posY = building.GridPosIndexForPlace.ZIndex;
        NetController.Send<msg_c2g_set_pos>(10106, message, true);
    }

    /// <summary>
    /// In combat a release first ends any land drag. Otherwise it runs a land trace in
    /// SELECT_SKILL, and in PLACE_ARMY only for the three defense modes.
    /// </summary>
    void MouseUpInFightScene()
    {
        if (Land.IsLandDraged())
        {
            Land.SetLandDraged(false);
            return;
        }

        if (FightManager.GetInstance().GetFightManagerState() == FightManagerState.SELECT_SKILL)
        {
            Util.LandTrace();
        }
        else if (FightManager.GetInstance().GetFightManagerState() == FightManagerState.SELECT_ARMY)
        {
        }
        else if (FightManager.GetInstance().GetFightManagerState() == FightManagerState.PLACE_ARMY)
        {
            if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE
                || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE
                || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
            Util.LandTrace();
        }
    }

    /// <summary>
    /// While the guide whitelist is non-empty, only whitelisted objects respond.
    /// </summary>
    void OnMouseUp()
    {
        if (UserGuideWhiteList.WhiteList.Count > 0)
        {
            bool enterState = false;
            for (int i = 0; i < UserGuideWhiteList.WhiteList.Count; i++)
            {
                if (UserGuideWhiteList.WhiteList[i] == gameObject)
                {
                    enterState = true;
                    break;
                }
            }
            if (!enterState)
            {
                return;
            }
        }
        if(SceneConfig.GetInstance().GetSceneType() == SceneType.Init)
        {
            return;
        }

        // Marks the press as finished so that stray OnMouseDrag calls are ignored until the next
        // OnMouseDown.
        MouseDragBeginPosition = new Vector2(-1, -1);

        // Releases over UI are ignored unless a drag is in progress, so a building dropped under a
        // UI element still lands.
        if (IsDraging() == false && Util.IsPointerOverUIObject(Input.mousePosition))
        {
            return;
        }

        // Main scene, map editor, every detect/scout mode and king-defense setup use the editing
        // behaviour. Other fight scenes use the combat behaviour.
        if (SceneConfig.GetInstance().GetSceneType() == SceneType.Main ||
            SceneConfig.GetInstance().GetSceneType() == SceneType.MapEditor ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVE ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVE_DETECT ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVP_DETECT ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() ==  EnterMapModle.ACTIVITY_DETECT_PVE ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() ==  EnterMapModle.ACTIVITY_EXPLORE_HAR_DETECT ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVP ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_FROM_RANK ||
            (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE &&
            ActivityKingDefenseFightScriptManager.GetInstance().mState == KingDefState.Setup) ||
            (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE &&
            ActivityKingDefenseFightScriptManager.GetInstance().mState == KingDefState.Setup)
            )
        {
            MouseUpInNotFightScene();
        }
        else if (SceneConfig.GetInstance().GetSceneType() == SceneType.Fight)
        {
            MouseUpInFightScene();
        }

        // The click sound plays on every release that got past the early returns.
        MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_build_click");
    }

    /// <summary>
    /// Starts a possible drag. It records the starting cell and screen position, marks the building
    /// as held if it is selected, and fires the one-shot guide callback.
    /// </summary>
    void OnMouseDown()
    {
        if (UserGuideWhiteList.WhiteList.Count > 0)
        {
            bool enterState = false;
            for (int i = 0; i < UserGuideWhiteList.WhiteList.Count; i++)
            {
                if (UserGuideWhiteList.WhiteList[i] == gameObject)
                {
                    enterState = true;
                    break;
                }
            }
            if (!enterState)
            {
                return;
            }
        }

        if (Singleton<BuildingEditor>.GetInstance().BuildingCanEdit() == false)
        {
            return;
        }

        if (Util.IsPointerOverUIObject(Input.mousePosition))
        {
            return;
        }

        if (Singleton<BuildingEditor>.GetInstance().IsCreateBuildingConfirmCanvasOpen() &&
            Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() != gameObject)
        {
            return;
        }

		// A building still lifted after an invalid drop continues from its current drag cell.
		// Otherwise both cells start from its placed position.
		if (IsDraging())
        {
			BuildDragBeginPosition.XIndex = GetDragingGridIndex().XIndex;
			BuildDragBeginPosition.ZIndex = GetDragingGridIndex().ZIndex;
        }
        else
        {
            DragingGridIndex.XIndex = m_Data.GridPosIndexForPlace.XIndex;
            DragingGridIndex.ZIndex = m_Data.GridPosIndexForPlace.ZIndex;

            BuildDragBeginPosition.XIndex = m_Data.GridPosIndexForPlace.XIndex;
            BuildDragBeginPosition.ZIndex = m_Data.GridPosIndexForPlace.ZIndex;
        }

        MouseDragBeginPosition = new Vector2( Input.mousePosition.x, Input.mousePosition.y );

        if( Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() == gameObject )
        {
            Singleton<BuildingEditor>.GetInstance().SetCurHoldBuilding( gameObject );
        }

        if (TaskGuideHandlerCallBack != null)
        {
            TaskGuideHandlerCallBack();
            TaskGuideHandlerCallBack = null;
        }
    }

	/// <summary>
	/// Moves the selected building by whole cells while the pointer is dragged. The cell offset
	/// comes from the pointer's movement projected through the camera, added to the start cell;
	/// with no offset it snaps back to the start cell.
	/// </summary>
	void OnMouseDrag()
    {
        if (!guideToggle)
            return;
        if (Singleton<BuildingEditor>.GetInstance().BuildingCanEdit() == false)
        {
            return;
        }

        // Negative x is the sentinel set by OnMouseUp, meaning no press has started since the last
        // release.
        if (MouseDragBeginPosition.x < 0)
        {
            return;
        }

        if (Util.IsPointerOverUIObjectWithExclude(Input.mousePosition, mUIMain == null ? null : mUIMain.ExcludeUITraceForBuildingDrag))
        {
            return;
        }

        if (Util.IsOnTouchDevice() ||
          Application.platform == RuntimePlatform.WP8Player ||
          Application.platform == RuntimePlatform.WSAPlayerARM ||
          Application.platform == RuntimePlatform.WSAPlayerX64 ||
          Application.platform == RuntimePlatform.WSAPlayerX86
        )
        {
            //双指触摸处理
            if (Input.touchCount > 1)
            {
                return;
            }
        }

        if ( Singleton<BuildingEditor>.GetInstance().IsCreateBuildingConfirmCanvasOpen() &&
             Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() != gameObject )
        {
            return;
        }

        if (Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() != gameObject)
        {
            return;
        }

        // Obstacles can only be moved in the map editor.
        if (m_Data.type == MapBuildingType.Obstacle && SceneConfig.GetInstance().GetSceneType() != SceneType.MapEditor)
            return;

        // Both points come from the same GetPlanePoint projection, and only their difference is
        // used.
        Vector3 oriPlanePoint = GetPlanePoint(MouseDragBeginPosition);
        Vector3 curPlanePoint = GetPlanePoint( new Vector2( Input.mousePosition.x, Input.mousePosition.y ));
        Vector3 delta = oriPlanePoint - curPlanePoint;

        int GridSize = Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding;
        // The float is cast to int before the integer division, so partial cells are dropped
        // toward zero. With GridSize 100, delta.x 250.7 gives 250 / 100 = 2 and -99 gives 0.
        int dx = (int)delta.x / GridSize;
        int dz = (int)delta.z / GridSize;

        if (dx != 0 || dz != 0)
        {
            GridIndex tempGI = new GridIndex(BuildDragBeginPosition.XIndex, BuildDragBeginPosition.ZIndex);
            tempGI.XIndex += dx;
            tempGI.ZIndex += dz;
            transform.position = GetCenterPos(tempGI, m_Data.BuildingGridSize);
            SceneConfig.GetInstance().GetSceneGridPlane().gameObject.SetActive(true);
            // Grids, drag state and the BUILDING_DRAG broadcast refresh only when the target cell
            // actually changes, not on every drag frame.
            if (tempGI.XIndex != DragingGridIndex.XIndex || tempGI.ZIndex != DragingGridIndex.ZIndex)
            {
                SetDraging(true);
                Singleton<BuildingEditor>.GetInstance().SetCurDragingBuilding(gameObject);
                DragingGridIndex.XIndex = tempGI.XIndex;
                DragingGridIndex.ZIndex = tempGI.ZIndex;
                gameObject.GetComponent<AttachmentRender>().RefreshGrids();
                Messenger.Broadcast("BUILDING_DRAG");
            }
        }
        else
        {
			//防止拖到不可放置的位置，需要回到原来的位置
			transform.position = GetCenterPos(BuildDragBeginPosition, m_Data.BuildingGridSize);
            if (DragingGridIndex.XIndex != BuildDragBeginPosition.XIndex || DragingGridIndex.ZIndex != BuildDragBeginPosition.ZIndex)
            {
                DragingGridIndex.XIndex = BuildDragBeginPosition.XIndex;
                DragingGridIndex.ZIndex = BuildDragBeginPosition.ZIndex;
                gameObject.GetComponent<AttachmentRender>().RefreshGrids();
                Messenger.Broadcast("BUILDING_DRAG");
            }
        }
	}

    /// <summary>
    /// Must be called before Start. Fight scenes also resolve the death sound here.
    /// </summary>
    public void Init(MapBuilding data)
    {
        m_Data = data;

        if (SceneConfig.GetInstance().GetSceneType() == SceneType.Fight)
        {
            InitDeathAudioClip();
        }
    }

    void InitDeathAudioClip()
    {
        string audioName = string.Empty;
        // Flags and snares take their sound from triggerTable, and all other types from
        // buildingsTable.
        if (m_Data.type == MapBuildingType.Flag
            ||
            m_Data.type == MapBuildingType.Snare)
        {
            audioName = TableDataManager.GetInstance().triggerTable.GetString(m_Data.dataId, "deathsound");
        }
        else
        {
            audioName = TableDataManager.GetInstance().buildingsTable.GetString(m_Data.dataId, "deathsound");
        }

        // An empty name or "-1" leaves mDeathAudioClip null.
        if (audioName.Length > 0 && audioName != "-1")
        {
            mDeathAudioClip = ResourceLoader.LoadResource<AudioClip>("Sounds/" + audioName, null);
        }
    }

    public int id
    {
        get { return m_Data.id; }
    }

    /// <summary>
    /// Removes the subscriptions made in Start, and destroys the frozen model handed over through
    /// SetFrozenModel.
    /// </summary>
    void OnDestroy()
    {
        if (m_Data.type != MapBuildingType.NotBuild && m_Data.type != MapBuildingType.Unattackable && m_Data.type != MapBuildingType.Obstacle)
        {
            Messenger.RemoveListener<MapBuilding>("BUILDING_QUEUE_ICON_CLICK", OnBuildingQueueIconClick);
            Messenger.RemoveListener<GameObject>("BUILDING_DEATH_BY_ATTACK", OnDestroyBuilding);
            Messenger.RemoveListener("ACTIVITY_KING_DEFENSE_LEVEL_SWITCH", ActivityKingDefenseLevelSwitch);
            Messenger.RemoveListener("ON_PLAYER_DATA_CHANGE", UpdateLevelUpFlag);
            NetMsgQueue.RemoveHandler(20106, OnG2CSetBuildingsPos);
        }

        if (Util.GetHighestBitOfPitfallOrTotemID(m_Data.dataId) == 1)
        {
            Messenger.RemoveListener<TranTotemResolveEventAgrs>("TRAP_RESOLVE", OnResolve);
        }
        else if (Util.GetHighestBitOfPitfallOrTotemID(m_Data.dataId) == 2)
        {
            Messenger.RemoveListener<TranTotemResolveEventAgrs>("TOTEM_RESOLVE", OnResolve);
        }
        Messenger.RemoveListener<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", OnGuideToggleChange);

        Messenger.RemoveListener<GameObject>("BUILDING_BEGIN_PENDING", OnBuildingBeginPending);
        Messenger.RemoveListener("BUILDING_END_PENDING", OnBuildingEndPending);

        if( m_Data.type == MapBuildingType.Base )
        {
            Messenger.RemoveListener<MapBuilding>( "BUILDING_DESTROY", OnBuildingDeath );
        }

        Destroy(mFrozenModel);
    }

    void ShowSkillPowerEffects()
    {
        for( int i = 0; i < mSkillPowerEffects.Count; ++i )
        {
            mSkillPowerEffects[i].SetActive( true );
        }
    }

    //创建建筑物击破产生的能量石特效
    void GenerateSkillPowerEffect()
    {
        if (SceneConfig.GetInstance().GetSceneType() != SceneType.Fight)
        {
            return;
        }

        GameObject uiFightGameObject = GameObject.Find( "UIFight" );
        UIFight uiFight = uiFightGameObject.GetComponent<UIFight>();

        GameObject handleGameObject = GameObject.Find("GameObjectHandle");

        int effectCount = 0;
        Vector3 buildingPos = Vector3.zero;
        for( int i = 0; i < m_Data.SkillPowerReward; ++i )
        {
            int powerNum = 1;
            // On the 15th pass effectCount is forced to 15, so the check after creation breaks the
            // loop.
            if (effectCount >= 14)
            {
                powerNum = m_Data.SkillPowerReward - effectCount;
                effectCount = 15;
            }

            //create
            buildingPos = GridPlane.GetBuildingGridPosition( GetRandomGridInBuildingGrid( m_Data ) );
            // Each effect starts at a random cell inside the footprint, raised or lowered by up to
            // the attackable's heightOffset.
            buildingPos.y += UnityEngine.Random.Range( m_Data.attackable.heightOffset * -1, m_Data.attackable.heightOffset );

            GameObject skillPowerEffectObj = UnityEngine.Object.Instantiate( mSkillPowerEffect );
            skillPowerEffectObj.GetComponent<SkillPowerEffectMove>().Init(
                this,
                powerNum,
                handleGameObject.GetComponent<CanvasScaler>(),
                uiFight.GetSkillPowerEffectTargetViewPos(),
                buildingPos
            );

            skillPowerEffectObj.transform.SetParent( handleGameObject.transform );
            skillPowerEffectObj.transform.localScale    = Vector3.one;
            skillPowerEffectObj.transform.localRotation = new Quaternion( 0, 0, 0, 0 );
            skillPowerEffectObj.SetActive( false );

            mSkillPowerEffects.Add( skillPowerEffectObj );

            if (effectCount >= 15)
            {
                break;
            }
            ++effectCount;
        }
    }

    //　返回建筑里的随机坐标
    GridIndex GetRandomGridInBuildingGrid( MapBuilding building )
    {
        return new GridIndex(0, 0)
        {
            XIndex = building.GridPosIndexForPlace.XIndex + UnityEngine.Random.Range( 0, building.BuildingGridSize ),
            ZIndex = building.GridPosIndexForPlace.ZIndex + UnityEngine.Random.Range( 0, building.BuildingGridSize )
        };
    }

    Vector3 GetPlanePoint(Vector2 mousePos)
    {
        // Projects the pointer through the camera, scales the camera-to-pointer direction by the
        // camera height divided by its y component and adds it to the camera position.
        Vector3 oriPos = Camera.main.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y, Camera.main.nearClipPlane));
        Vector3 ray = oriPos - Camera.main.transform.position;

        Vector3 direction = ray.normalized;
        float k = Camera.main.transform.position.y / direction.y;

        return Camera.main.transform.position + direction * k;
    }

    public MapBuilding GetBuildingData()
    {
        return m_Data;
    }

    public GridIndex GetDragingGridIndex()
    {
        return DragingGridIndex;
    }

    public void SetDragingGridIndex(GridIndex GempGI)
    {
        DragingGridIndex.XIndex = GempGI.XIndex;
        DragingGridIndex.ZIndex = GempGI.ZIndex;
    }

    /// <summary>
    /// Commits a cell to the data by writing into the existing GridIndex objects. Afterwards it
    /// recomputes the world center and the path-grid corner from the center and PathGridSize.
    /// </summary>
    public void SetBuildingGridPos(GridIndex TempGrid)
    {
        //深复制会影响BattleManager初始化,也会因为放下事件没有重置而出问题
        m_Data.GridPosIndexForPlace.XIndex = TempGrid.XIndex;
        m_Data.GridPosIndexForPlace.ZIndex = TempGrid.ZIndex;
        m_Data.CenterPos = GetCenterPos(m_Data.GridPosIndexForPlace, m_Data.BuildingGridSize);

        GridIndex TempIndex = new GridIndex(-1, -1);
        TempIndex = MapParser.GetLeftDownGrid(m_Data.PathGridSize, m_Data.CenterPos);
        m_Data.GridPosIndexForPath.XIndex = TempIndex.XIndex;
        m_Data.GridPosIndexForPath.ZIndex = TempIndex.ZIndex;
        //寻路阻挡块位置可以改变，创建寻路阻挡块时，有判断是否在同一坐标创建过寻路阻挡块
    }

    /// <summary>
    /// Shifts the grid position of TempIndex by half of (GridCount - 1) cells on x and z and forces
    /// y to 0. Example: GridCount 3 and GridSize 100 → offset (3 - 1) * 0.5 * 100 = 100.
    /// </summary>
    public static Vector3 GetCenterPos(GridIndex TempIndex, int GridCount)
    {
        float CenterOffset = (GridCount - 1) * 0.5f * Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding;
        Vector3 tempV3 = GridPlane.GetBuildingGridPosition(TempIndex);
        tempV3.x += CenterOffset;
        tempV3.y = 0;
        tempV3.z += CenterOffset;

        return tempV3;
    }

    /// <summary>
    /// Reacts only to a queue-icon click for this building's id. The building is selected as on a
    /// click, then the camera is tweened to look at it.
    /// </summary>
    public void OnBuildingQueueIconClick( MapBuilding building )
    {
        if( building == null )
        {
            return;
        }

        if( building.id != m_Data.id )
        {
            return;
        }

        MouseUpInNotFightScene( BuildingClickType.QUEUE_ICON );

        // Dividing forward by its own y puts the target 5000 units above the building on the line
        // through it along the camera's view. When forward.y is negative, the offset points back
        // against the view direction.
        Vector3 targetPos = gameObject.transform.position + MainCamera.GetInstance().gameObject.transform.forward * 5000 / MainCamera.GetInstance().gameObject.transform.forward.y;

        // The tween lasts 0.5 seconds and rebroadcasts camera events on every step.
        MainCamera.GetInstance().gameObject.transform.DOMove( targetPos, 0.5f ).OnUpdate( OnCameraMoveForUserGuide );
    }

    void OnCameraMoveForUserGuide()
    {
        Messenger.Broadcast("CAMERAL_STRETCH");
        Messenger.Broadcast<System.Object>("CAMERADRAG", MainCamera.GetInstance().gameObject);
    }

    /// <summary>
    /// Handles this building's death in combat. Outside replay modes it records the death for the
    /// fight video, then shakes the camera, shows the ruin, explosion and skill-power effects and
    /// plays the death sound.
    /// </summary>
    public void OnDestroyBuilding(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        if (obj != gameObject)
        {
            return;
        }

        // Replays skip recording, so a replayed death is not added to the command log again.
        if( MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.FIGHT_VIDEO_REPLAY &&
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.FIGHT_PVE_VIDEO_REPLAY &&
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.FAMILY_FIGHT_PVE_VIDEO_REPLAY &&
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.FAMILY_FIGHT_PVP_VIDEO_REPLAY )
        {
            if (m_Data.type == MapBuildingType.Snare)
            {
                //陷阱放置ID需要＋1000
                Singleton<FightCommandRecorder>.GetInstance().AddBuildingDeathCommand(Time.time - FightManager.GetInstance().GetStartRecordVideoTime(), m_Data.id + 1000);
            }
            else
            {
                Singleton<FightCommandRecorder>.GetInstance().AddBuildingDeathCommand(Time.time - FightManager.GetInstance().GetStartRecordVideoTime(), m_Data.id);
            }
        }

        if (m_Data.type == MapBuildingType.Base)
        {
            Messenger.Broadcast("MAIN_BUILDING_DESTORY");
            Camera.main.GetComponent<CameraShake>().Shake("base_destroy");
        }
        else
        {
            Camera.main.GetComponent<CameraShake>().Shake("building_destroy");
        }

        if (mDestroyedModelGameObject != null)
        {
            mDestroyedModelGameObject.transform.position = this.transform.position;
            mDestroyedModelGameObject.transform.rotation = Quaternion.identity;
            mDestroyedModelGameObject.transform.localScale = Vector3.one;
            mDestroyedModelGameObject.SetActive(true);
        }

        // Unity destroys the object at the end of the frame, so the effect and sound steps below
        // still run.
        Destroy(gameObject);

        PlayDestroyEffect();

        MonoSingleton<AudioPlayer>.GetInstance().PlayAudio(mDeathAudioClip);

        if (SceneConfig.GetInstance() != null && FightManager.GetInstance() != null &&
            FightManager.GetInstance().GetFightManagerState() != FightManagerState.GAME_OVER &&
            SceneConfig.GetInstance().GetSceneType() == SceneType.Fight &&
            (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPEDITION_ATTACK ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPLORE_HAR ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_ATTACK_PVE ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_PVE ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVE_ATTACK ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.LEGEND ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FIGHT_BACK_PVP ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_PVP ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVP_ATTACK ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FRIENDS_BATTLE ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_SELF ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_ATTACK_PVP ||
            !Singleton<UserGuideManager>.GetInstance().GuideGroupIsCompleted(GuideGroupEnum.FirstFight)
            )
        )
        {
            ShowSkillPowerEffects();
        }
    }

    /// <summary>
    /// Expects mExplodeEffectGameObject from PreLoadResource. The effect is shown where the
    /// building stood and destroyed after 3 seconds. The field is then cleared so later cleanup
    /// here does not touch it.
    /// </summary>
    void PlayDestroyEffect()
    {
        mExplodeEffectGameObject.transform.position = this.transform.position;
        mExplodeEffectGameObject.transform.rotation = Quaternion.identity;
        mExplodeEffectGameObject.transform.localScale = Vector3.one;
        mExplodeEffectGameObject.SetActive( true );

        Destroy( mExplodeEffectGameObject, 3 ); //3秒后删除
        mExplodeEffectGameObject = null;
    }

    public void SetFrozenModel(GameObject frozenModel)
    {
        mFrozenModel = frozenModel;
    }

    public GameObject GetFrozenModel()
    {
        return mFrozenModel;
    }

    /// <summary>
    /// Creates the explosion effect for the building type, the ruin model unless destroyModel is
    /// "-1", and the skill-power prefab when there is a reward. All of these are hidden; every load
    /// happens before the single yield.
    /// </summary>
    IEnumerator PreLoadResource()
    {
        string effectName = "bm_building";
        if (m_Data.type == MapBuildingType.Base)
        {
            effectName = "bm_base";
        }
        else if (m_Data.type == MapBuildingType.Tower)
        {
            effectName = "bm_tower";
        }

        mExplodeEffectGameObject = Instantiate(Util.LoadResource<GameObject>("Prefab/Effects/" + effectName));
        mExplodeEffectGameObject.transform.position = this.transform.position;
        mExplodeEffectGameObject.transform.rotation = Quaternion.identity;
        mExplodeEffectGameObject.transform.localScale = Vector3.one;
        mExplodeEffectGameObject.SetActive( false );

        if (m_Data.destroyModel != "-1")
        {
            mDestroyedModelGameObject = Instantiate(Util.LoadResource<GameObject>("Prefab/Buildings/" + m_Data.destroyModel));
            mDestroyedModelGameObject.transform.position = this.transform.position;
            mDestroyedModelGameObject.transform.rotation = Quaternion.identity;
            mDestroyedModelGameObject.transform.localScale = Vector3.one;
            mDestroyedModelGameObject.SetActive( false );
        }

        if( m_Data.SkillPowerReward > 0 )
        {
            mSkillPowerEffect = Util.LoadResource<GameObject>( "Prefab/UIFight/SkillPowerEffect" );
        }

        yield return null;
    }

    public GameObject GetDestroyedModelGameObject()
    {
        return mDestroyedModelGameObject;
    }

    private int mOriginalLayer;

    /// <summary>
    /// Buildings other than the pending one move to layer 2, Unity's built-in Ignore Raycast layer,
    /// so clicks reach the pending building. The previous layer is saved only when it is not
    /// already 2, so repeated begin events keep the first value.
    /// </summary>
    void OnBuildingBeginPending(GameObject obj)
    {
        if( gameObject.layer != 2 )
        {
            mOriginalLayer = gameObject.layer;
        }
        if (gameObject != obj)
        {
            gameObject.layer = 2;
        }
    }

    /// <summary>
    /// Restores the layer saved by OnBuildingBeginPending.
    /// </summary>
    void OnBuildingEndPending()
    {
        gameObject.layer = mOriginalLayer;
    }
}
