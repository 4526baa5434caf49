/*
 * Applies a fixed sorting order once at Start. For UI it makes the object's Canvas, adding one if
 * absent, override sorting. Otherwise it sets the order on the renderers found below the object.
 */
using UnityEngine;

public class UIDepth : MonoBehaviour
{
    public int Order;
    public bool IsUI = true;

	// Use this for initialization
	void Start ()
	{
        if (IsUI)
        {
            var canvas = GetComponent<Canvas>();//获取对象的prefab的 canvas是否为空
            if (canvas == null)
                canvas = gameObject.AddComponent<Canvas>();//那么就增加一个canvas组件
            canvas.overrideSorting = true;
            canvas.sortingOrder = Order;
        }
        else
        {
            // GetComponentsInChildren also returns a renderer on this object itself.
            var arr = GetComponentsInChildren<Renderer>();
            foreach (var r in arr)
	        {
                r.sortingOrder = Order;
	        }
        }
	}
}
