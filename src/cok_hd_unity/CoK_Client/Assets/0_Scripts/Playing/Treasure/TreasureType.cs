/// <summary>
/// 宝具类型
/// </summary>
public enum TreasureType
{
    BtAll        = 0x0,  //所有宝具
    BtDamage     = 0x1,  //伤害型宝具
    BtControl    = 0x2,  //控制型宝具
    BtObstacler  = 0x3,  //建筑型宝具
    BtTreat      = 0x4,  //治疗型宝具
    BtAssist     = 0x5,  //辅助型宝具
    BtCall       = 0X6,
    /// <summary>
    /// These names reuse values 1 to 6 of BtDamage through BtCall, so they compare equal to those
    /// members.
    /// </summary>
    INSPIRATION = 1, AGILITY = 2, STRENGTH = 3, VIT = 4, MAGIC = 5, DIRECTION = 6,//召唤型宝具
};
