/*
 * Runs the reward reveal. StartShow takes a queue of GetObj, opens the panel, creates one position
 * slot per entry and starts dequeuing after 0.1 s. Each entry becomes a GeneralGetObjsItem whose
 * icon atlas follows its type: the first five fly in from PosStart and continue when their tween
 * completes, while later ones are placed instantly and continue at once. When the queue empties, a
 * blinking prompt appears, and the next click on the panel destroys the slots, resets state,
 * closes the panel and runs the end callback. Hero and captain detail panels open through
 * ShowHeroOrCap.
 */
using Common.Base;
using Common.Tools;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GeneralGetObjsCanvas : MonoSceneSingleton<GeneralGetObjsCanvas>
{
    public Transform Container;
    /// <summary>
    /// One slot per queued entry, indexed by itemIndex in ShowOneGetObj.
    /// </summary>
    private Transform[] PTransforms;

    public Transform PosStart;

    public GeneralGetObjsPanel MGeneralGetObjsPanel;
    public GeneralGetHeroPanel MGeneralGetHeroPanel;
    public GeneralGetCaptainPanel MGeneralGetCaptainPanel;
    
    private int showCount;//一共需要显示几个
    /// <summary>
    /// Next slot to fill; only the closing click in OnCanvasClick resets it to 0.
    /// </summary>
    private int itemIndex;//放到第几个位置上
    private Queue<GetObj> getObjsQueue = new Queue<GetObj>();
    /// <summary>
    /// True once every entry has been shown; gates OnCanvasClick so clicks during the reveal are
    /// ignored.
    /// </summary>
    private bool showOver = false;

    /// <summary>
    /// Compared by reference in OnShowHeroOrCapClose to decide whether a closed detail panel
    /// belongs to the item on show.
    /// </summary>
    private GetObj curGetObj;//当前正在显示的GetObjs

    public Text TextClickPmt;

    private Callback endCallBack;

	// Use this for initialization
	void Start () {
        EventTriggerManager.SetClickHandler(MGeneralGetObjsPanel.gameObject, OnCanvasClick);
        // Detail panels broadcast this on close; OnSingletonDestroy removes the listener again.
        Messenger.AddListener<GetObj>("OnShowHeroOrCaptainClose", OnShowHeroOrCapClose);
    }

    void OnCanvasClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (showOver)
        {
            showOver = false;
            getObjsQueue.Clear();
            showCount = 0;
            itemIndex = 0;
            curGetObj = null;
            
            // Destroys every GameObject under Container that carries GetObjPos, along with the
            // item children placed in those slots; Container itself is skipped if it carries the
            // component too.
            var posList = Container.GetComponentsInChildren<GetObjPos>();
            for (int i = 0; i < posList.Length; ++i)
            {
                if (posList[i].transform != Container)
                {
                    DestroyImmediate(posList[i].gameObject);
                }
            }
            MGeneralGetObjsPanel.ClosePanel();

            Messenger.Broadcast("NOTIFY_CLOSE_GENERAL_GET_OBJ"); 

            // endCallBack runs after the close broadcast and only on this closing click.
            if (endCallBack != null)
            {
                endCallBack();
            }
        }
    }

    protected override void OnSingletonDestroy()
    {
        EventTriggerManager.SetClickHandler(MGeneralGetObjsPanel.gameObject, null);
        Messenger.RemoveListener<GetObj>("OnShowHeroOrCaptainClose", OnShowHeroOrCapClose);
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void AddQueue(GetObj obj)
    {
        getObjsQueue.Enqueue(obj);
    }

    public void StartShow(Queue<GetObj> tempQueue,Callback funCallback=null)
    {
        showOver = false;
        // The caller's queue object is kept, not copied, so dequeuing here also empties the
        // caller's queue.
        getObjsQueue = tempQueue;
        endCallBack = funCallback;

        TextClickPmt.gameObject.SetActive(false);
        // An empty queue returns before the panel opens and leaves showOver false, so no closing
        // click is accepted for it.
        if (getObjsQueue.Count == 0)
        {
            return;
        }
        if (!MGeneralGetObjsPanel.gameObject.activeSelf)
        {
            MGeneralGetObjsPanel.OpenPanel();
        }
        // Up to five items are centred with a 0.5 pivot; six or more are laid out from the left
        // edge.
        if (getObjsQueue.Count <= 5)
        {
            Container.transform.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 1);
        }
        else
        {
            Container.transform.GetComponent<RectTransform>().pivot = new Vector2(0f, 1);
        }
        PTransforms = new Transform[getObjsQueue.Count];

        // Count is read on every pass, but nothing dequeues yet, so 7 entries give slots Pos0 to
        // Pos6.
        for (int i = 0; i < getObjsQueue.Count; ++i)
        {
            var obj = Instantiate(PosStart.gameObject);
            obj.gameObject.SetActive(true);
            obj.transform.SetParent(Container);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.name = string.Format("Pos{0}", i);
            PTransforms[i] = obj.transform;
        }

        showCount = getObjsQueue.Count;
        // The first item appears after 0.1 s; Func01 is invoked by its string name.
        this.Invoke("Func01", 0.1f);

        Messenger.Broadcast("NOTIFY_OPEN_GENERAL_GET_OBJ"); 
    }

    void DoFlicker()
    {
        TextClickPmt.DOFade(TextClickPmt.color.a == 0 ? 1 : 0, 0.9f).SetEase(Ease.InCubic).OnComplete(DoFlicker);
    }

    void Func01()
    {
        if (getObjsQueue != null && getObjsQueue.Count > 0)
        {
            ShowOneGetObj(getObjsQueue.Dequeue());
        }
    }

    /// <summary>
    /// 继续下一个展示
    /// </summary>
    void ContinueShow()
    {
        // Reaching an empty queue marks the reveal done and starts the blinking prompt.
        if (getObjsQueue.Count == 0)
        {
            showOver = true;

            TextClickPmt.gameObject.SetActive(true);
            TextClickPmt.DOFade(0, 0.9f).OnComplete(DoFlicker);
        }
        else
        {
            ShowOneGetObj(getObjsQueue.Dequeue());
        }
    }

    void ShowOneGetObj(GetObj obj)
    {
        curGetObj = obj;

        var asset = Util.LoadResource<GameObject>("Prefab/Control/GeneralGetObjsItem");
        var itemObj = Instantiate(asset);
        var eachObj = itemObj.GetComponent<GeneralGetObjsItem>();

        eachObj.name = "test" + itemIndex;
        Atlas tempImageIcon;

        switch (obj.type)
        {
            case GetObjType.Source:
                tempImageIcon = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Currency);
                eachObj.Init(tempImageIcon, obj.Icon, obj.name, obj.num, obj.grade);

                break;
            case GetObjType.Item:
                tempImageIcon = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
                eachObj.Init(tempImageIcon, obj.Icon, obj.name, obj.num, obj.grade);

                break;
            case GetObjType.Hero:
                tempImageIcon = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
                eachObj.Init(tempImageIcon, obj.Icon, obj.name, obj.num, obj.grade);

                break;
            case GetObjType.Captain:
                tempImageIcon = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.FightUI);
                eachObj.Init(tempImageIcon, obj.Icon, obj.name, obj.num, obj.grade);

                break;
            case GetObjType.Treasure:

                tempImageIcon = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Teasure);
                eachObj.Init(tempImageIcon, obj.Icon, obj.name, obj.num, obj.grade);
                break;
            case GetObjType.Trigger:

                tempImageIcon = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Totemandtrap);
                eachObj.Init(tempImageIcon, obj.Icon, obj.name, obj.num, obj.grade);
                break;
            case GetObjType.Chancel:
                tempImageIcon = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Chancel);
                eachObj.Init(tempImageIcon, obj.Icon, obj.name, obj.num, obj.grade);
                break;
            default:
                break;
        }
        // The first five slots animate: the item jumps to PosStart's world position, tweens local
        // X to 0 over 0.5 s, and OnItemMovingDone continues. From the sixth on, items snap into
        // their slot and ContinueShow is called directly, so all remaining items land in the same
        // frame. With 7 entries: five timed fly-ins, then items 6 and 7 at once, then the prompt.
        if (itemIndex < 5)
        {
            eachObj.transform.SetParent(PTransforms[itemIndex]);
            Vector3 v = eachObj.transform.localPosition;
            v.y = 0;
            eachObj.transform.localPosition = v;
            eachObj.transform.position = PosStart.transform.position;
            itemObj.transform.localScale = Vector3.one;
            itemIndex++;

            eachObj.transform.DOLocalMoveX(0, 0.5f).OnComplete(OnItemMovingDone);
        }
        else
        {
            eachObj.transform.SetParent(PTransforms[itemIndex]);
            eachObj.transform.localPosition = Vector3.zero;
            itemObj.transform.localScale = Vector3.one;
            itemIndex++;
            //这种情况下没弹出界面，直接调用
            ContinueShow();
        }
    }

    void OnItemMovingDone()
    {
        if (curGetObj.type == GetObjType.Hero || curGetObj.type == GetObjType.Captain)
        {
            //简化展示流程
            ContinueShow();
        }
        else
        {
            ContinueShow();
        }
    }

    /// <summary>
    /// Ignores null and any GetObj other than the current one, so a close from an earlier item does
    /// not advance the queue.
    /// </summary>
    void OnShowHeroOrCapClose(GetObj arg1)
    {
        if (arg1 != null)
        {
            if (arg1 == curGetObj)
            {
                ContinueShow();
            }
        }
    }


    /// <summary>
    /// 显示英雄或是魂匣的界面
    /// </summary>
    /// <param name="tempObj"></param>
    public void ShowHeroOrCap(GetObj tempObj,Callback fnCallback = null )
    {
        // Only Hero and Captain types open a panel; each panel is opened before InitGetObj fills
        // it, and the callback passes straight through.
        if (tempObj.type == GetObjType.Hero || tempObj.type == GetObjType.Captain)
        {
            if (tempObj.type == GetObjType.Hero)
            {
                MGeneralGetHeroPanel.OpenPanel();
                MGeneralGetHeroPanel.InitGetObj(tempObj,fnCallback);
            }
            if(tempObj.type == GetObjType.Captain)
            {
                MGeneralGetCaptainPanel.OpenPanel();
                MGeneralGetCaptainPanel.InitGetObj(tempObj,fnCallback);
            }
        }
    }
}

/// <summary>
/// Plain data for one reward; a new instance defaults to a Hero with grade 3, num 2 and dataID
/// 10010001.
/// </summary>
public class GetObj
{
    public GetObjType type = GetObjType.Hero;
    public string Icon = string.Empty;
    public Atlas CurAtlas = null;
    public int grade = 3;
    public string name = string.Empty;
    public int dataID = 10010001;
    public int num = 2;
    public Callback func;

}
