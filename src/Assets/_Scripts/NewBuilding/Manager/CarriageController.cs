/*
 * Controls a carriage in the main scene that is tied to Facebook binding. It removes itself at
 * start if binding is already done; otherwise it shows a click tip above itself. Clicking it while
 * it stands still selects it and shows the two-button bind panel. When BIND_FACEBOOK_AND_REWARD
 * arrives it drops the tip and panel, drives 1500 units along negative z at 100 units per second,
 * then fades its first material over three seconds and destroys itself. Camera drag and zoom
 * messages keep the tip aligned over it, and the panel too when it is selected.
 */
using Common.Base;
using UnityEngine;

public class CarriageController : MonoBehaviour
{
    public BuildingTipUIController GameObjectHandle;

    AnimationController mAnimationController;
    MaterialChange mMaterialChange;
    // 当前商人是否被选中
    bool bIsSelected = false;

    //选定状态下的商人操作面板的y轴偏移量
    float mHandlePanelYOffset = 0.0f;

    // 点击可选中精灵，并显示绑定Facebook按钮
    private GameObject mShowCanClickTip;
    // 点击提示UI的父对象
    private GameObject mGameObjectHandleCanvas;

    // 是否在移动中
    bool bIsMoving;

    bool bISFading = false;
    //移动的速度
    float mMoveSpeed = 100.0f;
    //当前已移动的距离
    float mCurMoveDistance = 0.0f;
    //总移动距离
    int mTotalMoveDistance = 1500;
    //渐隐开始时的时间戳
    float mBetinFadeTime = 0;
    //渐隐的持续时间
    float mFadeDuration = 3.0f;

    // 开始，一定是显示提示的，当然要是已经绑定过了，将不再创建
    void Start()
    {
        // Destroy is deferred to the end of the frame, so the rest of Start still runs and
        // OnDestroy later removes these listeners.
        if (Common.Base.Singleton<PlayerManager>.GetInstance().BindFacebok)
        {
            GameObject.Destroy(gameObject);
        }

        Messenger.AddListener("BIND_FACEBOOK_AND_REWARD", OnBindFacebookAndReward);
        Messenger.AddListener<object>("CAMERADRAG", OnCameraDrag);
        Messenger.AddListener("CAMERAL_STRETCH", OnCameraStretch);
        Messenger.AddListener("UNSELECT_CARRIAGE", OnUnSelectCarriage);

        CanClickTipShow();
        // Fetched after the tip is shown; Update and the bind handler rely on both components.
        mAnimationController = gameObject.GetComponent<AnimationController>();
        mMaterialChange = gameObject.GetComponent<MaterialChange>();
    }

    void Update()
    {
        //缓慢移动
        if (bIsMoving)
        {
            // Distance accumulates frame by frame; at 100 units per second, the 1500-unit trip
            // takes 15 seconds.
            float tFrameMoveDistance = mMoveSpeed * Time.deltaTime;
            Vector3 tPos = gameObject.transform.position;
            tPos.z -= tFrameMoveDistance;
            gameObject.transform.position = tPos;

            mCurMoveDistance += tFrameMoveDistance;

            //移动够距离后消失
            if (mCurMoveDistance >= mTotalMoveDistance)
            {
                bIsMoving = false;
                bISFading = true;

                mAnimationController.SetState(AnimationState.idle);

                // The fade start time is recorded so that alpha can be computed from elapsed time.
                mBetinFadeTime = Time.time;
            }
        }
        else if (bISFading)
        {
            Color tc = mMaterialChange.Material[0].material.color;
            // Alpha falls linearly, reaching 0.5 after 1.5 s; the object is destroyed once alpha
            // reaches 0.1, at 2.7 s.
            tc.a = 1.0f - (Time.time - mBetinFadeTime) / mFadeDuration;
            mMaterialChange.Material[0].material.color = tc;
            if (tc.a <= 0.1f)
            {
                GameObject.Destroy(gameObject);
            }
        }
    }

    // 显示一个小物体，提示玩家点击此商人
    private void CanClickTipShow()
    {
        if (mShowCanClickTip == null)
        {
            // Created only once and then reused.
            mShowCanClickTip = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/ShowCanClickTip")) as GameObject;
        }
        //通过名字查找物体性能太差了，应该加缓存
        if (mGameObjectHandleCanvas == null)
        {
            mGameObjectHandleCanvas = GameObject.Find("GameObjectHandle");
        }
        mShowCanClickTip.transform.SetParent(mGameObjectHandleCanvas.transform);
        mShowCanClickTip.gameObject.SetActive(true);
        ShowCanClickTip tShowCanClickTip = mShowCanClickTip.GetComponent<ShowCanClickTip>();
        // Marks the tip as the carriage variant.
        tShowCanClickTip.MType = ShowCanClickType.CARRIAGE;
        SetShowCanClickTipTransform();
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("BIND_FACEBOOK_AND_REWARD", OnBindFacebookAndReward);
        Messenger.RemoveListener<object>("CAMERADRAG", OnCameraDrag);
        Messenger.RemoveListener("CAMERAL_STRETCH", OnCameraStretch);
        Messenger.RemoveListener("UNSELECT_CARRIAGE", OnUnSelectCarriage);
    }

