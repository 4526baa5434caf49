/*
 * Caches customer-service contact strings and the player's feedback threads from server messages.
 * It also keeps a local "already read" signature, so the client can tell whether feedback changed
 * since it was last viewed. Sending adds a thread entry, pushes upsert them, and
 * SetIfHaveReadToLocal stores the current signature that CheckIfHaveNewUnReadFeedBack later
 * compares against.
 */
using System.Collections.Generic;
using UnityEngine;
using Common.Base;

public class FeedBackManager : Singleton<FeedBackManager>
{

    /// <summary>
    /// Set only by a successful Load_custom_service and returned through GetContectByType.
    /// </summary>
    private string wexin;//微信信息
    private string n_kefu;//QQ信息
    private string v_kefu;//单机信息
    private Dictionary<uint, FeedBackData> mFeedBackDatas = new Dictionary<uint, FeedBackData>();//反馈信息记录
    public FeedBackManager()
    {
    }
    public Dictionary<uint, FeedBackData> GetFeedBackDatas()
    {
        return mFeedBackDatas;
    }
    public void Load_custom_service(NetProto.msg_g2c_load_custom_service msg)
    {
        if (msg.result == NetProto.msg_g2c_load_custom_service.status.succeed)
        {
            wexin = msg.wexin;
            n_kefu = msg.n_kefu;
            v_kefu = msg.v_kefu;
        }
    }
    /// <summary>
    /// pContent is the text the client sent. A new id is stored with an empty reply; a known id is
    /// left unchanged.
    /// </summary>
    public void OnUser_feedback_send_Response(NetProto.msg_g2c_user_feedback_send msg, string pContent)
    {
        if (msg.result == NetProto.msg_g2c_user_feedback_send.status.succeed)
        {
            if (!mFeedBackDatas.ContainsKey(msg.id))
            {
                FeedBackData feedData = new FeedBackData();
                feedData.id = msg.id;
                feedData.feedback = pContent;
                feedData.respond = string.Empty;
                mFeedBackDatas.Add(msg.id, feedData);
            }
        }
    }
    /// <summary>
    /// Upserts every pushed thread by id, so replies re-init existing entries in place.
    /// </summary>
    public void On_user_feedback_push(NetProto.msg_g2c_user_feedback_push msg)
    {
        if (msg.result == NetProto.msg_g2c_user_feedback_push.status.succeed)
        {
            for (int i = 0; i < msg.msg.Count; i++)
            {
                if (mFeedBackDatas.ContainsKey(msg.msg[i].id))
                {
                    mFeedBackDatas[msg.msg[i].id].Init(msg.msg[i]);
                }
                else
                {
                    FeedBackData feedData = new FeedBackData();
                    feedData.Init(msg.msg[i]);
                    mFeedBackDatas.Add(msg.msg[i].id, feedData);
                }
            }
        }
    }

    /// <summary>根据类型获取内容</summary>
    public string GetContectByType(ContectType pType)
    {
        string backValue = string.Empty;
        // Any type not listed returns an empty string.
        switch (pType)
        {
            case ContectType.n_kefu:
                backValue = n_kefu;
                break;
            case ContectType.v_kefu:
                backValue = v_kefu;
                break;
            case ContectType.wexin:
                backValue = wexin;
                break;
        }
        return backValue;
    }
    /// <summary>
    /// Stores the current signature, then broadcasts so the HEART_TREE tip indicator can refresh.
    /// </summary>
    public void SetIfHaveReadToLocal()
    {
        LocalStorage.SetString("FeedBackIfNew", GetPassSignal());
        Messenger.Broadcast<ShowCanClickType>(EventName.ShowTipChange, ShowCanClickType.HEART_TREE);
    }
    private string GetPassSignal()
    {
        string backValue = string.Empty;
        string checkValueStr = string.Empty;
        var iter = mFeedBackDatas.GetEnumerator();
        while (iter.MoveNext())
        {
            // Concatenates id, feedback and reply of every entry in enumeration order.
            checkValueStr += iter.Current.Value.id + iter.Current.Value.feedback + iter.Current.Value.respond;
        }
        if (checkValueStr.Length > 0)
        {
            // The signature is first char + last char + total length + entry count. One entry with
            // id 7, feedback "hi" and no reply gives "7hi", so the signature is "7i31".
            backValue = checkValueStr[0].ToString() + checkValueStr[checkValueStr.Length - 1] + checkValueStr.Length + mFeedBackDatas.Count;
        }
        else
        {
            backValue = string.Empty;
        }
        return backValue;
    }
    public bool CheckIfHaveNewUnReadFeedBack()
    {
        // Returns false until a signature has been stored once; after that, any change in the
        // cached feedback signature reports unread feedback.
        return (LocalStorage.GetString("FeedBackIfNew", string.Empty) != string.Empty && GetPassSignal() != LocalStorage.GetString("FeedBackIfNew", string.Empty));
    }
}
