/*
 * Holds several Unity UI components built on DOTween tweens and a shared click-handler helper.
 * AddResourcePanel lists items from the items table whose single resourcetype matches the source
 * type passed in the dialog data. It lets the player pick one item and a count, sends a use
 * request, and on the server reply updates item, hero, treasure, trap and money state before
 * refreshing its own views. The Guide classes only enable images or objects and set animator
 * speeds. BarracksHeroListItem shows one hero and forwards clicks to a UIBarracksList, while
 * BarracksSettingShowHero shows one barrack slot (locked, empty or filled), supports a long-press
 * pulse that enters drag mode, and reports drop targets through a callback.
 */
using System.Collections.Generic;
using Common.Base;
using Common.Tools;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using NetProto;
using ProtoBuf;

#region UI 扩展

/// <summary>
/// Two-pane popup: resViewTrans lists resource items and useViewTrans slides in beside it once an
/// item is chosen. mChooseData and mChooseNum are the selection shared by the count buttons, the
/// confirm step and the server reply.
/// </summary>
public class AddResourcePanel : UIPanel
{
	public GameObject goBg;
	public Text textContinueTips;

	public RectTransform resViewTrans;
	public RectTransform useViewTrans;

	// 资源集合
	public Transform resViewGridTrans;
	public GameObject goNoResTips;

	public GameObject btnAdd;
	public GameObject btnRed;
	public GameObject btnMax;
	public Image imgBtnAdd;
	public Image imgBtnRed;
	public Image imgBtnMax;
	public RectTransform UseNumBgTrans;
	public Text txtUseNum;

	// 使用者集合
	public Transform useViewGridTrans;

	public GameObject btnSure;
	public ItemSlot mItem;
 

	// 缓存的list
	private int mChooseNum;
	/// <summary>
	/// One entry per row built by ShowList; null until a non-empty list is shown and again after
	/// OnClosePanel, which destroys each row.
	/// </summary>
	private List<AddResourceItem> mCacheList;
	/// <summary>
	/// Item currently shown in the use pane; its OwnNum is lowered locally when the server confirms
	/// a use of this same ID.
	/// </summary>
	private AddResourceItemVo mChooseData;

	#region 方法
	/// <summary>
	/// Starts with only the list pane visible, grown from zero scale at the centre.
	/// CurDialogData.Data[0] must hold a SourceType, since both InitView and OnSure cast it.
	/// </summary>
	protected override void OnOpenPanel()
	{
		useViewTrans.gameObject.SetActive(false);
		resViewTrans.gameObject.SetActive(true);

		resViewTrans.localScale = Vector3.zero;
		resViewTrans.anchoredPosition = Vector2.zero;

		resViewTrans.DOScale(1f, 0.3f);

		InitView((SourceType)CurDialogData.Data[0]);

		// Fading the tip to transparent and then calling DoFlicker starts an endless fade loop.
		textContinueTips.DOFade(0, 0.9f).OnComplete(DoFlicker);
	}

	private void DoFlicker()
	{
		// Fades toward the alpha opposite the current one and re-queues itself on completion, so
		// the tip blinks in 0.9 second steps until the tween is killed; alpha 0 goes to 1,
		// anything else goes to 0.
		textContinueTips.DOFade(textContinueTips.color.a == 0 ? 1 : 0, 0.9f).OnComplete(DoFlicker).SetEase(Ease.InCubic);
	}

	/// <summary>
	/// Each handler set here is cleared in RemoveEventHandlers with the same object or message id,
	/// so the two lists must stay in step.
	/// </summary>
	protected override void AddEventHandlers()
	{
		EventTriggerManager.SetClickHandler(goBg, OnCloseThis);

		EventTriggerManager.SetClickHandler(btnAdd, OnAdd);
		EventTriggerManager.SetClickHandler(btnRed, OnRed);
		EventTriggerManager.SetClickHandler(btnMax, OnMax);

		EventTriggerManager.SetClickHandler(btnSure, OnSure);

		NetMsgQueue.AddHandler(20401, OnUseObjectResponse);
	}

