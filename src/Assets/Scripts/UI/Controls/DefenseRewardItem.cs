/*
 * Fills one defence-level reward row with up to eight slots. Resources are placed first, then
 * items, then one random-treasure slot, each looked up in defenserewardTable and then the resource
 * or items table. Unused slots are hidden and lose their tip controller. A marker shows whether
 * this row's level is already passed. mFreams, mIcons and mNum need at least eight entries each.
 */
using UnityEngine;
using Common.Base;
using Common.Tools;
using UnityEngine.UI;

public class DefenseRewardItem : MonoBehaviour
{
    public Text Title;

    public AtlasImage[] mFreams;
    public AtlasImage[] mIcons;
    public Text[] mNum;
    //已经守卫的关卡标志
    public Image ImageHaveDefencedSignal;

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    public void Init(int id,int num,int pIndex)
    {
        // The title number is the id's last two digits, e.g. id 1205 shows 5.
        Title.text = string.Format(Lang.GetUIString(15252), id % 100);

        TableInfo table = TableDataManager.GetInstance().defenserewardTable;
        //Type 1 可获得的资源  2 随机宝物 3 可获得的道具
        int[] gaintype          = table.GetIntArray(id,"gaintype");
        int[] gainamount        = table.GetIntArray(id,"gainamount");
        int treasuregrade       = table.GetInt(id,"treasuregrade");
        int treasureamount      = table.GetInt(id,"treasureamount");
        int[] itemtype          = table.GetIntArray(id,"itemtype");
        int[] itemamount        = table.GetIntArray(id,"itemamount");
        
        int turn = 0; 
        // A first entry of -1 marks the row as having no resources; the same check gates the item
        // loop below.
        if (gaintype.Length > 0 && gaintype[0] != -1)
        {
            for (int i = 0; i < gaintype.Length; i++)
            {
                mFreams[turn].gameObject.SetActive(true);
                mFreams[turn].spriteName = "btn_hero02";

                mIcons[turn].atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Currency);
                mIcons[turn].spriteName = TableDataManager.GetInstance().resource.GetString(gaintype[i], "icon_bg");

                mNum[turn].text = UIHellper.ConvertInt(gainamount[turn]);

                // The tip is attached only when the frame has none yet, so SetTips is not called
                // again for a frame that already carries one.
                if (mFreams[turn].GetComponent<GeneralTipController>() == null)
                    mFreams[turn].gameObject.AddComponent<GeneralTipController>().SetTips(
                        TableDataManager.GetInstance().resource.GetString(gaintype[i], "application").ToString(),
                        TableDataManager.GetInstance().resource.GetString(gaintype[i], "name").ToString());

                turn++;
                // Returning at eight filled slots also skips the hiding loop and the
                // defended-marker update below.
                if (turn >= 8)              //显示的最大数量
                    return;
            }
        }

        if (itemtype.Length > 0 && itemtype[0] != -1)
        {
            for (int i = 0; i < itemtype.Length; i++)
            {
                mFreams[turn].gameObject.SetActive(true);
                mFreams[turn].spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)TableDataManager.GetInstance().itemsTable.GetInt(itemtype[i], "quality"));

                mIcons[turn].atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
                mIcons[turn].spriteName = TableDataManager.GetInstance().itemsTable.GetString(itemtype[i], "icon");

                mNum[turn].text = UIHellper.ConvertInt(itemamount[i]);

                if (mFreams[turn].GetComponent<GeneralTipController>() == null)
                    mFreams[turn].gameObject.AddComponent<GeneralTipController>().SetTips(
                        TableDataManager.GetInstance().itemsTable.GetString(itemtype[i], "remarks").ToString(),
                        TableDataManager.GetInstance().itemsTable.GetString(itemtype[i], "name").ToString());

                turn++;
                if (turn >= 8)              //显示的最大数量
                    return;
            }
        }

        // The treasure slot always uses a fixed random-treasure icon; a grade of -1 means the row
        // has no treasure.
        if (treasuregrade != -1)
        {
            mFreams[turn].gameObject.SetActive(true);
            mFreams[turn].spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)treasuregrade);

            mIcons[turn].atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Teasure);
            mIcons[turn].spriteName = "Treasure_suiji";

            mNum[turn].text = UIHellper.ConvertInt(treasureamount);
           
            turn++;
            if (turn >= 8)              //显示的最大数量
                return;
        }

        // Slots from turn up to 7 are hidden and their tips removed, so a reused row does not keep
        // earlier rewards.
        for(int i = turn; i < 8;i++)
        {
            mFreams[i].gameObject.SetActive(false);
            if(mFreams[i].GetComponent<GeneralTipController>() != null)
                GameObject.Destroy(mFreams[i].GetComponent<GeneralTipController>());
        }
        // Rows below the current level index count as defended: with mCurDefenseLevel 3, pIndex 0
        // and 1 show the marker and pIndex 2 does not.
        if (pIndex < MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().mCurDefenseLevel - 1)
        {
            ImageHaveDefencedSignal.gameObject.SetActive(true);
        }
        else
        {
            ImageHaveDefencedSignal.gameObject.SetActive(false);
        }
    }
}
