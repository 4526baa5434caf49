/*
 * Fills one entry of the family battle record from a msg_manor_gvgrd. It shows the date and a win,
 * draw or loss icon. It shows the own family's name with the recorded level, score and flag. It
 * shows the opponent's details unless the record marks the opponent as no longer valid. The own
 * family's name comes from the current FamilyManager data; every other shown value comes from the
 * record.
 */
using Common.Base;
using NetProto;
using System;
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;

public class FamilyScoreItem : MonoBehaviour 
{
    public Text                 TimeText;
    public AtlasImage           ResultIcon;
    public Text                 MyFamilyNameText;
    public Text                 MyLevelText;
    public Text                 MyCupNum;
    public FmlFlagItem          MyFlag;
    public GameObject           EnemyInfo;
    public GameObject           NoEnemyText;
    public FmlFlagItem          EnemyFlag;
    public Text                 EnemyFamilyNameText;
    public Text                 EnemyLevelText;
    public Text                 EnemyCupNum;

	// Use this for initialization
	void Start () 
	{
	    
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}

    public void Init(msg_manor_gvgrd info)
    {
        //日期
        DateTime time = Util.GetDateTimeFromServerTimeStamps(info.record_tm);
        // Month and day are not zero-padded, so month 3 and day 5 appear as "-3-5".
        TimeText.text = time.Year.ToString() + "-" + time.Month.ToString() + "-" + time.Day.ToString();
        //胜负标记
        ResultIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.FamilyScore);
        // The result compares the two scores from the src side, which is shown as the own family:
        // higher wins, equal is a draw, lower loses.
        if (info.src_coc_score > info.tar_coc_score)
        {
            ResultIcon.spriteName = "family_shengli";
        }
        else if (info.src_coc_score == info.tar_coc_score)
        {
            ResultIcon.spriteName = "family_pingju";
        }
        else
        {
            ResultIcon.spriteName = "family_shibai";
        }
        //自己家族信息
        if(Singleton<FamilyManager>.GetInstance().GetFamilyData().ifInFamily)
        {
            MyFamilyNameText.text = Singleton<FamilyManager>.GetInstance().GetFamilyData().name;
        }
        else
        {
            MyFamilyNameText.text = string.Empty;
        }
        MyLevelText.text = "Lv." + info.src_coc_lv.ToString();
        MyCupNum.text = info.src_coc_score.ToString();
        MyFlag.Init(info.src_coc_ph);
        //对手信息
        if(info.is_tar_valid == 0)
        {
            //对手已经被清除
            NoEnemyText.SetActive(true);
            EnemyInfo.SetActive(false);
        }
        else
        {
            NoEnemyText.SetActive(false);
            EnemyFlag.Init(info.tar_coc_ph);
            EnemyFamilyNameText.text = info.tar_coc_name;
            EnemyLevelText.text = "Lv." + info.tar_coc_lv.ToString();
            EnemyCupNum.text = info.tar_coc_score.ToString();
        }
    }
}
