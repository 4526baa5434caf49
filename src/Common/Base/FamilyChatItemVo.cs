namespace Common.Base
{
    /// <summary>A line of the family chat: a message, a piece of family news, or a request for help (building or debris) with its progress.</summary>
    public class FamilyChatItemVo
    {
        public FamilyChatType ChatType;
        public string Msg;
        public ulong TheTime;
        public string ShowTime;
        public ulong UserGuid;
        public uint UserLevel;
        public string UserName;
        public string UserPhoto;
        public uint UserPost;
        public uint AssistID;
        public uint ItemId;
        public string ItemIcon;
        public uint CurNum;
        public uint MaxNum;
        public uint Status;
    }
}
