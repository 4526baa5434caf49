using Common.Base;
using Common.Tools;
using UnityEngine.UI;

/// <summary>A row of the family chat list: who wrote, when, and the message (with the count of a help request).</summary>
public class FamilyChatItem : TableViewCell
{
    public Text TextName;
    public Text TextTime;
    public Text TextMsg;

    public override void Init(object obj)
    {
        FamilyChatItemVo vo = (FamilyChatItemVo)obj;
        TextName.text = vo.UserName;
        TextTime.text = vo.ShowTime;
        bool help = vo.ChatType == FamilyChatType.HELP_BUILD || vo.ChatType == FamilyChatType.HELP_DEBRIS;
        TextMsg.text = help ? string.Format("{0} {1}/{2}", vo.Msg, vo.CurNum, vo.MaxNum) : vo.Msg;
    }
}
