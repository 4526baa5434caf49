/*
 * Draws one treasure slot of the squad screen in one of four states. A legend-masked slot still
 * shows its treasure; a locked slot shows its unlock level; a slot can also be empty or show an
 * equipped treasure. Empty and filled slots are clickable and ask the squad canvas, through
 * SQUAD_CANVAS_PANEL_CONTROL, to open the treasure panel. The state is fixed by each
 * InitTreasureData call, which sets ifCanClick to match.
 */
using Common.Base;
using Common.Tools;
using DG.Tweening;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 编队界面左侧中间装备显示item
/// </summary>
public class UITreasuresDisplatPanel : MonoBehaviour
{
    #region 外部组件
    public AtlasImage ImageTreasureHead;
    public Text TextTreasureLevel;
    #endregion

    #region 内部变量
    private int index;
    private TreasureData mData;
    #endregion

    public GameObject UIBattbleTreasureListPanel;

    public AtlasImage ImageTreasureGradeBg;
    public GameObject EmptyImg;//空的装备列表
    public GameObject LockBGImg;

    public Text OpenLvlTxt;
    public GameObject LegendMask;
    public Text LegendMaskText;

    /// <summary>
    /// True only for empty and filled slots; legend-masked and locked slots ignore clicks.
    /// </summary>
    private bool ifCanClick;

    void Start()
    {
        EventTriggerManager.SetClickHandler(this.gameObject, OnTreasureClick);
    }

    public void InitTreasureData(TreasureData data, bool islock, int indexx, bool bLegendMask)
    {
        mData = data;
        this.index = indexx;

        // The legend-mask state takes priority over islock and returns early. It reads mData.icon
        // and mData.quality, so data must not be null here.
        if (bLegendMask)
        {
            LockBGImg.gameObject.SetActive(false);
            ImageTreasureGradeBg.gameObject.SetActive(true);
            EmptyImg.gameObject.SetActive(false);
            ImageTreasureHead.gameObject.SetActive(true);
            ImageTreasureHead.spriteName = mData.icon;
            ImageTreasureGradeBg.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mData.quality);
            TextTreasureLevel.text = "Lv." + data.level;
            ifCanClick = false;

            LegendMask.SetActive(true);
            // Unlock levels are read from the "heroslots" column of buildings-table rows 60501 to
            // 60520 and indexed by the slot index.
            int[] unlocklvels = Util.getOpenLevels("heroslots",TableDataManager.GetInstance().buildingsTable,60501 , 60520, 2);
            LegendMaskText.text = string.Format(Lang.GetUIString(210702), unlocklvels[index]);

            return;
        }

        // A locked slot shows only the lock background and unlock prompt; the treasure icon, empty
        // image and legend mask are hidden.
        if (islock)
        {
            LegendMask.SetActive(false);
            LockBGImg.gameObject.SetActive(true);
            ImageTreasureHead.gameObject.SetActive(false);
            EmptyImg.gameObject.SetActive(false);
            int[] unlocklvels = Util.getOpenLevels("heroslots", TableDataManager.GetInstance().buildingsTable, 60501, 60520, 2);
            OpenLvlTxt.text = string.Format(Lang.GetUIString(210702), unlocklvels[index]);
            ifCanClick = false;
        }
        else
        {
            // An unlocked slot with no treasure shows the empty image and stays clickable.
            if (data == null)
            {
                LegendMask.SetActive(false);
                LockBGImg.gameObject.SetActive(false);
                ImageTreasureHead.gameObject.SetActive(false);
                EmptyImg.gameObject.SetActive(true);
                ifCanClick = true;
            }
            else
            {
                if (data != null)
                {
                    LegendMask.SetActive(false);
                    LockBGImg.gameObject.SetActive(false);
                    ImageTreasureGradeBg.gameObject.SetActive(true);
                    EmptyImg.gameObject.SetActive(false);
                    ImageTreasureHead.gameObject.SetActive(true);
                    ImageTreasureHead.spriteName = mData.icon;
                    ImageTreasureGradeBg.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mData.quality);
                    TextTreasureLevel.text = "Lv." + data.level;
                    ifCanClick = true;
                }
            }
        }
    }

    public void OnTreasureClick(GameObject go, PointerEventData eventData)
    {
        if (ifCanClick)
        {
            // UISquadCanvas answers this by opening its child panel at index 3.
            Messenger.Broadcast<SquadCanvasSonPanels, PanelOperation>("SQUAD_CANVAS_PANEL_CONTROL", SquadCanvasSonPanels.treasurePanel, PanelOperation.ToOpen);
        }
    }
}
