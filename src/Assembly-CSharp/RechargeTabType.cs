/// <summary>
/// NON is -1 and means no tab; ZS and LB are 0 and 1.
/// </summary>
public enum RechargeTabType
{
	NON = -1,
	ZS = 0,		//购买魔石
	LB = 1,
}
