/*
 * Holds one feedback thread: the id, the player's text and the reply.
 */
using UnityEngine;

public class FeedBackData
{
    public uint id;//反馈id
    public string feedback;//反馈内容
    public string respond;//回复内容
    public FeedBackData()
    {
    }
    public void Init(NetProto.msg_feedback msg)
    {
        id = msg.id;
        feedback = msg.feedback;
        respond = msg.respond;
    }
}
