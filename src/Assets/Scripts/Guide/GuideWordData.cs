/*
 * Holds one guide line's text and voice key. The text comes from Lang.GetUIString when the id is
 * in jiemianwenziTable, otherwise from a fixed placeholder; the voice defaults to "-1".
 */
using UnityEngine;
using Common.Base;

/// <summary>
/// 文字说明（id读表）
/// </summary>
public class GuideWordData
{
    public string Words;
    public string Voice = "-1";
    
    public GuideWordData()
    {
    }
    
    public GuideWordData(int id, string vo = "-1")
    {
        if (Singleton<TableDataManager>.GetInstance().jiemianwenziTable.GetIDList().Contains(id))
        {
            Words = Lang.GetUIString(id);
        }
        else
        {
            // The fallback uses the same bracketed header format that
            // GuideCanvasController.ShowAlert parses, so it still displays.
            Words = "[#img=herobig_tank_balisitan#isx=1.2#isy=1.2#ipx=-300#ipy=-100#wsx=-1#wsy=1.4#wpx=0#wpy=130]Beware`"
                              + " it's the <color=#2CC800>lightning tower</color>!"
                              + " 此句表里没有!";
        }

		Voice = vo;
    }
}
