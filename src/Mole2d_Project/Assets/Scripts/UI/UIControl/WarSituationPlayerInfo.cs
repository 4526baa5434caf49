/*
 * Shows one defender slot of a family PVP building. A locked slot shows only the lock image, and a
 * slot whose defender Guid is 0 shows the empty text. Otherwise the slot shows the player's head,
 * level, name, cup count, a defeated mask and a status line. PlayerSelect switches the frame
 * sprite to mark selection.
 */
using UnityEngine;
using Common.Tools;
using Common.Base;
using NetProto;
using UnityEngine.UI;

public class WarSituationPlayerInfo : MonoBehaviour
{
    public AtlasImage InfoFrame;

    public AtlasImage PlayerHead;

    public Text PlayerLevel;

    public Text PlayerName;

    public Text PlayerCupNum;

    public Text SituationText;

    public GameObject DestroyMask;

    public GameObject PlayerInfoArea;

    public GameObject EmptyText;

    public GameObject LockImage;

    void Start()
    {

    }

    void Update()
    {
    }

    void OnDestroy()
    {

    }


    public void Init(FamilyPVPBuilding building, int index, bool bLock)
    {
        if (bLock == true)
        {
            DestroyMask.SetActive(false);
            PlayerInfoArea.SetActive(false);
            EmptyText.SetActive(false);
            LockImage.SetActive(true);
            return;
        }

        // A Guid of 0 marks an unoccupied slot.
        if (building.DefenseUsers[index].Guid == 0)
        {
            DestroyMask.SetActive(false);
            PlayerInfoArea.SetActive(false);
            EmptyText.SetActive(true);
            LockImage.SetActive(false);
            return;
        }

        EmptyText.SetActive(false);
        LockImage.SetActive(false);
        PlayerInfoArea.SetActive(true);
        if (building.DefenseUsers[index].IsLose > 0)
        {
            DestroyMask.SetActive(true);
        }
      
        PlayerHead.spriteName = PlayerManager.GetInstance().GetPhotoIconByID((int)building.DefenseUsers[index].Head);
        PlayerLevel.text = "Lv." + building.DefenseUsers[index].Level.ToString();
        PlayerName.text = building.DefenseUsers[index].Name;
        PlayerCupNum.text = building.DefenseUsers[index].CupNum.ToString();

        SituationText.text = GetSituationText(building, index);
        if (building.DefenseUsers[index].IsLose > 0)
        {
            DestroyMask.SetActive(true);
        }
        else
        {
            DestroyMask.SetActive(false);
        }
    }


    string GetSituationText(FamilyPVPBuilding building, int index)
    {
        // Checks run in order and the first match wins: point not attackable, this defender lost,
        // an earlier defender still standing, building in a fight, otherwise string 217963.
        if (!Map_FamilyPVPPoint.IsPVPPointCanAttack(building.BuildingID))
        {
            return Lang.GetUIString(217962);
        }

        if (building.DefenseUsers[index].IsLose > 0)
        {
            return Lang.GetUIString(217966);
        }

        // Any lower-index defender with IsLose 0 gives the same text as an unattackable point; at
        // index 2, with defender 0 lost and defender 1 standing, string 217962 is returned.
        for (int i = 0; i < (int)index; i++)
        {
            if (building.DefenseUsers[i].IsLose == 0)
            {
                return Lang.GetUIString(217962);
            }
        }

        if (building.IsFighting > 0)
        {
            return Lang.GetUIString(217961);
        }

        return Lang.GetUIString(217963);
    }

    public void PlayerSelect(bool select)
    {
        if (select == true)
        {
            InfoFrame.spriteName = "btn_hero01";
        }
        else
        {
            InfoFrame.spriteName = "btn_hero02";
        }
    }
}
