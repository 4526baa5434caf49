/*
 * Places a labelled map button at the position in a MapButtonData and, on click, asks the
 * GSceneManager singleton to load the stored scene name.
 */
using Common.Base;
using UnityEngine;
using UnityEngine.UI;

public class MapButtonData
{
    public string name;
    public string sceneName;
    public Vector3 pos;
}

public class MapButton : MonoBehaviour {


    public Text ButtonText;

    MapButtonData mData;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init( MapButtonData data  )
    {
        mData = data;
        ButtonText.text = data.name;

        this.transform.position = data.pos;
    }

    public void OnClickButton()
    {
        // Init must run before a click, because mData stays null until then.
        Common.Base.Singleton<GSceneManager>.GetInstance().LoadScene( mData.sceneName);
    }
}
