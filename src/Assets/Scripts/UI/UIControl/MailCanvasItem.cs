/*
 * One row of the mail list: Init fills in the icon, sender, title and time from a MailCanvasItemVo
 * and sets the unread dot and background from the mail status. A click passes the row's data to
 * the callback stored in that data. Each row also listens on Messenger for MAIL_LIST_ITEM_SELECT
 * and swaps its background sprite depending on whether the broadcast id matches its mail.
 */
using UnityEngine;
using Common.Tools;
using Common.Base;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

public class MailCanvasItem : MonoBehaviour,IPointerClickHandler
{
    //AtlasImage
    public AtlasImage imgIcon;
    public AtlasImage imgBg;
    //Text
    public Text txtName;
    public Text txtDesc;
    public Text txtTime;
    //image
    public Image imgPoint;

    MailCanvasItemVo mData;

    void Start()
    {
        // Paired with the removal in OnDestroy so that destroyed rows stop receiving selection
        // broadcasts.
        Messenger.AddListener<int>("MAIL_LIST_ITEM_SELECT", 
            new Callback<int>(OnItemSelect));
    }

    public void OnItemSelect(int arg1)
    {
        // Skips rows that are disposed (mData null) or inactive.
        if ( mData != null && gameObject != null && gameObject.activeSelf)
        {
            if (arg1 == mData.Msg.mailid)
            {
                imgBg.spriteName = "btn_hero01";
            }
            else
            {
                imgBg.spriteName = "btn_hero02";
            }
        }
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<int>("MAIL_LIST_ITEM_SELECT", 
            new Callback<int>(OnItemSelect));
    }

    public void Init(MailCanvasItemVo data)
    {
        // Statuses 1 and 0 pick the icon by type: type 0 uses the mail atlas, and other types show
        // the first attachment's icon when it is set and not "-1"; status 2 always uses the
        // read-mail icon, and read rows get a half-transparent background.
        mData = data;
        ///状态（1代表已读，2代表已读且删除，0代表未读）
        if (mData.Msg.status == 1)
        {
            imgPoint.enabled = false;
            imgBg.color = new Color(1, 1, 1, 0.5f);
            if (mData.Msg.type == 0)//普通邮件
            {
                imgIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Mail);
                imgIcon.spriteName = "image_mail_02";
            }
            else if (mData.Items != null && mData.Items[0].Icon != null && mData.Items[0].Icon != "-1")//附带奖励的邮件
            {
                imgIcon.atlas = mData.Items[0].MyAtlas;
                imgIcon.spriteName = mData.Items[0].Icon;
            }
        }
        else if (mData.Msg.status == 2)
        {
            imgPoint.enabled = false;
            imgBg.color = new Color(1, 1, 1, 0.5f);
            imgIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Mail);
            imgIcon.spriteName = "image_mail_02";
        }
        else if (mData.Msg.status == 0)
        {
            imgPoint.enabled = true;
            imgBg.color = Color.white;
            if (mData.Msg.type == 0)//普通邮件
            {
                imgIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Mail);
                imgIcon.spriteName = "image_mail_01";
            }
            else if (mData.Items != null && mData.Items[0].Icon != null && mData.Items[0].Icon != "-1")//附带奖励的邮件
            {
                imgIcon.atlas = mData.Items[0].MyAtlas;
                imgIcon.spriteName = mData.Items[0].Icon;
            }
        }

        txtName.text = string.Format(Lang.GetUIString(214802), mData.Msg.sender);

        txtDesc.text = mData.Msg.title;
        // send_tm is treated as milliseconds, since TimeFmt divides it by 1000.
        txtTime.text = TimeFmt((long)mData.Msg.send_tm);
    }

    string TimeFmt(long unix)
    {
        DateTime date = Util.GetDateTimeFromServerTimeStamps((long)(unix/1000));

        // Each part is zero-padded to two digits, so month 3 and minute 5 become "03" and "05";
        // the date and the time are separated by two spaces.
        string year = date.Year >= 10 ? date.Year.ToString() : "0" + date.Year;
        string month = date.Month >= 10 ? date.Month.ToString() : "0" + date.Month;
        string day = date.Day >= 10 ? date.Day.ToString() : "0" + date.Day;

        string hour = date.Hour >= 10 ? date.Hour.ToString() : "0" + date.Hour;
        string minute = date.Minute >= 10 ? date.Minute.ToString() : "0" + date.Minute;
        string second = date.Second >= 10 ? date.Second.ToString() : "0" + date.Second;

        return string.Format("{0}-{1}-{2}  {3}:{4}:{5}", year, month, day, hour, minute, second);
    }

    //获取邮件ID
    public uint ID
    {
        get {
            // Returns 0 once OnDispose has cleared the data.
            if (mData != null)
                return mData.Msg.mailid;
            return 0;
        }
    }

    public MailCanvasItemVo Data
    {
        get { return mData;}
        set { mData = value;}
    }

    //自己OnClick自己的调用方式
    public void OnPointerClick(PointerEventData eventData)
    {
        // Needs Init to have run first; the callback set in SetItemData opens the mail or marks it
        // read.
        if ( mData.CallBck != null)
        {
            mData.CallBck(mData);
        }
    }

    public bool Point
    {
        set{
            imgPoint.enabled = value;
        }
    }

    public void OnDispose()
    {
        mData = null;
    }
}

/// <summary>
/// Data shared by the panel and its row: Msg is the server mail, Items the decoded attachments, and
/// CallBck the click handler.
/// </summary>
public class MailCanvasItemVo
{
    public uint SendTime;
    public NetProto.msg_mail Msg;
    public MailItem[] Items;
    public Callback<MailCanvasItemVo> CallBck;
}
