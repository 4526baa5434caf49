/*
 * Shows one treasure's details and lets the player raise its level or its quality (star), each
 * through a request to the server. InitInfo fills every widget from mTreasure, and the click
 * handlers check local gold and items before sending a request. Each send locks the screen. The
 * response handlers registered in Start update mTreasure, money and items, call InitInfo again to
 * redraw, and unlock the screen. The panel also holds a family donation request with its own
 * one-shot response handler, plus two help tooltips. mTreasure must be set through Init or
 * InitInfo before any button can act.
 */
using UnityEngine;
using Common.Base;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using NetProto;
using Common.Utils;
using Common.Tools;
using System;

//宝物升星
public class TreasureUpgradePanel : UIPanel
{
	public GameObject mEvolutionBtn;				//星级升级按钮
	public GameObject mUplevelBtn;					//自己升级按钮，高星和低星都在这里
	public GameObject mCloseBtn;

	public Text mEvolutionBtnText;
	public Text mUplevelBtnText;

	public Text mNameText;							//名称
	public Text mLevelText;							//等级
	public Text mQualityText;						//品质
	public AtlasImage mItemFream;
	public AtlasImage mItemIcon;

	public Text mSkillDesText;                      //属性描述文本
												
	//星级升级相关的,低星纯属摆拍，主要是为了显示高星时遮住低星
	public ItemSlot      mCasualIcon;						
	public GameObject 	 mCasuaFream;    	
	public Text          mCasualNum;
	/// <summary>
	/// Fills toward the amount of material needed for the next quality step; InitInfo sets it to
	/// owned divided by needed, capped at 1.
	/// </summary>
	public Slider        mTreasureCasualSlider;
	//帮助
	public GameObject    mjioahaoTopTipImg;
	public Text          mjiahaoTopTioInfoText;
	public GameObject    mJiahao;
	public GameObject    mWenhao;
	public GameObject    mwenhaoTopTip;
	//费用相关
	public Text         mGoldNum;
	public Text         mAmethystNum;             //紫晶石数量．
	public Text         mNextLevelInfoText;		
	public ItemSlot      mAmethystIcon;			
	public GameObject    mAmethystObj;
	public GameObject    mUplevelNeedLabel;
	public GameObject    mEvoluNeedLabel;
	//捐赠来源相关
	public Text          TextAccess;

	//  宝物实例化数据．访问游戏宝物记录拥有的宝物类．
	public TreasureData mTreasure;
    public Button BtnClose;
    public GameObject goAlready;



	/// <summary>
	/// InitInfo hides this, and the level-up handler turns it off and then on again so it plays
	/// after each successful level-up.
	/// </summary>
	public GameObject mTreasureLevelUpEffect;		//宝物升级动效 成功后打开

	//宝物升星成功后打开的面板
	public TreasureEvoluSuccessPanel mEvolusuccessPanel;

	#region HANDLER_NET_MESSAGES

	/// <summary>
	/// On success, raises the local quality only if the reply names the treasure shown here. It
	/// then updates money, removes the spent items, redraws, plays a sound and opens the success
	/// panel. Whatever the result, it syncs server time and unlocks the screen locked by
	/// SendTreasureEvolution, so a failed reply still frees the UI.
	/// </summary>
	public void OnTreasureEvolutionResponse(object sender, EventArgs pk)
	{
		// The event args must be an EventArgsNetPackage carrying this message type.
		var msg = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_treasures_qt_up> ();

		//更新宝物列表
		if (msg.result == msg_g2c_treasures_qt_up.status.success) {

			// Quality is incremented locally instead of being reloaded, so the redraw below reads
			// the next quality's costs, remarks and max level.
			if (mTreasure.equipid == msg.treasures.uniqueid) {
				mTreasure.quality++;
			}
			PlayerManager.GetInstance ().SetMoney (msg.money, FirebaseAnalytics.Param.treasures_qtup, 0);
			ItemManager.GetInstance ().RomoveItems (msg.del_item, "学士塔宝物进化");

			//重新显示界面
			InitInfo (mTreasure);
			AudioPlayer.GetInstance ().PlayAudio ("snd_treasure_compose");		//星级提升音效

			//////////////////////  进阶成功界面
			//宝物升星成功后打开的面板
			mEvolusuccessPanel.Info (mTreasure);
		}

		//系统校时
		ServerTimer.GetInstance().UpdateTime(msg.server_timestampms);
		//UI解锁
		LockCanvasManager.GetInstance().UnlockScreen();
	}
	#endregion








//////Mono标准函数
	#region Monobehaviour STANDARD FUNCTION

