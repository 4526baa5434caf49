/*
 * On Start, opens the panel that matches the family map type from FamilyMapDataManager. The PVP
 * entry type opens no panel. Panels are found by casting the FamilyPanelName value to an index
 * into uiPanels, so the array order must follow that enum.
 */
using UnityEngine;
using Common.Base;

public class UIFamilyMapRoot : MonoSceneSingleton<UIFamilyMapRoot> {
	[SerializeField]
	private UIPanel[] uiPanels;

	// Use this for initialization
	void Start () 
	{
		FamilyMapType type = 
			MonoSingleton<FamilyMapDataManager>.GetInstance().GetFamilyMapType();
		if(type == FamilyMapType.Family_Pve_Fight)
			OpenPanel(FamilyPanelName.UIFamilyPveCanvas);
		else if(type == FamilyMapType.Family_Domain)
			OpenPanel(FamilyPanelName.UIFamilyDomainCanvas);
		else if(type == FamilyMapType.Family_PVP_Fight_Entry)
		{
		}
		else if(type == FamilyMapType.Family_PVP_Fight)
		{
			OpenPanel(FamilyPanelName.UIFamilyPVPCanvas);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	object OnGetBuildingPanel(PanelName name)
	{		
		return uiPanels[(int)name];
	}

	public void OpenPanel(FamilyPanelName name, DialogData data = null, Callback closeCallBack = null)
	{
		UIPanel panel = uiPanels[(int)name];
		
		if (panel != null) {
			// A full-screen panel sets the main camera's culling mask to 0, so it renders no
			// layers, and deactivates this root object.
			if (panel.FullScreen) {
				Camera.main.cullingMask = 0;
				this.gameObject.SetActive (false);
			}
			
			// The close callback is assigned before OpenPanel, so it is already in place when the
			// panel opens.
			panel.CloseCallBack = closeCallBack;
			panel.OpenPanel (data);
		}
	}
	
	public UIPanel GetPanel(FamilyPanelName name)
	{		
		return uiPanels[(int)name];	
	}
}
