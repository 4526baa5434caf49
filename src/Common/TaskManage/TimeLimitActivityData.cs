/*
 * Describes one limited-time offer. The server supplies its id and expiry, and Init copies the
 * rest (open rules, reward arrays, prices and display strings) from the level shop table row with
 * that id. GetIfOpenNow decides from server time whether the offer is still live.
 */
using Common.Base;
using NetProto;
using UnityEngine;

public class TimeLimitActivityData {

    public uint id;
    /// <summary>
    /// Taken from the message, not the table; 0 marks the offer as closed.
    /// </summary>
    public ulong expir_tm;

    //表里的数据
    public int   opentype;
    public int[] open;
    public ulong time;

    public int[] itemid;
    public int[] itemamount;
    public int[] resourcetype;
    public int[] resourcequantity;
    public int[] heroid;
    public int[] heroamount;
    public int[] treasureid;
    public int[] treasureamount;
    public int[] trapid;
    public int[] trapamount;
    public int pricetype;
    public int originalprice;
    public int presentprice;
    public float type;
    public string represent;
    public string titlenote;
    public string pricenote;
    public string oriprice;
    public string discountnote;
    public string discountprice;
    public string eventnote;
    public string entry;

    public TimeLimitActivityData() {
    }

    /// <summary>
    /// Init can be called again on the same object, and each call overwrites every field from the
    /// message and the table row.
    /// </summary>
    public void Init(msg_limited_activity msg) {
        TableInfo tableInfo = TableDataManager.GetInstance().levelshopTable;
        id = msg.id;
        expir_tm = msg.expir_tm;
        opentype = tableInfo.GetInt((int)id, "opentype");
        open = tableInfo.GetIntArray((int)id, "open");
        // The table stores time as an int, and it is widened to ulong here.
        time = (ulong)tableInfo.GetInt((int)id, "time");
        itemid = tableInfo.GetIntArray((int)id, "itemid");
        itemamount = tableInfo.GetIntArray((int)id, "itemamount");
        resourcetype = tableInfo.GetIntArray((int)id, "resourcetype");
        resourcequantity = tableInfo.GetIntArray((int)id, "resourcequantity");
        heroid = tableInfo.GetIntArray((int)id, "heroid");
        heroamount = tableInfo.GetIntArray((int)id, "heroamount");
        treasureid = tableInfo.GetIntArray((int)id, "treasureid");
        treasureamount = tableInfo.GetIntArray((int)id, "treasureamount");
        trapid = tableInfo.GetIntArray((int)id, "trapid");
        trapamount = tableInfo.GetIntArray((int)id, "trapamount");
        pricetype = tableInfo.GetInt((int)id, "pricetype");
        originalprice = tableInfo.GetInt((int)id, "originalprice");
        presentprice = tableInfo.GetInt((int)id, "presentprice");
        type = tableInfo.GetFloat((int)id, "type");
        represent = tableInfo.GetString((int)id, "represent");
        titlenote = tableInfo.GetString((int)id, "titlenote");
        pricenote = tableInfo.GetString((int)id, "pricenote");
        oriprice = tableInfo.GetString((int)id, "oriprice");
        discountnote = tableInfo.GetString((int)id, "discountnote");
        discountprice = tableInfo.GetString((int)id, "discountprice");
        eventnote = tableInfo.GetString((int)id, "eventnote");

        entry = tableInfo.GetString((int)id, "entry");
    }

    /// <summary>
    /// An expiry of 0 means closed. Otherwise the expiry is multiplied by 1000 before it is
    /// compared with server time, so an expir_tm of 500 keeps the offer open while GetServerTime
    /// returns 500000 or less, and equality still counts as open.
    /// </summary>
    internal bool GetIfOpenNow() {
        //表示该活动已经关闭
        if (expir_tm == 0)
            return false;

        if (ServerTimer.GetInstance().GetServerTime() <= expir_tm * 1000)
            return true;

        return false;
    }
}
