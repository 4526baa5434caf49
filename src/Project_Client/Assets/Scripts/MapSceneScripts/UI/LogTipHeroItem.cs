/*
 * Fills one hero row of a log tip from a msg_LogHero. Init stores the message, then InitUIInfo
 * derives a table row from it, loads the quality frame, portrait and type sprites, and writes the
 * level and soldier-loss texts.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;

public class LogTipHeroItem : MonoBehaviour {

    public Image QualityImage;
    public Image HeroType;
    public Image HeroIcon;
    public Text HeroLevel;
    public Text SoldierCount;

    NetProto.msg_LogHero mLogHero;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Init( NetProto.msg_LogHero logHero )
    {
        mLogHero = logHero;
    
        InitUIInfo();
    }

    void InitUIInfo()
    {
        // A null message leaves every sprite and text as it was.
        if ( mLogHero == null )
        {
            return;
        }

        // The table row steps back from hero_id by its level minus one. For example, hero_id 1005
        // at level 5 gives 1005 - 5 + 1 = 1001. All three table lookups below use that row.
        int HeroId = ( int )mLogHero.hero_id - Util.GetHeroLevel( ( int )mLogHero.hero_id ) + 1;
        string QualityImageResourceName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade( ( QualityEnum ) Singleton<TableDataManager>.GetInstance().heroesTable.GetInt( HeroId, "grade" ) );

        QualityImage.sprite = Util.LoadResource<Sprite>( QualityImageResourceName );


        HeroIcon.sprite = Util.LoadResource<Sprite>( "Textures/Herohead/" +
            Singleton<TableDataManager>.GetInstance().heroesTable.GetString( HeroId, "portrait" ) + ".png" );

        HeroType.sprite = Util.LoadResource<Sprite>( UIHellper.GetSpriteNameDependOnHeroType( Singleton<TableDataManager>.GetInstance().heroesTable.GetInt( HeroId, "type" ) ) );

        System.Text.StringBuilder szLevel = new System.Text.StringBuilder( "Lv." );
        HeroLevel.text = szLevel.Append( Util.GetHeroLevel( ( int )mLogHero.hero_id ) ).ToString();

        // Losses show as a negative count, so a soldier_die of 30 reads "-30".
        SoldierCount.text = "-" + mLogHero.soldier_die.ToString();
    }
}
