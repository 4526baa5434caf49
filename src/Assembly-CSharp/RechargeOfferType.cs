public enum RechargeOfferType
{
	/// <summary>
	/// NON is -1, so the default 0 means QUOTA, not NON.
	/// </summary>
	NON = -1,
	QUOTA = 0,		//限时特惠
	FIRST = 1,		//首冲
	QUOTA_YET = 2,
	QUOTA_PRE_DAY_FIRST = 3,	//限时特惠（不计天数，购买即开始计时）
}