    /// <summary>
    /// 更新显示可点击字样的位置
    /// </summary>
    private void SetShowCanClickTipTransform()
    {
        if (mShowCanClickTip == null)
        {
            return;
        }

        Vector3 tIconPos = gameObject.transform.position;
        // The tip sits 300 units above the carriage.
        tIconPos.y += 300;

        float tImageHalfHeight = mShowCanClickTip.GetComponent<RectTransform>().rect.height / 2.0f;
        Util.SetAttachmentUIPosition(AttachmentUIType.MAIN_SCENE, mShowCanClickTip, tIconPos, tImageHalfHeight, mGameObjectHandleCanvas);
    }

    void OnMouseUp()
    {
        // Clicks are ignored outside the main scene, when the guide whitelist rejects this object,
        // while the build-confirm canvas is open, while the carriage is moving, or over UI.
        if (Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().type != SceneType.Main)
        {
            return;
        }

        if (!UserGuideWhiteList.IfCanClick(gameObject))
        {
            return;
        }

        if (Common.Base.Singleton<BuildingEditor>.GetInstance().IsCreateBuildingConfirmCanvasOpen())
        {
            return;
        }

        // 移动不能点击
        if (bIsMoving)
        {
            return;
        }

        if (Util.IsPointerOverUIObject(Input.mousePosition))
        {
            return;
        }
        // If any carriage is registered as selected, the click only clears that selection and
        // hides the panel.
        if (Common.Base.Singleton<BuildingEditor>.GetInstance().GetCurSelectedCarriage() != null)
        {
            bIsSelected = false;
            Common.Base.Singleton<BuildingEditor>.GetInstance().SetCurSelectedCarriage(null);
            GameObjectHandle.TwoButtonBind.SetActive(false);
            return;
        }
        Common.Base.Singleton<BuildingEditor>.GetInstance().SetCurSelectedCarriage(gameObject);

        Util.SetAttachmentUIPosition(AttachmentUIType.MAIN_SCENE, GameObjectHandle.TwoButtonBind, gameObject.transform.position, mHandlePanelYOffset, GameObjectHandle.gameObject);


        GameObjectHandle.TwoButtonBind.SetActive(true);

        GameObjectHandle.TwoButtonBind.transform.SetAsFirstSibling();
        // Broadcast after the panel has been shown and moved to the front of the sibling order.
        Messenger.Broadcast("NOTIFY_BindFaceBookBtnClick");

        bIsSelected = true;
    }

    /// <summary>
    /// Starts the drive-away by setting the moving flag and destroying the tip, so later placement
    /// calls find it null and return. It then clears the heart-tree selection, switches to the move
    /// animation and hides the bind panel.
    /// </summary>
    void OnBindFacebookAndReward()
    {
        // 开始移动
        bIsMoving = true;

        //移动时，隐藏可点击提示图标
        GameObject.Destroy(mShowCanClickTip);

        Common.Base.Singleton<BuildingEditor>.GetInstance().SetCurSelectedHeartTree(null);
        mAnimationController.SetState(AnimationState.move);
        GameObjectHandle.TwoButtonBind.SetActive(false);
    }

    void OnCameraDrag(object obj)
    {
        if (bIsSelected)
        {
            RefreshHandlePanel();
        }

        // Unlike the merchant, the tip is repositioned whether or not the carriage is selected.
        SetShowCanClickTipTransform();
    }

    void OnCameraStretch()
    {
        if (bIsSelected)
        {
            RefreshHandlePanel();
        }

        SetShowCanClickTipTransform();
    }

    void RefreshHandlePanel()
    {
        Util.SetAttachmentUIPosition(AttachmentUIType.MAIN_SCENE, GameObjectHandle.TwoButtonBind, gameObject.transform.position, mHandlePanelYOffset, GameObjectHandle.gameObject);
    }

    void OnUnSelectCarriage()
    {
        // Has no effect unless this carriage was selected.
        if (bIsSelected)
        {
            bIsSelected = false;
            Common.Base.Singleton<BuildingEditor>.GetInstance().SetCurSelectedCarriage(null);
            GameObjectHandle.TwoButtonBind.SetActive(false);
        }
    }
}
