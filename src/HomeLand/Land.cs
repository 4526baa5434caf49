/*
 * Marks the ground as dragged once the left button, held since its press, moves more than
 * DragThreshold pixels while no building is held. The flag is static and stays true until
 * SetLandDraged(false) is called. GetLandGameObject returns the land that woke last.
 */
using UnityEngine;

/// <summary>
/// 场景地面：点击地面的射线检测目标；按下后移动超过 DragThreshold 像素即视为拖动了地面（拖动相机），
/// 本次点击就不再当作点击处理，由处理点击的一方清除标记。
/// </summary>
public class Land : MonoBehaviour
{
    public float DragThreshold = 10f;

    private static GameObject sLandGameObject;
    private static bool sLandDraged;
    private Vector3 mMouseDownPosition;

    void Awake()
    {
        sLandGameObject = gameObject;
    }

    void OnDestroy()
    {
        // Clears the static only if it still points to this land, so a newer land is not dropped.
        if (sLandGameObject == gameObject)
        {
            sLandGameObject = null;
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            mMouseDownPosition = Input.mousePosition;
        }
        else if (Input.GetMouseButton(0) && (Input.mousePosition - mMouseDownPosition).magnitude > DragThreshold
            && Common.Base.Singleton<BuildingEditor>.GetInstance().GetCurHoldBuilding() == null)   // a held building is dragged, not the land
        {
            sLandDraged = true;
        }
    }

    public static GameObject GetLandGameObject()
    {
        return sLandGameObject;
    }

    public static bool IsLandDraged()
    {
        return sLandDraged;
    }

    public static void SetLandDraged(bool draged)
    {
        sLandDraged = draged;
    }
}
