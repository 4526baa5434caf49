/*
 * Decides whether a building shows its hint marker, with one rule per ShowCanClickType.
 * JudgeBuildTipShowOrNot dispatches to the rule, and each rule reads current player, family,
 * commander or table data at call time. Types without a case give false.
 */
using Common.Base;
using NetProto;

//这里一定要区分 这些条件的实时性 - 也就是 是否可以在打开UI的瞬间去判定
public class BuildingShowTipJudgeMent : Singleton<BuildingShowTipJudgeMent>
{
    //判断建筑的tip是否显示的总入口
    public bool JudgeBuildTipShowOrNot(ShowCanClickType type,int buildID,int dataID)
    {
        var mIfShow = false;

        switch (type)
        {
            case ShowCanClickType.RsBuilding:
                mIfShow = JudgeRsBuildIfShow();
                break;

            case ShowCanClickType.Barracks:
                mIfShow = JudegeBarracksIfShow(buildID,dataID);
                break;

            case ShowCanClickType.Pub:
                mIfShow = JudgePubTipIfShow();
                break;

            case ShowCanClickType.TieJiangPu:
                mIfShow = JudgeTieJiangPuTipIfShow();
                break;

            case ShowCanClickType.XueShiTa:
                mIfShow = JudgeXueShiTaTipIfShow();
                break;
                //家族打开tip触发条件
            case ShowCanClickType.Family:
                mIfShow = JudgeFamilyTipShow();
                break;
                //龙殿打开tip触发条件
            case ShowCanClickType.Dragon:
                mIfShow = JudgeDragonTipShow();
                break;
            case ShowCanClickType.HEART_TREE:
                // The heart tree uses FeedBackManager's unread-feedback check directly.
                mIfShow = FeedBackManager.GetInstance().CheckIfHaveNewUnReadFeedBack();
                break;
        }
        return mIfShow;
    }

    //资源采集建筑
    bool JudgeRsBuildIfShow()
    {
        var mIfHave = false;
        return mIfHave;
    }

    //兵营
    bool JudegeBarracksIfShow(int buildID,int dataID)
    {
        // Example: dataID 1203 gives index 3, so the slot cap is heroslots[0] of buildings row
        // 50103.
        var mIfHave = false;

        //兵营的下标
        var barracIndex = dataID % 100;

        //需要显示数字 当前上阵英雄总数/城堡可上阵上限总数
        var mBuildId = buildID;

        //读取兵营等级 - 上限英雄人数
        var lowSlot = TableDataManager.GetInstance().buildingsTable.GetIntArray(50100 + barracIndex, "heroslots")[0];

        //需要显示数字 当前上阵英雄总数/城堡可上阵上限总数
        var dic = ArmyHeroManager.GetInstance().GetDefenceHeroInfosByPos();

        var count = 0;

        if (dic.ContainsKey(mBuildId))
        {
            //得到防守英雄个数
            count = dic[mBuildId].Count;
        }

        var cityPosCount = 0;
        if (dic.ContainsKey(100000L))
        {
            cityPosCount = dic[100000L].Count;
        }
        // Both conditions must hold: a free slot here and at least one entry under key 100000.
        // E.g. 2 defenders, cap 3 and 1 entry at 100000 shows the hint.
        if (count < lowSlot && cityPosCount > 0)
        {
            mIfHave = true;
        }
        return mIfHave;
    }


    //酒馆
    bool JudgePubTipIfShow()
    {
        var mIfHave = false;

        // && binds tighter than ||. The hint shows when the free recruit is off cooldown with free
        // uses left, or when the diamond cooldown alone is below zero.
        if (PlayerManager.GetInstance().TavernFreeCDTime < 0 && PlayerManager.GetInstance().HasTavernFreeTimes ||
            PlayerManager.GetInstance().TavernDiamondCDTime < 0)
        {
            mIfHave = true;
        }
        return mIfHave;
    }

    //铁匠铺
    bool JudgeTieJiangPuTipIfShow()
    {
        var mIfHave = false;

        var mQueueList = PlayerData.GetInstance().GetQueueTrapAndTotem();

		if (mQueueList.Count > 0)
        {
            mIfHave = false;
        }
        else
        {
            mIfHave = true;
        }
        return false;
    }

    //血石塔
    bool JudgeXueShiTaTipIfShow()
    {
        var mIfHave = false;
        return mIfHave;
    }

    //家族判定是否要显示提示
    bool JudgeFamilyTipShow()
    {
        var mIfHave = false;
        //家族签到提示
        var mNeedQianDao = false;
        //家族捐献提示
        var mNeedJuanXian = false;
        //申请入族消息提示
        var mNeedFamilyApplyMessage = false;
        // Outside a family every flag stays false. Inside, any of these turns the hint on: not
        // signed in, non-zero donate_nl, or a post with manage_join 1 while join requests are
        // pending.
        if (FamilyManager.GetInstance().GetFamilyData().ifInFamily)
        {
            mNeedQianDao = !FamilyManager.GetInstance().is_sign;

            mNeedJuanXian = FamilyManager.GetInstance().donate_nl != 0;

            var mPost = FamilyManager.GetInstance().GetMyPostInFamily();

            var ifManage = TableDataManager.GetInstance().family_peopleTable.GetInt(mPost, "manage_join") == 1;

            if (ifManage && FamilyManager.GetInstance().GetFamilyRequesterDatas().Count > 0)
            {
                mNeedFamilyApplyMessage = true;
            }
        }
        return mNeedQianDao || mNeedJuanXian ? true : mNeedFamilyApplyMessage;
    }

    //龙殿判定 
    bool JudgeDragonTipShow()
    {
        var mIfHave = false;

        var mList = CommanderHeroManager.GetInstance().GetCommandersLists();

        // Stops at the first commander that is owned, has curSkill below 4 and holds at least
        // skillNeed[curSkill - 1] of the cost item; e.g. curSkill 2 reads skillNeed[1].
        for (var i = 0; i < mList.Count; i++)
        {
            var tData = mList[i];

            var curSkillLevel = tData.curSkill;

            //技能的类型 1为材料
            var skillType = TableDataManager.GetInstance().captainSkills.GetInt(tData.SkillID, "upcostitemtype");

            //技能需要的材料个数
            var skillNeed = TableDataManager.GetInstance().captainSkills.GetIntArray(tData.SkillID, "upcostitemamount");


            //判断是否可以技能升级
            if (tData.ifHave && tData.curSkill < 4 && ItemManager.GetInstance().GetSpecialItemNumber(skillType) >= skillNeed[curSkillLevel - 1])
            {

                mIfHave = true;
                break;
            }
        }

        return mIfHave;
    }
}
