/*
 * Turns a guide notification into an arrow on one child of a scroll container, and locks the
 * parent ScrollRect while that arrow is shown. It listens only while enabled. When a notified
 * group and step match one of Ids, it shows or hides the guide alert and picks the child at the
 * given index. After 0.2 s, Delay02 points an arrow at that child, limits clicks to it and clears
 * ifOpen. After 0.3 s, Delay01 copies ifOpen into the parent ScrollRect's scroll flags, so
 * scrolling stays off only when a match armed the arrow first.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using Common.Base;
using NetProto;


/*
 * 需要使用ScrollView scrollContent组件来完成
 * 
 */
public class GuideAgentContainerController : MonoBehaviour {
	
    public BelongToObjectType type = BelongToObjectType.UIRect;

    public GuideStepInfo[] Ids;

    private Transform parentTran;

    private Transform transformTarget;

    /// <summary>
    /// Shared by the three steps: OnNotify sets it true, Delay02 sets it false, and Delay01 applies
    /// whatever value it holds when it runs.
    /// </summary>
    private bool ifOpen = true;

    // Use this for initialization
    void Start () {
	
	}
	
	void OnClick(GameObject go, PointerEventData eventData)
	{
	}
    void OnDestroy()
    {

    }

	void OnEnable () {
        // Subscribing here and unsubscribing in OnDisable means a disabled container ignores guide
        // notifications.
        Messenger.AddListener<GuideStepInfo, int>("NOTIFY_GUIDE_AGENT_CONTAINER", OnNotify);
	}

    void OnDisable()
    {
        Messenger.RemoveListener<GuideStepInfo, int>("NOTIFY_GUIDE_AGENT_CONTAINER", this.OnNotify);
    }

    void OnNotify(GuideStepInfo id, int index)
    {
        // The reset runs before matching, so a notification that matches nothing sets scrolling
        // back on in Delay01.
        ifOpen = true;
        // 根据传入的 id 和 本脚本的 ID 列表对比
        // 当id号和本脚本ID列表有相同值时，执行箭头显示提示等操作
        for (int i = 0; i < Ids.Length; i++)
        {
            if (Ids[i].Group == id.Group && Ids[i].Step == id.Step)
            {
                // 完成提示字符的显示
                Messenger.Broadcast("NOTIFY_GUIDE_AGENT_RECEIVE", id);

                List<GuideWordData> result = UserGuideWhiteList.GetWordsAndVoiceByGroupEnum(id);
                // Words and voice play only when exactly one entry comes back; zero or several
                // entries take the else branch.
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


                // The index is a child position under this object, so it must be below the child
                // count or GetChild throws.
                this.transformTarget = this.gameObject.transform.GetChild(index);

                //lock clicks
                EventTriggerManager.AddWhiteList(null);

                if (this.transformTarget != null)
                {
                    // Runs 0.1 s before Delay01, so ifOpen is already false when the scroll flags
                    // are set.
                    this.Invoke("Delay02", 0.2f);
                }
            }
        }
        // These two lines run for every notification, matched or not, so the scroll flags are
        // always rewritten.
        parentTran = this.transform.parent;
        this.Invoke("Delay01", 0.3f);
        
    }

    void Delay01(){
        if(parentTran != null){
            ScrollRect scroll = parentTran.GetComponent<ScrollRect>();
            if (scroll != null)
            {
                scroll.horizontal = ifOpen;
                scroll.vertical = ifOpen;
            }
        }
    }

    void Delay02()
    {

        if (transformTarget != null)
        {
            // Only OnlyFinger passes the configured type to ArrowUI; every other type draws a
            // UIRect arrow.
            if (this.type == BelongToObjectType.OnlyFinger)
            {
                MonoSingleton<GuideCanvasController>.GetInstance().ArrowUI(transformTarget.gameObject, Vector3.zero, 0, type);
                //关闭所有点击扫描
                EventTriggerManager.ClearWhiteList();
                //开启该点击扫描
                EventTriggerManager.AddWhiteList(transformTarget.gameObject);
                ifOpen = false;
            }
            else
            {
                MonoSingleton<GuideCanvasController>.GetInstance().ArrowUI(transformTarget.gameObject, Vector3.zero, 0, BelongToObjectType.UIRect);

                //关闭所有点击扫描
                EventTriggerManager.ClearWhiteList();
                //开启该点击扫描
                EventTriggerManager.AddWhiteList(transformTarget.gameObject);
                ifOpen = false;
            }
        }
    }


}
