// Stand-in for the game's servers: the social area's part of the world (the player's mailbox, the other players
// of the server with their cups and families, the player's friends, friend requests and friends' lines, the world chat).
using System.Collections.Generic;
using NetProto;

public partial class World
{
    public List<msg_mail> mails = new List<msg_mail>();
    public List<OtherPlayer> others = new List<OtherPlayer>();   // the server's other players
    public List<ulong> friends = new List<ulong>(), friend_requests = new List<ulong>(), power_sent = new List<ulong>();
    public uint power_received;                                  // stamina gifts taken today
    public List<msg_friend_chat> friend_lines = new List<msg_friend_chat>();   // what friends wrote while the player was away
    public List<chat_msg> world_chat = new List<chat_msg>();
    public int world_chat_delivered;                             // how many of world_chat the player has been sent
}

public class OtherPlayer
{
    public ulong guid;
    public string name;
    public uint level, photo_id, cups, family_id, family_icon;
    public string family_name = "";
}
