/*
 * Drives a tilted map camera from touch, mouse and scripted moves, and keeps it over a rectangle
 * on the ground plane that comes from scene config. Awake reads that rectangle and the height
 * limits, builds the four ground corners, lowers the maximum height to fit the view, and
 * subscribes to messages. LateUpdate then picks one mode per frame in a fixed priority: guide
 * auto-move, the timed dolly toward the main building, the timed pan to a focus point, and last,
 * user input. User input covers pinch zoom and pan, one-pointer drag, scroll zoom and a slowing
 * glide after release. Drag, scroll, pinch and glide positions go through CheckPosition, which
 * clamps height and shifts the camera so its ground footprint stays inside the rectangle, and most
 * moves broadcast CAMERADRAG or CAMERAL_STRETCH.
 */
using Common.Base;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class CameraController : MonoBehaviour
{
    private bool CameraLimit;
    private Vector3 InitPos;
    /// <summary>
    /// Squared ground-plane distance that a drag must exceed before the camera starts following it;
    /// 60000 is about 245 world units.
    /// </summary>
    private float kMinMoveOffset = 60000f;
    /// <summary>
    /// Overwritten from SceneConfig in Awake; scales both pinch zoom and scroll-wheel zoom.
    /// </summary>
    private float ZoomSpeed = 8f;
    /// <summary>
    /// Ground corners of the allowed area, filled by CalculateViewableArea relative to the camera
    /// yaw: P0 near-left, P1 near-right, P2 far-right, P3 far-left, all at y = 0.
    /// </summary>
    private Vector3 mViewableAreaP0 = default(Vector3);
    private Vector3 mViewableAreaP1 = default(Vector3);
    private Vector3 mViewableAreaP2 = default(Vector3);
    private Vector3 mViewableAreaP3 = default(Vector3);
    /// <summary>
    /// Camera yaw directions flattened onto the ground; the left vector is Cross(forward, up),
    /// which points left in Unity's left-handed space.
    /// </summary>
    private Vector3 mLocalViewForward = Vector3.zero;
    private Vector3 mLocalViewLeft = Vector3.zero;
    /// <summary>
    /// Anchors for a one-pointer drag, shared by the touch and mouse paths; they are rebased every
    /// frame the camera moves.
    /// </summary>
    private Vector2 mLastFrameMousePosition = Vector2.zero;
    private Vector3 mLastFrameCameraPosition = Vector3.zero;
    /// <summary>
    /// Zoom target on the map for the current pinch; Vector3.one means not yet computed, and it is
    /// set back to that when both fingers stop moving.
    /// </summary>
    private Vector3 mPositionInMapTrace = Vector3.one;
    /// <summary>
    /// Anchors for the two-finger pan, kept on the finger midpoint.
    /// </summary>
    private Vector2 mLastFrameMiddlePositionOfTouch = Vector2.zero;
    private Vector3 mLastFrameCameraPositionOfTouch = Vector3.zero;
    /// <summary>
    /// Ground displacement from the oldest buffered sample to the release point, not normalized, so
    /// the glide velocity scales with both the speed and this length.
    /// </summary>
    private Vector3 mInertiaMoveDirection = Vector2.zero;
    /// <summary>
    /// Recent drag samples (screen position and frame time) used to estimate the fling on release;
    /// the queue is capped at mInertiaMoveMaxCount by dropping the oldest.
    /// </summary>
    private Queue<DragMouseInfo> mInertiaMoveLastFrameMousePositions = new Queue<DragMouseInfo>();
    private int mInertiaMoveMaxCount = 5;
    private float mLeftDistanceFromMapCenter;
    private float mRightDistanceFromMapCenter;
    private float mUpDistanceFromMapCenter;
    private float mDownDistanceFromMapCenter;
    /// <summary>
    /// Height limits for the camera; Awake lowers the maximum further so the whole view can fit
    /// inside the area.
    /// </summary>
    private float mCameraMaxY;
    private float mCameraMinY;
    /// <summary>
    /// Camera pitch in radians and half the vertical field of view, both taken once in Awake and
    /// used by all footprint math.
    /// </summary>
    private float mCameraRotationRad;
    private float mHalfFOV;
    /// <summary>
    /// Set only after a drag passes the kMinMoveOffset dead zone; until then a press does not move
    /// the camera.
    /// </summary>
    private bool mCameraIsMovingByDragForTouch = false;
    private bool mCameraIsMovingByDragForMouse = false;
    /// <summary>
    /// Set on the first CheckDrag call of a pinch and cleared whenever fewer than two touches are
    /// handled, so the next pinch re-anchors its midpoint.
    /// </summary>
    private bool mStartDragOfTouch = false;
    private bool mInertiaMove = false;
    private float mInertiaMoveSpeed = 0f;
    /// <summary>
    /// Set by the BUILDING_DRAG message during a press; it blocks the fling on release and is
    /// cleared on mouse up or when no touches remain.
    /// </summary>
    private bool mBuildingDragInCurClick = false;
    /// <summary>
    /// Finger positions of the previous pinch frame; both zero means there is no previous frame,
    /// and GetDistance then returns 0.
    /// </summary>
    private Vector2 lastTouchPos1 = Vector2.zero;
    private Vector2 lastTouchPos2 = Vector2.zero;
    private bool startDragForTouch = false;
    private bool startDragForMouse = false;
    /// <summary>
    /// Armed when a press starts outside UI and cleared on mouse up; one-pointer drags run only
    /// while it is true.
    /// </summary>
    private bool isDragCameraEnable = false;
    private Vector3 cameraStartPosition = Vector3.zero;
    /// <summary>
    /// Timed dolly toward the main building: a request flag and a finished flag. Neither is reset
    /// here, so the dolly runs at most once.
    /// </summary>
    private bool mCanMoveTowardMainBuilding = false;
    private bool mMoveTowardMainBuildingEnd = false;
    private Vector3 mCameraFocusPos = Vector3.zero;
    private Vector3 mMainBuildingPosition = Vector3.zero;
    /// <summary>
    /// Timed pan to a focus point; mCanFocusTargetPos also blocks any later focus request.
    /// </summary>
    private bool mCanFocusTargetPos = false;
    private bool mFocusTargetPosEnd = false;
    private float mBeginFocusTime = 0f;
    /// <summary>
    /// Overwritten from SceneConfig in Awake; TotalMoveTime times both scripted moves, and the two
    /// distances bound the dolly.
    /// </summary>
    private float TotalMoveTime = 3f;
    private int MoveMaxDistance = 15000;
    private int MoveMinDistance = 5000;
    private bool mMainBuildingPosInited = false;
    private float mBeginMoveTime = 0f;
    /// <summary>
    /// Guide auto-move state, set by BeginCameraAutoMoveForGuide and cleared when the move reaches
    /// its target.
    /// </summary>
    private bool mAutoMoveForGuide = false;
    private float mMoveSpeedForGuide = 0f;
    private Vector3 mTargetPosForGuide = Vector3.zero;
    private GameObject mGuideTargetGo = null;
    /// <summary>
    /// Cleared through NOTIFY_CAMERA_TOGGLE_INGUIDE to freeze input handling and the scripted
    /// moves; guide auto-move still runs.
    /// </summary>
    private bool guideToggle = true;
    /// <summary>
    /// Guide step being served; BeginCameraAutoMoveForGuide copies group and step into this
    /// instance instead of keeping the caller's object.
    /// </summary>
    private GuideStepInfo mCurGuideID = new GuideStepInfo();
    private Callback mMoveToTCallBack = null;

    void Awake()
    {
        // The four distances and the pitch must be set before CalculateViewableArea runs below,
        // because it builds the corners from them.
        mLeftDistanceFromMapCenter = Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().LeftDistanceFromMapCenter;
        mRightDistanceFromMapCenter = Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().RightDistanceFromMapCenter;
        mUpDistanceFromMapCenter = Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().UpDistanceFromMapCenter;
        mDownDistanceFromMapCenter = Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().DownDistanceFromMapCenter;
        mCameraMaxY = Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().CameraMaxY;
        mCameraMinY = Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().CameraMinY;
        // Pitch from the x Euler angle; the footprint formulas treat the camera as tilted down by
        // this angle.
        mCameraRotationRad = gameObject.transform.eulerAngles.x * Mathf.Deg2Rad;
        mHalfFOV = 0.5f * UnityEngine.Camera.main.fieldOfView * Mathf.Deg2Rad;
        CalculateViewableArea();
        // Caps the height so that the half-width of the view at its far edge,
        // y·aspect·sin(halfFOV)/cos(a) with a = π/2 − pitch + halfFOV, is at most half the area
        // width |P0 − P1|.
        mCameraMaxY = Mathf.Min(mCameraMaxY, (mViewableAreaP0 - mViewableAreaP1).magnitude / 2f / UnityEngine.Camera.main.aspect / Mathf.Sin(mHalfFOV) * Mathf.Cos(Mathf.PI * 0.5f - mCameraRotationRad + mHalfFOV));
        // Caps the height so the ground depth in view, y·(tan(π/2 − pitch + halfFOV) − tan(π/2 −
        // pitch − halfFOV)), fits the area depth |P2 − P1|; e.g. pitch 45° and half FOV 30° give
        // tan 75° − tan 15° ≈ 3.46, so a depth of 10000 allows a height of about 2887.
        mCameraMaxY = Mathf.Min(mCameraMaxY, (mViewableAreaP2 - mViewableAreaP1).magnitude / (Mathf.Tan(Mathf.PI * 0.5f - mCameraRotationRad + mHalfFOV) - Mathf.Tan(Mathf.PI * 0.5f - mCameraRotationRad - mHalfFOV)));
        CameraLimit = Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().CameraLimit;
        ZoomSpeed = Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().ZoomSpeed;
        InitPos = Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().InitPos;
        TotalMoveTime = Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().TotalMoveTime;
        MoveMaxDistance = Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().MoveMaxDistance;
        MoveMinDistance = Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().MoveMinDistance;
        // The starting position is taken as given and is not passed through CheckPosition.
        gameObject.transform.position = Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().CameraDefaultPos;
        // OnDestroy removes these same five subscriptions.
        Messenger.AddListener<Vector3>("MAIN_BUILDING_CREATE", new Callback<Vector3>(OnCreateMainBuilding));
        Messenger.AddListener<Vector3>("CAMERA_FOCUS_POS_INITED", new Callback<Vector3>(OnInitCameraFocusPos));
        Messenger.AddListener("BUILDING_DRAG", new Callback(OnBuildingDrag));
        Messenger.AddListener<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", new Callback<bool>(OnGuideToggleChange));
        Messenger.AddListener("GUIDE_FIGHT_WORD_END", new Callback(OnGuideFightWordEnd));
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Ends the guide's fight dialogue: resets both whitelists and the guide camera toggle, tweens
    /// the camera to the guide canvas's fight-entry position, and on completion starts the delayed
    /// next guide step.
    /// </summary>
    private void OnGuideFightWordEnd()
    {

        EventTriggerManager.ClearWhiteList();
        UserGuideWhiteList.ClearWhiteList();
        EventTriggerManager.AddWhiteList(null);
        UserGuideWhiteList.AddWhiteList(null);
        Common.Base.Singleton<UserGuideManager>.GetInstance().SetCameraToggleInGuide(false);
        UserGuideWhiteList.IfCanTouchLand = false;
        // The tween's completion chains into OnCameraMoveEndForGuideEnterFightScene, which waits
        // another 0.5 s before creating the guide canvas.
        ShortcutExtensions.DOMove(gameObject.transform, Common.Base.MonoSingleton<GuideCanvasController>.GetInstance().CameraEndPosForEnterFightScene, Common.Base.MonoSingleton<GuideCanvasController>.GetInstance().TotalMoveTimeForEnterFightScene, false).Play<Tweener>().OnComplete(new TweenCallback(this.OnCameraMoveEndForGuideEnterFightScene));
    }

    /// <summary>
    /// Turns input handling on or off for the guide; the fling samples are dropped so that turning
    /// it back on never replays an old drag as a glide.
    /// </summary>
    private void OnGuideToggleChange(bool arg1)
    {
        mInertiaMoveLastFrameMousePositions.Clear();
        guideToggle = arg1;
    }
    /// <summary>
    /// Plane coefficients through three points: (x, y, z) equals the normal (v2 − v1) × (v3 − v1),
    /// and w is minus the determinant of the three points, so a·x + b·y + c·z + w is zero at each
    /// of them.
    /// </summary>
    private Vector4 GetPlane(Vector3 v1 ,Vector3 v2, Vector3 v3)
    {
        return new Vector4 {x = v1.y * v2.z - v1.y * v3.z - v2.y * v1.z + v2.y * v3.z + v3.y * v1.z - v3.y * v2.z,
                    y = -v1.x * v2.z + v1.x * v3.z + v2.x * v1.z - v2.x * v3.z - v3.x * v1.z + v3.x * v2.z,
                    z = v1.x * v2.y - v1.x * v3.y - v2.x * v1.y + v2.x * v3.y + v3.x * v1.y - v3.x * v2.y ,
                    w = -v1.x * v2.y * v3.z + v1.x * v3.y * v2.z + v2.x * v1.y * v3.z - v2.x * v3.y * v1.z - v3.x * v1.y * v2.z + v3.x * v2.y * v1.z};
    }

    /// <summary>
    /// True when p lies on the side the normal points to; points exactly on the plane give false.
    /// </summary>
    private bool GetPlaneSide(Vector4 plane,Vector3 p)
    {
        return plane.x * p.x + plane.y * p.y + plane.z * p.z + plane.w > 0;
    }

    /// <summary>
    /// Passes new delegates for the same methods; C# delegates with the same target and method
    /// compare equal, so they match the ones added in Awake.
    /// </summary>
    void OnDestroy()
    {
        Messenger.RemoveListener<Vector3>("MAIN_BUILDING_CREATE", new Callback<Vector3>(OnCreateMainBuilding));
        Messenger.RemoveListener<Vector3>("CAMERA_FOCUS_POS_INITED", new Callback<Vector3>(OnInitCameraFocusPos));
        Messenger.RemoveListener("BUILDING_DRAG", new Callback(OnBuildingDrag));
        Messenger.RemoveListener<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", new Callback<bool>(OnGuideToggleChange));
        Messenger.RemoveListener("GUIDE_FIGHT_WORD_END", new Callback(OnGuideFightWordEnd));
    }

    /// <summary>
    /// The checks below form a priority list, and each earlier mode returns before input is read.
    /// </summary>
    void LateUpdate()
    {
        // Guide auto-move comes before the guide toggle, so it runs even while input is frozen.
        if(mAutoMoveForGuide)
        {
            CameraAutoMoveForGuide();
            return;
        }
		if (!guideToggle)
		{
			return;
		}
        // The dolly returns false on the frame it ends, so input runs that frame; the focus pan
        // returns true on its last frame as well.
        if (MoveTowardMainBuilding())
        {
            return;
        }
        if (FocusTargetPos())
        {
            return;
        }
        if (Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance() == null)
        {
            return;
        }
        // While a captain skill is being dragged in a fight, camera input is ignored and old
        // samples are dropped so the release does not glide.
        if (Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Fight && Common.Base.MonoSceneSingleton<FightManager>.GetInstance().GetFightManagerState()==FightManagerState.CAPTAIN_SKILL_DRAGING)
        {
            mInertiaMoveLastFrameMousePositions.Clear();
            return;
        }
        // A press outside UI arms dragging, stops any glide and clears the samples; a press over
        // UI leaves dragging unarmed, so that drag never moves the camera.
        if (Input.GetMouseButtonDown(0) && !global::Util.IsPointerOverUIObject(Input.mousePosition))
        {
            isDragCameraEnable = true;
            mInertiaMove = false;
            Land.SetLandDraged(false);
            mInertiaMoveLastFrameMousePositions.Clear();
        }
        if (Input.GetMouseButtonUp(0))
        {
            isDragCameraEnable = false;
        }

        // A glide owns the camera until InertiaMove brings its speed to zero; a new press stops it
        // through the block above, which runs first.
        if (mInertiaMove)
        {
            InertiaMove();
            return;
        }
        // Touch handling runs on touch devices and on WP8/WSA players; those players also reach
        // the mouse branch below when no touches are present.
        if (Util.IsOnTouchDevice() || Application.platform == RuntimePlatform.WP8Player || Application.platform == RuntimePlatform.WSAPlayerARM || Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86)
        {
            if (Input.touchCount == 0)
            {
                mBuildingDragInCurClick = false;
            }
            // 双指
            if (Input.touchCount > 1)
            {
                // If neither finger moved, the pinch state is reset, so the next movement finds a
                // new zoom target and starts with no spread change.
                if (Input.GetTouch(0).phase != TouchPhase.Moved && Input.GetTouch(1).phase != TouchPhase.Moved)
                {
                    lastTouchPos1 = Vector2.zero;
                    lastTouchPos2 = Vector2.zero;
                    mPositionInMapTrace = Vector3.one;
                }
                else
                {
                    if (mPositionInMapTrace == Vector3.one)
                    {
                        Vector2 centerOfTouchPos = (Input.GetTouch(0).position + Input.GetTouch(1).position) / 2;
                        Vector3 touchPosition = UnityEngine.Camera.main.ScreenToWorldPoint(new Vector3(centerOfTouchPos.x, centerOfTouchPos.y, UnityEngine.Camera.main.nearClipPlane));
                        // GetPositionInLine receives the unprojected midpoint, the camera position
                        // and height 0; its result stays the zoom target for the rest of the
                        // pinch.
                        mPositionInMapTrace = MapCameraController.GetPositionInLine(touchPosition, gameObject.transform.position, 0);
                    }
                    // 求出两个触摸的距离
                    Vector2 curtouchPos1 = Input.GetTouch(0).position;
                    Vector2 curtouchPos2 = Input.GetTouch(1).position;
                    // Positive when the fingers spread, negative when they close, zero on the
                    // first frame; e.g. a spread from 100 to 110 px gives 12100 − 10000 = 2100.
                    float distance = GetDistance(curtouchPos1, curtouchPos2);

                    // 求取拉伸目标位置
                    Vector3 direction = mPositionInMapTrace - gameObject.transform.position;
                    // Zooms along the line to the target: 2100 × 0.0018 × ZoomSpeed 8 ≈ 30 units
                    // closer. Because the input is a change in squared pixel distance, the step
                    // grows quickly with finger speed.
                    Vector3 targetPos = gameObject.transform.position + direction.normalized * distance * 0.0018f * ZoomSpeed;
                    transform.position = targetPos;
                    // Rebasing the pinch-pan anchor onto the zoomed position lets CheckDrag add
                    // its pan on top of the zoom instead of undoing it.
                    mLastFrameCameraPositionOfTouch = targetPos;

                    // 拖拽
                    CheckDrag(curtouchPos1, curtouchPos2, direction);
                    lastTouchPos1 = Input.GetTouch(0).position;
                    lastTouchPos2 = Input.GetTouch(1).position;
                    Messenger.Broadcast("CAMERAL_STRETCH");
                }
                // Frames with two fingers cancel any one-finger drag and its samples, so lifting
                // one finger neither jumps nor glides.
                startDragForTouch = false;
                mCameraIsMovingByDragForTouch = false;
                mInertiaMoveLastFrameMousePositions.Clear();

                Messenger.Broadcast("DISPOSE_TASK_GUIDE");
            }
            else
            {
                if (Input.touchCount == 1)
                {
                    Touch touch0 = Input.GetTouch(0);
                    if (touch0.phase != TouchPhase.Ended)
                    {
                        // Samples are recorded only while dragging is armed and no building is
                        // held; the queue keeps the newest five.
                        if (isDragCameraEnable && Common.Base.Singleton<BuildingEditor>.GetInstance().GetCurHoldBuilding() == null)
                        {
                            DragMouseInfo data = new DragMouseInfo();
                            data.DeltaTime = Time.deltaTime;
                            data.Position = Input.GetTouch(0).position;
                            mInertiaMoveLastFrameMousePositions.Enqueue(data);
                            if (mInertiaMoveLastFrameMousePositions.Count > mInertiaMoveMaxCount)
                            {
                                mInertiaMoveLastFrameMousePositions.Dequeue();
                            }
                        }
                    }
                    else
                    {
                        // On release the fling uses the oldest remaining sample and the current
                        // pointer; it is skipped when a building was dragged during this press.
                        if (mInertiaMoveLastFrameMousePositions.Count > 0 && !mBuildingDragInCurClick)
                        {
                            // The oldest sample's own frame time is not added; the total is the
                            // current frame plus the later samples' times.
                            Vector3 planePos1 = GetPlanePoint(mInertiaMoveLastFrameMousePositions.Dequeue().Position);
                            float deltaTime = Time.deltaTime;
                            while (mInertiaMoveLastFrameMousePositions.Count > 0)
                            {
                                deltaTime += mInertiaMoveLastFrameMousePositions.Dequeue().DeltaTime;
                            }
                            if (deltaTime > 0)
                            {
                                mInertiaMove = true;
                                // The release point is read from Input.mousePosition, not from the
                                // touch itself.
                                Vector3 planePos2 = GetPlanePoint(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                                // Speed is in thousands of units per second: e.g. 3000 units over
                                // 0.1 s gives 30. The direction points from the release point back
                                // toward the older point, the same sense as a drag offset, so the
                                // glide carries the drag on.
                                mInertiaMoveSpeed = (planePos1 - planePos2).magnitude / deltaTime / 1000f;
                                mInertiaMoveDirection = planePos1 - planePos2;
                            }
                        }
                    }
                }
                if (Input.touchCount == 1 && isDragCameraEnable)
                {
                    // Single-touch panning happens only while the press that started it was armed
                    // outside UI.
                    CheckDragForTouch(Input.GetTouch(0).position);
                }
                else
                {
                    startDragForTouch = false;
                    mCameraIsMovingByDragForTouch = false;
                }
                // Clearing the pinch state here makes every new two-finger gesture re-anchor its
                // midpoint and start with no spread change.
                mStartDragOfTouch = false;
                lastTouchPos1 = Vector2.zero;
                lastTouchPos2 = Vector2.zero;
            }
        }
        // Mouse handling runs only with no touches, and only in the editors and on WP8/WSA
        // players.
        if (Input.touchCount == 0)
        {
            if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor ||
                Application.platform == RuntimePlatform.WP8Player || Application.platform == RuntimePlatform.WSAPlayerARM || Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86)
            {
                if (Input.GetAxis("Mouse ScrollWheel") != 0)
                {
                    // Scroll zoom moves along the view direction: a scroll of 0.1 with ZoomSpeed 8
                    // is 800 units. The clamp receives the direction, so a height limit is met on
                    // the same line.
                    Vector3 direction = transform.forward * ZoomSpeed * Input.GetAxis("Mouse ScrollWheel") * 1000;
                    Vector3 position = transform.position + direction;
                    transform.position = CheckPosition(position, direction);
                    Messenger.Broadcast("CAMERAL_STRETCH");
                }

                if (Input.GetMouseButton(0) && isDragCameraEnable)
                {
                    // The drag runs before the sample is queued, and samples are skipped while a
                    // building is held.
                    CheckDragForMouse(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                    if (Common.Base.Singleton<BuildingEditor>.GetInstance().GetCurHoldBuilding() == null)
                    {
                        DragMouseInfo data = new DragMouseInfo();
                        data.Position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                        data.DeltaTime = Time.deltaTime;
                        mInertiaMoveLastFrameMousePositions.Enqueue(data);
                        if (mInertiaMoveLastFrameMousePositions.Count > mInertiaMoveMaxCount)
                        {
                            mInertiaMoveLastFrameMousePositions.Dequeue();
                        }
                    }
                }
                else
                {
                    startDragForMouse = false;
                    mCameraIsMovingByDragForMouse = false;
                }
                if (Input.GetMouseButtonUp(0))
                {
                    // The same fling estimate as the touch release, after which the building-drag
                    // flag is cleared for the next press.
                    if (!mBuildingDragInCurClick && mInertiaMoveLastFrameMousePositions.Count > 0)
                    {
                        Vector3 planePos1 = GetPlanePoint(mInertiaMoveLastFrameMousePositions.Dequeue().Position);
                        float deltaTime = Time.deltaTime;
                        while (mInertiaMoveLastFrameMousePositions.Count > 0)
                        {
                            deltaTime += mInertiaMoveLastFrameMousePositions.Dequeue().DeltaTime;
                        }
                        if (deltaTime > 0)
                        {
                            mInertiaMove = true;
                            Vector3 planePos2 = GetPlanePoint(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                            mInertiaMoveSpeed = (planePos1 - planePos2).magnitude / deltaTime / 1000f;
                            mInertiaMoveDirection = planePos1 - planePos2;
                        }
                    }
                    mBuildingDragInCurClick = false;
                }
            }
        }
    }

    /// <summary>
    /// Starts the timed pan toward args unless the scene cannot focus or a pan was already
    /// requested; the request flag is not cleared afterwards. FocusTargetPos also waits until the
    /// main building position is known, because that position is the pan's start point.
    /// </summary>
    void OnInitCameraFocusPos(Vector3 args)
    {
        if (!CameraCanFocusForScene())
        {
            return;
        }
        if (mCanFocusTargetPos)
        {
            return;
        }
        mCameraFocusPos = args;
        mBeginFocusTime = Time.time;
        mCanFocusTargetPos = true;
    }

    void OnCameraMoveEndForGuideEnterFightScene()
    {
        // Invoke finds the method by its name string, so renaming
        // DelayWhenCameraMoveEndForEnterGuideFightScene breaks this call without a compile error.
        Invoke("DelayWhenCameraMoveEndForEnterGuideFightScene", 0.5f);
    }

    void DelayWhenCameraMoveEndForEnterGuideFightScene()
    {
        // Moves the guide to step 100 of FirstFight and shows that step's word canvas.
        Common.Base.Singleton<UserGuideManager>.GetInstance().SetGuideStepInfo(GuideGroupEnum.FirstFight, 100);
        Common.Base.Singleton<UserGuideManager>.GetInstance().CreateGuideWordCanvas(Common.Base.Singleton<UserGuideManager>.GetInstance().GetGuideStepInfo());
    }
    void OnCameraMoveEndForEnterSceneInGuideFignt()
    {
        Messenger.Broadcast<bool>("NOTIFY_PAUSE", true);
    }

    /// <summary>
    /// Reacts to the main building's position: defense fights snap and then tween to frame it,
    /// while other scenes record it and start either the dolly or the focus pan, at most once.
    /// </summary>
    void OnCreateMainBuilding(Vector3 args)
    {
        if (Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Fight)
        {
            if (Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE || 
				Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE || 
				Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
            {
                // forward · (y / forward.y) has the slant distance from camera to ground as its
                // length; e.g. height 3000 at a 45° pitch (forward.y ≈ −0.707) gives about 4243.
                Vector3 curPos = gameObject.transform.forward * gameObject.transform.position.y / gameObject.transform.forward.y;
                Vector3 newPos = args + gameObject.transform.forward * -1f * curPos.magnitude;
                // The camera first snaps to frame the building at its current height, then tweens
                // to the same framing at mCameraMaxY over one second.
                gameObject.transform.position = newPos;

                curPos  = gameObject.transform.forward * mCameraMaxY / gameObject.transform.forward.y;
                Vector3 cameraNewPos = args + gameObject.transform.forward * -1f * curPos.magnitude;
                gameObject.transform.DOMove(cameraNewPos, 1.0f, false);
                return;
            }
        }
        if (mCanMoveTowardMainBuilding)
        {
            return;
        }
        // The building position becomes the start point of both the dolly and the focus pan, and
        // it also unlocks FocusTargetPos.
        mMainBuildingPosInited = true;
        mMainBuildingPosition = args;
        mBeginMoveTime = Time.time;
        // Scenes that cannot focus get the dolly toward the building; scenes that can focus get a
        // pan to a fixed fight point, but only in the listed modes, and other modes get no
        // scripted move.
        if (!CameraCanFocusForScene())
        {
            mCanMoveTowardMainBuilding = true;
        }
        else
        {
            if (Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_PVP ||
                Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVP_ATTACK ||
                Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FRIENDS_BATTLE ||
                Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FIGHT_BACK_PVP ||
                Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_ATTACK_PVP ||
                Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE ||
                Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_SELF ||
				Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
				Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
            {
                // The focus point lies on the ground (y = 0) at the configured fight coordinates.
                Vector3 focusPos = new Vector3(Common.Base.Singleton<GlobalConfig>.GetInstance().CameraFocusXPositionForFight,
                    0f, Common.Base.Singleton<GlobalConfig>.GetInstance().CameraFocusZPositionForFight);
                OnInitCameraFocusPos(focusPos);
            }
        }
    }

    /// <summary>
    /// False for the main scene and for scouting and replay modes; OnCreateMainBuilding gives those
    /// scenes the dolly instead of the focus pan.
    /// </summary>
    bool CameraCanFocusForScene()
    {
        if (Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Main ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVE ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVE_DETECT ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVP_DETECT || 
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_DETECT_PVE ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPLORE_HAR_DETECT ||
            // PVP
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVP ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FIGHT_VIDEO_REPLAY ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FIGHT_PVE_VIDEO_REPLAY ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_FIGHT_PVE_VIDEO_REPLAY ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_FIGHT_PVP_VIDEO_REPLAY ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_FROM_RANK ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPEDITION_DETECT)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Pans at a constant height from framing the main building to framing mCameraFocusPos over
    /// TotalMoveTime seconds; it returns true on every frame that it moves the camera, including
    /// the last.
    /// </summary>
    bool FocusTargetPos()
    {
        if (Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance() != null)
        {
            if (Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Fight)
            {
                // Defense fights skip this pan; OnCreateMainBuilding frames the building for them
                // with a tween.
                if (Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE ||
					Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
					Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
                {
                    return false;
                }
            }
        }
        if (mFocusTargetPosEnd || !mCanFocusTargetPos || !mMainBuildingPosInited)
        {
            return false;
        }

        // t1 is the slant distance from the camera down to y = 0 along the view line; moving a
        // ground point back by t1 gives the camera position that centers that point at the current
        // height.
        float t1 = Camera.main.transform.position.y / (Camera.main.transform.forward * -1).normalized.y;
        Vector3 cameraFocusCameraPosition   = mCameraFocusPos + (Camera.main.transform.forward * -1).normalized * t1;
        Vector3 mainBuildingCameraPosition  = mMainBuildingPosition + (Camera.main.transform.forward * -1).normalized * t1;
        if (Time.time - mBeginFocusTime >= TotalMoveTime)
        {
            gameObject.transform.position = cameraFocusCameraPosition;
            
            Messenger.Broadcast("NOTIFY_FIGHT_CAMERA_MOVE_OVER");
        }
        else
        {
            // Linear interpolation by elapsed fraction: with TotalMoveTime 3 and 1.5 s elapsed,
            // the camera is halfway between the two framings.
            Vector3 curCameraPosition = mainBuildingCameraPosition + (Time.time - mBeginFocusTime) / TotalMoveTime * (cameraFocusCameraPosition - mainBuildingCameraPosition).magnitude * (cameraFocusCameraPosition - mainBuildingCameraPosition).normalized;
            gameObject.transform.position = curCameraPosition;
        }
        Messenger.Broadcast<object>("CAMERADRAG", gameObject);
        // Completion runs once, because mFocusTargetPosEnd makes later calls return false; the
        // land drag state is reset only when no pointer is down.
        if (Time.time - mBeginFocusTime >= TotalMoveTime)
        {
            mFocusTargetPosEnd = true;
            if (Util.IsOnTouchDevice() || Application.platform == RuntimePlatform.WP8Player || Application.platform == RuntimePlatform.WSAPlayerARM || Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86)
            {
                if (Input.touchCount == 0)
                {
                    Land.SetLandDraged(false);
                }
            }
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor ||
                Application.platform == RuntimePlatform.WP8Player || Application.platform == RuntimePlatform.WSAPlayerARM || Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86)
            {
                if (!Input.GetMouseButton(0))
                {
                    Land.SetLandDraged(false);
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Dollies toward the main building along the view line, from MoveMaxDistance back to
    /// MoveMinDistance over TotalMoveTime; e.g. 15000 and 5000 over 3 s put the camera 10000 units
    /// back at 1.5 s. These positions are not passed through CheckPosition.
    /// </summary>
    bool MoveTowardMainBuilding()
    {
        if (mMoveTowardMainBuildingEnd || !mCanMoveTowardMainBuilding)
        {
            return false;
        }
        // On timeout it returns false, so input is handled in the same frame.
        if (Time.time - mBeginMoveTime > TotalMoveTime)
        {
            mMoveTowardMainBuildingEnd = true;
            Land.SetLandDraged(false);
            return false;
        }
        Vector3 curCameraPosition = mMainBuildingPosition + UnityEngine.Camera.main.transform.forward * -1 * MoveMinDistance +
            (1 - (Time.time - mBeginMoveTime) / TotalMoveTime) * (MoveMaxDistance - MoveMinDistance) * UnityEngine.Camera.main.transform.forward * -1;
        // Stops early once the next position would be at or below the minimum height; the camera
        // keeps its previous position.
        if (curCameraPosition.y <= mCameraMinY)
        {
            mMoveTowardMainBuildingEnd = true;
            Land.SetLandDraged(false);
            return false;
        }
        gameObject.transform.position = curCameraPosition;
        Messenger.Broadcast("CAMERAL_STRETCH");
        return true;
    }

    /// <summary>
    /// One-finger pan using ground-plane offsets, so the map point under the finger stays under it.
    /// </summary>
    void CheckDragForTouch(Vector2 pos)
    {
        // No camera drag while the selected building is the one being held.
        if (Common.Base.Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() != null && Common.Base.Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() == Common.Base.Singleton<BuildingEditor>.GetInstance().GetCurHoldBuilding())
        {
            return;
        }
        // The first call only anchors; SetStartDrag(false) forces a new anchor on the next call.
        if (!startDragForTouch)
        {
            mLastFrameMousePosition = pos;
            mLastFrameCameraPosition = transform.position;
            startDragForTouch = true;
        }
        else
        {
            Vector3 preMousePlanePosition = GetPlanePoint(mLastFrameMousePosition);
            Vector3 curMousePlanePosition = GetPlanePoint(pos);
            Vector3 worldOffset = preMousePlanePosition - curMousePlanePosition;
            // Until the offset from the press point passes the dead zone, the anchor stays at the
            // press; crossing it zeroes the offset so the camera does not jump by the dead-zone
            // distance.
            if (worldOffset.sqrMagnitude > kMinMoveOffset && !mCameraIsMovingByDragForTouch)
            {
                mCameraIsMovingByDragForTouch = true;
                mLastFrameCameraPosition = transform.position;
                worldOffset = Vector3.zero;
            }
            if (mCameraIsMovingByDragForTouch)
            {
                // Each moving frame adds the offset to the last position, clamps the result, and
                // rebases both anchors.
                Vector3 curPosition = mLastFrameCameraPosition + worldOffset;
                transform.position = CheckPosition(curPosition, Vector3.zero);
                mLastFrameMousePosition = pos;
                mLastFrameCameraPosition = transform.position;
                Messenger.Broadcast<object>("CAMERADRAG", gameObject);
            }
        }
    }

    /// <summary>
    /// Mouse version of CheckDragForTouch, with its own start and moving flags but the same anchor
    /// fields.
    /// </summary>
    void CheckDragForMouse(Vector2 pos)
    {
        if (Common.Base.Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() != null && Common.Base.Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() == Common.Base.Singleton<BuildingEditor>.GetInstance().GetCurHoldBuilding())
        {
            return;
        }
        if (!startDragForMouse)
        {
            mLastFrameMousePosition = pos;
            mLastFrameCameraPosition = transform.position;
            startDragForMouse = true;
        }
        else
        {
            Vector3 preMousePlanePosition = GetPlanePoint(mLastFrameMousePosition);
            Vector3 curMousePlanePosition = GetPlanePoint(pos);
            Vector3 worldOffset = preMousePlanePosition - curMousePlanePosition;
            if (worldOffset.sqrMagnitude > kMinMoveOffset && !mCameraIsMovingByDragForMouse)
            {
                mCameraIsMovingByDragForMouse = true;
                mLastFrameCameraPosition = transform.position;
                worldOffset = Vector3.zero;
            }
            if (mCameraIsMovingByDragForMouse)
            {
                Vector3 curPosition = mLastFrameCameraPosition + worldOffset;
                transform.position = CheckPosition(curPosition, Vector3.zero);
                mLastFrameMousePosition = pos;
                mLastFrameCameraPosition = transform.position;
                Messenger.Broadcast<object>("CAMERADRAG", gameObject);
            }
        }
    }

    private Vector3 GetPlanePoint(Vector2 mousePos)
    {
        // Unprojects the screen point at the near plane and follows the ray from this transform
        // through it down to y = 0; e.g. a camera at y 3000 with a ray y of −0.6 meets the ground
        // after 5000 units. The ray has to point downward for the point to lie in front of the
        // camera.
        Vector3 worldVector      = Common.Base.MonoSceneSingleton<MainCamera>.GetInstance().GetCamera().ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y, Common.Base.MonoSceneSingleton<MainCamera>.GetInstance().GetCamera().nearClipPlane));
        Vector3 finalDirection  = (worldVector - transform.position).normalized;
        float height            = -transform.position.y / finalDirection.y;
        return transform.position + finalDirection * height;
    }

    /// <summary>
    /// Returns the change in squared finger spread since the last pinch frame, or 0 when there is
    /// no last frame.
    /// </summary>
    private float GetDistance(Vector2 pos1, Vector2 pos2)
    {
        if (lastTouchPos1 == Vector2.zero && lastTouchPos2 == Vector2.zero)
        {
            return 0;
        }
        Vector2 curdir = pos2 - pos1;
        Vector2 lastdir = (lastTouchPos2 - lastTouchPos1);
		return curdir.sqrMagnitude - lastdir.sqrMagnitude;
    }

    /// <summary>
    /// Passing false makes the next touch or mouse drag re-anchor instead of continuing from old
    /// anchors.
    /// </summary>
    public void SetStartDrag(bool bStartDrag)
    {
        startDragForTouch = bStartDrag;
        startDragForMouse = bStartDrag;
    }

    /// <summary>
    /// Two-finger pan: the same ground-offset method as the one-pointer drag, but anchored on the
    /// finger midpoint and with no dead zone.
    /// </summary>
    private void CheckDrag(Vector2 touch1, Vector2 touch2, Vector3 direction)
    {
        if (!mStartDragOfTouch)
        {
            mStartDragOfTouch = true;
            mLastFrameMiddlePositionOfTouch = (touch1 + touch2) / 2f;
            mLastFrameCameraPositionOfTouch = transform.position;
        }
        else
        {
            Vector3 preCenterTouchPlanePosition = GetPlanePoint(mLastFrameMiddlePositionOfTouch);
            Vector3 curCenterTouchPlanePosition = GetPlanePoint((touch1 + touch2) / 2f);
            Vector3 worldOffset = preCenterTouchPlanePosition - curCenterTouchPlanePosition;
            transform.position = CheckPosition(mLastFrameCameraPositionOfTouch + worldOffset, direction);
            mLastFrameMiddlePositionOfTouch = (touch1 + touch2) / 2f;
            mLastFrameCameraPositionOfTouch = transform.position;
        }
    }

    /// <summary>
    /// 针对可视范围校准位置，并且返回校准后的位置
    /// </summary>
    /// <param name="position"></param>
    /// <returns></returns>
    private Vector3 CheckPosition(Vector3 position, Vector3 direction)
    {
        // Height is clamped first: with a direction the position slides along that line to the
        // limit, and with Vector3.zero only y is changed.
        if (position.y > mCameraMaxY)
        {
            if (direction != Vector3.zero)
            {
                position = MapCameraController.GetPositionInLine(position, position + direction, mCameraMaxY);
            }
            else
            {
                position.y = mCameraMaxY;
            }
        }
        else if (position.y < mCameraMinY)
        {
            if (direction != Vector3.zero)
            {
                position = MapCameraController.GetPositionInLine(position, position + direction, mCameraMinY);
            }
            else
            {
                position.y = mCameraMinY;
            }
        }
        // Horizontal ground distances from the camera to where the bottom and top edges of the
        // view meet y = 0; lateralDisOffset is the half-width of the view at its far edge.
        float downDisOffset = position.y * Mathf.Tan(Mathf.PI * 0.5f - mCameraRotationRad - mHalfFOV);
        float upDisOffset = position.y * Mathf.Tan(Mathf.PI * 0.5f - mCameraRotationRad + mHalfFOV);
        float lateralDisOffset = Common.Base.MonoSceneSingleton<MainCamera>.GetInstance().GetCamera().aspect * upDisOffset / Mathf.Sin(Mathf.PI * 0.5f - mCameraRotationRad + mHalfFOV) * Mathf.Sin(mHalfFOV);
        Vector3 topCenterPoint = position + mLocalViewForward * upDisOffset;
        topCenterPoint.y = 0;
        // If the far-center point is past the far edge P2–P3, the camera shifts so that point
        // lands on the edge. The near-center point is checked against P1–P0 only otherwise, so one
        // call corrects at most one of the two.
        if (Vector3.Dot(Vector3.Cross(topCenterPoint - mViewableAreaP2, mViewableAreaP3 - mViewableAreaP2), Vector3.up) < 0)
        {
            Vector3 intersectionPoint = CalculateIntersectionPoint(mViewableAreaP2, mViewableAreaP3, topCenterPoint, mLocalViewForward);
            position += intersectionPoint - topCenterPoint;
        }
        else
        {
            topCenterPoint = position + mLocalViewForward * downDisOffset;
            topCenterPoint.y = 0;
            if (Vector3.Dot(Vector3.Cross(topCenterPoint - mViewableAreaP1, mViewableAreaP0 - mViewableAreaP1), Vector3.up) > 0)
            {
                Vector3 intersectionPoint = CalculateIntersectionPoint(mViewableAreaP1, mViewableAreaP0, topCenterPoint, mLocalViewForward);
                position += intersectionPoint - topCenterPoint;
            }
        }
        // The same test sideways: a point offset to the right at the far distance is checked
        // against the right edge P1–P2. Otherwise a point offset to the left and back by the far
        // distance is checked against the left edge P0–P3.
        topCenterPoint = position + mLocalViewForward * upDisOffset - mLocalViewLeft * lateralDisOffset;
        topCenterPoint.y = 0;
        if (Vector3.Dot(Vector3.Cross(topCenterPoint - mViewableAreaP1, mViewableAreaP2 - mViewableAreaP1), Vector3.up) < 0)
        {
            Vector3 intersectionPoint = CalculateIntersectionPoint(mViewableAreaP1, mViewableAreaP2, topCenterPoint, mLocalViewLeft);
            position += intersectionPoint - topCenterPoint;
        }
        else
        {
            topCenterPoint = position - mLocalViewForward * upDisOffset + mLocalViewLeft * lateralDisOffset;
            topCenterPoint.y = 0;
            if (Vector3.Dot(Vector3.Cross(topCenterPoint - mViewableAreaP0,mViewableAreaP3 - mViewableAreaP0), Vector3.up) > 0)
            {
                Vector3 intersectionPoint = CalculateIntersectionPoint(mViewableAreaP0, mViewableAreaP3, topCenterPoint, mLocalViewLeft);
                position += intersectionPoint - topCenterPoint;
            }
        }
        return position;
    }

    /// <summary>
    /// 根据地图的左右上下距离 和 镜头旋转角度 计算这个可视区域的四个顶点坐标
    /// </summary>
    private void CalculateViewableArea()
    {
        // The area is centered on the scene grid plane's position.
        GameObject map = Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneGridPlane().gameObject;
        if (map == null)
        {
            return;
        }
        // Only the camera yaw is used, so the rectangle is aligned with the view direction, not
        // with the world axes.
        mLocalViewForward = Quaternion.Euler(0, gameObject.transform.eulerAngles.y, 0) * Vector3.forward;
        mLocalViewLeft = Vector3.Cross(mLocalViewForward, Vector3.up);
        // Each corner is the map center moved along forward by the up or down distance and
        // sideways by the left or right distance, then flattened to y = 0.
        mViewableAreaP0 = map.transform.position - mLocalViewForward * mDownDistanceFromMapCenter + mLocalViewLeft * mLeftDistanceFromMapCenter;
        mViewableAreaP1 = map.transform.position - mLocalViewForward * mDownDistanceFromMapCenter - mLocalViewLeft * mRightDistanceFromMapCenter;
        mViewableAreaP2 = map.transform.position + mLocalViewForward * mUpDistanceFromMapCenter - mLocalViewLeft * mRightDistanceFromMapCenter;
        mViewableAreaP3 = map.transform.position + mLocalViewForward * mUpDistanceFromMapCenter + mLocalViewLeft * mLeftDistanceFromMapCenter;
        mViewableAreaP0.y = 0;
        mViewableAreaP1.y = 0;
        mViewableAreaP2.y = 0;
        mViewableAreaP3.y = 0;
    }

    /// <summary>
    /// Intersects two ground lines written as z = m·x + b: the edge through p1 and p2, and the line
    /// through p3 along v. Each slope is the tangent of the unsigned angle to world X; e.g. edge
    /// (0,0,0)–(10,0,10) gives m 1 and b 0, and p3 (0,0,5) with v along X gives m 0 and b 5, so x =
    /// 5 and the result is (5, 0, 5).
    /// </summary>
    private Vector3 CalculateIntersectionPoint(Vector3 p1, Vector3 p2, Vector3 p3, Vector3 v)
    {
        float slopeRate = Mathf.Tan(Vector3.Angle(p2 - p1, Vector3.right) * Mathf.Deg2Rad);
        float slopeRateByCenterView = Mathf.Tan(Vector3.Angle(v, Vector3.right) * Mathf.Deg2Rad);
        float bias = p1.z - slopeRate * p1.x;
        float otherBias = p3.z - slopeRateByCenterView * p3.x;
        float x = (otherBias - bias) / (slopeRate - slopeRateByCenterView);
        return new Vector3(x, 0, slopeRate * x + bias);
    }

    private void InertiaMove()
    {
        // Quadratic slowdown: at speed 30 with a 0.02 s frame, (100 + 60)·2 + 1.5 = 321.5, times
        // 0.02 ≈ 6.4, so the speed drops to about 23.6.
        mInertiaMoveSpeed += Time.deltaTime * ((Mathf.Pow(mInertiaMoveSpeed, 2) / 9 + mInertiaMoveSpeed * 2) * 2 + 1.5f) * -1f;
        // At zero the glide ends, its samples are cleared and the land drag state is reset.
        if (mInertiaMoveSpeed <= 0)
        {
            mInertiaMove = false;
            mInertiaMoveLastFrameMousePositions.Clear();
            Land.SetLandDraged(false);
            return;
        }
        // Moves by speed × frame time × the unnormalized direction, clamped to the area.
        Vector3 curPosition = gameObject.transform.position + Time.deltaTime * mInertiaMoveSpeed * mInertiaMoveDirection;
        transform.position = CheckPosition(curPosition, Vector3.zero);
        Messenger.Broadcast<object>("CAMERADRAG", gameObject);
    }

    /// <summary>
    /// Moves Camera.main at a constant speed toward the position that frames the guide target at
    /// the current height, then finishes the guide step.
    /// </summary>
    private void CameraAutoMoveForGuide()
    {
        float t1                = Camera.main.transform.position.y / (Camera.main.transform.forward * -1).normalized.y;
        Vector3 FocusCameraPos  = mTargetPosForGuide + (Camera.main.transform.forward * -1).normalized * t1;
        if (null != mMoveToTCallBack)
        {
            // When a callback was given, the target height is replaced by a fixed value.
            FocusCameraPos.Set(FocusCameraPos.x, 5417f, FocusCameraPos.z);
        }
        Vector3 curCameraPosition = Camera.main.transform.position + mMoveSpeedForGuide * Time.deltaTime * (FocusCameraPos - Camera.main.transform.position).normalized;
        
        // A negative dot product means this step would pass the target, so the move finishes
        // instead; the camera keeps its previous position on that frame.
        if (Vector3.Dot(FocusCameraPos - Camera.main.transform.position, FocusCameraPos - curCameraPosition) < 0)
        {
            // The end message is sent only if a guide step was set; a null guideID in
            // BeginCameraAutoMoveForGuide clears it.
            if(!mCurGuideID.ifClean())
            {                
                Messenger.Broadcast<GuideStepInfo, GameObject>("NOTIFY_CAMERA_AUTO_MOVE_END_GUIDE", mCurGuideID, mGuideTargetGo);
            }
            mCurGuideID.Clean();
            mGuideTargetGo = null;
            mAutoMoveForGuide = false;
            Land.SetLandDraged(false);
            if (null != mMoveToTCallBack)
            {
                // The callback runs after all auto-move state is cleared, so it may start a new
                // auto-move.
                mMoveToTCallBack();
            }
            return;
        }        
        // CAMERADRAG is broadcast before the position changes on this frame.
        Messenger.Broadcast<object>("CAMERADRAG", gameObject);
        Camera.main.transform.position = curCameraPosition;
    }

    /// <summary>
    /// targetGo must not be null; its position is flattened to y = 0 and then framed by
    /// CameraAutoMoveForGuide, which LateUpdate runs ahead of every other mode.
    /// </summary>
    public void BeginCameraAutoMoveForGuide(GameObject targetGo, float speed, GuideStepInfo guideID, Callback moveCallBack = null)
    {
        Common.Base.GLogger.Log("开始移动位置");
        mAutoMoveForGuide       = true;
        mGuideTargetGo          = targetGo;
        mTargetPosForGuide      = targetGo.transform.position;
        mTargetPosForGuide.y    = 0f;
        mMoveSpeedForGuide      = speed;

        if (null != guideID)
        {
            mCurGuideID.Group = guideID.Group;
            mCurGuideID.Step = guideID.Step;
        }
        else
        {
            mCurGuideID.Clean();
        }
        
        mMoveToTCallBack        = moveCallBack;
    }

    /// <summary>
    /// Records that a building drag happened during this press, which blocks the fling on release.
    /// </summary>
    private void OnBuildingDrag()
    {
        mBuildingDragInCurClick = true;
    }
}
