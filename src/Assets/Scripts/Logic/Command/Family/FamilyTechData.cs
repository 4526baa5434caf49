/*
 * Holds one family tech slot and sets a local unlock flag from the tech table and the family
 * currently shown.
 */
using UnityEngine;
using Common.Base;

/// <summary>家族科技数据</summary>
public class FamilyTechData
{
    public uint coc_tech_id;       //家族科技id
    public uint char_tech_id;       //家族科技id
    public int ifUnLock=0;
    public FamilyTechData()
    {
    }
    public void Init(NetProto.msg_coc_tech msg_CocTech)
    {
        coc_tech_id = msg_CocTech.coc_tech_id;
        char_tech_id = msg_CocTech.char_tech_id;
        UpdateIfUnLock();
    }
    public void UpdateIfUnLock()
    {
        // An id of 0 leaves ifUnLock as it was.
        if (coc_tech_id == 0)
        {
            return;
        }
        // Rounds the id down to its hundred and adds 1; for example 305 gives row 301.
        int unLockLevel = TableDataManager.GetInstance().family_technologyTable.
            GetInt((int)coc_tech_id / 100 * 100 + 1, "tech_unlock");
        // The flag is only ever set to 1 here, never reset, and it needs a shown family whose
        // level meets the unlock level.
        if (FamilyCanvas.GetCurShowFamilyData() != null && unLockLevel <= FamilyCanvas.GetCurShowFamilyData().lv)
        {
            ifUnLock = 1;
        }
    }
}