	void Start()
	{
		//解析界面要求：  点击蒙板，关闭面板
        EventTriggerManager.SetClickHandler(BtnClose.gameObject, ClosePanel);
        //灰色星级提升按钮
        EventTriggerManager.SetClickHandler(mEvolutionBtn, EvolutionBtnClick);
		//绿色升级按钮
		EventTriggerManager.SetClickHandler(mUplevelBtn, UplevelBtnClick);
		//加号 求捐赠 按钮
		EventTriggerManager.SetClickHandler(mJiahao, ShowjiahaoTopTip);
		//求捐赠 语言提示框 XX
		EventTriggerManager.SetClickHandler(mjioahaoTopTipImg, ClosejiahaoTopTip);
		//问号 帮助按钮
		EventTriggerManager.SetClickHandler(mWenhao, ShowwenhaoTopTip);
		//帮助 语言提示框  X
		EventTriggerManager.SetClickHandler(mwenhaoTopTip, ClosewenhaoTopTip);
			
	
		// Responses reach this panel only between Start and OnDestroy, which removes the same
		// method groups.
		NetMsgQueue.AddHandler((int)S2CMSGID.MSG_G2C_TREASURES_QT_UP, OnTreasureEvolutionResponse);
		NetMsgQueue.AddHandler((int)S2CMSGID.MSG_G2C_TREASURES_LEVELUP, OnTreasureUpLevelResponse);
	}
	
	void OnDestroy()
	{

       // Passing null clears each click handler set in Start.
       EventTriggerManager.SetClickHandler(BtnClose.gameObject,null);
        EventTriggerManager.SetClickHandler(mEvolutionBtn, null);
		EventTriggerManager.SetClickHandler(mUplevelBtn, null);
		EventTriggerManager.SetClickHandler(mJiahao, null);
		EventTriggerManager.SetClickHandler(mjioahaoTopTipImg, null);
		EventTriggerManager.SetClickHandler(mWenhao, null);
		EventTriggerManager.SetClickHandler(mwenhaoTopTip, null);



		
		NetMsgQueue.RemoveHandler((int)S2CMSGID.MSG_G2C_TREASURES_QT_UP, OnTreasureEvolutionResponse);
		NetMsgQueue.RemoveHandler((int)S2CMSGID.MSG_G2C_TREASURES_LEVELUP, OnTreasureUpLevelResponse);
	}

	void OnDisable()
	{
	
	}
	protected override void OnOpenPanel()
	{
	}
	#endregion
//// ////// ///// //





	//初始化函数传递宝物数据进来
	public void Init(TreasureData Data)
	{
		// Only stores the data; nothing is redrawn until InitInfo runs.
		mTreasure = Data;
	}

