using UnityEngine;
using Common.Tools;

public class TimeLimitActivityBg : MonoBehaviour {

    public AtlasImage MImage;            // 包含背景的Image
    public string  AtlasPath;           // 图片路径
    public string MbigTextureName = string.Empty;
	// Use this for initialization
	void Start () {
        // The sprite is set only when a texture name is given; the path and the name are joined
        // with a slash.
        if (MImage != null && MbigTextureName != string.Empty)
        {
            MImage.SpriteBlendName = AtlasPath + "/" + MbigTextureName;
        }
   
	}
	
	// Update is called once per frame
	void Update () {
       
	}
}
