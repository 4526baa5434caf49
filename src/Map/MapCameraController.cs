/*
 * Moves the map camera in LateUpdate under one priority: a guide or log auto-move owns the frame,
 * then post-drag inertia, then wheel zoom and drag. Drag and inertia work on the points where
 * screen rays meet the y = 0 plane, so the ground under the pointer follows it. Zoom, drag,
 * inertia, MoveToLastFightSuccessPoint and the end of an auto-move go through CheckPosition.
 * CheckPosition clamps height, then x and z, using the pitch and half field of view cached in
 * Start, so Start must run before any of these. Moves broadcast CAMERADRAG; the guide move and the
 * last-success move also broadcast when they finish.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Common.Base;

/// <summary>
/// 世界地图相机：拖动（带松手惯性）、滚轮缩放、限制在地图(BigMap)范围内，
/// 引导/日志自动移动到目标，进入地图时移到上次战斗胜利的据点。
/// </summary>
public class MapCameraController : MonoSceneSingleton<MapCameraController>
{
    /// <summary>
    /// Wheel input times ZoomSpeed times 1000 gives the distance along forward: a 0.1 wheel step at
    /// 4 moves 400 units.
    /// </summary>
    public float ZoomSpeed = 4f;
    /// <summary>
    /// float.MaxValue leaves no upper height limit until set; MinCameraHeight defaults to 0.
    /// </summary>
    public float MaxCameraHeight = float.MaxValue;
    public float MinCameraHeight;
    public GameObject[] ExcludeUITraceForMapDrag = new GameObject[] { };

    // 本次点击是否拖动了地图（拖动后松手不算点击据点）
    public static bool IsDraggedInCurClick = false;

    /// <summary>
    /// Compared with a squared plane distance, so a drag starts once the pointer's ground point is
    /// more than 30 units from where the hold began.
    /// </summary>
    private const float kMinMoveOffset = 900;
    /// <summary>
    /// Only the last five held frames feed the release speed.
    /// </summary>
    private const int kInertiaMoveMaxCount = 5;

    private BigMap mBigMap;
    /// <summary>
    /// Read once in Start; CheckPosition uses this cached value, so later rotation of the camera
    /// isn't seen.
    /// </summary>
    private float mCameraRotationRad;
    /// <summary>
    /// Half of Camera.main's vertical field of view, in radians.
    /// </summary>
    private float mHalfFOV;

    /// <summary>
    /// Set only by a press that isn't over UI, so drags begun on UI never move the camera.
    /// </summary>
    private bool isDragCameraEnable;
    private bool mStartDrag;
    private bool mMovingByDrag;
    private Vector2 mLastFrameMousePosition;
    private Vector3 mLastFrameCameraPosition;

    private bool mInertiaMove;
    private float mInertiaMoveSpeed;
    private Vector3 mInertiaMoveDirection;
    private Queue<DragMouseInfo> mInertiaMoveLastFrameMousePositions = new Queue<DragMouseInfo>();

    private bool mAutoMoveForGuide;
    private bool mAutoMoveForLog;
    private GameObject mGuideTargetGo;
    private Vector3 mTargetPosForGuide;
    private float mMoveSpeedForGuide;
    /// <summary>
    /// Holds a copy of the caller's Group and Step, so the end broadcast reports the step captured
    /// at the start.
    /// </summary>
    private GuideStepInfo mCurGuideID = new GuideStepInfo();

    void Start()
    {
        mBigMap = Object.FindObjectOfType<BigMap>();
        mCameraRotationRad = transform.eulerAngles.x * Mathf.Deg2Rad;
        mHalfFOV = Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad;
    }

    /// <summary>
    /// p1、p2 连线与 y = specY 平面的交点
    /// </summary>
    public static Vector3 GetPositionInLine(Vector3 p1, Vector3 p2, float y)
    {
        Vector3 tempPos = Vector3.zero;
        tempPos.y = y;
        // The line is parallel to the plane, so there is no intersection and Vector3.zero is
        // returned, not tempPos.
        if (p2.y == p1.y) return Vector3.zero;
        // Fraction along p1→p2: p1 (0,10,0), p2 (2,6,4) and y 8 give scale 0.5 and the point
        // (1,8,2).
        float scale = (y - p1.y) / (p2.y - p1.y);
        tempPos.x = scale * (p2.x - p1.x) + p1.x;
        tempPos.z = scale * (p2.z - p1.z) + p1.z;
        return tempPos;
    }

    /// <summary>
    /// 上次进攻胜利的据点：相机移过去，到达后广播 MAP_CAMERA_MOVE_TO_LAST_SUCCESS_POINT
    /// </summary>
    public void MoveToLastFightSuccessPoint()
    {
        int point = MonoSingleton<MapDataManager>.GetInstance().GetLastFightSuccessPoint();
        GameObject mapRoot = GameObject.Find("MapRoot");
        Transform map = mapRoot == null ? null : mapRoot.transform.Find("MapPlane/Map");
        // No move when point is 0 or below, or when MapRoot/MapPlane/Map is missing.
        if (point <= 0 || map == null)
        {
            return;
        }
        // location holds x and y in the Map transform's local space; fewer than two entries means
        // no move.
        int[] location = Singleton<TableDataManager>.GetInstance().bosspointTable.GetIntArray(point, "location");
        if (location.Length < 2)
        {
            return;
        }
        Vector3 target = map.TransformPoint(new Vector3(location[0], location[1], 0));
        // Distance back along forward that keeps the camera's current height: stepping from target
        // by -forward × distance brings y to transform.position.y.
        float distance = (transform.position.y - target.y) / transform.forward.y * -1;
        // Clamped like any other move, so a point near the map edge may not end up under the
        // view's centre.
        Vector3 cameraTarget = CheckPosition(target + transform.forward * -1 * distance, Vector3.zero);
        // A 1.2 s tween; the reset and the broadcast run only when it completes.
        transform.DOMove(cameraTarget, 1.2f).OnComplete(() =>
        {
            MonoSingleton<MapDataManager>.GetInstance().ResetLastFightSuccessPoint();
            Messenger.Broadcast<int>("MAP_CAMERA_MOVE_TO_LAST_SUCCESS_POINT", point);
        });
    }

    /// <summary>
    /// 引导：相机自动移到目标上方，到达后广播 NOTIFY_CAMERA_AUTO_MOVE_END_GUIDE
    /// </summary>
    public void BeginCameraAutoMoveForGuide(GameObject targetGo, float speed, GuideStepInfo guideID)
    {
        mAutoMoveForGuide = true;
        mGuideTargetGo = targetGo;
        // The target keeps its x and z but takes the camera's height, so the move is horizontal.
        mTargetPosForGuide = targetGo.transform.position;
        mTargetPosForGuide.y = Camera.main.transform.position.y;
        mMoveSpeedForGuide = speed;
        // With a null guideID, Group and Step keep whatever they held before.
        if (guideID != null)
        {
            mCurGuideID.Group = guideID.Group;
            mCurGuideID.Step = guideID.Step;
        }
    }

    public void BeginCameraAutoMoveForLog(GameObject targetGo, float speed)
    {
        // Same move as for a guide, but AutoMove sends no end broadcast for it.
        mAutoMoveForLog = true;
        mGuideTargetGo = targetGo;
        mTargetPosForGuide = targetGo.transform.position;
        mTargetPosForGuide.y = Camera.main.transform.position.y;
        mMoveSpeedForGuide = speed;
    }

    void LateUpdate()
    {
        // An auto-move takes the whole frame: no zoom, drag or inertia input is read.
        if (mAutoMoveForGuide || mAutoMoveForLog)
        {
            AutoMove();
            return;
        }
        // A fresh press off UI cancels any inertia and starts a new history, before the inertia
        // check below.
        if (Input.GetMouseButtonDown(0) && !Util.IsPointerOverUIObjectWithExclude(Input.mousePosition, ExcludeUITraceForMapDrag))
        {
            isDragCameraEnable = true;
            mInertiaMove = false;
            mInertiaMoveLastFrameMousePositions.Clear();
        }
        if (mInertiaMove)
        {
            InertiaMove();
            return;
        }
        if (Input.GetAxis("Mouse ScrollWheel") != 0)
        {
            Vector3 direction = transform.forward * ZoomSpeed * Input.GetAxis("Mouse ScrollWheel") * 1000;
            // Passing the direction lets CheckPosition fix the height by sliding along the zoom
            // line instead of only changing y.
            transform.position = CheckPosition(transform.position + direction, direction);
            Messenger.Broadcast("CAMERAL_STRETCH");
        }
        Vector2 mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        if (Input.GetMouseButton(0) && isDragCameraEnable)
        {
            CheckDrag(mousePos);
            DragMouseInfo info = new DragMouseInfo();
            info.Position = mousePos;
            info.DeltaTime = Time.deltaTime;
            mInertiaMoveLastFrameMousePositions.Enqueue(info);
            if (mInertiaMoveLastFrameMousePositions.Count > kInertiaMoveMaxCount)
            {
                mInertiaMoveLastFrameMousePositions.Dequeue();
            }
        }
        else
        {
            // Not held, or held after a UI press: the next held frame records new anchors.
            mStartDrag = false;
            mMovingByDrag = false;
        }
        if (Input.GetMouseButtonUp(0))
        {
            // Release speed comes from the recorded frames: the ground distance from the oldest
            // point to the release point, over the current deltaTime plus the deltaTimes of the
            // entries after the oldest. For example, 500 units over 0.1 s gives 500 / 0.1 / 250 =
            // 20.
            if (IsDraggedInCurClick && mInertiaMoveLastFrameMousePositions.Count > 0)
            {
                Vector3 firstPosition = GetPlanePoint(mInertiaMoveLastFrameMousePositions.Dequeue().Position);
                float dt = Time.deltaTime;
                while (mInertiaMoveLastFrameMousePositions.Count > 0)
                {
                    dt += mInertiaMoveLastFrameMousePositions.Dequeue().DeltaTime;
                }
                Vector3 lastPosition = GetPlanePoint(mousePos);
                mInertiaMove = true;
                mInertiaMoveSpeed = (firstPosition - lastPosition).magnitude / dt / 250;
                // Not normalised: its length also scales each inertia step, and it has the same
                // sign as the drag's moveTowards.
                mInertiaMoveDirection = firstPosition - lastPosition;
            }
            isDragCameraEnable = false;
            IsDraggedInCurClick = false;
        }
    }

    // 按下后移动超过 kMinMoveOffset 才开始拖动相机
    private void CheckDrag(Vector2 pos)
    {
        // The first held frame only records anchors; nothing moves.
        if (!mStartDrag)
        {
            mLastFrameMousePosition = pos;
            mLastFrameCameraPosition = transform.position;
            mStartDrag = true;
            return;
        }
        // Moving the camera by this difference keeps the ground point that was under the pointer
        // under it.
        Vector3 moveTowards = GetPlanePoint(mLastFrameMousePosition) - GetPlanePoint(pos);
        if (!mMovingByDrag && moveTowards.sqrMagnitude > kMinMoveOffset)
        {
            mMovingByDrag = true;
            mLastFrameCameraPosition = transform.position;
            // On crossing the threshold, the anchor camera position is reset and this frame's
            // offset dropped, so the camera doesn't jump by the first 30-plus units.
            moveTowards = Vector3.zero;
        }
        if (mMovingByDrag)
        {
            // The clamped result becomes the new anchor, so at a map edge the camera stops rather
            // than building up offset.
            transform.position = CheckPosition(mLastFrameCameraPosition + moveTowards, Vector3.zero);
            mLastFrameMousePosition = pos;
            mLastFrameCameraPosition = transform.position;
            IsDraggedInCurClick = true;
            Messenger.Broadcast<object>("CAMERADRAG", gameObject);
        }
    }

    private void InertiaMove()
    {
        // Deceleration grows with speed: at 20 and a 0.02 s frame it loses 0.02 × (400 / 7 + 60 +
        // 1) ≈ 2.36, down to about 17.6. The + 1 term makes the speed reach zero even when slow.
        mInertiaMoveSpeed -= Time.deltaTime * (Mathf.Pow(mInertiaMoveSpeed, 2) / 7 + mInertiaMoveSpeed * 3 + 1);
        if (mInertiaMoveSpeed <= 0)
        {
            mInertiaMove = false;
            return;
        }
        transform.position = CheckPosition(transform.position + Time.deltaTime * mInertiaMoveSpeed * mInertiaMoveDirection, Vector3.zero);
        Messenger.Broadcast<object>("CAMERADRAG", gameObject);
    }

    private void AutoMove()
    {
        // Until within 10 units, the camera steps mMoveSpeedForGuide per frame toward the target,
        // without clamping.
        if (Vector3.Distance(mTargetPosForGuide, transform.position) >= 10)
        {
            transform.position = Vector3.MoveTowards(transform.position, mTargetPosForGuide, mMoveSpeedForGuide);
            Messenger.Broadcast<object>("CAMERADRAG", gameObject);
            return;
        }
        // Only guide moves with a set step broadcast, and Clean keeps the broadcast from firing
        // twice.
        if (mAutoMoveForGuide && !mCurGuideID.ifClean())
        {
            Messenger.Broadcast<GuideStepInfo, GameObject>("NOTIFY_CAMERA_AUTO_MOVE_END_GUIDE", mCurGuideID, mGuideTargetGo);
            mCurGuideID.Clean();
        }
        // Clamped only on arrival, so near the map edge the camera may end away from the target.
        transform.position = CheckPosition(transform.position, Vector3.zero);
        mGuideTargetGo = null;
        mAutoMoveForGuide = false;
        mAutoMoveForLog = false;
    }

    // 相机高度限制在 [MinCameraHeight, MaxCameraHeight]，视野不超出地图
    private Vector3 CheckPosition(Vector3 position, Vector3 direction)
    {
        // Height outside the range: with a direction, slide along it to the limit height; without
        // one, just set y.
        if (position.y > MaxCameraHeight || position.y < MinCameraHeight)
        {
            float y = position.y > MaxCameraHeight ? MaxCameraHeight : MinCameraHeight;
            if (direction != Vector3.zero)
            {
                position = GetPositionInLine(position, position + direction, y);
            }
            else
            {
                position.y = y;
            }
        }
        if (mBigMap == null)
        {
            return position;
        }
        // Lower z limit: the bottom frustum edge meets the ground y·tan(90° - pitch - halfFOV)
        // ahead of the camera, and that point must stay at or past -MapHeight/2. Pitch 60°,
        // halfFOV 15°, height 100 and MapHeight 1000 give -(500 + 26.8) = -526.8.
        float limitZ = -1 * (mBigMap.MapHeight / 2 + position.y * Mathf.Tan(Mathf.PI / 2 - mCameraRotationRad - mHalfFOV));
        // Only one z limit applies per call; the lower one wins when the map is too short for
        // both.
        if (position.z < limitZ)
        {
            position.z = limitZ;
        }
        else
        {
            // Upper z limit, from the top frustum edge: the same numbers give tan 45° = 1, so 500
            // - 100 = 400.
            limitZ = mBigMap.MapHeight / 2 - position.y * Mathf.Tan(Mathf.PI / 2 - mCameraRotationRad + mHalfFOV);
            if (position.z > limitZ)
            {
                position.z = limitZ;
            }
        }
        // Half the view's ground width, applied on both sides: the same numbers give 100 / cos 45°
        // × sin 15° ≈ 36.6, and times an aspect of 16/9 ≈ 65.
        float limitX = Camera.main.aspect * (position.y / Mathf.Cos(Mathf.PI / 2 - mCameraRotationRad + mHalfFOV) * Mathf.Sin(mHalfFOV));
        // The left edge is checked first, so a map narrower than 2 × limitX pins x to -MapWidth/2
        // + limitX.
        if (position.x - limitX < -mBigMap.MapWidth / 2f)
        {
            position.x = -mBigMap.MapWidth / 2f + limitX;
        }
        else if (position.x + limitX > mBigMap.MapWidth / 2f)
        {
            position.x = mBigMap.MapWidth / 2f - limitX;
        }
        return position;
    }

    // 屏幕点在 y = 0 地图平面上的位置
    private Vector3 GetPlanePoint(Vector2 mousePos)
    {
        // The point on the near clip plane under the pointer gives the ray from the camera through
        // it.
        Vector3 mousePosNear = Camera.main.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y, Camera.main.nearClipPlane));
        Vector3 direction = (mousePosNear - transform.position).normalized;
        // Ray length to y = 0; the hit lies in front only while the camera is above the plane and
        // the ray points down.
        float distance = -1 * transform.position.y / direction.y;
        return transform.position + direction * distance;
    }
}
