/*
 * Lets the player rename for a diamond cost, or for free while the current name contains '#'.
 * OnOpenPanel fixes diamondCost and shows it in red when the balance is too low. The random button
 * fills the input from the name table. The change button asks for confirmation when the cost is
 * positive, then sends request 10003 if diamonds suffice. Response 20003 stores the new name and
 * money and closes the panel, while a background click refuses to close as long as the name still
 * contains '#'.
 */
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

public class ChangNamePanel : UIPanel
{
    #region Public variable
    public InputField MInputField;
    public Button ButtonRandom;
    public Button BtChangeName;
    public Text TextCostDiamond;
    /// <summary>
    /// Set in OnOpenPanel and read by both the click handler and the confirmation callback, so it
    /// reflects the cost as of the last open.
    /// </summary>
    int diamondCost;
    public Image ImageCostDiamondBg;

    #endregion

    #region Private variable

    #endregion


    #region Accessor
    #endregion

    #region Public
    #endregion

    #region Unity lifecycle
    void Start()
    {
        EventTriggerManager.SetClickHandler(ButtonRandom.gameObject, OnButtonRandomClick);
        EventTriggerManager.SetClickHandler(BtChangeName.gameObject, OnBtChangeNameClick);
        EventTriggerManager.SetClickHandler(this.gameObject, OnCloseClick);
        NetMsgQueue.AddHandler(20003, OnGCreatPlayerNameDatas);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(ButtonRandom.gameObject, null);
        EventTriggerManager.SetClickHandler(BtChangeName.gameObject, null);
        EventTriggerManager.SetClickHandler(this.gameObject, null);
        NetMsgQueue.RemoveHandler(20003, OnGCreatPlayerNameDatas);
    }

    protected override void OnOpenPanel()
    {
        // A '#' in the current name makes the rename free and hides the cost background;
        // OnCloseClick uses the same test to block closing.
        if (PlayerManager.GetInstance().Name.Contains("#"))
        {
            diamondCost = 0;
            ImageCostDiamondBg.gameObject.SetActive(false);
        }
        else
        {
            diamondCost = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString((int)ShareEnum.EPLAYER_CHANGENAME_GEM, "value"));
            ImageCostDiamondBg.gameObject.SetActive(true);
        }
        // With a cost of 0 this is always true, so the text shows a plain "0".
        if (diamondCost <= PlayerManager.GetInstance().GetMoney(SourceType.Diamond))
        {
            TextCostDiamond.text = diamondCost.ToString();
        }
        else
        {
            TextCostDiamond.text = string.Format("<color=#DC0A0AFF>{0}</color>", diamondCost);
        }

    }

    protected override void OnClosePanel()
    {
        Messenger.Broadcast("NOTIFY_OPEN_SET_CANVAS");
    }

    private void OnBtChangeNameClick(GameObject go, PointerEventData eventData)
    {
        // An empty input is ignored; no other check is made on the name before sending.
        if (MInputField.text == string.Empty)
        {
            return;
        }
        if (diamondCost > 0)
        {
            // The message box hands the player's choice to OnUseDiamondSure, and only true
            // continues.
            MessageBoxManager.GetInstance().ShowMessageBoxSelect(string.Format(Lang.GetUIString(211103), diamondCost), OnUseDiamondSure);
        }
        else
        {
            OnUseDiamondSure(true);
        }

    }

    void OnUseDiamondSure(bool pk)
    {
        if (pk)
        {
            // The balance is checked again at send time. Too few diamonds leads to the buy-diamond
            // prompt instead of a request.
            if (PlayerManager.GetInstance().GetMoney(SourceType.Diamond) >= diamondCost)
            {
                msg_c2g_change_name msg = new msg_c2g_change_name();
                msg.guid = PlayerManager.GetInstance().Guid;
                msg.name = MInputField.text;
                NetController.Send(10003, msg);
            }
            else
            {
                UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), Lang.GetUIString(14103));
            }
        }

    }

    void OnCloseClick(GameObject go, PointerEventData eventData)
    {
        if (PlayerManager.GetInstance().Name.Contains("#"))
        {
            AlertMessage.GetInstance().ShowAlert(Lang.GetUIString(211111), MessageAlertType.CENTRE);
        }
        else
        {
            ClosePanel(null, null);
        }
    }

    void OnButtonRandomClick(GameObject go, PointerEventData eventData)
    {
        TableInfo table = TableDataManager.GetInstance().nameTable;
        List<int> ids = table.GetIDList();
        // Random.Range with ints excludes the upper bound. With 50 name rows it returns 1001
        // through 1049, relying on ids numbered upward from 1001.
        int id_first_name = UnityEngine.Random.Range(1001, 1000 + ids.Count);
        int id_last_name = UnityEngine.Random.Range(1001, 1000 + ids.Count);
        // Family name and given name are drawn independently and joined with no separator.
        MInputField.text = string.Format("{0}{1}", table.GetString(id_first_name, "familyname"), table.GetString(id_last_name, "name"));
    }

    void OnGCreatPlayerNameDatas(System.Object sender, System.EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_change_name msg_from_server = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_change_name>();
        // A non-OK result leaves the name, money and panel unchanged.
        if (msg_from_server.result == msg_result_type.OK)
        {
            PlayerManager.GetInstance().Name = msg_from_server.name;
            // The server's money value replaces the local balance.
            PlayerManager.GetInstance().SetMoney(msg_from_server.money, FirebaseAnalytics.Param.changeName);
            ClosePanel(null, null);
        }
    }

    #endregion
}
