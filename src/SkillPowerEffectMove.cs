/*
 * Moves a skill-power orb as a UI element toward a point on screen. Each frame it steps its world
 * position toward the world point under the screen target, then maps that world position back to a
 * canvas-local position. When it reaches or passes the target, it destroys itself and credits its
 * power value, with the destroyed building, to FightSkillPowerManager. Init must run before the
 * first Update.
 */
using Common.Base;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 技能能量积攒的特效对象控制类
/// </summary>
public class SkillPowerEffectMove : MonoBehaviour
{

    /// <summary>
    /// 技能特效的移动目标点
    /// </summary>
    private Vector2 mTargetScreenPos = Vector2.zero;

    /// <summary>
    /// 当前特效的世界体积坐标
    /// </summary>
    private Vector3 mCurWorldPos = Vector3.zero;

    /// <summary>
    /// 当前特效的世界朝向
    /// </summary>
    private Vector3 mCurWorldForward = Vector3.zero;


    /// <summary>
    /// 当前特效移动的速度
    /// </summary>
    private float mMoveSpeedInScreen = 500;

    /// <summary>
    /// 该特效能给能量
    /// </summary>
    private int mAttachPowerValue;

    /// <summary>
    /// 该抛物线先关联的建筑
    /// </summary>
    private Building mDestroyedBuildingData;

    /// <summary>
    /// 目标点与UIFight的ScreenPos与世界3D坐标的映射延长系数
    /// </summary>
    private float mExpandFactor = 1;

    /// <summary>
    /// UIFight 脚本组件
    /// </summary>
    private CanvasScaler mCanvasScaler;

    GameObject mcube;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The target is projected onto the camera's near clip plane.
        Vector3 targetWorldPos = Camera.main.ScreenToWorldPoint(new Vector3(mTargetScreenPos.x, mTargetScreenPos.y, Camera.main.nearClipPlane));
        Vector3 curScreenPos = Camera.main.WorldToScreenPoint(mCurWorldPos);
        curScreenPos.z = 0;
        
        Vector3 moveWorldPos = mCurWorldPos + CalculateCurWorldForward(targetWorldPos).normalized * CalculateCurWorldSpeed(targetWorldPos);

        // The orb has arrived when it reaches the target's height, or when a negative dot product
        // shows that this step would carry it past the target.
        if (moveWorldPos.y >= targetWorldPos.y || Vector3.Dot(targetWorldPos - mCurWorldPos, targetWorldPos - moveWorldPos) < 0)
        {
            Destroy(gameObject);
            MonoSceneSingleton<FightSkillPowerManager>.GetInstance().AddCurSkillPower(mAttachPowerValue, ESkillPowerAddType.BUILDING_DESTROY, mDestroyedBuildingData);            
            return;
        }

        mCurWorldPos = moveWorldPos;
        Vector3 newScreenPos = Camera.main.WorldToScreenPoint(mCurWorldPos);

        // Converts to an offset from the screen centre, then scales it by reference width over
        // screen width; with a reference width of 1280 and a screen width of 1920, a 300-pixel
        // offset becomes 200.
        newScreenPos.x = newScreenPos.x - Screen.width / 2;
        newScreenPos.y = newScreenPos.y - Screen.height / 2;
        newScreenPos.z = 0;

        newScreenPos *= mExpandFactor;

        gameObject.transform.localPosition = newScreenPos;
    }


    private float CalculateCurWorldSpeed(Vector3 targetWorldPos)
    {
        //马上到达目标时加速
        if (mCurWorldPos.y >= targetWorldPos.y)
        {
            // Speeds are world units per frame and are not scaled by deltaTime; the orb speeds up
            // as it climbs through the 1000 and 2000 height bands.
            return 1200;
        }

        //刚开始速度少，慢慢造出抛物线效果
        if (mCurWorldPos.y < 1000)
        {
            return 100;
        }

        if (mCurWorldPos.y < 2000)
        {
            return 350;
        }
        return 600;
    }

    private Vector3 CalculateCurWorldForward(Vector3 targetWorldPos)
    {
        float factor = 0;
        // Below a height of 800 the previous heading is kept, so the orb first rises straight up.
        // Within 1000 of the target's height it turns fully toward the target. In between it
        // blends by the height ratio; for example, a height of 3000 with a target at 6000 gives
        // 0.5.
        if (mCurWorldPos.y < 800)
        {
            factor = 0;
        }
        else if (mCurWorldPos.y > targetWorldPos.y - 1000)
        {
            factor = 1;
        }
        else
        {
            factor = mCurWorldPos.y / targetWorldPos.y;
        }

        mCurWorldForward = Vector3.Lerp(mCurWorldForward, targetWorldPos - mCurWorldPos, factor);
        return mCurWorldForward;
    }


    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="building"></param>
    /// <param name="powerValue"></param>
    /// <param name="targetViewPos"></param>
    public void Init(Building building, int powerValue, CanvasScaler canvasScaler, Vector2 targetViewPos, Vector3 curWorldPos)
    {
        mCurWorldForward = Vector3.up;
        mDestroyedBuildingData = building;
        mAttachPowerValue = powerValue;
        mCanvasScaler = canvasScaler;

        mTargetScreenPos = targetViewPos;
        // The target comes in as a viewport fraction and is converted to pixels; for example, 0.9
        // on a 1080-pixel-high screen gives 972.
        mTargetScreenPos.x *= Screen.width;
        mTargetScreenPos.y *= Screen.height;


        //有个ViewPort转ScreenPoint的机制
        mCurWorldPos = curWorldPos;

        float referenceResolution = mCanvasScaler.referenceResolution.x;
        // Used in Update to turn screen pixels into canvas units.
        mExpandFactor = referenceResolution / Screen.width;
    }
}