	//打开界面时初始化界面数据
	public void InitInfo(TreasureData data)
	{
		//赋值
		mTreasure = data;
		
		// Hidden on every redraw, so only the level-up handler makes it visible.
		mTreasureLevelUpEffect.SetActive(false);

		//名称
		mNameText.text = data.name;


		//类型

		string strKind = string.Empty;
		// Types 1 to 6 pick a UI string for the kind; any other type leaves strKind empty, and the
		// quality line then ends in blank space.
		switch (mTreasure.type)
		{
		case 1:
			strKind = Lang.GetUIString(12321);break;
		case 2:
			strKind = Lang.GetUIString(12322);break;
		case 3:
			strKind = Lang.GetUIString(12326); break;
		case 4:
			strKind = Lang.GetUIString(12323);break;
		case 5:
			strKind = Lang.GetUIString(12324);break;
		case 6:
			strKind = Lang.GetUIString(12325);break;
		}


		// The config row depends on quality, e.g. quality 2 reads row 100030. int.Parse throws if
		// its "value" is not an integer string.
		int maxLeveltableid = 100028 + data.quality;                             //当前星级的所有宝物可以提高的最大等级
		string maxLevelstringvalue = TableDataManager.GetInstance().configTable.GetString(maxLeveltableid, "value");


		//当前等级
		int   maxLevel = int.Parse(maxLevelstringvalue);
		// Shows current over max, e.g. "Lv.5/20".
		mLevelText.text = string.Format("Lv.{0}/{1}", data.level,maxLevel);

		//品质
		mQualityText.text = string.Format("{0}   {1}", UIHellper.GetStrQualityNameOnGrade((QualityEnum)data.quality), strKind);
		//底框
		mItemFream.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)data.quality);
		//图片显示
		mItemIcon.spriteName = data.icon;

        //描述
        mSkillDesText.text = data.remarks[data.quality];

		//自己穿戴的话进行穿戴显示
        goAlready.SetActive(mTreasure.GetTreasureState());

		//下层预览显示
		mNextLevelInfoText.text = mTreasure.Upgradechange[mTreasure.quality];

		
		//进行星级进阶   和  自己升级自己的公用这一部分１．．
        // 判断是否可以升级自己
		if (!mTreasure.IsMaxLevel && mTreasure.level < maxLevel)
         
        {
            //当前等级小于最大进行提升 

            //紫晶石图标显示
			mAmethystIcon.InitItem(mTreasure.upcostitemtype, false);

			//升所有级花费的金币数量
            if(mTreasure.upcostresourceamountl<=PlayerManager.GetInstance().GetMoney(SourceType.Gold))
            {
                // The gold cost is shown plain when the player's gold covers it.
                mGoldNum.text = mTreasure.upcostresourceamountl.ToString();
            }
            else
            {
				// Otherwise the number is wrapped in a red rich-text color tag, e.g. a cost of
				// 1000 with 600 gold shows in red.
				mGoldNum.text = string.Format("<color=#DC0A0AFF>{0}</color>", mTreasure.upcostresourceamountl);
            }

			//升所有级花费的紫晶石
			if (mTreasure.upcostitemamount <= ItemManager.GetInstance().GetSpecialItem(mTreasure.upcostitemtype).GetItemCount())
            {
                // Same check for the cost item, compared with the owned count of upcostitemtype.
                mAmethystNum.text = mTreasure.upcostitemamount.ToString();
            }
            else
            {
				mAmethystNum.text = string.Format("<color=#DC0A0AFF>{0}</color>", mTreasure.upcostitemamount);
            }

            //升级文字
			mUplevelNeedLabel.SetActive(true);

			// Label for a treasure that can still level up.
			mUplevelBtnText.text = Lang.GetUIString(12405);

			//绿色按钮正常显示
			mUplevelBtn.GetComponent<Image>().material = null;
        }
        else
        {
            //当前等级已达最大等级
			mUplevelBtn.GetComponent<Image>().material = Util.LoadResource<Material>("Materials/ImageGray");

            // Past the level cap, the cost icon and numbers are prepared only when a cost item
            // type is set.
            if (mTreasure.upcostitemtype != 0)
            {
				mAmethystIcon.InitItem(mTreasure.upcostitemtype, false);

                //显示金币
                if (mTreasure.upcostresourceamountl <= PlayerManager.GetInstance().GetMoney(SourceType.Gold))
                {
                        mGoldNum.text = mTreasure.upcostresourceamountl.ToString();
                }
                else
                {
					mGoldNum.text = string.Format("<color=#DC0A0AFF>{0}</color>", mTreasure.upcostresourceamountl);
                }

                //显示紫晶石
				if (mTreasure.upcostitemamount <= ItemManager.GetInstance().GetSpecialItem(mTreasure.upcostitemtype).GetItemCount())
                {
                        mAmethystNum.text = mTreasure.upcostitemamount.ToString();
                }
                else
                {
					mAmethystNum.text = string.Format("<color=#DC0A0AFF>{0}</color>", mTreasure.upcostitemamount);
                }                
            }

			// Label for a treasure at its level cap.
			mUplevelBtnText.text = Lang.GetUIString(12408);
            // These overwrite both cost texts set above, so at the level cap the panel always
            // shows 0 gold and 0 items.
            mGoldNum.text = "0";
            mAmethystNum.text = "0";
        }


			
        //已拥有时显示星级提升
        if (data.equipid != 0)
		{
			//金刚砂可消耗功能
			mCasualIcon.InitItem(mTreasure.improvecostitemtype,true);

			//物品名字
			string itemname = TableDataManager.GetInstance().itemsTable.GetString(mTreasure.improvecostitemtype, "remarks");


			//已有的材料数量
			float itemtotalnumber = ItemManager.GetInstance().GetSpecialItemNumber(mTreasure.improvecostitemtype);


			// Rendered as owned/needed, e.g. "7/10".
			string format = "{0}/{1}";


            // Quality 6 is treated as the top; EvolutionBtnClick uses the same limit.
            if (mTreasure.quality < 6)
			{
				//升级所需花费的宝物材料总量

				//未满品
				mEvolutionBtnText.text = Lang.GetUIString(12404);

				mUplevelNeedLabel.SetActive(true);			//升级文字

				//////    按键
				mEvolutionBtn.GetComponent<Image>().material = null;


				//显示宝物进度条信息   
				mCasualNum.text = string.Format(format,itemtotalnumber, mTreasure.improvecostitemamount[mTreasure.quality]);
				
				//进度条
				if (itemtotalnumber >= mTreasure.improvecostitemamount[mTreasure.quality])
				{
					// Owning at least the needed amount fills the bar completely.
					mTreasureCasualSlider.value = 1;
				}
				else
				{
					// Reached only when owned is below needed, e.g. 7 of 10 gives 0.7. A needed
					// amount of zero never gets here with a non-negative count.
					mTreasureCasualSlider.value = ((float)itemtotalnumber) / (float)mTreasure.improvecostitemamount[mTreasure.quality];
				}

				//进度条   数字  和  底框打开
				mCasualNum.gameObject.SetActive(true);
				// At max quality this branch is skipped, so the bar, number and frame keep
				// whatever active state they had.
				mTreasureCasualSlider.gameObject.SetActive(true);
				mCasuaFream.SetActive(true);


			}
			else
			{
				mEvolutionBtnText.text = Lang.GetUIString(12407);

				//最高级的话
				//按键置灰
				mEvolutionBtn.GetComponent<Image>().material = Util.LoadResource<Material>("Materials/ImageGray");

				// At max quality the count reads "Max" and the bar is full.
				mCasualNum.text = "Max";
				mTreasureCasualSlider.value = 1;
			}

			// Both buttons show only for treasures with a nonzero equipid; the else branch hides
			// them.
			mEvoluNeedLabel.SetActive(true);
			mEvolutionBtn.SetActive(true);
			mUplevelBtn.SetActive(true);

			// The acquisition-source text is cleared for owned treasures and filled from
			// mTreasure.source otherwise.
			TextAccess.text = string.Empty;
		}
		else
		{
			//升级文字
			mEvoluNeedLabel.SetActive(false);


            //表中来源的
			TextAccess.text = string.Format(Lang.GetUIString(12409), mTreasure.source);



			//升级按钮隐藏
			mUplevelBtn.SetActive(false);
			//进阶按钮隐藏
			mEvolutionBtn.SetActive(false);

		}



        // Invoke runs OnTaskGuideCheck by name after 0.1 s, so renaming that method silently stops
        // the guide check.
        Invoke("OnTaskGuideCheck", 0.1f);

		//新手引导通知
		Messenger.Broadcast("NOTIFY_OpenTreasureUpLevelPanel");
		
	}

	//刷新任务内容
	private void OnTaskGuideCheck()
    {
        // The guide singleton may be absent; when it exists, the button matching the current guide
        // step is sent on for highlighting.
        if (TaskGuideHandler.GetInstance() != null)
        {
            if (TaskGuideHandler.GetInstance().CurGuidetype == TaskGuideType.Treasure_Upgrade_LvUp)
			{
				Messenger.Broadcast<TaskGuideType, Transform>("CHECK_NEXT_TASK_GUIDE_STEP", TaskGuideType.Treasure_Upgrade_LvUp, mUplevelBtn.transform);
			}
			else if (TaskGuideHandler.GetInstance().CurGuidetype == TaskGuideType.Treasure_Upgrade_Evolution)
			{
				Messenger.Broadcast<TaskGuideType, Transform>("CHECK_NEXT_TASK_GUIDE_STEP", TaskGuideType.Treasure_Upgrade_Evolution, mEvolutionBtn.transform);
			}          
        }
    }

	protected void ShowInfoPanel(GameObject go, PointerEventData eventdata)
	{

    }
    
    //关闭界面
    protected override void OnClosePanel()
    {
		//抛出宝物列表打开说明事件
		Messenger.Broadcast("OPEN_TREASURELIST_PANEL");
    }


    #region 捐赠相关
    /// <summary>
    /// Does nothing until a treasure is set. A player in a family gets a yes/no confirmation for
    /// the donation request; otherwise an alert says they have not joined a family.
    /// </summary>
    private void ShowjiahaoTopTip(GameObject go, PointerEventData eventdata)
    {

		if (mTreasure != null)
		{

			//家族功能开启
			if(FamilyManager.GetInstance().GetFamilyData().ifInFamily == true)
			{ 
			//是否确定求捐赠 Yes|No 二选一
			MessageBoxManager.GetInstance().ShowMessageBox(Lang.GetUIString(217858), new Callback<bool>(OnSureRequireTreaAss), string.Empty, string.Empty, true);

			}
			else    //家族功能关闭
			{
			//您还未加入家族
			MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217857), MessageAlertType.CENTRE);

			}

		}

    }



	//是否询问求捐赠的响应
	private void OnSureRequireTreaAss(bool arg1)
	{
		// Only a "yes" answer sends the request.
		if(arg1 == true)
		{
			//发送求捐赠请求
			Sendcoc_ass_trea_requestMsg();
		}
	}


	//发送 c2g求捐赠消息
	private void Sendcoc_ass_trea_requestMsg()
	{
		//赋值
		var msg = new msg_c2g_coc_ass_trea_request();
		// The request carries the player's guid and the treasure's table dataId, not its unique
		// equipid.
		msg.guid = PlayerManager.GetInstance().Guid;
		msg.trea_id = (uint)mTreasure.dataId;

		
		NetController.Send<msg_c2g_coc_ass_trea_request>((int)C2SMSGID.MSG_C2G_COC_ASS_TREA_REQUEST, msg, online: true);
		
		// Each send adds this handler, and the response removes it, so one request pairs with one
		// handling.
		NetMsgQueue.AddHandler((int)S2CMSGID.MSG_G2C_COC_ASS_TREA_REQUEST, Sendcoc_ass_trea_resquestResponse);
		
		// Locked until the response handler unlocks it.
		LockCanvasManager.GetInstance().LockScreen();


	}

	//发送c2g求捐赠 响应消息
	void Sendcoc_ass_trea_resquestResponse(object sender, EventArgs pk)
	{
		// Unlocks first and removes itself before reading the reply, so later responses of this
		// type are not handled here.
		LockCanvasManager.GetInstance().UnlockScreen();
		
		NetMsgQueue.RemoveHandler((int)S2CMSGID.MSG_G2C_COC_ASS_TREA_REQUEST, Sendcoc_ass_trea_resquestResponse);
		
		
		var msg = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_coc_ass_trea_request>();
		
		//求助成功
		if (msg.result == msg_g2c_coc_ass_trea_request.status.succeed)
		{
			// Only a successful reply adds the returned item to the family's donation records.
			FamilyManager.GetInstance().AddATreaDonateDataToDic(msg.trea_item);
		}

	}



    private void ClosejiahaoTopTip(GameObject go, PointerEventData eventdata)
    {

        // Only hides the donation tip; its click handler is this method.
        mjioahaoTopTipImg.SetActive(false);
    }
    #endregion


    #region 帮助相关
    private void ShowwenhaoTopTip(GameObject go, PointerEventData eventdata)
    {

        // Help tooltip opened by the question-mark button.
        mwenhaoTopTip.SetActive(true);
    }


      private void ClosewenhaoTopTip(GameObject go, PointerEventData eventdata)
      {

          // Clicking the tooltip itself closes it.
          mwenhaoTopTip.SetActive(false);

      }
    #endregion



    #region  星级提升按钮
    //按钮响应
    private void EvolutionBtnClick(GameObject go, PointerEventData eventdata)
	{
		//最终值判断
		if (mTreasure == null)
		{
			// Clicks before a treasure is set are ignored.
			return;
		}


		int currentitemtotalnumber = ItemManager.GetInstance().GetSpecialItemNumber(mTreasure.improvecostitemtype);
				

		// Mirrors the checks InitInfo uses: quality below 6, owned (equipid above 0) and enough
		// material. If any check fails, the click does nothing and shows no message.
		if (mTreasure.quality < 6 && mTreasure.equipid > 0
			&& currentitemtotalnumber >= mTreasure.improvecostitemamount[(int)mTreasure.quality])
		{
			//发送网络包
			SendTreasureEvolution();
		}
	}




	//发送网络包
	private void SendTreasureEvolution()
	{
		// The request names the treasure by its unique equipid. The screen stays locked until
		// OnTreasureEvolutionResponse unlocks it.
		var msg = new msg_c2g_treasures_qt_up();
		msg.guid = PlayerManager.GetInstance().Guid;
		msg.uniqueid = mTreasure.equipid;
		NetController.Send<msg_c2g_treasures_qt_up>((int)C2SMSGID.MSG_C2G_TREASURES_QT_UP, msg, online: true);
		LockCanvasManager.GetInstance().LockScreen();
	}


	#endregion






	//自己提升自己按钮
	private void UplevelBtnClick(GameObject go, PointerEventData eventdata)
	{
		// Same max-level lookup as InitInfo, recomputed at click time from the current quality.
		int maxLeveltableid = 100028 + mTreasure.quality;                             //当前星级的所有宝物可以提高的最大等级
		int maxLevel  = int.Parse(TableDataManager.GetInstance().configTable.GetString(maxLeveltableid, "value"));

        //新手引导使用的代码
        Messenger.Broadcast("NOTIFY_UpLevelTreasureBtnClick");

		// At the level cap, the click only sends the guide broadcast above.
		if (!mTreasure.IsMaxLevel && mTreasure.level < maxLevel)
		{
			//当前等级小于最大的值，开始升级

			//进行紫晶石数量判断，小于则提示玩家不可升级，大于则开始升级
			int temp1 = ItemManager.GetInstance().GetSpecialItem(mTreasure.upcostitemtype).GetItemCount();

			//量数量小于紫晶石不可升级
			if (temp1 < mTreasure.upcostitemamount)
			{
                // A shortage of the cost item stops here with an alert, before gold is checked.
                MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(12430), MessageAlertType.CENTRE);
                return;
			}
			
			
			//金币的判断 
			int tempneedCrystal;
            tempneedCrystal = 0;
            // Only the missing gold is converted, e.g. a cost of 1000 with 600 gold asks for the
            // diamond price of 400.
            if(PlayerManager.GetInstance().GetMoney(SourceType.Gold) < mTreasure.upcostresourceamountl)
            {
                tempneedCrystal += DiamondManeger.GetInstance().GetNeedDiamondOneSource(mTreasure.upcostresourceamountl - PlayerManager.GetInstance().GetMoney(SourceType.Gold),SourceType.Gold);
            }
            
            // When gold is short, the player confirms the diamond price before anything is sent.
            if(tempneedCrystal > 0)
            {
				//确认是否使用钻石购买材料确定升级
				string message = string.Format(Lang.GetUIString(214104), tempneedCrystal);
				MessageBoxManager.GetInstance().ShowMessageBoxSelect(message, new Callback<bool>(OnDiamondLevelUpCheck), string.Empty, string.Empty);
            }
            else
            {
                //正常进行升级
                SendUplevel();
            }
		}
	}


    //使用钻石升级自己
    private void OnDiamondLevelUpCheck(bool tempb)
    {
        // Runs after the confirmation box; "no" cancels.
        if (false == tempb)
        {
            return;
        }
        int tempneedCrystal;
        tempneedCrystal = 0;
        // Recomputes the shortfall at confirm time, so gold gained or spent while the box was open
        // is reflected. The cost item is not rechecked here.
        if (PlayerManager.GetInstance().GetMoney(SourceType.Gold) < mTreasure.upcostresourceamountl)
        {
            tempneedCrystal += DiamondManeger.GetInstance().GetNeedDiamondOneSource(mTreasure.upcostresourceamountl - PlayerManager.GetInstance().GetMoney(SourceType.Gold), SourceType.Gold);
        }

        // Without enough diamonds, offers to buy more instead of sending.
        if (tempneedCrystal > PlayerManager.GetInstance().GetMoney(SourceType.Diamond))
        {
            UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102),Lang.GetUIString(14103),string.Empty);
        }
        else
        {
            //正常进行升级
            SendUplevel();
        }
    }


    //玩家自己提升自己
    private void SendUplevel()
	{
		// The screen stays locked until OnTreasureUpLevelResponse unlocks it.
		var msg = new msg_c2g_treasures_levelup();
		msg.guid = PlayerManager.GetInstance().Guid;
		msg.uniqueid = mTreasure.equipid;
		NetController.Send<msg_c2g_treasures_levelup>((int)C2SMSGID.MSG_C2G_TREASURES_LEVELUP, msg, online: true);
		LockCanvasManager.GetInstance().LockScreen();
	}


    //升级回调
    public void OnTreasureUpLevelResponse(object sender, EventArgs pk)
	{
		// On success, rebuilds mTreasure from a new table id, updates money and items, redraws and
		// replays the effect. It always syncs server time and unlocks the screen.
		var msg = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_treasures_levelup>();

		//成功
		if (msg.result == msg_g2c_treasures_levelup.status.success)
		{
			// The new id keeps the hundreds part of dataId plus 100 and puts quality in the last
			// two digits, e.g. dataId 1203 with quality 3 gives 1200 + 100 + 3 = 1303.
			if (mTreasure.equipid == msg.treasures.uniqueid)
			{
				//更新宝物等级
				mTreasure.InitById(mTreasure.equipid, mTreasure.dataId / 100 * 100 + 100 + mTreasure.quality);
			}

			// The third argument is the reply's treasureid, or 0 when the reply has no treasure.
			PlayerManager.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.treasures_lvup, msg.treasures == null ? 0 : msg.treasures.treasureid);
			//移除消耗的东西
			ItemManager.GetInstance().RomoveItems(msg.del_item, "学士塔宝物升级");

			//需要重新打开一次界面刷新数据
			InitInfo(mTreasure);
			// InitInfo has just hidden the effect; turning it off and on again restarts it.
			mTreasureLevelUpEffect.SetActive(false);
			mTreasureLevelUpEffect.SetActive(true);




			// 这里使用宝物升级音效也可以用装备升级的音效
			AudioPlayer.GetInstance().PlayAudio("snd_treasure_compose");
		}
        
        //系统校时
        ServerTimer.GetInstance().UpdateTime(msg.server_timestampms);
        //UI解锁
        LockCanvasManager.GetInstance().UnlockScreen();
	}

	public void RefreshList()
	{
	}


	//筛选可用于升级的宝物
	private bool IsThisTreasureCanBeUseForUpgrade(TreasureData pair)
	{
		//不可用于升级的卡牌
		//是自己
		if (pair.equipid == mTreasure.equipid)
		{
			// A treasure can't be used to upgrade itself.
			return false;
		}
		//在使用中
		if (TreasureManager.GetInstance().GetBattleTreasureList().Contains(pair.equipid))
		{
			// Treasures in the battle list are also excluded.
			return false;
		}

		// Any other treasure qualifies.
		return true;
	}
}