	protected override void RemoveEventHandlers()
	{
		EventTriggerManager.SetClickHandler(goBg, null);

		EventTriggerManager.SetClickHandler(btnAdd, null);
		EventTriggerManager.SetClickHandler(btnRed, null);
		EventTriggerManager.SetClickHandler(btnMax, null);

		EventTriggerManager.SetClickHandler(btnSure, null);

		NetMsgQueue.RemoveHandler(20401, OnUseObjectResponse);
	}

	/// <summary>
	/// Handles the reply to the request sent by OnSendUseItemQingQiu; the screen lock taken before
	/// sending is released first, whatever the result.
	/// </summary>
	public void OnUseObjectResponse(object sender, System.EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        EventArgsNetPackage netPkg = (EventArgsNetPackage)pk;
        msg_g2c_items_compose_and_use package = netPkg.package.GetProtoData<msg_g2c_items_compose_and_use>();
        if (package.result == msg_g2c_items_compose_and_use.status.success)
        {
            Singleton<ServerTimer>.GetInstance().UpdateTime(package.server_timestampms);

            // 消耗
            if (package.itemid == mChooseData.ID)
            {
                // Changes are applied only when the reply is for the selected item. The count
                // drops by the amount requested and is clamped at zero, e.g. OwnNum 5 and
                // mChooseNum 2 leave 3.
                mChooseData.OwnNum -= mChooseNum;
                if (mChooseData.OwnNum < 0)
                    mChooseData.OwnNum = 0;
                // Items the server consumed and granted are applied to the item manager together
                // with their new flags.
                for (int i = 0; i < package.del_item.Count; i++)
                {
                    var vo = Singleton<ItemManager>.GetInstance().GetSpecialItem(package.del_item[i].itemid);
                    vo.ReduceItemCount((int)package.del_item[i].count);
                    Singleton<ItemManager>.GetInstance().GetSpecialItem(package.del_item[i].itemid).isNesItem = package.del_item[i].isnew;
                }

                for (int i = 0; i < package.add_item.Count; i++)
                {
                    Singleton<ItemManager>.GetInstance().GetSpecialItem(package.add_item[i].itemid).AddItemCount((int)package.add_item[i].count);
                    Singleton<ItemManager>.GetInstance().GetSpecialItem(package.add_item[i].itemid).isNesItem = package.add_item[i].isnew;
                }
                if (package.hero != null && package.hero.Count > 0)
                {
                    Singleton<ArmyHeroManager>.GetInstance().AddHero(package.hero, FirebaseAnalytics.Param.items_compose_and_use);
                }

                if (package.trea != null && package.trea.Count > 0)
                {
                    Singleton<TreasureManager>.GetInstance().SetTreasuresFormServer(package.trea, "使用道具");
                }

                if (package.trap != null && package.trap.Count > 0)
                {
                    Singleton<PlayerData>.GetInstance().SetData(package.trap, "使用道具");
                }

                Singleton<PlayerManager>.GetInstance().SetMoney(package.money, FirebaseAnalytics.Param.items_compose_and_use, (int)package.itemid);

                // Builds the reward queue from the same reply fields and hands it to the reward
                // display. The chosen row and the use pane are then redrawn with the lowered
                // count, and InitUseView clamps mChooseNum to what is left.
                Queue<GetObj> objQueue = UIHellper.GetDataQueue(package.add_item, package.add_money, package.hero, package.trap, package.trea);
                MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(objQueue);
                OnRefreshList(mChooseData);
                InitUseView();
            }
			// The sound plays on every successful reply, even when its item id differs from the
			// selection.
			MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_treasure_compose");
        }
    }

	/// <summary>
	/// Scans every row of the items table and keeps those whose resourcetype array has exactly one
	/// entry equal to type, e.g. [2] is kept for type 2 while [2,3] or [-1] is skipped. Each kept
	/// row becomes a view object carrying the player's current count.
	/// </summary>
	private void InitView(SourceType type)
	{
		TableInfo table = Singleton<TableDataManager>.GetInstance().itemsTable;
		var idList = table.GetIDList();

		List<AddResourceItemVo> list = new List<AddResourceItemVo>();

		for (int i = 0; i < idList.Count; i++)
		{
			int[] typeArray = table.GetIntArray(idList[i], "resourcetype");
			if (typeArray[0] == -1 || typeArray.Length != 1)
				continue;

			if (typeArray[0] == (int)type)
			{
				AddResourceItemVo vo = new AddResourceItemVo();
                vo.ID = idList[i];
				vo.SType = type;
				vo.Icon = table.GetString(vo.ID, "icon");
				vo.Name = table.GetString(vo.ID, "name");
				vo.Desc = table.GetString(vo.ID, "remarks");
				// Only the first resourcequantity value is used as the amount one item gives.
				vo.GetNum = table.GetIntArray(vo.ID, "resourcequantity")[0];
				vo.Source = string.Empty;
                vo.OwnNum = Singleton<ItemManager>.GetInstance().GetSpecialItemNumber((int)vo.ID);

				list.Add(vo);
			}
		}

		ShowList(list);
	}

