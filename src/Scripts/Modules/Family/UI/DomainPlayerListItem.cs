/*
 * Renders one row of the family member list: avatar, level, name, trophy count, post,
 * contribution, last-login text, and the building the member defends, if any. The post name,
 * building name and fallback texts come from tables and UI strings. The defended building comes
 * from FamilyMapDataManager's guid-to-building map. The row only draws; it keeps the member data
 * but registers no handlers.
 */
using Common.Base;
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;

public class DomainPlayerListItem : MonoBehaviour 
{
    public AtlasImage Head;
    public Text PlayerLevelText;
    public Text PlayerName;
    public Text PlayerCupCount;
    public Text PlayerJobText;
    public Text PlayerContributeText;
    public Text PlayerLastLoginText;
    public Text DefenseText;

    private FamilyMemberData    mPlayerData;

    void OnEnable()
    { }

    void OnDisable()
    { }

	// Use this for initialization
	void Start () 
    { }
	
	// Update is called once per frame
	void Update () 
    {
	    
	}

    void OnDestroy()
    { }

    public void Init(FamilyMemberData player)
    {
        mPlayerData = player;

        Head.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
        Head.spriteName = Singleton<PlayerManager>.GetInstance().GetPhotoIconByID((int)player.photo_id);
        PlayerLevelText.text = "Lv." + player.lv.ToString();
        PlayerName.text = player.name;
        PlayerCupCount.text = player.cup.ToString();
        PlayerJobText.text = 
            Singleton<TableDataManager>.GetInstance().family_peopleTable
            .GetString((int)player.post, "family_position");
        // Post 0 gets a teal-blue color; other posts leave the text color unchanged.
        if (player.post == 0)
        {
            PlayerJobText.color = new Color(8f / 255f, 169f / 255f, 197f / 255f);
        }
        PlayerContributeText.text = player.contribution.ToString();
        // An offline time of 0 is treated as online and shown in green.
        if (player.offline_tm == 0)
        {
            PlayerLastLoginText.color = Color.green;
            PlayerLastLoginText.text = Lang.GetUIString(18005);
        }
        else
        {
            PlayerLastLoginText.color = Color.white;
            // offline_tm is scaled by 1000 to the unit of GetServerTime. The elapsed time is
            // clamped to 0 when the offline stamp lies ahead of the server clock, because the
            // unsigned subtraction would otherwise wrap around. For example, server time 5,000,000
            // and offline_tm 4,000 give 1,000,000.
            ulong lastLoginTm = 
                Singleton<ServerTimer>.GetInstance().GetServerTime() < (player.offline_tm * 1000ul) ? 0 :
                Singleton<ServerTimer>.GetInstance().GetServerTime() - player.offline_tm * 1000ul;
            PlayerLastLoginText.text = Util.GetAppearTimeStr((ulong)lastLoginTm).ToString();
        }

        int nPoint = 0;
        // The map's value is a building ID, used as the key into family_buildingTable to get the
        // building's name.
        if (MonoSingleton<FamilyMapDataManager>.GetInstance().GetDefensePlayers().ContainsKey(player.guid))
        {
            nPoint = (int)MonoSingleton<FamilyMapDataManager>.GetInstance().GetDefensePlayers()[player.guid];
            DefenseText.text =
            Singleton<TableDataManager>.GetInstance().family_buildingTable
            .GetString(nPoint, "name");
            DefenseText.color = Color.white;
        }
        else
        {
            DefenseText.text = Lang.GetUIString(18437);
            DefenseText.color = Color.green;
        }
    }
}
