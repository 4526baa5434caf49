/*
 * Steers a tower bullet straight at its TowerBullet's current target every frame and calls
 * AttackTarget once it arrives or overshoots. Unlike the arrow, it does not check the moving flag.
 */
using UnityEngine;

public class FireBallBulletController : MonoBehaviour
{
    public int MoveSpeed;

    private TowerBullet mBullet;
    private Vector3 mLastOffset = Vector3.zero;	//上一次的方向

	// Use this for initialization
	void Start ()
	{
        mBullet = this.gameObject.GetComponent<TowerBullet>();
	}
	
	// Update is called once per frame
	void Update ()
	{
        // A zero position means the tracked target is gone, so the bullet holds still.
        Vector3 position = mBullet.GetCurrentTargetPosition();
        if (position != Vector3.zero)
        {
            Vector3 offset = position - transform.position;
            transform.forward = offset;
            transform.position += offset.normalized * MoveSpeed * Time.deltaTime;

            if (offset.sqrMagnitude < 100 || (Vector3.Dot(mLastOffset, offset) < 0 && mLastOffset != Vector3.zero))
            {
                // A hit is under 10 units away (squared length under 100) or a reversal of the
                // offset; e.g. a dot of (4,0,0) with (-2,0,0) is -8.
                mBullet.AttackTarget();
                mLastOffset = Vector3.zero;		//清空方向
            }
            else
            {
                mLastOffset = offset;
            }
        }
	}
}
