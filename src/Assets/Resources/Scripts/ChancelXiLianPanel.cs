/*
 * Shows the item and currency cost of a platform's next upgrade row and sends the upgrade request.
 * The caller fills the panel with InitChancelJingLianPanel, which reads the cost columns of the
 * jiangyintai table into one shared row of cost slots. OK goes to SendXlMsg, and
 * OnPlatFormJingLianResponse unlocks the screen and, on success, updates ChancelManager and closes
 * the panel. Closing, by cancel or by success, runs the close callback once.
 */
using Common.Base;
using Common.Tools;
using Common.Utils;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ChancelXiLianPanel : UIPanel
{
    /// <summary>
    /// Item costs and currency costs share these slots: items fill from index 0 and currencies
    /// follow. TextCostResValues and TextResNames use the same slot index, so they must be at least
    /// as long as this array.
    /// </summary>
    public AtlasImage[] ImageCostResIcons;
    public Text[] TextCostResValues;
    public Text[] TextResNames;
    public Text TextXilianDes;
    public Button ButtonOk;
    public Button ButtonCancel;
    private ChancelPlatformData mPlatformData;
    private int mIndex;
    /// <summary>
    /// Set by InitChancelJingLianPanel and cleared in OnClosePanel after it runs, so it fires at
    /// most once per init.
    /// </summary>
    private Callback mCloseCallback;

    void Start()
    {
    }

    void OnDestroy()
    {
        // Clears the click handlers so the buttons no longer call into a destroyed panel.
        RemoveEventHandlers();
    }

    protected override void OnOpenPanel()
    {
    }

    protected override void OnClosePanel()
    {
        if (mCloseCallback != null)
        {
            mCloseCallback();
            mCloseCallback = null;
        }
    }

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonOk.gameObject, OnButtonOkClick);
        EventTriggerManager.SetClickHandler(ButtonCancel.gameObject, OnButtonCancelClick);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonOk.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonCancel.gameObject, null);
    }

    private void OnButtonOkClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        SendXlMsg();
    }

    private void OnButtonCancelClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        ClosePanel();
    }

    public void InitChancelJingLianPanel(ChancelPlatformData pPlatformData, int pIndex, Callback pCallback)
    {
        mPlatformData = pPlatformData;
        mIndex = pIndex;
        mCloseCallback = pCallback;
        if (mPlatformData != null)
        {
            // Row key for the next level: platform id times 100, plus level, plus one. For
            // example, id 3 at level 4 gives row 305.
            int id = (int) mPlatformData.id*100 + (int) mPlatformData.lv + 1;
            // The itemid/itemnum and res/resnum columns are read as parallel pairs, so each pair
            // must have the same length.
            int[] resdis =
                TableDataManager.GetInstance()
                    .jiangyintaiTable.GetIntArray((int) id, "upgradecost_itemid");
            int[] resdisnum =
                TableDataManager.GetInstance()
                    .jiangyintaiTable.GetIntArray((int) id, "upgradecost_itemnum");

            int[] resres =
                TableDataManager.GetInstance().jiangyintaiTable.GetIntArray((int) id, "upgradecost_res");
            int[] resresnum =
                TableDataManager.GetInstance()
                    .jiangyintaiTable.GetIntArray((int) id, "upgradecost_resnum");
            // num counts the filled slots. A cost column holding only -1 means that kind of cost
            // is absent and fills no slot.
            int num = 0;
            //消耗碎片
            if (resdis.Length == 1 && resdis[0] == -1)
            {
                //没有要花费的碎片
            }
            else
            {
                for (int i = 0; i < resdis.Length; i++)
                {
                    ImageCostResIcons[i].atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
                    ImageCostResIcons[i].spriteName =
                        ItemManager.GetInstance().GetSpecialItem(resdis[i]).iconnobackground;
                    TextResNames[i].text = ItemManager.GetInstance().GetSpecialItem(resdis[i]).name;
                    // An amount above what the player holds is shown as red rich text.
                    if (resdisnum[i] <= ItemManager.GetInstance().GetSpecialItemNumber(resdis[i]))
                        TextCostResValues[i].text = resdisnum[i].ToString();
                    else
                        TextCostResValues[i].text = string.Format("<color=#FF0000FF>{0}</color>", resdisnum[i]);
                    num = num + 1;
                }
            }
            // Currency slots start after the last item slot. For example, two item costs put the
            // first currency in slot 2.
            int itemCount = num;
            //消耗货币
            if (resres.Length == 1 && resres[0] == -1)
            {
                //没有要花费的货币
            }
            else
            {
                for (int i = 0; i < resres.Length; i++)
                {
                    ImageCostResIcons[i + itemCount].atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Currency);
                    ImageCostResIcons[i + itemCount].spriteName =
                        TableDataManager.GetInstance().resource.GetString(resres[i], "icon");
                    TextResNames[i + itemCount].text = TableDataManager.GetInstance().resource.GetString(resres[i], "name");
                    // The currency id is cast to SourceType to look up the player's balance.
                    if (resresnum[i] <= PlayerManager.GetInstance().GetMoney((SourceType) resres[i]))
                        TextCostResValues[i + itemCount].text = resresnum[i].ToString();
                    else
                        TextCostResValues[i + itemCount].text = string.Format("<color=#FF0000FF>{0}</color>", resresnum[i]);
                    num = num + 1;
                }
            }
            // Slots past num are hidden and their texts cleared, so values from an earlier init
            // don't stay visible.
            for (int i = 0; i < ImageCostResIcons.Length; i++)
            {
                if (i < num)
                {
                    ImageCostResIcons[i].gameObject.SetActive(true);
                }
                else
                {
                    ImageCostResIcons[i].gameObject.SetActive(false);
                    TextResNames[i].text = string.Empty;
                    TextCostResValues[i].text = string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// Registers the reply handler before sending so the reply can't arrive unhandled, then locks
    /// the screen until the reply comes back.
    /// </summary>
    void SendXlMsg()
    {
        NetProto.msg_c2g_coc_seal_plat_jl data = new NetProto.msg_c2g_coc_seal_plat_jl();
        data.guid = PlayerManager.GetInstance().Guid;
        data.plat_id = mPlatformData.id;
        NetMsgQueue.AddHandler(22376, OnPlatFormJingLianResponse);
        NetController.Send(12376, data, true);
        LockCanvasManager.GetInstance().LockScreen();
    }

    void OnPlatFormJingLianResponse(object sender, System.EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        // The handler is removed on every reply, so it runs once per request.
        NetMsgQueue.RemoveHandler(22376, OnPlatFormJingLianResponse);
        var data = ((EventArgsNetPackage) pk).package.GetProtoData<NetProto.msg_g2c_coc_seal_plat_jl>();
        // On a non-zero result the screen is unlocked but the panel stays open.
        if (data.result == 0)
        {
            ChancelManager.GetInstance().Oncoc_seal_plat_jl(data);
            ClosePanel();
        }

    }
}
