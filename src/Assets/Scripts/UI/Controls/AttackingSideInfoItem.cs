/*
 * Shows one attacking hero slot: a quality frame, head icon, count and level, all derived from a
 * packed hero id.
 */
using UnityEngine;
using Common.Base;
using Common.Tools;
using UnityEngine.UI;

public class AttackingSideInfoItem : MonoBehaviour
{
    public AtlasImage mFream;
    public AtlasImage mIcon;
    public Text mNum;
    public Text mLevel;
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    public void Init(int id,int num)
    {
        // Example: id 20305 gives quality 3, level 5 and head row 20301 (the id with its last two
        // digits set to 01).
        int quality = id / 100 % 100;

        mFream.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)quality);

        mIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
        mIcon.spriteName = TableDataManager.GetInstance().heroesTable.GetString(id / 100 * 100 + 1, "fighthead");

        mNum.text = string.Format("X{0}",num);

        mLevel.text = string.Format("Lv.{0}", (id % 100).ToString());
    }
}
