/*
 * Holds one family news record and formats it as a short date line followed by the news text.
 */
using Common.Base;
using UnityEngine;
/// <summary>帮会动态数据</summary>
public class FamilyNewsData
{
    public uint news_id = 1;
    public uint record_tm = 2;
    public string news_param = string.Empty;
    public FamilyNewsData()
    {
    }
    public void Init(NetProto.msg_coc_news msg)
    {
        news_id = msg.news_id;
        record_tm = msg.record_tm;
        news_param = msg.news_param;
    }
    public string GetNews()
    {
        string str = string.Empty;
        // Date on the first line, the news text built from news_id and news_param on the second.
        str = Util.GetDateTimeFromServerTimeStamps(record_tm).ToShortDateString() + "\n" + UIHellper.GetFamilyNews((int)news_id, news_param);
        return str;
    }
}
