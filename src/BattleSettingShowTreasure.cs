/*
 * One slot in the battle treasure lineup, shown as locked, empty with an add prompt, or filled
 * with the treasure's icon, quality frame and level. InitTreasureData chooses the state, and every
 * branch returns as soon as it is done. A click asks the treasure list panel, found by name in
 * Start, to remove this treasure from its cached battle list by equipid.
 */
using UnityEngine;
using UnityEngine.UI;
   
public class BattleSettingShowTreasure : MonoBehaviour
{
    public GameObject ImageTreasureBG;
    public GameObject ImageLock;
    public GameObject ImageAddTreasure;
    public Image ImageTreasureIconButton;
    public Text TextTreasureLevel;
    public Image ImageTreasureGrade;
    public Text TextUnlockPromt;
    private TreasureData mTreasureData;
    private int index;

    void Start()
    {
        // GameObject.Find only sees active objects, so the panel with this exact name must be
        // active when this slot starts.
        RootPanel =  GameObject.Find("UIBattbleTreasureListPanel").GetComponent<UIBattbleTreasureListPanel>();
    }

    internal void InitTreasureData(TreasureData dataTemp, bool isLocked, int indexx)
    {
        mTreasureData = dataTemp;
        index = indexx;
        isLock = isLocked;
        // Locked takes precedence, so a treasure given with isLocked true is never shown.
        if (isLocked)
        {
            ImageTreasureBG.SetActive(false);
            ImageLock.SetActive(true);
            ImageAddTreasure.SetActive(false);
            TextUnlockPromt.text = string.Empty;
            return;
        }

        // A null treasure means an open slot, which shows only the add prompt.
        if (mTreasureData == null)
        {
            ImageTreasureBG.SetActive(false);
            ImageLock.SetActive(false);
            ImageAddTreasure.SetActive(true);
            return;
        }

        if (mTreasureData != null)
        {
            ImageTreasureBG.SetActive(true);
            ImageLock.SetActive(false);
            ImageAddTreasure.SetActive(false);
            // The icon is loaded from Textures/Treasure using the treasure's icon name plus .png;
            // the frame comes from its quality.
            ImageTreasureIconButton.sprite = Util.LoadResource<Sprite>("Textures/Treasure/" + mTreasureData.icon+".png");
            ImageTreasureGrade.sprite = Util.LoadResource<Sprite>(UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mTreasureData.quality));
            TextTreasureLevel.text = "Lv." + mTreasureData.level;
            return;
        }
    }

    private UIBattbleTreasureListPanel RootPanel;
    private bool isLock;
    public void OnTreasureClick()
    {
        // The panel does the removal; this slot only supplies the treasure's equipid.
        RootPanel.RemoveACasheBattleTreasure(mTreasureData.equipid);
    }
}
