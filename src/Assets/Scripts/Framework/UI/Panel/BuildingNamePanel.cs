/*
 * Fills a building detail panel from a MapBuilding with its name, a level or quality label, a
 * description, up to six attribute rows and a 3D preview model. InitBuildingNamePanel stores the
 * data and writes the labels. It hides every attribute row, then turns one back on for each entry
 * of the building's attribute type array. Last it calls SetModel, a static method that empties the
 * model parent and instantiates the configured prefab with position, scale and rotation taken from
 * uimodelfactor.
 */
using UnityEngine;
using Common.Base;

public class BuildingNamePanel
 : UIPanel
{
    public UnityEngine.UI.Text BuildingName;
    public UnityEngine.UI.Text BuildingLevel;

    public GameObject TipText;
    public GameObject TipTextBackground;

    public UnityEngine.UI.Text Describe;
    public GameObject BuildingModel;//3D模型的父物体

    MapBuilding mBuildingData;

    public UnityEngine.UI.Button CloseUIBtn;
    public GameObject[] Attributes;
    public UnityEngine.UI.Text[] AttributeNames;        //刪除Attributes 父物體下作為屬性道具UI名稱
    public UnityEngine.UI.Text[] AttributeValues;       //刪除Attributes 父物體下作為屬性道具UI數值
    public Common.Tools.AtlasImage[] AttributeIcons;    //刪除Attributes 父物體下作為屬性道具UI icon

    public void InitBuildingNamePanel(MapBuilding data)
    {
        mBuildingData = data;
        BuildingName.text = mBuildingData.Name;
        Describe.transform.localPosition = Vector3.zero;
        BuildingLevel.text = "Lv." + mBuildingData.LevelNum;

        // Snare buildings replace the "Lv." text with the quality name of the entry found by id in
        // GetMyAllTotem, and Flag buildings use the entry from GetMyAllPitfall.
        if (mBuildingData.type == MapBuildingType.Snare)
        {
            var tempTotemData = Singleton<PlayerData>.GetInstance().GetMyAllTotem()[mBuildingData.id];
            BuildingLevel.text = UIHellper.GetStrQualityNameOnGrade((QualityEnum)tempTotemData.Quality);
        }

        if (mBuildingData.type == MapBuildingType.Flag)
        {
            var tempPitfallData = Singleton<PlayerData>.GetInstance().GetMyAllPitfall()[mBuildingData.id];
            BuildingLevel.text = UIHellper.GetStrQualityNameOnGrade((QualityEnum)tempPitfallData.Quality);
        }

        Describe.text = data.represent;

        int i;
        // All six rows are hidden first so that rows from a building with more attributes don't
        // stay visible; Attributes needs at least six entries.
        for (i = 0; i < 6; i++)
        {
            Attributes[i].gameObject.SetActive(false);
        }
        int[] TypeArr = UIHellper.GetTypeArr(data.CreateableType);
        // The same index i addresses Attributes, AttributeNames, AttributeValues and
        // AttributeIcons, so the four arrays must line up slot for slot.
        for (i = 0; i < TypeArr.Length; i++)
        {
            Attributes[i].gameObject.SetActive(true);
            AttributeNames[i].text = UIHellper.GetShowNameByType((BuildAttributeType)TypeArr[i], data);
            AttributeValues[i].text = UIHellper.
                GetShowValuesByBuildData((BuildAttributeType)TypeArr[i], data);
            AttributeIcons[i].spriteName = UIHellper.
                GetShowIconByType((BuildAttributeType)TypeArr[i], data);
        }

        SetModel(BuildingModel, mBuildingData);
    }

    public static void SetModel(GameObject BuildingModelPanel, MapBuilding TempBD)
    {
        int childCount = BuildingModelPanel.transform.childCount;
        // Children are destroyed from the last index down; Object.Destroy only takes effect at the
        // end of the frame, so childCount doesn't shrink while this loop runs.
        for (int i = childCount - 1; i >= 0; i--)
        {
            Object.Destroy(BuildingModelPanel.transform.GetChild(i).gameObject);
        }
        int[] uimodelfactors = TempBD.uimodelfactor;
        // With fewer than five factors the old model is still removed, but no new one is placed.
        if (uimodelfactors.Length < 5)
        {
            return;
        }

        // The factors are local Y position, scale in percent, and X/Y/Z Euler angles, e.g. {120,
        // 150, 0, 45, 0} gives position (0, 120, -900), scale 1.5 and rotation (0, 45, 0).
        Vector3 temppos = new Vector3(0, (int)uimodelfactors[0], -900);
        float tempsize = (float)((int)uimodelfactors[1] * 1.0f) / 100;
        Vector3 temprotate = new Vector3((int)uimodelfactors[2], (int)uimodelfactors[3], (int)uimodelfactors[4]);
        var prefab = Util.LoadResource<GameObject>("Prefab/Modules/" + TempBD.uimodel);
        GameObject tempBuild = GameObject.Instantiate(prefab) as GameObject;
        // The local position, rotation and scale are set after parenting, so they fix the final
        // placement whatever transform the prefab brought with it.
        tempBuild.transform.SetParent(BuildingModelPanel.transform);

        tempBuild.transform.localPosition = temppos;
        tempBuild.transform.localRotation = Quaternion.Euler(temprotate);
        Vector3 tempScale = new Vector3(tempsize, tempsize, tempsize);
        tempBuild.transform.localScale = tempScale;


    }
}
