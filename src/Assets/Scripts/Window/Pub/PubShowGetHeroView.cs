/*
 * Shows the heroes a summon returned as cards, either one card in the centre or ten that fly out
 * to target slots and then flip over one after another. Init builds the cards and starts the
 * animation chain. OnMoveOver counts arrivals and starts the first flip, and OnRotateOver starts
 * each next flip until all are revealed. Only then does mCanCloseHeroInfo allow a background click
 * to close the panel and run the caller's callback. A flashing "click" prompt loops on its own
 * tween, and CleanGrid removes leftover cards on open and close.
 */
using System;
using System.Collections.Generic;
using Common.Base;
using Common.Tools;
using DG.Tweening;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PubShowGetHeroView : UIPanel
{
    public GameObject imgBG;
    public Transform tfGrid;
    public Text TextClickPmt;
    public GameObject goShare;
    /// <summary>
    /// Slot transforms for the ten-card layout; card i is parented to element i, so at least ten
    /// are needed.
    /// </summary>
    public Transform[] MTfTargets;
    public Transform MCenterTf;
    public GameObject uiStartEffect;
    private Callback mCallBack;
    private List<PubShowGetHeroViewItem> mViewItems;
    /// <summary>
    /// Counts ten-card fly-in tweens that have finished; the flip sequence starts when it reaches
    /// 10.
    /// </summary>
    private int mMoveOverNum;
    /// <summary>
    /// Index of the card currently flipping during the ten-card reveal.
    /// </summary>
    private int mRotateIndex;
    /// <summary>
    /// Stays false until the last card has been revealed, so an early background click does
    /// nothing.
    /// </summary>
    private bool mCanCloseHeroInfo;

    private void Start()
    {
        // On Windows Phone and Windows Store players the share button is hidden.
        if (((Application.platform == RuntimePlatform.WP8Player) || (Application.platform == RuntimePlatform.WSAPlayerARM)) || (Application.platform == RuntimePlatform.WSAPlayerX64) || (Application.platform == RuntimePlatform.WSAPlayerX86))
        {
            this.goShare.SetActive(false);
        }
        EventTriggerManager.SetClickHandler(this.imgBG, new VoidPointerDataDelegate(this.OnCloseShowGetHeroList));
        EventTriggerManager.SetClickHandler(this.goShare, new VoidPointerDataDelegate(this.OnShareHandler));
        // The share button is also hidden when the player's ifEYOUSHARE flag is false, even on
        // other platforms.
        if (!Singleton<PlayerManager>.GetInstance().ifEYOUSHARE)
        {
            this.goShare.SetActive(false);
        }
    }

    private void OnDestroy()
    {
        // Clearing the handlers keeps EventTriggerManager from calling back into this destroyed
        // panel.
        EventTriggerManager.SetClickHandler(this.imgBG, null);
        EventTriggerManager.SetClickHandler(this.goShare, null);
    }

    protected override void OnOpenPanel()
    {
        this.CleanGrid();
        this.uiStartEffect.gameObject.SetActive(false);
    }

    protected override void OnClosePanel()
    {
        this.CleanGrid();
        this.uiStartEffect.gameObject.SetActive(false);
    }

    private void OnShareHandler(GameObject go, PointerEventData eventData)
    {
        // Sharing is skipped when no SDK interface is available.
        if (SDKFactory.GetInterface != null)
        {
            MonoSingleton<DownLoadPicture>.GetInstance().ShareToNet(100001);
        }
    }

    private void OnCloseShowGetHeroList(GameObject go, PointerEventData eventData)
    {
        if (mCanCloseHeroInfo)
        {
            // The panel is closed first and the caller's callback runs afterwards, with the same
            // gate checked again inside OnCloseHeroGetHeroInfoPanel.
            ClosePanel(null, null);
            this.OnCloseHeroGetHeroInfoPanel(go, eventData);
        }
    }

    public void Init(List<PubShowGetHeroViewItemVo> list, Callback callback)
    {
        this.mCanCloseHeroInfo = false;
        this.mCallBack = callback;
        // Starts the prompt by fading it to transparent; DoFlicker then keeps it flashing.
        TextClickPmt.DOFade(0, 0.9f).OnComplete(DoFlicker);

        GameObject prefab = Util.LoadResource<GameObject>("Prefab/Control/ShowGetHeroViewItem");
        // Only list sizes 1 and 10 build cards; any other count leaves mViewItems as it was and
        // shows nothing new.
        if (list.Count == 1)
        {
            this.mViewItems = new List<PubShowGetHeroViewItem>();
            GameObject g = GameObject.Instantiate<GameObject>(prefab);
            g.transform.SetParent(this.MCenterTf);
            g.transform.localScale = Vector3.one;
            g.transform.localPosition = Vector3.zero;
            PubShowGetHeroViewItem pubShowGetHeroViewItem = g.GetComponent<PubShowGetHeroViewItem>();
            pubShowGetHeroViewItem.Init(list[0]);
            this.mViewItems.Add(pubShowGetHeroViewItem);
            this.mMoveOverNum = 0;
            this.uiStartEffect.gameObject.SetActive(true);
            // While the pub-explore guide group is unfinished, the single reveal closes the panel
            // at once instead of waiting for a click.
            if (!Singleton<UserGuideManager>.GetInstance().GuideGroupIsCompleted(GuideGroupEnum.ExplorePub))
            {
                this.mViewItems[0].StarRotate(new Callback(this.OneRotateOverGuide));
            }
            else
            {
                this.mViewItems[0].StarRotate(new Callback(this.OneRotateOver));
            }
        }
        if (list.Count == 10)
        {
            this.mViewItems = new List<PubShowGetHeroViewItem>();
            for (int i = 0; i < list.Count; i++)
            {
                GameObject g = GameObject.Instantiate<GameObject>(prefab);
                // Each card is parented to its slot but placed at the centre in world space, so
                // the later local move to zero flies it from the centre into its slot.
                g.transform.SetParent(this.MTfTargets[i]);
                g.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                g.transform.position = this.MCenterTf.position;
                PubShowGetHeroViewItem pubShowGetHeroViewItem = g.GetComponent<PubShowGetHeroViewItem>();
                pubShowGetHeroViewItem.Init(list[i]);
                this.mViewItems.Add(pubShowGetHeroViewItem);
            }
            this.mMoveOverNum = 0;
            this.uiStartEffect.gameObject.SetActive(true);
            for (int k = 0; k < this.mViewItems.Count; k++)
            {
                // Cards fly in face down, showing their hidden side until their flip.
                this.mViewItems[k].AsBlack();
                this.mViewItems[k].transform.DOLocalMove(Vector3.zero, 0.2f, false).OnComplete(this.OnMoveOver);
                this.mViewItems[k].transform.DOScale(Vector3.one, 0.1f);
            }
        }
    }

    /// <summary>
    /// Used during the guide, so the panel closes without setting mCanCloseHeroInfo and without
    /// running mCallBack.
    /// </summary>
    private void OneRotateOverGuide()
    {
        ClosePanel(null, null);
    }

    private void OnMoveOver()
    {
        this.mMoveOverNum++;
        // Fires once all ten fly-ins have finished; the flips then run strictly one at a time,
        // starting from card 0.
        if (this.mMoveOverNum == 10)
        {
            this.uiStartEffect.gameObject.SetActive(false);
            this.mRotateIndex = 0;
            this.mViewItems[0].StarRotate(new Callback(this.OnRotateOver));
        }
    }

    private void OneRotateOver()
    {
        this.mCanCloseHeroInfo = true;
    }

    /// <summary>
    /// Each card's completion starts the next one; when the index goes from 9 to 10 the chain stops
    /// and closing is allowed.
    /// </summary>
    private void OnRotateOver()
    {
        this.mRotateIndex++;
        if (this.mRotateIndex < 10)
        {
            this.mViewItems[this.mRotateIndex].StarRotate(new Callback(this.OnRotateOver));
        }
        else
        {
            this.mCanCloseHeroInfo = true;
        }
    }

    private void DoFlicker()
    {
        // Fades toward the opposite of the current alpha every 0.9 s and re-queues itself, so the
        // prompt keeps flashing with no end.
        this.TextClickPmt.DOFade((float) ((this.TextClickPmt.color.a != 0f) ? 0 : 1), 0.9f).OnComplete(this.DoFlicker).SetEase(Ease.InCubic);
    }

    private void OnCloseHeroGetHeroInfoPanel(GameObject go, PointerEventData eventData)
    {
        if (this.mCanCloseHeroInfo && (this.mCallBack != null))
        {
            this.mCallBack();
        }
    }

    /// <summary>
    /// Destroys every card component found under tfGrid and MCenterTf; Unity's Destroy takes effect
    /// at the end of the frame.
    /// </summary>
    private void CleanGrid()
    {
        PubShowGetHeroViewItem[] componentsInChildren = this.tfGrid.GetComponentsInChildren<PubShowGetHeroViewItem>();
        int index = 0;
        int length = componentsInChildren.Length;
        while (index < length)
        {
            UnityEngine.Object.Destroy(componentsInChildren[index].gameObject);
            index++;
        }
        PubShowGetHeroViewItem[] viewItemArray2 = this.MCenterTf.GetComponentsInChildren<PubShowGetHeroViewItem>();
        index = 0;
        length = viewItemArray2.Length;
        while (index < length)
        {
            UnityEngine.Object.Destroy(viewItemArray2[index].gameObject);
            index++;
        }
    }
}
