/*
 * Shows the commander currently set for battle and opens its two sub-panels. Opening wires the
 * three buttons, hides both sub-panels and loads the battle commander. The stored data is then
 * handed to whichever sub-panel a button opens, so InitCaptainData must run before either click.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;
using Common.Tools;

/// <summary>
/// 领主（魔龙）界面：出战领主的信息，打开技能强化和升级
/// </summary>
public class CaptainInformationPanelLive : UIPanel
{
    public Text TextName;
    public Text TextLevel;
    public AtlasImage ImageIcon;
    public GameObject BtnSkill;
    public GameObject BtnUpLevel;
    public GameObject BtnClose;

    public CaptianSkillPanel CaptianSkillPanel;
    public CaptianUpLevelPanel CaptianUpLevelPanel;

    private CommanderHeroData mData;

    protected override void OnOpenPanel()
    {
        EventTriggerManager.SetClickHandler(BtnSkill, OnSkillClick);
        EventTriggerManager.SetClickHandler(BtnUpLevel, OnUpLevelClick);
        EventTriggerManager.SetClickHandler(BtnClose, ClosePanel);
        CaptianSkillPanel.gameObject.SetActive(false);
        CaptianUpLevelPanel.gameObject.SetActive(false);
        InitCaptainData(Singleton<CommanderHeroManager>.GetInstance().GetCurBattleCommander());
    }

    public void InitCaptainData(CommanderHeroData data)
    {
        mData = data;
        TextName.text = data.name;
        // The level shown is the last two decimal digits of heroID, e.g. 10312 % 100 = 12 shows
        // "Lv.12".
        TextLevel.text = string.Format("Lv.{0}", data.heroID % 100);
        ImageIcon.spriteName = data.fightIcon;
    }

    private void OnSkillClick(GameObject go, PointerEventData eventData)
    {
        CaptianSkillPanel.InitCaptainData(mData);
        CaptianSkillPanel.OpenPanel();
    }

    private void OnUpLevelClick(GameObject go, PointerEventData eventData)
    {
        // Unlike the skill panel, this one is shown by activating its object directly, and is then
        // given the data and this panel.
        CaptianUpLevelPanel.gameObject.SetActive(true);
        CaptianUpLevelPanel.InitData(mData, this);
    }
}
