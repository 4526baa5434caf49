/*
 * Lets the player combine the hero passed to InitAllPanel with a second hero picked from a grid.
 * InitAllPanel stores the base hero and a close callback, fills the left slot and the gold cost
 * line, and starts a coroutine that fills the right grid with qualifying heroes plus empty padding
 * cells. A pick arrives through the "HERO_UPGRADE_CHOOSE_CARD" message and is kept in mUseHeroId.
 * The OK button checks gold, offers a diamond top-up when gold is short, then sends both hero ids
 * and locks the screen. The response handler unlocks it, updates money and heroes, and plays
 * HeroComposeSuccessPanel, whose close also closes this panel.
 */
using Common.Base;
using Common.Tools;
using DG.Tweening;
using NetProto;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HeroComposePanel : UIPanel
{
	public Button ButtonClose;

	public Button ButtonOk;

	public HeroListItem HeroListItemLeft;

	public HeroListItem HeroListItemRight;

	public Text TextHeroCount;

	public Transform RightGrid;

	public Text TextOkCostSourceNum;

	public AtlasImage ImageOkCostSourceIcon;

	private ArmyHeroData mHeroData;

	/// <summary>
	/// Id of the hero chosen to be consumed; -1 means nothing is chosen, and OnButtonOkClick
	/// refuses to proceed in that state.
	/// </summary>
	private int mUseHeroId = -1;

	private Callback mCallback;

	public HeroComposeSuccessPanel MComposeSuccessPanel;

	public AddResourceButton MAddResourceButton;

	private int upskillCostGold;

	private int tHave;

	private int needDiamond;

	private int curShowTrueNum;

	private void Start()
	{
	}

	private void OnDestroy()
	{
		this.RemoveEventHandlers();
	}

	protected override void OnOpenPanel()
	{
		this.mUseHeroId = -1;
		MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
	}

	protected override void OnClosePanel()
	{
		// The callback is cleared after it runs, so a later close does not fire it a second time.
		if (this.mCallback != null)
		{
			this.mCallback();
			this.mCallback = null;
		}
		this.CleanRightGrid();
	}

	private void CleanRightGrid()
	{
		// DestroyImmediate removes the old cards at once, so a refill started in the same frame
		// does not sit beside leftover items.
		HeroListItem[] componentsInChildren = this.RightGrid.GetComponentsInChildren<HeroListItem>();
		foreach (HeroListItem heroListItem in componentsInChildren)
		{
			UnityEngine.Object.DestroyImmediate(heroListItem.gameObject);
		}
	}

	protected override void AddEventHandlers()
	{
		EventTriggerManager.SetClickHandler(this.ButtonClose.gameObject, new VoidPointerDataDelegate(this.ClosePanel));
		EventTriggerManager.SetClickHandler(this.ButtonOk.gameObject, new VoidPointerDataDelegate(this.OnButtonOkClick));
		NetMsgQueue.AddHandler(20204, new EventHandler(this.OnHeroUpSkillResponse));
		Messenger.AddListener<int>("HERO_UPGRADE_CHOOSE_CARD", new Callback<int>(this.OnHeroClick));
	}

	private void OnHeroClick(int arg1)
	{
		// A pick of -1 or a repeat click on the already chosen hero is ignored, so nothing is
		// broadcast or rebuilt again.
		if (arg1 != -1 && this.mUseHeroId != arg1)
		{
			this.mUseHeroId = arg1;
			Messenger.Broadcast<int>("HERO_UPGRADE_CHOOSE_CARD_ForSure", this.mUseHeroId);
			this.InitLeftPanel();
			Messenger.Broadcast("NOTIFY_HERO_UP_Compose_Item_Select");
		}
	}

	protected override void RemoveEventHandlers()
	{
		EventTriggerManager.SetClickHandler(this.ButtonClose.gameObject, null);
		EventTriggerManager.SetClickHandler(this.ButtonOk.gameObject, null);
		NetMsgQueue.RemoveHandler(20204, new EventHandler(this.OnHeroUpSkillResponse));
		Messenger.RemoveListener<int>("HERO_UPGRADE_CHOOSE_CARD", new Callback<int>(this.OnHeroClick));
	}

	private void OnButtonOkClick(GameObject go, PointerEventData eventData)
	{
		if (this.mUseHeroId == -1)
		{
			MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(211807), MessageAlertType.CENTRE);
		}
		else
		{
			this.OnStep03();
		}
	}

	private void OnStep03()
	{
		// Compares against tHave, the gold read when the left panel was last refreshed, not a
		// fresh read.
		if (this.upskillCostGold <= this.tHave)
		{
			this.SendUpSkillMsg();
		}
		else
		{
			// Diamonds are priced for the shortfall against current gold: with a cost of 1000 and
			// 600 gold, 400 gold is passed to the diamond conversion.
			this.needDiamond = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(this.upskillCostGold - Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Gold), SourceType.Gold);
			Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxWhenSourcesShort(new Callback<bool>(this.OnSureUseDiamondUpSkill), new int[]
			{
				1
			}, new int[]
			{
				this.upskillCostGold
			});
		}
	}

	private void OnSureUseDiamondUpSkill(bool arg1)
	{
		// The message box is closed first, whatever the choice was.
		Singleton<MessageBoxManager>.GetInstance().CloseMessageBox();
		if (arg1)
		{
			// The diamond price stored by OnStep03 is checked against current diamonds; if there
			// are too few, a prompt to buy diamonds is shown instead of sending.
			if (this.needDiamond <= Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond))
			{
				this.SendUpSkillMsg();
			}
			else
			{
				UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), Lang.GetUIString(14103), string.Empty);
			}
		}
	}

	public void InitAllPanel(ArmyHeroData pHeroData, Callback pCallback)
	{
		this.mHeroData = pHeroData;
		this.mCallback = pCallback;
		// The pick is reset before InitLeftPanel runs, so the right slot starts empty.
		this.mUseHeroId = -1;
		this.InitLeftPanel();
		this.InitRightGrid();
	}

	private void InitLeftPanel()
	{
		if (this.mHeroData == null)
		{
			return;
		}
		this.HeroListItemLeft.InitHaveData(this.mHeroData, HeroListItemType.ComposeLeft);
		this.MComposeSuccessPanel.HeroListItemLeft.InitHaveData(this.mHeroData, HeroListItemType.ComposeLeft);
		this.ImageOkCostSourceIcon.spriteName = Singleton<TableDataManager>.GetInstance().resource.GetString(1, "icon");
		this.upskillCostGold = this.mHeroData.upgradecostGoldNumber;
		this.tHave = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Gold);
		// The owned amount turns red when gold is short: a cost of 500 with 300 gold shows
		// "500/300" with "/300" in red.
		if (this.upskillCostGold <= this.tHave)
		{
			this.TextOkCostSourceNum.text = string.Format("{0}<color=white>/{1}</color>", UIHellper.ConvertInt(this.upskillCostGold), UIHellper.ConvertInt(this.tHave));
		}
		else
		{
			this.TextOkCostSourceNum.text = string.Format("{0}<color=red>/{1}</color>", UIHellper.ConvertInt(this.upskillCostGold), UIHellper.ConvertInt(this.tHave));
		}
		if (this.mUseHeroId == -1)
		{
			// With no pick the right slot is cleared; a pick missing from the hero dictionary
			// leaves both right slots unchanged.
			this.HeroListItemRight.InitHaveData(null, HeroListItemType.ComposeRight);
		}
		else if (Singleton<ArmyHeroManager>.GetInstance().GetHerosDic().ContainsKey(this.mUseHeroId))
		{
			this.HeroListItemRight.InitHaveData(Singleton<ArmyHeroManager>.GetInstance().GetHerosDic()[this.mUseHeroId], HeroListItemType.ComposeRight);
			this.MComposeSuccessPanel.HeroListItemRight.InitHaveData(Singleton<ArmyHeroManager>.GetInstance().GetHerosDic()[this.mUseHeroId], HeroListItemType.ComposeRight);
		}
		// Gold can change while the add-resource dialog is open, so its close callback re-reads
		// cost and gold and redraws the cost text.
		this.MAddResourceButton.SetCloseCallBack(delegate
		{
			this.upskillCostGold = this.mHeroData.upgradecostGoldNumber;
			this.tHave = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Gold);
			if (this.upskillCostGold <= this.tHave)
			{
				this.TextOkCostSourceNum.text = string.Format("{0}<color=white>/{1}</color>", UIHellper.ConvertInt(this.upskillCostGold), UIHellper.ConvertInt(this.tHave));
			}
			else
			{
				this.TextOkCostSourceNum.text = string.Format("{0}<color=red>/{1}</color>", UIHellper.ConvertInt(this.upskillCostGold), UIHellper.ConvertInt(this.tHave));
			}
		});
	}

	private void InitRightGrid()
	{
		this.CleanRightGrid();
		// Stops a fill coroutine that may still be running from an earlier call, so two loaders do
		// not add cards to the grid at the same time.
		base.StopAllCoroutines();
		GameObject pCloneTarget = Util.LoadResource<GameObject>("Prefab/Control/HeroListSmallItem");
		List<ArmyHeroData> heros = Singleton<ArmyHeroManager>.GetInstance().GetHeros();
		// Sorts by grade, then level, then type, each with the flag passed to Util.AutoSort.
		List<ArmyHeroData> newlist = Util.AutoSort<ArmyHeroData>(heros, new MemberInfoStringBool[]
		{
			new MemberInfoStringBool("grade", true),
			new MemberInfoStringBool("level", true),
			new MemberInfoStringBool("type", false)
		});
		this.curShowTrueNum = 0;
		base.StartCoroutine(this.IEHeroListLoadForBase(newlist, pCloneTarget));
		// Shows zero until the coroutine has finished and writes the real count.
		this.TextHeroCount.text = "0";
	}

	private IEnumerator IEHeroListLoadForBase(List<ArmyHeroData> newlist, GameObject pCloneTarget)
	{
		yield return new WaitForSeconds(0.01f);
		int j = 0;
		while (j < newlist.Count)
		{
			// A hero is listed only if it is in neither defence nor battle, has reached both its
			// level and talent limits, has the base hero's grade, and is not the base hero itself.
			if (!newlist[j].ifInDefence && !newlist[j].ifInBattle && newlist[j].level == newlist[j].GetUpLevelLimitLv() && newlist[j].talentCurrentLv == newlist[j].GetUpSkillLimit() && newlist[j].grade == this.mHeroData.grade && newlist[j].id != this.mHeroData.id)
			{
				GameObject heroListItem = UnityEngine.Object.Instantiate(pCloneTarget) as GameObject;
				heroListItem.GetComponent<HeroListItem>().InitHaveData(newlist[j], HeroListItemType.ComposeUseItem);
				heroListItem.transform.SetParent(this.RightGrid.transform);
				heroListItem.transform.localScale = Vector3.one;
				heroListItem.transform.localPosition = Vector3.zero;
				heroListItem.transform.localRotation = Quaternion.identity;
				this.curShowTrueNum++;
				// The short wait after each card makes the cards appear one by one rather than all
				// in one frame.
				yield return new WaitForSeconds(0.01f);
			}
			j++;
		}
		this.TextHeroCount.text = this.curShowTrueNum.ToString();
		int addEmptyNum = 0;
		// Pads to at least six cells, then to whole rows of three. Four heroes add 2 empty cells;
		// seven add 3 - 1 = 2, giving 9; nine add 3 - 0 = 3, giving 12.
		if (this.curShowTrueNum <= 6)
		{
			addEmptyNum = 6 - this.curShowTrueNum;
		}
		else
		{
			addEmptyNum = 3 - this.curShowTrueNum % 3;
		}
		int i = 0;
		while (i < addEmptyNum)
		{
			yield return new WaitForSeconds(0.01f);
			GameObject heroListItem = UnityEngine.Object.Instantiate(pCloneTarget) as GameObject;
			heroListItem.GetComponent<HeroListItem>().InitHaveData(null, HeroListItemType.UpSkillUseItem);
			heroListItem.transform.SetParent(this.RightGrid.transform);
			heroListItem.transform.localScale = Vector3.one;
			heroListItem.transform.localPosition = Vector3.zero;
			heroListItem.transform.localRotation = Quaternion.identity;
			i++;
		}
		// Sent only after the grid and its padding are complete.
		Messenger.Broadcast("NOTIFY_HERO_UP_Compose_OPEN");
		yield break;
	}

	private void SendUpSkillMsg()
	{
		msg_c2g_hero_gp msg_c2g_hero_gp = new msg_c2g_hero_gp();
		msg_c2g_hero_gp.guid = Singleton<PlayerManager>.GetInstance().Guid;
		// The base hero's id is added first and the chosen hero's id second.
		msg_c2g_hero_gp.heroid.Add((uint)this.mHeroData.id);
		msg_c2g_hero_gp.heroid.Add((uint)this.mUseHeroId);
		NetController.Send<msg_c2g_hero_gp>(10204, msg_c2g_hero_gp, true);
		// The screen stays locked until OnHeroUpSkillResponse unlocks it.
		Singleton<LockCanvasManager>.GetInstance().LockScreen();
	}

	public void OnHeroUpSkillResponse(object sender, EventArgs pk)
	{
		// Unlocks before checking the result, so a failed reply also frees the screen.
		Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
		msg_g2c_hero_gp protoData = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_hero_gp>();
		if (protoData.result == msg_g2c_hero_gp.status.success)
		{
			Singleton<PlayerManager>.GetInstance().SetMoney(protoData.money, "英雄合成", 0);
			for (int i = 0; i < protoData.del_id.Count; i++)
			{
				// Only ids still in the local hero dictionary are removed.
				if (Singleton<ArmyHeroManager>.GetInstance().GetHerosDic().ContainsKey((int)protoData.del_id[i]))
				{
					Singleton<ArmyHeroManager>.GetInstance().RemoveHeroById((int)protoData.del_id[i], null);
				}
			}
			Singleton<ChancelManager>.GetInstance().RefleshPlatForm();
			this.mUseHeroId = -1;
			List<msg_Heros> list = new List<msg_Heros>();
			list.Add(protoData.hero);
			Singleton<ArmyHeroManager>.GetInstance().AddHero(list, "英雄合成");
			// The new hero is looked up by the id in the reply right after AddHero has stored it.
			ArmyHeroData temp = Singleton<ArmyHeroManager>.GetInstance().GetHerosDic()[(int)protoData.hero.id];
			this.MComposeSuccessPanel.HeroListItemNew.InitHaveData(temp, HeroListItemType.ComposeLeft);
			if (Singleton<UserGuideManager>.GetInstance().GetGuideStepInfo().Group == GuideGroupEnum.UpHeroCompose)
			{
				// While the compose guide step is active, the new hero is flagged for use by the
				// guide.
				temp.ifUseInGuide = 1;
			}
			this.MComposeSuccessPanel.OpenPanel(null);
			// Closing the success panel calls TempFunc, which closes this panel and runs its own
			// close callback.
			this.MComposeSuccessPanel.SetCloseFunc(new Callback(this.TempFunc));
			Messenger.Broadcast("NOTIFY_HERO_UP_Compose_DONE");
		}
		// Server time is updated whether or not the compose succeeded.
		Singleton<ServerTimer>.GetInstance().UpdateTime(protoData.server_timestamps);
	}

	private void TempFunc()
	{
		this.ClosePanel(null, null);
	}
}
