/*
 * Moves a unit along A* waypoints and steers commanders during skills. RefreshPath asks AStar for
 * a path to the attack target, or else to the MoveTo point. It queues the waypoints and switches
 * the animation to move. Update then turns toward the current waypoint, moves forward, and
 * advances when it passes the waypoint; at the end it calls Stop, which sets idle. MoveTo, and a
 * timer while moving, register this controller with FightManager through
 * AddPawnMoveControllerInfo. A commander with a locked target instead heads for
 * CommanderSkillManager's target at the skill's speed. Vector3.zero means no target throughout.
 */
using Common.Base;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MoveController : MonoBehaviour
{
    /// <summary>
    /// These defaults are overwritten by Init from MoveAIData.
    /// </summary>
    private float MoveSpeed = 5;
    private float RotateSpeed = 50;
    private FightObject mFightObjectComponent;

    /// <summary>
    /// Holds the waypoints after mCurrentTarget; its capacity matches mTracePath.
    /// </summary>
    private Queue<Vector3> mVectors = new Queue<Vector3>(3920);

    private Vector3 mCurrentTarget = Vector3.zero;

    // 移动目标
    private Vector3 mTarget = Vector3.zero;

    private float MoveSpeedAddition = 0;

    private float MoveSpeedFactor = 1;

    //路径节点
    private List<Vector3> mTracePath = new List<Vector3>(3920);

    private bool mPausing = false;

    public bool bForceRefreshPath = false;

    private float LastRefreshPathTime = 0;

    // Use this for initialization
    void Awake ()
    {
        mFightObjectComponent = gameObject.GetComponent<FightObject>();
    }


    void Start ()
    {

    }

    // Update is called once per frame
    void Update ()
    {
        // 战斗暂停状态，则不用移动
        if (mPausing)
        {
            return;
        }


        // While the pitfall manager reports this object under that effect, the unit does not move
        // at all.
        if (MonoSceneSingleton<FightPitfallManager>.GetInstance().IsUnderPitfallEffect(16, gameObject))
        {
            return;
        }

        Army army = mFightObjectComponent.GetArmy();
        AnimationState animationState = mFightObjectComponent.GetAnimationControllerComponent().state;
        // 移动
        if (animationState == AnimationState.move)
        {
            //统帅技能锁定目标，走动释放技能敌军
            if (army != null && army.GetArmyData() != null && army.GetArmyData().isCommander && army.GetTargetPositionLock() != Vector3.zero)
            {
                Vector3 targetDirection = MonoSceneSingleton<CommanderSkillManager>.GetInstance().GetTargetPosition() - gameObject.transform.position;
                targetDirection.y = 0;
                targetDirection.Normalize();
                gameObject.transform.forward = targetDirection;
                float speed = MonoSceneSingleton<CommanderSkillManager>.GetInstance().CurSkillData.MoveSpeedWhenSkill;
                speed = Mathf.Max(speed, 0f);
                gameObject.transform.position += gameObject.transform.forward * speed * Time.deltaTime;

                // A dot product of 0 or less means the point is level with or behind the unit's
                // facing, which counts as reached or passed.
                if (Vector3.Dot(army.GetTargetPositionLock() - gameObject.transform.position, gameObject.transform.forward) <= 0
                    && MonoSceneSingleton<CommanderSkillManager>.GetInstance().CurSkillData.AreaType == CommanderAreaType.Circle)
                {
                    mFightObjectComponent.GetAnimationControllerComponent().SetState(AnimationState.skill);
                }
            }
            else if (mCurrentTarget != Vector3.zero)
            {
                //检查并设置移动方向
                if (CheckPawnRotate(gameObject, mCurrentTarget))
                {
                    return;
                }

                // Effective speed is MoveSpeed times MoveSpeedFactor plus MoveSpeedAddition,
                // floored at 0; for example 5 × 1.2 + 0 gives 6 units per second.
                float speed = MoveSpeed * MoveSpeedFactor + MoveSpeedAddition;
                speed = Mathf.Max(speed, 0f);
                gameObject.transform.position += gameObject.transform.forward * speed * Time.deltaTime;

                // After passing a waypoint the next one is dequeued; an empty queue ends the move
                // through Stop.
                if (Vector3.Dot(mCurrentTarget - gameObject.transform.position, gameObject.transform.forward) <= 0)
                {
                    if (mVectors.Count >= 1)
                    {
                        mCurrentTarget = mVectors.Dequeue();
                    }
                    else
                    {
                        OnMoveEnd();
                        return;
                    }
                }

                // Every RefreshPathInterval seconds while moving, the controller re-registers with
                // FightManager so its path follows a moving target.
                if (Time.time - LastRefreshPathTime > Singleton<GlobalConfig>.GetInstance().RefreshPathInterval)
                {
                    LastRefreshPathTime = Time.time;
                    MonoSceneSingleton<FightManager>.GetInstance().AddPawnMoveControllerInfo(gameObject.GetInstanceID(), this);
                }
            }
        }
        else if (animationState != AnimationState.death)
        {
            //是统帅技能，并且技能类型为范围道路，技能释放状态下，执行军团移动逻辑
            if (army != null && army.GetArmyData().isCommander && army.GetTargetPositionLock() != Vector3.zero
                && MonoSceneSingleton<CommanderSkillManager>.GetInstance().CurSkillData.AreaType == CommanderAreaType.Road)
            {
                MonoSceneSingleton<CommanderSkillManager>.GetInstance().TraceRoad(gameObject.transform.position);

                //执行技能朝向
                Vector3 targetDirection = MonoSceneSingleton<CommanderSkillManager>.GetInstance().GetTargetPosition() - gameObject.transform.position;
                targetDirection.y = 0;
                targetDirection.Normalize();
                gameObject.transform.forward = targetDirection;

                //执行技能移动逻辑
                float speed = MonoSceneSingleton<CommanderSkillManager>.GetInstance().CurSkillData.MoveSpeedWhenSkill;
                speed = Mathf.Max(speed, 0f);
                gameObject.transform.position += gameObject.transform.forward * speed * Time.deltaTime;

                //更改技能移动点
                if (Vector3.Dot(MonoSceneSingleton<CommanderSkillManager>.GetInstance().GetTargetPosition() - gameObject.transform.position, gameObject.transform.forward) <= 0)
                {
                    mFightObjectComponent.GetArmy().SetTargetPositionLock(Vector3.zero, ArmyMoveTargetType.NONE);
                    mFightObjectComponent.GetAnimationControllerComponent().SetState(AnimationState.idle);
                }
            }
        }
    }

    void LateUpdate()
    {
        
    }

    public void MoveTo(Vector3 vTarget)
    {
        mTarget = vTarget;

        MonoSceneSingleton<FightManager>.GetInstance().AddPawnMoveControllerInfo(gameObject.GetInstanceID(), this);
    }

    public void Stop()
    {
        // Clearing both targets stops the waypoint branch in Update. mVectors is left as it is,
        // and RefreshPath clears it before refilling.
        mTarget = Vector3.zero;
        mCurrentTarget = Vector3.zero;

        AnimationController anim = gameObject.GetComponent<AnimationController>();
        anim.SetState(AnimationState.idle);
    }

    public void Pause()
    {
        mPausing = true;
    }

    public void Resume()
    {
        mPausing = false;
    }


    // 刷新路径
    public void RefreshPath()
    {
        // 战斗暂停状态，则不用移动
        if (mPausing)
        {
            return;
        }

        //计算路径
        GameObject target = mFightObjectComponent.GetAttackControllerComponent().GetTarget();

        mTracePath.Clear();

        if (target != null)
        {
            // A building is passed to GetPath only when the target world object is a Building.
            Building buildingComponent = mFightObjectComponent.GetAttackControllerComponent().GetTargetWorldObjectComponent().WOType == WorldObjectType.Building ? mFightObjectComponent.GetAttackControllerComponent().GetTargetWorldObjectComponent().GetBuildingComponent() : null;
            mFightObjectComponent.GetAStarComponent().GetPath(gameObject.transform.position, target.transform.position, buildingComponent, ref mTracePath);
        }
        else if (mTarget != Vector3.zero)
        {
            mFightObjectComponent.GetAStarComponent().GetPath(gameObject.transform.position, mTarget, null, ref mTracePath);
        }

        //设置移动目标
        mVectors.Clear();

        for (int i = 0; i < mTracePath.Count; i++)
        {
            // Waypoints equal to the current position are dropped so the unit does not target the
            // spot it stands on.
            if (mTracePath[i] == gameObject.transform.position)
            {
                continue;
            }

            mVectors.Enqueue(mTracePath[i]);
        }

        // With no waypoints, mCurrentTarget and the animation state are not touched.
        if (mVectors.Count > 0)
        {
            mCurrentTarget = mVectors.Dequeue();

            mFightObjectComponent.GetAnimationControllerComponent().SetState(AnimationState.move);
        }
    }

    private void OnMoveEnd()
    {
        Stop();
    }

    public void Init(MoveAIData data)
    {
        MoveSpeed = data.MoveSpeed;
        RotateSpeed = data.RotateSpeed;
    }

    /// <summary>
    /// Raises the base speed, which the factor then multiplies.
    /// </summary>
    public void AddMoveSpeed(float addition)
    {
        MoveSpeed += addition;
    }

    public void AddMoveSpeedFactor(float factor)
    {
        // Factors add rather than multiply: two calls with 0.2 turn 1 into 1.4.
        MoveSpeedFactor += factor;
    }

    /// <summary>
    /// Shared turning step that returns true if the pawn rotated this frame. Commanders use
    /// CaptainRotateSpeed and other pawns use NormalPawnRotateSpeed.
    /// </summary>
    static public bool CheckPawnRotate(GameObject pawn, Vector3 target )
    {
        Vector3 directionTarget = target - pawn.transform.position;
        directionTarget.y = 0;

        float angle = Vector3.Angle(pawn.transform.forward, directionTarget);

        //角度差异在1度以上，进行转向调整
        if (directionTarget != Vector3.zero && angle > 1f)
        {
            float moveRotationSpeed = Singleton<GlobalConfig>.GetInstance().NormalPawnRotateSpeed;

            Army army = pawn.GetComponent<FightObject>().GetArmy();
            if (army != null && army.GetArmyData() != null && army.GetArmyData().isCommander)
            {
                moveRotationSpeed = Singleton<GlobalConfig>.GetInstance().CaptainRotateSpeed;
            }

            // This turns at the rotation speed without overshooting. With a 90° gap, a speed of
            // 180 and a frame time of 0.02, the full turn takes 0.5 s, so Lerp rotates 3.6° this
            // frame.
            float deadTime = angle / moveRotationSpeed;
            float rotAngleFrame = Mathf.Lerp(0, angle, Time.deltaTime / deadTime);
            // The sign of the cross product's y component picks the turning direction toward the
            // target.
            rotAngleFrame *= Vector3.Cross(pawn.transform.forward, directionTarget).y > 0 ? 1 : -1;

            pawn.transform.Rotate(new Vector3(0, rotAngleFrame, 0));

            return true;
        }

        return false;
    }
}
