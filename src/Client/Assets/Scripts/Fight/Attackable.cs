/*
 * Keeps the hit points of a fighting pawn or building, shows an optional health bar above it, and
 * turns hits into shield loss, hp loss, death events and talent triggers. Awake caches the
 * WorldObject and, for pawns only, the FightObject that later methods rely on, and Init then
 * stores the data and spawns the bar. Attack, SetHp and SetHpMax follow one path: record the old
 * hp percent, change hp, refresh the bar, run OnDeath at zero, then let heroes compare old and new
 * percent against their health-percent talents. An active shield, shared through
 * mShieldImpactControllerInfo, absorbs damage from Attack and from impact-sourced SetHp.
 */
using UnityEngine;
using Common.Base;
using System.Collections.Generic;
using System;

public class HealthPercentTallentInfo
{
    public List<TalentData> TalentDatas = new List<TalentData>();
    /// <summary>
    /// Matches TalentDatas by index and holds the Time.time each talent last fired. It stays null
    /// until AddHealthPercentTallentData runs, and while null no health-percent talent is checked.
    /// </summary>
    public List<float> LastTriggerTime;
}

public class ShieldImpactControllerInfo
{
    public ImpactController mShieldImpactController;
    /// <summary>
    /// Damage the shield can still absorb, cut to an int from the impact's op value, so 120.7 gives
    /// 120.
    /// </summary>
    public int ShieldValue;
}

public class Attackable : MonoBehaviour
{
    public bool ShowHpAlways = false;
    int HpMax = 100;
    GameObject m_hp;

    AttackableData mAttackableData;
    DamageData mDamageData;
    List<TalentData> mDeathTalentDatas = new List<TalentData>();
    HealthPercentTallentInfo mHealthPercentTallentData = new HealthPercentTallentInfo();
    
    FightObject mFightObjectComponent;
    WorldObject mWorldObjectComponent;

    ShieldImpactControllerInfo mShieldImpactControllerInfo = new ShieldImpactControllerInfo();

    /// <summary>
    /// Only forgets the shield here; it does not remove the impact from the object's impact
    /// manager.
    /// </summary>
    public void ClearShieldImpactController()
    {
        mShieldImpactControllerInfo.mShieldImpactController = null;
        mShieldImpactControllerInfo.ShieldValue = 0;
    }

    public void SetShieldImpactController(ImpactController impact)
    {
        // A null impact is ignored, so any shield already set stays active.
        if (impact != null)
        {
            mShieldImpactControllerInfo.mShieldImpactController = impact;
            mShieldImpactControllerInfo.ShieldValue = (int)(impact.GetData().GetOpValue());
        }
    }

    /// <summary>
    /// Replaces any earlier list rather than adding to it. The caller's list is kept by reference,
    /// so one-shot talents removed later are removed from that same list. Each start time is 0, so
    /// a talent is still on cooldown until Time.time passes its interval.
    /// </summary>
    public void AddHealthPercentTallentData(List<TalentData> datas)
    {
        mHealthPercentTallentData.TalentDatas = datas;
        mHealthPercentTallentData.LastTriggerTime = new List<float>();
        for(int i = 0; i < datas.Count; i ++)
        {
            mHealthPercentTallentData.LastTriggerTime.Add(0.0f);
        }
    }

    public void AddDeathTalentData(List<TalentData> datas)
    {
        // Replaces the list by reference; DeathTalentTrigger walks it when a hero dies.
        mDeathTalentDatas = datas;
    }

