/*
 * Shows a panel comparing a building's current level with its next level. InitBuildingUpgradeLimit
 * loads the next level's data and fills one row per attribute type, with name, icon, current value
 * and percent change. It then sets the title, the limit text and the model from that next-level
 * data. The close button's handler is registered in Start and cleared in OnDestroy; clicking it
 * broadcasts a close message.
 */
using Common.Base;
using Common.Tools;
using UnityEngine;
using UnityEngine.UI;

public class BuildingUpgradeLimit : MonoBehaviour
{
    public Text Title;
    public GameObject ModelPanel;
    public Text LimitText;
    public Button CloseBtn;
    public GameObject[] Attribute;
    public Text[] ArrtibuteName;
    public Text[] ArrtibuteValue;
    public Text[] AfterArrtibuteNum;
    public AtlasImage[] ArrtibuteIcon;

    private MapBuilding CurLevelBuildingData;
    /// <summary>
    /// Created once and reinitialised by InitById on every InitBuildingUpgradeLimit call, so it
    /// always holds the most recently requested next level.
    /// </summary>
    private MapBuilding NextLevelBuildingData = new MapBuilding();
    void Start()
    {
        EventTriggerManager.SetClickHandler(CloseBtn.gameObject, CloseUI);
    }

    private void CloseUI(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        Messenger.Broadcast("CLOSE_BUILDIN_UPGRADE_CANVAS");
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(CloseBtn.gameObject, null);
    }

    void Update()
    {

    }
    public void InitBuildingUpgradeLimit(MapBuilding TempBuildingData)
    {

        // Hides all six rows first, so rows left from an earlier call stay hidden when the new
        // building has fewer attribute types; Attribute must hold at least six entries.
        for (int i = 0; i < 6; i++)
        {
            Attribute[i].SetActive(false);
        }

        CurLevelBuildingData = TempBuildingData;
        // The next level is taken as the same id with dataId plus one.
        NextLevelBuildingData.InitById(TempBuildingData.id, TempBuildingData.dataId + 1);
        int[] TypeArr = UIHellper.GetTypeArr(TempBuildingData.CreateableType);
        // TypeArr must not be longer than the Attribute and text arrays, since each entry fills
        // the row at the same index.
        for (int i = 0; i < TypeArr.Length; i++)
        {
            Attribute[i].SetActive(true);

            ArrtibuteName[i].text = UIHellper.GetShowNameByType((BuildAttributeType)TypeArr[i], CurLevelBuildingData);
            ArrtibuteIcon[i].spriteName = UIHellper.GetShowIconByType((BuildAttributeType)TypeArr[i], CurLevelBuildingData);
            string Templeft = UIHellper.GetShowValuesByBuildData((BuildAttributeType)TypeArr[i], CurLevelBuildingData);
            ArrtibuteValue[i].text = Templeft.ToString();

            string Tempright = UIHellper.GetShowValuesByBuildData((BuildAttributeType)TypeArr[i], NextLevelBuildingData);
            // The change is shown as the percent range between the current and next-level strings,
            // prefixed with "+ ".
            AfterArrtibuteNum[i].text = string.Format("+ {0}", UIHellper.GetPerCentRange(Templeft, Tempright));
        }
        Title.text = string.Format(Lang.GetUIString(211309), NextLevelBuildingData.LevelNum);
        SetLimitText();
        BuildingNamePanel.SetModel(ModelPanel, NextLevelBuildingData);
    }

    private void SetLimitText()
    {
        // Only the first value of the next level's baselvl column is shown.
        int[] Range = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(NextLevelBuildingData.dataId,"baselvl");
        LimitText.text =string.Format(Lang.GetUIString(211303), Range[0]);
    }

    private void SetAttributeText()
    {
        string TempValue = "Value1  <color=#71DD4FFF> +Value2</color>";
        int Temp1 = CurLevelBuildingData.attackable.hp;
        int Temp2 = NextLevelBuildingData.attackable.hp;
        int Temp3 = Temp2 - Temp1;
        TempValue = TempValue.Replace("Value1", Temp1.ToString());
        if (Temp3 > 0)
        {
            TempValue = TempValue.Replace("Value2", Temp3.ToString());
        }
        else
        {
            // When the difference is zero or negative, replacing "+Value2" drops the plus sign, so
            // a negative number shows only its own minus.
            TempValue = TempValue.Replace("+Value2", Temp3.ToString());
        }
        TempValue = TempValue.Replace("Value2", (NextLevelBuildingData.attackable.hp - CurLevelBuildingData.attackable.hp).ToString());

        if (CurLevelBuildingData.type == MapBuildingType.Tower)
        {
            TempValue = "Value1  <color=#71DD4FFF> +Value2</color>";
            int T1 = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(CurLevelBuildingData.dataId,"attacktime")[0];
            int T2 = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(NextLevelBuildingData.dataId,"attacktime")[0];
            int T3 = T2 - T1;

            // Values are divided by 1000 and shown with one decimal, so 1500 becomes "1.5".
            string TT1 = string.Format("{0:N1}", T1 * 1.0f / 1000);
            string TT3 = string.Format("{0:N1}", T3 * 1.0f / 1000);
            TempValue = TempValue.Replace("Value1", TT1);
            if (T3 >= 0)
            {
                TempValue = TempValue.Replace("Value2", TT3);
            }
            else
            {
                TempValue = TempValue.Replace("+Value2", TT3);
            }


            // Damage is divided by attacktime in thousandths. For example, baseDamage 30 with
            // attacktime 1500 gives 30 / 1.5 = 20.0.
            float TTT1 = CurLevelBuildingData.damage.baseDamage * 1.0f / (T1 * 1.0f / 1000);
            float TTT2 = NextLevelBuildingData.damage.baseDamage * 1.0f / (T2 * 1.0f / 1000);
            float TTT3 = TTT2 - TTT1;
            TT1 = string.Format("{0:N1}", TTT1);
            TT3 = string.Format("{0:N1}", TTT3);

            TempValue = "Value1  <color=#71DD4FFF> +Value2</color>";
            TempValue = TempValue.Replace("Value1", TT1);
            if (TTT3 >= 0)
            {
                TempValue = TempValue.Replace("Value2", TT3);
            }
            else
            {
                TempValue = TempValue.Replace("+Value2", TT3);
            }
        }
    }
}
