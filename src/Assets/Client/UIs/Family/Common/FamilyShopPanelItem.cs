using UnityEngine;
using Common.Base;
using UnityEngine.UI;
using Common.Tools;
using Common.Structs;
using Common.Utils;
using LitJson;
using Common.Structs.Element;

public class FamilyShopPanelItem : MonoBehaviour {
    public AtlasImage imgIcon;
    public AtlasImage imgQuality;
    public Text txtName;
    public Text txtPrice;
    public Text txtNum;
    public AtlasImage imgType;
    public GameObject btnBuy;

	public void Init()
    {

    }

}
