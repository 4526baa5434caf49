/*
 * Drives a wandering merchant in the main scene. It idles for WalkInterval, then walks in a
 * straight line to a random point built from the RangePoint vertices, and repeats. Clicking
 * selects it, which stops the walk, turns it toward the camera and shows the one-button panel from
 * GameObjectHandle; a further click or the UNSELECT_BUSINESSMAN message deselects it. While it is
 * unselected, a floating click tip runs on a cycle in which the tip's stop callback waits five
 * seconds and shows it again. Camera drag and zoom messages keep the panel or tip placed over the
 * merchant.
 */
using Common.Tools;
using Common.Base;
using UnityEngine;

public class BusinessmanController : MonoBehaviour
{
    public BuildingTipUIController GameObjectHandle;
    // 两次散步的时间，单位毫秒
    public int WalkInterval;
    // 移动速度，单位米/秒
    public float MoveSpeed;
    // 巡逻范围的点
    public Vector3[] RangePoint;
    Vector3 mNextTarget = Vector3.zero;
    // 剩余发呆时间
    float mRemainTimeForIdle;
    // 商人精灵显示
    private GameObject mShowCanClickTip;
    // 点击提示UI的父对象
    private GameObject mGameObjectHandleCanvas;

    AnimationController mAnimationController;
    // 当前商人是否被选中
    bool bIsSelected = false;
    //选定状态下的商人操作面板的y轴偏移量
    float mHandlePanelYOffset = 0.0f;

    void Awake()
    {
        // Milliseconds to seconds, so 3000 gives 3.0; the merchant waits this long before its
        // first walk.
        mRemainTimeForIdle = WalkInterval / 1000.0f;
        mAnimationController = gameObject.GetComponent<AnimationController>();
    }

    void Start()
    {
        Messenger.AddListener<object>("CAMERADRAG", OnCameraDrag);
        Messenger.AddListener("CAMERAL_STRETCH", OnCameraStretch);
        Messenger.AddListener("UNSELECT_BUSINESSMAN", OnUnSelectBusinessman);
        // 监听登出协议
        Messenger.AddListener("LOGOUT", LogOutHandler);
        // Listeners are already registered at this point, so an object destroyed for having no
        // points still removes them in OnDestroy.
        if (RangePoint.Length == 0)
        {
            GameObject.Destroy(gameObject);
            return;
        }
        // The merchant starts on a random vertex.
        gameObject.transform.position = RangePoint[Random.Range(0, RangePoint.Length)];
        mAnimationController.SetState(AnimationState.idle);

        // 商人头上开始生成跳动提示，不用等人走动了
        JudgeIfNeedShowCanClickTip();
    }

    /// <summary>
    /// 判断是否需要显示可以点击类型
    /// </summary>
    private void JudgeIfNeedShowCanClickTip()
    {
        //判断是否在主场景，因为打开其他场景时该脚本会被销毁
        if (SceneConfig.GetInstance().GetSceneType() != SceneType.Main)
        {
            return;
        }

        // Nothing is shown while the merchant is selected. Otherwise the tip is created once,
        // parented under the object named GameObjectHandle, and started with OnStopShowClickType
        // as its stop callback.
        bool tIfNeedShow = false;

        //若当前选中了该商人，则不显示
        if (bIsSelected)
        {
            tIfNeedShow = false;
        }
        else
        {
            tIfNeedShow = true;

            if (tIfNeedShow)
            {
                if (mShowCanClickTip == null)
                {
                    // Loaded and instantiated only the first time; later calls reuse the same
                    // object.
                    mShowCanClickTip = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/ShowShopCanClickTip")) as GameObject;
                }
                //通过名字查找物体性能太差了，应该加缓存
                if (mGameObjectHandleCanvas == null)
                {
                    mGameObjectHandleCanvas = GameObject.Find("GameObjectHandle");
                }
                mShowCanClickTip.transform.SetParent(mGameObjectHandleCanvas.transform);
                mShowCanClickTip.GetComponent<ShowShopCanClickTip>().StartShow(OnStopShowClickType);
            }
            SetShowCanClickTipTransform();
        }
    }

