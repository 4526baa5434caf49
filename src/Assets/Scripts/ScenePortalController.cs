/*
 * Makes a main-scene building clickable, opening the UI panel chosen by Type. A highlight effect
 * stays visible while CommanderHeroManager reports a newly obtained captain that is owned. The
 * effect is refreshed once at Start and on each CAPTAIN_GET_NEW_CAPTAIN message. Clicks are
 * filtered by the user-guide whitelist, by land dragging and by UI under the pointer.
 */
using UnityEngine;
using Common.Base;

public class ScenePortalController : MonoBehaviour
{
    public GameObject GetCaptainEffect;            //获得将领时特效
    public PanelName Type;
    public Callback<Transform> TaskGuideHandlerCallBack;            //高亮新手引导
    void Start()
    {
        Messenger.AddListener("CAPTAIN_GET_NEW_CAPTAIN", OnGetNewCaptain);
        // Called directly once so the effect matches the current state on load, without waiting
        // for the next message.
        OnGetNewCaptain();
    }

    private void OnGetNewCaptain()
    {
        CommanderHeroData data = Singleton<CommanderHeroManager>.GetInstance().GetNewGetCaptain();
        if (data != null && data.ifHave)
        {
            if (GetCaptainEffect != null)
            {
                GetCaptainEffect.gameObject.SetActive(true);
            }
        }
        else
        {
            if (GetCaptainEffect != null)
            {
                GetCaptainEffect.gameObject.SetActive(false);
            }
        }
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("CAPTAIN_GET_NEW_CAPTAIN", OnGetNewCaptain);
    }

    //处理点击建筑的事件
    void OnMouseUp() //点击
    {
        // An empty whitelist means no restriction; a non-empty one lets only the listed objects
        // respond to clicks.
        if (UserGuideWhiteList.WhiteList.Count > 0)
        {
            bool IsInList = false;
            for (int i = 0; i < UserGuideWhiteList.WhiteList.Count; i++)
            {
                if (UserGuideWhiteList.WhiteList[i] == gameObject)
                {
                    IsInList = true;
                    break;
                }
            }
            if (!IsInList)
            {
                return;
            }
        }

        // A release that ends a drag only clears the drag flag.
        if (Land.IsLandDraged()) //是否拖动状态
        {
            Land.SetLandDraged(false);
            return;
        }
        if (Util.IsPointerOverUIObject(Input.mousePosition)) //是否是UI
        {
            return;
        }
        if (Type == PanelName.Pub)
        {
            ///打开酒馆界面
            MonoSceneSingleton<UIMain>.GetInstance().OpenPanel(PanelName.Pub);
        }
        else if (Type == PanelName.Activity)
        {
        }
        else if (Type == PanelName.Commander)
        {
            ///打开将领界面
            MonoSceneSingleton<UIMain>.GetInstance().OpenPanel(PanelName.Commander);
            // Opening the commander panel hides the effect until the next message shows it again.
            if (GetCaptainEffect != null)
            {
                GetCaptainEffect.gameObject.SetActive(false);
            }
        }

        // Runs with null after any click that passes the checks, including the Activity type,
        // which opens nothing.
        if (TaskGuideHandlerCallBack != null)
        {
            TaskGuideHandlerCallBack(null);
        }
    }

    // Update is called once per frame
    void Update()
    {


    }
}
