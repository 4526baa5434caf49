/*
 * Runs a defensive tower during a fight. While Idle it keeps or re-picks its nearest valid target
 * and fires, either directly or through the head's attack animation. While Fighting it waits out
 * the attack interval before going back to Idle. Init builds a pool of three bullets that grows on
 * demand; fired bullets come back through RetrieveBullet, and OnDestroy destroys the bullets still
 * in the queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common.Base;

public class TowerController : MonoBehaviour
{
    public GameObject Head;
    public GameObject Lanucher;
    public GameObject LanuchEffect;

    private TowerState m_State;
    private MapBuilding mMapBuilding;
    private TowerData mData;
    private DamageData mDamage;
    private float m_FightTime = 0f;
    private GameObject mTarget;
    private AttackTargets mAttackTargets = new AttackTargets();
    private bool mPausing = false;
    private GameObject mBullet;

    /// <summary>
    /// Holds inactive, ready-to-fire bullets. Bullets currently in flight are not in the queue.
    /// </summary>
    Queue<TowerBulletInfo> mTowerBulletCache = new Queue<TowerBulletInfo>(3);

    private void Start()
    {

    }

    void OnDestroy()
    {
        while(mTowerBulletCache.Count > 0)
        {
            // Only queued bullets are destroyed here; bullets still in flight are not in the
            // queue.
            Destroy(mTowerBulletCache.Dequeue().BulletGameObject);
        }
    }

    public void ClearTowerBulletByKingDefense()
    {
        // Destroys the idle pooled bullets. Later shots then instantiate new ones through
        // GetBullet.
        while (mTowerBulletCache.Count > 0)
        {
            Destroy(mTowerBulletCache.Dequeue().BulletGameObject);
        }
    }
    
    void Update()
    {
        // Towers only act in fight scenes; Init also skips loading the bullets outside them.
        if (null == SceneConfig.GetInstance() || SceneType.Fight != SceneConfig.GetInstance().GetSceneType())
            return;

        if (null == FightManager.GetInstance() || FightManager.GetInstance().IsGameOver())
        {
            return;
        }

        if (FightManager.GetInstance().IsPreGameOver())
        {
            return;
        }

        //黑洞作用在建筑物上
        if (FightPitfallManager.GetInstance().IsUnderPitfallEffect(16, gameObject))
        {
            return;
        }

        //暂停
        if (mPausing)
            return;
        
        // Nothing happens before the battle starts, so the state stays Idle.
        if(FightSceneController.GetInstance().BattleIsStarted())
        {
            if (m_State != TowerState.Fighting)
            {
                float distance = 0;
                // hp stays 0 when there is no target or it has no Attackable, which forces a
                // re-pick.
                int hp = 0;
                if (null != mTarget)
                {                    
                    distance = (mTarget.transform.position - gameObject.transform.position).magnitude;
                    Attackable att = mTarget.GetComponent<Attackable>();
                    if (att != null)
                    {
                        hp = att.GetHp();
                    }
                }

                // The current target is kept while it is alive and its distance lies between
                // minRange and range; e.g. range 500 and minRange 100 keep a target 300 units
                // away.
                if (null == mTarget || hp == 0 || distance > mData.range || distance < mData.minRange)
                {
                    mAttackTargets.ClearTargets();
                    FightManager.GetInstance().CalculateBuildingAttackTarget(gameObject, mData.range, mData.minRange, ArmySide.Defend, mMapBuilding.bCanAttackAir, mAttackTargets);
                    // The target may still be null when nothing qualifies, in which case the tower
                    // stays Idle and searches again next frame.
                    mTarget = mAttackTargets.NearestObject;
                }

                if (null != mTarget)
                {                    
                    if (null != Head)
                    {
                        Vector3 toTarget = mTarget.transform.position - transform.position;
                        Head.transform.forward = toTarget;
                        // With a head, the bullet leaves later, when the animation's hit event
                        // reaches OnAttackHit; without one it fires at once.
                        Head.GetComponent<Animator>().Play("attack", -1, 0.0f);
                    }
                    else
                    {
                        Attack();
                    }
                    m_State = TowerState.Fighting;
                }
            }
            else
            {
                m_FightTime += Time.deltaTime;
                // Intervals are in milliseconds, and the larger of the two applies; e.g. 800 and
                // 1000 return to Idle just after one second of fighting.
                if (m_FightTime * 1000f > Mathf.Max(mData.attackInterval, mData.MinAttackInterval))
                {
                    m_State = TowerState.Idle;
                    m_FightTime = 0;
                }
            }
        }               
    }

    public void Init(MapBuilding mapBuilding, TowerData data, DamageData damage)
    {
        mMapBuilding = mapBuilding;
        mData = data;
        mDamage = damage;

        if (null != Head)
        {
            TowerHeadController ctrl = Head.GetComponent<TowerHeadController>();
            if (null != ctrl)
            {
                // The head's animation event calls back into Attack through this handler.
                ctrl.SetHitEvent(new System.EventHandler(OnAttackHit));
            }
            else
            {
                GLogger.LogError("Tower Head Error");
            }
        }
            
        m_State = TowerState.Idle;

		if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Fight)
		{
			// The bullet prefab is only loaded in fight scenes, matching the scene guard in
			// Update.
			mBullet = ResourceLoader.LoadResource<GameObject>("Prefab/Bullets/" + mData.bulletName, "fight_object");

			//创建子弹缓存
			for (int i = 0; i < 3; i++)
			{
				TowerBulletInfo info = new TowerBulletInfo();
				info.BulletGameObject = Instantiate(mBullet, Lanucher.transform.position, Quaternion.identity) as GameObject;
                info.BulletGameObject.SetActive(false);

				info.TowerBulletComponent = info.BulletGameObject.GetComponent<TowerBullet>();
				info.TowerBulletComponent.SetMoving(false);
				// Impact data is built once per pooled bullet from this tower's building, which
				// also supplies the air-attack flag used by Multiple bullets.
				info.TowerBulletComponent.InitImpactData(mMapBuilding);

                info.StoneBulletControllerComponent = info.BulletGameObject.GetComponent<StoneBulletController>();
                info.IceBulletControllerComponent = info.BulletGameObject.GetComponent<IceBulletController>();

                info.OwnerTowerController = this;
				mTowerBulletCache.Enqueue(info);
			}

            MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().AddAudioClipCache(mData.attackAudio);

			// The loop above always enqueues three bullets, so Peek has an element here. The
			// bullet's hit audio is pre-cached so AttackTarget can fetch it.
			if (null != mTowerBulletCache.Peek().TowerBulletComponent)
			{
                MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().AddAudioClipCache(mTowerBulletCache.Peek().TowerBulletComponent.HitAudio);
			}
		}
    }

    public void Pause()
    {
        mPausing = true;
        // Freezing the head's animator also holds back its hit event, so no bullet fires while
        // paused.
        if(null != Head)
            Head.GetComponent<TowerHeadController>().Pause();
    }

    public void Resume()
    {
        mPausing = false;
        if (null != Head)
            Head.GetComponent<TowerHeadController>().Resume();
    }

    #region callback
    private void OnAttackHit(object sender, System.EventArgs args)
    {
        Attack();
    }
    #endregion

    #region private
    private void Attack()
    {
        // The target can be gone by the time a delayed animation hit arrives; then nothing fires.
        if (null != mTarget)
        {
            if(null != LanuchEffect)
            {
                //特效
                LanuchEffect.SetActive(false);
                // Toggling the launch effect restarts it from the beginning on every shot.
                LanuchEffect.SetActive(true);
            }

            MonoSingleton<AudioPlayer>.GetInstance().PlayAudio(MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().GetAudioClipCache(this.mData.attackAudio));
			TowerBulletInfo info = GetBullet();
			info.BulletGameObject.SetActive(true);

			info.BulletGameObject.transform.position = Lanucher.transform.position;
			if(mData.targetType == TowerTargetType.Target)
			{
				info.TowerBulletComponent.Init(mDamage, mTarget, mData.targetType, info);
			}
			else if(mData.targetType == TowerTargetType.Position)
			{
				// Position-type towers aim at where the target stands at the moment of firing,
				// without any hit-height offset.
				info.TowerBulletComponent.Init(mDamage, mTarget.transform.position, mData.targetType, info);
            }
            // Movers only steer while the moving flag is set.
            info.TowerBulletComponent.SetMoving(true);

            if (null != info.StoneBulletControllerComponent)
            {
                // These Init calls must follow TowerBullet.Init, because the stone's Init reads
                // the new target position.
                info.StoneBulletControllerComponent.Init();
            }
            if (null != info.IceBulletControllerComponent)
            {
                info.IceBulletControllerComponent.Init();
            }
		}
    }

	private TowerBulletInfo GetBullet()
	{
		if (mTowerBulletCache.Count > 0)
		{
			// Queue order means the bullet retrieved longest ago is reused first.
			return mTowerBulletCache.Dequeue();
		}

		TowerBulletInfo info = new TowerBulletInfo();
		// A bullet made when the pool is empty joins the queue on retrieval, so the pool can grow
		// beyond three.
		info.BulletGameObject = Instantiate(mBullet, Lanucher.transform.position, Quaternion.identity) as GameObject;
        info.TowerBulletComponent = info.BulletGameObject.GetComponent<TowerBullet>();
		info.TowerBulletComponent.SetMoving(false);
		info.TowerBulletComponent.InitImpactData(mMapBuilding);
		
		info.StoneBulletControllerComponent= info.BulletGameObject.GetComponent<StoneBulletController>();
		info.IceBulletControllerComponent= info.BulletGameObject.GetComponent<IceBulletController>();

		info.OwnerTowerController = this;
		return info;
	}

	public void RetrieveBullet(TowerBulletInfo bullet)
	{
		// Clearing the flag stops the arrow and stone movers before the object is hidden and
		// queued.
		bullet.TowerBulletComponent.SetMoving(false);
		bullet.BulletGameObject.SetActive(false);
		mTowerBulletCache.Enqueue(bullet);		
	}
    #endregion
}

/// <summary>
/// Relays the tower head's attack animation event to the tower and pauses or resumes that
/// animation.
/// </summary>
public class TowerHeadController : MonoBehaviour
{
    private event System.EventHandler mAttackEvent;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetHitEvent(System.EventHandler handler)
    {
        // Handlers accumulate, so each SetHitEvent call makes every hit event call one more
        // handler.
        mAttackEvent += handler;
    }

    void AnimaAttackHit()
    {
        // The attack animation invokes this by name as an animation event when the shot should
        // leave.
        mAttackEvent(null, System.EventArgs.Empty);
    }

    public void Pause()
    {
        // Animator speed 0 freezes the clip in place; Resume sets it back to normal speed.
        this.gameObject.GetComponent<Animator>().speed = 0;
    }

    public void Resume()
    {
        this.gameObject.GetComponent<Animator>().speed = 1;
    }
}
