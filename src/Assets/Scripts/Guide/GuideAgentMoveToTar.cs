/*
 * Listens while enabled for the agent-move guide message and reacts only when the step's Group and
 * Step both match an entry in Ids. On a match it hides the main UI controls and clears the guide
 * arrow. It then starts the camera's automatic guide move toward this object and resets both input
 * white lists to a single null entry.
 */
using Common.Base;
using UnityEngine;

/// <summary>
/// 引导步骤 - 移动到战斗的引导控制器
/// </summary>
public class GuideAgentMoveToTar : MonoBehaviour
{
    public GuideStepInfo[] Ids;

	// Use this for initialization
	void Start ()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable means only active instances react to the
        // message.
        Messenger.AddListener<GuideStepInfo, Vector3>("NOTIFY_GUIDE_AGENT_MOVE_TO_TAR", this.OnNotify);
    }

    void OnDisable()
    {
        Messenger.RemoveListener<GuideStepInfo, Vector3>("NOTIFY_GUIDE_AGENT_MOVE_TO_TAR", this.OnNotify);
    }

    void OnNotify(GuideStepInfo id, Vector3 rotation)
    {
        for (int i = 0; i < Ids.Length; i++)
        {
            // The loop does not stop at the first match, so duplicate matching entries in Ids run
            // the whole block again.
            if (Ids[i].Group == id.Group && Ids[i].Step == id.Step)
            {
                RectTransform rectTransform = gameObject.GetComponent<RectTransform>();

                //主UI界面控制
                MainUiNames[] uis = { };
                // An empty list with true hides every control UI, because GuideMainUIControl first
                // sets all entries to !true and then shows none.
                Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uis, true);
                GuideCanvasController.GetInstance().ClearArrow();
                //MOVE CAMERA TO CUR AGENT
                Camera.main.GetComponent<CameraController>().BeginCameraAutoMoveForGuide(gameObject, 2400f, id);
                EventTriggerManager.ClearWhiteList();
                EventTriggerManager.AddWhiteList(null);
                UserGuideWhiteList.ClearWhiteList();
                UserGuideWhiteList.AddWhiteList(null);
            }
        }

    }
}
