/*
 * Manages what is drawn around one map building: hidden child effects (placement grid, four
 * arrows, range circles), a pulsing tint while selected, and screen-space panels on the
 * GameObjectHandle canvas for buttons, name, countdown, barrack production and a can-click hint.
 * Start reads the Building on this object, builds the effects and subscribes to Messenger events
 * that OnDestroy removes. Update tints every frame but refreshes timers every 0.1 s;
 * IsInProgressState, polled there and by many UI setters, reports creation or upgrade and sends
 * one completion request once it is due. Panels are rebuilt by SetAttachmentUIActive(false) then
 * (true).
 */
using Common.Tools;
using NetProto;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common.Base;

/// <summary>
/// Must sit on the same GameObject as a Building component, because Start fetches it with
/// GetComponent and almost every method reads building data through it.
/// </summary>
public class AttachmentRender : MonoBehaviour
{
    //最近一次刷新取时间
    private float mPassTimeFormLastRefresh = 0;
    //渲染刷新时间间隔
    private float mRenderRefreshInterval = 0.1f;
    //建造的网格
    private GameObject BuildingGridPanel = null;
    //flicker object
    public GameObject[] FlickerObject;
    //缓存能放下的网格Tex2D
    private Texture2D GridAcceptTexture;
    //缓存放不下的网格Tex2D
    private Texture2D GridRefuseTexture;
    //设置的建筑的颜色,如果a是-1,就是该成员为null
    private List<Color> BuildingOriginalColor = new List<Color>();
    //箭头特效
    private List<GameObject> BuildingArrows = new List<GameObject>();
    //建筑的Component
    private Building BuildingComponent = null;
    /// <summary>
    /// Set to true just before the completion request is sent so that the repeated
    /// IsInProgressState polls send it only once; cleared by MarkBuildingLevelUpCompletedFaild and
    /// MarkBuildingCreateCompleted, which lets the next poll send again if still due.
    /// </summary>
    private bool bSendCompleted = false;
    //阵营Input
    private GameObject mInputCampIDPanel;
    //图腾或陷阱品质Input
    private GameObject mInputTotemOrPitfallQualityPanel;
    //陷阱特效
    private GameObject mTriggerRangeForPitfall;
    /// <summary>
    /// Shared by Flag buildings (read as PitfallBuilding) and Snare buildings (read as
    /// TotemBuilding); a building takes only one of those branches in InitAttackRangeEffect, so at
    /// most one circle is stored here.
    /// </summary>
    private GameObject mEffectRangeForPitfallOrTotem;
    /// <summary>
    /// Flat circles sized to twice tower.range and tower.minRange; each stays null when its range
    /// is not positive, which SetAttackRangeEffectActive checks.
    /// </summary>
    private GameObject AttackMaxRangeEffect;
    private GameObject AttackMinRangeEffect;
    //主面板操作面板
    private GameObject HandlePanel = null;
    //主面板Name面板
    private GameObject NamePanel = null;
    //建造读条
    private GameObject RemainTimeProgress = null;
    //释放资源的节点（资源开采完成的提示）
    private GameObject mDigEndResourcePanel = null;
    private GameObject mDigEndTipPanel = null;
    //兵营建兵条
    private BarrackController mBarrackControllerComponent = null;
    /// <summary>
    /// Created lazily under the handle canvas, not under the building, so it must be destroyed
    /// explicitly in OnDestroy.
    /// </summary>
    private GameObject mBarrackGenerateProgress = null;
    /// <summary>
    /// Canvas found by the name "GameObjectHandle"; several methods look it up again when still
    /// null, since public entry points such as InitBarrackGenerateProgress can run before Start.
    /// </summary>
    private GameObject mGameObjectHandleCanvas;
    /// <summary>
    /// Destroyed together with RemainTimeProgress once the building is no longer in progress, and
    /// in OnDestroy.
    /// </summary>
    private GameObject ShowEffects;
    /// <summary>
    /// Created on first need by JudgeIfNeedShowCanClickTip and afterwards only shown or hidden,
    /// never recreated while this component lives.
    /// </summary>
    private GameObject mShowCanClickTip;
    void Start()
    {
        // The canvas is needed before any floating UI is parented to it.
        if(mGameObjectHandleCanvas == null)
        {
            mGameObjectHandleCanvas = GameObject.Find("GameObjectHandle");
        }
        // Overwrites any value passed earlier through InitAttachmentRender with the Building on
        // this same object.
        BuildingComponent = gameObject.GetComponent<Building>();
        //生成攻击范围特效位置大小
        InitAttackRangeEffect(BuildingComponent);
        //生成建造网格大小
        InitGridPanel(BuildingComponent);
        //生成箭头
        if (Common.Base.Singleton<BuildingEditor>.GetInstance().BuildingCanEdit())
        {
            InitBuildingArrow(BuildingComponent);
        }
        // Loaded once here and used only as pixel sources by RefreshGrids, which copies them into
        // a fresh texture.
        GridAcceptTexture = Resources.Load<Texture2D>("Textures/GridAccept");
        GridRefuseTexture = Resources.Load<Texture2D>("Textures/GridRefuse");
        // A building selected before this component started shows its arrows and ranges at once
        // instead of waiting for the next selection.
        if (Common.Base.Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() == this.gameObject)
        {
            SetBuildingArrowActive(true);
            SetAttackRangeEffectActive(true);
        }
        // These five listeners are added before the null-data return so that OnDestroy, which
        // removes them unconditionally, always has a matching subscription.
        Messenger.AddListener<bool>("NOTIFY_REFRESH_BARRACK_PROGRESS_TOGGLE", OnRefreshBarrackProgressToggle);
        Messenger.AddListener<object>("CAMERADRAG", OnCameraDrag);
        Messenger.AddListener("CAMERAL_STRETCH", OnCameraStretch);
        Messenger.AddListener("BUILDING_DRAG", OnBuildingDrag);
        Messenger.AddListener<ShowCanClickType>("ShowTipChange", JudgeIfNeedShowCanClickTip);
        // Buildings without data get no saved colors, barrack controller, scaffold model or
        // can-click tip.
        if (BuildingComponent.GetBuildingData() == null)
            return;
        // Subscribed only for barracks; OnDestroy removes it under the same data and type test,
        // keeping the add and remove paired.
        if (BuildingComponent.GetBuildingData().type == MapBuildingType.Barrack)
            Messenger.AddListener("BRARRACK_GENERATE_HERO_CHANGE", OnBarrackGenerateHeroChange);
        // Colors are captured before FlickerWhenSelected can overwrite them, so
        // SetBuildingColorToOriginal restores the true starting colors.
        SaveBuildingOriginalColor();
        if (BuildingComponent.GetBuildingData().type == MapBuildingType.Barrack)
            mBarrackControllerComponent = gameObject.GetComponent<BarrackController>();
        // A building loaded mid-construction or mid-upgrade gets its scaffold model at once;
        // IsInProgressState may also send the completion request here if the work is already
        // overdue.
        if (IsInProgressState())
        {
            GenerateOnBuildingModel();
        }
        // Default argument All forces a full evaluation rather than a reaction to one tip type.
        JudgeIfNeedShowCanClickTip();
    }

    #region refresh_barrack_progress
    /// <summary>
    /// Cleared or set through the NOTIFY_REFRESH_BARRACK_PROGRESS_TOGGLE message; while false,
    /// SetBarrackGenerateProgressPos leaves the barrack bar where it is.
    /// </summary>
    private bool mRefreshBarrackProgressToggleForUserGuide = true;  //special for barrack rest visible
    private void OnRefreshBarrackProgressToggle(bool bToggle)
    {
        mRefreshBarrackProgressToggleForUserGuide = bToggle;
    }
    #endregion

