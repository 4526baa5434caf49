/*
 * Holds one chat message: its source, raw server timestamp, text and send state, with the
 * timestamp converted to a DateTime.
 */
using System;

public class FrdChatData
{
    public ulong ID;
    public FrdChatFrom speekFrom; //发言来源
    public ulong speekTime;    //发言时间(时间戳）
    public string sentence;     //聊天内容
    public FrdChatState ChatState = FrdChatState.Success;    //当前聊天的状态
    public DateTime SpeekTime
    {
        get { return Util.GetDateTimeFromServerTimeStamps((long)speekTime); }
    }
}
