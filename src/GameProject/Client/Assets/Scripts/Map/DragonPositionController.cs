/*
 * Keeps a sleeping dragon model under this object that matches the current battle commander. Start
 * subscribes to the commander-change message and loads once, and the listener is removed when the
 * singleton is destroyed. Each load first clears existing children and then instantiates a new
 * model.
 */
using Common.Base;
using UnityEngine;

public class DragonPositionController : MonoSceneSingleton<DragonPositionController>
{
	
	void Start ()
    {
        Messenger.AddListener("CURRENT_BATTLE_COMMANDER_CHANGE", OnCommanderBattleChange);

        OnCommanderBattleChange();
	}

    private void OnCommanderBattleChange()
    {
        CommanderHeroData heroData = Singleton<CommanderHeroManager>.GetInstance().GetCurBattleCommander();
        LoadDragon(heroData);
    }

    void Update()
	{       
    }

    protected override void OnSingletonDestroy()
    {
        Messenger.RemoveListener("CURRENT_BATTLE_COMMANDER_CHANGE", OnCommanderBattleChange);
    }

    public void LoadDragon(CommanderHeroData currHero)
    {
        Util.RemoveAllChildren(gameObject);

        if(currHero != null)
        {
            string dragonName = "sleep_binglong";
            // The prefab is chosen by heroID / 100000: 200123 gives 2 and 350000 gives 3, and any
            // other quotient keeps the default.
            if ((currHero.heroID / 100000) == 2)
                dragonName = "sleep_huolong";
            else if ((currHero.heroID / 100000) == 3)
                dragonName = "sleep_dulong";

            GameObject hero = (GameObject)GameObject.Instantiate(ResourceLoader.LoadResource<GameObject>(string.Format("Prefab/Pawn/{0}", dragonName)), 
                new Vector3(0, 0, 0), Quaternion.identity);
            hero.transform.SetParent(gameObject.transform);
            hero.transform.localScale = Vector3.one;
            hero.transform.localPosition = Vector3.zero;
            
        }
        
    }
}
