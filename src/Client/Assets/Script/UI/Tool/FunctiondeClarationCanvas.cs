using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;

/// <summary>
/// 功能说明界面
/// </summary>
public class FunctiondeClarationCanvas : MonoBehaviour
{
    public Image Imagebg;

    /// <summary>
    /// 说明内容
    /// </summary>
    public Text TextFuncContent;

	// Use this for initialization
	void Start ()
    {
        EventTriggerManager.SetClickHandler(this.Imagebg.gameObject, CloseUI);
	}

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(this.Imagebg.gameObject, null);
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    void CloseUI(GameObject go, PointerEventData eventData)
    {
        // Destroys the whole canvas, so each instance is used once.
        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// 根据帮助说明ID 初始化说明内容
    /// </summary>
    public void InitContentByID(int id)
    {
        // The table stores newlines as the two characters "\n" and commas as "`". For example
        // "a`b\nc" shows "a,b", then "c" on a new line.
        TextFuncContent.text = Singleton<TableDataManager>.GetInstance().helplist.GetString(id, "helpremarks").Replace(@"\n", "\n").Replace("`", ",");
    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
