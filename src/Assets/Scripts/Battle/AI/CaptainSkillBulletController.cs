/*
 * Drops a projectile from its spawn point onto a target position. Init records the start and
 * solves the flight time, FixedUpdate places the projectile by elapsed time, and when that time is
 * reached the projectile is destroyed and a break effect lives for ten seconds.
 */
using UnityEngine;

public class CaptainSkillBulletController : MonoBehaviour
{
    public GameObject BerakEffect;
    public float Gravity;
    public float YStartSpeed;

    private float mTotalMoveTime;              //移动总共要花的时间
    private float mBeginTime;                  //移动开始的时间
    private Vector3 mTargetPos = Vector3.zero; //目标位置
    private Vector3 mSpeed = Vector3.zero;     //y轴速度
    private Vector3 mBeginPos = Vector3.zero;  //初始位置

	// Use this for initialization
	void Start ()
	{
	}

    public void Init(Vector3 targetPos)
    {
        mBeginTime = Time.time;
        mBeginPos = transform.position;
        mTargetPos = targetPos;
        // Solves YStartSpeed*t + Gravity*t²/2 = |height difference| for t; e.g. YStartSpeed 0,
        // Gravity 2 and a drop of 4 give (0 + √64) / 4 = 2 seconds.
        mTotalMoveTime = (-2 * YStartSpeed + Mathf.Sqrt(4 * YStartSpeed * YStartSpeed + 8 * Gravity * Mathf.Abs(mTargetPos.y - transform.position.y))) / (2 * Gravity);
    }

    void FixedUpdate()
    {
        // x and z blend linearly by the elapsed fraction of mTotalMoveTime; the next line replaces
        // y with the fall measured from the start height.
        Vector3 position = mBeginPos + (mTargetPos - mBeginPos) * (Time.time - mBeginTime) / mTotalMoveTime;
        position.y = mBeginPos.y - 1 * YStartSpeed * (Time.time - mBeginTime) - 0.5f * Gravity * (Time.time - mBeginTime) * (Time.time - mBeginTime);
        transform.position =  position;

        if (Time.time - mBeginTime >= mTotalMoveTime)
        {
            BulletExplode();
        }
    }

    private void BulletExplode()
    {
        // Destroy only takes effect at the end of the frame, so the position read on the next line
        // is still this object's.
        Destroy(gameObject);
        GameObject obj = Instantiate(BerakEffect, gameObject.transform.position, Quaternion.identity) as GameObject;
        Destroy(obj, 10);
    }
}
