/*
 * Flies a tower bullet along an arc. It faces the target, then pitches upward by an angle that
 * shrinks as the remaining distance shrinks relative to the distance captured by Init.
 * TowerController must call Init after TowerBullet.Init, because Init reads the target position.
 */
using UnityEngine;

public class StoneBulletController : MonoBehaviour
{
    public int MoveSpeed;
    public int ShootAngle = 45;

    private TowerBullet mBullet;
    private bool bMove = true;
    private float DistanceToTarget = 0;
    private Vector3 mLastOffset = Vector3.zero;	//上一次的方向

	void Awake()
	{
        mBullet = this.gameObject.GetComponent<TowerBullet>();
	}

	// Use this for initialization
	void Start()
	{
	}

    // Update is called once per frame
    void Update()
    {
        if (!mBullet.IsMoving())
            return;

        Vector3 position = mBullet.GetCurrentTargetPosition();
        transform.LookAt(position);
        // The pitch is proportional to the remaining share of the flight; e.g. ShootAngle 45, a
        // start distance of 200 and 100 left give 22.5 degrees. Near the target it flattens to 0.
        float angle = Mathf.Min(1, Vector3.Distance(transform.position, position) / DistanceToTarget) * ShootAngle;
        // A negative x rotation tilts the forward axis upward.
        transform.rotation = transform.rotation * Quaternion.Euler(Mathf.Clamp(-angle, -ShootAngle, ShootAngle), 0, 0);
        float localDistance = Vector3.Distance(transform.position, position);
        // The step is capped at the remaining distance so one frame never carries the stone past
        // the target.
        transform.Translate(Vector3.forward * Mathf.Min(MoveSpeed * Time.deltaTime, localDistance));
        Vector3 offset = position - transform.position;
        // This is a plain distance, so the hit radius is 100 units. On the first flight frame
        // mLastOffset is zero, so the dot is 0 and does not count as an overshoot.
        if (localDistance < 100 || Vector3.Dot(offset, mLastOffset) < 0)
        {
            mBullet.AttackTarget();
            bMove = false;
        }

        mLastOffset = offset;
    }

    public void Init()
    {
        DistanceToTarget = Vector3.Distance(transform.position, mBullet.GetCurrentTargetPosition());
        mLastOffset = Vector3.zero;
    }
}
