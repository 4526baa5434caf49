/*
 * Loads the bundled server-list config, puts its notice text into the panel, builds one ServerItem
 * row per listed server under the grid and preselects a server. Server choice travels as the
 * "SETSELECT_SERVER" message: a row click or the preselect broadcasts it, and the handler
 * re-initialises mSelctItem and hides the panel. The listener is added in Start and removed in
 * OnDestroy. ShowPanel switches between announcement and server-list layouts, and closing in
 * announcement mode moves on to the login connection.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using System;
using System.Text;

public class NoticePanel : MonoBehaviour {
	public GameObject mServerList;
	public GameObject mSerVerListGird;
	public GameObject mCloseBtn;
	public GameObject mCloseBtn2;
	public ServerItem mSelctItem;
	public Text mNoticeTitleText;
	public Text mNoticeInfo;

	/// <summary>
	/// Recommended server ID from the config, used for preselection only when no last server is
	/// stored.
	/// </summary>
	private int rec;
	/// <summary>
	/// Read from LocalStorage in Init; 0 means no server was stored.
	/// </summary>
	private int lastServerID;
	private string NoticeUML = "http://203.0.113.10/stronghold/login/login.php?v=";
	/// <summary>
	/// Set by ShowPanel so CloseClick knows whether closing should continue to login.
	/// </summary>
	private ENoticePanelShowType mShowType;
	// Use this for initialization
	void Start () {
		EventTriggerManager.SetClickHandler (mCloseBtn,CloseClick);
		EventTriggerManager.SetClickHandler (mCloseBtn2,CloseClick);

		Messenger.AddListener<ServerInfo> ("SETSELECT_SERVER",SetSelcetServerInfo);

	}

	void OnDestroy()
	{
		Messenger.RemoveListener<ServerInfo> ("SETSELECT_SERVER",SetSelcetServerInfo);
	}

	/// <summary>
	/// Returns the config's "err" code, and notice text, rec and rows are set only when it is 0;
	/// int.Parse throws if these fields are not numeric.
	/// </summary>
	public int Init(string user = "")
	{
		string t = Util.LoadResource<TextAsset>("Config/ServerList").text;
		LitJson.JsonData data =  LitJson.JsonMapper.ToObject(t);

		lastServerID = LocalStorage.GetInt ("lastServerID",0);

		int ret = 0;
		ret = int.Parse (data["err"].ToString ());
		if (ret == 0) {
			string notice = data["t"].ToString ();
			mNoticeInfo.text = notice;
			rec = int.Parse (data["rec"].ToString ());
			// The "ls" array is serialised and parsed again to give a standalone JsonData for
			// _SetListData.
			string jsondata = data ["ls"].ToJson ();
			LitJson.JsonData serverList = LitJson.JsonMapper.ToObject (jsondata);
			_SetListData (serverList);
		} 
		return ret;
	}

	void _SetListData(LitJson.JsonData data)
	{
		// The prefab is loaded once here and shared by every CreatItem call.
		GameObject Serverobj = Util.LoadResource<GameObject> ("Prefab/Control/ServerItem");

		for (int i = 0; i < data.Count; i++) {
			ServerInfo info = new ServerInfo ();
			info.ID = int.Parse (data[i]["id"].ToJson ());
			info.Name = data[i]["name"].ToString ();
			info.State = int.Parse (data[i]["state"].ToString ());
			info.IP = data[i]["ip"].ToString ();
			info.Msg = data[i]["msg"].ToString ();
			CreatItem (Serverobj,info);
		}
	}

	public void CreatItem(GameObject obj, ServerInfo info)
	{
		if (obj == null) {
			obj = Util.LoadResource<GameObject> ("Prefab/Control/ServerItem");
		}

		// A stored ID wins over rec: with lastServerID 7 only the row with ID 7 is preselected,
		// and with lastServerID 0 and rec 3 the row with ID 3 is.
		if (lastServerID != 0) {
			if (lastServerID == info.ID) {
				SetSelcetServerInfo (info);

				Messenger.Broadcast<ServerInfo>("SETSELECT_SERVER",info);
			}
		} else {
			if (rec == info.ID) {
				SetSelcetServerInfo (info);
				Messenger.Broadcast<ServerInfo>("SETSELECT_SERVER",info);
			}
		}
	
		// Local transform is reset after parenting so the grid decides the row's placement.
		GameObject go = GameObject.Instantiate (obj) as GameObject;
		go.transform.SetParent (mSerVerListGird.transform);
		go.transform.localScale = Vector3.one;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localPosition = Vector3.zero;

		ServerItem item = go.GetComponent<ServerItem> ();
		item.Init (info);
	}

	/// <summary>
	/// Values other than the two handled only record the type and activate the panel without
	/// changing the layout.
	/// </summary>
	public void ShowPanel(ENoticePanelShowType type)
	{
		mShowType = type;
		if(type == ENoticePanelShowType.ANNOUNCEMENT)
		{
			mNoticeTitleText.text = Lang.GetUIString (210011);
			mNoticeInfo.gameObject.SetActive(true);
			mServerList.SetActive(false);
			mCloseBtn.SetActive(false);
			mSelctItem.gameObject.SetActive(false);
		}
		else if(type == ENoticePanelShowType.SERVER_LIST)
		{
			mNoticeTitleText.text = Lang.GetUIString(210012);
			mNoticeInfo.gameObject.SetActive(false);
			mServerList.SetActive (true);
			mCloseBtn.SetActive(true);
			mSelctItem.gameObject.SetActive(true);
		}
		this.gameObject.SetActive (true);

	}

	/// <summary>
	/// Called both directly and as the message handler; making a choice always hides the panel.
	/// </summary>
	void SetSelcetServerInfo(ServerInfo info)
	{
		mSelctItem.Init (info);
		this.gameObject.SetActive (false);
	}

	/// <summary>
	/// Closing the server list only hides the panel, while closing the announcement locks the
	/// screen and starts the login connection.
	/// </summary>
	void CloseClick(GameObject go,UnityEngine.EventSystems.PointerEventData eventdata)
	{
		this.gameObject.SetActive (false);
		if(mShowType == ENoticePanelShowType.ANNOUNCEMENT)
		{
			Singleton<LockCanvasManager>.GetInstance().LockScreen();
			Singleton<NetController>.GetInstance ().ConnectLoginServerForLogin ();
		}
	}

	/// <summary>
	/// '#' is turned into '=' before decoding, so empty input returns empty, and invalid Base64
	/// logs an error and also returns empty.
	/// </summary>
	private string GetStringFromBase64(string strPath)
	{ 
		string strResult=string.Empty; 
		strPath = strPath.Replace ('#', '=');

		if (strPath == string.Empty)
		{
			return string.Empty;
		}

		char[] base64CharArray=strPath.ToCharArray(); 

		try{
			byte[] buffer = Convert.FromBase64CharArray(base64CharArray, 0, base64CharArray.Length); 
			UTF8Encoding utf=new UTF8Encoding();
			strResult = utf.GetString(buffer);
		}
		catch
		{
			GLogger.LogErrInfo("dev", "解析Base64异常");
		}
		return strResult;

	}
}

public class ServerInfo 
{
	public int ID;
	public int State;
	public string Name;
	public string IP;
	public string Msg;
}