	/// <summary>
	/// An empty list only shows the no-resource tip and leaves mCacheList unset. Otherwise one
	/// AddResourceItem is instantiated per entry under the grid, with its local transform reset so
	/// the grid layout places it.
	/// </summary>
	private void ShowList(List<AddResourceItemVo> list)
	{
		if (list.Count == 0)
		{
			goNoResTips.SetActive(true);
			return;
		}
		else
		{
			goNoResTips.SetActive(false);
		}

		mCacheList = new List<AddResourceItem>();

		var itemSlot = Util.LoadResource<AddResourceItem>("Prefab/Control/AddResourceItem");

		for (int i = 0; i < list.Count; i++)
		{
			var item = Instantiate<AddResourceItem>(itemSlot);
			item.transform.SetParent(resViewGridTrans);
			item.transform.localPosition = Vector3.zero;
			item.transform.localScale = Vector3.one;
			item.transform.localRotation = Quaternion.identity;

			// Each row reports clicks back through OnClickItemCallback.
			item.Init(list[i], OnClickItemCallback);

			mCacheList.Add(item);
		}

		itemSlot = null;
	}

	/// <summary>
	/// Re-initialises the first cached row with the same ID so it shows the updated counts; other
	/// rows are left as they are.
	/// </summary>
	private void OnRefreshList(AddResourceItemVo data)
	{
		for (int i = 0; i < mCacheList.Count; i++)
		{
			if (mCacheList[i].ID == data.ID)
			{
				mCacheList[i].Init(data, OnClickItemCallback);
				break;
			}
		}
	}

	/// <summary>
	/// The first time an item is chosen, the list pane slides left by half its width. On every
	/// choice the use pane is reset to the centre and slid right by half its width plus 15, so the
	/// panes sit side by side. Picking an item resets the count to 1.
	/// </summary>
	private void OnClickItemCallback(AddResourceItemVo data)
	{
		if (!useViewTrans.gameObject.activeSelf)
		{
			resViewTrans.DOAnchorPosX(-resViewTrans.rect.width * 0.5f, 0.2f)
				.SetEase(Ease.InOutBack);
			useViewTrans.gameObject.SetActive(true);
		}

		useViewTrans.localScale = Vector3.one;
		useViewTrans.anchoredPosition = Vector2.zero;

		useViewTrans.DOAnchorPosX(useViewTrans.rect.width * 0.5f + 15, 0.2f)
			.SetEase(Ease.InOutBack);

		mChooseData = data;
		mChooseNum = 1;
		InitUseView();

		mItem.InitResourse(mChooseData.SType, mChooseData.GetNum);
	}

	/// <summary>
	/// Greys the minus button at a count of 1 or less, and the plus and max buttons once the count
	/// reaches the owned amount, then clamps the count to 0..OwnNum. Button state is decided from
	/// the count before clamping.
	/// </summary>
	private void InitUseView()
	{
		if (mChooseNum <= 1)
			imgBtnRed.material = Util.LoadResource<Material>("Materials/ImageGray");
		else
			imgBtnRed.material = null;

		if (mChooseNum >= mChooseData.OwnNum)
			imgBtnAdd.material = imgBtnMax.material = Util.LoadResource<Material>("Materials/ImageGray");
		else
			imgBtnAdd.material = imgBtnMax.material = null;

		// With none owned the count becomes 0, which OnSure treats as nothing to send.
		if (mChooseData.OwnNum == 0)
			mChooseNum = 0;

		if (mChooseData.OwnNum < mChooseNum)
			mChooseNum = mChooseData.OwnNum;


		// Zero values are shown in red; e.g. count 2 of 5 shows "2/5", and nothing owned shows a
		// red 0 on both sides.
		var own = mChooseData.OwnNum <= 0 ? "<color=#ff0000>0</color>" : mChooseData.OwnNum.ToString();
		var num = mChooseNum <= 0 ? "<color=#ff0000>0</color>" : mChooseNum.ToString();
		txtUseNum.text = string.Format("{0}/{1}", num, own);

		// Preview total is per-item amount times count, e.g. 500 × 3 = 1500.
		mItem.Num = mChooseData.GetNum*mChooseNum;
	}

