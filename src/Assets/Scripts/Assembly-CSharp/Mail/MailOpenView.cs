/*
 * Shows one opened mail and handles claiming or deleting it. Show fills the text from a
 * MailCanvasItemVo, resolving template mails through mailTable, and sets the button label. It
 * lists attachments with pooled MailOpenViewItem objects and broadcasts the mail id. A click sends
 * a delete at once unless the label is the claim text; in that case the attachments are first
 * checked against hero, pitfall and resource caps, and a confirmation box may come before
 * SendGetMails. Hide returns attachment items to the pool.
 */
using System;
using System.Collections.Generic;
using Common.Base;
using Common.Tools;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MailOpenView : MonoBehaviour
{
    public UnityEngine.UI.Text txtTitel;
    public UnityEngine.UI.Text txtSender;
    public UnityEngine.UI.Text txtTime;
    public UnityEngine.UI.Text txtContent;
    public Transform tfAccessory;

    public Image imgBtnGet; 
    public GameObject goGet;
    public Image imgAlready;//已领取

    public UnityEngine.UI.Text txtBtnName;
    

    public GameObject GoIngos;

    private GameObject mGo;
    /// <summary>
    /// Prefab component loaded once in ShowList and cloned by OnCreate; OnDispose nulls it, so the
    /// next ShowList reloads it and builds a new pool.
    /// </summary>
    private MailOpenViewItem mMailOpenViewItem;
    private ObjectPool<MailOpenViewItem> mPool;
    private MailCanvasItemVo mData;
    private List<MailOpenViewItem> mCachelist;

    private void OnGetMailAccessory(GameObject go, PointerEventData data)
    {
		// Only the claim label (14824, set by Show for unread achievement mails) goes through the
		// cap checks. Any other label sends a delete request under code 11103 right away.
		if(txtBtnName.text.Equals(Lang.GetUIString(14824)))
		{
			
		}
		else
		{
			LockCanvasManager.GetInstance().LockScreen();

			msg_c2g_mail_delete msg = new msg_c2g_mail_delete();

			msg.guid = PlayerManager.GetInstance().Guid;

			msg.mailid = mData.Msg.mailid;

			NetController.Send<msg_c2g_mail_delete>(11103, msg);

			return;
		}

        JudgeIfAfterGetMoreThanLimit();
    }

    /// <summary>
    /// Called directly and as the confirmation-box callback; a false answer sends nothing. It reads
    /// the label again, so the choice between claim (11105) and delete (11103) follows the label at
    /// send time.
    /// </summary>
    private void SendGetMails(bool ifAgree)
    {
        if (!ifAgree)
        {
            return;
        }
        LockCanvasManager.GetInstance().LockScreen();

		if (txtBtnName.text.Equals (Lang.GetUIString (14824))) {
			//领取
			msg_c2g_mail_receive_attachment msg = new msg_c2g_mail_receive_attachment ();

			msg.guid = PlayerManager.GetInstance ().Guid;

			msg.mailid = mData.Msg.mailid;

			NetController.Send<msg_c2g_mail_receive_attachment> (11105, msg);
		}
		else {
			// 发送删除
			msg_c2g_mail_delete msg = new msg_c2g_mail_delete ();

			msg.guid = PlayerManager.GetInstance ().Guid;

			msg.mailid = mData.Msg.mailid; 

			NetController.Send<msg_c2g_mail_delete> (11103, msg);
		}
    }

    /// <summary>
    /// Totals what the mail would grant. Treasure and item entries are ignored, and gold, wood,
    /// crystal and stone are summed per SourceType in mDic. Hero entries add to heroAmount.
    /// Trap/totem entries with Id above 20000000 add to wuXingCount, and the rest add to heroCount.
    /// </summary>
    private void JudgeIfAfterGetMoreThanLimit()
    {
        int heroCount = 0;
        int heroAmount = 0;
        int wuXingCount = 0;
        Dictionary<int, long> mDic = new Dictionary<int, long>();
        for (var i = 0; i < mData.Items.Length; i++)
        {
            switch (mData.Items[i].Type)
            {
                //道具不算
                case MailItem.AssetType.EAT_TREASURE:
                    break;
                case MailItem.AssetType.EAT_ITEM:
                    break;
                case MailItem.AssetType.EAT_GOLD:
					if(mDic.ContainsKey((int)SourceType.SOURCE_TYPE_GOLD))
					{
						mDic[(int)SourceType.SOURCE_TYPE_GOLD] = mDic [(int)SourceType.SOURCE_TYPE_GOLD] + mData.Items [i].Num;
					}
					else
					{
						mDic.Add((int)SourceType.SOURCE_TYPE_GOLD,mData.Items [i].Num);
					}
                    break;
                case MailItem.AssetType.EAT_WOOD:

					if(mDic.ContainsKey((int)SourceType.SOURCE_TYPE_WOOD))
					{
						mDic[(int)SourceType.SOURCE_TYPE_WOOD] = mDic [(int)SourceType.SOURCE_TYPE_WOOD] + mData.Items [i].Num;
					}
					else
					{
						mDic.Add((int)SourceType.SOURCE_TYPE_WOOD,mData.Items [i].Num);
					}

                    break;
                case MailItem.AssetType.EAT_CRYSTAL:

					if(mDic.ContainsKey((int)SourceType.SOURCE_TYPE_CRYSTAL))
					{
						mDic[(int)SourceType.SOURCE_TYPE_CRYSTAL] = mDic [(int)SourceType.SOURCE_TYPE_CRYSTAL] + mData.Items [i].Num;
					}
					else
					{
						mDic.Add((int)SourceType.SOURCE_TYPE_CRYSTAL,mData.Items [i].Num);
					}

                    break;
                case MailItem.AssetType.EAT_STONE:

					
					if(mDic.ContainsKey((int)SourceType.SOURCE_TYPE_STONE))
					{
						mDic[(int)SourceType.SOURCE_TYPE_STONE] = mDic [(int)SourceType.SOURCE_TYPE_STONE] + mData.Items [i].Num;
					}
					else
					{
						mDic.Add((int)SourceType.SOURCE_TYPE_STONE,mData.Items [i].Num);
					}
                    break;
                case MailItem.AssetType.EAT_HERO:
                    heroAmount = heroAmount + (int)mData.Items[i].Num;
                    break;
                case MailItem.AssetType.EAT_TRAPTOTEM:
                    if (mData.Items[i].Id > 20000000)
                        wuXingCount += (int)mData.Items[i].Num;
                    else
                        heroCount += (int)mData.Items[i].Num;
                    break;
            }
        }
        // Example: 3 incoming heroes with 48 of 50 held gives 51 > 50, so false.
        bool isHeroMax = true;
        if (heroAmount > 0)
        {
            var mCurHeroCount = ArmyHeroManager.GetInstance().CurHerosCount;
            var mMaxHeroCount = ArmyHeroManager.GetInstance().GetTotalHeroCount();
			isHeroMax = heroAmount + mCurHeroCount <= mMaxHeroCount;
        }
        bool isHeroCountLimit = true;
        bool isTotalCountLimit = true;
        if (heroCount > 0)
        {
            // A building id of 0 fails both the per-kind flag and isTotalCountLimit. So whenever
            // isTotalCountLimit is false, a flag in the accept test below is false as well.
            var mBuildId = PlayerData.GetInstance().GetTieJiangPuBuildingID();
            if (mBuildId == 0)
            {
                isHeroCountLimit = false;
                isTotalCountLimit = false;
            }
            else
            {
                //读取塔等级 - [英雄 ， 五行祭坛 数量]
                var heroAmounts = TableDataManager.GetInstance().buildingsTable.GetIntArray(mBuildId, "heroamounts");
                var nowCount = PlayerData.GetInstance().GetMyAllPitfall().Count;
                // Index 0 of heroamounts caps heroCount and index 1 caps wuXingCount. Both are
                // compared against the same count of all owned pitfalls.
                var leftCount = heroAmounts[0];
				isHeroCountLimit = heroCount + nowCount <= leftCount;
            }
        }
        bool isWuXingCountLimit = true;
        if (wuXingCount > 0)
        {
            var mBuildId = PlayerData.GetInstance().GetTieJiangPuBuildingID();
            if (mBuildId == 0)
            {
                isTotalCountLimit = false;
                isWuXingCountLimit = false;
            }
            else
            {
                //读取塔等级 - [英雄 ， 五行祭坛 数量]
                var heroAmounts = TableDataManager.GetInstance().buildingsTable.GetIntArray(mBuildId, "heroamounts");
                var nowCount = PlayerData.GetInstance().GetMyAllPitfall().Count;
                var leftCount = heroAmounts[1];
                isWuXingCountLimit = wuXingCount + nowCount <= leftCount;
            }
        }
        // Stays -1 when no resource overflows; otherwise holds the SourceType key of the first
        // type found over its maximum.
        var MoneyMaxType = -1;
        if (mDic.Count > 0)
        {

			Dictionary<int,long>.Enumerator er1 = mDic.GetEnumerator (); 
			while (er1.MoveNext ()) {
				var nowTotalType = PlayerManager.GetInstance().GetMoney((SourceType)er1.Current.Key);
				var totalMaxType = PlayerManager.GetInstance().GetMoneyMax((SourceType)er1.Current.Key);
				KeyValuePair<int,long> v = (KeyValuePair<int,long>)er1.Current;
				// Example: 900 gold held, maximum 1000, mail gives 200; 1100 > 1000 keeps the gold
				// key and the loop stops. A maximum of -1 means no cap and resets the result to
				// -1.
				MoneyMaxType = (int)(v.Value + nowTotalType > totalMaxType ? er1.Current.Key : -1);
				if(totalMaxType == -1){
					MoneyMaxType = -1;
				}
				if (MoneyMaxType >= 0)//将会超出上限的值
				{
					break;
				}
			}
		}
        //英雄判断优先级最高 超出则弹出英雄数量不包袱错误
        

        if (isHeroMax && isHeroCountLimit != false && isWuXingCountLimit != false && MoneyMaxType < 0)
        {
            SendGetMails(true);
            return;
        }
        // Only the first failing check is shown, in this order: hero total, missing building, hero
        // count, pitfall count, resource cap. Agreeing in any box still sends through
        // SendGetMails.
        if (!isHeroMax)
        {
            MessageBoxManager.GetInstance().ShowMessageBoxSelect(
                Lang.GetUIString(210030),
                SendGetMails, string.Empty, string.Empty);
            return;
        }
        if (!isTotalCountLimit)
        {
            MessageBoxManager.GetInstance().ShowMessageBoxSelect(
                string.Format(Lang.GetUIString(210031)),
                SendGetMails, string.Empty, string.Empty);
            return;
        }
        //英雄数量
        if (!isHeroCountLimit)
        {
            MessageBoxManager.GetInstance().ShowMessageBoxSelect(
                string.Format(Lang.GetUIString(210032)),
                SendGetMails,string.Empty,string.Empty);
            return;
        }
        //战甲数量
        if (!isWuXingCountLimit)
        {
            MessageBoxManager.GetInstance().ShowMessageBoxSelect(
                string.Format(Lang.GetUIString(210033)),
                SendGetMails,string.Empty,string.Empty);
            return;
        }
        //优先级 金钱类型
        if (MoneyMaxType >= 0)
        {
            var tMoneyType = TableDataManager.GetInstance().resource.GetString(MoneyMaxType, "name");
            MessageBoxManager.GetInstance().ShowMessageBoxSelect(
                string.Format(Lang.GetUIString(210034), tMoneyType),
                SendGetMails, string.Empty, string.Empty);
            return;
        }
    }

    /// <summary>
    /// The timestamp is in milliseconds and is divided by 1000 before conversion. Each part below
    /// 10 gets a leading zero, e.g. month 3 becomes "03", giving "yyyy-MM-dd  HH:mm:ss" with two
    /// spaces.
    /// </summary>
    private string TimeFmt(long unix)
    {
        DateTime time = Util.GetDateTimeFromServerTimeStamps(unix / 1000);

        var year = time.Year >= 10 ? time.Year.ToString() : "0" + time.Year;

        var mouth = time.Month >= 10 ? time.Month.ToString() : "0" + time.Month;

        var day = time.Day >= 10 ? time.Day.ToString() : "0" + time.Day;

        var hour = time.Hour >= 10 ? time.Hour.ToString() : "0" + time.Hour;

        var min = time.Minute >= 10 ? time.Minute.ToString() : "0" + time.Minute;

        var sec = time.Second >= 10 ? time.Second.ToString() : "0" + time.Second;

        return string.Format("{0}-{1}-{2}  {3}:{4}:{5}", year, mouth, day,hour, min, sec);
    }

    /// <summary>
    /// Must run before a click, because OnGetMailAccessory reads mData. Existing attachment views
    /// under tfAccessory are destroyed first.
    /// </summary>
    public void Show(MailCanvasItemVo data)
    {
        GoIngos.SetActive(true);

        var mailViewItems = tfAccessory.transform.GetComponentsInChildren<MailOpenViewItem>();

        foreach (var _item in mailViewItems)
        {
            Destroy(_item.gameObject);
        }

        EventTriggerManager.SetClickHandler(goGet, OnGetMailAccessory);

        mData = data;

        txtTime.text = string.Format(Lang.GetUIString(214803), TimeFmt(mData.Msg.send_tm));

        // Context is '#'-separated. With two or more pieces the first is parsed as a number;
        // values above 100 are mailTable template ids, and the pieces after them are format
        // arguments.
        var ctxs = mData.Msg.context.Split('#');

        var num = 0;

        if (ctxs.Length > 1)
        {

            num = Int32.Parse(ctxs[0]);
        }

        string sContent = null;
        string sSender = null;
        string sTitle = null;

        if (num > 100)
        {

            var mTable = TableDataManager.GetInstance().mailTable;

            var mPLiat = new List<object>();

            // The row's "parameter" count sets how many pieces are taken from ctxs[1] onward; e.g.
            // "404#3#X" with parameter 2 gives arguments "3" and "X".
            var mParam = mTable.GetInt(num, "parameter");

            for (var j = 1; j < mParam + 1; j++)
            {

                //拿出每一个替换参数
                mPLiat.Add(ctxs[j]);

            }
            if (mPLiat.Count > 0)
            {
                //族长邮件处理
                
                if (num == 404)
                {
                    
                    // For template 404 the first argument is a family_people row id, replaced by
                    // that row's family_position text before formatting.
                    var systemId = Int32.Parse(mPLiat[0].ToString());
                    mPLiat[0] = TableDataManager.GetInstance().family_peopleTable.GetString(systemId,"family_position");
                }
            
                sContent = string.Format(mTable.GetString(num, "message"), mPLiat.ToArray());
            }
            else
            {
                sContent = mTable.GetString(num, "message");
            }
            sSender = mTable.GetString(num, "name");
            sTitle = mTable.GetString(num, "title");
        }
        else
        {
            // Non-template mail: the body is the second piece when '#' was present, else the whole
            // context; sender and title come from the message.
            sContent = ctxs.Length > 1 ? ctxs[1] : ctxs[0];
            sSender = mData.Msg.sender;
            sTitle = mData.Msg.title;
        }


        txtTitel.text = sTitle;
        txtSender.text = string.Format(Lang.GetUIString(214802), sSender);
        txtContent.text = sContent;

        //已领取
        imgAlready.enabled = mData.Msg.status == (uint)msg_result_type.STATUS_MAIL_READ;
        // Achievement mails get the claim label until read, and normal mails get 14825. Other
        // types keep the label last set.
        if (mData.Msg.type == (uint)msg_mail_type.ACHIEVEMENT)
        {
            if (mData.Msg.status != (uint)msg_result_type.STATUS_MAIL_READ)
            {
                //领取
                txtBtnName.text = Lang.GetUIString(14824);
            }
            else
            {
                //已领取
                txtBtnName.text = Lang.GetUIString(14825);
                
            }
        }
        else if(mData.Msg.type == (int)msg_mail_type.NORMAL)
		{
			txtBtnName.text = Lang.GetUIString(14825);
		}
		

        ShowList(mData.Items);

        Messenger.Broadcast("MAIL_LIST_ITEM_SELECT", (int)mData.Msg.mailid);
    }

	/// <summary>
	/// A null array adds nothing. The first call loads the prefab and builds the pool with OnCreate
	/// and OnClear. Each attachment takes a pooled object, is activated and filled, and is recorded
	/// in mCachelist so that Hide can return it.
	/// </summary>
	private void ShowList(MailItem[] items){
		if (items == null) {
			return;
		}
		if (mMailOpenViewItem == null) {
			var paper = Util.LoadResource<GameObject>("Prefab/Control/MailOpenViewItem");
			mMailOpenViewItem = paper.GetComponent<MailOpenViewItem>();
			mPool = new ObjectPool<MailOpenViewItem>(OnCreate, OnClear);
			mCachelist = null;
		}

		if (mCachelist == null) {
			mCachelist = new List<MailOpenViewItem>();
		}

		for (int i=0,num = items.Length; i<num; i++) {
			var mAItem = mPool.GetObject();
			mAItem.gameObject.SetActive(true);
			mAItem.Init (items[i]);
			mCachelist.Add (mAItem);
		}



	}

    public MailCanvasItemVo Data
    {
        get { return mData; }
    }

    private MailOpenViewItem OnCreate()
    {
        var item = Instantiate(mMailOpenViewItem) as MailOpenViewItem;
        item.transform.SetParent(tfAccessory);
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;
        return item;
    }

	/// <summary>
	/// Switches the view to the claimed state without touching mData or the attachment list.
	/// </summary>
	public void Refresh() {
		txtBtnName.text = Lang.GetUIString(14825);
		imgAlready.enabled = true;
	}

    public void OnClear(MailOpenViewItem item)
    {
        if (item != null)
        {
            item.OnDispse();
            UnityEngine.Object.Destroy(item.gameObject);
            item = null;
        }
    }

    /// <summary>
    /// Each cached item is deactivated and handed back to the pool. The button then loses its click
    /// handler until Show runs again.
    /// </summary>
    public void Hide()
    {
        if (mCachelist != null)
        {
            var num = mCachelist.Count;
            for (int i = 0; i < num;i++ )
            {
                if (mCachelist[i] != null)
                {
                    mCachelist[i].OnDispse();
                    mCachelist[i].gameObject.SetActive(false);
                    mPool.DisposeObject(mCachelist[i]);
                }
            }
            mCachelist.Clear();
        } 
        GoIngos.gameObject.SetActive(false);

        EventTriggerManager.SetClickHandler(goGet, null);
    }

    /// <summary>
    /// Drops cache, pool and prefab reference; a later ShowList rebuilds them because
    /// mMailOpenViewItem is null.
    /// </summary>
    public void OnDispose()
    {
        if (mCachelist != null)
        {
            mCachelist.Clear();
            mCachelist = null;
        }
        if (mPool != null)
        {
            mPool.Clear();
            mPool = null;
        }
        if (mMailOpenViewItem != null)
        {
            mMailOpenViewItem = null;
        }
    }
}
