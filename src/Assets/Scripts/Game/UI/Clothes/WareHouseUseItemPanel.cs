/*
 * Runs the dialog for using an item from the warehouse. The quantity ranges from 1 to the smaller
 * of 99 and the owned count, and GET_RANDOM_BOX items are fixed at 1. The dialog previews the
 * rewards scaled by that quantity as ItemSlot children of ImageUseGetBG. OK checks required items
 * first, then consumed resources (with a diamond prompt when they fall short), then storage and
 * resource limits. A failed limit check asks for confirmation before SendUseItemMsgToServer sends
 * message 10401. The response handler for 20401 stays registered from Start to OnDestroy. It
 * applies item, hero, treasure, trap and money changes, then shows what was gained and either
 * closes the panel or rebuilds it at quantity 1.
 */
using Common.Tools;
using System.Collections.Generic;
using Common.Base;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WareHouseUseItemPanel : UIPanel
{
    ItemData mItemData;

    public Common.Tools.AtlasImage ImageObjIcon;
    public Common.Tools.AtlasImage ImageObjBg;
    public Text TextObjName;
    public Text TextObjCount;
    public Text TextItemDes;
    public Image ImageFrontBg;

    public Text TextInputNum;
    public GameObject ButtonPlus;
    public GameObject ButtonReduce;
    public GameObject ButtonMax;
    public GameObject goCancleBtn;
    public GameObject goOkBtn;
	/// <summary>
	/// Quantity to use: 1 after InitItemData, 0 after the panel closes; reward previews and limit
	/// checks multiply by it.
	/// </summary>
	int useCount;
	/// <summary>
	/// Parent for the reward preview slots that ComputeWillGet rebuilds.
	/// </summary>
	public Transform ImageUseGetBG;

	bool isPlusButtonPressed  = false;
	bool isReduceButtonPressed  = false;


    void Start()
    {
        EventTriggerManager.SetUpHandler(ButtonPlus, OnPlusButtonUp);
        EventTriggerManager.SetUpHandler(ButtonReduce, OnReduceButtonUp);
        EventTriggerManager.SetDownHandler(goCancleBtn, ClosePanel);
        EventTriggerManager.SetDownHandler(goOkBtn, OnOkClick);
		EventTriggerManager.SetDownHandler(ButtonMax, OnMaxButtonClick);
        EventTriggerManager.SetDownHandler(gameObject, ClosePanel);

        // Unlike a per-request handler, this one stays registered for the panel's whole lifetime
        // and is removed only in OnDestroy.
        NetMsgQueue.AddHandler(20401, OnUseObjectResponse);

        EventTriggerManager.SetDownHandler(ImageFrontBg.gameObject, FuncEmpty);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetUpHandler(ButtonPlus, null);
        EventTriggerManager.SetUpHandler(ButtonReduce, null);
        EventTriggerManager.SetDownHandler(goCancleBtn, null);
        EventTriggerManager.SetDownHandler(goOkBtn, null);
        EventTriggerManager.SetDownHandler(ButtonMax, null);
        EventTriggerManager.SetDownHandler(gameObject, null);
        NetMsgQueue.RemoveHandler(20401, OnUseObjectResponse);

        EventTriggerManager.SetDownHandler(ImageFrontBg.gameObject, null);
    }

    void FuncEmpty(GameObject go, PointerEventData eventData)
    {
    }

    public void InitItemData(ItemData arg1)
    {
        // Each InitItemData starts over at quantity 1, including the refresh after a successful
        // use.
        useCount = 1;      

        mItemData = arg1;
		ImageObjIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
        ImageObjIcon.spriteName = mItemData.icon;
        ImageObjBg.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum._CommonIcon);
        ImageObjBg.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum) mItemData.quality);
        TextItemDes.text = mItemData.remarks;
        TextObjName.text = mItemData.name;
        TextObjCount.text = mItemData.GetItemCount().ToString();
        TextInputNum.text = useCount.ToString()+"/"+mItemData.GetItemCount();
        // Refreshes the button tint and rebuilds the reward preview for the new item and quantity.
        ComputeWillGet();
    }

    public void OnPlusButtonClick(GameObject obj ,UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (useCount < mItemData.GetItemCount())
        {
            isPlusButtonPressed  = true;
        }
    }

    public void OnReduceButtonClick(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (useCount >0)
        {
            isReduceButtonPressed  = true;
        }
    }

    public void OnPlusButtonUp(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (useCount < GetMaxNum())
        {
            // A random box always uses exactly 1, so plus returns without changing the quantity or
            // the texts.
            if (mItemData.type == ItemType.GET_RANDOM_BOX)
            {
                return;
            }

            useCount++;
            TextInputNum.text = useCount.ToString()+"/"+mItemData.GetItemCount();
            ComputeWillGet();
        }
    }

    public void OnReduceButtonUp(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (useCount >1)
        {
            // As with plus, a random box keeps its fixed quantity of 1.
            if (mItemData.type == ItemType.GET_RANDOM_BOX)
            {
                return;
            }

            useCount--;
            TextInputNum.text = useCount.ToString()+"/"+mItemData.GetItemCount();
            ComputeWillGet();
        }
    }

	public void OnMaxButtonClick (GameObject obj ,UnityEngine.EventSystems.PointerEventData eventData)
	{
        if (mItemData.type == ItemType.GET_RANDOM_BOX)
        {
            return;
        }
        // Jumps to the cap from GetMaxNum: with 150 owned this sets 99, and with 7 owned it sets
        // 7.
        useCount = GetMaxNum ();
		TextInputNum.text = useCount.ToString()+"/"+mItemData.GetItemCount();
		ComputeWillGet ();
	}
		
	void ComputeWillGet()
	{
		// Max and Plus turn gray once the cap is reached, and Reduce turns gray at 1.
		int maxNum = GetMaxNum ();
		int minNum = 1;
		Util.SetMaterialNormalOrGray (ButtonMax.gameObject, maxNum > useCount);
		Util.SetMaterialNormalOrGray (ButtonPlus.gameObject, maxNum > useCount);
		Util.SetMaterialNormalOrGray (ButtonReduce.gameObject, minNum < useCount);
		// At quantity 0 the buttons are still tinted, but the preview is left as it is.
		if (useCount == 0)
		{
			return;
		}
        // A random box shows no preview, so the reward area is hidden.
        if (mItemData.type == ItemType.GET_RANDOM_BOX)
        {
            ImageUseGetBG.gameObject.SetActive(false);
            return;
        }
        ImageUseGetBG.gameObject.SetActive(true);
        // Old slots are removed with DestroyImmediate so that they are gone at once, before the
        // new ones are parented under the same transform; Destroy would leave them until the end
        // of the frame.
        var itemslots =ImageUseGetBG.GetComponentsInChildren<ItemSlot>();
        for(int i=0; i<itemslots.Length; i++)
        {
            DestroyImmediate(itemslots[i].gameObject);
        }

		GameObject objs = Util.LoadResource<GameObject>("Prefab/Control/ItemSlot");

		// Each reward kind is an id array with an amount array of matching indices, and -1 in the
		// first id means the kind is absent. Each slot shows amount times useCount, so an amount
		// of 5 at quantity 3 shows 15.
		if (mItemData.wupin.Length > 0 && mItemData.wupin[0] != -1)
		{
			for (int i = 0; i < mItemData.wupin.Length; i++)
			{
				GameObject go = GameObject.Instantiate<GameObject>(objs);
				go.transform.SetParent(ImageUseGetBG.transform);
				go.transform.localPosition = UnityEngine.Vector3.zero;
				go.transform.localScale = UnityEngine.Vector3.one;
				ItemSlot item = go.GetComponent<ItemSlot>();
                item.InitItem(mItemData.wupin[i], true, mItemData.wupinamount[i] * useCount, ImageUseGetBG.transform);
			}
		}

		// Resource rewards are keyed by SourceType and scaled the same way.
		if (mItemData.resourcetype.Length > 0 && mItemData.resourcetype[0] != -1)
		{
			for (int i = 0; i < mItemData.resourcetype.Length; i++)
			{
				GameObject go = GameObject.Instantiate<GameObject>(objs);
				go.transform.SetParent(ImageUseGetBG.transform);
				go.transform.localPosition = UnityEngine.Vector3.zero;
				go.transform.localScale = UnityEngine.Vector3.one;
				ItemSlot item = go.GetComponent<ItemSlot>();
				item.InitResourse((SourceType)mItemData.resourcetype [i], mItemData.resourcequantity [i] * useCount, ImageUseGetBG.transform, true);
			}
		}

		// Hero rewards are scaled the same way through InitHero.
		if (mItemData.heroid.Length > 0 && mItemData.heroid[0] != -1)
		{
			for (int i = 0; i < mItemData.heroid.Length; i++)
			{
				GameObject go = GameObject.Instantiate<GameObject>(objs);
				go.transform.SetParent(ImageUseGetBG.transform);
				go.transform.localPosition = UnityEngine.Vector3.zero;
				go.transform.localScale = UnityEngine.Vector3.one;
				ItemSlot item = go.GetComponent<ItemSlot>();
				item.InitHero(mItemData.heroid [i], mItemData.heroamount [i] * useCount, ImageUseGetBG.transform);
			}
		}

		// Treasure rewards are scaled the same way through InitTreasure.
		if(mItemData.treasureid.Length > 0 && mItemData.treasureid[0] != -1)
		{
			for (int i = 0; i < mItemData.treasureid.Length; i++)
			{
				GameObject go = GameObject.Instantiate<GameObject>(objs);
				go.transform.SetParent(ImageUseGetBG.transform);
				go.transform.localPosition = UnityEngine.Vector3.zero;
				go.transform.localScale = UnityEngine.Vector3.one;
				ItemSlot item = go.GetComponent<ItemSlot>();
				item.InitTreasure(mItemData.treasureid [i], mItemData.treasureamount [i] * useCount, ImageUseGetBG.transform);
			}
		}

		// Trap rewards are scaled the same way through InitTrigger.
		if (mItemData.trapid.Length > 0 && mItemData.trapid[0] != -1)
		{
			for (int i = 0; i < mItemData.trapid.Length; i++)
			{
				GameObject go = GameObject.Instantiate<GameObject>(objs);
				go.transform.SetParent(ImageUseGetBG.transform);
				go.transform.localPosition = UnityEngine.Vector3.zero;
				go.transform.localScale = UnityEngine.Vector3.one;
				ItemSlot item = go.GetComponent<ItemSlot>();
				item.InitTrigger(mItemData.trapid [i], mItemData.trapamount [i] * useCount, ImageUseGetBG.transform);
			}
		}

		// Statue rewards also go through InitTrigger, using the statue id and amount arrays.
		if(mItemData.statueid.Length > 0 && mItemData.statueid[0] != -1)
		{
			for (int i = 0; i < mItemData.statueid.Length; i++)
			{
				GameObject go = GameObject.Instantiate<GameObject>(objs);
				go.transform.SetParent(ImageUseGetBG.transform);
				go.transform.localPosition = UnityEngine.Vector3.zero;
				go.transform.localScale = UnityEngine.Vector3.one;
				ItemSlot item = go.GetComponent<ItemSlot>();
				item.InitTrigger(mItemData.statueid [i], mItemData.statueamount [i] * useCount, ImageUseGetBG.transform);
			}
		}
	}

	/// <summary>
	/// Gives the upper bound for the quantity: 1 for a random box, otherwise the owned count capped
	/// at 99 (120 owned gives 99, and 7 owned gives 7).
	/// </summary>
	int GetMaxNum()
	{
        if (mItemData.type == ItemType.GET_RANDOM_BOX)
        {
            return 1;
        }
		return 99<= mItemData.GetItemCount()?99: mItemData.GetItemCount();
	}

    //判断玩家是否可以使用，判断完毕后才能发消息
    public void OnOkClick(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        //检测是否道具对使用道具，再检查玩家是否有足够资源，查回物品，最终发消息。
        if (IsUseThisItemItemOk())
        {
            if (IsUseThisItemSourceOk())
            {
                // Required items pass first, then consumed resources; only then are storage and
                // resource limits checked before any request is sent.
                JudgeIfAfterGetMoreThanLimit();
            }
            else
            {
                //不足提示 
                Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(Lang.GetUIString (214106),OnSourcesNotEnoughFeedback);
            }
        }
        else
        {
            // Shown when a required item is short; no request follows.
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString (212806), MessageAlertType.CENTRE);
        }

    }

	/// <summary>
	/// Works out whether the rewards at the current quantity would go over the player's limits. It
	/// sends right away when every check passes; otherwise it shows one confirmation box whose bool
	/// answer goes to SendUseItemMsgToServer.
	/// </summary>
	void JudgeIfAfterGetMoreThanLimit()
	{
		bool heroCanStore = true;
		if (mItemData.heroid.Length > 0 && mItemData.heroid[0] != -1) 
		{
			int willgetHeroNum = 0;
			for (int j = 0; j < mItemData.heroamount.Length; j++)
			{
				// Total heroes gained sums every amount times the quantity: amounts {1, 2} at
				// quantity 3 give 9.
				willgetHeroNum += mItemData.heroamount [j] * useCount;
			}
            int curHeros = Singleton<ArmyHeroManager>.GetInstance().CurHerosCount;
            int totalHeroCount = Singleton<ArmyHeroManager>.GetInstance().GetTotalHeroCount();
            // Passes only if current heroes plus gained heroes stay within GetTotalHeroCount;
            // equality is allowed.
            heroCanStore = willgetHeroNum + curHeros <= totalHeroCount;
        }

		bool hasTieJiangPu = true;
		bool trapCanStore = true;
		bool statueCanStore = true;
        if (mItemData.trapid.Length > 0 && mItemData.trapid[0] != -1)
        {
			int tiejiangpuid = Singleton<PlayerData>.GetInstance().GetTieJiangPuBuildingID();
            // A building id of 0 is treated as no TieJiangPu, which fails both that check and the
            // trap check.
            if(tiejiangpuid == 0)
            {
                hasTieJiangPu = false;
                trapCanStore = false;
            }
            else
            {
                int[] heroadds = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(tiejiangpuid, "heroamounts");
                
                int hadpits = Singleton<PlayerData>.GetInstance().GetMyAllPitfall().Count;
                // Traps are limited by the first entry of the building's "heroamounts" array,
                // compared against the GetMyAllPitfall count plus the traps gained.
                int maxpits = heroadds[0];
                int willgetpitsnum = 0;
                for (int z = 0; z < mItemData.trapid.Length; z++)
                {
                    willgetpitsnum += mItemData.trapamount [z] * useCount;
                }
                trapCanStore = willgetpitsnum + hadpits <= maxpits;
			}
		} 

        if(mItemData.statueid.Length > 0 && mItemData.statueid[0] != -1)
        {
			int tiejiangpuid = Singleton<PlayerData>.GetInstance().GetTieJiangPuBuildingID();
            if(tiejiangpuid== 0)
            {
                hasTieJiangPu = false;
                statueCanStore = false;
            }
            else
            {
                int[] heroadds = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(tiejiangpuid, "heroamounts");
                int hadpits = Singleton<PlayerData>.GetInstance().GetMyAllPitfall().Count;

                // Statues use the second entry of the same "heroamounts" array, compared against
                // the same GetMyAllPitfall count.
                int maxpits = heroadds[1];
                int willgetpitsnum = 0;
                for (int z = 0; z < mItemData.statueamount.Length; z++)
                {
                    willgetpitsnum += mItemData.statueamount [z] * useCount;
                }

                statueCanStore = willgetpitsnum + hadpits <= maxpits;
            }
        }

		int resourceNotEnough = -1;
		if (mItemData.resourcetype.Length > 0 && mItemData.resourcetype [0] != -1) 
		{
			for (int j = 0; j < mItemData.resourcetype.Length; j++)
			{
				int hasnum = Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)(mItemData.resourcetype [j]));
				int maxnum = Singleton<PlayerManager>.GetInstance().GetMoneyMax((SourceType)(mItemData.resourcetype [j]));
				int willnum = mItemData.resourcequantity [j] * useCount;
				// Records the first resource type whose current amount plus gain would pass its
				// maximum: holding 900 with a max of 1000 and gaining 200 records that type. A
				// maxnum of -1 clears the mark, and the loop stops at the first type still marked.
				resourceNotEnough = willnum + hasnum > maxnum ? mItemData.resourcetype [j] : -1;
				//据点-1表示无上限
				if (maxnum == -1)
				{
					resourceNotEnough = -1;
				}
				if (resourceNotEnough >= 0)
				{
					break;
				}
			}
		}
			

        if (heroCanStore && trapCanStore && statueCanStore && resourceNotEnough < 0)
        {
            SendUseItemMsgToServer(true);
        }
		else
		{
			// Only the first failed check in this order gets a message: heroes, missing
			// TieJiangPu, traps, statues, then resources.
			if (!heroCanStore)
			{
                Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(Lang.GetUIString (210030),SendUseItemMsgToServer);
			}
            else if (!hasTieJiangPu)
            {
                Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(string.Format(Lang.GetUIString (210031)),SendUseItemMsgToServer);
            }
            else if (!trapCanStore)
            {
                Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(string.Format(Lang.GetUIString (210032)),SendUseItemMsgToServer);
			}
            else if (!statueCanStore)
            {
                Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(string.Format( Lang.GetUIString (210033)),SendUseItemMsgToServer);
            }
			else if (resourceNotEnough >= 0)
			{
				// The resource type number is used as the key into the resource table to get the
				// name put into the message.
				string resourceName = Singleton<TableDataManager>.GetInstance().resource.GetString(resourceNotEnough, "name");
                Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(string.Format(Lang.GetUIString (210034), resourceName),SendUseItemMsgToServer);
			}
		}
    }


    /// <summary>
    /// pk carries the player's choice from the shortage box; declining does nothing. Accepting
    /// compares the diamond cost, computed with a multiplier of 1, against the player's diamonds.
    /// If the player has enough, the limit checks run; otherwise the buy-diamond box opens.
    /// </summary>
    void OnSourcesNotEnoughFeedback(bool pk)
    {
        if (pk)
        {
            int needdiamond = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondMultipleSources( mItemData.consumer, mItemData.consumernum,1);
            if (needdiamond <= Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond) )
            {
                JudgeIfAfterGetMoreThanLimit();
            }
            else
            {
                UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString (214102), Lang.GetUIString (14103), string.Empty);
            }
        }
    } 


    private bool IsUseThisItemSourceOk()
    {
        // Consumer entries of -1 are skipped; each other entry compares current money for that
        // type against its consumernum.
        for(int i=0; i< mItemData.consumer.Length; i++)
        {
            if (mItemData.consumer[i] != -1 && 
                Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)mItemData.consumer[i]) < mItemData.consumernum[i])
            {
                return false;
            }
        }
        return true;
    }
    private bool IsUseThisItemItemOk()
    {
        // Entries whose required number is -1 are skipped; the others need at least that many of
        // the item in ItemManager.
        for (int i = 0; i < mItemData.necessarypropsid.Length; i++)
        {
            if (mItemData.necessarypropnum[i] != -1 &&
                Singleton<ItemManager>.GetInstance().GetSpecialItemNumber(mItemData.necessarypropsid[i]) < mItemData.necessarypropnum[i])
            {
                return false;
            }
        }
        return true;
    }  

    /// <summary>
    /// Serves both as a direct call and as the message box callback, so a false answer sends
    /// nothing. A true answer locks the screen until OnUseObjectResponse unlocks it.
    /// </summary>
    private void SendUseItemMsgToServer(bool pbool = true)
    {
        if (pbool)
        {
            Singleton<LockCanvasManager>.GetInstance().LockScreen();
            NetProto.msg_c2g_items_compose_and_use send = new NetProto.msg_c2g_items_compose_and_use();
            send.guid = Singleton<PlayerManager>.GetInstance().Guid;
            send.itemid = mItemData.itemID;
            send.count = useCount;

            NetController.Send(10401, send, true);
        }
    }
        
    public void OnUseObjectResponse(object sender, System.EventArgs pk)
    {
        // Unlocks on every response, success or not.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        var package = (pk as EventArgsNetPackage).package;
        NetProto.msg_g2c_items_compose_and_use data = package.GetProtoData<NetProto.msg_g2c_items_compose_and_use>();
        if (data.result == NetProto.msg_g2c_items_compose_and_use.status.success)
        {
            Singleton<ServerTimer>.GetInstance().UpdateTime(data.server_timestampms);
            // Item, hero, treasure, trap and money changes are applied only when the response
            // names this panel's item; the sound plays on any success.
            if (data.itemid == mItemData.itemID)
            {
                // Each removed item has its count reduced by the server's count, and its new-item
                // flag is set from the response.
                for (int i = 0; i < data.del_item.Count; i++)
                {
                    var item =Singleton<ItemManager>.GetInstance().GetSpecialItem(data.del_item[i].itemid);
                    item.ReduceItemCount((int)data.del_item[i].count);
                    Singleton<ItemManager>.GetInstance().GetSpecialItem(data.del_item[i].itemid).isNesItem = data.del_item[i].isnew;
                }
                for (int i = 0; i < data.add_item.Count; i++)
                {
                    Singleton<ItemManager>.GetInstance().GetSpecialItem(data.add_item[i].itemid).AddItemCount((int)data.add_item[i].count);
                    Singleton<ItemManager>.GetInstance().GetSpecialItem(data.add_item[i].itemid).isNesItem = data.add_item[i].isnew;
                }

				if (data.hero != null && data.hero.Count > 0)
				{
					Singleton<ArmyHeroManager>.GetInstance().AddHero(data.hero, FirebaseAnalytics.Param.items_compose_and_use);
				}

				if (data.trea != null && data.trea.Count > 0)
				{
					Singleton<TreasureManager>.GetInstance().SetTreasuresFormServer(data.trea, "使用道具");
				}

				if (data.trap != null && data.trap.Count > 0)
				{
					Singleton<PlayerData>.GetInstance().SetData(data.trap, "使用道具");
				}

				//消耗资源
				Singleton<PlayerManager>.GetInstance().SetMoney(data.money, FirebaseAnalytics.Param.items_compose_and_use, (int)data.itemid);

                // The queue of gained objects is built from the server's added items, money,
                // heroes, traps and treasures, not from the local preview.
                Queue<GetObj> getQueue = UIHellper.GetDataQueue(data.add_item,data.add_money,data.hero,data.trap,data.trea);
                // With none left, the panel closes once the gain display finishes, through its
                // callback; otherwise the display runs without a callback and the dialog resets to
                // quantity 1.
                if (mItemData.GetItemCount() == 0)
                {
                    MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(getQueue,ClosePanelNorParas);
                }
                else
                {
                    MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(getQueue, null);
                    InitItemData(mItemData);
                }
            }
            MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_treasure_compose");
        }
    }

    void ClosePanelNorParas()
    {
        ClosePanel(null,null);
    }

    protected override void OnClosePanel()
    {
        // Resets the quantity and broadcasts REFRESH_WAREHOUSE so the warehouse can redraw after
        // any close.
        useCount = 0;
        Messenger.Broadcast<ItemType[]>("REFRESH_WAREHOUSE",new ItemType[1]);
    }       
}