	/// <summary>
	/// Raises the count by one up to OwnNum; when OwnNum is 0 the count drops to 0.
	/// </summary>
	private void OnAdd(GameObject go, PointerEventData data)
	{
		mChooseNum += 1;
		if (mChooseNum > mChooseData.OwnNum)
			mChooseNum = mChooseData.OwnNum;

		InitUseView();
	}

	/// <summary>
	/// Lowers the count by one but not below 1; InitUseView then pulls it to 0 when nothing is
	/// owned.
	/// </summary>
	private void OnRed(GameObject go, PointerEventData data)
	{
		mChooseNum -= 1;
		if (mChooseNum < 1)
			mChooseNum = 1;

		InitUseView();
	}

	/// <summary>
	/// Jumps straight to the full owned amount.
	/// </summary>
	private void OnMax(GameObject go, PointerEventData data)
	{
		mChooseNum = mChooseData.OwnNum;

		InitUseView();
	}

	/// <summary>
	/// Sends only with a positive count of an owned item; otherwise it shakes the count box. The
	/// total is computed in ulong so the product plus current money cannot overflow int. Above the
	/// cap for the dialog's source type, a confirmation box appears and the request goes out only
	/// on OK; e.g. 1000 × 3 + 9000 = 12000 against a cap of 10000 asks first.
	/// </summary>
	private void OnSure(GameObject go, PointerEventData data)
	{
		if (mChooseNum > 0 && mChooseData.OwnNum > 0)
		{
			ulong num = (ulong)mChooseData.GetNum * (ulong)mChooseNum + (ulong)Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)CurDialogData.Data[0]);
			if (num > (ulong)Singleton<PlayerManager>.GetInstance().GetMoneyMax((SourceType)CurDialogData.Data[0]))
			{
				Singleton<MessageBoxManager>.GetInstance().ShowMessageBox(string.Format(Lang.GetUIString(14902), mChooseData.Name), (bool ok) =>
				{
					if (ok)
						OnSendUseItemQingQiu();
				}, Lang.GetUIString(10521), Lang.GetUIString(210052));
			}
			else
			{
				OnSendUseItemQingQiu();
			}

		}
		else
		{
			// Kills any running tween on the box, then starts a four-step shake of +3, -6, +6 and
			// -3 along x. Run to its end, the shake returns the box to where it began.
			UseNumBgTrans.DOKill();
			UseNumBgTrans.DOAnchorPosX(UseNumBgTrans.anchoredPosition.x + 3, 0.1f).OnComplete(OnMoveUseNumBgTrans);
		}
	}

	/// <summary>
	/// Locks the screen until OnUseObjectResponse unlocks it, then sends the current player's guid
	/// with the selected item id and count.
	/// </summary>
	private void OnSendUseItemQingQiu()
    {
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
        msg_c2g_items_compose_and_use m = new msg_c2g_items_compose_and_use();
        m.guid = Singleton<PlayerManager>.GetInstance().Guid;
        m.itemid = (int)mChooseData.ID;
        m.count = mChooseNum;
        
        NetController.Send(10401, m, true);
    }

	/// <summary>
	/// Next step of the shake chain started in OnSure; each step moves relative to the current x
	/// and chains to the following one.
	/// </summary>
	private void OnMoveUseNumBgTrans()    
    {        
        UseNumBgTrans.DOAnchorPosX(UseNumBgTrans.anchoredPosition.x - 6, 0.1f).OnComplete(OnMoveUseNumBgTrans1);
	}

	private void OnMoveUseNumBgTrans1()
	{
		UseNumBgTrans.DOAnchorPosX(UseNumBgTrans.anchoredPosition.x + 6, 0.1f).OnComplete(OnMoveUseNumBgTrans2);
	}

	private void OnMoveUseNumBgTrans2()
	{
		UseNumBgTrans.DOAnchorPosX(UseNumBgTrans.anchoredPosition.x - 3, 0.1f);
	}

	/// <summary>
	/// Shrinks both panes back to the centre over 0.2 seconds and closes the panel only when the
	/// use pane's move finishes.
	/// </summary>
	private void OnCloseThis(GameObject go, PointerEventData data)
	{
		resViewTrans.DOScale(0f, 0.2f);
		resViewTrans.DOAnchorPos(Vector3.zero, 0.2f);
		useViewTrans.DOScale(0f, 0.2f);
		useViewTrans.DOAnchorPos(Vector3.zero, 0.2f).OnComplete(ClosePanelHandler);
	}

	/// <summary>
	/// Disposes and destroys each row and drops the selection, so a later open rebuilds the list
	/// from the table. Killing the count box tweens stops the shake chain from running after close.
	/// </summary>
	protected override void OnClosePanel()
	{
		if(mCacheList != null)
		{
			for (int i = 0; i < mCacheList.Count; i++)
			{
				mCacheList[i].OnDespose();
				Destroy(mCacheList[i].gameObject);
			}
			mCacheList.Clear();
			mCacheList = null;
		}

		mChooseData = null;

		UseNumBgTrans.DOKill();
	}
	#endregion
}
#endregion

