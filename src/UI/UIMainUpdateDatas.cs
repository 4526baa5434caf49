/*
 * Keeps the main resource bar's five currency texts in step with PlayerManager. They are filled
 * once in Start and again on each ON_PLAYER_DATA_CHANGE message until the singleton is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;

/// <summary>
/// 主界面资源栏：金币、木材、石头、魔晶、钻石（也是资源飞入动画的目标）
/// </summary>
public class UIMainUpdateDatas : MonoSceneSingleton<UIMainUpdateDatas>
{
    public GameObject goGold;
    public GameObject goWood;
    public GameObject goStone;
    public GameObject goMonsterCrystal;

    public Text TextGold;
    public Text TextWood;
    public Text TextStone;
    public Text TextMonsterCrystal;
    public Text TextDiamond;

    void Start()
    {
        Messenger.AddListener("ON_PLAYER_DATA_CHANGE", Refresh);
        Refresh();
    }

    protected override void OnSingletonDestroy()
    {
        Messenger.RemoveListener("ON_PLAYER_DATA_CHANGE", Refresh);
    }

    private void Refresh()
    {
        // All five Text fields must be assigned, since each is written without a null check.
        PlayerManager player = Singleton<PlayerManager>.GetInstance();
        TextGold.text = player.GetMoney(SourceType.Gold).ToString();
        TextWood.text = player.GetMoney(SourceType.Wood).ToString();
        TextStone.text = player.GetMoney(SourceType.Stone).ToString();
        // The crystal label shows the Obsidian currency.
        TextMonsterCrystal.text = player.GetMoney(SourceType.Obsidian).ToString();
        TextDiamond.text = player.GetMoney(SourceType.Diamond).ToString();
    }
}
