/*
 * Arcs a thrown unit bullet toward a fixed aim point. SetTarget captures the point and the
 * starting distance, Update bends the path and moves the bullet, and within 120 units it damages
 * the target. The bullet then deactivates and is returned to the owning AttackController. Init
 * must supply the bullet data before Update runs, since every frame reads bulletSpeed.
 */
using Common.Base;
using UnityEngine;

public class ThrowBulletAI : MonoBehaviour
{

    public float ShootAngle = 45.0f; //角度制表示的射击仰角

    private Vector3 mTargetPosition;
    private float DistanceToTarget;
    private GameObject mTarget;
    private BulletInfo mBulletData;
    private DamageData mDamage;
    private AttackController mOwnerAttackController;
    private CaptainBullet mCaptainBulletComponent;

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(mTargetPosition);
        // The tilt scales with the remaining share of the starting distance; e.g. ShootAngle 45,
        // start 300 and 150 left give 22.5 degrees upward.
        float angle = Mathf.Min(1, Vector3.Distance(transform.position, mTargetPosition) / DistanceToTarget) * ShootAngle;
        transform.rotation = transform.rotation * Quaternion.Euler(Mathf.Clamp(-angle, -ShootAngle, ShootAngle), 0, 0);
        float distance = Vector3.Distance(transform.position, mTargetPosition);
        if (distance < 120)
        {
            this.AttackTarget();
            this.gameObject.SetActive(false);
            // The owner puts this bullet back in its reuse pool. The translate below still runs
            // this frame even though the object is already inactive.
            mOwnerAttackController.RetrieveBullet(this);
            if (mCaptainBulletComponent != null)
            {
                mCaptainBulletComponent.ShowHitEffect();
            }
        }
        transform.Translate(Vector3.forward * Mathf.Min(mBulletData.bulletSpeed *
                                                        Time.deltaTime, distance));
    }

    private void AttackTarget()
    {
        // A target destroyed in flight compares equal to null under Unity's object comparison, so
        // no damage is dealt.
        if (null == mTarget)
            return;

        Attackable attackable = mTarget.GetComponent<Attackable>();
        if (null != attackable)
        {
            // Damage is tagged as coming from a pawn before Attack receives it.
            mDamage.DamageDetailType = DamageDetailType.PAWN;
            attackable.Attack(mDamage, null);
            if (null != MonoSingleton<AudioPlayer>.GetInstance())
            {
                MonoSingleton<AudioPlayer>.GetInstance().PlayAudio(MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().GetAudioClipCache(mBulletData.hitAudio));
            }
        }                            
    }

    public void Init(BulletInfo info, DamageData damage, AttackController attackController, bool sourceIsCaptain)
    {
        mBulletData = info;
        mDamage = damage;
        mOwnerAttackController = attackController;
        if (sourceIsCaptain)
        {
            // Only captain-fired bullets look up CaptainBullet; others keep the field null and
            // show no hit effect.
            mCaptainBulletComponent = this.gameObject.GetComponent<CaptainBullet>();
        }
    }

    public void SetTarget(GameObject target)
    {
        mTarget = target;
        // With a null target the aim point and the starting distance keep their previous values.
        if (null == mTarget)
            return;
        
        mTargetPosition = mTarget.transform.position;
        // The aim is raised by the target's hitYOffset scaled by its height scale, e.g. offset 40
        // at scale 1.5 gives 60 units. The target must carry an Attackable.
        float targethitYOffset = mTarget.GetComponent<Attackable>().GetAttackableData().hitYOffset * mTarget.transform.localScale.y;
        mTargetPosition.y += targethitYOffset;
        DistanceToTarget = Vector3.Distance(transform.position, mTargetPosition);
    }
}
