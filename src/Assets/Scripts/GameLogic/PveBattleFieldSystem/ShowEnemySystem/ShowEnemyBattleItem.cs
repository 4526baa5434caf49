/*
 * Fills one enemy slot in the battle preview with a frame, an icon, a level label and optional
 * stars. pType decides how pEm is read: 0 as a captain, 1 as a hero, 2 as a treasure. pEm must
 * match pType or the cast throws. Any other type leaves the slot unchanged.
 */
using Common.Tools;
using UnityEngine;
using UnityEngine.UI;
using NetProto;
public class ShowEnemyBattleItem : MonoBehaviour
{
    public AtlasImage ImageBg;
    public AtlasImage ImageIcon;
    public Text TextLevel;
    public StarsItem MStarItems;
    private int type;
    private int dataID;
    public void InitItem(int pType, object pEm)
    {
        type = pType;
        switch (pType)
        {
            case 0:
                // The captain's level is not a field; it is the last two digits of its hero id.
                // For example, id 10315 shows "Lv.15". The frame always uses white quality.
                msg_Captain curCaptainInfo = (msg_Captain)pEm;
                CommanderHeroData commanderHeroData = new CommanderHeroData();
                commanderHeroData.InitById(0, (int)curCaptainInfo.dataid);
                this.ImageBg.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum._CommonIcon);
                this.ImageBg.spriteName = UIHellper.GetSpriteKuangTwoPixNameDependOnGrade(QualityEnum.WHITE_QUALITY);
                this.ImageIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.FightUI);
                this.ImageIcon.spriteName = commanderHeroData.fightIcon;
                this.TextLevel.text = string.Format("Lv.{0}", (commanderHeroData.heroID % 100).ToString());
                this.MStarItems.gameObject.SetActive(false);
                break;
            case 1:
                msg_Heros armyInfo = (msg_Heros)pEm;
                this.ImageBg.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum._CommonIcon);
                ArmyHeroData tempArmyHero = new ArmyHeroData();
                tempArmyHero.InitByMsg(armyInfo);
                // Hero grade sets both the frame quality and the number of stars shown.
                this.ImageBg.spriteName = UIHellper.GetSpriteKuangTwoPixNameDependOnGrade((QualityEnum)tempArmyHero.grade);
                this.ImageIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
                this.ImageIcon.sprite = null;
                this.ImageIcon.spriteName = tempArmyHero.headIcon_square;
                this.TextLevel.text = string.Format("Lv.{0}", tempArmyHero.level);
                this.MStarItems.gameObject.SetActive(true);
                this.MStarItems.MStar = tempArmyHero.grade;
                break;
            case 2:
                msg_treasure treaItfo = (msg_treasure)pEm;
                this.ImageBg.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum._CommonIcon);
                TreasureData tempTreasure = new TreasureData();
                tempTreasure.InitById(treaItfo.uniqueid, (int)treaItfo.treasureid);
                this.ImageIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Teasure);
                // The treasure's quality sets the frame, and its star row is hidden like the
                // captain's.
                this.ImageBg.spriteName = UIHellper.GetSpriteKuangTwoPixNameDependOnGrade((QualityEnum)tempTreasure.quality);
                this.ImageIcon.spriteName = tempTreasure.icon;
                this.TextLevel.text = string.Format("Lv.{0}", tempTreasure.level);
                this.MStarItems.gameObject.SetActive(false);
                break;
        }
    }
}
