/*
 * Hides this panel's GameObject whenever the left mouse button is released, unless the event
 * system's currently selected object is this same GameObject, so a click anywhere else closes it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 奖励面板
/// </summary>
public class TaskRewardPanel : MonoBehaviour
{
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            if (UnityEngine.EventSystems.EventSystem.current != null &&
                UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject != null &&
                UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.gameObject != null &&
                UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.gameObject ==
                gameObject)
            {
                //如果当前按下的和当前的脚本物体是同一个
                return;
            }
            // Also reached when no EventSystem exists or nothing is selected.
            gameObject.SetActive(false);
        }
    }
}