    /// <summary>
    /// 停止显示可点击字段时的回调
    /// </summary>
    private void OnStopShowClickType()
    {
        // Invoke looks the method up by name, so renaming JudgeIfNeedShowCanClickTip breaks this
        // restart; the tip reappears five seconds after it stops.
        Invoke("JudgeIfNeedShowCanClickTip", 5);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<object>("CAMERADRAG", OnCameraDrag);
        Messenger.RemoveListener("CAMERAL_STRETCH", OnCameraStretch);
        Messenger.RemoveListener("UNSELECT_BUSINESSMAN", OnUnSelectBusinessman);
        Messenger.RemoveListener("LOGOUT", LogOutHandler);
    }

    // 登出处理
    private void LogOutHandler()
    {
        GameObject.Destroy(gameObject);
    }

    void Update()
    {
        // A selected merchant neither counts down nor walks.
        if (bIsSelected)
        {
            return;
        }
        if (mRemainTimeForIdle > 0)
        {
            mRemainTimeForIdle -= Time.deltaTime;
            // Idle has just ended: pick a target, face it and switch to the move animation.
            if (mRemainTimeForIdle <= 0)
            {
                mNextTarget = GetNextTarget();
                Vector3 tRotate = mNextTarget - gameObject.transform.position;
                gameObject.transform.forward = tRotate;
                mAnimationController.SetState(AnimationState.move);
            }
        }
        else
        {
            // The tip follows the merchant each frame only while it walks.
            SetShowCanClickTipTransform();

            // Moves along forward at MoveSpeed units per second.
            gameObject.transform.position += gameObject.transform.forward * MoveSpeed * Time.deltaTime;

            Vector3 tVec2 = mNextTarget - gameObject.transform.position;
            // Stops once the target is level with or behind the merchant, so it can overshoot by
            // up to one frame's step; it then idles for WalkInterval again.
            if (Vector3.Dot(tVec2, gameObject.transform.forward) <= 0)
            {
                mAnimationController.SetState(AnimationState.idle);
                mRemainTimeForIdle = WalkInterval / 1000.0f;
            }
        }
    }

    /// <summary>
    /// 更新显示可点击字样的位置
    /// </summary>
    private void SetShowCanClickTipTransform()
    {
        if (mShowCanClickTip == null || gameObject == null)
        {
            return;
        }

        //点击提示是在商人头上
        Vector3 tIconPos = gameObject.transform.position;
        // The tip sits 500 units above the merchant, and half the tip's height is passed as the
        // offset.
        tIconPos.y += 500;

        float tImageHalfHeight = mShowCanClickTip.GetComponent<RectTransform>().rect.height / 2.0f;
        Util.SetAttachmentUIPosition(AttachmentUIType.MAIN_SCENE, mShowCanClickTip, tIconPos, tImageHalfHeight, mGameObjectHandleCanvas);
    }

    Vector3 GetNextTarget()
    {
        // 随机一条线
        int idx1 = Random.Range(0, RangePoint.Length);
        Vector3 s1 = RangePoint[idx1];
        // Edge from a random vertex to the next one, wrapping from the last vertex back to 0.
        int idx2 = idx1 == RangePoint.Length - 1 ? 0 : idx1 + 1;
        Vector3 e1 = RangePoint[idx2];
        // A point at a random fraction along that edge.
        Vector3 nextTarget1 = s1 + (e1 - s1) * Random.Range(0.0f, 1.0f);

        // 随机另一条线
        Vector3 s2 = RangePoint[0];
        // Random.Range with ints excludes the maximum, so ranNum runs from 0 to Length-3 and
        // indexes the Length-2 vertices off that edge. With 4 vertices and idx1 = 3, idx2 is 0,
        // and ranNum 0 or 1 picks vertex 1 or 2.
        int ranNum = Random.Range(0, RangePoint.Length - 2);
        for (int i = 0; i < RangePoint.Length; i++)
        {
            if (i == idx1 || i == idx2)
                continue;
            if (ranNum == 0)
            {
                s2 = RangePoint[i];
                break;
            }
            ranNum--;
        }
        // The result is a random point between that vertex and the edge point, which lies inside
        // the triangle they span.
        return s2 + (nextTarget1 - s2) * Random.Range(0.0f, 1.0f);
    }

