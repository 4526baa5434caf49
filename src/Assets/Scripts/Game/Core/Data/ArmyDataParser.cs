/*
 * Builds an ArmyData for one side from a hero ID and a soldier ID, giving every soldier the same
 * soldier ID split and an army id issued by FightManager.
 */
using LitJson;
using Common.Base;

public class ArmyDataParser
{
	public static ArmyData InitArmyData(int heroID, int SoldierID, int SoldierCount, ArmySide armySide, int heroTalentLevel = 0)
	{
		ArmyData data = new ArmyData();

		data.mSide = armySide;
		data.id = MonoSceneSingleton<FightManager>.GetInstance().GenerateArmyID(armySide);  //区分防守和进攻军队id

		data.hero = new ArmyHeroData();
		data.hero.InitById(0, heroID);
		(data.hero as ArmyHeroData).talentCurrentLv = heroTalentLevel;

		data.soldiers = new SoldierData[SoldierCount];
		for(int i=0;i < SoldierCount;i++)
		{
			data.soldiers[i] = new SoldierData();
			// The soldier ID is split at its hundreds: 1205 gives 1201 and 5, and 1200 gives 1201
			// and 0. The loop index is passed as each soldier's first argument.
			data.soldiers[i].InitById(i,SoldierID-SoldierID%100+1,SoldierID%100);
		}
		
		return data;
	}   
}
