/*
 * Holds the UI references for one family shop row: icon, quality frame, name, price, count, type
 * badge and buy button.
 */
using UnityEngine;
using Common.Base;
using UnityEngine.UI;
using Common.Tools;
using Common.Utils;
using LitJson;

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
