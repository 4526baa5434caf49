/*
 * Opening the panel waits 0.1 seconds through Invoke, then broadcasts OPEN_CREATE_BUILDING_CONFIRM
 * to its listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;

public partial class CreateBuildingConfirmPanel : UIPanel
{
	void Start()
	{

	}


	// Update is called once per frame
	void Update()
	{

	}

	protected override void OnOpenPanel()
	{
		Invoke("Delay01", 0.1f);
	}    

	void Delay01()
	{
		Messenger.Broadcast("OPEN_CREATE_BUILDING_CONFIRM");
	}
}
