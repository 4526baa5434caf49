// Stand-in for the game's servers: the activity area's part of the world (sign-in, 7-day sign, quests and liveness
// boxes, seven-day goals, the dragon rescue, the online chest, promotions) and the tables its replies read.
using System.Collections.Generic;
using NetProto;
using Newtonsoft.Json;

public partial class World
{
    public uint sign_day;                                  // days signed this month
    public string sign_date = "";                          // the day (yyyy-MM-dd) of the last sign-in
    public uint new_sign_day, new_sign_tm;                 // 7-day sign: days taken, when the last was taken (s)
    public List<msg_Quest> quests = new List<msg_Quest>();
    public List<uint> quest_boxes = new List<uint>();      // liveness boxes taken
    public List<msg_NewTask> new_tasks = new List<msg_NewTask>();
    public List<uint> new_task_boxes = new List<uint>();   // completion boxes taken
    public ulong new_task_start;                           // when the seven days began (s; 0: when the server started)
    public uint dragon_captain;                            // the captain the dragon rescue gives
    public bool dragon_taken;
    public ulong dragon_began;                             // when the dragon rescue began (s; 0: when the server started)
    public int ol_reward_id = 1;                           // the online chest's row (0: all taken)
    public uint ol_counted;                                // seconds online already counted when the server starts
    public uint adventure_times;                             // the Activity hub's adventure attempts left today
    public uint king_remain_times, king_buy_times;           // king's defense attempts left today, bought today
    public uint king_defenc_id;                              // the king's defense running (its guard row; 0: none)
    public List<uint> open_acts = new List<uint>();          // the events open now (100: the online chest)
    public List<msg_act_base_info> acts = new List<msg_act_base_info>();
    public List<msg_act_base_task> act_tasks = new List<msg_act_base_task>();
    public List<msg_act_charge_ex> act_charge_ex = new List<msg_act_charge_ex>();   // the recharge event's days and sum paid
    public List<uint> limit_shop_tm = new List<uint>();      // the limited shop (shop 250) opens, closes (s)
    public List<uint> pve_stages = new List<uint>();         // the bounty hunt's stages (pve rows) a refresh deals from, in turn
    public List<uint> pve_level_ids = new List<uint>();      // the stages dealt now
    public int pve_next;                                     // where the next refresh deals from
    public uint pve_remain_times, pve_buy_times;             // bounty hunt attempts left today, bought today
    public uint pve_fighting;                                // the stage being fought (0: none)
    public List<msg_throne_user> group_users = new List<msg_throne_user>();   // the group stage's group beside the player
    public uint throne_score, throne_scoretm;                // the player's group stage score, when it was last raised (s)
    public uint throne_power;                                // group fights left
    public uint throne_win_score;                            // the score a won group fight adds
    public uint throne_target;                               // the group member being fought (0: none)
    [JsonIgnore] public ulong ol_since;                    // when its time began counting (ms)

    [JsonIgnore] public readonly Table signTable = new Table("sign"), newSignTable = new Table("newsign"), taskTable = new Table("task"),
        activityBoxTable = new Table("activitybox"), newTargetTable = new Table("newtarget"), newProgressTable = new Table("newprogress"),
        timeChestTable = new Table("timechest"), actShareconfigTable = new Table("shareconfig"), pveTable = new Table("pve"),
        guardTable = new Table("guard"), guardItemTable = new Table("guarditem"), defenseRewardTable = new Table("defensereward");
}