#region Guide
public class Fight_win_Anim : MonoBehaviour
{
    public Image Flash;
    public GameObject WinIcon;
    public GameObject Win;

    public void OnEventMainImageAnim()
    {
        Flash.enabled = true;
        WinIcon.SetActive(true);
        Win.SetActive(true);
    }
}

public class SwordLeft : MonoBehaviour
{
    public GameObject TheLeftWing;
    public GameObject TheRightWing;
    public Animator Fight_Win_Anim;

    /// <summary>
    /// Starts the win animator at five times speed and shows both wings, setting each wing's own
    /// animator to three times speed.
    /// </summary>
    public void OnEventGoUp()
    {
        Fight_Win_Anim.SetBool("Play", true);
        Fight_Win_Anim.speed = 5;
        TheLeftWing.SetActive(true);
        TheRightWing.SetActive(true);
        TheLeftWing.GetComponent<Animator>().speed = 3;
        TheRightWing.GetComponent<Animator>().speed = 3;
    }
}

public class SwordRight : MonoBehaviour
{
    public Animator SwordRightAnim;
    public Animator SwordLeft;
    public Image SwordLeftImage;
    public Image SwordRightImage;
    /// <summary>
    /// The right sword runs at six times speed from its first frame; OnEvent1 then shows the left
    /// sword and starts it at the same speed.
    /// </summary>
    void Start()
    {
        SwordRightImage.enabled = true;
        SwordRightAnim.speed = 6;
    }

    public void OnEvent1()
    {
        SwordLeftImage.enabled = true;
        this.SwordLeft.SetBool("Play", true);
        this.SwordLeft.speed = 6;
    }
}

#endregion

#region BarracksHeroListItem

public class BarracksHeroListItem : MonoBehaviour
{
    public AtlasImage ImageHeroBg;
    public AtlasImage ImageHeroIcon;
    public AtlasImage ImageHeroType;
    public Text TextHeroLevel;
    public Text TextHeroName;
    public StarsItem MStarsItem;
    public GameObject goHero;
    public GameObject goBg;
    public Text TextNeedEnergy;

    [HideInInspector]
    public ArmyHeroData mHeroData;
    
    private UIBarracksList RootPanel;

    #region InitAndUpdate

