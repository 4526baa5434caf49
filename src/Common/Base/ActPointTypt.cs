namespace Common.Base
{
    /// <summary>
    /// 世界地图活动据点的种类（bosspoint 表 pointtype）
    /// </summary>
    public enum ActPointTypt
    {
        PVE = 1,            // 副本
        FEN_ZU_SAI = 2,     // 分组赛
        FANG_SHOU_ZHAN = 3, // 防守战
        SHUA_KA = 4,        // 刷卡
    }
}
