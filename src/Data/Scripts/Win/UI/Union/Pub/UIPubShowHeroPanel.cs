/*
 * Runs the tavern recruiting panel. Opening it locks the screen and requests the tavern state, and
 * each server reply unlocks the screen again. The base-state reply fills the home page. On a zero
 * result, each of the four recruit replies shows the won heroes and items, updates money and the
 * player's heroes and items, and refreshes the home page counters. The reward view opens over the
 * home page, and its close callback shows the home page again. Handlers are added in
 * AddEventHandlers and removed in RemoveEventHandlers, which OnDestroy also calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using NetProto;
using Common.Tools;
using DG.Tweening;

public class UIPubShowHeroPanel :UIPanel
{
    public PubHomePage pubHomePage;

    public PubShowGetHeroView pubShowGetHeroView;

    protected override void OnOpenPanel()
    {
        // Released in OnRankCheckPlayerResponse, which reads the matching tavern base reply
        // (21000).
        LockCanvasManager.GetInstance().LockScreen();
        msg_c2g_tavern_base msg = new msg_c2g_tavern_base();
        msg.guid = PlayerManager.GetInstance().Guid;
        NetController.Send<msg_c2g_tavern_base>(11000, msg, true);
    }

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(pubHomePage.goClose, ClosePanel);

        
        NetMsgQueue.AddHandler(21000, OnRankCheckPlayerResponse);
        NetMsgQueue.AddHandler(21001, OnExploreFreeResult);
        NetMsgQueue.AddHandler(21004, OnExploreFreeTenResult);
        NetMsgQueue.AddHandler(21002, OnExploreOneResult);
        NetMsgQueue.AddHandler(21003, OnExploreTenResult);
        
    }

    //请求探访免费单次招募
    private void OnExploreFreeResult(object sender, EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_tavern_explore_free msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_tavern_explore_free>();
        // A non-zero result only unlocks the screen; nothing else changes.
        if (msg.result == 0)
        {
            //获取招募免费CD时间
            TableInfo shareTable = TableDataManager.GetInstance().shareconfigTable;
            string userCDString = shareTable.GetString(100024, "value");
            long CDTimeLong = long.Parse(userCDString) * 1000;//配置里的时间为秒*1000为毫秒
            
            //计算当前需获取的时间
            long longServerTime = (long)msg.server_timestampms;
            long longHasCDTime = (long)msg.explore_free_tm * 1000;//传递过来的时间为秒*1000为毫秒
            // Gives the milliseconds elapsed since the server's free-recruit time. For example,
            // server 1,000,000,000 ms and explore_free_tm 999,700 s give 300,000 ms; with a 600 s
            // config value, the home page gets 600,000 - 300,000 = 300,000 ms remaining.
            long longTime = longServerTime - longHasCDTime;

            // Any non-zero free count marks free recruits as available.
            PlayerManager.GetInstance().HasTavernFreeTimes = (msg.explore_free_times != 0);
            PlayerManager.GetInstance().TavernFreeCDTime = longTime;

            // The reward view is built before SetHeroData adds the heroes and items to their
            // managers.
            ShowGetHeroList(msg.heroes,msg.items);
            PlayerManager.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.reputation_tavern_explore_one);
            string sSourceTempp = FirebaseAnalytics.Param.reputation_tavern_explore_one;
            SetHeroData(msg.heroes, msg.items, sSourceTempp);
            // The subtraction is not clamped, so a negative remaining time is passed once the
            // elapsed time exceeds the configured cooldown.
            pubHomePage.Refresh(0, (int)msg.explore_free_times, CDTimeLong - longTime);
        }
    }
    //探访免费10次招募
    private void OnExploreFreeTenResult(object sender, EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_tavern_explore_free_ten msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_tavern_explore_free_ten>();
        if (msg.result == 0)
        {
            ShowGetHeroList(msg.heroes, msg.items);
            PlayerManager.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.reputation_tavern_explore_ten);
            string sSourceTempp = FirebaseAnalytics.Param.reputation_tavern_explore_ten;
            SetHeroData(msg.heroes, msg.items, sSourceTempp);
            // No cooldown is computed for ten pulls; zeros are passed for the last two arguments.
            pubHomePage.Refresh((int)ExploreShowTye.Free10, 0, 0);
        }
    }
    //探访单次招募
    private void OnExploreOneResult(object sender, EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_tavern_explore_one msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_tavern_explore_one>();
        if (msg.result == 0)
        {
            ShowGetHeroList(msg.heroes, msg.items);
            PlayerManager.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.diamond_tavern_explore_one);
            string sSourceTempp = FirebaseAnalytics.Param.diamond_tavern_explore_one;
            SetHeroData(msg.heroes, msg.items, sSourceTempp);

            //更新探访时间
            TableInfo shareTable = TableDataManager.GetInstance().shareconfigTable;
            string userCDString = shareTable.GetString(100107, "value");
            long CDTimeLong = long.Parse(userCDString) * 1000;//配置里的时间为秒*1000为毫秒

            //计算当前需获取的时间
            long longServerTime = (long)msg.server_timestampms;
            long longHasCDTime = (long)msg.free_tm * 1000;//传递过来的时间为秒*1000为毫秒
            // Same elapsed-time calculation as the free single pull, using free_tm and the config
            // value read above.
            long longTime = longServerTime - longHasCDTime;

            // Only this diamond single pull updates TavernDiamondCDTime; both ten-pull handlers
            // leave the cooldown fields unchanged.
            PlayerManager.GetInstance().TavernDiamondCDTime = longTime;

            pubHomePage.Refresh((int)ExploreShowTye.Single, 1, CDTimeLong - longTime);
        }
    }

    private void OnExploreTenResult(object sender, EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_tavern_explore_ten msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_tavern_explore_ten>();
        if (msg.result == 0)
        {
            ShowGetHeroList(msg.heroes, msg.items);
            PlayerManager.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.diamond_tavern_explore_ten);
            string sSourceTempp = FirebaseAnalytics.Param.diamond_tavern_explore_ten;
            SetHeroData(msg.heroes, msg.items, sSourceTempp);
            pubHomePage.Refresh((int)ExploreShowTye.Ten, 0, 0);
        }
    }

    //获取招募到的英雄数据
    private void SetHeroData(List<msg_Heros> heroes, List<msg_item> items, string reason)
    {
        // Null or empty lists are skipped, so a pull that returns only heroes or only items
        // touches one manager.
        if (heroes != null && heroes.Count > 0)
        {
            //若当前是碎片，返回的英雄列表包括此英雄信息，无需单独更新碎片信息
            ArmyHeroManager.GetInstance().AddHero(heroes, reason);
        }

        if (items != null && items.Count > 0)
        {
            ItemManager.GetInstance().SetItemsFormServer(items, true, reason);
        }
    }

    private void ShowGetHeroList(List<msg_Heros> heroList, List<msg_item> itemList)
    {
        LockCanvasManager.GetInstance().UnlockScreen();

        // Heroes are added before items, so index 0 is the first hero whenever any exist; the
        // shuffle below keeps that entry apart.
        List<PubShowGetHeroViewItemVo> result = new List<PubShowGetHeroViewItemVo>();

        if (heroList!=null)
        {
            TableInfo tableInfo2 = TableDataManager.GetInstance().heroesTable;
            for (int i = 0; i < heroList.Count; i++)
            {
                uint heroDataId = heroList[i].dataid;
                //根据英雄初始Id找到英雄配表Id
                int ids = (int)(heroDataId / 100) * 100 + 1;

                PubShowGetHeroViewItemVo vo = new PubShowGetHeroViewItemVo();
                vo.Quality = tableInfo2.GetInt(ids, "grade");
                vo.Name = tableInfo2.GetString(ids, "name");
                vo.MyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
                vo.IconUrl = tableInfo2.GetString(ids, "fighthead");
                vo.HeroData = heroList[i];

                result.Add(vo);
            }
        }

        if (itemList != null)
        {
            TableInfo tableInfo2 = TableDataManager.GetInstance().itemsTable;
            for (int i = 0; i < itemList.Count; i++)
            {
                PubShowGetHeroViewItemVo vo = new PubShowGetHeroViewItemVo();
                int id = itemList[i].itemid;

                vo.Quality = tableInfo2.GetInt(id, "quality");
                vo.Name = tableInfo2.GetString(id, "name");
                vo.MyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
                vo.IconUrl = tableInfo2.GetString(id, "icon");
                vo.ItemData = itemList[i];

                result.Add(vo);
            }
        }
        // Shuffles by moving random entries from index 1 onward into arr, which leaves the first
        // entry behind. That entry is then inserted at an index from min(5, count) up to but not
        // including count. With ten results it lands at index 5 to 8; with five or fewer other
        // entries it is appended last.
        if (result.Count > 1)
        {
            List<PubShowGetHeroViewItemVo> arr = new List<PubShowGetHeroViewItemVo>();
            System.Random random = new System.Random();
            while (result.Count > 1)
            {
                int index = random.Next(1, result.Count);
                arr.Add(result[index]);
                result.RemoveAt(index);
            }

            arr.Insert(random.Next(Math.Min(5, arr.Count), arr.Count), result[0]);
            result.Clear();
            result = arr;
        }

        //打开获得英雄界面
        pubShowGetHeroView.OpenPanel();
        // This callback is the only place the panel reactivates the home page.
        pubShowGetHeroView.Init(result, () =>
        {
            pubHomePage.gameObject.SetActive(true);
        });

    }

    private void OnRankCheckPlayerResponse(object sender, EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        // A non-zero result leaves the home page without initialisation from this reply.
        msg_g2c_tavern_base msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_tavern_base>();
        if (msg.result == 0)
        {
            pubHomePage.Init(msg);
        }
    }

    protected override void OnClosePanel()
    {
        // Tears down the reward view and the home page before other listeners learn of the close
        // through NOTIFY_CLOSE_PUB.
        pubShowGetHeroView.ClosePanel(null, null);
        pubHomePage.OnDispse();

        Messenger.Broadcast("NOTIFY_CLOSE_PUB");
    }

    private void OnDestroy()
    {
        RemoveEventHandlers();
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(pubHomePage.goClose, null);

        NetMsgQueue.RemoveHandler(21000, OnRankCheckPlayerResponse);
        NetMsgQueue.RemoveHandler(21001, OnExploreFreeResult);
        NetMsgQueue.RemoveHandler(21004, OnExploreFreeTenResult);
        NetMsgQueue.RemoveHandler(21002, OnExploreOneResult);
        NetMsgQueue.RemoveHandler(21003, OnExploreTenResult);
    }
    private void CloseMessageBoxTextHintClick(bool state)
    {
        if (!state)
            return;
    }
}
