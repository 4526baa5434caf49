using System.Collections.Generic;

namespace Common.Base
{
    /// <summary>
    /// 英雄图鉴数据
    /// </summary>
    public class HandBookHeroData
    {
        public int HeroID;
        public int NowReachLevel;
        public int state;                                   // -1 未获得 0 已获得 1 已满级
        public List<int> TalentIDs = new List<int>();       // 图鉴属性天赋
        public List<int> openTalentIDs = new List<int>();   // 已开启的天赋
    }
}