    /// <summary>
    /// Null data shows the empty background; otherwise the hero fields fill the card. mHeroData and
    /// RootPanel are assigned only on the non-null path.
    /// </summary>
    public void InitHeroData(ArmyHeroData data, UIBarracksList root)
    {
        if (data != null)
        {
            goBg.SetActive(false);
            goHero.SetActive(true);
            mHeroData = data;
            RootPanel = root;

			ImageHeroBg.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mHeroData.grade);
			ImageHeroIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
			ImageHeroIcon.spriteName = mHeroData.headIcon_square;
			TextHeroLevel.text = "Lv." + mHeroData.level.ToString();
			ImageHeroType.spriteName = UIHellper.GetSpriteNameDependOnHeroType(mHeroData.type);
			TextHeroName.text = mHeroData.name;
			// Energy cost is read from the first row of the hero's hundred-block: heroID 10305
			// becomes 10305/100*100+1 = 10301.
			TextNeedEnergy.text = Singleton<TableDataManager>.GetInstance().heroesTable.GetInt(mHeroData.heroID/100*100+1, "needpoint").ToString();
			MStarsItem.MStar = mHeroData.grade;
        }
        else
        {
            goBg.SetActive(true);
            goHero.SetActive(false);
        }
    }
    #endregion

    /// <summary>
    /// The click handler is registered once per object and cleared in OnDestroy.
    /// </summary>
    void Start()
    {
        EventTriggerManager.SetClickHandler(gameObject, OnHeroSelectClick);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(gameObject, null);
    }

    private void OnSoldierDataChange(object sender, System.EventArgs pk)
    {

    }

    #region 响应事件

    /// <summary>
    /// Both overloads ask the root panel to add this hero's id; nothing happens until InitHeroData
    /// has supplied a root.
    /// </summary>
    public void OnHeroSelectClick(GameObject go, PointerEventData data)
    {
        if (RootPanel != null)
        {
            RootPanel.AddACasheBarrackHero(mHeroData.id);
        }
    }

    public void OnHeroSelectClick()
    {
        if (RootPanel != null)
        {
            RootPanel.AddACasheBarrackHero(mHeroData.id);
        }
    }
    #endregion
}
#endregion

#region BarracksSettingShowHero
/// <summary>
/// One barrack slot card. A press held over 0.6 seconds plays a scale pulse, then the card moves
/// above its siblings and follows the pointer. While dragging, mCall returns a target slot index or
/// -1, and on release the last valid target becomes the card's Index, or else its saved position is
/// restored.
/// </summary>
public class BarracksSettingShowHero : MonoBehaviour
{
    public GameObject ImageHeroBG;
    public GameObject ImageLock;
    public GameObject ImageAddHero;
    public AtlasImage ImageHeroType;
    public AtlasImage ImageHeroIcon;
    public Text TextHeroLevel;
    public AtlasImage ImageGrade;
    public StarsItem MStarsItem;
    public Text TextUnlockPromt;
    public Text BrkHeroNameTxt;

    private ArmyHeroData mHeroData;

    public RectTransform RectTf;
    public Text txt;
    /// <summary>
    /// Slot position given by InitHeroData; unlike Index, dragging does not change it, and
    /// TrueIndex exposes it.
    /// </summary>
    int index;

    #region 数据相关

    private UIBarracksList RootPanel;
    private bool mIsLock;
    private bool mIsDrag;
    public int CurIndex;
    private bool mMouseDown;
    private float mDeltaTime;
    private Vector2 mSavePos;
    private int mIsRightPos;
    private int mScaleTimes;
    private Transform mParent;

    /// <summary>
    /// Drag callback: called with this card while dragging to get a target index (-1 for none), and
    /// with null once a drop is accepted.
    /// </summary>
    private CallbackReturn<BarracksSettingShowHero> mCall;
    private Canvas mCurCanvas;
    #endregion

    #region 其它属性

    public int NewIndex { get { return mNewIndex; } set { mNewIndex = value; } }
    public ArmyHeroData Data { get { return mHeroData; } }

    public int Index
    {
        get { return CurIndex; }
        // Setting Index also renames the GameObject to the number, e.g. 2 becomes "2", and -1
        // during a drag.
        set { gameObject.name = value.ToString(); CurIndex = value; }
    }
    public bool IsLock { get { return mIsLock; } }

    private Vector3 mTempVec;
    #endregion
    public Text TextNeedEnergy;
    public Text TextEnergySpeed;
    /// <summary>
    /// RootPanel is found by the BarracksCanvas object name, so clicks need that object in the
    /// scene.
    /// </summary>
    void Start()
    {
        mParent = RectTf.parent;
        RootPanel = GameObject.Find("BarracksCanvas").GetComponent<UIBarracksList>();
        EventTriggerManager.SetClickHandler(gameObject, OnHeroClick);
        txt.enabled = false;
    }

