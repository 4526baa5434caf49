/*
 * When the left mouse button is released and no UI object is selected in the current EventSystem,
 * hides its own GameObject and closes any UIBuildingUpgradesList on it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BuildingUpgradesCanvasDestroy : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonUp(0))
        {
            // A release while a UI object is selected leaves the canvas open.
            if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.gameObject != null)
            {
                
            }
            else
            {
                // The GameObject is deactivated before CloseUI is called, with null for both
                // arguments.
                gameObject.SetActive(false);
                UIBuildingUpgradesList uIBuildingUpgradesList = gameObject.GetComponent<UIBuildingUpgradesList>();
                if (uIBuildingUpgradesList != null)
                    uIBuildingUpgradesList.CloseUI(null, null);
            }
        }
    }
}
