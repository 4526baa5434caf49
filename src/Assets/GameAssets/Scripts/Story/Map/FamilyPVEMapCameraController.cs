/*
 * Moves a map camera over a ground plane at y = 0 through mouse or one-finger drags, pinch or
 * scroll-wheel zoom, a decaying glide after release, and scripted moves toward a target object.
 * LateUpdate is the single per-frame entry. It stops when mCanMove is false, gives scripted moves
 * priority, then waits on guideToggle, then runs the glide, then touch input, and handles mouse
 * input only when no touch is down. Screen points go through GetPlanePoint so drag distances are
 * measured in world units on the plane, and most moves pass through CheckPosition, which clamps
 * height and keeps the viewed area inside the map bounds set up in Start. Movement is announced
 * with "CAMERADRAG" or "CAMERAL_STRETCH", and this component listens to both to kill running
 * tweens; listeners are added in Awake and removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Common.Base;

public class FamilyPVEMapCameraController : MonoBehaviour {

    /// <summary>
    /// True once a drag's first sample has been anchored; cleared whenever the matching drag input
    /// stops.
    /// </summary>
    private bool startDragForTouch = false;
    private bool startDragForMouse = false;

    /// <summary>
    /// Set only after a drag has passed the kMinMoveOffset threshold; until then the camera stays
    /// still.
    /// </summary>
    private bool mCameraIsMovingByDragForTouch = false;
    private bool mCameraIsMovingByDragForMouse = false;

    /// <summary>
    /// Set on mouse-down only when the pointer is not over UI (ExcludeUITraceForMapDrag entries
    /// excepted), cleared on mouse-up; both the single-touch and the mouse drag require it.
    /// </summary>
    private bool isDragCameraEnable = false;
    public float ZoomSpeed = 4f;

    /// <summary>
    /// The inspector value is lowered in Start so the viewed area can fit inside the map width and
    /// depth.
    /// </summary>
    public float MaxCameraHeight;
    public float MinCameraHeight;

    //地图ui的transform
    public Transform MapUITransform;
    //地图大小
    public FamilyPVEBigMap BigMapComponent;

    //相机视线偏向角度
    float mCameraRotationRad;

    //视野张角（垂直方向）
    float mHalfFOV;


    /// <summary>
    /// Finger positions from the previous pinch frame; both zero means no previous frame, so
    /// GetDistance returns 0.
    /// </summary>
    Vector2 lastTouchPos1 = Vector2.zero, lastTouchPos2 = Vector2.zero;

    #region 独立的相机拖拽功能

    //比较靠前先加进List里有利于先被检测
    public GameObject[] ExcludeUITraceForMapDrag = new GameObject[] { };

    #endregion

    #region 拖动相关

    bool startDragOfTouch = false;

    /// <summary>
    /// Static, so other code can tell a drag from a click: set when a drag actually moved the
    /// camera, reset on mouse-up or when no touch is down.
    /// </summary>
    public static bool IsDraggedInCurClick = false;

    Vector2 mLastFrameMiddlePositionOfTouch = Vector2.zero;
    Vector3 mLastFrameCameraPositionOfTouch = Vector3.zero;

    /// <summary>
    /// Compared with a squared world distance, so a drag must cover more than 30 plane units (sqrt
    /// 900) before the camera follows.
    /// </summary>
    float kMinMoveOffset = 900;

    private bool mInertiaMove = false;
    private float mInertiaMoveSpeed = 0;
    private Vector3 mInertiaMoveDirection = Vector2.zero;
    /// <summary>
    /// Last five pointer samples (position and frame time) of a drag; on release they give the
    /// glide speed and direction.
    /// </summary>
    private Queue<DragMouseInfo> mInertiaMoveLastFrameMousePositions = new Queue<DragMouseInfo>();
    private int mInertiaMoveMaxCount = 5;

    private bool mAutoMoveForGuide = false;
    private bool mAutoMoveForLog = false;
    private GameObject mGuideTargetGo = null;
    /// <summary>
    /// Copies the target position but keeps the camera's current height, so scripted moves are
    /// horizontal.
    /// </summary>
    private Vector3 mTargetPosForGuide = Vector3.zero;

    private bool guideToggle = true;
    private float mMoveSpeedForGuide = 0;

    /// <summary>
    /// When false, LateUpdate does nothing; within this class only Start sets it back to true.
    /// </summary>
    bool mCanMove = true;
    Callback mMoveToTargetCallback;


    /// <summary>
    /// Copy of the guide group and step; cleared once the arrival message has been sent.
    /// </summary>
    GuideStepInfo mCurGuideID = new GuideStepInfo();

    #endregion



    /// <summary>
    /// Vector3.one marks "no pinch anchor yet"; the first moving pinch frame replaces it with the
    /// ground point under the finger midpoint.
    /// </summary>
    Vector3 mPositionInMapTrace = new Vector3(1,1,1);

    #region 安卓、平板

    #endregion

    #region PC

    /// <summary>
    /// Drag anchor shared by the single-touch and mouse paths: pointer and camera position at the
    /// last applied frame.
    /// </summary>
    Vector2 mLastFrameMousePosition = Vector2.zero;
    Vector3 mLastFrameCameraPosition = Vector3.zero;

    #endregion

    private void Awake()
    {
        Messenger.AddListener("CAMERAL_STRETCH", OnCameraStretch);
        Messenger.AddListener<object>("CAMERADRAG", OnCameraDrag);
        Messenger.AddListener<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", OnGuideToggleChange);

        Messenger.AddListener<Vector3>("FAMILY_PVE_CRITICAL_POINT_CREATED", OnFamilyPveCriticalPointCreated);
    }



    // Use this for initialization
    void Start () {

        // Camera pitch and half the vertical field of view in radians; CheckPosition and the
        // height limits below depend on both.
        mCameraRotationRad = gameObject.transform.eulerAngles.x * Mathf.Deg2Rad;
        mHalfFOV = Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad;

        // Inverse of the limitX formula in CheckPosition: the height at which half the view width
        // at the far edge equals half the map width.
        MaxCameraHeight = Mathf.Min(MaxCameraHeight, (BigMapComponent.MapWidth / 2f / Camera.main.aspect / Mathf.Sin(mHalfFOV) * Mathf.Cos(Mathf.PI / 2 - mCameraRotationRad + mHalfFOV)));
        // Height at which the ground depth between the near and far edge rays, y times the
        // difference of their tangents, equals MapHeight.
        MaxCameraHeight = Mathf.Min(MaxCameraHeight, (BigMapComponent.MapHeight / (Mathf.Tan(Mathf.PI / 2 - mCameraRotationRad + mHalfFOV) - Mathf.Tan(Mathf.PI / 2 - mCameraRotationRad - mHalfFOV))));

        mCanMove = true;
    }
    
    /// <summary>
    /// Waits one frame, then tweens the camera over 1.2 s to a point at its current height from
    /// which it looks straight at tarPos. Since tempL = -(curY - tarY) / forward.y, tempTar.y =
    /// tarY + (curY - tarY) = curY. A target equal to Vector3.one is ignored. Each tween step is
    /// clamped, and any drag or zoom message kills the tween.
    /// </summary>
    IEnumerator MoveToTarPosWhenEnterScene(Vector3 tarPos)    {

        yield return null;
        if (tarPos !=  Vector3.one)
        {
            Vector3 curPos = gameObject.transform.position;
            float tempL = (curPos.y - tarPos.y) / gameObject.transform.forward.y * -1;
            Vector3 tempTar = tarPos + gameObject.transform.forward * -1 * tempL;

            gameObject.transform.DOMove(tempTar, 1.2f).
                Play().OnUpdate(OnCheckPositionWhenDoMove);
        }

        yield return null;
    }

    void OnCheckPositionWhenDoMove()
    {
        transform.position = CheckPosition(transform.position, Vector3.zero);
    }

    void DoMoveToTarget(TweenCallback cb)
    {
        // Freezes all LateUpdate handling; the callback argument is not used.
        mCanMove = false;
    }
    
    /// <summary>
    /// Returns position clamped so height stays within [MinCameraHeight, MaxCameraHeight] and the
    /// viewed area stays inside a map centred on the origin, spanning ±MapWidth/2 in x and
    /// ±MapHeight/2 in z. A non-zero direction makes a height clamp slide back along that movement
    /// line, so a zoom stays on its ray instead of only dropping y.
    /// </summary>
    private Vector3 CheckPosition(Vector3 position, Vector3 direction)
    {
        if (position.y > MaxCameraHeight)
        {

            if (direction != Vector3.zero)
            {
                position = MapCameraController.GetPositionInLine(position, position + direction, MaxCameraHeight);
            }
            else
            {
                position.y = MaxCameraHeight;
            }
        }
        else if (position.y < MinCameraHeight)
        {
            if (direction != Vector3.zero)
            {
                position = MapCameraController.GetPositionInLine(position, position + direction, MinCameraHeight);
            }
            else
            {
                position.y = MinCameraHeight;
            }
        }

        // Lowest z at which the near edge ray still meets the ground at or above -MapHeight/2;
        // when this bound applies, the far bound is not checked.
        float limitZ = -1 * (BigMapComponent.MapHeight / 2 + position.y * Mathf.Tan(Mathf.PI / 2 - mCameraRotationRad - mHalfFOV));

        if (position.z < limitZ)
        {
            position.z = limitZ;
        }
        else
        {
            // Highest z at which the far edge ray meets the ground at or below MapHeight/2.
            limitZ = BigMapComponent.MapHeight / 2 - position.y * Mathf.Tan(Mathf.PI / 2 - mCameraRotationRad + mHalfFOV);
            if(position.z > limitZ)
            {
                position.z = limitZ;
            }
        }

        // Half the view width on the ground at the far edge. For example, with MapWidth 100 and
        // limitX 20, x is clamped to [-30, 30].
        float limitX = Camera.main.aspect * (position.y / Mathf.Cos(Mathf.PI / 2 - mCameraRotationRad + mHalfFOV) * Mathf.Sin(mHalfFOV));

        if (position.x - limitX < -1 * BigMapComponent.MapWidth / 2f)
        {
            position.x = -1 * BigMapComponent.MapWidth / 2f + limitX;
        }
        else if (position.x + limitX > BigMapComponent.MapWidth / 2f)
        {
            position.x = BigMapComponent.MapWidth / 2f - limitX;
        }

        return position;
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("CAMERAL_STRETCH", OnCameraStretch);
        Messenger.RemoveListener<object>("CAMERADRAG", OnCameraDrag);
        Messenger.RemoveListener<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", OnGuideToggleChange);

        Messenger.RemoveListener<Vector3>("FAMILY_PVE_CRITICAL_POINT_CREATED", OnFamilyPveCriticalPointCreated);
    }

    void OnFamilyPveCriticalPointCreated(Vector3 pos)
    {
        // Moves the camera to a newly created point only outside a guide and when no guide is
        // about to start on entering the map.
        if (Singleton<UserGuideManager>.GetInstance().IfNotInGuide() && 
            !Singleton<UserGuideManager>.GetInstance().IfGoingToExcuteGuideWhenIntoMap())
        {
            StartCoroutine(MoveToTarPosWhenEnterScene(pos));
        }
    }

    private void OnGuideToggleChange(bool arg1)
    {
        guideToggle = arg1;
    }

    /// <summary>
    /// 获取两点之间 y = specY 的平面上的点
    /// </summary>
    public static Vector3 GetPositionInLine(Vector3 p1, Vector3 p2, float y)
    {
        // Interpolates between p1 and p2 where the line crosses height y. For example, p1.y = 10,
        // p2.y = 20 and y = 15 give scale 0.5, the midpoint. When both points share a height it
        // returns Vector3.zero.
        Vector3 tempPos = Vector3.zero;
        tempPos.y = y;
        if (p2.y == p1.y) return Vector3.zero;
        float scale = (y - p1.y) / (p2.y - p1.y);
        tempPos.x = scale * (p2.x - p1.x) + p1.x;
        tempPos.z = scale * (p2.z - p1.z) + p1.z;
        return tempPos;
    }

    /// <summary>
    /// 摄像机自动移动，到达后广播NOTIFY_CAMERA_AUTO_MOVE_END_GUIDE并触发回调
    /// </summary>
    public void BeginCameraAutoMoveForGuide(GameObject targetGo, float speed, GuideStepInfo guideID, Callback callback = null)
    {
        // LateUpdate runs the move each frame until it arrives; this moves Camera.main, not this
        // transform. A null guideID leaves the stored guide step unchanged.
        mAutoMoveForGuide = true;

        mGuideTargetGo = targetGo;
        mTargetPosForGuide = targetGo.transform.position;
        mTargetPosForGuide.y = Camera.main.transform.position.y;
        mMoveSpeedForGuide = speed;
        if(guideID != null)
        {
            mCurGuideID.Group = guideID.Group;
            mCurGuideID.Step = guideID.Step;
        }
        mMoveToTargetCallback = callback;
    }

    public void BeginCameraAutoMoveForLog(GameObject targetGo, float speed)
    {
        mAutoMoveForLog = true;

        mGuideTargetGo = targetGo;
        mTargetPosForGuide = targetGo.transform.position;
        mTargetPosForGuide.y = Camera.main.transform.position.y;
        mMoveSpeedForGuide = speed;

    }

    /// <summary>
    /// Arrival means closer than 10 units. The guide message is sent only when a step is stored,
    /// then the callback runs once and is cleared. Otherwise MoveTowards advances a fixed speed per
    /// frame, not scaled by frame time.
    /// </summary>
    private void CameraAutoMoveForGuide()
    {
        if(Vector3.Distance(mTargetPosForGuide, Camera.main.transform.position) < 10)
        {
            // 引导移动的回调
            if (!mCurGuideID.ifClean())
            {
                Messenger.Broadcast<GuideStepInfo, GameObject>("NOTIFY_CAMERA_AUTO_MOVE_END_GUIDE", mCurGuideID, mGuideTargetGo);
                mCurGuideID.Clean();
            }

            mGuideTargetGo = null;
            mAutoMoveForGuide = false;
            if (mMoveToTargetCallback != null)
            {
                mMoveToTargetCallback();
                mMoveToTargetCallback = null;
            }
        }
        else
        {
            Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, mTargetPosForGuide, mMoveSpeedForGuide);

            // Also reaches this class's own OnCameraDrag, killing any running tween each step.
            Messenger.Broadcast<object>("CAMERADRAG", gameObject);
        }
    }


    private void CameraAutoMoveForLog()
    {
        // Same arrival test as the guide move, but it sends no message or callback and clamps the
        // final position through CheckPosition.
        if(Vector3.Distance(mTargetPosForGuide, Camera.main.transform.position) < 10)
        {
            mGuideTargetGo = null;
            mAutoMoveForLog = false;
            OnCheckPositionWhenDoMove();
        }
        else
        {
            Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, mTargetPosForGuide, mMoveSpeedForGuide);
            Messenger.Broadcast<object>("CAMERADRAG", gameObject);
        }
    }


    // Update is called once per frame
    void LateUpdate () {

        if (!mCanMove) return;
        if (mAutoMoveForGuide)
        {
            CameraAutoMoveForGuide();
            return;
        }
        else if (mAutoMoveForLog)
        {
            CameraAutoMoveForLog();
            return;
        }
        // A false toggle blocks input only; scripted moves above still run.
        if (!guideToggle) return;

        if (Input.GetMouseButtonDown(0))
        {
            if (!Util.IsPointerOverUIObjectWithExclude(Input.mousePosition, ExcludeUITraceForMapDrag))
            {
                isDragCameraEnable = true;

                // 重置一切干扰项
                mInertiaMove = false;
                // A fresh press on the map cancels any glide and discards old samples.
                mInertiaMoveLastFrameMousePositions.Clear();
            }
        }

        if(Input.GetMouseButtonUp(0))
        {
            isDragCameraEnable = false;
        }


        if (Input.GetMouseButtonUp(0) || Input.touchCount == 0)
        {
            IsDraggedInCurClick = false;
        }

        // While gliding, input handling is skipped for the frame.
        if (mInertiaMove)
        {
            InertiaMove();
            return;
        }

        // 安卓、平板，移动端上其他的不管对不对都加上吧（目前PC调试方便）
        if (Util.IsOnTouchDevice() || Application.platform == RuntimePlatform.WP8Player || Application.platform == RuntimePlatform.WSAPlayerARM
            || Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86)
        {
            if (Input.touchCount > 0)
            {
                mInertiaMove = false;
            }
            else
            {
                IsDraggedInCurClick = false;
            }

            // Pinch: the camera moves along the line toward the anchored ground point by the
            // change in squared finger separation times 0.0003 * ZoomSpeed. For example, a spread
            // from 100 to 110 px gives 12100 - 10000 = 2100, and 2100 * 0.0003 * 4 = 2.52 units
            // closer. That step is not clamped here; CheckDrag clamps it only on later frames.
            if (Input.touchCount > 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
                {

                    if (mPositionInMapTrace == Vector3.one)
                    {
                        Touch touch = Input.GetTouch(0);
                        Vector2 mid_point = (touch.position + Input.GetTouch(1).position) / 2;
                        Vector3 mid_pos_near = Camera.main.ScreenToWorldPoint(new Vector3(mid_point.x, mid_point.y, Camera.main.nearClipPlane));
                        mPositionInMapTrace = GetPositionInLine(mid_pos_near, gameObject.transform.position, 0);
                    }

                    Touch t1 = Input.GetTouch(0);
                    Vector2 t1pos = t1.position;
                    Touch t2 = Input.GetTouch(1);
                    Vector2 t2pos = t2.position;
                    float distance = GetDistance(t1pos, t2pos);
                    Vector3 centerPoint = mPositionInMapTrace - gameObject.transform.position;
                    Vector3 pos2 = gameObject.transform.position + centerPoint.normalized * distance * 0.0003f * ZoomSpeed;
                    transform.position = pos2;
                    // Makes the pan in CheckDrag start from the zoomed position rather than the
                    // old one.
                    mLastFrameCameraPositionOfTouch = pos2;

                    CheckDrag(t1pos, t2pos, centerPoint);
                    lastTouchPos1 = Input.GetTouch(0).position;
                    lastTouchPos2 = Input.GetTouch(1).position;

                    Messenger.Broadcast("CAMERAL_STRETCH");
                }
                else
                {
                    // No finger moved: forget the previous separation and anchor so the next pinch
                    // starts fresh.
                    lastTouchPos1 = Vector2.zero;
                    lastTouchPos2 = Vector2.zero;
                    mPositionInMapTrace = Vector3.one;
                }

                // Two fingers end any single-finger drag and drop glide samples so lifting one
                // finger cannot start a glide.
                startDragForTouch = false;
                mCameraIsMovingByDragForTouch = false;
                mInertiaMoveLastFrameMousePositions.Clear();
            }
            else 
            {
                if(Input.touchCount == 1)
                {
                    Touch touch = Input.GetTouch(0);

                    if (touch.phase != TouchPhase.Ended)
                    {
                        DragMouseInfo infoNode = new DragMouseInfo();
                        infoNode.DeltaTime = Time.deltaTime;
                        infoNode.Position = Input.GetTouch(0).position;

                        mInertiaMoveLastFrameMousePositions.Enqueue(infoNode);
                        if (mInertiaMoveLastFrameMousePositions.Count > mInertiaMoveMaxCount)
                        {
                            mInertiaMoveLastFrameMousePositions.Dequeue();
                        }
                    }
                    else if (mInertiaMoveLastFrameMousePositions.Count > 0)
                    {
                        // 惯性移动
                        Vector3 curPosition = GetPlanePoint(mInertiaMoveLastFrameMousePositions.Dequeue().Position);
                        // On release the oldest stored sample and the summed frame times set the
                        // glide. prePosition comes from Input.mousePosition, and the direction
                        // points from it toward that older sample, opposite to the finger's
                        // travel, matching how dragging moves the camera.
                        float dt = Time.deltaTime;
                        while (mInertiaMoveLastFrameMousePositions.Count > 0)
                        {
                            dt += mInertiaMoveLastFrameMousePositions.Dequeue().DeltaTime;
                        }

                        if (dt > 0)
                        {
                            mInertiaMove = true;
                            Vector3 prePosition = GetPlanePoint(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                            // For example, a 100-unit plane distance over 0.1 s gives 100 / 0.1 /
                            // 250 = 4.
                            mInertiaMoveSpeed = (curPosition - prePosition).magnitude / dt / 250;
                            mInertiaMoveDirection = (curPosition - prePosition);
                        }
                    }
                }

                if (Input.touchCount == 1 && isDragCameraEnable)
                {
                    CheckDragForTouch(Input.GetTouch(0).position);
                }
                else
                {
                    startDragForTouch = false;
                    mCameraIsMovingByDragForTouch = false;
                }

                // Pinch history is cleared whenever fewer than two fingers are down.
                startDragOfTouch = false;
                lastTouchPos1 = Vector2.zero;
                lastTouchPos2 = Vector2.zero;
            }
        }

        // 非安卓、平板的移动、缩放
        if (Input.touchCount == 0)
        {
            // Mouse and scroll input are handled only in the editors and Windows Store players,
            // and only with no touch down.
            if (Application.platform == RuntimePlatform.OSXEditor
                || Application.platform == RuntimePlatform.WindowsEditor
                || Application.platform == RuntimePlatform.WP8Player || Application.platform == RuntimePlatform.WSAPlayerARM
                    || Application.platform == RuntimePlatform.WSAPlayerX64
                    || Application.platform == RuntimePlatform.WSAPlayerX86)
            {
                if (Input.GetAxis("Mouse ScrollWheel") != 0)
                {
                    // Zooms along the view direction; for example, a wheel value of 0.1 with
                    // ZoomSpeed 4 gives 0.1 * 4 * 1000 = 400 units. The direction is passed on so
                    // a height clamp keeps the camera on that ray.
                    Vector3 localDirection = transform.forward * ZoomSpeed * Input.GetAxis("Mouse ScrollWheel") * 1000;
                    Vector3 pos = transform.position + localDirection;
                    transform.position = CheckPosition(pos, localDirection);
                    Messenger.Broadcast("CAMERAL_STRETCH");
                }

                if (Input.GetMouseButton(0) && isDragCameraEnable)
                {
                    CheckDragForMouse(new Vector2(Input.mousePosition.x, Input.mousePosition.y));

                    DragMouseInfo infoNode = new DragMouseInfo();
                    infoNode.Position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                    infoNode.DeltaTime = Time.deltaTime;

                    mInertiaMoveLastFrameMousePositions.Enqueue(infoNode);
                    if (mInertiaMoveLastFrameMousePositions.Count > mInertiaMoveMaxCount)
                    {
                        mInertiaMoveLastFrameMousePositions.Dequeue();
                    }

                }
                else
                {
                    startDragForMouse = false;
                    mCameraIsMovingByDragForMouse = false;
                }

                // Same glide setup as a touch release, using the mouse samples.
                if (Input.GetMouseButtonUp(0) && mInertiaMoveLastFrameMousePositions.Count > 0)
                {
                    // 惯性移动
                    Vector3 curPosition = GetPlanePoint(mInertiaMoveLastFrameMousePositions.Dequeue().Position);
                    float dt = Time.deltaTime;
                    while (mInertiaMoveLastFrameMousePositions.Count > 0)
                    {
                        dt += mInertiaMoveLastFrameMousePositions.Dequeue().DeltaTime;
                    }
                    if (dt > 0)
                    {
                        mInertiaMove = true;
                        Vector3 prePosition = GetPlanePoint(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                        mInertiaMoveSpeed = (curPosition - prePosition).magnitude / dt / 250;
                        mInertiaMoveDirection = (curPosition - prePosition);
                    }

                }

                if (Input.GetMouseButtonUp(0))
                {
                    IsDraggedInCurClick = false;
                }
            }

        }
    }

    // touch1、touch2分别代表一个手指的touch点, direction用来调整检查的方向
    private void CheckDrag(Vector2 touch1, Vector2 touch2, Vector3 direction)
    {
        // The first pinch frame only anchors the midpoint and camera position. Later frames move
        // the camera by the ground distance between the previous and current midpoint, so the map
        // point under the fingers stays put. The zoom line is passed on for height clamping.
        if (!startDragOfTouch)
        {
            startDragOfTouch = true;
            mLastFrameMiddlePositionOfTouch = (touch1 + touch2) / 2;
            mLastFrameCameraPositionOfTouch = transform.position;
        }
        else
        {
            Vector3 lastMiddlePosition = GetPlanePoint(mLastFrameMiddlePositionOfTouch);
            Vector3 currentMiddlePosition = GetPlanePoint((touch1 + touch2) / 2);

            Vector3 moveTowards = lastMiddlePosition - currentMiddlePosition;
            transform.position = CheckPosition(mLastFrameCameraPositionOfTouch + moveTowards, direction);

            mLastFrameMiddlePositionOfTouch = (touch1 + touch2) / 2;
            mLastFrameCameraPositionOfTouch = transform.position;

            IsDraggedInCurClick = true;

        }
    }

    private void CheckDragForTouch(Vector2 pos)
    {
        // The first frame only anchors. Later frames project both pointer positions onto the
        // ground and move the camera by their difference so the map follows the finger.
        if (!startDragForTouch)
        {
            mLastFrameMousePosition = pos;
            mLastFrameCameraPosition = transform.position;
            startDragForTouch = true;
        }
        else
        {
            //3种情况：未开始拖动
            //开始拖动：拖动路程没超出一定范围
            //开始拖动: 拖动路程超出一定范围，会变为正常拖动！

            Vector3 lastMousePosition = GetPlanePoint(mLastFrameMousePosition);
            Vector3 mousePosition = GetPlanePoint(pos);

            Vector3 moveTowards = lastMousePosition - mousePosition;
            // On the frame the threshold is crossed the move is zeroed and the anchor is reset
            // below, so the first 30 units are dropped instead of causing a jump.
            if (moveTowards.sqrMagnitude > kMinMoveOffset)
            {
                if (!mCameraIsMovingByDragForTouch)
                {
                    mCameraIsMovingByDragForTouch = true;
                    mLastFrameCameraPosition = transform.position;
                    moveTowards = Vector3.zero;
                }
            }

            if (mCameraIsMovingByDragForTouch)
            {
                Vector3 temp = mLastFrameCameraPosition + moveTowards;
                transform.position = CheckPosition(temp, Vector3.zero);

                mLastFrameMousePosition = pos;
                mLastFrameCameraPosition = transform.position;

                IsDraggedInCurClick = true;

                Messenger.Broadcast<object>("CAMERADRAG", gameObject);
            }
        }
    }

    private void CheckDragForMouse(Vector2 pos)
    {
        // Same three-state drag as CheckDragForTouch, with separate flags for the mouse.
        if (!startDragForMouse)
        {
            mLastFrameMousePosition = pos;
            mLastFrameCameraPosition = transform.position;
            startDragForMouse = true;
        }
        else
        {
            //3种情况：未开始拖动
            //开始拖动：拖动路程没超出一定范围
            //开始拖动: 拖动路程超出一定范围，会变为正常拖动！

            Vector3 lastMousePosition = GetPlanePoint(mLastFrameMousePosition);
            Vector3 mousePosition = GetPlanePoint(pos);

            Vector3 moveTowards = lastMousePosition - mousePosition;
            if (moveTowards.sqrMagnitude > kMinMoveOffset)
            {
                if (!mCameraIsMovingByDragForMouse)
                {
                    mCameraIsMovingByDragForMouse = true;
                    mLastFrameCameraPosition = transform.position;
                    moveTowards = Vector3.zero;
                }
            }

            if (mCameraIsMovingByDragForMouse)
            {
                Vector3 temp = mLastFrameCameraPosition + moveTowards;
                transform.position = CheckPosition(temp, Vector3.zero);

                mLastFrameMousePosition = pos;
                mLastFrameCameraPosition = transform.position;

                IsDraggedInCurClick = true;

                Messenger.Broadcast<object>("CAMERADRAG", gameObject);

            }
        }
    }

    private void InertiaMove()
    {
        // Speed decays by frame time times (s²/7 + 3s + 1), so fast glides slow sharply. For
        // example, s = 4 and dt = 0.02 gives (2.29 + 12 + 1) * 0.02 ≈ 0.31, leaving s ≈ 3.69.
        mInertiaMoveSpeed += Time.deltaTime * (Mathf.Pow(mInertiaMoveSpeed, 2) / 7 + mInertiaMoveSpeed * 3 + 1) * -1;
        if (mInertiaMoveSpeed <= 0)
        {
            mInertiaMove = false;

            mInertiaMoveLastFrameMousePositions.Clear();
            return;
        }

        // The direction is not normalised, so the distance covered also scales with the length of
        // the release swipe.
        Vector3 temp = gameObject.transform.position + Time.deltaTime * mInertiaMoveSpeed * mInertiaMoveDirection;
        transform.position = CheckPosition(temp, Vector3.zero);

        Messenger.Broadcast<object>("CAMERADRAG", gameObject);
    }


    void OnCameraDrag(object obj)
    {
        // Kills tweens such as the scene-entry move so user or scripted movement takes over at
        // once.
        transform.DOKill();
    }

    void OnCameraStretch()
    {
        transform.DOKill();
    }

    /// <summary>
    /// Casts a ray from the camera position through the screen point on the near clip plane and
    /// returns where it meets the y = 0 ground plane.
    /// </summary>
    private Vector3 GetPlanePoint(Vector2 mousePos)
    {
        Vector3 mousePosNear = Camera.main.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y, Camera.main.nearClipPlane));
        Ray ray = new Ray(mousePosNear, (mousePosNear - transform.position).normalized);
        float tempDis = -1 * transform.position.y / ray.direction.y;

        return transform.position + ray.direction * tempDis;
    }

    /// <summary>
    /// Returns the change in squared finger separation, in pixels², since the previous pinch frame;
    /// positive when the fingers spread.
    /// </summary>
    float GetDistance(Vector2 pos1, Vector2 pos2)
    {
        Vector2 temp;
        if (lastTouchPos1 == Vector2.zero && lastTouchPos2 == Vector2.zero)
        {
            return 0;
        }
        temp = pos2 - pos1;
        return temp.sqrMagnitude - (lastTouchPos2 - lastTouchPos1).sqrMagnitude;
    }
}
