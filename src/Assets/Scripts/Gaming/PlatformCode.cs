using UnityEngine;

/// <summary>
/// Login platform identifiers, kept as strings so leading zeros survive.
/// </summary>
public class PlatformCode
{
    public const string GUEST = "000"; //游客
    public const string FACEBOOK = "100"; //Facebook
    public const string GOOGLE = "101"; //Google
    public const string XIAOMI = "102"; //小米
    public const string MANLING = "103"; //满灵
    public const string EYOU = "104"; //E游
	
}