    /// <summary>
    /// HpMax is taken from the starting hp, so the unit starts at full health. Death audio is
    /// cached only in Fight scenes, because OnDeath reads the clip back from that cache.
    /// </summary>
    public void Init(AttackableData data, DamageData damageData, bool isHero = false, HeroData heroData = null)
    {
        mAttackableData = data;
        HpMax = data.hp;
        mDamageData = damageData;
        
        InitHPProgress(isHero, heroData);
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Fight)
        {
            MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().AddAudioClipCache(mAttackableData.deathAudio);
        }
    }

    private void InitHPProgress(bool isHero, HeroData heroData)
    {
        // The main scene, the map editor and the detect modes get no bar, and m_hp stays null
        // there.
        if(MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Main ||
            MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVE ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVE_DETECT ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVP_DETECT ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPLORE_HAR_DETECT ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_DETECT_PVE ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVP ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_FROM_RANK)
            return;

        var path = "Prefab/2D/HpBarRed";
        var woType = gameObject.GetComponent<WorldObject>().WOType;
        // Buildings use HpBar in the defense modes and the red bar in every other mode.
        if (woType == WorldObjectType.Building)
        {
            if(MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE||
                MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE||
                MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
            {
                path = "Prefab/2D/HpBar";
            }
            else
            {
                path = "Prefab/2D/HpBarRed";
            }
        }
        else if (woType == WorldObjectType.Pawn)
        {
            var fightObj = gameObject.GetComponent<FightObject>();
            //defense modes
            if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE||
                MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE||
                MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
            {
                if (fightObj.GetSide() == ArmySide.Attack)
                {
                    path = "Prefab/2D/HpBarRed";
                }
                else if (fightObj.GetSide() == ArmySide.Defend)
                {
                    path = "Prefab/2D/HpBar";
                }
            }
            else
            {
                if (fightObj.GetSide() == ArmySide.Attack)
                {
                    path = "Prefab/2D/HpBar";
                }
                else if (fightObj.GetSide() == ArmySide.Defend)
                {
                    path = "Prefab/2D/HpBarRed";
                }
            }
        }

        m_hp = (GameObject)GameObject.Instantiate(Util.LoadResource<GameObject>(path), new Vector3(0, mAttackableData.HealthHeight, 0), Quaternion.identity);
        // The bar is parented with its world position kept, so the next line resets the local
        // position to sit HealthHeight above the unit's pivot.
        m_hp.transform.SetParent(gameObject.transform, true);

        m_hp.transform.localPosition = new Vector3(0, mAttackableData.HealthHeight, 0);
        Vector3 s_vector;
        // The bar scale multiplies the prefab scale, the unit's own scale and the data scale, e.g.
        // 1 × 2 × 0.5 = 1 on each axis.
        s_vector.x = m_hp.transform.localScale.x * transform.localScale.x * mAttackableData.scale;
        s_vector.y = m_hp.transform.localScale.y * transform.localScale.y * mAttackableData.scale;
        s_vector.z = m_hp.transform.localScale.z * transform.localScale.z * mAttackableData.scale;
        m_hp.transform.localScale = s_vector;

        var hpBarController = m_hp.GetComponent<HpBarController>();
        // ShowHpAlways is read here, so it must be set before Init to keep the slider visible.
        if (ShowHpAlways == false)
        {
            hpBarController.slider.gameObject.SetActive(false);
        }

        if (isHero)
        {
            // Rounds the hero id down to its hundred and adds 1, e.g. 10523 becomes 10501, and
            // uses that as the row for the grade lookup.
            var chararcter_id = heroData.heroID / 100 * 100 + 1;
            var grade = (QualityEnum)Singleton<TableDataManager>.GetInstance().heroesTable.GetInt(chararcter_id, "grade");
            hpBarController.Name.text = UIHellper.GetColorStringByGrade(grade, heroData.name);
            // The inverse of the unit's scale cancels it, so the name text keeps its own size.
            hpBarController.Name.gameObject.transform.localScale = new Vector3(1 / transform.localScale.x, 1 / transform.localScale.y, 1 / transform.localScale.z);
        }
        else
        {
            // Only heroes show a name, so everyone else loses the label.
            Destroy(hpBarController.Name.gameObject);
        }
    }

	// Use this for initialization
	void Awake ()
    {
        mWorldObjectComponent = gameObject.GetComponent<WorldObject>();
        // FightObject is cached only for pawns, so hero-only checks never run for buildings.
        if (mWorldObjectComponent.WOType == WorldObjectType.Pawn)
        {
            mFightObjectComponent = gameObject.GetComponent<FightObject>();
        }
    }

    void Start()
    {
    }

	// Update is called once per frame
	void Update () {
	
	}

    public void SetHpMax(int hp)
    {
        //有些单位没有hp，不需要设置
		if (mAttackableData.hp <= 0)
        {
            return;
        }

        //设置血量时有可能会改变当前血量，所以这里要记录一下当前的血量百分比
        var beforePercent = mAttackableData.hp * 1.0f / HpMax;

        // A negative maximum is clamped to 0. Current hp is cut to the new max when it is above
        // it: hp 80 with max 100 lowered to 60 becomes 60/60.
        hp = Mathf.Max(0, hp);
        HpMax = hp;
           
        if (mAttackableData.hp > HpMax)
        {
            mAttackableData.hp = hp;
        }

        if (m_hp != null && HpMax > 0)
        {
            m_hp.GetComponent<HpBarController>().SetHpPercent((float)mAttackableData.hp / (float)HpMax);
        }

        // Raising the max lowers the percent, e.g. hp 80 with max 100 raised to 200 goes from 0.8
        // to 0.4, and that can fire a 50% talent.
        if(mFightObjectComponent != null && mFightObjectComponent.GetPawnType() == PawnType.HERO)
        {
            var afterPerent = mAttackableData.hp * 1.0f / HpMax;
            CheckHealthPercentTalentTrigger(beforePercent, afterPerent);
        }
    }

    public void SetHp(int hp, SetHpSource source = SetHpSource.NONE)
    {
        //有些单位没有hp，不需要设置
        if (mAttackableData.hp <= 0)
        {
            return;
        }

        //设置血量时有可能会改变当前血量，所以这里要记录一下当前的血量百分比
        var beforePercent = mAttackableData.hp * 1.0f / HpMax;

        // Values above the max clamp to full hp and skip the shield check.
        if (hp > HpMax)
        {
            mAttackableData.hp = HpMax;
        }else
        {
            // The shield takes the drop from current to requested hp. While a shield exists, the
            // whole change is absorbed: hp 100, SetHp(70, IMPACT) with shield 20 leaves shield
            // -10, removes the shield, and keeps hp at 100. That return also skips the bar and
            // talent steps.
            if (source == SetHpSource.IMPACT && hp < mAttackableData.hp && CheckShieldImpactEffect(mAttackableData.hp - hp))
            {
                return;
            }

            mAttackableData.hp = hp <= 0 ? 0 : hp;
        }
        
        if (m_hp != null && HpMax > 0)
        {
            var ratio = (float)mAttackableData.hp / (float)HpMax;
            m_hp.GetComponent<HpBarController>().SetHpPercent(ratio);
        }

        if (mAttackableData.hp <= 0)
        {
            // Pawns die in every mode, but buildings are not destroyed in the video replay modes.
            if (mWorldObjectComponent.WOType == WorldObjectType.Pawn)
            {
                OnDeath();
            }
            else if(mWorldObjectComponent.WOType == WorldObjectType.Building)
            {
                if(MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.FIGHT_PVE_VIDEO_REPLAY 
                    && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.FAMILY_FIGHT_PVE_VIDEO_REPLAY
                    && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.FAMILY_FIGHT_PVP_VIDEO_REPLAY
                    && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.FIGHT_VIDEO_REPLAY)
                {
                    OnDeath();
                }
            }
        }

        if(mFightObjectComponent != null && mFightObjectComponent.GetPawnType() == PawnType.HERO)
        {
            var afterPerent = mAttackableData.hp * 1.0f / HpMax;
            CheckHealthPercentTalentTrigger(beforePercent, afterPerent);
        }
    }

    public void SetHpBar(float Hp)
    {
        if (HpMax > 0)
            m_hp.GetComponent<HpBarController>().SetHpPercent((float)Hp / HpMax);
    }

    /// <summary>
    /// Does nothing once the game is over or about to end, or when the target is already at zero
    /// hp.
    /// </summary>
    public void Attack(DamageData data, GameObject AttackSource = null)
    {
        if (MonoSceneSingleton<FightManager>.GetInstance().IsGameOver())
        {
            return;
        }

        if (MonoSceneSingleton<FightManager>.GetInstance().IsPreGameOver())
        {
            return;
        }

        if(mAttackableData.hp <= 0)
        {
            return;
        }

        //设置血量时有可能会改变当前血量，所以这里要记录一下当前的血量百分比
        var beforePercent = mAttackableData.hp * 1.0f / HpMax;

        // Damage comes from this object's own DamageData, given the attacker's data and this
        // object's type. Negative results are clamped so an attack can never heal.
        var damage = mDamageData.GetDamage(data, mWorldObjectComponent.WOType);
        damage = Math.Max(0, damage);
        // A present shield swallows the whole hit, even a hit larger than what the shield has
        // left.
        if(CheckShieldImpactEffect(damage) == true)
        {
            return;
        }

        mAttackableData.hp -= damage;
        mAttackableData.hp = mAttackableData.hp < 0 ? 0 : mAttackableData.hp;
        if (HpMax > 0)
        {
            m_hp.GetComponent<HpBarController>().SetHpPercent((float)mAttackableData.hp / (float)HpMax);
        }

        if (mAttackableData.hp <= 0)
        {
            if (mWorldObjectComponent.WOType == WorldObjectType.Pawn)
            {
                OnDeath();
            }
            else if (mWorldObjectComponent.WOType == WorldObjectType.Building)
            {
                if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.FIGHT_PVE_VIDEO_REPLAY
                    && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.FAMILY_FIGHT_PVE_VIDEO_REPLAY
                    && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.FAMILY_FIGHT_PVP_VIDEO_REPLAY
                    && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.FIGHT_VIDEO_REPLAY)
                {
                    OnDeath();
                }
            }
        }

        if(mFightObjectComponent != null && mFightObjectComponent.GetPawnType() == PawnType.HERO)
        {
            var afterPerent = mAttackableData.hp * 1.0f / HpMax;
            CheckHealthPercentTalentTrigger(beforePercent, afterPerent);
        }
    }

    public DamageData GetDamageData()
    {
        return mDamageData;
    }

    public float GetAttackableRange()
    {
        return mAttackableData.attackableRange;
    }

    public int GetHpMax()
    {
        return HpMax;
    }

    public int GetHp()
    {
        return mAttackableData.hp;
    }

    /// <summary>
    /// Hides the bar and runs the death steps without touching hp, so GetHp still returns the old
    /// value.
    /// </summary>
    public void ForceObjectDeathForCommandPlayer() {
        if (m_hp != null) {
            m_hp.SetActive(false);
        }
        OnDeath();
    }

    public AttackableData GetAttackableData()
    {
        return mAttackableData;
    }

    /// <summary>
    /// Events are broadcast first, then the death clip is played from the cache that Init filled.
    /// </summary>
    void OnDeath()
    {

        if (mFightObjectComponent != null && mFightObjectComponent.GetArmy().GetArmyData().isCommander)
        {
            Messenger.Broadcast<GameObject>("COMMANDER_DEATH_BY_ATTACK", gameObject);
        }

        //建筑被摧毁
        if (mWorldObjectComponent.WOType == WorldObjectType.Building)
        {
            Messenger.Broadcast<MapBuilding>("BUILDING_DESTROY", mWorldObjectComponent.GetBuildingComponent().GetBuildingData());
            Messenger.Broadcast<GameObject>("BUILDING_DEATH_BY_ATTACK", gameObject);
        }
        else if (mWorldObjectComponent.WOType == WorldObjectType.Pawn)
        {
            Messenger.Broadcast<GameObject>("PAWN_DEATH_BY_ATTACK", gameObject);
        }

        MonoSingleton<AudioPlayer>.GetInstance().PlayAudio(MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().GetAudioClipCache(mAttackableData.deathAudio));

        // In the king defense modes during the Battle state, the function returns early, so hero
        // death talents do not fire.
        if(MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            if(MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().mState == KingDefState.Battle)
            {
                return;
            }
        }

        if(mFightObjectComponent != null && mFightObjectComponent.GetPawnType() == PawnType.HERO)
        {
            DeathTalentTrigger();
        }
    }

    /// <summary>
    /// Fires each death talent once for the hero's army, in list order.
    /// </summary>
    void DeathTalentTrigger()
    {
        for (var i = 0; i < mDeathTalentDatas.Count; i++)
        {
            AttackController.TriggerTalent(mFightObjectComponent.GetArmy(), mDeathTalentDatas[i]);
        }
    }

    /// <summary>
    /// Fires a talent only when hp crosses its threshold going down. With a 0.5 threshold, going
    /// from 0.6 to 0.45 fires it, but a heal from 0.45 back to 0.6 does not.
    /// </summary>
    void CheckHealthPercentTalentTrigger(float beforePercent, float afterPercent)
    {
        if (mHealthPercentTallentData.LastTriggerTime == null)
            return;

        // Walks the lists backwards so that removing a one-shot talent at index i does not shift
        // the entries still to be checked.
        for (int i = mHealthPercentTallentData.LastTriggerTime.Count - 1; i >= 0; i--)
        {
            //如果还在CD中，不处理
            if ((Time.time - mHealthPercentTallentData.LastTriggerTime[i]) < mHealthPercentTallentData.TalentDatas[i].TriggerInterval / 1000.0f)
            {
                continue;
            }

            //取得天赋触发的血量百分比
            var triggerHealthPercent = mHealthPercentTallentData.TalentDatas[i].TriggerParameter[mHealthPercentTallentData.TalentDatas[i].TalentLevel - 1] / 1000.0f;

            //血量满足条件才触发天赋
            if (triggerHealthPercent <= beforePercent && triggerHealthPercent > afterPercent)
            {
                AttackController.TriggerTalent(mFightObjectComponent.GetArmy(), mHealthPercentTallentData.TalentDatas[i]);

                mHealthPercentTallentData.LastTriggerTime[i] = Time.time;

                // An interval of -1 marks a one-shot talent, so after firing it is removed from
                // both parallel lists.
                if(mHealthPercentTallentData.TalentDatas[i].TriggerInterval == -1)
                {
                    mHealthPercentTallentData.LastTriggerTime.RemoveAt(i);
                    mHealthPercentTallentData.TalentDatas.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// Returns true whenever a shield exists, telling the caller to drop the damage, and this
    /// includes zero damage. Damage beyond the shield is discarded: a shield of 30 hit for 50 falls
    /// to -20, is removed from the impact manager, and hp stays unchanged.
    /// </summary>
    private bool CheckShieldImpactEffect(int damage)
    {
        if(mShieldImpactControllerInfo.mShieldImpactController == null)
        {
            return false;
        }

        mShieldImpactControllerInfo.ShieldValue -= damage;
        if (mShieldImpactControllerInfo.ShieldValue <= 0)
        {
            mWorldObjectComponent.GetImpactControllerManagerComponent().RemoveShieldImpact();
            mShieldImpactControllerInfo.mShieldImpactController = null;
            mShieldImpactControllerInfo.ShieldValue = 0;
        }

        return true;
    }
}
