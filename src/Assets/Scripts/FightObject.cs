/*
 * Core per-unit component that links a unit's controllers and its army. Awake caches the sibling
 * attack, move, search, animation, attackable and A* components, which other code fetches through
 * the getters. It also subscribes to the pawn death and king-defense level switch messages. Init
 * must be called with the army and pawn type before Start, because Start's hero talent setup reads
 * both. Each frame Update reports the unit to the pitfall manager until the game is over. A death
 * message for this object destroys it three seconds later.
 */
using System;
using Common.Base;
using UnityEngine;

public class FightObject : MonoBehaviour
{
    private AttackController mAttackControllerComponent;

    private MoveController mMoveControllerComponent;

    private SearchEnemyController mSearchEnemyControllerComponent;

    private AnimationController mAnimationControllerComponent;

    private Attackable mAttackableComponent;

    private AStar mAStarComponent;

    public GameObject[] TexturedObjects;

    private Army m_army;

    private PawnType mPawnType;

    // Use this for initialization
    void Awake()
    {
        // Both messages reach every unit; OnDeath filters by object, and the level-switch handler
        // filters by mode and army. Both listeners are removed in OnDestroy.
        Messenger.AddListener<GameObject>("PAWN_DEATH_BY_ATTACK", OnDeath);
        Messenger.AddListener("ACTIVITY_KING_DEFENSE_LEVEL_SWITCH", ActivityKingDefenseLevelSwitch);

        mAttackControllerComponent = gameObject.GetComponent<AttackController>();
        mMoveControllerComponent = gameObject.GetComponent<MoveController>();
        mSearchEnemyControllerComponent = gameObject.GetComponent<SearchEnemyController>();
        mAnimationControllerComponent = gameObject.GetComponent<AnimationController>();
        mAttackableComponent = gameObject.GetComponent<Attackable>();
        mAStarComponent = gameObject.GetComponent<AStar>();
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<GameObject>("PAWN_DEATH_BY_ATTACK", OnDeath);
        Messenger.RemoveListener("ACTIVITY_KING_DEFENSE_LEVEL_SWITCH", ActivityKingDefenseLevelSwitch);
    }

    // Use this for initialization
    void Start()
    {
        InitTalentForAttackCount();
    }

    // Update is called once per frame
    void Update()
    {
        // Once the game is over or about to be, pitfall checks stop for every unit.
        if (MonoSceneSingleton<FightManager>.GetInstance().IsGameOver() || MonoSceneSingleton<FightManager>.GetInstance().IsPreGameOver())
        {
            return;
        }

        // Units of every side are checked for pitfall effects, but only the attacking side can
        // trigger pitfalls.
        MonoSceneSingleton<FightPitfallManager>.GetInstance().CheckIfAddToPitfallEffect(gameObject, GetSide(), mPawnType, mAttackControllerComponent.GetAttackData().bIsAir);

        if (GetSide() == ArmySide.Attack)
        {
            MonoSceneSingleton<FightPitfallManager>.GetInstance().CheckPitfallTrigger(gameObject, mAttackControllerComponent.GetAttackData().bIsAir);
        }
    }

    void OnDeath(GameObject obj)
    {
        if (obj == gameObject)
        {
            // Destruction is deferred by 3 seconds instead of happening at once.
            Destroy(gameObject, 3);
        }
    }

    public void Init(Army army, PawnType pawnType)
    {
        mPawnType = pawnType;

        m_army = army;

        // Units not on the local player's side are reskinned. For example, a texture named knight
        // is replaced by Textures/Hero/knight_red; if that fails to load, the original is kept.
        if (m_army.GetSide() != MonoSceneSingleton<FightManager>.GetInstance().GetMyArmySide())
        {
            for (int i = 0; i < TexturedObjects.Length; i++)
            {
                // Each TexturedObjects entry needs a SkinnedMeshRenderer. Reading .material gives
                // this renderer its own material instance, so the swap does not affect other
                // renderers.
                String texturename = TexturedObjects[i].GetComponent<SkinnedMeshRenderer>().material.mainTexture.name;
                Texture texture = Util.LoadResource<Texture>("Textures/Hero/" + texturename + "_red");

                if (texture != null)
                {
                    TexturedObjects[i].GetComponent<SkinnedMeshRenderer>().material.mainTexture = texture;
                }
            }
        }
    }

    public ArmySide GetSide()
    {
        // Before Init assigns an army, the side is ArmySide.None.
        if (m_army != null)
        {
            return m_army.GetSide();
        }

        return ArmySide.None;
    }

    public Army GetArmy()
    {
        return m_army;
    }

    public PawnType GetPawnType()
    {
        return mPawnType;
    }

    private void ActivityKingDefenseLevelSwitch()
    {
        // Only the two king defense modes clear units on a level switch.
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.ACTIVITY_KING_DEFENSE &&
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            return;
        }

        // Commanders survive the switch, and so do objects with no army; every other unit is
        // destroyed at once.
        if (m_army == null || m_army.GetArmyData().isCommander)
        {
            return;
        }

        Destroy(gameObject);
    }

    public AttackController GetAttackControllerComponent()
    {
        return mAttackControllerComponent;
    }

    public MoveController GetMoveControllerComponent()
    {
        return mMoveControllerComponent;
    }

    public SearchEnemyController GetSearchEnemyControllerComponent()
    {
        return mSearchEnemyControllerComponent;
    }

    public AStar GetAStarComponent()
    {
        return mAStarComponent;
    }

    public Attackable GetAttackableComponent()
    {
        return mAttackableComponent;
    }

    public AnimationController GetAnimationControllerComponent()
    {
        return mAnimationControllerComponent;
    }

    private void InitTalentForAttackCount()
    {
        // Only HERO pawns load trigger talents; every other pawn type returns here.
        if (mPawnType != PawnType.HERO)
        {
            return;
        }

        // Assumes the army's hero is an ArmyHeroData; the as-cast yields null otherwise.
        ArmyHeroData armyHeroData = m_army.GetArmyData().hero as ArmyHeroData;

        // ATTACK_COUNT talents go to the attack controller, HEALTH_PERCENT and DEAD talents go to
        // Attackable, and BATTLE talents are skipped here.
        foreach (var item in armyHeroData.GetTalentsForTrigger())
        {
            switch (item.Key)
            {
                case TalentTriggerType.ATTACK_COUNT:
                    mAttackControllerComponent.AddAttackCountTalentData(item.Value);
                    break;
                case TalentTriggerType.BATTLE:
                    break;
                case TalentTriggerType.HEALTH_PERCENT:
                    mAttackableComponent.AddHealthPercentTallentData(item.Value);
                    break;
                case TalentTriggerType.DEAD:
                    mAttackableComponent.AddDeathTalentData(item.Value);
                    break;
            }
        }
    }
}
