/*
 * Shows one treasure's details and previews how far it would level up. Init fills the name, icon,
 * quality frame, type label and next upgrade cost, then calls UpdateSlider.
 * AddACacheUpLevelUsedTreasure and RemoveACacheUpLevelUsedTreasure keep a list of chosen treasure
 * unique ids, and each one redraws the preview. When message 20500 reports success, the handler
 * rebuilds the treasure using the upLevel from the last preview. It then removes the cached
 * treasures from TreasureManager, clears the list and re-initialises this panel, the upgrade panel
 * and the list selection.
 */
using Common.Base;
using Common.Tools;
using Common.Utils;
using NetProto;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TreasureInformation : UIPanel //神器详情界面功能脚本
{
    public GameObject TreasureUpgradePanel;

    public TreasureData mTreasureData;
    public Text TextTreasureName;
    public Image ImageTreasureIcon;
    public Text TextTreasureType;
    public Text TextTreasureLevel01;
    public Text TextTreasureLevel02;
    public Text TextTreasureRemarks;

    public Slider expSlider;

    /// <summary>
    /// Levels gained in the latest preview; UpdateSlider sets it and OnTreasureUpLevelResponse
    /// reads it, so the preview must be current when the reply arrives.
    /// </summary>
    private int upLevel;
    private int leftexp;
    private int allexp;
    public Text TextLeftAndAllExp;

    public Image ImageUpgradeGoldIcon;
    public Text TextUpGradeGoldValue;

    public Text TextUpGradePromt;

    public Image QualityTreasureImg;

    [HideInInspector]
    private List<int> UplevelUsedTreasuresCache = new List<int>();

    void Start()
    {
        // Removal in OnDestroy works with a new delegate instance because delegate equality
        // compares the target and the method.
        NetMsgQueue.AddHandler(20500, new System.EventHandler(OnTreasureUpLevelResponse));
    }

    private void OnDestroy()
    {
        NetMsgQueue.RemoveHandler(20500, new System.EventHandler(OnTreasureUpLevelResponse));
    }

    public void Init(TreasureData Data)
    {
        this.mTreasureData = Data;
        TextUpGradePromt.gameObject.SetActive(true);
        ImageUpgradeGoldIcon.sprite = Util.LoadResource<Sprite>(UIHellper.GetSpriteNameDependOnSource(mTreasureData.upcosttype));
        TextTreasureName.text = mTreasureData.name;
        QualityTreasureImg.sprite = Util.LoadResource<Sprite>(UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mTreasureData.quality));
        ImageTreasureIcon.sprite = Util.LoadResource<Sprite>("Textures/Treasure/" + mTreasureData.icon + ".png");
        switch (mTreasureData.type)
        {
            case (int)TreasureType.INSPIRATION:
                TextTreasureType.text = Lang.GetUIString(12321);
                break;
            case (int)TreasureType.AGILITY:
                TextTreasureType.text = Lang.GetUIString(12322);
                break;
            case (int)TreasureType.DIRECTION:
                TextTreasureType.text = Lang.GetUIString(12326);
                break;
            case (int)TreasureType.STRENGTH:
                TextTreasureType.text = Lang.GetUIString(12323);
                break;
            case (int)TreasureType.VIT:
                TextTreasureType.text = Lang.GetUIString(12324);
                break;
            case (int)TreasureType.MAGIC:
                TextTreasureType.text = Lang.GetUIString(12325);
                break;
        }
        int TreasuerID = 0;
        // Below level 20 the cost comes from the next table row; at 20 it comes from the current
        // row. For example, dataId 305 at level 5 reads upcostamount from row 306.
        if(mTreasureData.level < 20)
        {
            TreasuerID = mTreasureData.dataId + 1;
        }
        else
        {
            TreasuerID = mTreasureData.dataId;
        }
        int cost = Singleton<TableDataManager>.GetInstance().treasureTable.GetInt(TreasuerID, "upcostamount");
        // The comparison is strict, so a cost exactly equal to the player's money is still shown
        // in red.
        if (cost < Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)mTreasureData.upcosttype))
        {
            TextUpGradeGoldValue.text = "<color=white>" + cost.ToString() + "</color>";
        }
        else
        {
            TextUpGradeGoldValue.text = "<color=red>" + cost.ToString() + "</color>";
        }
        TextTreasureRemarks.text = mTreasureData.remarks.ToString();
        UpdateSlider();
    }

    //添加到经验池
    public void AddACacheUpLevelUsedTreasure(int treasureEID)
    {
        UplevelUsedTreasuresCache.Add(treasureEID);
        UpdateSlider();
    }

    //从经验池移除
    public void RemoveACacheUpLevelUsedTreasure(int treasureEID)
    {
        UplevelUsedTreasuresCache.Remove(treasureEID);
        UpdateSlider();
    }

    public int GetCasheCount()
    {
        return UplevelUsedTreasuresCache.Count;
    }
    //更新神器经验值滑条
    public void UpdateSlider()
    {
        // The counters are reset so that each call recomputes the preview from scratch rather than
        // adding to the last result.
        upLevel = 0;
        leftexp = 0;
        allexp = 0;
        TreasureData mData = null;
        foreach (var item in UplevelUsedTreasuresCache)
        {
            mData = Singleton<TreasureManager>.GetInstance().GetATreasureFromListByUID(item);
        }
        allexp += mTreasureData.currHaveExp;
        leftexp = allexp;
        int Temlevel = mTreasureData.level;
        // This consumes each row's upexp from dataId upward, while the level stays below 20 and
        // the remaining exp strictly exceeds the requirement. For example, with 250 exp and rows
        // of 100, 120 and 200, it leaves 150 after the first step and 30 after the second, then
        // stops with upLevel 2.
        while (mTreasureData.level + upLevel < 20 &&
            Singleton<TableDataManager>.GetInstance().treasureTable.GetInt(mTreasureData.dataId + upLevel, "upexp") < leftexp)
        {
            leftexp -= Singleton<TableDataManager>.GetInstance().treasureTable.GetInt(mTreasureData.dataId + upLevel, "upexp");
            upLevel++;
        }
        TextTreasureLevel01.text = "Lv." + (Temlevel + upLevel);
        // The next-level label is capped at Lv.20.
        if ((Temlevel + upLevel + 1) > 20)
        {
            TextTreasureLevel02.text = "Lv.20";
        }
        else
        {
            TextTreasureLevel02.text = "Lv." + (Temlevel + upLevel + 1);
        }
        // Continuing the example, this shows "30/200" against the row reached after upLevel steps.
        TextLeftAndAllExp.text = leftexp + "/" + Singleton<TableDataManager>.GetInstance().treasureTable.GetInt(mTreasureData.dataId + upLevel, "upexp");
        // Multiplying by 1.0f forces float division, so 30/200 gives a slider value of 0.15
        // instead of 0.
        expSlider.value = (leftexp * 1.0f / Singleton<TableDataManager>.GetInstance().treasureTable.GetInt(mTreasureData.dataId + upLevel, "upexp")); ;
    }

    //升级按钮点击事件
    public void ClickBtUpgrade()
    {
        // With nothing selected, the method returns without refreshing the cost label.
        if (UplevelUsedTreasuresCache.Count <= 0)
        {
            return;
        }
        int TreasuerID = 0;
        if (mTreasureData.level < 20)
        {
            TreasuerID = mTreasureData.dataId + 1;
        }
        else
        {
            TreasuerID = mTreasureData.dataId;
        }
        int cost = Singleton<TableDataManager>.GetInstance().treasureTable.GetInt(TreasuerID, "upcostamount");
        if (cost < Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)mTreasureData.upcosttype))
        {
            TextUpGradeGoldValue.text = "<color=white>" + cost.ToString() + "</color>";
        }
        else
        {
            TextUpGradeGoldValue.text = "<color=red>" + cost.ToString() + "</color>";
        }
    }

    //升级反馈
    public void OnTreasureUpLevelResponse(object sender, EventArgs pk)
    {
        var netPK = (pk as EventArgsNetPackage).package;
        var msg = netPK.GetProtoData<msg_g2c_treasures_levelup>();
        if (msg.result == msg_g2c_treasures_levelup.status.success)
        {
            TreasureData data = new TreasureData();
            int treasureID = msg.treasures.treasureid + upLevel;

            // The id is capped so that its last two digits do not exceed 20. For example,
            // treasureid 318 plus upLevel 4 gives 322, and 322 % 100 = 22, so the id becomes
            // 3*100+20 = 320.
            if ((msg.treasures.treasureid + upLevel) % 100 > 20)
            {
                treasureID = ((msg.treasures.treasureid + upLevel) / 100) * 100 + 20;
            }
            data.InitById(msg.uniqueid, treasureID);
            Singleton<TreasureManager>.GetInstance().UpdateWhenATreasureChange(data);
            // Each treasure in the list is removed from TreasureManager, and then the list is
            // replaced with an empty one.
            for (int i = 0; i < UplevelUsedTreasuresCache.Count; i++)
            {
                Singleton<TreasureManager>.GetInstance().RemoveATreasure(UplevelUsedTreasuresCache[i]);
            }
            UplevelUsedTreasuresCache = new List<int>();
            // Init replaces mTreasureData, so the calls that follow use the upgraded treasure.
            Init(data);
            TreasureUpgradePanel.GetComponent<TreasureUpgradePanel>().Init(mTreasureData);
            TreasureUpgradePanel.GetComponent<TreasureUpgradePanel>().RefreshList();

            ((GameObject.Find("TreasureCanvas").GetComponent<TreasureCanvas>().SonPanels[0]) as UITreasureList).SelectType(mTreasureData.type);
            MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_spell_up");

        }
        else
        {
            GLogger.LogErrInfo("TRS", "Treasure Uplevel Failed!");
        }
        // These two steps run on both success and failure: the server time is synced and the
        // screen is unlocked.
        Singleton<ServerTimer>.GetInstance().UpdateTime(msg.server_timestampms);
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
    }

    public void OnButtonSellClick()
    {
        // If GetTreasureState returns true, an alert is shown and the sale stops. Otherwise a
        // confirmation box shows the gold price, and the player's answer goes to SellThisTreasure.
        if (mTreasureData.GetTreasureState())
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(212401), MessageAlertType.CENTRE);
            return;
        }
        Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(Lang.GetUIString(212402), new Callback<bool>(SellThisTreasure), SourceType.Gold, mTreasureData.price);
    }

    private void CloseTextHintClick(bool state)
    {
        if (!state)
        {
            return;
        }
    }

    //卖出反馈
    private void SellThisTreasure(bool pk)
    {
    }

    private void OnSellThisTreasureResponse(object sender, EventArgs pk)
    {
    }

    /// <summary>
    /// This resets the preview counters and the selection without redrawing the slider or labels.
    /// </summary>
    public void CleanCashe()
    {
        upLevel = 0;
        leftexp = 0;
        allexp = 0;
        UplevelUsedTreasuresCache = new List<int>();
    }
}
