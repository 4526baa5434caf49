// Stand-in for the game's servers: the family area's part of the world (the server's families with their members,
// join requests, news, technologies, assist requests, campaign, domain and wars; the player's family day: sign-in,
// donations) and the tables its replies read (family, family_people, family_technology, common, shareconfig, family_pve,
// family_pvereward, family_building).
using System.Collections.Generic;
using NetProto;
using Newtonsoft.Json;

public partial class World
{
    public List<Family> families = new List<Family>();
    public uint next_coc_id;
    public uint my_coc_id, join_coc_tm;                          // the player's family (0: none) and when he joined
    public bool is_sign, is_sign_award;                          // today's family sign-in and its box
    public uint donate_nl, donate_sp;                            // today's donations: resource, diamond
    public uint[] donate_gain = new uint[2];                     // contribution (and family exp, prosperity) a donation gives
    public List<msg_RewardRes> sign_reward = new List<msg_RewardRes>(), sign_box_reward = new List<msg_RewardRes>();
    public List<uint> assisted = new List<uint>();               // others' assist requests the player has answered
    public int pve_fight_gk;                                     // the campaign checkpoint the player is fighting (0: none)
    public uint pve_win_score;                                   // campaign score a won checkpoint fight gives
    public uint kgvg_attacks, kgvg_recv;                         // the player's war attacks used this week; war rewards taken
    public uint[] kgvg_fight;                                    // the enemy building and place the player is attacking (null: none)

    [JsonIgnore] public readonly Table familyTable = new Table("family"), familyPeopleTable = new Table("family_people"),
        familyTechTable = new Table("family_technology"), commonTable = new Table("common"), familyShareconfigTable = new Table("shareconfig"),
        familyPveTable = new Table("family_pve"), familyPveRewardTable = new Table("family_pvereward"), familyPveGuankaTable = new Table("family_pveguanka"),
        familyBuildingTable = new Table("family_building"), familyWarTable = new Table("family_war");
}

public class Family
{
    public msg_coc_base base_info = new msg_coc_base();
    public List<msg_coc_member> members = new List<msg_coc_member>();
    public List<msg_coc_reqer> reqers = new List<msg_coc_reqer>();
    public List<msg_coc_news> news = new List<msg_coc_news>();
    public List<msg_coc_chat_msg> chat = new List<msg_coc_chat_msg>();             // family chat lines and the family's events (family_new ids), oldest first
    public List<msg_coc_tech> tech = new List<msg_coc_tech>();
    public List<msg_coc_ass_build> ass_build = new List<msg_coc_ass_build>();
    public List<msg_coc_ass_trea> ass_trea = new List<msg_coc_ass_trea>();
    public uint next_assist_id = 1;
    public msg_g2c_coc_combat_pve_load pve = new msg_g2c_coc_combat_pve_load();   // the family's campaign (group, score, boxes taken, checkpoints)
    public List<msg_coc_manorgk> manor = new List<msg_coc_manorgk>();              // the domain's buildings and their defenders
    public List<msg_manor_gvgrd> gvgrd = new List<msg_manor_gvgrd>();               // the family's past wars
    public bool kgvg_sign_up;                                                        // signed up for this week's war
    public int kgvg_score;                                                           // this war: score, attacks made, attacks won
    public uint kgvg_battle_n, kgvg_win_n;
    public List<msg_coc_gvg_gk> kgvg_points;                                         // its domain buildings in the war (from the domain at first)
}