    /// <summary>
    /// Counts held time while the button is down on an unlocked card. Past 0.6 seconds the press
    /// stops counting as a click, the current position is saved for a possible restore, and the
    /// pulse starts.
    /// </summary>
    void Update()
    {
        if (mMouseDown && !mIsLock)
        {
            mDeltaTime += Time.deltaTime;
            if (mDeltaTime > 0.6f)
            {
                IsClick = false;
                mMouseDown = false;
                mDeltaTime = 0f;
                mSavePos = RectTf.anchoredPosition;
                OnScaleComplete();
            }
        }
    }

    private bool IsClick;

    //点击缩放
    private void OnDown(GameObject go, PointerEventData eventData)
    {
        if (mIsLock || mIsDelayRun)
            return;

        mMouseDown = true;
        IsClick = true;
    }

    private int mFristIndex;
    private int mNewIndex;
    private bool mIsDelayRun;
    /// <summary>
    /// A short press only clears the click flag; after a long press the card returns to its first
    /// index and normal scale.
    /// </summary>
    private void OnUp(GameObject go, PointerEventData eventData)
    {
        mMouseDown = false;
        if (IsClick)
        {
            IsClick = false;
        }
        else
        {
            Index = mFristIndex;
            RectTf.localScale = Vector3.one;
            mScaleTimes = 0;
        }
        mDeltaTime = 0f;
    }

    private void OnBeginDrag(GameObject go, PointerEventData eventData)
    {

    }

    /// <summary>
    /// Places the card at the pointer in canvas space, shifted down by its own height. It keeps the
    /// latest non-negative index from mCall in mNewIndex, while Index is left at -1.
    /// </summary>
    private void OnDrag(GameObject go, PointerEventData eventData)
    {
        if (mIsDrag && !mIsLock)
        {
            mTempVec = MouseToLocalPoint(Input.mousePosition);
            mTempVec.Set(mTempVec.x, mTempVec.y - RectTf.rect.height, 0);
            RectTf.localPosition = mTempVec;

            Index = (int)mCall(this);
            if (Index != -1)
            {
                mNewIndex = Index;
                Index = -1;
            }
        }
    }

    private void OnEndDrag(GameObject go, PointerEventData eventData)
    {
        if (mIsLock || !mIsDrag)
            return;
        mIsDelayRun = true;
        OnDelayRun();
    }

    public int TrueIndex
    {
        get
        {
            return index;
        }
    }

    /// <summary>
    /// No target during the drag restores the first index, saved position and scale; a target
    /// becomes the new Index, and mCall(null) signals the drop. mIsDelayRun blocks new presses in
    /// OnDown while this runs.
    /// </summary>
    private void OnDelayRun()
    {
        mIsDrag = false;

        if (mNewIndex == -1)
        {
            RestState();
        }
        else
        {
            Index = mNewIndex;
            RectTf.localScale = Vector3.one;
            mScaleTimes = 0;

            mCall(null);
        }

        mIsDelayRun = false;
    }

    /// <summary>
    /// Each call advances one step: scale to 0.9, then 1.1, then 1.05, each tween calling back here
    /// when done. The fourth call records the first index, sets Index and mNewIndex to -1, raises
    /// the card above its siblings and enables dragging.
    /// </summary>
    private void OnScaleComplete()
    {
        mScaleTimes++;
        if (mScaleTimes == 1)
        {
            RectTf.DOScale(0.9f, 0.1f)
                  .OnStepComplete(OnScaleComplete);
        }
        else if (mScaleTimes == 2)
        {
            RectTf.DOScale(1.1f, 0.2f)
                 .OnStepComplete(OnScaleComplete);
        }
        else if (mScaleTimes == 3)
        {
            RectTf.DOScale(1.05f, 0.1f)
                    .OnStepComplete(OnScaleComplete);
        }
        else if (mScaleTimes == 4)
        {
            mScaleTimes = 0;
            mFristIndex = Index;
            Index = mNewIndex = -1;
            RectTf.SetAsLastSibling();
            mIsDrag = true;
        }
    }

