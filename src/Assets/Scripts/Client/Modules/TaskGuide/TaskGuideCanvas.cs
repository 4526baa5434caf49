/*
 * Runs a step-by-step tutorial overlay that darkens the screen around one target control and
 * points a bobbing arrow at it. Show stores a TaskGuideData, activates the overlay and subscribes
 * to three Messenger events. Each "CHECK_NEXT_TASK_GUIDE_STEP" message makes OnChekNextStep take
 * the first entry of mData.DataList and resolve a target: a building handle button, a world-map
 * button or a panel transform. That target gets a click hook, and ShowArrow sizes four mask panels
 * around it and places the arrow. OnDispose undoes everything, and a null mData is the shared
 * signal that the guide is no longer running.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Common.Base;
using UnityEngine.EventSystems;

public class TaskGuideCanvas : MonoBehaviour
{
    /// <summary>
    /// Rect that screen points are converted into; arrow positions of PosType 1 and 2 are expressed
    /// in its local space.
    /// </summary>
    public RectTransform tf;
    /// <summary>
    /// Root returned by the gameObject property below; Start makes a click on it end the guide.
    /// </summary>
    public GameObject go;
    public RectTransform rtArrow;
    public GameObject goArrow;

    public Canvas canvas;

    /// <summary>
    /// Four mask panels tiled around the target: ShowArrow sets their sizeDelta so they leave a
    /// hole over it, and Show sets rtUp to full screen with the others at zero, covering everything
    /// until a target is known.
    /// </summary>
    public RectTransform rtUp;
    public RectTransform rtLeft;
    public RectTransform rtDown;
    public RectTransform rtRight;
    /// <summary>
    /// Direction flag for DoMoveArrow: true means the next move goes down by 35, false means up;
    /// ShowArrow sets it to true before each restart.
    /// </summary>
    private bool mChange = false;
    private bool mShowThis = false;
    /// <summary>
    /// Current guide; null means no guide is active, and delayed callbacks check it before touching
    /// anything.
    /// </summary>
    private TaskGuideData mData = null;
    private void Start()
    {
        Input.simulateMouseWithTouches = true;
        EventTriggerManager.SetClickHandler(go, OnDispose);
    }

    /// <summary>
    /// The parameter tf shadows the field tf inside this method. It peeks at DataList[0] and
    /// removes it only once the step can proceed: Resource_Upgrade and the two Treasure_Upgrade
    /// cases wait, without disposing, until a message arrives with a non-null transform.
    /// </summary>
    public void OnChekNextStep(TaskGuideType guideType, Transform tf = null)
    {
        if (mData == null)
            return;
        if (mData != null && mData.DataList.Count > 0)
        {
            TaskGuideType2 type = mData.DataList[0];
            switch (type)
            {
                case TaskGuideType2.Open_Building_Level_Up:
                case TaskGuideType2.Open_Building_Check:
               case TaskGuideType2.OPEN_BUILD_INFO:
                    {
                        mData.DataList.RemoveAt(0);
                        // The tagged handle object is looked up now, but its child is read later,
                        // after the delay that lets the handle populate.
                        GameObject gameObjectHandle1 = GameObject.FindGameObjectWithTag("Main_GameObjectHandle");
                        TimerManager.AddTimer(400, 0, delegate ()
                        {
                            // The guide may have been disposed while the timer was pending.
                            if (mData == null)
                                return;
                            Transform tfchild = (gameObjectHandle1 != null && gameObjectHandle1.transform.childCount > 0) ? gameObjectHandle1.transform.GetChild(0) : null;
                            if (tfchild == null)
                            {
                                OnDispose();
                            }
                            else
                            {
                                RectTransform rt = tfchild.GetComponent<RectTransform>();
                                // The handle's scale is kept so ShowArrow can scale the button's
                                // sizeDelta into its real on-screen size.
                                mData.Scale = rt.localScale;
                                Open_Building_Button(rt.gameObject, gameObjectHandle1, type);
                            }
                        }
                        );
                    }
                    break;
                case TaskGuideType2.Move_Steel_Throne:
                case TaskGuideType2.Offer_A_Reward:
                case TaskGuideType2.Combat_Defense:
                case TaskGuideType2.Game_of_Thrones:
                case TaskGuideType2.Big_Map_Journal:
                    {
                        mData.DataList.RemoveAt(0);
                        // Map buttons are resolved after a delay in UIMapGuideStep, which receives
                        // type as its argument.
                        TimerManager.AddTimer(300, 0, UIMapGuideStep, type);
                    }
                    break;
                case TaskGuideType2.Hero_LvUp:
                case TaskGuideType2.Hero_QualityUp:
                case TaskGuideType2.Hero_SkillUp_1:
                    {
                        if (tf == null)
                        {
                            OnDispose();
                            return;
                        }
                        Transform tfChild = null;
                        if (type == TaskGuideType2.Hero_LvUp)
                            tfChild = tf.Find("HerosListBasePanel/ButtonsRootLeft/BtnUplevel");
                        else if (type == TaskGuideType2.Hero_QualityUp)
                            tfChild = tf.Find("HerosListBasePanel/ButtonsRootLeft/BtnUpgrade");
                        else if (type == TaskGuideType2.Hero_SkillUp_1)
                            tfChild = tf.Find("HerosListBasePanel/ButtonsRootLeft/BtnHero");
                        // The step is consumed before the lookup, so when the button path is
                        // missing the method returns and the overlay stays as it was.
                        mData.DataList.RemoveAt(0);
                        if (tfChild == null)
                            return;
                        UIViewGuideStep(tfChild.gameObject, type, guideType);
                    }
                    break;
                case TaskGuideType2.Hero_SkillUp_2:
                case TaskGuideType2.Hero_SkillUp_3:
                case TaskGuideType2.Add_Friend:
                case TaskGuideType2.Trap_LvUp:
                case TaskGuideType2.Trap_Evolution:
                case TaskGuideType2.Totem_Evolution:
                case TaskGuideType2.Totem_LvUp:
                case TaskGuideType2.Trap_Totem_Item:
                case TaskGuideType2.Treasure_Upgrade_LvUp_1:
                 case TaskGuideType2.Treasure_Upgrade_Evolution_1:
                case TaskGuideType2.Captain_LvUp:
                case TaskGuideType2.Captain_SkillUp:
                case TaskGuideType2.Game_of_Thrones_1:
                case TaskGuideType2.Hero_Tale:
                case TaskGuideType2.Family_Join:
                case TaskGuideType2.Family_Sign:
                case TaskGuideType2.Family_Donate:
                case TaskGuideType2.Family_Assistance:
                case TaskGuideType2.Family_Assistance_1:
                    {
                        if (tf == null)
                        {
                            OnDispose();
                            return;
                        }
                        mData.DataList.RemoveAt(0);
                        UIViewGuideStep(tf.gameObject, type, guideType);
                    }
                    break;
                case TaskGuideType2.Resource_Upgrade:
                case TaskGuideType2.Treasure_Upgrade_LvUp:
                case TaskGuideType2.Treasure_Upgrade_Evolution:
                    if (tf != null)
                    {
                        mData.DataList.RemoveAt(0);
                        UIViewGuideStep(tf.gameObject, type, guideType);
                    }
                    break;
                default:
                    OnDispose();
                    break;
            }
        }
        else
        {
            OnDispose();
        }
    }

    /// <summary>
    /// Points at a button inside a panel. Its world position goes through the UI camera to a screen
    /// point, then into tf's local space, and is lifted above the button. For example, with an
    /// arrow 80 high and a button 60 high, the default branch adds 40 + 60 + 20 = 120, and the
    /// first branch adds 40 + 30 + 20 = 90.
    /// </summary>
    private void UIViewGuideStep(GameObject btn, TaskGuideType2 type1, TaskGuideType type)
    {
        if (btn == null)
        {
            OnDispose();
            return;
        }
        
        mData.CurGo = btn;
        Vector2 localPosition;
        RectTransform rt = mData.CurGo.transform as RectTransform;

        Vector3 v1 = rt.localToWorldMatrix * rt.localPosition;

        Vector3 srceenPos = Common.Base.MonoSceneSingleton<UICamera>.GetInstance().GetCamera().WorldToScreenPoint(rt.position);
        RectTransformUtility.ScreenPointToLocalPointInRectangle(tf, srceenPos, canvas.worldCamera, out localPosition);
        RectTransform rtGO = mData.CurGo.GetComponent<RectTransform>();
        if(type1 == TaskGuideType2.Hero_SkillUp_2 || type1 == TaskGuideType2.Trap_Totem_Item || type1 == TaskGuideType2.Treasure_Upgrade_Evolution || type1 == TaskGuideType2.Treasure_Upgrade_LvUp || type1 == TaskGuideType2.Hero_Tale || type1 == TaskGuideType2.Family_Join || type1 == TaskGuideType2.Family_Assistance)
        {
            localPosition.Set(localPosition.x, localPosition.y + rtArrow.sizeDelta.y * 0.5f + rtGO.sizeDelta.y * 0.5f + 20);
        }
        else if(type1 == TaskGuideType2.Hero_SkillUp_3)
            localPosition.Set(localPosition.x, localPosition.y + rtArrow.sizeDelta.y * 0.5f + rtGO.sizeDelta.y * 0.5f + 30);
        else
            localPosition.Set(localPosition.x, localPosition.y + rtArrow.sizeDelta.y * 0.5f + rtGO.sizeDelta.y+ 20);
        mData.Pos = localPosition;
        // PosType 1 makes ShowArrow assign this value to rtArrow.localPosition.
        mData.PosType = 1;
        // A default guide type marks a single-step guide: with the list emptied, ClickInjectButton
        // ends the guide when this button is clicked.
        if (type == default(TaskGuideType))
        {
            mData.DataList.Clear();
        }
        EventTriggerManager.InjectClickHandler(btn, ClickInjectButton);
        ShowArrow(mData);
    }

    /// <summary>
    /// Runs from a timer, so mData is rechecked. The target comes from the UIMap singleton by step
    /// type, and the arrow is lifted by half the arrow height, the full button height and 20.
    /// </summary>
    private void UIMapGuideStep(TaskGuideType2 type)
    {
        if (mData == null)
            return;
        if (type == TaskGuideType2.Move_Steel_Throne)
            mData.CurGo = Common.Base.MonoSceneSingleton<UIMap>.GetInstance().mPvpBtn;
        else if (type == TaskGuideType2.Offer_A_Reward)
            mData.CurGo = Common.Base.MonoSceneSingleton<UIMap>.GetInstance().mPveBtn;
        else if (type == TaskGuideType2.Combat_Defense)
            mData.CurGo = Common.Base.MonoSceneSingleton<UIMap>.GetInstance().mKingDefBtn;
        else if (type == TaskGuideType2.Big_Map_Journal)
            mData.CurGo = Common.Base.MonoSceneSingleton<UIMap>.GetInstance().BtLog.gameObject;
        else if (type == TaskGuideType2.Game_of_Thrones)
            mData.CurGo = Common.Base.MonoSceneSingleton<UIMap>.GetInstance().BtForces;
        Vector3 srceenPos = Common.Base.MonoSceneSingleton<UICamera>.GetInstance().GetCamera().WorldToScreenPoint(mData.CurGo.transform.position);
        Vector2 localPosition;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(tf, srceenPos, canvas.worldCamera, out localPosition);
        RectTransform rtGO = mData.CurGo.GetComponent<RectTransform>();
        localPosition.Set(localPosition.x, localPosition.y + rtArrow.sizeDelta.y * 0.5f + rtGO.sizeDelta.y + 20);
        mData.Pos = localPosition;
        mData.PosType = 1;
        ShowArrow(mData);
        EventTriggerManager.InjectClickHandler(mData.CurGo, ClickInjectButton);
    }

    /// <summary>
    /// Added to the real button's click so the guide ends once no steps remain; while steps remain,
    /// the overlay waits for the next CHECK_NEXT_TASK_GUIDE_STEP message.
    /// </summary>
    private void ClickInjectButton(GameObject go)
    {
        if(mData == null ||mData.DataList.Count == 0)
        {
            OnDispose();
        }
    }

    /// <summary>
    /// Chooses which button on the building handle to highlight. A Tavern_Recruit guide always uses
    /// InfoButton, whatever the step type; the other step types fall back to disposing when their
    /// button is absent.
    /// </summary>
    private void Open_Building_Button(GameObject go1,GameObject parentCanvas, TaskGuideType2 type)
    {
        if (mData == null)
            return;
        HandleButtonControl control = go1.GetComponent<HandleButtonControl>();
        if (mData.GuideType == TaskGuideType.Tavern_Recruit)
        {
            mData.CurGo = control.InfoButton.gameObject;
        }
        else if (type == TaskGuideType2.Open_Building_Check)
        {
            if(control.EnterButton != null)
                 mData.CurGo =control.EnterButton.gameObject;
            else
            {
                OnDispose();
                return;
            }
        }
        else if (type == TaskGuideType2.Open_Building_Level_Up)
        {
            if (control.LevelUPButton != null)
                 mData.CurGo = control.LevelUPButton.gameObject;
            else
            {
                OnDispose();
                return;
            }
        }
        else if (type == TaskGuideType2.OPEN_BUILD_INFO)
        {
            if (control.InfoButton != null)
                mData.CurGo = control.InfoButton.gameObject;
            else
            {
                OnDispose();
                return;
            }
        }

        EventTriggerManager.InjectClickHandler(mData.CurGo , ClickInjectButton);

        Vector3 srceenPos = Common.Base.MonoSceneSingleton<UICamera>.GetInstance().GetCamera().WorldToScreenPoint(mData.CurGo.transform.position);
        Vector2 localPosition;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(tf, srceenPos, canvas.worldCamera, out localPosition);
        // The arrow sits a fixed 120 above the button, and PosType 2 makes ShowArrow apply it as
        // anchoredPosition.
        localPosition.Set(localPosition.x, localPosition.y + 120);
        mData.Pos = localPosition;
        mData.PosType = 2;
        ShowArrow(mData);
    }

    public void Show(TaskGuideData data,System.Action callback = null)
    {
        mData = data;
        gameObject.SetActive(true);
        // Removing before adding keeps repeated Show calls from registering the same handler
        // twice.
        Messenger.RemoveListener<TaskGuideType, Transform>("CHECK_NEXT_TASK_GUIDE_STEP", OnChekNextStep);
        Messenger.RemoveListener("DISPOSE_TASK_GUIDE", OnDispse);
        Messenger.RemoveListener("CAMERAL_STRETCH", OnDispse);
        Messenger.AddListener<TaskGuideType, Transform>("CHECK_NEXT_TASK_GUIDE_STEP", OnChekNextStep);
        Messenger.AddListener("DISPOSE_TASK_GUIDE", OnDispse);
        Messenger.AddListener("CAMERAL_STRETCH", OnDispse);
        rtUp.sizeDelta = new Vector2(Screen.width, Screen.height);
        rtLeft.sizeDelta = Vector2.zero;
        rtDown.sizeDelta = Vector2.zero;
        rtRight.sizeDelta = Vector2.zero;
        // The callback is deferred through TimerManager rather than invoked here.
        if (callback != null)
            TimerManager.AddTimer(10, 0, callback);
    }

    /// <summary>
    /// Does nothing unless Show has already set mData, then replaces it with data. Screen size and
    /// the target's screen point are both multiplied by the expand factor so they share the mask
    /// panels' units.
    /// </summary>
    public void ShowArrow(TaskGuideData data)
    {
        if (mData == null)
            return;
        mData = data;

        if (mData.CurGo != null)
        {
            float screenHeigth = Screen.height * Common.Base.MonoSingleton<MonoUtil>.GetInstance().GetExpandFactor();
            float screenWidth = Screen.width * Common.Base.MonoSingleton<MonoUtil>.GetInstance().GetExpandFactor();
            RectTransform rtChild = mData.CurGo.GetComponent<RectTransform>();
            Vector2 center;
            Bounds bound;
            Camera camera;
            Vector2 up, left, down, right;
            Vector2 v;
            if (rtChild != null)
            {
                center = rtChild.pivot;
                Vector2 size = rtChild.sizeDelta;
                size.Set(size.x * mData.Scale.x, size.y * mData.Scale.y);
                bound = new Bounds(center, size);
                camera = Common.Base.MonoSceneSingleton<UICamera>.GetInstance().GetCamera();
                v = RectTransformUtility.WorldToScreenPoint(camera, mData.CurGo.transform.position);
                v *= Common.Base.MonoSingleton<MonoUtil>.GetInstance().GetExpandFactor();
                // The four panels form a pinwheel around the target. For example, with pivot
                // (0.5,0.5), size 100x40, point (500,300) and screen 1000x800, the sizes are up
                // (550,480), left (450,320), down (550,280) and right (450,520), leaving a 100x40
                // hole.
                up = new Vector2(v.x + (bound.size.x - bound.size.x * bound.center.x), screenHeigth - (v.y + (bound.size.y - bound.size.y * bound.center.y)));
                left = new Vector2(v.x - bound.size.x * bound.center.x, v.y + (bound.size.y - bound.size.y * bound.center.y));
                down = new Vector2(screenWidth - (v.x - bound.size.x * bound.center.x), v.y - bound.size.y * bound.center.y);
                right = new Vector2(screenWidth - (v.x + bound.size.x * bound.center.x), screenHeigth - (v.y - bound.size.y * bound.center.y));
            }
            else
            {
                // Targets without a RectTransform are treated as 3D objects: their BoxCollider
                // gives the size, MainCamera gives the screen point, and Abs keeps every panel
                // size non-negative.
                bound = GetObjectSize(mData.CurGo);
                Vector2 center1 = bound.center;
                Vector2 size1 = bound.size;
                center1 *= Common.Base.MonoSingleton<MonoUtil>.GetInstance().GetExpandFactor();
                size1 *= Common.Base.MonoSingleton<MonoUtil>.GetInstance().GetExpandFactor();
                camera = Common.Base.MonoSceneSingleton<MainCamera>.GetInstance().GetCamera();
                v = RectTransformUtility.WorldToScreenPoint(camera, mData.CurGo.transform.position);
                v *= Common.Base.MonoSingleton<MonoUtil>.GetInstance().GetExpandFactor();
                up = new Vector2(System.Math.Abs(v.x + size1.x + center1.x), System.Math.Abs(screenHeigth - (v.y + size1.y + center1.y)));
                left = new Vector2(System.Math.Abs(v.x - size1.x - center1.x), System.Math.Abs(v.y + size1.y + center1.y));
                down = new Vector2(System.Math.Abs(screenWidth - (v.x - size1.x - center1.x)), System.Math.Abs(v.y - size1.y + center1.y));
                right = new Vector2(System.Math.Abs(screenWidth - (v.x + size1.x + center1.x)), System.Math.Abs(screenHeigth - (v.y - size1.y + center1.y)));
            }

            rtUp.sizeDelta = up;
            rtLeft.sizeDelta = left;
            rtDown.sizeDelta = down;
            rtRight.sizeDelta = right;
        }
        else
        {
            OnDispose();
            Debug.LogError("TaskGuideData is null");
            return;
        }
        goArrow.SetActive(true);
        mChange = true;

        // For Building guides, Pos is taken as a screen point and converted into tf's local space
        // before being applied.
        if (mData.GuideType == TaskGuideType.Building)
        {
            Vector2 ff;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(tf, mData.Pos, canvas.worldCamera, out ff);
            mData.Pos = ff; 
        }
        if (mData.PosType == 1)
        {
            rtArrow.localPosition = mData.Pos;
        }
        else if (mData.PosType == 2)
        {
            rtArrow.anchoredPosition = mData.Pos;
        }
        else
        {
            rtArrow.position = mData.Pos;
        }
        // Kills any running tween before starting a new bob loop so the loops don't stack.
        rtArrow.DOKill();
        DoMoveArrow();
    }

    /// <summary>
    /// Gives the collider's box scaled by lossyScale, and then by Bili, with the centre scaled by
    /// the same Bili factor.
    /// </summary>
    Bounds GetObjectSize(GameObject go)
    {
        BoxCollider box = go.GetComponent<BoxCollider>();
        Vector3 size = Vector3.zero;
        Vector3 sizeh = box.size;
        Vector3 localScale = go.transform.lossyScale;
        size = new Vector3(sizeh.x * localScale.x, sizeh.y * localScale.y, sizeh.z * localScale.z);
        float bili = Bili();
        size *= bili;
        Vector3 center = box.center;
        center *= bili;
        Bounds bound = new Bounds(center, size);
        return bound;
    }

    /// <summary>
    /// h is the height of the camera view at the distance between the main camera and this object,
    /// 2·d·tan(fov/2). For example, fov 60 and d 10 give h ≈ 11.55, so a near plane of 0.3 yields
    /// 0.31 / 11.55 ≈ 0.027.
    /// </summary>
    private float Bili()
    {
        Camera camera = Camera.main;
        float h;
        float distance = Vector3.Distance(camera.transform.position, this.transform.position);
        h = distance * 2 * Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
        float visiblePlaneDistance = camera.nearClipPlane + 0.01f;
        float bili = visiblePlaneDistance / h;
        return bili;
    }

    /// <summary>
    /// Exposes mShowThis; both disposal paths reset it to false.
    /// </summary>
    public bool isRun
    {
        get { return mShowThis; }
        set { mShowThis = value; }
    }
    /// <summary>
    /// Tweens the arrow 35 units down or up over 0.6 seconds, flips the direction flag and restarts
    /// from OnComplete. The loop runs until DOKill is called on rtArrow.
    /// </summary>
    private void DoMoveArrow()
    {
        float Moveheight;
        if (mChange)
        {
            Vector2 localPosition = rtArrow.anchoredPosition;
            Moveheight = localPosition.y - 35;
        }
        else
        {
            Moveheight = rtArrow.anchoredPosition.y + 35;
        }

        mChange = !mChange;
        rtArrow.DOLocalMoveY(Moveheight, 0.6f).OnComplete(DoMoveArrow).SetEase(Ease.InOutCubic);
    }

    /// <summary>
    /// Returns the go field in place of the component's own object, so Show and OnDispose activate
    /// and deactivate go.
    /// </summary>
    public GameObject gameObject
    {
        get { return go; }
    }

    /// <summary>
    /// Parameterless wrapper matching the Action signature the Messenger listeners use.
    /// </summary>
    void OnDispse()
    {
        OnDispose();
    }

    /// <summary>
    /// The optional parameters let it serve as the click handler set in Start. Clearing mData makes
    /// pending timer callbacks exit, and TaskGuideHandler is told to drop its guide data as well.
    /// </summary>
    public void OnDispose(GameObject go =null,PointerEventData eventData =null)
    {
        mShowThis = false;
        gameObject.SetActive(false);
        goArrow.SetActive(false);
        rtArrow.DOKill();
        mData = null;
        Messenger.RemoveListener<TaskGuideType, Transform>("CHECK_NEXT_TASK_GUIDE_STEP", OnChekNextStep);
        Messenger.RemoveListener("DISPOSE_TASK_GUIDE", OnDispse);
        Messenger.RemoveListener("CAMERAL_STRETCH", OnDispse);
        if (Singleton<TaskGuideHandler>.GetInstance() != null)
            Singleton<TaskGuideHandler>.GetInstance().ClearData();
    }
    /// <summary>
    /// Repeats OnDispose's cleanup of tween, data and listeners, and also detaches the click
    /// handler from go, but doesn't deactivate anything or clear the handler's data.
    /// </summary>
    private void OnDestroy()
    {
        mShowThis = false;
        EventTriggerManager.SetClickHandler(go, null);
        rtArrow.DOKill();
        mData = null;
        Messenger.RemoveListener<TaskGuideType, Transform>("CHECK_NEXT_TASK_GUIDE_STEP", OnChekNextStep);
        Messenger.RemoveListener("DISPOSE_TASK_GUIDE", OnDispse);
        Messenger.RemoveListener("CAMERAL_STRETCH", OnDispse);
    }
}