    void OnMouseUp()
    {
        // Clicks are ignored outside the main scene, while the build-confirm canvas is open, over
        // UI, or when the guide whitelist rejects this object.
        if (SceneConfig.GetInstance().type != SceneType.Main)
        {
            return;
        }
        if (Common.Base.Singleton<BuildingEditor>.GetInstance().IsCreateBuildingConfirmCanvasOpen())
        {
            return;
        }
        if (Util.IsPointerOverUIObject(Input.mousePosition))
        {
            return;
        }

        if (!UserGuideWhiteList.IfCanClick(gameObject))
        {
            return;
        }

        // Any click while a merchant is registered as selected only clears that selection, hides
        // the panel and restarts the tip check.
        if (Common.Base.Singleton<BuildingEditor>.GetInstance().GetCurSelectedBusinessman() != null)
        {
            bIsSelected = false;
            Common.Base.Singleton<BuildingEditor>.GetInstance().SetCurSelectedBusinessman(null);
            GameObjectHandle.OneButtonPub.SetActive(false);
            JudgeIfNeedShowCanClickTip();
            return;
        }
        mAnimationController.SetState(AnimationState.idle);
        Common.Base.Singleton<BuildingEditor>.GetInstance().SetCurSelectedBusinessman(gameObject);
        // The panel is placed over the merchant before it is activated and its button image and
        // text are filled.
        Util.SetAttachmentUIPosition(AttachmentUIType.MAIN_SCENE, GameObjectHandle.OneButtonPub, gameObject.transform.position, mHandlePanelYOffset, GameObjectHandle.gameObject);

        GameObjectHandle.OneButtonPub.SetActive(true);
        GameObjectHandle.OneButtonPub.GetComponent<HandleButtonControl>().EnterButtonImage.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.UIMain);
        GameObjectHandle.OneButtonPub.GetComponent<HandleButtonControl>().EnterButtonImage.spriteName = "button_main_look_01";
        GameObjectHandle.OneButtonPub.GetComponent<HandleButtonControl>().EnterButtonText.text = Common.Base.Lang.GetUIString(210123);
        GameObjectHandle.OneButtonPub.SetActive(true);

        Messenger.Broadcast<bool>("NOTIFY_BUILDING_AMONG_BTN", true);
        // NOTIFY_BUILDING_AMONG_BTN is raised now and lowered 0.2 s later by Delay01, which Invoke
        // again finds by name.
        Invoke("Delay01", 0.2f);

        GameObjectHandle.OneButtonPub.transform.SetAsFirstSibling();

        bIsSelected = true;
        // Reset so that after deselection the merchant idles a full interval before walking.
        mRemainTimeForIdle = WalkInterval / 1000.0f;

        //刷新当前商人的方向，让商人面向摄像机
        RefreshBusinessmanForward();

        //选中时，点击提示的吐槽图片就没必要出现了
        if (mShowCanClickTip != null)
        {
            mShowCanClickTip.gameObject.SetActive(false);
        }
    }

    void Delay01()
    {
        Messenger.Broadcast<bool>("NOTIFY_BUILDING_AMONG_BTN", false);
    }

    void OnCameraDrag(object obj)
    {
        if (bIsSelected)
        {
            RefreshHandlePanel();

            //刷新当前商人的方向，让商人面向摄像机
            RefreshBusinessmanForward();
        }
        else
        {
            SetShowCanClickTipTransform();
        }
    }

    void OnCameraStretch()
    {
        if (bIsSelected)
        {
            RefreshHandlePanel();

            //刷新当前商人的方向，让商人面向摄像机
            RefreshBusinessmanForward();
        }
        else
        {
            SetShowCanClickTipTransform();
        }
    }

    /// <summary>
    /// 刷新当前商人的方向，让商人面向摄像机
    /// </summary>
    void RefreshBusinessmanForward()
    {
        Vector3 tCameraPos = Camera.main.transform.position;
        // The camera's height is dropped, so the merchant faces the camera's ground position.
        tCameraPos.y = 0;

        gameObject.transform.forward = tCameraPos - gameObject.transform.position;
    }

    void RefreshHandlePanel()
    {
        //在移动时刷新UI的位置，让其保持在精灵之上
        Util.SetAttachmentUIPosition(AttachmentUIType.MAIN_SCENE, GameObjectHandle.OneButtonPub, gameObject.transform.position, mHandlePanelYOffset, GameObjectHandle.gameObject);
    }

    void OnUnSelectBusinessman()
    {
        // Has no effect unless this merchant is the selected one; when it is, the tip check runs
        // again.
        if (bIsSelected)
        {
            bIsSelected = false;
            Common.Base.Singleton<BuildingEditor>.GetInstance().SetCurSelectedBusinessman(null);
            GameObjectHandle.OneButtonPub.SetActive(false);

            JudgeIfNeedShowCanClickTip();
        }
    }
}
