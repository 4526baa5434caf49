/*
 * At Awake, looks up each name in ComponentNames with Type.GetType and adds a component of that
 * type to this GameObject, in array order.
 */
using UnityEngine;

public class ComponentDynamicAdd : MonoBehaviour {

    public string[] ComponentNames;    // 类名
	// Use this for initialization
	void Awake () {
        System.Type type = null;
        for (int i = 0; i < ComponentNames.Length; ++i)
        {
            type = System.Type.GetType(ComponentNames[i]);
            gameObject.AddComponent(type);      
        }
	}
}
