using UnityEngine;

public class ComponentDynamicAdd : MonoBehaviour {

    public string[] ComponentNames;    // 类名
	// Use this for initialization
	void Awake () {
        bool bAndroid = Application.platform == RuntimePlatform.Android;
        System.Type type = null;
        for (int i = 0; i < ComponentNames.Length; ++i)
        {
            if(!bAndroid)
            {
                type = System.Type.GetType(ComponentNames[i]);
            }
            else
            {
                type = System.Type.GetType(ComponentNames[i]);
            }
            gameObject.AddComponent(type);      
        }
	}
}
