/*
 * Applies the text typed into the selected building's input field as soon as it changes: barracks
 * (BingYing) get a camp id, and trap-to-statue types get a quality value.
 */
using UnityEngine;
using Common;
using Common.Base;
using UnityEngine.UI;

public class CampIDInput : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnValueChanged()
    {
        GameObject curSelectedBuilding = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding();
        if (curSelectedBuilding == null)
        {
            return;
        }

        MapBuilding mapBuilding = curSelectedBuilding.GetComponent<Building>().GetBuildingData();

        if (mapBuilding.CreateableType == MapBuildingCreateableType.BingYing)
        {
            string result = curSelectedBuilding.GetComponent<AttachmentRender>().GetInputCampIDPanel().transform.FindChild("InputField").gameObject.GetComponent<InputField>().text;
            // Empty text is ignored; int.Parse throws on non-numeric or out-of-range text, so the
            // field is expected to hold only digits.
            if (!string.IsNullOrEmpty(result))
            {
                curSelectedBuilding.GetComponent<BarrackController>().SetCampID(int.Parse(result));
            }
        }
        else if (mapBuilding.CreateableType >= MapBuildingCreateableType.TRAP_ARCHER_TOWER && mapBuilding.CreateableType <= MapBuildingCreateableType.STATUE_ARCHETYPE)
        {
            string result = curSelectedBuilding.GetComponent<AttachmentRender>().GetInputTotemOrPitfallQualityPanel().transform.FindChild("InputField").gameObject.GetComponent<InputField>().text;
            // The range check relies on the enum order from TRAP_ARCHER_TOWER to STATUE_ARCHETYPE,
            // and the cast below expects each such building's data to be a TrapAndStatueBase.
            if (result != string.Empty)
            {
                (mapBuilding as TrapAndStatueBase).Quality = int.Parse(result);
            }
        }
    }
}
