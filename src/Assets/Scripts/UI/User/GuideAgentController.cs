/*
 * Lets a game object register for guide steps and, when the guide reaches one of them, steer the
 * player to it. BelongToObjectType chooses how the guidance looks, and GuideStepInfo identifies a
 * step by group plus step number. GuideAgentController subscribes in Start and unsubscribes in
 * OnDestroy, so it still hears "NOTIFY_GUIDE_AGENT" while inactive; it then acts only if
 * activeSelf is true. On a match, DoingGuideFunc broadcasts receipt, shows or hides the alert, and
 * branches on ObjectType. Each branch draws an arrow or starts a camera move and rewrites the
 * click white lists. Update separately redraws 3D arrows every frame in some cases.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using Common.Base;
using NetProto;

/// <summary>
/// Each value selects one branch in DoingGuideFunc; Update also checks DragonArrow.
/// </summary>
public enum BelongToObjectType
{
    UIRect,         //矩形箭头
    ThreeD,         //3D箭头
    UICycle,        //圆箭头
    MapUI,          //地图箭头
    OnlyFinger,               // 一个小手指
    Tip,              //提示
    ThreeDNotMove,      //场景里的3D箭头，但不移动
    DragonArrow,         //3D前半龙骑士箭头
}
/// <summary>
/// store step and group of guide
/// </summary>
[System.Serializable] //so that can be set value in UnityEditor Console
public class GuideStepInfo
{
    /// <summary>
    /// A step counts as cleared only when Step is -1 and Group is None.
    /// </summary>
    public int Step;

    public GuideGroupEnum Group = GuideGroupEnum.None;

    private int mStep = -1;

    //skip some step
    public void Clean() {
        // This sets exactly the pair that ifClean tests. A fresh instance has Group None but Step
        // 0, so ifClean returns false until Clean is called.
        Group = GuideGroupEnum.None;
        Step = -1;
    }
    public bool ifClean() {
        return Group == GuideGroupEnum.None && Step == -1;
    }
}
/// <summary>
/// 这个脚本用来控制用户指导模块---指导箭头的实现
/// 使用方法：
/// 功能很强大，只需要将该脚本拖到需要指导的UI控件上，确定位置。
/// </summary>

public class GuideAgentController : MonoBehaviour {

    //设置箭头在父物体上的位置类型
    public BelongToObjectType ObjectType = BelongToObjectType.UIRect;

    //设置箭头的缩放比例
	public int scaleDependent = 0;

    /// <summary>
    /// An entry matches a notification only when both Group and Step are equal, so one agent can
    /// answer several steps.
    /// </summary>
    public GuideStepInfo[] Ids;

	// Use this for initialization
	void Start () {
        // The listener lives from Start until OnDestroy, so disabling the object does not
        // unsubscribe it; OnNotify filters on activeSelf instead.
        Messenger.AddListener<GuideStepInfo, Vector3>("NOTIFY_GUIDE_AGENT", this.OnNotify);
	}

    void OnClick(GameObject go, PointerEventData eventData)
    {

    }

    void OnDestroy()
    {
        Messenger.RemoveListener<GuideStepInfo, Vector3>("NOTIFY_GUIDE_AGENT", this.OnNotify);
    }
	
	void Update()
	{
	    // While the flag stays set, a DragonArrow agent redraws its 3D arrow every frame, not only
	    // when notified.
	    if (ObjectType == BelongToObjectType.DragonArrow && UserGuideWhiteList.IsArrowAmongDrogon)
	    {
            MonoSingleton<GuideCanvasController>.GetInstance().ArrowThreeD(gameObject);
	    }

        for (int i = 0; i < Ids.Length; i++)
        {
            // This entry redraws whenever the object is active, whatever the guide's current step
            // is. The ShowShop entry below also requires the manager's current step to be ShowShop
            // step 2.
            if (Ids[i].Group == GuideGroupEnum.FirstFight && Ids[i].Step == 1020 && this.gameObject.activeSelf)
            {
                MonoSingleton<GuideCanvasController>.GetInstance().ArrowThreeD(gameObject);
            }

            if (Ids[i].Group == GuideGroupEnum.ShowShop && Ids[i].Step == 2 &&
                this.gameObject.activeSelf
                && UserGuideManager.GetInstance().GetGuideStepInfo().Group == GuideGroupEnum.ShowShop 
                && UserGuideManager.GetInstance().GetGuideStepInfo().Step == 2)
            {
                MonoSingleton<GuideCanvasController>.GetInstance().ArrowThreeD(gameObject);
            }
        }
    }

    void Awake()
	{
	}

    void OnDisable()
    {
    }

    void OnNotify(GuideStepInfo id, Vector3 rotation)
	{
        // 根据传入的 id 和 本脚本的 ID 列表对比
        // 当id号和本脚本ID列表有相同值时，执行箭头显示提示等操作
        for (int i = 0; i < Ids.Length; i++)
        {
            // activeSelf checks only this object's own flag, so an object under an inactive parent
            // still passes.
            if (Ids[i].Group == id.Group && Ids[i].Step == id.Step && this.gameObject.activeSelf)
            {
                // Duplicate matching entries in Ids make this run once per duplicate.
                DoingGuideFunc(id, rotation);
            }
        }
        
    }

    private void DoingGuideFunc(GuideStepInfo id, Vector3 rotation)
    {

        // Receipt is broadcast before any UI or white-list change.
        Messenger.Broadcast<GuideStepInfo>("NOTIFY_GUIDE_AGENT_RECEIVE", id);

        List<GuideWordData> result = UserGuideWhiteList.GetWordsAndVoiceByGroupEnum(id);
        // Words and voice play only for exactly one entry; an empty or multi-entry result takes
        // the else branch.
        if (result.Count == 1)
        {
            MonoSingleton<GuideCanvasController>.GetInstance().HideAlertIf(true);
            MonoSingleton<GuideCanvasController>.GetInstance().ShowAlert(result[0].Words);
            MonoSingleton<AudioPlayer>.GetInstance().PlayGuideAudio(result[0].Voice);
        }
        else
        {
            MonoSingleton<GuideCanvasController>.GetInstance().HideAlertIf(false);
        }


        RectTransform rTransform = this.gameObject.GetComponent<RectTransform>();

        //  禁用物体交互， 箭头指示功能
        if (ObjectType == BelongToObjectType.UIRect || ObjectType == BelongToObjectType.UICycle)
        {
            // Rotation and scaleDependent go to the arrow only in the UIRect, UICycle, OnlyFinger
            // and Tip branches.
            MonoSingleton<GuideCanvasController>.GetInstance().ArrowUI(this.gameObject,rotation, scaleDependent, ObjectType);

            //关闭所有点击扫描
            EventTriggerManager.ClearWhiteList();
            //开启该点击扫描 指导的对象
            EventTriggerManager.AddWhiteList(this.gameObject);

            UserGuideWhiteList.ClearWhiteList();
            UserGuideWhiteList.AddWhiteList(null);
        }
        else if (ObjectType == BelongToObjectType.ThreeD)
        {
            MainUiNames[] uiNames = {
            };
            Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);

            // The camera is moved to this object with 2400 and the step id. The event-trigger
            // white list is then left with only null, so this object is not added as a click
            // target.
            MonoSceneSingleton<MainCamera>.GetInstance().GetCamera().GetComponent<CameraController>().BeginCameraAutoMoveForGuide(this.gameObject, 2400, id);

            //关闭所有点击扫描
            EventTriggerManager.ClearWhiteList();
            //开启该点击扫描
            EventTriggerManager.AddWhiteList(null);

            UserGuideWhiteList.ClearWhiteList();
            // 添加那些物体显示指针
            UserGuideWhiteList.AddWhiteList(null);
        }
        else if (ObjectType == BelongToObjectType.MapUI)
        {
            //关闭所有点击扫描
            EventTriggerManager.ClearWhiteList();
            //开启该点击扫描
            EventTriggerManager.AddWhiteList(this.gameObject);

            // The click target is set before the map camera starts moving. This branch draws no
            // ArrowUI and leaves UserGuideWhiteList as it was.
            Camera.main.GetComponent<MapCameraController>().BeginCameraAutoMoveForGuide(this.gameObject, 30, id);
        }
        else if (ObjectType == BelongToObjectType.OnlyFinger)
        {
            MonoSingleton<GuideCanvasController>.GetInstance().ArrowUI(this.gameObject, rotation, scaleDependent, ObjectType);
            //关闭所有点击扫描
            EventTriggerManager.ClearWhiteList();
            //开启该点击扫描
            EventTriggerManager.AddWhiteList(this.gameObject);

            UserGuideWhiteList.ClearWhiteList();
            UserGuideWhiteList.AddWhiteList(null);
        }
        else if (ObjectType == BelongToObjectType.Tip)
        {
            //显示一个提示
            MonoSingleton<GuideCanvasController>.GetInstance().ArrowUI(this.gameObject, rotation, scaleDependent, ObjectType);
            //关闭所有点击扫描
            EventTriggerManager.ClearWhiteList();
            //开启该点击扫描
            EventTriggerManager.AddWhiteList(this.gameObject);

            UserGuideWhiteList.ClearWhiteList();
            UserGuideWhiteList.AddWhiteList(null);
        }else if(ObjectType == BelongToObjectType.ThreeDNotMove)
        {

            // The arrow is drawn once with no camera move. Here the object goes into
            // UserGuideWhiteList, while the event-trigger list gets only null.
            MonoSingleton<GuideCanvasController>.GetInstance().ArrowThreeD(this.gameObject);
            //关闭所有点击扫描
            EventTriggerManager.ClearWhiteList();
            EventTriggerManager.AddWhiteList(null);

            UserGuideWhiteList.ClearWhiteList();
            //add objects to show the Pinter
            UserGuideWhiteList.AddWhiteList(this.gameObject);
            MainUiNames[] uiNames = {
            };
            Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
            
        }else if(ObjectType == BelongToObjectType.DragonArrow)
        {
            // This branch is the same as ThreeDNotMove but sends no main-UI broadcast; Update
            // keeps redrawing the arrow while IsArrowAmongDrogon is set.
            MonoSingleton<GuideCanvasController>.GetInstance().ArrowThreeD(this.gameObject);
            //关闭所有点击扫描
            EventTriggerManager.ClearWhiteList();
            EventTriggerManager.AddWhiteList(null);

            UserGuideWhiteList.ClearWhiteList();
            //add objects to show the Pinter
            UserGuideWhiteList.AddWhiteList(this.gameObject);
        }
    }




}