    #region show_can_click_tip/消失需要刷新//有或无的时机
    /// <summary>
    /// Maps the building's CreateableType to a tip type, asks BuildingShowTipJudgeMent whether that
    /// tip should show and shows or hides the shared tip object. With a specific argument, as sent
    /// by the ShowTipChange message, only buildings mapped to that type react; for example a
    /// Barracks message makes a NeiZhengDaTing building (mapped to RsBuilding) return without
    /// touching its tip.
    /// </summary>
    private void JudgeIfNeedShowCanClickTip(ShowCanClickType pCanClickType = ShowCanClickType.All)
    {
        // Tips exist only in the main scene and need building data for the id, dataId and height
        // offset used below.
        if (SceneConfig.GetInstance().GetSceneType() != SceneType.Main || BuildingComponent.GetBuildingData() == null)
            return;
        // Stays None for any type not listed, which keeps tmpToggle false and hides an existing
        // tip.
        ShowCanClickType tmpType = ShowCanClickType.None;
        // Each test compares the same CreateableType, so at most one of these assignments happens.
        if (BuildingComponent.GetBuildingData().CreateableType == MapBuildingCreateableType.NeiZhengDaTing)
        {
            tmpType = ShowCanClickType.RsBuilding;
        }
        if (BuildingComponent.GetBuildingData().CreateableType == MapBuildingCreateableType.BingYing)
        {
            tmpType = ShowCanClickType.Barracks;
        }
        if (BuildingComponent.GetBuildingData().CreateableType == MapBuildingCreateableType.XueShiTa)
        {
            tmpType = ShowCanClickType.XueShiTa;
        }
        if (BuildingComponent.GetBuildingData().CreateableType == MapBuildingCreateableType.TieJiangPu)
        {
            tmpType = ShowCanClickType.TieJiangPu;
        }
        if (BuildingComponent.GetBuildingData().CreateableType == MapBuildingCreateableType.JiuGuan)
        {
            tmpType = ShowCanClickType.Pub;
        }
        if (BuildingComponent.GetBuildingData().CreateableType == MapBuildingCreateableType.CONSORTIA_HALL)
        {
            tmpType = ShowCanClickType.Family;
        }
        if (BuildingComponent.GetBuildingData().CreateableType == MapBuildingCreateableType.ZhuJidi)
        {
            tmpType = ShowCanClickType.Dragon;
        }
        // All always passes; any other value must match this building's mapped type.
        if (pCanClickType != ShowCanClickType.All && tmpType != pCanClickType)
            return;
        bool tmpToggle = false;
        if (tmpType != ShowCanClickType.None)
            tmpToggle = Common.Base.Singleton<BuildingShowTipJudgeMent>.GetInstance().JudgeBuildTipShowOrNot(tmpType, BuildingComponent.GetBuildingData().id, BuildingComponent.GetBuildingData().dataId);
        if (tmpToggle)
        {
            // Instantiated once; later shows reuse the same object.
            if (mShowCanClickTip == null)
                mShowCanClickTip = (GameObject)(GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/ShowCanClickTip")));
            if (mGameObjectHandleCanvas == null)
            {
                mGameObjectHandleCanvas = GameObject.Find("GameObjectHandle");
            }
            // Parenting is repeated on every show so the tip stays under the current handle canvas
            // even if it was found again.
            mShowCanClickTip.transform.SetParent(mGameObjectHandleCanvas.transform);
            mShowCanClickTip.gameObject.SetActive(true);
            mShowCanClickTip.GetComponent<ShowCanClickTip>().MType = tmpType;
        }
        else if (mShowCanClickTip != null)
        {
            mShowCanClickTip.gameObject.SetActive(false);
        }
        // Repositions after both show and hide; the callee returns at once when no tip was ever
        // created.
        SetShowCanClickTipTransform();
    }
    /// <summary>
    /// Places the tip above the building at 60 percent of its height offset, raised further by half
    /// the tip's own rect height; for heightOffset 5 the anchor sits 3 units above the building's
    /// pivot. Also called on every camera drag, zoom and building drag because the tip is in screen
    /// space.
    /// </summary>
    private void SetShowCanClickTipTransform()
    {
        if (mShowCanClickTip == null)
            return;
        Vector3 tmpPos = this.gameObject.transform.position;
        tmpPos.y = tmpPos.y + BuildingComponent.GetBuildingData().attackable.heightOffset * 0.6f;
        float tmpHeight = mShowCanClickTip.GetComponent<RectTransform>().rect.height / 2;
        Util.SetAttachmentUIPosition(AttachmentUIType.MAIN_SCENE, mShowCanClickTip, tmpPos, tmpHeight, mGameObjectHandleCanvas);
    }
    #endregion

    //设置组件
    public void InitAttachmentRender(Building TempB)
    {
        BuildingComponent = TempB;
    }
    /// <summary>
    /// On failure LevelUPTime is cleared, which for a non-negative CreateTime makes
    /// IsInProgressState false, so the rebuilt panels show the idle layout; on success the data is
    /// left as set elsewhere.
    /// </summary>
    public void MarkBuildingBeginLevelUP(bool bSuccess)
    {
        if (bSuccess)
        {
        }
        else
        {
            BuildingComponent.GetBuildingData().LevelUPTime = 0;
        }
        // Hide then show makes InitHandlePanel pick a panel for the new state instead of keeping
        // the previous layout.
        SetAttachmentUIActive(false);
        SetAttachmentUIActive(true);
    }

    /// <summary>
    /// Zeroing LevelUPTime leaves the progress state, and the hide and show pair rebuilds the
    /// panels; the floating countdown is destroyed by the next refresh that finds the building
    /// idle.
    /// </summary>
    public void MarkCancelBuildingLevelUP()
    {
        BuildingComponent.GetBuildingData().LevelUPTime = 0;
        SetAttachmentUIActive(false);
        SetAttachmentUIActive(true);
    }

    /// <summary>
    /// Clearing the flag lets the next IsInProgressState poll send the completion request again
    /// while the work is still overdue.
    /// </summary>
    public void MarkBuildingLevelUpCompletedFaild()
    {
        bSendCompleted = false;
    }
    /// <summary>
    /// Ends the creation or upgrade on the client and re-arms the completion flag; only the
    /// selected building rebuilds its panels here, while other buildings drop their countdown on
    /// the next timed refresh.
    /// </summary>
    public void MarkBuildingCreateCompleted()
    {
        BuildingComponent.GetBuildingData().LevelUPTime = 0;
        bSendCompleted = false;
        if (Common.Base.Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() == this.gameObject)
        {
            ResetAttachmentUI();
        }
    }
    /// <summary>
    /// Same hide-then-show pair used by the Mark methods, exposed for callers that changed building
    /// state themselves.
    /// </summary>
    public void ResetAttachmentUI()
    {
        SetAttachmentUIActive(false);
        SetAttachmentUIActive(true);
    }

    /// <summary>
    /// Removes every listener Start added, the barrack one under the same test. UI parented to the
    /// handle canvas and the scaffold model are destroyed explicitly; HandlePanel and NamePanel are
    /// shared objects taken from other controllers and are not destroyed here.
    /// </summary>
    void OnDestroy()
    {
        Messenger.RemoveListener<bool>("NOTIFY_REFRESH_BARRACK_PROGRESS_TOGGLE", OnRefreshBarrackProgressToggle);
        Messenger.RemoveListener<object>("CAMERADRAG", OnCameraDrag);
        Messenger.RemoveListener("CAMERAL_STRETCH", OnCameraStretch);
        Messenger.RemoveListener("BUILDING_DRAG", OnBuildingDrag);
        Messenger.RemoveListener<ShowCanClickType>("ShowTipChange", JudgeIfNeedShowCanClickTip);
        if (BuildingComponent != null && BuildingComponent.GetBuildingData() != null && BuildingComponent.GetBuildingData().type == MapBuildingType.Barrack)
            Messenger.RemoveListener("BRARRACK_GENERATE_HERO_CHANGE", OnBarrackGenerateHeroChange);
        GameObject.Destroy(mShowCanClickTip);
        GameObject.Destroy(mDigEndTipPanel);
        GameObject.Destroy(mDigEndResourcePanel);
        // Destroy takes effect after the current frame, so the bar is hidden first to keep it from
        // drawing for the rest of this frame.
        if (mBarrackGenerateProgress != null)
            mBarrackGenerateProgress.SetActive(false);
        GameObject.Destroy(mBarrackGenerateProgress);
        GameObject.Destroy(mOnBuildingModel);
        GameObject.Destroy(ShowEffects);
    }

    /// <summary>
    /// Raised while a building is dragged. The selected building moves the confirm canvas to its
    /// dragging grid index, enables the confirm button only when IsCanDropDown allows a drop, and
    /// hides its attached panels; every building still moves its countdown and tip.
    /// </summary>
    private void OnBuildingDrag()
    {
        if (this.gameObject == Common.Base.Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding())
        {
            // GetDragingGridIndex gives the cell under the drag, not the placed cell used by
            // SetHandlePanelPos.
            Common.Base.Singleton<BuildingEditor>.GetInstance().SetCreateBuildingConfirmCanvasPos(this.transform.position, BuildingComponent.GetDragingGridIndex());
            Common.Base.Singleton<BuildingEditor>.GetInstance().SetCreateBuildingConfirmBtnState(BuildingComponent.IsCanDropDown());
            SetAttachmentUIActive(false);
        }
        SetRemainTimeProgressPos();
        SetShowCanClickTipTransform();
    }

    #region barracks
    #region set
    /// <summary>
    /// Reloads the barrack bar's info from the controller; before the bar is first created there is
    /// nothing to update.
    /// </summary>
    private void OnBarrackGenerateHeroChange()
    {
        if (mBarrackGenerateProgress == null)
            return;
        mBarrackGenerateProgress.GetComponent<BarrackGenerateProgress>().SetPanelInfo(mBarrackControllerComponent);
    }
    #endregion
    #endregion

    #region 监听Camera drag
    /// <summary>
    /// Screen-space panels are placed from world positions, so every camera move must re-project
    /// them. Only the selected building moves the confirm canvas and its editor and handle panels;
    /// all buildings move countdown, barrack bar and tip.
    /// </summary>
    private void OnCameraDrag(object obj)
    {
        if (this.gameObject == Common.Base.Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding())
        {
            // A placed building uses GridPosIndexForPlace and one being dragged uses the dragging
            // index, so the confirm canvas follows whichever cell the building currently occupies.
            Vector3 TempPosition = Common.Base.Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().transform.position;
            Common.Base.Singleton<BuildingEditor>.GetInstance().SetCreateBuildingConfirmCanvasPos(TempPosition,
                BuildingComponent.IsDraging() == false ? BuildingComponent.GetBuildingData().GridPosIndexForPlace : BuildingComponent.GetDragingGridIndex());
            SetHandlePanelPos();
            SetNamePanelPos();
            SetInputCampIDPanelPosition();
            SetInputTotemOrPitfallQualityPanelPos();
        }
        SetRemainTimeProgressPos();
        if (BuildingComponent.GetBuildingData() != null && BuildingComponent.GetBuildingData().type == MapBuildingType.Barrack)
            SetBarrackGenerateProgressPos();
        SetShowCanClickTipTransform();
    }
    /// <summary>
    /// Same re-projection as OnCameraDrag, run when the camera zooms, since scale changes shift
    /// every projected position.
    /// </summary>
    private void OnCameraStretch()
    {
        if (this.gameObject == Common.Base.Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding())
        {
            Vector3 TempPosition = Common.Base.Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().transform.position;
            Common.Base.Singleton<BuildingEditor>.GetInstance().SetCreateBuildingConfirmCanvasPos(TempPosition,
                BuildingComponent.IsDraging() == false ? BuildingComponent.GetBuildingData().GridPosIndexForPlace : BuildingComponent.GetDragingGridIndex());
            SetHandlePanelPos();
            SetNamePanelPos();
            SetInputCampIDPanelPosition();
            SetInputTotemOrPitfallQualityPanelPos();
        }
        SetRemainTimeProgressPos();
        if (BuildingComponent.GetBuildingData() != null && BuildingComponent.GetBuildingData().type == MapBuildingType.Barrack)
            SetBarrackGenerateProgressPos();
        SetShowCanClickTipTransform();
    }
    #endregion

    #region 闪烁和恢复颜色
    /// <summary>
    /// Records each flicker renderer's material color before any tint is applied. For FlickerObject
    /// [A, null, B without Renderer] the list becomes [A's color, placeholder, placeholder].
    /// Reading Renderer.material gives that renderer its own material instance, so later color
    /// changes touch only this building.
    /// </summary>
    private void SaveBuildingOriginalColor()
    {
        if (FlickerObject == null)
        {
            return;
        }
        // Runs once from Start; a second call would append a second set of entries and break the
        // index alignment with FlickerObject.
        for (int i = 0; i < FlickerObject.Length; i++)
        {
            if (FlickerObject[i] == null)
            {
                Color tempC = new Color(-1, -1, -1);
                BuildingOriginalColor.Add(tempC);
            }
            else
            {
                Renderer tempMesh = FlickerObject[i].GetComponent<Renderer>();
                if (tempMesh != null && tempMesh.material != null)
                {
                    BuildingOriginalColor.Add(tempMesh.material.color);
                }
                else
                {
                    Color tempC = new Color(-1, -1, -1);
                    BuildingOriginalColor.Add(tempC);
                }
            }
        }
    }
    /// <summary>
    /// Undoes the tint written by FlickerWhenSelected. It indexes BuildingOriginalColor by slot, so
    /// it relies on SaveBuildingOriginalColor having filled one entry per slot, which Start does
    /// only when building data exists.
    /// </summary>
    public void SetBuildingColorToOriginal()
    {
        if (FlickerObject == null)
        {
            return;
        }
        for (int i = 0; i < FlickerObject.Length; i++)
        {
            // Missing objects and renderers are skipped here, so their placeholder entries are
            // never written to a material.
            if (FlickerObject[i] == null)
            {
                continue;
            }
            Renderer tempMesh = FlickerObject[i].GetComponent<Renderer>();
            if (tempMesh != null && tempMesh.material != null)
            {
                if (BuildingOriginalColor[i].a >= 0.0f)
                {
                    tempMesh.material.color = BuildingOriginalColor[i];
                }
            }
        }
    }

    #endregion
    #region  产生箭头和攻击范围特效

    /// <summary>
    /// Places four arrows just outside the footprint, one per side. Offset is half the footprint
    /// plus one cell, times the cell size: BuildingGridSize 3 with GridSizeForBuilding 1 gives (1.5
    /// + 1) * 1 = 2.5.
    /// </summary>
    private void InitBuildingArrow(Building TempBuildingC)
    {
        if (TempBuildingC.GetBuildingData() == null)
        {
            return;
        }
        Vector3 TempScale = Vector3.zero;
        // Inverse of the building's scale, so each arrow keeps its prefab size in world space
        // whatever the building is scaled to.
        TempScale.x = 1 / gameObject.transform.localScale.x;
        TempScale.y = 1 / gameObject.transform.localScale.y;
        TempScale.z = 1 / gameObject.transform.localScale.z;
        float Offset = (TempBuildingC.GetBuildingData().BuildingGridSize / 2.0f + 1) * GlobalConfig.GetInstance().GridSizeForBuilding;
        // The factors (|i-2|-1) for X and -(|i-1|-1) for Z give i=0 (+Offset, 0), i=1 (0,
        // +Offset), i=2 (-Offset, 0), i=3 (0, -Offset); dividing by the parent scale keeps the
        // world distance equal to Offset.
        for (int i = 0; i < 4; ++i)
        {
            GameObject tempObj = (GameObject)(GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/Arrow"), new Vector3(0, 0, 0), Quaternion.identity));
            tempObj.transform.parent = this.gameObject.transform;
            tempObj.transform.localPosition = new Vector3(Offset * (Math.Abs(i - 2) - 1) / gameObject.transform.localScale.x,
                GlobalConfig.GetInstance().BuildingGridPlaneYOffset,
                Offset * -1.0f * (Math.Abs(i - 1) - 1) / gameObject.transform.localScale.z);
            // Tilted 90 degrees about X to lie flat, then turned 180, 270, 360 and 450 degrees
            // about Z for i = 0 to 3 so each arrow faces its own side.
            tempObj.transform.localRotation = Quaternion.Euler(90, 0, 90 * (i + 2));
            tempObj.transform.localScale = TempScale;
            // Hidden until SetBuildingArrowActive turns them on.
            tempObj.SetActive(false);
            BuildingArrows.Add(tempObj);
        }
    }
    /// <summary>
    /// Builds up to four flat circle effects from the same prefab, each hidden, centered on the
    /// building at the grid plane height. Every local scale is twice the range divided by the
    /// building's scale, so the world scale is twice the range: range 4 on a building scaled 2
    /// gives local scale 4 and world scale 8.
    /// </summary>
    private void InitAttackRangeEffect(Building TempBuildingC)
    {
        // Reused by each block below; every block rewrites all three components before assigning
        // it.
        Vector3 TempScale = Vector3.zero;

        if (TempBuildingC.GetBuildingData() == null)
        {
            return;
        }
        // A zero or negative range creates no circle and leaves the field null.
        if (TempBuildingC.GetBuildingData().tower.range > 0)
        {
            TempScale.x = TempBuildingC.GetBuildingData().tower.range *  2.0f / gameObject.transform.localScale.x;
            TempScale.y = TempBuildingC.GetBuildingData().tower.range *  2.0f / gameObject.transform.localScale.y;
            TempScale.z = TempBuildingC.GetBuildingData().tower.range *  2.0f / gameObject.transform.localScale.z;
            AttackMaxRangeEffect = (GameObject)(GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/AttackRangeEffect"), new Vector3(0, 0, 0), Quaternion.identity));
            AttackMaxRangeEffect.transform.parent = this.gameObject.transform;
            AttackMaxRangeEffect.transform.localPosition = new Vector3(0, GlobalConfig.GetInstance().BuildingGridPlaneYOffset,0);
            // Rotated 90 degrees about X so the circle prefab lies on the ground plane.
            AttackMaxRangeEffect.transform.localRotation = Quaternion.Euler(90, 0, 0);
            AttackMaxRangeEffect.transform.localScale = TempScale;
            AttackMaxRangeEffect.SetActive(false);
        }

        if (TempBuildingC.GetBuildingData().tower.minRange > 0)
        {
            TempScale.x = TempBuildingC.GetBuildingData().tower.minRange * 2.0f / gameObject.transform.localScale.x;
            TempScale.y = TempBuildingC.GetBuildingData().tower.minRange * 2.0f / gameObject.transform.localScale.y;
            TempScale.z = TempBuildingC.GetBuildingData().tower.minRange * 2.0f / gameObject.transform.localScale.z;
            AttackMinRangeEffect = (GameObject)(GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/AttackRangeEffect"), new Vector3(0, 0, 0), Quaternion.identity));
            AttackMinRangeEffect.transform.parent = this.gameObject.transform;
            AttackMinRangeEffect.transform.localPosition = new Vector3(0, GlobalConfig.GetInstance().BuildingGridPlaneYOffset, 0);
            AttackMinRangeEffect.transform.localRotation = Quaternion.Euler(90, 0, 0);
            AttackMinRangeEffect.transform.localScale = TempScale;
            AttackMinRangeEffect.SetActive(false);
        }

        // Flag data is read as PitfallBuilding and has both a trigger circle and an effect circle;
        // Snare data is read as TotemBuilding and has only an effect circle.
        if (TempBuildingC.GetBuildingData().type == MapBuildingType.Flag)
        {
            if ((TempBuildingC.GetBuildingData() as PitfallBuilding).TriggerRange > 0)
            {
                TempScale.x = (TempBuildingC.GetBuildingData() as PitfallBuilding).TriggerRange * 2.0f / gameObject.transform.localScale.x;
                TempScale.y = (TempBuildingC.GetBuildingData() as PitfallBuilding).TriggerRange * 2.0f / gameObject.transform.localScale.y;
                TempScale.z = (TempBuildingC.GetBuildingData() as PitfallBuilding).TriggerRange * 2.0f / gameObject.transform.localScale.z;
                mTriggerRangeForPitfall = (GameObject)(GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/AttackRangeEffect"), new Vector3(0, 0, 0), Quaternion.identity));
                mTriggerRangeForPitfall.transform.parent = this.gameObject.transform;
                mTriggerRangeForPitfall.transform.localPosition = new Vector3(0, GlobalConfig.GetInstance().BuildingGridPlaneYOffset, 0);
                mTriggerRangeForPitfall.transform.localRotation = Quaternion.Euler(90, 0, 0);
                mTriggerRangeForPitfall.transform.localScale = TempScale;
                mTriggerRangeForPitfall.SetActive(false);
            }

            if ((TempBuildingC.GetBuildingData() as PitfallBuilding).EffectRange > 0)
            {
                TempScale.x = (TempBuildingC.GetBuildingData() as PitfallBuilding).EffectRange * 2.0f / gameObject.transform.localScale.x;
                TempScale.y = (TempBuildingC.GetBuildingData() as PitfallBuilding).EffectRange * 2.0f / gameObject.transform.localScale.y;
                TempScale.z = (TempBuildingC.GetBuildingData() as PitfallBuilding).EffectRange * 2.0f / gameObject.transform.localScale.z;
                mEffectRangeForPitfallOrTotem = (GameObject)(GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/AttackRangeEffect"), new Vector3(0, 0, 0), Quaternion.identity));
                mEffectRangeForPitfallOrTotem.transform.parent = this.gameObject.transform;
                mEffectRangeForPitfallOrTotem.transform.localPosition = new Vector3(0, GlobalConfig.GetInstance().BuildingGridPlaneYOffset , 0);
                mEffectRangeForPitfallOrTotem.transform.localRotation = Quaternion.Euler(90, 0, 0);
                mEffectRangeForPitfallOrTotem.transform.localScale = TempScale;
                mEffectRangeForPitfallOrTotem.SetActive(false);
            }
        }
        else if (TempBuildingC.GetBuildingData().type == MapBuildingType.Snare)
        {
            if ((TempBuildingC.GetBuildingData() as TotemBuilding).EffectRange > 0)
            {
                TempScale.x = (TempBuildingC.GetBuildingData() as TotemBuilding).EffectRange * 2.0f / gameObject.transform.localScale.x;
                TempScale.y = (TempBuildingC.GetBuildingData() as TotemBuilding).EffectRange * 2.0f / gameObject.transform.localScale.y;
                TempScale.z = (TempBuildingC.GetBuildingData() as TotemBuilding).EffectRange * 2.0f / gameObject.transform.localScale.z;
                mEffectRangeForPitfallOrTotem = (GameObject)(GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/AttackRangeEffect"), new Vector3(0, 0, 0), Quaternion.identity));
                mEffectRangeForPitfallOrTotem.transform.parent = this.gameObject.transform;
                mEffectRangeForPitfallOrTotem.transform.localPosition = new Vector3(0, GlobalConfig.GetInstance().BuildingGridPlaneYOffset, 0);
                mEffectRangeForPitfallOrTotem.transform.localRotation = Quaternion.Euler(90, 0, 0);
                mEffectRangeForPitfallOrTotem.transform.localScale = TempScale;
                mEffectRangeForPitfallOrTotem.SetActive(false);
            }
        }

    }

    #endregion
    #region 产生网格显示
    /// <summary>
    /// Sizes a plane to the building's square footprint. The scene grid plane's scale divided by
    /// its cell count gives one cell's size, times BuildingGridSize: plane scale 40 with 40 cells
    /// and a size-3 building gives 3, and a building scaled 1.5 then gets local scale 2 so the
    /// world size stays 3.
    /// </summary>
    private void InitGridPanel(Building TempBuildingC)
    {
        if (TempBuildingC.GetBuildingData() == null)
        {
            return;
        }
        Vector3 TempScale = Vector3.zero;
        TempScale.x = SceneConfig.GetInstance().GetSceneGridPlane().gameObject.transform.localScale.x / GridPlane.GetXGridCountForBuilding() * TempBuildingC.GetBuildingData().BuildingGridSize;
        // Y copies X before the parent division so the plane's thickness follows the footprint
        // width.
        TempScale.y = TempScale.x;
        TempScale.z = SceneConfig.GetInstance().GetSceneGridPlane().gameObject.transform.localScale.z / GridPlane.GetZGridCountForBuilding() * TempBuildingC.GetBuildingData().BuildingGridSize;
        // Division is skipped for a zero or negative parent scale component, which avoids dividing
        // by zero.
        if (gameObject.transform.localScale.x > 0)
        {
            TempScale.x = TempScale.x / gameObject.transform.localScale.x;
        }
        if (gameObject.transform.localScale.y > 0)
        {
            TempScale.y = TempScale.y / gameObject.transform.localScale.y;
        }
        if (gameObject.transform.localScale.z > 0)
        {
            TempScale.z = TempScale.z / gameObject.transform.localScale.z;
        }
        BuildingGridPanel = (GameObject)(GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/Plane"), new Vector3(0, 0, 0), Quaternion.identity));
        BuildingGridPanel.transform.parent = this.gameObject.transform;
        // Lifted by BuildingGridPlaneYOffset, the same height used for the arrows and range
        // circles.
        BuildingGridPanel.transform.localPosition = new Vector3(0, GlobalConfig.GetInstance().BuildingGridPlaneYOffset , 0);
        BuildingGridPanel.transform.localRotation = Quaternion.Euler(0, 0, 0);
        BuildingGridPanel.transform.localScale = TempScale;
        // Stays hidden until RefreshGrids textures it and calls SetGridsActive(true).
        BuildingGridPanel.SetActive(false);
    }

    #endregion
    #region Update

    private void Awake()
    {
    }
    /// <summary>
    /// Tinting runs every frame so the pulse stays smooth; everything after the throttle below runs
    /// about ten times a second.
    /// </summary>
    void Update()
    {
        if (SceneConfig.GetInstance() == null)
            return;
        if (SceneConfig.GetInstance().GetSceneType() == SceneType.Main)
        {
            FlickerWhenSelected();
        }

        // Accumulated time gates the more costly timer refresh; until it reaches the interval the
        // method returns here.
        mPassTimeFormLastRefresh += Time.deltaTime;
        if (mPassTimeFormLastRefresh < mRenderRefreshInterval)
        {
            return;
        }
        mPassTimeFormLastRefresh = 0;

        // Flag and Snare buildings never show a countdown, so the timer refresh is skipped for
        // them.
        if (BuildingComponent != null && BuildingComponent.GetBuildingData() != null && BuildingComponent.GetBuildingData().type != MapBuildingType.Flag && BuildingComponent.GetBuildingData().type != MapBuildingType.Snare)
            RefreshBuildingRemainTime();
        // The barrack bar updates only in the fight scene and only while the controller reports a
        // hero in production; mBarrackControllerComponent is set in Start for barracks.
        if (BuildingComponent != null && BuildingComponent.GetBuildingData() != null && BuildingComponent.GetBuildingData().type == MapBuildingType.Barrack //是兵营
            && mBarrackControllerComponent.IsHeroGenerating() && SceneConfig.GetInstance().GetSceneType() == SceneType.Fight//正在生产英雄
            )
            RefreshBarrackGenerateProgress();
    }
    /// <summary>
    /// Keeps the floating countdown in step with the building's state. For the selected building
    /// the handle panel carries the timer, and the floating bar is refreshed only if it is already
    /// visible; other buildings show the floating bar, which RefreshRemainTimeProgress creates on
    /// first use. Once the work is over, the bar and ShowEffects are destroyed.
    /// </summary>
    void RefreshBuildingRemainTime()
    {
        // This poll can itself send the completion request when the work is overdue.
        if (IsInProgressState())
        {
            if (this.gameObject == Common.Base.Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding())
            {
                if (RemainTimeProgress != null && RemainTimeProgress.activeInHierarchy)
                {
                    SetRemainTimeProgressPos();
                    RefreshRemainTimeProgress();
                }
                RefreshRemainTimeProgressInHandlePanel();
            }
            else
            {
                if (RemainTimeProgress != null && !RemainTimeProgress.activeInHierarchy)
                {
                    SetRemainTimeProgressPos();
                    RemainTimeProgress.SetActive(true);
                }
                RefreshRemainTimeProgress();
            }
        }
        else
        {
            if (RemainTimeProgress != null)
            {
                GameObject.Destroy(RemainTimeProgress);
                GameObject.Destroy(ShowEffects);
            }
        }
    }
    /// <summary>
    /// Updates the diamond price shown on the handle panel. Negative time is clamped to 0, then
    /// milliseconds are rounded up to whole seconds: 1500 ms becomes 2 s and 1 ms becomes 1 s.
    /// Callers must have a HandlePanel, which RefreshRemainTimeProgressInHandlePanel checks first.
    /// </summary>
    void RefreshDiamondNum(int RemainTime)
    {
        RemainTime = RemainTime <= 0 ? 0 : RemainTime;
        HandlePanel.GetComponent<HandleButtonControl>().UpdateDiamont(Common.Base.Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(Mathf.CeilToInt(RemainTime / 1000.0f), SourceType.Time));
    }

    /// <summary>
    /// Pulses the tint of every flicker renderer while this building is selected and the confirm
    /// canvas is closed; the saved originals are restored only by SetBuildingColorToOriginal.
    /// </summary>
    void FlickerWhenSelected()
    {

        if (FlickerObject == null)
        {
            return;
        }
        if (Common.Base.Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() != this.gameObject)
        {
            return;
        }
        // No pulse while the create-confirm canvas is open, so a building being placed keeps its
        // current color.
        if (Common.Base.Singleton<BuildingEditor>.GetInstance().IsCreateBuildingConfirmCanvasOpen())
        {
            return;
        }
        Color TempColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);

        // (sin(πt) + 1) / 2 maps to 0..1, times 0.5 plus 0.4 gives a brightness from 0.4 to 0.9
        // repeating every 2 s: at t = 0.5 it is 0.9 and at t = 1.5 it is 0.4.
        float TempTime = (float)(Math.Sin(Math.PI * Time.time) + 1.0f) / 2.0f * 0.5f + 0.4f;
        // Only RGB are scaled, so alpha stays 1.
        TempColor.r = TempColor.r * TempTime;
        TempColor.g = TempColor.g * TempTime;
        TempColor.b = TempColor.b * TempTime;

        for (int i = 0; i < FlickerObject.Length; i++)
        {
            if (FlickerObject[i] == null)
            {
                continue;
            }
            Renderer TempMesh = FlickerObject[i].GetComponent<Renderer>();
            if (TempMesh != null && TempMesh.material != null)
            {
                TempMesh.material.color = TempColor;
            }
        }
    }
    /// <summary>
    /// Sends the request telling the server that construction or upgrade has ended, carrying the
    /// player's guid and this building's id. It sends nothing in the map editor or in the listed
    /// defense and attack-self modes, while IsInProgressState has still set bSendCompleted.
    /// </summary>
    void NetLevelUPCompleted()
    {
        if (SceneConfig.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            return;
        }
        if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_SELF)
            return;
        msg_c2g_building_levelup_completed tmpProto = new msg_c2g_building_levelup_completed();
        tmpProto.guid = PlayerManager.GetInstance().Guid;
        tmpProto.buildId = (uint)BuildingComponent.GetBuildingData().id;
        NetController.Send<msg_c2g_building_levelup_completed>(10108, tmpProto, true);
    }
    /// <summary>
    /// A building is being created when LevelUPTime is positive and equal to CreateTime; an upgrade
    /// is marked by LevelUPTime greater than CreateTime, as IsInProgressState shows.
    /// </summary>
    bool IsCreatingState()
    {
        if (BuildingComponent == null || BuildingComponent.GetBuildingData() == null)
        {
            return false;
        }
        // The map editor never reports timed states, so editor buildings always get idle panels.
        if (SceneConfig.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            return false;
        }
        if (BuildingComponent.GetBuildingData().LevelUPTime > 0 && BuildingComponent.GetBuildingData().LevelUPTime == BuildingComponent.GetBuildingData().CreateTime)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns true while creation or upgrade runs and, as a side effect, sends the completion
    /// request once. Elapsed milliseconds plus guild assist seconds times 1000 are compared with
    /// the required time: with LevelUPTime 100000, server time 160000, 10 assist seconds and
    /// NeedTimeForLevelUP 65000, 60000 + 10000 = 70000 exceeds 65000, so the request goes out. It
    /// keeps returning true until the data is cleared by one of the Mark methods.
    /// </summary>
    bool IsInProgressState()
    {
        if (BuildingComponent == null || BuildingComponent.GetBuildingData() == null)
        {
            return false;
        }
        if (SceneConfig.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            return false;
        }
        // The upgrade branch is tested first because during creation LevelUPTime equals CreateTime
        // and would never be greater.
        if (BuildingComponent.GetBuildingData().LevelUPTime > BuildingComponent.GetBuildingData().CreateTime)
        {
            // Server time must be past the start time before subtracting, so the difference is
            // positive before the casts.
            if (bSendCompleted == false && ServerTimer.GetInstance().GetServerTime() > BuildingComponent.GetBuildingData().LevelUPTime
                && (ulong)((long)(ServerTimer.GetInstance().GetServerTime() - BuildingComponent.GetBuildingData().LevelUPTime) + PlayerData.GetInstance().GetConsortiaAssistBuildingTime(BuildingComponent.GetBuildingData().id) * 1000L)
                > (ulong)BuildingComponent.GetBuildingData().NeedTimeForLevelUP)
            {
                bSendCompleted = true;
                NetLevelUPCompleted();
            }
            // Still true on the call that sends the request; the state ends only when the Mark
            // methods clear LevelUPTime.
            return true;
        }
        else if (BuildingComponent.GetBuildingData().LevelUPTime > 0 && BuildingComponent.GetBuildingData().LevelUPTime == BuildingComponent.GetBuildingData().CreateTime)
        {
            if (bSendCompleted == false && ServerTimer.GetInstance().GetServerTime() > BuildingComponent.GetBuildingData().CreateTime
                && (ulong)((long)(ServerTimer.GetInstance().GetServerTime() - BuildingComponent.GetBuildingData().CreateTime) + PlayerData.GetInstance().GetConsortiaAssistBuildingTime(BuildingComponent.GetBuildingData().id) * 1000L)
                > (ulong)BuildingComponent.GetBuildingData().NeedTimeForCreate)
            {
                bSendCompleted = true;
                NetLevelUPCompleted();
            }
            return true;
        }
        return false;
    }
    #endregion
    #region 设置建兵条Pos
    /// <summary>
    /// Puts the barrack bar at the building's pivot with no extra height, unless the user-guide
    /// toggle has paused it.
    /// </summary>
    void SetBarrackGenerateProgressPos()
    {
        if (false == mRefreshBarrackProgressToggleForUserGuide)
            return;
        if (mBarrackGenerateProgress == null)
            return;
        var tmpPos = gameObject.transform.position;
        if (mGameObjectHandleCanvas == null)
        {
            mGameObjectHandleCanvas = GameObject.Find("GameObjectHandle");
        }
        Util.SetAttachmentUIPosition(AttachmentUIType.MAIN_SCENE, mBarrackGenerateProgress, tmpPos, 0, mGameObjectHandleCanvas);
    }
    /// <summary>
    /// Places the floating countdown above the building by heightOffset plus half the bar's rect
    /// height. With show true the selected building adds 65 more: a bar 40 high gets 20, or 85 when
    /// selected. It returns when the building is idle and relies on mGameObjectHandleCanvas being
    /// found already.
    /// </summary>
    void SetRemainTimeProgressPos(bool show = true)
    {
        if (!IsInProgressState() || RemainTimeProgress == null)
        {
            return;
        }
        Vector3 TempPos = gameObject.transform.position;
        TempPos.y = TempPos.y + BuildingComponent.GetBuildingData().attackable.heightOffset;
        float TempHeight = RemainTimeProgress.GetComponent<RectTransform>().rect.height / 2;
        if (show)
        {
            TempHeight += gameObject == Common.Base.Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() ? 65 : 0;
        }
        Util.SetAttachmentUIPosition(AttachmentUIType.MAIN_SCENE, RemainTimeProgress, TempPos, TempHeight, mGameObjectHandleCanvas);
    }
    /// <summary>
    /// Copies progress, formatted remaining time, diamond price and state icon into the handle
    /// panel's TimeSlider, ProgressText and TimeImage children; children that are missing are
    /// skipped, but the diamond price is always updated.
    /// </summary>
    void RefreshRemainTimeProgressInHandlePanel()
    {
        if (HandlePanel == null)
        {
            return;
        }
        Transform TempSlider = HandlePanel.transform.FindChild("TimeSlider");
        int RemainTime = 0;
        // Remain starts at 0 and keeps that value when GetRemainTimeProgress takes its fallback
        // branch.
        float Progress = GetRemainTimeProgress(ref RemainTime);
        if (TempSlider != null)
        {
            TempSlider.gameObject.GetComponent<Slider>().value = Progress;
        }
        Transform TempText = HandlePanel.transform.FindChild("ProgressText");
        if (TempText != null)
        {
            TempText.gameObject.GetComponent<Text>().text = FormatTimeStr(RemainTime);
        }
        RefreshDiamondNum(RemainTime);
        Transform TempImage = HandlePanel.transform.FindChild("TimeImage");
        if (TempImage != null)
        {
            SetRemainTimeProgressIcon(TempImage.gameObject);
        }
    }
    /// <summary>
    /// Creation, where both times are equal and positive, gets sprite jz-cz01 and an upgrade gets
    /// jz-jz01; when LevelUPTime is not positive the current sprite is left unchanged.
    /// </summary>
    void SetRemainTimeProgressIcon(GameObject TempImage)
    {
        if (BuildingComponent.GetBuildingData().CreateTime == BuildingComponent.GetBuildingData().LevelUPTime && BuildingComponent.GetBuildingData().LevelUPTime > 0)
        {
            TempImage.GetComponent<Image>().sprite = Util.LoadResource<Sprite>("Textures/jz-cz01");
        }
        else if (BuildingComponent.GetBuildingData().LevelUPTime > 0)
        {
            TempImage.GetComponent<Image>().sprite = Util.LoadResource<Sprite>("Textures/jz-jz01");
        }
    }
    #endregion

    #region 显示、刷新 兵营建兵条

    /// <summary>
    /// Creates the barrack bar under the handle canvas with a neutral transform, fills it from the
    /// controller and places it, but leaves it hidden; RefreshBarrackGenerateProgress later shows
    /// it.
    /// </summary>
    public void InitBarrackGenerateProgress(BarrackController barrackController)
    {
        mBarrackGenerateProgress = (GameObject)(GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/BarrackGenerateProgress")));
        if (mGameObjectHandleCanvas == null)
        {
            mGameObjectHandleCanvas = GameObject.Find("GameObjectHandle");
        }
        mBarrackGenerateProgress.transform.SetParent(mGameObjectHandleCanvas.transform);
        mBarrackGenerateProgress.transform.localScale = Vector3.one;
        mBarrackGenerateProgress.transform.localRotation = new Quaternion(0, 0, 0, 0);
        mBarrackGenerateProgress.transform.localPosition = Vector3.zero;
        mBarrackGenerateProgress.GetComponent<BarrackGenerateProgress>().SetPanelInfo(barrackController);
        SetBarrackGenerateProgressPos();
        mBarrackGenerateProgress.SetActive(false);
    }
    /// <summary>
    /// Creates the bar on first use, shows it and writes the controller's production fraction as
    /// value and truncated percent text: 0.456 becomes 0.456 and "45%".
    /// </summary>
    void RefreshBarrackGenerateProgress()
    {
        if (mBarrackGenerateProgress == null)
        {
            InitBarrackGenerateProgress(mBarrackControllerComponent);
        }
        if (mBarrackGenerateProgress == null) return;
        if (mBarrackGenerateProgress.activeSelf == false)
            mBarrackGenerateProgress.SetActive(true);
        SetBarrackGenerateProgressPos();
        float progress = mBarrackControllerComponent.GetCurrentGeneratePercentage();
        string text = ((int)(100 * mBarrackControllerComponent.GetCurrentGeneratePercentage())).ToString() + "%";
        mBarrackGenerateProgress.GetComponent<BarrackGenerateProgress>().SetProgress(progress, text);
    }
    #endregion
    #region 显示建造读条Slider
    /// <summary>
    /// Creates the floating countdown under the handle canvas on first use, then sets its slider
    /// and text from GetRemainTimeProgress. Defense and attack-self modes show none, and Flag or
    /// Snare buildings only hide an existing bar. The prefab must contain a child "Slider" with
    /// "Fill Area/Text" under it.
    /// </summary>
    void RefreshRemainTimeProgress()
    {
        if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_SELF)
            return;
        if (BuildingComponent.GetBuildingData().type == MapBuildingType.Flag || BuildingComponent.GetBuildingData().type == MapBuildingType.Snare)
        {
            if (RemainTimeProgress != null)
            {
                RemainTimeProgress.SetActive(false);
            }
            return;
        }
        GameObject TempObj = null;
        if (RemainTimeProgress == null)
        {
            // RemainTime.Init receives the Building, and the slider starts at 0 before the first
            // real value is written below.
            RemainTimeProgress = (GameObject)(GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/RemainTime")));
            if (mGameObjectHandleCanvas == null)
            {
                mGameObjectHandleCanvas = GameObject.Find("GameObjectHandle");
            }
            RemainTimeProgress.GetComponent<RemainTime>().Init(BuildingComponent);
            TempObj = RemainTimeProgress.transform.Find("Slider").gameObject;
            TempObj.GetComponent<Slider>().value = 0;
            RemainTimeProgress.transform.SetParent(mGameObjectHandleCanvas.transform);
            RemainTimeProgress.transform.localScale = Vector3.one;
            RemainTimeProgress.transform.localRotation = new Quaternion(0, 0, 0, 0);
            RemainTimeProgress.transform.localPosition = Vector3.zero;
            Transform TempImage = RemainTimeProgress.transform.Find("Image");
            if (TempImage != null)
            {
                SetRemainTimeProgressIcon(TempImage.gameObject);
            }
            // Positioned once on creation; later moves come from camera, drag and selection
            // events.
            SetRemainTimeProgressPos();
        }
        TempObj = RemainTimeProgress.transform.Find("Slider").gameObject;
        int RemainTime = 0;
        TempObj.GetComponent<Slider>().value = GetRemainTimeProgress(ref RemainTime);
        TempObj.transform.Find("Fill Area").gameObject.transform.Find("Text").gameObject.GetComponent<Text>().text = FormatTimeStr(RemainTime);
    }
    /// <summary>
    /// Formats milliseconds as HH:MM:SS with at least two hour digits and days folded into hours.
    /// Adding 999 first rounds a partial second up: 1500 gives 2499 and "00:00:02", 0 gives
    /// "00:00:00", a negative value is clamped to "00:00:00", and 90000000 gives "25:00:00".
    /// </summary>
    public static string FormatTimeStr(int Millionsecond)
    {
        Millionsecond += 999;   //出现调整时间看着结束，但又显示了一秒的情况！
        Millionsecond = Millionsecond <= 0 ? 0 : Millionsecond;
        // A TimeSpan tick is 100 ns, so 10000 ticks make one millisecond.
        TimeSpan TempTimeSpan = new TimeSpan(10000L * Millionsecond);
        int Hour = TempTimeSpan.Days * 24 + TempTimeSpan.Hours;
        int Minute = TempTimeSpan.Minutes;
        int Second = TempTimeSpan.Seconds;
        string TempStr = null;
        // Hours are never capped, so 100 hours prints as "100:00:00".
        if (Hour > 9)
        {
            TempStr += Hour.ToString() + ":";
        }
        else
        {
            TempStr += "0" + Hour.ToString() + ":";
        }
        if (Minute > 9)
        {
            TempStr += Minute.ToString() + ":";
        }
        else
        {
            TempStr += "0" + Minute.ToString() + ":";
        }
        if (Second > 9)
        {
            TempStr += Second.ToString();
        }
        else
        {
            TempStr += "0" + Second.ToString();
        }
        return TempStr;
    }
    /// <summary>
    /// Sets Remain to the milliseconds left and returns the fraction done as 1 - Remain / required
    /// time. With NeedTimeForCreate 60000, 15000 ms elapsed and 5 assist seconds, Remain is 60000 -
    /// 15000 - 5000 = 40000 and progress is about 0.333. Overdue work gives a negative Remain and a
    /// fraction above 1, which is clamped to 1.
    /// </summary>
    float GetRemainTimeProgress(ref int Remain)
    {
        // Upgrade branch; like IsInProgressState it treats LevelUPTime above CreateTime as an
        // upgrade and equal times as creation.
        if (BuildingComponent.GetBuildingData().LevelUPTime > BuildingComponent.GetBuildingData().CreateTime && ServerTimer.GetInstance().GetServerTime() >= BuildingComponent.GetBuildingData().LevelUPTime)
        {
            int UsedTime = (int)(ServerTimer.GetInstance().GetServerTime() - BuildingComponent.GetBuildingData().LevelUPTime);
            Remain = (int)(BuildingComponent.GetBuildingData().NeedTimeForLevelUP - UsedTime - PlayerData.GetInstance().GetConsortiaAssistBuildingTime(BuildingComponent.GetBuildingData().id) * 1000);
            float TempProgress = 1.0f - Remain * 1.0f / BuildingComponent.GetBuildingData().NeedTimeForLevelUP;
            return TempProgress > 1.0f ? 1.0f : TempProgress;
        }
        else if (BuildingComponent.GetBuildingData().LevelUPTime == BuildingComponent.GetBuildingData().CreateTime && ServerTimer.GetInstance().GetServerTime() >= BuildingComponent.GetBuildingData().CreateTime)
        {
            Remain = (int)(BuildingComponent.GetBuildingData().NeedTimeForCreate - (int)(ServerTimer.GetInstance().GetServerTime() - BuildingComponent.GetBuildingData().CreateTime) - PlayerData.GetInstance().GetConsortiaAssistBuildingTime(BuildingComponent.GetBuildingData().id) * 1000);
            float TempProgress = 1.0f - Remain * 1.0f / BuildingComponent.GetBuildingData().NeedTimeForCreate;
            return TempProgress > 1.0f ? 1.0f : TempProgress;
        }
        else
        {
            // When the server time is still before the start, the bar shows full and Remain keeps
            // the caller's value.
            return 1;
        }
    }
    #endregion
    #region 显示说有箭头和攻击范围特效
    /// <summary>
    /// Shows or hides the four arrows. They never show in the fight scene in the listed detect
    /// modes, nor on obstacles in the main scene; with no arrows created the loop does nothing.
    /// </summary>
    public void SetBuildingArrowActive(bool bActive)
    {
        if (SceneConfig.GetInstance().GetSceneType() == SceneType.Fight &&
            (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVE
            || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVE_DETECT
            || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVP_DETECT
            || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_DETECT_PVE
            || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPLORE_HAR_DETECT
            || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVP
            ))
            return;
        if (SceneConfig.GetInstance().GetSceneType() == SceneType.Main && BuildingComponent != null && BuildingComponent.GetBuildingData().type == MapBuildingType.Obstacle)
            return;
        for (int i = 0; i < BuildingArrows.Count; ++i)
        {
            BuildingArrows[i].SetActive(bActive);
        }
    }
    /// <summary>
    /// Toggles only the circles InitAttackRangeEffect actually created; null fields are skipped.
    /// </summary>
    public void SetAttackRangeEffectActive(bool bActive)
    {
        if (AttackMaxRangeEffect != null)
        {
            AttackMaxRangeEffect.SetActive(bActive);
        }
        if (AttackMinRangeEffect != null)
        {
            AttackMinRangeEffect.SetActive(bActive);
        }
        if (mTriggerRangeForPitfall != null)
        {
            mTriggerRangeForPitfall.SetActive(bActive);
        }
        if (mEffectRangeForPitfallOrTotem != null)
        {
            mEffectRangeForPitfallOrTotem.SetActive(bActive);
        }
    }
    public void SetGridsActive(bool bActive)
    {
        BuildingGridPanel.SetActive(bActive);
    }
    #endregion
    #region  面板初始化和设置位置
    /// <summary>
    /// The editor input panels sit below the building, at its position minus the height offset,
    /// while name and countdown sit above it.
    /// </summary>
    void SetInputCampIDPanelPosition()
    {
        if (mInputCampIDPanel == null)
        {
            return;
        }
        Vector3 TempPos = gameObject.transform.position;
        TempPos.y = TempPos.y - BuildingComponent.GetBuildingData().attackable.heightOffset;
        Util.SetAttachmentUIPosition(AttachmentUIType.MAIN_SCENE, mInputCampIDPanel, TempPos, 0, mGameObjectHandleCanvas);
    }
    void SetInputTotemOrPitfallQualityPanelPos()
    {
        if (mInputTotemOrPitfallQualityPanel == null)
        {
            return;
        }
        Vector3 TempPos = gameObject.transform.position;
        TempPos.y = TempPos.y - BuildingComponent.GetBuildingData().attackable.heightOffset;
        Util.SetAttachmentUIPosition(AttachmentUIType.MAIN_SCENE, mInputTotemOrPitfallQualityPanel, TempPos, 0, mGameObjectHandleCanvas);
    }

    /// <summary>
    /// Anchored at the building's pivot raised by heightOffset, with no extra pixel offset.
    /// </summary>
    void SetNamePanelPos()
    {
        if (NamePanel == null)
        {
            return;
        }
        Vector3 TempPos = gameObject.transform.position;
        TempPos.y = TempPos.y + BuildingComponent.GetBuildingData().attackable.heightOffset;
        Util.SetAttachmentUIPosition(AttachmentUIType.MAIN_SCENE, NamePanel, TempPos, 0, mGameObjectHandleCanvas);
    }
    /// <summary>
    /// Places the handle panel at the building's placed grid cell, not at its transform, so it
    /// stays on the placed cell during a drag. The vertical offset comes from the trigger table for
    /// Flag and Snare, from the buildings table for the listed types, and is 0 for any other type.
    /// </summary>
    public void SetHandlePanelPos()
    {
        if (HandlePanel == null)
        {
            return;
        }
        float yOffset = 0;
        if (BuildingComponent.GetBuildingData().type == MapBuildingType.Snare || BuildingComponent.GetBuildingData().type == MapBuildingType.Flag)
        {
            yOffset = TableDataManager.GetInstance().triggerTable.GetFloat(BuildingComponent.GetBuildingData().dataId, "yoffset");
        }
        else if (BuildingComponent.GetBuildingData().type == MapBuildingType.NormalBuilding
          || BuildingComponent.GetBuildingData().type == MapBuildingType.Base
          || BuildingComponent.GetBuildingData().type == MapBuildingType.Tower
          || BuildingComponent.GetBuildingData().type == MapBuildingType.Barrack
          || BuildingComponent.GetBuildingData().type == MapBuildingType.Obstacle)
        {
            yOffset = TableDataManager.GetInstance().buildingsTable.GetFloat(BuildingComponent.GetBuildingData().dataId, "yoffset");
        }
        Util.SetAttachmentUIPosition(AttachmentUIType.MAIN_SCENE, HandlePanel, GridPlane.GetBuildingGridPosition(BuildingComponent.GetBuildingData().GridPosIndexForPlace), yOffset, mGameObjectHandleCanvas);
    }
    /// <summary>
    /// Chooses one of the shared button panels owned by BuildingTipUIController from the building's
    /// type, its state (creating, upgrading or idle) and the second element of a level array read
    /// from a data table. Types without a case leave HandlePanel as it was. No panel is chosen in
    /// the map editor, outside the main scene in the listed detect modes, or for obstacles in king
    /// defense modes.
    /// </summary>
    void InitHandlePanel()
    {
        if (SceneConfig.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            return;
        }
        if (SceneConfig.GetInstance().GetSceneType() != SceneType.Main)
        {
            if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVE
                || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVE_DETECT
                || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVP_DETECT
                || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_DETECT_PVE
                || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPLORE_HAR_DETECT
                || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVP
                || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_FROM_RANK
                )
            {
                return;
            }
        }
        // The level array comes from the trigger table's funcbuildinglv for Flag and Snare and
        // from the buildings table's baselvl for others; the checks below read element [1], so the
        // array needs at least two entries.
        int TempDataID = BuildingComponent.GetBuildingData().dataId;
        int[] TempBaseLV = null;
        if (BuildingComponent.GetBuildingData().type == MapBuildingType.Flag || BuildingComponent.GetBuildingData().type == MapBuildingType.Snare)
        {
            TempBaseLV = TableDataManager.GetInstance().triggerTable.GetIntArray(TempDataID, "funcbuildinglv");
        }
        else
        {
            TempBaseLV = TableDataManager.GetInstance().buildingsTable.GetIntArray(TempDataID, "baselvl");
        }
        var mainUI = UIMain.GetInstance();
        if (BuildingComponent.GetBuildingData().type == MapBuildingType.Flag || BuildingComponent.GetBuildingData().type == MapBuildingType.Snare)
        {
            // For traps and totems a negative second element picks the three-button panel,
            // otherwise the two-button one.
            if (TempBaseLV[1] < 0)
            {
                HandlePanel = BuildingTipUIController.GetInstance().TrapTotemPanelThreeButton;
            }
            else
            {
                HandlePanel = BuildingTipUIController.GetInstance().TrapTotemPanelTwoButton;
            }
        }
        else
        {
            // Creation is tested before IsInProgressState because the progress check is also true
            // during creation.
            if (IsCreatingState())
            {
                if (BuildingComponent.GetBuildingData().type == MapBuildingType.Base)
                {
                    HandlePanel = BuildingTipUIController.GetInstance().ThreeButtonLevelUP;
                }
                else if (BuildingComponent.GetBuildingData().type == MapBuildingType.Tower)
                {
                    HandlePanel = BuildingTipUIController.GetInstance().ThreeButtonLevelUP;
                }
                else
                {
                    switch (BuildingComponent.GetBuildingData().CreateableType)
                    {
                        case MapBuildingCreateableType.HuiTuShi:
                            HandlePanel = BuildingTipUIController.GetInstance().ThreeButtonLevelUP;
                            break;
                        case MapBuildingCreateableType.TanXianXueHui:
                            HandlePanel = BuildingTipUIController.GetInstance().ThreeButtonLevelUP;
                            break;
                        case MapBuildingCreateableType.XueShiTa:
                            HandlePanel = BuildingTipUIController.GetInstance().ThreeButtonLevelUP;
                            break;
                        case MapBuildingCreateableType.TieJiangPu:
                            HandlePanel = BuildingTipUIController.GetInstance().ThreeButtonLevelUP;
                            break;
                        case MapBuildingCreateableType.NeiZhengDaTing:
                            HandlePanel = BuildingTipUIController.GetInstance().ThreeButtonLevelUP;
                            break;
                        case MapBuildingCreateableType.QiShiDaTing:
                            HandlePanel = BuildingTipUIController.GetInstance().ThreeButtonLevelUP;
                            break;
                        case MapBuildingCreateableType.CONSORTIA_HALL:
                            HandlePanel = BuildingTipUIController.GetInstance().ThreeButtonLevelUP;
                            break;
                        case MapBuildingCreateableType.BingYing:
                            HandlePanel = BuildingTipUIController.GetInstance().ThreeButtonLevelUP;
                            break;
                        case MapBuildingCreateableType.EXCHEQUER:
                            HandlePanel = BuildingTipUIController.GetInstance().ThreeButtonLevelUP;
                            break;
                        case MapBuildingCreateableType.TIMBER_LIBRARY:
                            HandlePanel = BuildingTipUIController.GetInstance().ThreeButtonLevelUP;
                            break;
                        case MapBuildingCreateableType.STONE_STOREHOUSE:
                            HandlePanel = BuildingTipUIController.GetInstance().ThreeButtonLevelUP;
                            break;
                        case MapBuildingCreateableType.CRYSTAL_LIBRARY:
                            HandlePanel = BuildingTipUIController.GetInstance().ThreeButtonLevelUP;
                            break;
                        default:
                            break;
                    }
                }
            }
            else if (IsInProgressState())
            {
                // While upgrading, Base and the buildings mapped to FourButtonLevelUP get the
                // larger panel; Tower and the storage-type cases get ThreeButtonLevelUP, for
                // example a Tower upgrade shows three buttons and a Base upgrade four.
                if (BuildingComponent.GetBuildingData().type == MapBuildingType.Base)
                {
                    HandlePanel = BuildingTipUIController.GetInstance().FourButtonLevelUP;
                }
                else if (BuildingComponent.GetBuildingData().type == MapBuildingType.Tower)
                {
                    HandlePanel = BuildingTipUIController.GetInstance().ThreeButtonLevelUP;
                }
                else
                {
                    switch (BuildingComponent.GetBuildingData().CreateableType)
                    {
                        case MapBuildingCreateableType.HuiTuShi:
                            HandlePanel = BuildingTipUIController.GetInstance().ThreeButtonLevelUP;
                            break;
                        case MapBuildingCreateableType.TanXianXueHui:
                            HandlePanel = BuildingTipUIController.GetInstance().ThreeButtonLevelUP;
                            break;
                        case MapBuildingCreateableType.XueShiTa:
                            HandlePanel = BuildingTipUIController.GetInstance().FourButtonLevelUP;
                            break;
                        case MapBuildingCreateableType.TieJiangPu:
                            HandlePanel = BuildingTipUIController.GetInstance().FourButtonLevelUP;
                            break;
                        case MapBuildingCreateableType.NeiZhengDaTing:
                            HandlePanel = BuildingTipUIController.GetInstance().FourButtonLevelUP;
                            break;
                        case MapBuildingCreateableType.QiShiDaTing:
                            HandlePanel = BuildingTipUIController.GetInstance().FourButtonLevelUP;
                            break;
                        case MapBuildingCreateableType.CONSORTIA_HALL:
                            HandlePanel = BuildingTipUIController.GetInstance().FourButtonLevelUP;
                            break;
                        case MapBuildingCreateableType.BingYing:
                            HandlePanel = BuildingTipUIController.GetInstance().FourButtonLevelUP;
                            break;
                        case MapBuildingCreateableType.EXCHEQUER:
                            HandlePanel = BuildingTipUIController.GetInstance().ThreeButtonLevelUP;
                            break;
                        case MapBuildingCreateableType.TIMBER_LIBRARY:
                            HandlePanel = BuildingTipUIController.GetInstance().ThreeButtonLevelUP;
                            break;
                        case MapBuildingCreateableType.STONE_STOREHOUSE:
                            HandlePanel = BuildingTipUIController.GetInstance().ThreeButtonLevelUP;
                            break;
                        case MapBuildingCreateableType.CRYSTAL_LIBRARY:
                            HandlePanel = BuildingTipUIController.GetInstance().ThreeButtonLevelUP;
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                // Idle buildings: the sign of the level array's second element picks between two
                // layouts for each type below, and the pair differs by type.
                if (BuildingComponent.GetBuildingData().type == MapBuildingType.Base)
                {
                    if (TempBaseLV[1] < 0)
                    {
                        HandlePanel = BuildingTipUIController.GetInstance().TwoButtonNormal;
                    }
                    else
                    {
                        HandlePanel = BuildingTipUIController.GetInstance().ThreeButtonNormal;
                    }
                }
                else if (BuildingComponent.GetBuildingData().type == MapBuildingType.Tower)
                {
                    if (TempBaseLV[1] < 0)
                    {
                        HandlePanel = BuildingTipUIController.GetInstance().OneButtonInfo;
                    }
                    else
                    {
                        HandlePanel = BuildingTipUIController.GetInstance().TwoButtonNormalLU;
                    }
                }
                else if (BuildingComponent.GetBuildingData().type == MapBuildingType.Flag || BuildingComponent.GetBuildingData().type == MapBuildingType.Snare)
                {
                    HandlePanel = BuildingTipUIController.GetInstance().OneButtonInfo;
                }
                else if (BuildingComponent.GetBuildingData().type == MapBuildingType.NotBuild)
                {
                    HandlePanel = BuildingTipUIController.GetInstance().TwoButtonNormalZM;
                }
                else if (BuildingComponent.GetBuildingData().type == MapBuildingType.Obstacle)
                {
                    // Obstacles get no panel in king defense modes.
                    if(MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
                        return;
                    HandlePanel = BuildingTipUIController.GetInstance().OneButtonDel;
                    // Util.GetHighestTwoBitOfNormalBuildingID returning 90 selects sprite
                    // button_main_tree_01 for the remove button; any other value selects
                    // button_main_stone_01.
                    if(Util.GetHighestTwoBitOfNormalBuildingID(BuildingComponent.GetBuildingData().dataId) == 90)
                    {
                        HandlePanel.GetComponent<HandleButtonControl>().ObstacleRemoveImg.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.UIMain);
                        HandlePanel.GetComponent<HandleButtonControl>().ObstacleRemoveImg.spriteName = "button_main_tree_01";
                    }
                    else
                    {
                        HandlePanel.GetComponent<HandleButtonControl>().ObstacleRemoveImg.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.UIMain);
                        HandlePanel.GetComponent<HandleButtonControl>().ObstacleRemoveImg.spriteName = "button_main_stone_01";
                    }
                }
                else
                {
                    switch (BuildingComponent.GetBuildingData().CreateableType)
                    {
                        case MapBuildingCreateableType.JiuGuan:
                            HandlePanel = BuildingTipUIController.GetInstance().OneButtonPub;
                            break;
                        case MapBuildingCreateableType.HuiTuShi:
                            if (TempBaseLV[1] < 0)
                            {
                                HandlePanel = BuildingTipUIController.GetInstance().OneButtonInfo;
                            }
                            else
                            {
                                HandlePanel = BuildingTipUIController.GetInstance().TwoButtonNormalLU;
                            }
                            break;
                        case MapBuildingCreateableType.TanXianXueHui:
                            if (TempBaseLV[1] < 0)
                            {
                                HandlePanel = BuildingTipUIController.GetInstance().OneButtonInfo;
                            }
                            else
                            {
                                HandlePanel = BuildingTipUIController.GetInstance().TwoButtonNormalLU;
                            }
                            break;
                        case MapBuildingCreateableType.XueShiTa:
                            if (TempBaseLV[1] < 0)
                            {
                                HandlePanel = BuildingTipUIController.GetInstance().TwoButtonNormal;
                            }
                            else
                            {
                                HandlePanel = BuildingTipUIController.GetInstance().ThreeButtonNormal;
                            }
                            break;
                        case MapBuildingCreateableType.TieJiangPu:
                            if (TempBaseLV[1] < 0)
                            {
                                HandlePanel = BuildingTipUIController.GetInstance().TwoButtonNormal;
                            }
                            else
                            {
                                HandlePanel = BuildingTipUIController.GetInstance().ThreeButtonNormal;
                            }
                            break;
                        case MapBuildingCreateableType.NeiZhengDaTing:
                            if (TempBaseLV[1] < 0)
                            {
                                HandlePanel = BuildingTipUIController.GetInstance().TwoButtonNormal;
                            }
                            else
                            {
                                HandlePanel = BuildingTipUIController.GetInstance().ThreeButtonNormal;
                            }
                            break;
                        case MapBuildingCreateableType.QiShiDaTing:
                            if (TempBaseLV[1] < 0)
                            {
                                HandlePanel = BuildingTipUIController.GetInstance().TwoButtonNormal;
                            }
                            else
                            {
                                HandlePanel = BuildingTipUIController.GetInstance().ThreeButtonNormal;
                            }
                            break;
                        case MapBuildingCreateableType.CONSORTIA_HALL:
                            if (TempBaseLV[1] < 0)
                            {
                                HandlePanel = BuildingTipUIController.GetInstance().TwoButtonNormal;
                            }
                            else
                            {
                                HandlePanel = BuildingTipUIController.GetInstance().ThreeButtonNormal;
                            }
                            break;
                        case MapBuildingCreateableType.BingYing:
                            // In king defense modes barracks always get OneButtonKingDefBarracks,
                            // whatever the level array says.
                            if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
                                HandlePanel = BuildingTipUIController.GetInstance().OneButtonKingDefBarracks;
                            else if (TempBaseLV[1] < 0)
                            { 
                                HandlePanel = BuildingTipUIController.GetInstance().TwoButtonNormal;
                            }
                            else
                            {
                                HandlePanel = BuildingTipUIController.GetInstance().ThreeButtonNormal;
                            }
                            break;
                        case MapBuildingCreateableType.EXCHEQUER:
                            if (TempBaseLV[1] < 0)
                            {
                                HandlePanel = BuildingTipUIController.GetInstance().OneButtonInfo;
                            }
                            else
                            {
                                HandlePanel = BuildingTipUIController.GetInstance().TwoButtonNormalLU;
                            }
                            break;
                        case MapBuildingCreateableType.TIMBER_LIBRARY:
                            if (TempBaseLV[1] < 0)
                            {
                                HandlePanel = BuildingTipUIController.GetInstance().OneButtonInfo;
                            }
                            else
                            {
                                HandlePanel = BuildingTipUIController.GetInstance().TwoButtonNormalLU;
                            }
                            break;
                        case MapBuildingCreateableType.STONE_STOREHOUSE:
                            if (TempBaseLV[1] < 0)
                            {
                                HandlePanel = BuildingTipUIController.GetInstance().OneButtonInfo;
                            }
                            else
                            {
                                HandlePanel = BuildingTipUIController.GetInstance().TwoButtonNormalLU;
                            }
                            break;
                        case MapBuildingCreateableType.CRYSTAL_LIBRARY:
                            if (TempBaseLV[1] < 0)
                            {
                                HandlePanel = BuildingTipUIController.GetInstance().OneButtonInfo;
                            }
                            else
                            {
                                HandlePanel = BuildingTipUIController.GetInstance().TwoButtonNormalLU;
                            }
                            break;

                        default:
                            break;
                    }
                }
            }
        }
        // The chosen panel becomes the first sibling in its parent, which Unity UI draws first,
        // behind its later siblings; its enter button image and label are then set for this
        // building type.
        if (HandlePanel != null)
        {
            HandlePanel.transform.SetAsFirstSibling();
            HandleButtonControl hbtnctl = HandlePanel.GetComponent<HandleButtonControl>();
            if (hbtnctl != null)
            {
                InitEnterButtonImg(hbtnctl);
                InitEnterButtonText(hbtnctl);
            }
        }
    }
    /// <summary>
    /// Picks the enter button sprite: Base has its own sprite, four CreateableTypes have theirs,
    /// and every other type falls back to button_main_look_01. Panels without an enter image are
    /// left untouched.
    /// </summary>
    void InitEnterButtonImg(HandleButtonControl control)
    {
        if (control.EnterButtonImage == null)
        {
            return;
        }
        control.EnterButtonImage.atlas = UIHellper.GetAtlasByAtlasEnum( AtlasEnum.UIMain);
        if (BuildingComponent.GetBuildingData().type == MapBuildingType.Base)
        {
            control.EnterButtonImage.spriteName = "button_main_dragon01";
        }
        else
        {
            switch (BuildingComponent.GetBuildingData().CreateableType)
            {
                case MapBuildingCreateableType.BingYing:
                    control.EnterButtonImage.spriteName = "button_main_by01";
                    break;
                case MapBuildingCreateableType.TieJiangPu:
                    control.EnterButtonImage.spriteName = "button_main_gj_01";
                    break;
                case MapBuildingCreateableType.NeiZhengDaTing:
                    control.EnterButtonImage.spriteName = "button_main_zy_04";
                    break;
                case MapBuildingCreateableType.JiuGuan:
                    control.EnterButtonImage.spriteName = "button_main_tavern01";
                    break;
                default:
                    control.EnterButtonImage.spriteName = "button_main_look_01";
                    break;
            }
        }
    }

    /// <summary>
    /// Sets the enter button label from localized UI strings by id, with a default string for
    /// unlisted types; panels without an enter label are skipped.
    /// </summary>
    void InitEnterButtonText(HandleButtonControl control)
    {
        if (control.EnterButtonText == null)
        {
            return;
        }
        if (BuildingComponent.GetBuildingData().type == MapBuildingType.Base)
        {
            control.EnterButtonText.text = Lang.GetUIString(210140);
        }
        else
        {
            switch (BuildingComponent.GetBuildingData().CreateableType)
            {
                case MapBuildingCreateableType.JiuGuan:
                    control.EnterButtonText.text = Lang.GetUIString(210141);
                    break;
                case MapBuildingCreateableType.TieJiangPu:
                    control.EnterButtonText.text = Lang.GetUIString(210142);
                    break;
                case MapBuildingCreateableType.HuiTuShi:
                    control.EnterButtonText.text = Lang.GetUIString(210143);
                    break;
                case MapBuildingCreateableType.BingYing:
                    control.EnterButtonText.text = Lang.GetUIString(210144);
                    break;
                case MapBuildingCreateableType.NeiZhengDaTing:
                    control.EnterButtonText.text = Lang.GetUIString(210145);
                    break;
                default:
                    control.EnterButtonText.text = Lang.GetUIString(210123);
                    break;
            }
        }
    }

    /// <summary>
    /// Created once from the map editor prefab under the handle canvas and filled at once with the
    /// barrack's current camp id.
    /// </summary>
    void InitInputCampIDPanel()
    {
        if (mInputCampIDPanel == null)
        {
            mInputCampIDPanel = (GameObject)(GameObject.Instantiate(Util.LoadResourceForMapEditor<GameObject>("Assets/Res/MapEditor/campIDInput.prefab")));
            if (mGameObjectHandleCanvas == null)
            {
                mGameObjectHandleCanvas = GameObject.Find("GameObjectHandle");
            }
            mInputCampIDPanel.transform.SetParent(mGameObjectHandleCanvas.transform);
            ProcessCampID(true);
        }
    }
    /// <summary>
    /// Uses the same input prefab as the camp id panel, but is filled with the trap or statue
    /// quality instead.
    /// </summary>
    void InitInputTotemOrPitfallQualityPanel()
    {
        if (mInputTotemOrPitfallQualityPanel == null)
        {
            mInputTotemOrPitfallQualityPanel = (GameObject)(GameObject.Instantiate(Util.LoadResourceForMapEditor<GameObject>("Assets/Res/MapEditor/campIDInput.prefab")));
            if (mGameObjectHandleCanvas == null)
            {
                mGameObjectHandleCanvas = GameObject.Find("GameObjectHandle");
            }
            mInputTotemOrPitfallQualityPanel.transform.SetParent(mGameObjectHandleCanvas.transform);
            ProcessTotemOrPitfallQuality(true);
        }
    }
    /// <summary>
    /// Finds the name panel for the current scene and writes the level and name. The map editor
    /// always reassigns its own panel; the main scene uses the shared controller panel; the fight
    /// scene uses the LevelText child of the handle canvas. Level shows as "Lv." plus the number,
    /// for example "Lv.3", except for obstacles, JiuGuan and the listed trap and statue types,
    /// which show an empty string.
    /// </summary>
    void InitNamePanel()
    {
        if (SceneConfig.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            NamePanel = MapEditor.GetInstance().NamePanel;
        }
        else if (NamePanel == null)
        {
            if (SceneConfig.GetInstance().GetSceneType() == SceneType.Main)
            {
                NamePanel = BuildingTipUIController.GetInstance().NamePanel;
            }
            else if (SceneConfig.GetInstance().GetSceneType() == SceneType.Fight)
            {
                GameObject TempCanvas = GameObject.Find("GameObjectHandle");
                if (TempCanvas != null)
                {
                    NamePanel = TempCanvas.transform.FindChild("LevelText").gameObject;
                }
            }
        }
        if (NamePanel == null)
        {
            return;
        }
        int TempDataID = BuildingComponent.GetBuildingData().dataId;
        if (BuildingComponent.GetBuildingData().type != MapBuildingType.Obstacle
            && BuildingComponent.GetBuildingData().CreateableType != MapBuildingCreateableType.JiuGuan
              && BuildingComponent.GetBuildingData().CreateableType != MapBuildingCreateableType.DiLeiXianJing
          && BuildingComponent.GetBuildingData().CreateableType != MapBuildingCreateableType.DingShenXianJing
          && BuildingComponent.GetBuildingData().CreateableType != MapBuildingCreateableType.ChaoFengXianJing
          && BuildingComponent.GetBuildingData().CreateableType != MapBuildingCreateableType.ZhaoHuanXianJing
          && BuildingComponent.GetBuildingData().CreateableType != MapBuildingCreateableType.DEBUFF_XIANJING
          && BuildingComponent.GetBuildingData().CreateableType != MapBuildingCreateableType.GongJiDiaoXiang
          && BuildingComponent.GetBuildingData().CreateableType != MapBuildingCreateableType.WULI_FANGYU_DiaoXiang
          && BuildingComponent.GetBuildingData().CreateableType != MapBuildingCreateableType.MOFA_FANGYU_Diaoxiang
          && BuildingComponent.GetBuildingData().CreateableType != MapBuildingCreateableType.ShengMingDiaoxiang
          && BuildingComponent.GetBuildingData().CreateableType != MapBuildingCreateableType.HuiFuDiaoxiang
          )
        {
            NamePanel.GetComponent<Text>().text = "Lv." + BuildingComponent.GetBuildingData().LevelNum.ToString();
        }
        else
        {
            NamePanel.GetComponent<Text>().text = string.Empty;
        }
        // The panel must have a child NameText, which receives the building's display name.
        NamePanel.transform.FindChild("NameText").gameObject.GetComponent<Text>().text = BuildingComponent.GetBuildingData().Name;
    }
    #endregion

    /// <summary>
    /// The field is not cleared here; once Unity has destroyed the object, its overloaded null
    /// comparison makes the field compare equal to null, and RefreshRemainTimeProgress will create
    /// a new bar.
    /// </summary>
    public void DestroyRemainTimeProgress()
    {
        if (RemainTimeProgress != null)
        {
            GameObject.Destroy(RemainTimeProgress);
        }
    }
    #region  设置阵营input/品质Input 显示隐藏
    /// <summary>
    /// With true it copies the barrack's camp id into the input field; with false it writes the
    /// field back, using 0 when it is empty, so typing "3" then hiding stores 3. int.Parse throws
    /// FormatException on text that is not a whole number.
    /// </summary>
    void ProcessCampID(bool campIDPanelActive)
    {
        if (mInputCampIDPanel != null)
        {
            if (campIDPanelActive)
            {
                mInputCampIDPanel.transform.FindChild("InputField").gameObject.GetComponent<InputField>().text = gameObject.GetComponent<BarrackController>().GetCampID().ToString();
            }
            else
            {
                string TempStr = mInputCampIDPanel.transform.FindChild("InputField").gameObject.GetComponent<InputField>().text;
                if (TempStr != string.Empty)
                {
                    gameObject.GetComponent<BarrackController>().SetCampID(int.Parse(TempStr));
                }
                else
                {
                    gameObject.GetComponent<BarrackController>().SetCampID(0);
                }
            }
        }
    }
    /// <summary>
    /// Same two-way copy as ProcessCampID, for the Quality of the building data read as
    /// TrapAndStatueBase; an empty field stores 0.
    /// </summary>
    void ProcessTotemOrPitfallQuality(bool inputTotemOrPitfallQualityPanelActive)
    {
        if (mInputTotemOrPitfallQualityPanel != null)
        {
            if (inputTotemOrPitfallQualityPanelActive)
            {
                mInputTotemOrPitfallQualityPanel.transform.FindChild("InputField").gameObject.GetComponent<InputField>().text = (gameObject.GetComponent<Building>().GetBuildingData() as TrapAndStatueBase).Quality.ToString();
            }
            else
            {
                string TempStr = mInputTotemOrPitfallQualityPanel.transform.FindChild("InputField").gameObject.GetComponent<InputField>().text;
                if (TempStr != string.Empty)
                {
                    (gameObject.GetComponent<Building>().GetBuildingData() as TrapAndStatueBase).Quality = int.Parse(TempStr);
                }
                else
                {
                    (gameObject.GetComponent<Building>().GetBuildingData() as TrapAndStatueBase).Quality = 0;
                }
            }
        }
    }
    /// <summary>
    /// Only barracks in the map editor have this panel. On hide the typed value is saved before the
    /// panel is hidden, and only the selected building hides it; on show the panel is skipped while
    /// the confirm canvas is open, otherwise created, placed and shown.
    /// </summary>
    void SetInputCampIDPanelActive(bool active)
    {
        if (SceneConfig.GetInstance().GetSceneType() != SceneType.MapEditor || BuildingComponent.GetBuildingData().type != MapBuildingType.Barrack)
        {
            return;
        }
        // Runs before hiding so the value still in the field is written back; on show it refreshes
        // an existing panel's text from the controller.
        ProcessCampID(active);
        if (active == false && mInputCampIDPanel != null && this.gameObject == Common.Base.Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding())
        {
            mInputCampIDPanel.SetActive(active);
        }
        if (active == false)
        {
            return;
        }
        if (Common.Base.Singleton<BuildingEditor>.GetInstance().IsCreateBuildingConfirmCanvasOpen())
        {
            return;
        }
        InitInputCampIDPanel();
        SetInputCampIDPanelPosition();
        if (mInputCampIDPanel != null)
        {
            mInputCampIDPanel.SetActive(active);
        }
    }


    /// <summary>
    /// Same flow as SetInputCampIDPanelActive, for Flag and Snare buildings in the map editor and
    /// their quality value.
    /// </summary>
    void SetInputTotemOrPitfallQualityPanelActive(bool active)
    {
        if (SceneConfig.GetInstance().GetSceneType() != SceneType.MapEditor || (BuildingComponent.GetBuildingData().type != MapBuildingType.Flag && BuildingComponent.GetBuildingData().type != MapBuildingType.Snare))
        {
            return;
        }
        ProcessTotemOrPitfallQuality(active);
        if (active == false && mInputTotemOrPitfallQualityPanel != null && this.gameObject == Common.Base.Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding())
        {
            mInputTotemOrPitfallQualityPanel.SetActive(active);
        }
        if (active == false)
        {
            return;
        }
        if (Common.Base.Singleton<BuildingEditor>.GetInstance().IsCreateBuildingConfirmCanvasOpen())
        {
            return;
        }
        InitInputTotemOrPitfallQualityPanel();
        SetInputTotemOrPitfallQualityPanelPos();
        if (mInputTotemOrPitfallQualityPanel != null)
        {
            mInputTotemOrPitfallQualityPanel.SetActive(active);
        }
    }


    public GameObject GetInputCampIDPanel()
    {
        return mInputCampIDPanel;
    }
    public GameObject GetInputTotemOrPitfallQualityPanel()
    {
        return mInputTotemOrPitfallQualityPanel;
    }
    #endregion

    /// <summary>
    /// Central show and hide for all attached UI. Hiding saves editor input, hides the name panel
    /// and re-evaluates the can-click tip; the selected building then drops its handle panel and
    /// either shows a countdown without the selection offset or destroys it when idle. Showing
    /// hides the tip and, unless the confirm canvas is open, picks, places and refreshes the handle
    /// panel.
    /// </summary>
    public void SetAttachmentUIActive(bool bActive)
    {
        SetInputCampIDPanelActive(bActive);
        SetInputTotemOrPitfallQualityPanelActive(bActive);
        SetHandleNamePanelActive(bActive);
        // The can-click tip is visible only while the handle panels are hidden, so showing hides
        // it and hiding asks whether it should return.
        if (bActive)
        {
            if (mShowCanClickTip != null)
                mShowCanClickTip.gameObject.SetActive(false);
        }
        else
            JudgeIfNeedShowCanClickTip();
        // Only the selected building clears HandlePanel; since the panels are shared, a building
        // that is not selected must not hide a panel now shown for another one.
        if (bActive == false && HandlePanel != null && this.gameObject == Common.Base.Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding())
        {
            HandlePanel.SetActive(bActive);
            HandlePanel = null;
            if (BuildingComponent != null && BuildingComponent.GetBuildingData().type != MapBuildingType.Flag && BuildingComponent.GetBuildingData().type != MapBuildingType.Snare)
            {
                if (IsInProgressState())
                {
                    if (RemainTimeProgress != null && RemainTimeProgress.activeSelf == false)
                    {
                        SetRemainTimeProgressPos();
                        RemainTimeProgress.SetActive(true);
                    }
                    RefreshRemainTimeProgress();
                    // Passing false drops the extra 65 used while selected, since the handle panel
                    // is gone.
                    SetRemainTimeProgressPos(false);
                }
                else
                {
                    if (RemainTimeProgress != null)
                    {
                        GameObject.Destroy(RemainTimeProgress);
                        GameObject.Destroy(ShowEffects);
                    }
                }
            }
        }
        else
        {
            // Also runs on the show path; the countdown is later moved back up by the default call
            // further down when it is visible.
            SetRemainTimeProgressPos(false);
        }
        if (bActive == false)
        {
            return;
        }
        if (Common.Base.Singleton<BuildingEditor>.GetInstance().IsCreateBuildingConfirmCanvasOpen())
        {
            return;
        }
        // Chosen after the panels were cleared above, so the layout matches the current state.
        InitHandlePanel();
        SetHandlePanelPos();
        if (IsInProgressState())
        {
            // A hidden or missing bar is still refreshed, which creates it on first use, but is
            // only moved when already visible.
            if (RemainTimeProgress != null && RemainTimeProgress.activeSelf)
            {
                RefreshRemainTimeProgress();
                SetRemainTimeProgressPos();
            }
            else
            {
                RefreshRemainTimeProgress();
            }
            RefreshRemainTimeProgressInHandlePanel();
        }
        if (HandlePanel != null)
        {
            HandlePanel.SetActive(bActive);
            if (bActive)
            {
                GameObject TempBComObj = gameObject;
                if (TempBComObj != null && TempBComObj.GetComponent<Building>() != null && (TempBComObj.GetComponent<Building>().GetBuildingData().type == MapBuildingType.Snare || TempBComObj.GetComponent<Building>().GetBuildingData().type == MapBuildingType.Flag))
                {
                    //什么也不做
                }
                else
                {
                    // Traps and totems skip the level-up button update; every other type refreshes
                    // it on each show.
                    HandlePanel.GetComponent<HandleButtonControl>().UpdateLevelUpButtonState();
                }
            }
            // Broadcasts true now and false from Delay01 after 0.2 s. Invoke finds Delay01 by
            // name, so renaming that method stops the false broadcast without any compile error.
            Messenger.Broadcast<bool>("NOTIFY_BUILDING_AMONG_BTN", true);
            Invoke("Delay01", 0.2f);
        }
    }

    void Delay01()
    {
        Messenger.Broadcast<bool>("NOTIFY_BUILDING_AMONG_BTN", false);
    }

    /// <summary>
    /// Hides the shared name panel only for the selected building, then on show fills, places and
    /// shows it unless the confirm canvas is open.
    /// </summary>
    public void SetHandleNamePanelActive(bool active)
    {
        if (active == false && NamePanel != null && this.gameObject == Common.Base.Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding())
        {
            NamePanel.SetActive(active);
        }
        if (active == false)
        {
            return;
        }
        if (Common.Base.Singleton<BuildingEditor>.GetInstance().IsCreateBuildingConfirmCanvasOpen())
        {
            return;
        }
        InitNamePanel();
        SetNamePanelPos();
        if (NamePanel != null)
        {
            NamePanel.SetActive(active);
        }
    }

    #region  static 对象和方法


    /// <summary>
    /// Tests whether two rectangles of grid cells, each starting at its GridIndex and spanning its
    /// X and Z sizes, share a cell. The last test is the general interval check, and for positive
    /// sizes each earlier test implies it, so the result is exactly whether a cell is shared. G1
    /// (0,0) 2x2 and G2 (1,1) 3x3 overlap at the first test; G1 (0,0) 2x2 and G2 (2,0) 1x1 fail
    /// every test because 2 &lt; 2 is false.
    /// </summary>
    public static bool IsOverlap(GridIndex G1, int Dimension1X, int Dimension1Z, GridIndex G2, int Dimension2X, int Dimension2Z)
    {
        if ((G1.XIndex <= G2.XIndex) && ((G1.XIndex + Dimension1X) > G2.XIndex) && (G1.ZIndex <= G2.ZIndex) && ((G1.ZIndex + Dimension1Z) > G2.ZIndex))
        {
            return true;
        }
        if ((G2.XIndex <= G1.XIndex) && ((G2.XIndex + Dimension2X) > G1.XIndex) && (G2.ZIndex <= G1.ZIndex) && ((G2.ZIndex + Dimension2Z) > G1.ZIndex))
        {
            return true;
        }
        // Checks whether G2's cell at its lowest X and highest Z lies inside rectangle 1.
        if ((G2.XIndex >= G1.XIndex) && (G2.XIndex < (G1.XIndex + Dimension1X)) && ((G2.ZIndex + Dimension2Z - 1) >= G1.ZIndex) && ((G2.ZIndex + Dimension2Z) <= (G1.ZIndex + Dimension1Z)))
        {
            return true;
        }
        if ((G1.XIndex >= G2.XIndex) && (G1.XIndex < (G2.XIndex + Dimension2X)) && ((G1.ZIndex + Dimension1Z - 1) >= G2.ZIndex) && ((G1.ZIndex + Dimension1Z) <= (G2.ZIndex + Dimension2Z)))
        {
            return true;
        }
        if (((G1.XIndex + Dimension1X - 1) >= G2.XIndex) && ((G1.XIndex + Dimension1X - 1) <= (G2.XIndex + Dimension2X - 1)) && ((G1.ZIndex + Dimension1Z - 1) >= G2.ZIndex) && ((G1.ZIndex + Dimension1Z - 1) <= (G2.ZIndex + Dimension2Z - 1)))
        {
            return true;
        }
        if (((G2.XIndex + Dimension2X - 1) >= G1.XIndex) && ((G2.XIndex + Dimension2X - 1) <= (G1.XIndex + Dimension1X - 1)) && ((G2.ZIndex + Dimension2Z - 1) >= G1.ZIndex) && ((G2.ZIndex + Dimension2Z - 1) <= (G1.ZIndex + Dimension1Z - 1)))
        {
            return true;
        }
        //Z交叉
        if (((G1.XIndex + Dimension1X - 1) >= G2.XIndex) && ((G1.XIndex + Dimension1X - 1) <= (G2.XIndex + Dimension2X - 1)) && (G1.ZIndex >= G2.ZIndex) && (G1.ZIndex <= (G2.ZIndex + Dimension2Z - 1)))
        {
            return true;
        }
        if (((G2.XIndex + Dimension2X - 1) >= G1.XIndex) && ((G2.XIndex + Dimension2X - 1) <= (G1.XIndex + Dimension1X - 1)) && (G2.ZIndex >= G1.ZIndex) && (G2.ZIndex <= (G1.ZIndex + Dimension1Z - 1)))
        {
            return true;
        }
        // Catches a wide and a tall rectangle crossing each other, where no corner of either lies
        // inside the other, e.g. (0,1) 3x1 against (1,0) 1x3.
        if ((G1.XIndex < (G2.XIndex + Dimension2X)) && (G2.XIndex < (G1.XIndex + Dimension1X)) && (G1.ZIndex < (G2.ZIndex + Dimension2Z)) && (G2.ZIndex < (G1.ZIndex + Dimension1Z)))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Square version with one size per footprint. Zero sizes never overlap. The eight tests check
    /// whether any corner of one square lies inside the other; for two squares any shared cell puts
    /// a corner of the smaller inside the larger, so no crossing test is needed, unlike the
    /// rectangle overload.
    /// </summary>
    public static bool IsOverlap(GridIndex G1, int Dimension1, GridIndex G2, int Dimension2)
    {
        if (Dimension1 == 0 || Dimension2 == 0)
        {
            return false;
        }
        if ((G1.XIndex <= G2.XIndex) && ((G1.XIndex + Dimension1) > G2.XIndex) && (G1.ZIndex <= G2.ZIndex) && ((G1.ZIndex + Dimension1) > G2.ZIndex))
        {
            return true;
        }
        if ((G2.XIndex <= G1.XIndex) && ((G2.XIndex + Dimension2) > G1.XIndex) && (G2.ZIndex <= G1.ZIndex) && ((G2.ZIndex + Dimension2) > G1.ZIndex))
        {
            return true;
        }
        if ((G2.XIndex >= G1.XIndex) && (G2.XIndex < (G1.XIndex + Dimension1)) && ((G2.ZIndex + Dimension2 - 1) >= G1.ZIndex) && ((G2.ZIndex + Dimension2) <= (G1.ZIndex + Dimension1)))
        {
            return true;
        }
        if ((G1.XIndex >= G2.XIndex) && (G1.XIndex < (G2.XIndex + Dimension2)) && ((G1.ZIndex + Dimension1 - 1) >= G2.ZIndex) && ((G1.ZIndex + Dimension1) <= (G2.ZIndex + Dimension2)))
        {
            return true;
        }
        if (((G1.XIndex + Dimension1 - 1) >= G2.XIndex) && ((G1.XIndex + Dimension1 - 1) <= (G2.XIndex + Dimension2 - 1)) && ((G1.ZIndex + Dimension1 - 1) >= G2.ZIndex) && ((G1.ZIndex + Dimension1 - 1) <= (G2.ZIndex + Dimension2 - 1)))
        {
            return true;
        }
        if (((G2.XIndex + Dimension2 - 1) >= G1.XIndex) && ((G2.XIndex + Dimension2 - 1) <= (G1.XIndex + Dimension1 - 1)) && ((G2.ZIndex + Dimension2 - 1) >= G1.ZIndex) && ((G2.ZIndex + Dimension2 - 1) <= (G1.ZIndex + Dimension1 - 1)))
        {
            return true;
        }
        //Z交叉
        if (((G1.XIndex + Dimension1 - 1) >= G2.XIndex) && ((G1.XIndex + Dimension1 - 1) <= (G2.XIndex + Dimension2 - 1)) && (G1.ZIndex >= G2.ZIndex) && (G1.ZIndex <= (G2.ZIndex + Dimension2 - 1)))
        {
            return true;
        }
        if (((G2.XIndex + Dimension2 - 1) >= G1.XIndex) && ((G2.XIndex + Dimension2 - 1) <= (G1.XIndex + Dimension1 - 1)) && (G2.ZIndex >= G1.ZIndex) && (G2.ZIndex <= (G1.ZIndex + Dimension1 - 1)))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when a square footprint leaves the range [0, XMax) by [0, ZMax). With XMax 40 and size
    /// 3, X 37 ends at 40 and fits, while X 38 ends at 41 and is out.
    /// </summary>
    public static bool IsOutOfRange(GridIndex TempGrid, int TempDimension, int XMax, int ZMax)
    {
        if (TempGrid.XIndex < 0 || TempGrid.ZIndex < 0)
        {
            return true;
        }
        if (TempGrid.XIndex + TempDimension > XMax)
        {
            return true;
        }
        if (TempGrid.ZIndex + TempDimension > ZMax)
        {
            return true;
        }
        return false;
    }

    #endregion

    /// <summary>
    /// Checks whether the building can be dropped at its dragging cell, stores the answer on the
    /// Building for the confirm button, and shows the grid plane with the accept or refuse texture.
    /// A new texture is built from a copy of the cached pixels on every call, and GetPixels needs
    /// the cached textures to be readable.
    /// </summary>
    public void RefreshGrids()
    {
        int dimension = BuildingComponent.GetBuildingData().BuildingGridSize;
        int TempXGrid = BuildingComponent.GetDragingGridIndex().XIndex;
        int TempZGrid = BuildingComponent.GetDragingGridIndex().ZIndex;
        GridIndex TempG = new GridIndex(TempXGrid, TempZGrid);
        // Placement rules are delegated to BuildingEditor.CanPlaceForBuilding with the square size
        // and the building data.
        bool bHasRightPlace = BuildingEditor.CanPlaceForBuilding(TempG, dimension, BuildingComponent.GetBuildingData());
        BuildingComponent.SetCanDropDown(bHasRightPlace);
        Texture2D T2D = null;
        if (bHasRightPlace)
        {
            T2D = GridAcceptTexture;
        }
        else
        {
            T2D = GridRefuseTexture;
        }
        Texture2D TempInitT2D = new Texture2D(T2D.width, T2D.height);
        Color[] TempColor = T2D.GetPixels();
        TempInitT2D.SetPixels(0, 0, TempInitT2D.width, TempInitT2D.height, TempColor);
        TempInitT2D.Apply();

        BuildingGridPanel.GetComponent<Renderer>().material.mainTexture = TempInitT2D;
        Vector2 TempScale;
        // Tiling by the footprint size repeats the texture once per cell, since the plane is
        // scaled to the footprint: size 3 shows 3 by 3 tiles.
        TempScale.x = dimension;
        TempScale.y = dimension;
        BuildingGridPanel.GetComponent<Renderer>().material.mainTextureScale = TempScale;
        SetGridsActive(true);
    }

    /// <summary>
    /// Construction scaffold shown while building or upgrading; destroyed by DestroyBuildingModel
    /// or OnDestroy.
    /// </summary>
    GameObject mOnBuildingModel;

    /// <summary>
    /// Creates the scaffold model once, only in the main scene and not for Flag or Snare.
    /// Util.GetHighestBitOfNormalBuildingID of dataId chooses the prefab: 1 base, 2 tower, 5 and 7
    /// building02, and for 6 the value dataId / 100, so dataId 60215 gives 602 and building02 while
    /// 60105 gives 601 and building01. Other values create no model.
    /// </summary>
    public void GenerateOnBuildingModel()
    {
        if (mOnBuildingModel != null)
            return;
        if (BuildingComponent == null)
            return;
        if (BuildingComponent.GetBuildingData().type == MapBuildingType.Flag || BuildingComponent.GetBuildingData().type == MapBuildingType.Snare)
        {
            return;
        }
        if (SceneConfig.GetInstance().GetSceneType() != SceneType.Main)
        {
            return;
        }
        switch (Util.GetHighestBitOfNormalBuildingID(BuildingComponent.GetBuildingData().dataId))
        {

            case 1:
                mOnBuildingModel = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Buildings/j_z_jianzaozhong_base")) as GameObject;
                mOnBuildingModel.transform.position = this.gameObject.transform.position;
                mOnBuildingModel.transform.rotation = Quaternion.identity;
                mOnBuildingModel.transform.localScale = Vector3.one;
                break;
            case 2:
                mOnBuildingModel = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Buildings/j_z_jianzaozhong_tower")) as GameObject;
                mOnBuildingModel.transform.position = this.gameObject.transform.position;
                mOnBuildingModel.transform.rotation = Quaternion.identity;
                mOnBuildingModel.transform.localScale = Vector3.one;
                break;
            case 5:
            case 7:
                mOnBuildingModel = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Buildings/j_z_jianzaozhong_building02")) as GameObject;
                mOnBuildingModel.transform.position = this.gameObject.transform.position;
                mOnBuildingModel.transform.rotation = Quaternion.identity;
                mOnBuildingModel.transform.localScale = Vector3.one;
                break;
            case 6:
                // Values in case 6 not listed below, such as 607, leave mOnBuildingModel null, so
                // no transform is set and nothing is parented.
                int TempType = BuildingComponent.GetBuildingData().dataId / 100;
                if (TempType == 602
                  || TempType == 606)
                {
                    mOnBuildingModel = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Buildings/j_z_jianzaozhong_building02")) as GameObject;
                }
                else if (TempType == 601
                        || TempType == 603
                        || TempType == 604
                        || TempType == 605
                        || TempType == 612
                        || TempType == 613
                        || TempType == 614
                        || TempType == 615
                  )
                {
                    mOnBuildingModel = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Buildings/j_z_jianzaozhong_building01")) as GameObject;
                }
                if (mOnBuildingModel != null)
                {
                    mOnBuildingModel.transform.position = this.gameObject.transform.position;
                    mOnBuildingModel.transform.rotation = Quaternion.identity;
                    mOnBuildingModel.transform.localScale = Vector3.one;
                }
                break;

        }
        // The transform was set in world space first; assigning parent keeps that world position,
        // rotation and scale.
        if (mOnBuildingModel != null)
            mOnBuildingModel.transform.parent = this.gameObject.transform;
    }

    /// <summary>
    /// Destroying an already destroyed or missing model is harmless to Unity, so this can be called
    /// whenever the scaffold should go.
    /// </summary>
    public void DestroyBuildingModel()
    {
        GameObject.Destroy(mOnBuildingModel);
    }

}
