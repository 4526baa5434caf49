/*
 * Shows a hero-rebirth promotion. Show writes the time left until the activity closes and fills
 * each hero card from the first entry of the tab's extra data, giving each card a tip with the
 * hero's name and description. The button closes the promotion canvas and opens the hero list in
 * rebirth mode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using NetProto;
using Common.Base;

public class PromotionView_18 : PromotionViewBse
{
    public PromotionView15HeroCard[] heroCard;      //左三个英雄卡
    public Text txtTime;                            //活动结束时间。
    public GameObject goBtn;                        //转生按钮。

    protected override void AddEvent()
    {
        EventTriggerManager.SetClickHandler(goBtn, OnClickBtn);
    }

    protected override void OnDispose()
    {
    }

    protected override void RemoveEvent()
    {
        EventTriggerManager.SetClickHandler(goBtn, null);
    }

    void OnClickBtn(GameObject go, PointerEventData data)
    {
        Messenger.Broadcast("CLOSE_PROMOTION_CANVASE");
        HerosListBasePanel basePanel = Common.Base.MonoSceneSingleton<UIMain>.GetInstance().GetUiPanel(PanelName.Hero).GetComponent<HerosListBasePanel>();
        // The cached item type is set before OpenPanel, so the panel already holds it when it
        // opens.
        basePanel.SetCacheHeroItemType(HeroListItemType.Reborn);
        Common.Base.MonoSceneSingleton<UIMain>.GetInstance().OpenPanel(PanelName.Hero);
    }

    protected override void Show(PromontionTabTogVo data)
    {
        long endTime = (long)data.CloseTime[0];
        long curTime = (long)Singleton<ServerTimer>.GetInstance().GetServerTime();
        // CloseTime is in seconds and server time is in milliseconds, so the end is scaled by
        // 1000. A past end clamps to 0: an end of 100 s at 101000 ms gives 0.
        long detaTime = Math.Max(endTime * 1000 - curTime, 0L);
        txtTime.text = Util.GetNeedTimeStr((ulong)detaTime);

        List<NetProto.msg_act_hero_relive> list = data.ExpandDatas[0] as List<NetProto.msg_act_hero_relive>;
        // The list must hold at least as many entries as there are cards, because each card reads
        // the entry at its own index.
        for (int i = 0; i < heroCard.Length; i++)
        {
            heroCard[i].Init(list[i].hero_id);

            // The tip component is added only when missing, so repeated Show calls reuse one per
            // card.
            if (heroCard[i].GetComponent<GeneralTipController>() == null)
                heroCard[i].gameObject.AddComponent<GeneralTipController>();
            if (heroCard[i].GetComponent<GeneralTipController>() != null)
            {
                string strName = Singleton<TableDataManager>.GetInstance().heroesTable.GetString((int)list[i].hero_id, "name");
                string strDesc = Singleton<TableDataManager>.GetInstance().heroesTable.GetString((int)list[i].hero_id, "represent");
                heroCard[i].GetComponent<GeneralTipController>().SetTips(strDesc, strName);
            }
        }
    }
}
