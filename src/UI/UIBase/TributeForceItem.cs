/*
 * Shows one row in a list of forces: Init fills it from a msg_force and the prince table, and
 * InitSelfItem turns it into the player's own green entry. When the relation is 0 a repair button
 * appears. Clicking it lists the table cost and asks for confirmation, offers to cover any
 * resource shortfall with diamonds, then sends request 10608 and locks the screen. Every row
 * registers its own handler for reply 20608 in Start and removes it in OnDestroy, so each row gets
 * every reply and keeps only those for its own force.
 */
using System;
using Common.Base;
using Common.Tools;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TributeForceItem : MonoBehaviour
{
    public AtlasImage Icon;

    public Text Name;

    public Text CurHaveNum;

    public Text Relation;

    public AtlasImage RewardResIcon;

    public Text RewardNum;

    public GameObject RepairBtn;

    /// <summary>
    /// Null until Init runs; the repair paths read its force_id, so Init must come before the
    /// button is used.
    /// </summary>
    private NetProto.msg_force mForce;

    private void Start()
    {
        NetMsgQueue.AddHandler(20608, OnMapForceFriendly);
        EventTriggerManager.SetClickHandler(RepairBtn, OnRepairBtnClick);
    }

    private void OnDestroy()
    {
        NetMsgQueue.RemoveHandler(20608, OnMapForceFriendly);
        EventTriggerManager.SetClickHandler(RepairBtn, null);
    }

    private void Update()
    {
    }

    private void OnMapForceFriendly(object Sender, EventArgs Pack)
    {
        // Unlocks whatever the result, undoing the LockScreen in NetRepair.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        NetProto.msg_g2c_map_force_friendly protoData = (Pack as EventArgsNetPackage).package.GetProtoData<NetProto.msg_g2c_map_force_friendly>();
        if (protoData.result == 0)
        {
            // A row ignores replies for another force, and replies that come before Init.
            if (mForce == null || mForce.force_id != protoData.force_id)
            {
                return;
            }
            // Setting relation to 1 matches the non-zero branch of Init, so the row now shows the
            // friendly state.
            mForce.relation = 1u;
            Relation.color = Color.white;
            Relation.text = Lang.GetUIString(19431);
            RepairBtn.SetActive(false);
            Singleton<PlayerManager>.GetInstance().SetMoney(protoData.money, null, 0);
        }
        // Server time is synced on failure as well as success.
        Singleton<ServerTimer>.GetInstance().UpdateTime(protoData.server_timestamps);
    }

    /// <summary>
    /// Runs after the first confirmation; a refusal does nothing. The diamond cost is worked out
    /// again at this point, so it reflects current holdings.
    /// </summary>
    private void OnContinueCheck(bool tempb)
    {
        if (tempb)
        {
            int num = RepairNeedDiamond();
            if (num > 0)
            {
                string @string = string.Format(Lang.GetUIString(214104), num);
                Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(@string, OnUseDiamondSupplyCheck, SourceType.Diamond, num);
            }
            else
            {
                NetRepair();
            }
        }
    }

    private void NetRepair()
    {
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
        NetProto.msg_c2g_map_force_friendly data = new NetProto.msg_c2g_map_force_friendly
        {
            guid = Singleton<PlayerManager>.GetInstance().Guid,
            force_id = mForce.force_id
        };
        NetController.Send(10608, data, true);
    }

    /// <summary>
    /// For each cost entry, a shortfall (cost minus held) is turned into diamonds by
    /// DiamondManeger, and the results are summed. E.g. a cost of 500 with 300 held passes 200. The
    /// amounts array is read with the types array's indices.
    /// </summary>
    private int RepairNeedDiamond()
    {
        int result = 0;
        int[] intArray = Singleton<TableDataManager>.GetInstance().princeTable.GetIntArray((int)mForce.force_id, "cheatneedrestype");
        int[] intArray2 = Singleton<TableDataManager>.GetInstance().princeTable.GetIntArray((int)mForce.force_id, "cheatneedresnum");
        for (int i = 0; i < intArray.Length; i++)
        {
            // A negative resource type marks an entry that is skipped.
            if (intArray[i] < 0)
            {
                continue;
            }
            int num = Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)intArray[i]) - intArray2[i];
            if (num < 0)
            {
                result += Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(num * -1, (SourceType)intArray[i]);
            }
        }
        return result;
    }

    private void OnUseDiamondSupplyCheck(bool Tempb)
    {
        if (Tempb)
        {
            int num = RepairNeedDiamond();
            // Too few diamonds leads to the buy-diamond prompt; otherwise the request is sent.
            if (num > Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond))
            {
                UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), Lang.GetUIString(14103), string.Empty);
            }
            else
            {
                NetRepair();
            }
        }
    }

    private void OnRepairBtnClick(GameObject obj, PointerEventData eventData)
    {
        string text = null;
        string @string = Singleton<TableDataManager>.GetInstance().princeTable.GetString((int)mForce.force_id, "name");
        int[] intArray = Singleton<TableDataManager>.GetInstance().princeTable.GetIntArray((int)mForce.force_id, "cheatneedrestype");
        int[] intArray2 = Singleton<TableDataManager>.GetInstance().princeTable.GetIntArray((int)mForce.force_id, "cheatneedresnum");
        for (int i = 0; i < intArray.Length; i++)
        {
            // Builds "amount+name" pairs joined by separator string 19446; since text starts null,
            // the first pair is just the amount followed by the name.
            text = text + intArray2[i] + Singleton<TableDataManager>.GetInstance().resource.GetString(intArray[i], "name");
            if (i + 1 < intArray.Length)
            {
                text += Lang.GetUIString(19446);
            }
        }
        // Fills message 19521 with the cost list and the force name, with OnContinueCheck as the
        // callback.
        Singleton<MessageBoxManager>.GetInstance().ShowMessageBox(string.Format(Lang.GetUIString(19521), text, @string), OnContinueCheck, Lang.GetUIString(10521), Lang.GetUIString(10520), true);
    }

    public void Init(NetProto.msg_force force, ForceItemData data)
    {
        mForce = force;
        Icon.atlas = Singleton<AtlasManager>.GetInstance().GetAtlas("ForceIcon");
        Icon.spriteName = Singleton<TableDataManager>.GetInstance().princeTable.GetString((int)force.force_id, "picture");
        Name.text = Singleton<TableDataManager>.GetInstance().princeTable.GetString((int)force.force_id, "name");
        CurHaveNum.text = data.PointCount.ToString();
        // A relation of 0 shows red with the repair button visible; any other value shows white
        // with the button hidden.
        if (force.relation == 0)
        {
            Relation.color = Color.red;
            Relation.text = Lang.GetUIString(19430);
            RepairBtn.SetActive(true);
        }
        else
        {
            Relation.color = Color.white;
            Relation.text = Lang.GetUIString(19431);
            RepairBtn.SetActive(false);
        }
        // The reward shown is the resource type and amount from deathrestype and deathresnum.
        int @int = Singleton<TableDataManager>.GetInstance().princeTable.GetInt((int)force.force_id, "deathrestype");
        int int2 = Singleton<TableDataManager>.GetInstance().princeTable.GetInt((int)force.force_id, "deathresnum");
        RewardResIcon.spriteName = Singleton<TableDataManager>.GetInstance().resource.GetString(@int, "icon");
        RewardNum.text = int2.ToString();
    }

    /// <summary>
    /// Leaves mForce unset and hides the repair button, so this row cannot start a repair.
    /// </summary>
    public void InitSelfItem(int myPointCount)
    {
        Icon.gameObject.SetActive(false);
        Name.text = Lang.GetUIString(19420);
        Name.color = Color.green;
        CurHaveNum.text = myPointCount.ToString();
        CurHaveNum.color = Color.green;
        Relation.text = Lang.GetUIString(19421);
        Relation.color = Color.green;
        RewardResIcon.gameObject.SetActive(false);
        RewardNum.text = Lang.GetUIString(19421);
        RewardNum.color = Color.green;
        RepairBtn.SetActive(false);
    }
}