    private void RestState()
    {
        Index = mFristIndex;
        RectTf.anchoredPosition = mSavePos;
        RectTf.localScale = Vector3.one;
        mScaleTimes = 0;
    }
    /// <summary>
    /// Converts a screen point into the local space of the canvas given in InitHeroData, using that
    /// canvas's world camera.
    /// </summary>
    public Vector2 MouseToLocalPoint(Vector2 v)
    {
        Vector2 localpos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(mCurCanvas.transform as RectTransform, v, mCurCanvas.worldCamera, out localpos);
        return localpos;
    }

    #region 数据刷新

    /// <summary>
    /// Stores the slot's data, lock state, canvas and drag callback, then fills the card. Energy
    /// speed comes from the currently selected building: the last two digits of its dataId pick a
    /// buildings row, e.g. dataId 12345 gives 45 and row 50145. The slot's entry is then scaled by
    /// 1000 and truncated, so 0.25 shows 250.
    /// </summary>
    internal void InitHeroData(ArmyHeroData dataTemp, bool isLocked, int indexx, Canvas CurCanvas, CallbackReturn<BarracksSettingShowHero> call = null)
    {
        mCall = call;
        mHeroData = dataTemp;
        Index = index = indexx;
        mIsLock = isLocked;
        mCurCanvas = CurCanvas;
		dataTemp = null;
		
        int speed = 0;
        print(indexx);

        int buildingDataId = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData().dataId;
        int pointspeedId = buildingDataId % 100;
        float[] pointspeedList = Singleton<TableDataManager>.GetInstance().buildingsTable.GetFloatArray(50100 + pointspeedId, "pointspeed");
        // indexx must be a valid position in the pointspeed array, and index in the unlock level
        // list used below.
        speed = (int)(pointspeedList[indexx] * 1000);

        TextEnergySpeed.text = string.Format(Lang.GetUIString(12904), speed);

		// Locked slots show the level needed to unlock this slot, empty unlocked slots show the
		// add icon, and filled slots show the hero.
		if (mIsLock)//未解锁
		{
            ImageHeroBG.SetActive(false);
			ImageLock.SetActive(true);
			ImageAddHero.SetActive(false);
			TextUnlockPromt.text = string.Format(Lang.GetUIString(212904), 
			                                     Singleton<ArmyHeroManager>.GetInstance().GetBarrackUnLockLevels()[index]);
		}
		else
		{
			if (mHeroData == null)//英雄槽为空
			{
				ImageHeroBG.SetActive(false);
				ImageLock.SetActive(false);
				ImageAddHero.SetActive(true);
			}
			else
			{
				if (mHeroData != null)
				{					
					ImageHeroBG.SetActive(true);
					ImageLock.SetActive(false);
					ImageAddHero.SetActive(false);

					ImageHeroIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.herorect);
					ImageHeroIcon.spriteName = mHeroData.headIcon_rect;
					ImageGrade.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mHeroData.grade);
					TextHeroLevel.text = "Lv."+mHeroData.level;
                    BrkHeroNameTxt.text = mHeroData.name;
					ImageHeroType.spriteName = UIHellper.GetSpriteNameDependOnHeroType(mHeroData.type);
					MStarsItem.MStar = mHeroData.grade;
                    TextNeedEnergy.text = Singleton<TableDataManager>.GetInstance().heroesTable.GetInt(mHeroData.heroID/100*100+1, "needpoint").ToString();
				}
			}
		}

    }
    #endregion

    #region 响应事件

    //对英雄卡的点击只有有英雄即可，不管是或时否已经上阵
    public void OnHeroClick(GameObject go, PointerEventData eventData)
    {
        // The broadcast carries the hero's heroID while the removal uses its id, so listeners and
        // the root panel receive different identifiers.
        if (!mIsLock && mHeroData != null)
        {
            HeroClickArgs clicHero = new HeroClickArgs();
            clicHero.HeroID = this.mHeroData.heroID;
            Messenger.Broadcast<HeroClickArgs>("CLICK_HERO_BUTTON_ON_BARRACK_UI", clicHero);
            RootPanel.RemoveACasheBarrackHero(mHeroData.id);
        }
    }

    private void OnDestroy()
    {
        mCurCanvas = null;
        EventTriggerManager.SetClickHandler(gameObject, null);
    }
    #endregion

}

/// <summary>
/// Payload for the barrack hero click broadcast.
/// </summary>
public class HeroClickArgs : System.EventArgs
{
    public int HeroID;
}
#endregion
