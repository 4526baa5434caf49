/*
 * Carries the damage, target and impact effects of one tower bullet. Sibling mover components such
 * as the arrow, stone and ice controllers read GetCurrentTargetPosition each frame and call
 * AttackTarget on arrival. AttackTarget deals damage to one target or to all units in Range,
 * applies the impacts, plays the hit sound and effect, and recycles the bullet. Message listeners
 * registered in Awake recycle or hide the bullet when its target dies, the game ends or a
 * king-defense level switches. RetrieveBullet returns the bullet to its tower's pool, or destroys
 * it if no owning tower is known.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Base;

public class TowerBullet : MonoBehaviour
{
    public int Range;		//作用范围,仅在BulletTargetCountType.Multiple时有效
    public BulletTargetCountType TargetCountType;

    public string ImpactStr;
    /// <summary>
    /// Impact ids parsed from ImpactStr; InitImpactData turns them into mImpactDatas.
    /// </summary>
    private List<int> mImpacts = new List<int>(16);
    private List<ImpactData> mImpactDatas = new List<ImpactData>(16);

    private MapBuilding mMapBuilding;
    private DamageData mDamage;
    private GameObject mTarget;
    /// <summary>
    /// World height added to the target's pivot so the bullet aims at its hit point.
    /// </summary>
    private float mTargetHitYOffset;
    private TowerTargetType mTargetType;
    private Vector3 mTargetPos;
    public string HitAudio = string.Empty;
    public string HitEffect = string.Empty;
    private GameObject mHitEffect;

	private TowerBulletInfo mTowerBulletInfo;


    //开始移动
    private bool mMoving = false;

	void Awake()
	{
        //转换buff效果
        SplitImpactStr();

        // Every listener added here is removed in OnDestroy, so the handlers never outlive the
        // bullet.
        Messenger.AddListener<GameObject>("COMMANDER_DEATH_BY_ATTACK", OnObjectDeath);
        Messenger.AddListener<GameObject>("PAWN_DEATH_BY_ATTACK", OnObjectDeath);
        Messenger.AddListener<GameObject>("BUILDING_DEATH_BY_ATTACK", OnObjectDeath);
        Messenger.AddListener("GAMEOVER", OnGameOver);
        Messenger.AddListener("ACTIVITY_KING_DEFENSE_LEVEL_SWITCH", ActivityKingDefenseLevelSwitch);


        // An empty name or "-1" means there is no hit effect; otherwise the effect is spawned
        // once, hidden, and reused on every hit.
        if(HitEffect.Length > 0 && HitEffect != "-1")
            mHitEffect = Instantiate(Util.LoadResource<GameObject>("Prefab/Effects/" +HitEffect), gameObject.transform.position, Quaternion.identity) as GameObject;
        else
            mHitEffect = null;

        if (null != mHitEffect)
            mHitEffect.SetActive(false);
	}

	// Use this for initialization
	void Start()
	{

	}

    void OnDestroy()
    {
        Messenger.RemoveListener<GameObject>("COMMANDER_DEATH_BY_ATTACK", OnObjectDeath);
        Messenger.RemoveListener<GameObject>("PAWN_DEATH_BY_ATTACK", OnObjectDeath);
        Messenger.RemoveListener<GameObject>("BUILDING_DEATH_BY_ATTACK", OnObjectDeath);
        Messenger.RemoveListener("GAMEOVER", OnGameOver);
        Messenger.RemoveListener("ACTIVITY_KING_DEFENSE_LEVEL_SWITCH", ActivityKingDefenseLevelSwitch);
        Destroy(mHitEffect);
    }

    private void OnObjectDeath(GameObject sender)
    {
        // Pooled bullets are inactive. Skipping them keeps a dead target that is still stored in
        // mTarget (Multiple bullets never clear it) from enqueuing the same bullet into the
        // tower's pool a second time.
        if (!gameObject.activeSelf)
            return;
        if (sender == mTarget)
        {
            this.RetrieveBullet();
        }
    }

    private void OnGameOver()
    {
        gameObject.SetActive(false);
    }

    private void SplitImpactStr()
    {
        if (ImpactStr == null)
            return;

        char[] seps = { '-' };
        // Splits on '-', dropping empty parts, so "101--202" gives [101, 202]. int.Parse throws on
        // any part that is not a number.
        string[] idArr = ImpactStr.Split(seps, System.StringSplitOptions.RemoveEmptyEntries);

        for (int i = 0; i < idArr.Length; i++)
        {
            mImpacts.Add(int.Parse(idArr[i]));
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public DamageData GetDamageData()
    {
        return mDamage;
    }

    public GameObject GetTarget()
    {
        return mTarget;
    }

    public void Init(DamageData damage, GameObject target, TowerTargetType targetType, TowerBulletInfo towerBulletInfo)
    {
        mDamage = damage;
        mTarget = target;
        // Captures hitYOffset times the target's y scale once, e.g. 50 at scale 2 gives 100. The
        // target must have an Attackable.
        mTargetHitYOffset = mTarget.GetComponent<Attackable>().GetAttackableData().hitYOffset * mTarget.transform.localScale.y;
        mTargetType = targetType;
        mTowerBulletInfo = towerBulletInfo;
    }

    /// <summary>
    /// The position overload leaves mTarget and mTargetHitYOffset as they were.
    /// </summary>
    public void Init(DamageData damage, Vector3 targetPos, TowerTargetType targetType, TowerBulletInfo towerBulletInfo)
    {
        mDamage = damage;
        mTargetPos = targetPos;
        mTargetType = targetType;
        mTowerBulletInfo = towerBulletInfo;
    }

    public Vector3 GetCurrentTargetPosition()
    {
        if (mTargetType == TowerTargetType.Target)
        {
            if (null == mTarget)
            {
                // Movers treat Vector3.zero as "no target" and stop steering.
                return Vector3.zero;
            }
            else
            {
                Vector3 pos = mTarget.transform.position;
                // Tracks the live target, so a moving target pulls the bullet after it.
                return new Vector3(pos.x, mTarget.transform.position.y + mTargetHitYOffset, mTarget.transform.position.z);
            }
        }
        else
        {
            return mTargetPos;
        }
    }

    private void ImpactTarget(GameObject target, List<ImpactData> impactDatas)
    {
        if (null == target || null == impactDatas || impactDatas.Count == 0)
            return;

        ImpactControllerManager impactManager = target.GetComponent<ImpactControllerManager>();
        if (null == impactManager)
            return;

        for (int i = 0; i < impactDatas.Count; ++i)
        {
            // The second argument is passed as true for every impact.
            impactManager.AddImpact(impactDatas[i], true);
        }
    }
    
    public void AttackTarget()
    {
        // Single hits only the stored target; Multiple hits every unit found within Range of where
        // the bullet is now.
        if (TargetCountType == BulletTargetCountType.Single)
        {
            Attackable attackable = null;
			if (null != mTarget)
			{
				attackable = mTarget.GetComponent<Attackable>();
			}
            if (null != attackable)
            {
                if (mTargetType == TowerTargetType.Position)
                {
                    mDamage.DamageDetailType = DamageDetailType.TOWERPOSITION;
                }
                else if(mTargetType == TowerTargetType.Target)
                {
                    mDamage.DamageDetailType = DamageDetailType.TOWERTARGET;
                }
                attackable.Attack(mDamage, null);
            }
            ImpactTarget(mTarget, mImpactDatas);
            // Clearing the target stops this pooled bullet from reacting to that unit's later
            // death.
            mTarget = null;
        }
        else if (TargetCountType == BulletTargetCountType.Multiple)
        {            
            // mMapBuilding is set by InitImpactData, which must run before a Multiple bullet can
            // hit; the building decides whether air units count.
            SkillTarget skillTarget = FightManager.GetInstance().GetAttackTarget(ArmySide.Attack, SkillTargetType.Unit, this.gameObject.transform.position, Range, mMapBuilding.bCanAttackAir);
            for (int i = 0; i < skillTarget.targets.Count; i++)
            {
                Attackable attackable = skillTarget.targets[i].GetComponent<Attackable>();
                if (null != attackable)
                {
                    if (mTargetType == TowerTargetType.Position)
                    {
                        mDamage.DamageDetailType = DamageDetailType.TOWERPOSITION;
                    }
                    else if (mTargetType == TowerTargetType.Target)
                    {
                        mDamage.DamageDetailType = DamageDetailType.TOWERTARGET;
                    }
                    attackable.Attack(mDamage, null);
                }

                if (mImpactDatas.Count > 0)
                {
                    ImpactTarget(skillTarget.targets[i], mImpactDatas);
                }
            }            
        }

        //击中效果
        if (HitAudio.Length > 0)
            MonoSingleton<AudioPlayer>.GetInstance().PlayAudio(MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().GetAudioClipCache(HitAudio));

        if (null != mHitEffect)
        {
            // Turning the effect off and on again restarts it even while it is still playing from
            // an earlier hit.
            mHitEffect.SetActive(false);
            mHitEffect.SetActive(true);
            mHitEffect.transform.position = gameObject.transform.position;
            // If another hit restarts the effect within the second, the earlier scheduled hide
            // still runs and cuts the new one short.
            Invoke("HideHitEffect", 1f);
        }

        //回收
        this.RetrieveBullet();
    }

    private void HideHitEffect()
    {
        if (null == mHitEffect)
            return;
        if(mHitEffect.activeSelf)
            mHitEffect.SetActive(false);
    }
    
    public void RetrieveBullet()
    {
		// Bullets fired by a tower go back to its queue; any other bullet has no pool and is
		// destroyed.
		if (null != mTowerBulletInfo && null != mTowerBulletInfo.OwnerTowerController)
		{
			mTowerBulletInfo.OwnerTowerController.RetrieveBullet(mTowerBulletInfo);
		}
		else
		{
			Destroy(gameObject);
		}
    }

    public bool IsMoving()
    {
        return mMoving;
    }

    public void SetMoving(bool moving)
    {
        mMoving = moving;
    }

    public void InitImpactData(MapBuilding building)
    {
        mMapBuilding = building;

        // The building level is the last two digits of dataId, e.g. 10305 gives level 5.
        int level = mMapBuilding.dataId % 100;
        //转换成数据类
        for (int i = 0; i < mImpacts.Count; i++)
        {
            // Each call appends to mImpactDatas, so a second call on the same bullet would
            // duplicate every impact.
            ImpactData data = new ImpactData();
            data.InitById(mImpacts[i], level);
            mImpactDatas.Add(data);
        }
    }

    void ActivityKingDefenseLevelSwitch()
    {
        // Only the two king-defense map modes recycle in-flight bullets on a level switch; in
        // other modes this message is ignored.
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.ACTIVITY_KING_DEFENSE
            && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.INTRUSION_KING_DEFENSE)
            return;
        RetrieveBullet();
    }
}
