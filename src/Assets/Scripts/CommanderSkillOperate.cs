/*
 * Sets up the commander's skill icon and skill data on a fight object. Init subscribes to the
 * commander death message and reads the hero's model height offset. Outside the four video replay
 * modes it places the CaptainSkillImage prefab above the unit, then calls InitCaptainSkillImage.
 * That method builds the skill data, publishes it to CommanderSkillManager and pre-caches its
 * sound and circle effect. Start later fills the icon's FightSkillPanel from that data, so Init
 * must run before Start. When this object dies the icon is destroyed, and OnDestroy removes the
 * message listener.
 */
using Common.Base;
using UnityEngine;

public class CommanderSkillOperate : MonoBehaviour
{
    private FightObject mFightObjectComponent;

    private GameObject mCommanderSkillImage;	

    private CommanderSkillData mCommanderSkillData;

    public void Init()
    {
        // The message is broadcast to every listener, so OnObjectDeath compares the sender with
        // this object before acting.
        Messenger.AddListener<GameObject>("COMMANDER_DEATH_BY_ATTACK", OnObjectDeath);
        mFightObjectComponent = gameObject.GetComponent<FightObject>();
        // Height offset is found in two lookups: heroID gives modelid in captainTable, and modelid
        // gives heightoffset in modelTable.
        int heroId = mFightObjectComponent.GetArmy().GetArmyData().hero.heroID;
        int modleId = TableDataManager.GetInstance().captainTable.GetInt(heroId,"modelid");
        int heightoffset = TableDataManager.GetInstance().modelTable.GetInt(modleId, "heightoffset");
        // In replay modes no icon is created and mCommanderSkillImage stays null; Start tests the
        // same four modes before using it.
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.FIGHT_PVE_VIDEO_REPLAY && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.FAMILY_FIGHT_PVE_VIDEO_REPLAY && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.FAMILY_FIGHT_PVP_VIDEO_REPLAY && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.FIGHT_VIDEO_REPLAY)
        {
            mCommanderSkillImage = (GameObject)Instantiate(Util.LoadResource<GameObject>("Prefab/UIFight/CaptainSkillImage"), Vector3.zero, Quaternion.identity);
            mCommanderSkillImage.transform.SetParent(gameObject.transform, true);
            // The icon sits heightoffset minus 580 units above the object's origin; for example, a
            // heightoffset of 700 puts it 120 units up.
            mCommanderSkillImage.transform.localPosition = new Vector3(0, heightoffset- 580, 0);
            mCommanderSkillImage.transform.localScale = Vector3.one;
        }

        // This runs in every mode, so the skill manager receives skill data even in replays, where
        // no icon exists.
        InitCaptainSkillImage();
    }

    // Use this for initialization
    void Start()
    {
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.FIGHT_PVE_VIDEO_REPLAY && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.FAMILY_FIGHT_PVE_VIDEO_REPLAY && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.FAMILY_FIGHT_PVP_VIDEO_REPLAY && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.FIGHT_VIDEO_REPLAY)
        {
            // Relies on Init having already run; before that, mCommanderSkillImage and
            // mCommanderSkillData are still null.
            mCommanderSkillImage.GetComponentInChildren<FightSkillPanel>().InitSkillPanel(mCommanderSkillData);
        }
    }

	//初始化统帅技能图标
	public void InitCaptainSkillImage()
    {
        int curSkillId = -1;
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FIGHT_PVE_VIDEO_REPLAY || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_FIGHT_PVE_VIDEO_REPLAY || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_FIGHT_PVP_VIDEO_REPLAY || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FIGHT_VIDEO_REPLAY)
        {
            // In replays the skill comes from captainTable for the replay's stored hero, paired
            // with the stored VIDEO_curSkill value, not from the live commander.
            curSkillId = TableDataManager.GetInstance().captainTable.GetInt(CommanderHeroManager.GetInstance().VIDEO_HERO_ID, "skill");

            mCommanderSkillData = new CommanderSkillData();
            mCommanderSkillData.InitById(0, curSkillId, CommanderHeroManager.GetInstance().VIDEO_curSkill);
        }
        else
        {
            curSkillId = CommanderHeroManager.GetInstance().GetCurBattleCommander().SkillID;

            mCommanderSkillData = new CommanderSkillData();
            mCommanderSkillData.InitById(0, curSkillId, CommanderHeroManager.GetInstance().GetCurBattleCommander().curSkill);
        }

        // Shared state: MoveController reads AreaType and MoveSpeedWhenSkill from this
        // CurSkillData, and it is assigned here before InitPreDropEffect is called.
        MonoSceneSingleton<CommanderSkillManager>.GetInstance().CurSkillData = mCommanderSkillData;

        MonoSceneSingleton<CommanderSkillManager>.GetInstance().InitPreDropEffect();
        mCommanderSkillData.Enable = true;
        MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().AddAudioClipCache(mCommanderSkillData.Sound);

        // Only Circle skills pre-instantiate their effect. It is loaded from Prefab/Skills/ plus
        // the Effect name, and kept inactive at the origin under that path.
        if (mCommanderSkillData.AreaType == CommanderAreaType.Circle)
        {
            string effectCachePath = "Prefab/Skills/" + mCommanderSkillData.Effect;
            GameObject effectCacheObj = Util.LoadResource<GameObject>(effectCachePath);

            GameObject effectCacheIns = Instantiate(effectCacheObj, Vector3.zero, Quaternion.identity) as GameObject;
            effectCacheIns.SetActive(false);

            MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().AddCanCircleUseResource(effectCachePath, effectCacheIns);
        }
    }

	//得到统帅技能数据
	public CommanderSkillData GetCommanderSkillData()
    {
        return mCommanderSkillData;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnObjectDeath(GameObject sender)
    {
        // Only this object's own death removes the icon; the component itself stays alive.
        if (sender == gameObject)
        {
            Destroy(mCommanderSkillImage);
        }
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<GameObject>("COMMANDER_DEATH_BY_ATTACK", OnObjectDeath);
    }
}
