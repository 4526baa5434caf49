/*
 * Holds the logged-in player's profile, currencies and tavern cooldowns as one shared instance,
 * and most setters announce changes through Messenger broadcasts so listeners can refresh. Server
 * role data arrives through ChangePlayerData, which fills guid, level, money lists, name and
 * photos; later currency changes go through AddMoney, SubMoney and the SetMoney overloads, each
 * bounded by the current length of the money list. Two tavern cooldowns are turned from a
 * millisecond value into remaining seconds and counted down by TimerManager callbacks. Each
 * cooldown change re-evaluates the tavern quick-entrance reminder. Table lookups supply currency
 * letter codes, head icons, country flags and resource production types.
 */
using Common.Base;
using NetProto;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerManager : Singleton<PlayerManager>
{
	public uint login_ret_rand_id;

	private ulong mGuid;

	private string name;

	private int level;

	public int vipLevel;

	public int vipExp;

	public string Uid;

	public string RestApiUid;

	public string Session;

	public string TokenStr;

	public string SDKName;

	public ServerInfo CurSeverName;

	private int photoID;

	public string CurPlatfromType;

	private string mCurrencyCode;

	public bool BindFacebok;

	public string UserEmail;

	public bool BindGoogle;

	public int SaveDragonStatus;

	public ulong SaveDragonBeginTime;

	public uint RoleID;

	public bool ifGALRINEXFaceBookShow;

	public bool ifEYOULIVE;

	public bool ifEYOUSHARE;

	private string mBirthday;

	private string mGender;

	public List<uint> HaveFristbuyIds = new List<uint>();

	public uint MonTodayIsSign;

	private uint mRemainMonCardDay;

	public Dictionary<string, Dictionary<string, string>> PurchaseData;

	public int CountryId;

	public string CountryIcon;

	private Dictionary<int, string> mPhotosDic;

	private bool mIfFirstTimeLoginToday;

	private int mTavernFreeCDTime;

	private uint mTimerId;

	private int mTavernDiamondCDTime;

	private uint mDiamondTimerId;

	public bool ActivityHasTimes;

	public uint ActivityExTimes;

	public uint ActivityKdTimes;

	public uint ActivityAdTimes;

	public long NewSignLastGetTime;

	public int NewSignDayTotalDay;

	public uint NewSignDayCurDay;

	private List<uint> money = new List<uint>();

	private List<int> mMoneyMax = new List<int>();

	public List<int> UnLockPhotoIDs = new List<int>();

	public bool ifShowExchangePanel = true;

	private List<msg_LogInfos> mLogForShowInMain = new List<msg_LogInfos>();

	public bool CanBuyrPoduct = true;

	public bool HasTavernFreeTimes = true;

	public int[] LoginTime = new int[4];

	public string CurrencyCode
	{
		get
		{
			return this.mCurrencyCode;
		}
		set
		{
			// The incoming value must be a numeric id string, because int.Parse throws on anything
			// else; what is stored and later read back is the table's lettercode, not the id that
			// was set.
			this.mCurrencyCode = Singleton<TableDataManager>.GetInstance().currencycodeTable.GetString(int.Parse(value), "lettercode");
		}
	}

	public string Birthday
	{
		get
		{
			return this.mBirthday;
		}
		set
		{
			this.mBirthday = value;
		}
	}

	public string Gender
	{
		get
		{
			return this.mGender;
		}
		set
		{
			this.mGender = value;
		}
	}

	public uint RemainMonCardDay
	{
		get
		{
			return this.mRemainMonCardDay;
		}
		set
		{
			this.mRemainMonCardDay = value;
			// Broadcasts on every assignment, even when the value is unchanged.
			Messenger.Broadcast("REMAIN_MON_CARD_DAY_CAHNGE");
		}
	}

	public bool HasFirestBuy(uint id)
	{
		return this.HaveFristbuyIds != null && this.HaveFristbuyIds.Contains(id);
	}

	public string GetPurchasePrice(string id, string defaultPrice)
	{
		string result = defaultPrice;
		if (this.PurchaseData != null)
		{
			Dictionary<string, string> dictionary = null;
			if (this.PurchaseData.TryGetValue(id, out dictionary))
			{
				// A missing id or a null PurchaseData falls back to defaultPrice, but an entry
				// without a "price" key throws KeyNotFoundException.
				result = dictionary["price"];
			}
		}
		return result;
	}

	public Dictionary<int, string> PhotosDic
	{
		get
		{
			// Built lazily on first access; the Add calls below go through the property, which by
			// then returns this same non-null dictionary. A duplicate id in the head table would
			// make Add throw.
			if (this.mPhotosDic == null)
			{
				this.mPhotosDic = new Dictionary<int, string>();
				TableInfo userHeadTable = Singleton<TableDataManager>.GetInstance().userHeadTable;
				List<int> iDList = userHeadTable.GetIDList();
				for (int i = 0; i < iDList.Count; i++)
				{
					this.PhotosDic.Add(iDList[i], userHeadTable.GetString(iDList[i], "icon"));
				}
			}
			return this.mPhotosDic;
		}
	}

	public int PhotoID
	{
		get
		{
			return this.photoID;
		}
		set
		{
			this.photoID = value;
			Messenger.Broadcast("CHANGE_NAME_OR_PHOTO");
		}
	}

	public string PhotoIcon
	{
		get
		{
			// Throws KeyNotFoundException when the current photo id has no row in the head table.
			return this.PhotosDic[this.photoID];
		}
	}

	public string GetPhotoIconByID(int pId)
	{
		return this.PhotosDic[pId];
	}

	public string Name
	{
		get
		{
			return this.name;
		}
		set
		{
			this.name = value;
			Messenger.Broadcast("CHANGE_NAME_OR_PHOTO");
		}
	}

	public ulong Guid
	{
		get
		{
			return this.mGuid;
		}
		set
		{
			this.mGuid = value;
			Messenger.Broadcast<ulong>("CHANGE_GUID", this.mGuid);
		}
	}

	public bool GetIfFirstTimeLoginToday()
	{
		return this.mIfFirstTimeLoginToday;
	}

	public void SetLoginTime()
	{
		// Only the day-of-month number is stored and compared; "0" is the default meaning nothing
		// has been saved yet, which counts as a first login.
		string savedDay = LocalStorage.GetString("IfFirstTimeLoginToday", "0");
		// The server time is divided by 1000 before conversion, so GetServerTime is taken as
		// milliseconds here.
		string today = Util.GetDateTimeFromServerTimeStamps((long)Singleton<ServerTimer>.GetInstance().GetServerTime() / 1000L).Day.ToString();
		if (savedDay == "0")
		{
			LocalStorage.SetString("IfFirstTimeLoginToday", today);
			this.mIfFirstTimeLoginToday = true;
		}
		else if (today == savedDay)
		{
			this.mIfFirstTimeLoginToday = false;
		}
		else
		{
			LocalStorage.SetString("IfFirstTimeLoginToday", today);
			this.mIfFirstTimeLoginToday = true;
		}
	}

	public string GetShortGuid()
	{
		// The lowercase hex Guid is split into the last 8 digits, the 4 before them and the
		// remaining leading digits. For hex "1a0003000000ff" the parts are "1a", "0003" and
		// "000000ff", giving "1A#3#FF" and CountryId 3. Fewer than 13 hex digits make Substring or
		// Convert throw, and the call also sets CountryId and CountryIcon as a side effect.
		string text = Convert.ToString((long)this.Guid, 16);
		string[] array = new string[3];
		array[2] = text.Substring(text.Length - 8, 8);
		uint num = Convert.ToUInt32(array[2], 16);
		string text2 = num.ToString("X");
		array[1] = text.Substring(text.Length - 12, 4);
		uint num2 = Convert.ToUInt32(array[1], 16);
		string text3 = num2.ToString("X");
		array[0] = text.Substring(0, text.Length - 12);
		string text4 = Convert.ToUInt32(array[0], 16).ToString("X");
		this.CountryId = Convert.ToInt32(text3, 16);
		this.CountryIcon = Singleton<TableDataManager>.GetInstance().world_idTable.GetString(this.CountryId, "flag");
		return string.Format("{0}#{1}#{2}", text4, text3, text2);
	}

	private void JudgeIfHaveFreePub()
	{
		// The reminder is cleared (null text and icon) only when the free draw is unavailable,
		// through cooldown or no remaining uses, and the diamond draw is also on cooldown;
		// otherwise it shows the text and icon.
		if ((this.mTavernFreeCDTime > 0 || !this.HasTavernFreeTimes) && this.mTavernDiamondCDTime > 0)
		{
			Messenger.Broadcast<FunctionOpenRemindType, string, string>("SHOW_QUICK_ENTRANCE_HANDLER", FunctionOpenRemindType.TAVERN, null, null);
		}
		else
		{
			Messenger.Broadcast<FunctionOpenRemindType, string, string>("SHOW_QUICK_ENTRANCE_HANDLER", FunctionOpenRemindType.TAVERN, Lang.GetUIString(210135), "hd_tb02");
		}
	}

	public bool IfHaveFreeChance()
	{
		return this.mTavernFreeCDTime <= 0 && this.HasTavernFreeTimes;
	}

	public bool IfHaveFreeDiamondChance()
	{
		return this.mTavernDiamondCDTime <= 0;
	}

	public long TavernFreeCDTime
	{
		get
		{
			return (long)this.mTavernFreeCDTime;
		}
		set
		{
			// The configured value is multiplied by 1000 so it can be compared with value in
			// milliseconds; the difference is scaled back to whole seconds. With config 300 and
			// value 120000: (300000 - 120000) * 0.001 = 180 seconds. A value larger than the
			// configured time gives a negative result, which counts as ready.
			this.mTavernFreeCDTime = (int)((long.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100024, "value")) * 1000L - value) * 0.001f);
			// The condition reduces to a positive cooldown, free uses left and no running timer,
			// so at most one countdown timer exists at a time.
			if ((this.mTavernFreeCDTime > 0 || !this.HasTavernFreeTimes) && this.mTimerId == 0u && this.HasTavernFreeTimes)
			{
				this.mTimerId = TimerManager.AddTimer(0u, 1000, new Action(this.TavernTimeCountDown));
			}
			this.JudgeIfHaveFreePub();
		}
	}

	private void TavernTimeCountDown()
	{
		// Deleting the timer and resetting the id to 0 is what lets the setter start a new
		// countdown later; each callback otherwise removes one second.
		if (this.mTavernFreeCDTime <= 0)
		{
			this.mTavernFreeCDTime = 0;
			TimerManager.DelTimer(this.mTimerId);
			this.mTimerId = 0u;
			if (this.HasTavernFreeTimes)
			{
				this.JudgeIfHaveFreePub();
			}
		}
		else
		{
			this.mTavernFreeCDTime--;
		}
	}

	public long TavernDiamondCDTime
	{
		get
		{
			return (long)this.mTavernDiamondCDTime;
		}
		set
		{
			// Same conversion as the free cooldown, using config row 100107; this countdown does
			// not depend on HasTavernFreeTimes.
			this.mTavernDiamondCDTime = (int)((long.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100107, "value")) * 1000L - value) * 0.001f);
			if (this.mTavernDiamondCDTime > 0 && this.mDiamondTimerId == 0u)
			{
				this.mDiamondTimerId = TimerManager.AddTimer(0u, 1000, new Action(this.TavernTimeDiamondCountDown));
			}
			this.JudgeIfHaveFreePub();
		}
	}

	private void TavernTimeDiamondCountDown()
	{
		if (this.mTavernDiamondCDTime <= 0)
		{
			this.mTavernDiamondCDTime = 0;
			TimerManager.DelTimer(this.mDiamondTimerId);
			this.mDiamondTimerId = 0u;
			this.JudgeIfHaveFreePub();
		}
		else
		{
			this.mTavernDiamondCDTime--;
		}
	}

	public int GetPlayerLevel()
	{
		return this.level;
	}

	public void SetPlayerLevel(int playerLevel)
	{
		this.level = playerLevel;
		Messenger.Broadcast("ON_PLAYER_DATA_CHANGE");
		Messenger.Broadcast<int>("ON_PLAYER_LEVEL_CHANGE", this.level);
	}

	public void AddMoney(int TempType, int TempCount, string reason)
	{
		if (TempType < 0 || TempType >= this.money.Count || TempCount <= 0)
		{
			return;
		}
		if (TempType == 0)
		{
			MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_masonry_get");
		}
		this.money[TempType] = this.money[TempType] + (uint)TempCount;
		Messenger.Broadcast("ON_PLAYER_DATA_CHANGE");
	}

	public void SubMoney(int TempType, int TempCount, string reason)
	{
		if (TempType < 0 || TempType >= this.money.Count || TempCount <= 0)
		{
			return;
		}
		// Removing more than is held clamps to zero instead of going below: holding 50 and
		// subtracting 80 leaves 0.
		if ((int)this.money[TempType] <= TempCount)
		{
			this.money[TempType] = 0u;
		}
		else
		{
			this.money[TempType] = this.money[TempType] - (uint)TempCount;
		}
		Messenger.Broadcast("ON_PLAYER_DATA_CHANGE");
	}

	public int GetMoney(SourceType TempType)
	{
		if (this.money == null)
		{
			return 0;
		}
		if ((int)TempType < 0 || (int)TempType >= this.money.Count)
		{
			return 0;
		}
		return (int)this.money[(int)TempType];
	}

	public int GetMoneyMax(SourceType TempType)
	{
		if ((int)TempType < 0 || (int)TempType >= this.mMoneyMax.Count)
		{
			return 0;
		}
		return this.mMoneyMax[(int)TempType];
	}

	public void SetMoneyMax(List<int> moneyMax)
	{
		this.mMoneyMax = moneyMax;
		Messenger.Broadcast("ON_PLAYER_DATA_CHANGE");
	}

	public void SetMoney(SourceType type, uint num, string reason = "")
	{
		// Types at or past the end of the money list are ignored.
		if ((int)type >= this.money.Count)
		{
			return;
		}
		this.money[(int)type] = num;
		Messenger.Broadcast("ON_PLAYER_DATA_CHANGE");
	}

	public void SetMoney(List<uint> Pmoney, string reason = "", int id = 0)
	{
		// The caller's list becomes the stored list itself, so later changes to either are shared.
		this.money = Pmoney;
		Messenger.Broadcast("ON_PLAYER_DATA_CHANGE");
	}

	public void ChangePlayerData(msg_g2c_get_role data)
	{
		this.Guid = data.guid;
		// Level is written to the field directly, so ON_PLAYER_LEVEL_CHANGE is not sent here; the
		// money and bound lists are kept by reference from the message.
		this.level = (int)data.level;
		this.money = data.money;
		this.mMoneyMax = data.money_bound;
		this.Name = data.name;
		this.PhotoID = (int)data.photo_id;
		// UnLockPhotoIDs is appended to without clearing, so repeated calls add the ids again.
		for (int i = 0; i < data.photo_ids.Count; i++)
		{
			this.UnLockPhotoIDs.Add((int)data.photo_ids[i]);
		}
		Messenger.Broadcast("ON_PLAYER_DATA_CHANGE");
	}

	public int GetSourceProducePerHour(int sourcetype)
	{
		// Nine slots, one per produce type; a table producetype of 9 or more, or a sourcetype
		// outside 0 to 8, throws ArgumentOutOfRangeException.
		List<int> list = new List<int>();
		int i;
		for (i = 0; i < 9; i++)
		{
			list.Add(0);
		}
		using (Dictionary<int, BigMapPoint>.Enumerator enumerator = MonoSingleton<MapDataManager>.GetInstance().GetMapPointCollect().GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				if (enumerator.Current.Value.PointType == BigMapPointType.RESOURCE)
				{
					TableInfo resourseBuildingTable = Singleton<TableDataManager>.GetInstance().resourseBuildingTable;
					KeyValuePair<int, BigMapPoint> current = enumerator.Current;
					int produceType = resourseBuildingTable.GetInt((int)current.Value.ResPointInfo.dataid, "producetype");
					// Sums the speed of every resource point per produce type, then returns only
					// the requested slot.
					list[produceType] += (int)enumerator.Current.Value.ResPointInfo.speed;
				}
			}
		}
		return list[sourcetype];
	}

	public override void OnUninitSingleton()
	{
	}

	public void ClearLogForShowInMain()
	{
		this.mLogForShowInMain.Clear();
	}

	public void AddLogForShowInMain(msg_LogInfos log)
	{
		this.mLogForShowInMain.Add(log);
	}

	public List<msg_LogInfos> GetLogForShowInMain()
	{
		return this.mLogForShowInMain;
	}

	public bool NewSignDayIsPass
	{
		get
		{
			return (long)this.NewSignDayCurDay >= this.NewSignDayTotalDay;
		}
	}

	public bool NewSignTodayIsGet
	{
		get
		{
			bool result = false;
			if (this.NewSignDayCurDay > 0u)
			{
				// Both instants are built as tick counts (10,000 per millisecond) with the same
				// GetTimeDiff offset in seconds added. Only their day-of-month is compared, and
				// only once at least one day has been claimed.
				DateTime dateTime = new DateTime((long)Singleton<ServerTimer>.GetInstance().GetServerTime() * 10000L + Singleton<ServerTimer>.GetInstance().GetTimeDiff() * 1000L * 10000L);
				DateTime dateTime2 = new DateTime(this.NewSignLastGetTime * 1000L * 10000L + Singleton<ServerTimer>.GetInstance().GetTimeDiff() * 1000L * 10000L);
				if (dateTime2.Day == dateTime.Day)
				{
					result = true;
				}
			}
			return result;
		}
	}

	public int OwnBigMapTowerNum()
	{
		using (Dictionary<int, BigMapPoint>.Enumerator enumerator = MonoSingleton<MapDataManager>.GetInstance().GetMapPointCollect().GetEnumerator())
		{
			int num = 0;
			while (enumerator.MoveNext())
			{
				// Both the player's own points and resource points count toward the total.
				if (enumerator.Current.Value.PointType == BigMapPointType.MY_POINT || enumerator.Current.Value.PointType == BigMapPointType.RESOURCE)
				{
					num++;
				}
			}
			return num;
		}
	}
}
