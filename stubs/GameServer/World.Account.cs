// Stand-in for the game's servers: the account area's part of the world (name, photo, gift codes, feedback, guide).
using System.Collections.Generic;
using NetProto;

public partial class World
{
    public uint rename_cost;                   // diamonds a rename costs once the player has chosen a name (no '#')
    public Dictionary<string, msg_g2c_use_gift_code> gift_codes = new Dictionary<string, msg_g2c_use_gift_code>();
    public List<string> used_gift_codes = new List<string>();
    public List<msg_feedback> feedbacks = new List<msg_feedback>();
    public string feedback_respond;                        // customer service's reply to each feedback,
    public int feedback_respond_after_s;                   // given (and pushed) this long after it came
    public msg_g2c_load_custom_service custom_service;     // customer service's contacts (WeChat, service line, VIP line)
    public List<uint> guide_chapters = new List<uint>();   // completed guide groups (GuideGroupEnum)
    public msg_g2c_newbie_battle newbie_reward;            // what the guide's first battle gives
    public bool newbie_battle_done;                        // the guide's first battle's reward given
}
