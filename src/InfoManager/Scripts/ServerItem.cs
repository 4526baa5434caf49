/*
 * Shows one server row as a coloured label with ID, name and state text, and sets a matching
 * status icon. Clicking the row broadcasts "SETSELECT_SERVER" with the stored data so the panel
 * updates its selected item. Press and release swap the frame sprite to give visual feedback. Only
 * states 1 to 5 are recognised.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;


public class ServerItem : MonoBehaviour {
	public Text mInfoText;
	public Common.Tools.AtlasImage mStatuImg;
	public Common.Tools.AtlasImage mFreamImg;

	private ServerInfo mData;
	// Use this for initialization
	void Start () {
		EventTriggerManager.SetClickHandler (this.gameObject,ServerInfoClick);
		EventTriggerManager.SetDownHandler (this.gameObject,ServerInfoDown);
		EventTriggerManager.SetUpHandler (this.gameObject,ServerInfoUp);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The info is kept so a later click can broadcast it.
	/// </summary>
	public void Init(ServerInfo info)
	{
		mData = info;
		// For state 3 the label gets an orange colour tag and string 210015, and the icon becomes
		// "icon_fwqd_02".
		mInfoText.text = _GetTypeByState(info.State,info.ID,info.Name);
		mStatuImg.spriteName = _GetIconPathByState (info.State);
	}

	void ServerInfoClick(GameObject go,UnityEngine.EventSystems.PointerEventData eventData)
	{
		Messenger.Broadcast<ServerInfo>("SETSELECT_SERVER",mData);
	}
	void ServerInfoDown(GameObject go,UnityEngine.EventSystems.PointerEventData eventData)
	{
		mFreamImg.spriteName = "button_fwq_down";
	}

	void ServerInfoUp(GameObject go,UnityEngine.EventSystems.PointerEventData eventData)
	{
		mFreamImg.spriteName = "button_fwq_normal";
	}

	/// <summary>
	/// Format string 210035 gets five arguments: opening colour tag, id, name, state label, closing
	/// tag. States outside 1 to 5 give an empty label.
	/// </summary>
	string _GetTypeByState(int state,int id, string name)
	{
		string ret = string.Empty;
		string str = Lang.GetUIString (210035);
		switch (state) {
		case 1:
			ret = string.Format (str,"<color=#3CDC00FF>",id,name,Lang.GetUIString (210013),"</color>");
			break;
		case 2:
			ret = string.Format (str,"<color=#3CDC00FF>",id,name,Lang.GetUIString (210014),"</color>");
			break;
		case 3:
			ret = string.Format (str,"<color=#FF8200FF>",id,name,Lang.GetUIString (210015),"</color>");
			break;
		case 4:
			ret = string.Format (str,"<color=#DC0A0AFF>",id,name,Lang.GetUIString (210016),"</color>");
			break;
		case 5:
			ret = string.Format (str,"<color=#828282FF>",id,name,Lang.GetUIString (210017),"</color>");
			break;
		default:
			break;
		}

		return ret;
	}

	/// <summary>
	/// States 1 and 2 share one icon, and an unknown state yields an empty sprite name.
	/// </summary>
	string _GetIconPathByState(int state)
	{
		string ret = string.Empty;
		switch (state) {
		case 1:
		case 2:
			ret = "icon_fwqd_01";
			break;
		case 3:
			ret = "icon_fwqd_02";
			break;
		case 4:
			ret = "icon_fwqd_03";
			break;
		case 5:
			ret = "icon_fwqd_04";
			break;
		default:
			break;
		}
		return ret;
	}
}
