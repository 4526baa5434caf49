/*
 * Each click instantiates a new help canvas from a prefab and fills it with the text for ID. The
 * canvas destroys itself when its background is clicked, so repeated clicks create separate
 * canvases.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Common.Base;
using Common.Tools;

/// <summary>
/// 功能说明按钮
/// </summary>
public class FunctiondeClaration : MonoBehaviour
{
    /// <summary>
    /// 帮助说明ID
    /// </summary>
    public int ID;

    void Start()
    {
        EventTriggerManager.SetClickHandler(gameObject, OnBtnClick);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(gameObject, null);
    }

    public void OnBtnClick(GameObject go, PointerEventData eventData)
    {
        GameObject obj = Instantiate(ResourceLoader.LoadResource<GameObject>("Prefab/Common/FunctiondeClarationCanvas"));
        if (null != obj)
        {
            obj.GetComponent<FunctiondeClarationCanvas>().InitContentByID(ID);
        }
    }
}
