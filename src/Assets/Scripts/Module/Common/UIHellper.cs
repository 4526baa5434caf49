/*
 * Turns game data into display values for the UI: sprite names, localized strings from
 * Lang.GetUIString, rich-text colour tags and formatted numbers, often read from tables held by
 * TableDataManager. Building attribute panels use three parallel switches over BuildAttributeType
 * (label, icon and value), and for the extra-effect attribute all three read the impact row picked
 * by the building's Impacts[Quality]. GetDataQueue merges reward lists from network messages into
 * one queue of GetObj, grouped by kind. Two pieces of static state are kept: a recharge canvas
 * created on first use and then reused, and a map from buildable type to int arrays filled on
 * first lookup. Other helpers format large numbers, rebuild a long id from a '#'-separated string,
 * send a shop purchase request and restyle text outline and shadow from a prefix in the text.
 */
using System.Collections;
using System.Collections.Generic;
using Common.Base;
using Common.Tools;
using NetProto;
using UnityEngine;
using UnityEngine.UI;

public class UIHellper
{
    /// <summary>
    /// Created on the first GoToBuyDiamond call and kept for the life of the app domain, so every
    /// later purchase prompt reopens this same instance.
    /// </summary>
    private static RechargeCanvas mRechargeCanvas;

    /// <summary>
    /// Stays null until the first GetTypeArr call, which creates it and fills it through InitType;
    /// nothing else writes to it.
    /// </summary>
    private static Dictionary<MapBuildingCreateableType, int[]> mTypeDic;

    /// <summary>
    /// 根据策划给的品质等级返回1pix品质框
    /// </summary>
    /// <param name="grade"></param>
    /// <returns></returns>
    public static string GetSpriteKuangOnePixNameDependOnGrade(QualityEnum grade)
    {
        // NONE falls through to the white frame, and any value the switch doesn't list returns
        // this empty string.
        string result = string.Empty;
        switch (grade)
        {
            case QualityEnum.NONE:
            case QualityEnum.WHITE_QUALITY:
                result = "hero_quality00";
                break;
            case QualityEnum.GREEN_QUALITY:
                result = "hero_quality01";
                break;
            case QualityEnum.BLUE_QUALITY:
                result = "hero_quality02";
                break;
            case QualityEnum.BLUE_PLUS_QUALITY:
                result = "hero_quality03";
                break;
            case QualityEnum.PURPLE_QUALITY:
                result = "hero_quality04";
                break;
            case QualityEnum.PURPLE_PLUS_QUALITY:
                result = "hero_quality05";
                break;
            case QualityEnum.GOLD_QUALITY:
                result = "hero_quality06";
                break;
        }
        return result;
    }

    /// <summary>
    /// 根据策划给的品质等级转换为2pix品质框
    /// </summary>
    /// <param name="grade"></param>
    /// <returns></returns>
    public static string GetSpriteKuangTwoPixNameDependOnGrade(QualityEnum grade)
    {
        // Uses the same grade order as the one-pixel version: NONE and white share index 00, and
        // gold is 06.
        var result = string.Empty;
        switch (grade)
        {
            case QualityEnum.NONE:
            case QualityEnum.WHITE_QUALITY:
                result = "hero_pinzhi00";
                break;
            case QualityEnum.GREEN_QUALITY:
                result = "hero_pinzhi01";
                break;
            case QualityEnum.BLUE_QUALITY:
                result = "hero_pinzhi02";
                break;
            case QualityEnum.BLUE_PLUS_QUALITY:
                result = "hero_pinzhi03";
                break;
            case QualityEnum.PURPLE_QUALITY:
                result = "hero_pinzhi04";
                break;
            case QualityEnum.PURPLE_PLUS_QUALITY:
                result = "hero_pinzhi05";
                break;
            case QualityEnum.GOLD_QUALITY:
                result = "hero_pinzhi06";
                break;
        }

        return result;
    }

    /// <summary>
    /// Looks up UI text ids 211520 to 211526 in grade order, with NONE sharing the white text; an
    /// unlisted grade returns an empty string.
    /// </summary>
    public static string GetStrQualityNameOnGradeForNoColor(QualityEnum grade)
    {
        var result = string.Empty;

        switch (grade)
        {
            case QualityEnum.NONE:
            case QualityEnum.WHITE_QUALITY:
                result = Lang.GetUIString(211520);
                break;
            case QualityEnum.GREEN_QUALITY:
                result = Lang.GetUIString(211521);
                break;
            case QualityEnum.BLUE_QUALITY:
                result = Lang.GetUIString(211522);
                break;
            case QualityEnum.BLUE_PLUS_QUALITY:
                result = Lang.GetUIString(211523);
                break;
            case QualityEnum.PURPLE_QUALITY:
                result = Lang.GetUIString(211524);
                break;
            case QualityEnum.PURPLE_PLUS_QUALITY:
                result = Lang.GetUIString(211525);
                break;
            case QualityEnum.GOLD_QUALITY:
                result = Lang.GetUIString(211526);
                break;
        }

        return result;
    }

    //获取王国防御的难度
    public static string GetKingDefenseDifficult(int difficultID)
    {
        // Only ids 1 to 4 map to a text; every other id, including 0 and negatives, gives an empty
        // string and logs nothing.
        switch (difficultID)
        {
            case 1:
                return Lang.GetUIString(15236);

            case 2:
                return Lang.GetUIString(15237);

            case 3:
                return Lang.GetUIString(15238);

            case 4:
                return Lang.GetUIString(15239);

            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// 未考虑颜色的颜色获取
    /// </summary>
    /// <param name="grade"></param>
    /// <returns></returns>
    public static string GetStarsNameOnGrade(QualityEnum grade)
    {
        // Same grade-to-text layout as the quality name lookups, but reads the 211530 to 211536
        // block; NONE shares the white entry.
        var result = string.Empty;
        switch (grade)
        {
            case QualityEnum.NONE:
            case QualityEnum.WHITE_QUALITY:
                result = Lang.GetUIString(211530);
                break;
            case QualityEnum.GREEN_QUALITY:
                result = Lang.GetUIString(211531);
                break;
            case QualityEnum.BLUE_QUALITY:
                result = Lang.GetUIString(211532);
                break;
            case QualityEnum.BLUE_PLUS_QUALITY:
                result = Lang.GetUIString(211533);
                break;
            case QualityEnum.PURPLE_QUALITY:
                result = Lang.GetUIString(211534);
                break;
            case QualityEnum.PURPLE_PLUS_QUALITY:
                result = Lang.GetUIString(211535);
                break;
            case QualityEnum.GOLD_QUALITY:
                result = Lang.GetUIString(211536);
                break;
        }
        return result;
    }

    /// <summary>
    /// 未考虑颜色的颜色获取
    /// </summary>
    /// <param name="grade"></param>
    /// <returns></returns>
    public static string GetStrQualityNameOnGrade(QualityEnum grade)
    {
        // Reads the 211502 to 211508 block; unlike GetColorStringByGrade, the returned text
        // carries no colour tag.
        var result = string.Empty;
        switch (grade)
        {
            case QualityEnum.NONE:
            case QualityEnum.WHITE_QUALITY:
                result = Lang.GetUIString(211502);
                break;
            case QualityEnum.GREEN_QUALITY:
                result = Lang.GetUIString(211503);
                break;
            case QualityEnum.BLUE_QUALITY:
                result = Lang.GetUIString(211504);
                break;
            case QualityEnum.BLUE_PLUS_QUALITY:
                result = Lang.GetUIString(211505);
                break;
            case QualityEnum.PURPLE_QUALITY:
                result = Lang.GetUIString(211506);
                break;
            case QualityEnum.PURPLE_PLUS_QUALITY:
                result = Lang.GetUIString(211507);
                break;
            case QualityEnum.GOLD_QUALITY:
                result = Lang.GetUIString(211508);
                break;
        }

        return result;
    }

    /// <summary>
    /// Hero type is 1 to 5; any other value logs a message and returns an empty sprite name, so
    /// callers get no icon instead of an exception.
    /// </summary>
    public static string GetSpriteNameDependOnHeroType(int type)
    {
        var result = string.Empty;
        switch (type)
        {
            case 1:
                result = "hero_warrior";
                break;
            case 2:
                result = "hero_archer";
                break;
            case 3:
                result = "hero_tank";
                break;
            case 4:
                result = "hero_knight";
                break;
            case 5:
                result = "hero_warlock";
                break;
            default:
                GLogger.Log("You Put A wrong HeroGrade");
                break;
        }

        return result;
    }

    /// <summary>
    /// Same 1 to 5 hero type mapping as GetSpriteNameDependOnHeroType, but returns the jiangyin
    /// sprite set; types 3 and 5 use the guard and sorcerer sprites.
    /// </summary>
    public static string GetSpriteNameChancelDependOnHeroType(int type)
    {
        var result = string.Empty;
        switch (type)
        {
            case 1:
                result = "jiangyin_warrior";
                break;
            case 2:
                result = "jiangyin_archer";
                break;
            case 3:
                result = "jiangyin_guard";
                break;
            case 4:
                result = "jiangyin_knight";
                break;
            case 5:
                result = "jiangyin_sorcerer";
                break;
            default:
                GLogger.Log("You Put A wrong HeroGrade");
                break;
        }
        return result;
    }

    /// <summary>
    /// 根据英雄类型获取神匠平台图片名称
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static string GetSpriteNameChancelPlatformBgDependOnHeroType(int type)
    {
        var result = string.Empty;

        // -1 is a valid input here and selects the empty-platform background; 1 to 5 follow the
        // hero type, and anything else logs and returns an empty string.
        switch (type)
        {
            case -1:
                result = "temple_stage_bg_none";
                break;
            case 1:
                result = "temple_stage_bg01";
                break;
            case 2:
                result = "temple_stage_bg02";
                break;
            case 3:
                result = "temple_stage_bg03";
                break;
            case 4:
                result = "temple_stage_bg04";
                break;
            case 5:
                result = "temple_stage_bg05";
                break;
            default:
                GLogger.Log("You Put A wrong HeroGrade");
                break;
        }


        return result;
    }


    /// <summary>
    /// 根据平台等级获取神匠平台图片名称
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static string GetSpriteNameChancelPlatformBgDependOnPlatformQuality(int type)
    {
        var result = string.Empty;

        // The quality index is zero-based while the sprite suffix is one-based, so quality 0 gives
        // temple_stage01 and quality 4 gives temple_stage05.
        switch (type)
        {
            case 0:
                result = "temple_stage01";
                break;
            case 1:
                result = "temple_stage02";
                break;
            case 2:
                result = "temple_stage03";
                break;
            case 3:
                result = "temple_stage04";
                break;
            case 4:
                result = "temple_stage05";
                break;
            default:
                GLogger.Log("You Put A wrong HeroGrade");
                break;
        }


        return result;
    }

    public static string GetStrNameDependOnHeroType(int type)
    {
        var result = string.Empty;
        // Text ids 11422 to 11426 follow hero types 1 to 5 in order; other values log and return
        // an empty string.
        switch (type)
        {
            case 1:
                result = Lang.GetUIString(11422);
                break;
            case 2:
                result = Lang.GetUIString(11423);
                break;
            case 3:
                result = Lang.GetUIString(11424);
                break;
            case 4:
                result = Lang.GetUIString(11425);
                break;
            case 5:
                result = Lang.GetUIString(11426);
                break;
            default:
                GLogger.Log("You Put A wrong HeroGrade");
                break;
        }

        return result;
    }

    /// <summary>
    /// 获取英雄价值文本
    /// </summary>
    /// <param name="manuallevel">这个是编辑的英雄等级 attackrank,defenserank,controllrank对应的等级</param>
    /// <returns></returns>
    internal static string GetHeroValuableDes(int manuallevel)
    {
        // Only manual levels 1 to 3 have a description; any other level gives an empty string.
        switch (manuallevel)
        {
            case 1:
                return Lang.GetUIString(11556);
            case 2:
                return Lang.GetUIString(11557);
            case 3:
                return Lang.GetUIString(11558);
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// 获取图片byid
    /// </summary>
    /// <param name="sourseId"></param>
    /// <returns></returns>
    public static string GetSpriteNameDependOnSource(int sourseId)
    {
        var result = string.Empty;
        // Returns an empty string when the id has no row in the resource table, so a missing
        // resource shows no icon instead of throwing.
        var itemtable = TableDataManager.GetInstance().resource;
        if (itemtable.HasId(sourseId))
        {
            result = itemtable.GetString(sourseId, "icon"); //直接显示本身图片即可
        }


        return result;
    }

    /// <summary>
    /// 获取图片byid
    /// </summary>
    /// <param name="sourseId"></param>
    /// <returns></returns>
    public static string GetSpriteNameDependOnFamilySourceBg(int sourseId)
    {
        var result = string.Empty;
        // Reads the background column of the family resource table rather than the general
        // resource table; an id with no row gives an empty string.
        var itemtable = TableDataManager.GetInstance().family_resourceTable;
        if (itemtable.HasId(sourseId))
        {
            result = itemtable.GetString(sourseId, "icon_bg");
        }


        return result;
    }

    /// <summary>
    /// 获取图片bg byid
    /// </summary>
    /// <param name="sourseId"></param>
    /// <returns></returns>
    public static string GetSpriteNameDependOnSourceBg(int sourseId)
    {
        var result = string.Empty;
        // Same lookup as GetSpriteNameDependOnSource, but reads the icon_bg column.
        var itemtable = TableDataManager.GetInstance().resource;
        if (itemtable.HasId(sourseId))
        {
            result = itemtable.GetString(sourseId, "icon_bg");
        }

        return result;
    }

    /// <summary>
    /// 通过品质转换颜色显示
    /// </summary>
    /// <param name="grade"></param>
    /// <param name="from"></param>
    /// <returns></returns>
    public static string GetColorStringByGrade(QualityEnum grade, string from)
    {
        string result = string.Empty;
        // Wraps the text in a Unity rich-text colour tag written as RRGGBBAA hex; an unlisted
        // grade logs an error and returns an empty string, which drops the text entirely.
        switch (grade)
        {
            case QualityEnum.NONE:
            case QualityEnum.WHITE_QUALITY:
                result = string.Format("<color=#FFFFFFFF>{0}</color>", from);
                break;
            case QualityEnum.GREEN_QUALITY:
                result = string.Format("<color=#12FF00FF>{0}</color>", from);
                break;
            case QualityEnum.BLUE_QUALITY:
                result = string.Format("<color=#0084FFFF>{0}</color>", from);

                break;
            case QualityEnum.BLUE_PLUS_QUALITY:
                result = string.Format("<color=#CC00FFFF>{0}</color>", from);

                break;
            case QualityEnum.PURPLE_QUALITY:
                result = string.Format("<color=#FFE400FF>{0}</color>", from);

                break;
            case QualityEnum.PURPLE_PLUS_QUALITY:
                result = string.Format("<color=#FF7E00FF>{0}</color>", from);

                break;
            case QualityEnum.GOLD_QUALITY:
                result = string.Format("<color=#FF0000FF>{0}</color>", from);

                break;
            default:
                GLogger.LogErrInfo("dev", "You Put A Wrong HeroGradeHere");
                break;
        }
        return result;
    }

    /// <summary>
    /// 设置主界面按钮显示隐藏
    /// </summary>
    /// <param name="ifShow"></param>
    /// <param name="pNameses"></param>
    public static void SetMainUIShowOrHide(bool ifShow, params MainUiNames[] pNameses)
    {
        // Only broadcasts the MainUiNames list and the flag on NOTIFY_MAIN_UI_CONTROL; whichever
        // listeners are registered decide what is shown or hidden, and nothing happens if none
        // are.
        Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", pNameses, ifShow);
    }

    //返回关系值
    public static string GetRelationship(int num)
    {
        // Checks four thresholds from shareconfig rows 100162 to 100165 in turn and returns the
        // text of the first band where num is below the limit. Each value is parsed with
        // int.Parse, so a non-numeric config value throws FormatException. If num is at or above
        // all four limits the result is an empty string.
        var resulr = TableDataManager.GetInstance().shareconfigTable.GetString(100162, "value");
        if (num < int.Parse(resulr))
        {
            return Lang.GetUIString(218504);
        }

        var resultb = TableDataManager.GetInstance().shareconfigTable.GetString(100163, "value");
        if (num < int.Parse(resultb))
        {
            return Lang.GetUIString(218503);
        }

        var resultc = TableDataManager.GetInstance().shareconfigTable.GetString(100164, "value");
        if (num < int.Parse(resultc))
        {
            return Lang.GetUIString(218502);
        }

        var resultd = TableDataManager.GetInstance().shareconfigTable.GetString(100165, "value");
        if (num < int.Parse(resultd))
        {
            return Lang.GetUIString(218501);
        }

        return string.Empty;
    }

    public static string GetShowNameByType(BuildAttributeType type, MapBuilding data)
    {
        var result = string.Empty;
        // Gives the label for one row of a building attribute panel; GetShowIconByType and
        // GetShowValuesByBuildData switch over the same attribute types for the icon and the
        // value.
        switch (type)
        {
            case BuildAttributeType.ShengMing:
                result = Lang.GetUIString(15451);
                break;
            case BuildAttributeType.FangYu:
                result = Lang.GetUIString(15452);
                break;
            case BuildAttributeType.MoKang:
                result = Lang.GetUIString(15453);
                break;
            case BuildAttributeType.GongJi:
                // The attack label depends on the building's damage type: physical damage uses
                // text 211540, and every other type uses 211541.
                if (data.damage.Type == DamageType.Physical)
                {
                    result = Lang.GetUIString( 211540);
                }
                else
                {
                    result = Lang.GetUIString( 211541);
                }
                break;
            case BuildAttributeType.GongSu:
                result = Lang.GetUIString(15455);
                break;
            case BuildAttributeType.SheCheng:
                result = Lang.GetUIString(15456);
                break;
            case BuildAttributeType.YiSu:
                result = Lang.GetUIString(15457);
                break;
            case BuildAttributeType.TongShuaiLi:
                result = Lang.GetUIString(15458);
                break;
            case BuildAttributeType.JianZaoHuaFei:
                result = Lang.GetUIString(15459);
                break;
            case BuildAttributeType.ChuFaFanWei:
                result = Lang.GetUIString(15460);
                break;
            case BuildAttributeType.ZuoYongFanWei:
                result = Lang.GetUIString(15462);
                break;
            case BuildAttributeType.FuJiaXiaoGuo:
                // This cast throws InvalidCastException if the building isn't a TrapAndStatueBase,
                // so only trap or statue data may reach this case. The statelogic column of the
                // impact row picked by Quality is read as a BuffType and named through
                // GetShowNameByBuffType.
                TrapAndStatueBase trapandstatueData = (TrapAndStatueBase)data;
                var impactIDToat = trapandstatueData.Impacts[trapandstatueData.Quality];
                var statelogicType =
                    TableDataManager.GetInstance().impactsTable.GetInt(impactIDToat, "statelogic");
                result = GetShowNameByBuffType((BuffType)statelogicType);
                break;
            case BuildAttributeType.ZuoYongShiJian:
                result = Lang.GetUIString(15463);
                break;
            case BuildAttributeType.ZhaoHuanWuGongJi:
                result = Lang.GetUIString(15464);
                break;
            case BuildAttributeType.ZhaoHuanWuXueLiang:
                result = Lang.GetUIString(15465);
                break;
            case BuildAttributeType.ZhaoHuanWuFangYu:
                result = Lang.GetUIString(15466);
                break;
            case BuildAttributeType.YingXiongDengJi:
                result = Lang.GetUIString(15480);
                break;
            case BuildAttributeType.YingXiongSLSX:
                result = Lang.GetUIString(15468);
                break;
            case BuildAttributeType.KeShangZhenYingXiong:
                result = Lang.GetUIString(15469);
                break;
            case BuildAttributeType.ZiYuanDianDengJi:
                result = Lang.GetUIString(15470);
                break;
            case BuildAttributeType.BaoWuDengJi:
                result = Lang.GetUIString(15471);
                break;
            case BuildAttributeType.BaoWuShuLiang:
                result = Lang.GetUIString(15472);
                break;
            case BuildAttributeType.XianJingDengJi:
                result = Lang.GetUIString(15473);
                break;
            case BuildAttributeType.XianjingBaiFangShuLiang:
                result = Lang.GetUIString(15474);
                break;
            case BuildAttributeType.QuYuKaiFang:
                result = Lang.GetUIString(15475);
                break;
            case BuildAttributeType.ZhuZhaShiBingShangXian:
                result = Lang.GetUIString(15476);
                break;
            case BuildAttributeType.XianJingXieDaiShuLiang:
                result = Lang.GetUIString(15477);
                break;
            case BuildAttributeType.RESOURCE_CAPACITY:
                result = Lang.GetUIString(11343);
                break;
            case BuildAttributeType.DiaoXiangBaiFangShuLiang:
                result = Lang.GetUIString( 15479);
                break;
            case BuildAttributeType.YuanZhuShiJianJiaCheng:
                result = Lang.GetUIString(11370);
                break;
            case BuildAttributeType.JianZaoYuanZhuCiShu:
                result = Lang.GetUIString(11371);
                break;
            case BuildAttributeType.ShenQiYuanZhuCiShu:
                result = Lang.GetUIString(11372);
                break;
            case BuildAttributeType.BingYingChanBingSuDu:
                result = Lang.GetUIString(11345);
                break;
            case BuildAttributeType.ZhandouShijianJianShao:
                result = Lang.GetUIString(15481);
                break;
        }
        return result;
    }

    public static string GetBuffNumByBuffId(int id, MapBuilding data)
    {
        var result = string.Empty;
        // Requires trap or statue data; the impact row is chosen by indexing Impacts with the
        // building's Quality, so Quality must be a valid index into that array.
        TrapAndStatueBase trapandstatueData = (TrapAndStatueBase)data;
        var impactIDToat = trapandstatueData.Impacts[trapandstatueData.Quality];
        TableInfo impactTable = TableDataManager.GetInstance().impactsTable;
        var statelogicType =
            (BuffType)impactTable.GetInt(impactIDToat, "statelogic");

        // parameter1 is the base value and valuecoffi is the gain per level; the cases below
        // combine them as base + coefficient * level.
        float parameter1 = impactTable.GetFloat(impactIDToat, "parameter1");
        float valuecoffi = impactTable.GetFloat(impactIDToat, "valuecoffi");
        string name = impactTable.GetString(impactIDToat, "name");
        switch (statelogicType)
        {
                //增生命
            case BuffType.SMSX:
                //招魂
            case BuffType.DQSM:
                //虎卷
            case BuffType.HJ:
                //攻击
            case BuffType.GJ:
                //移动速度
            case BuffType.YDSD:
                //防御减免
            case BuffType.FYJM:
                //魔抗
            case BuffType.MK:
            case BuffType.DJSJ:
                {
                    float value = 0.0f;
                    // Flags and snares take their level from Util.GetTrapAndTotemLevel, while
                    // other buildings use Util.GetBuildingLevel. For example, parameter1 10,
                    // valuecoffi 2 and level 3 give 10 + 2 * 3 = 16, shown as "16".
                    if (data.type == MapBuildingType.Flag || data.type == MapBuildingType.Snare)
                    {
                        value = parameter1 + valuecoffi * Util.GetTrapAndTotemLevel(data.dataId);
                    }
                    else
                    {
                        value = parameter1 + valuecoffi * Util.GetBuildingLevel(data.dataId);
                    }

                    // The flat buffs show the raw sum with no unit.
                    result = string.Format("{0}", value);
                }

                break;
            case BuffType.GJJG:
                {
                    float value = 0.0f;
                    if (data.type == MapBuildingType.Flag || data.type == MapBuildingType.Snare)
                    {
                        value = parameter1 + valuecoffi * Util.GetTrapAndTotemLevel(data.dataId);
                    }
                    else
                    {
                        value = parameter1 + valuecoffi * Util.GetBuildingLevel(data.dataId);
                    }

                    // The attack interval value is divided by 1000 and shown per second, so a
                    // computed 1500 becomes "1.5/s".
                    result = string.Format("{0}/s", value / 1000.0f);
                }

                break;
            case BuffType.SMSXBFB:
            case BuffType.GJBFB:
            case BuffType.FYBFB:
            case BuffType.DQSMBFB:
            case BuffType.JS:
            case BuffType.JGJSD:
            case BuffType.JSMBFB:
                {
                    float value = 0.0f;
                    if (data.type == MapBuildingType.Flag || data.type == MapBuildingType.Snare)
                    {
                        value = parameter1 + valuecoffi * Util.GetTrapAndTotemLevel(data.dataId);
                    }
                    else
                    {
                        value = parameter1 + valuecoffi * Util.GetBuildingLevel(data.dataId);
                    }

                    // Percentage buffs store fractions, so a computed 0.25 is shown as "25 %"
                    // (with a space before the sign).
                    result = string.Format("{0} %", value * 100.0f);
                }

                break;
                //攻击减缓
            case BuffType.GJJL:
            //源主时间
            case BuffType.YYSJ:
            //眩晕
            case BuffType.BD:
            //弑神潮风吹倒
            case BuffType.TZDZ:
            //弑神潮风移动
            case BuffType.TZYD:
            //弑神潮风攻击
            case BuffType.TZGJ:
                {
                    // Timed control effects ignore the level formula and show only the time
                    // column, divided by 1000 into seconds, so 2000 becomes "2s".
                    var time = impactTable.GetInt(impactIDToat, "time");
                    result = string.Format("{0}s", time / 1000.0f);
                }
                break;
            // 战斗时间减缓
            case BuffType.ZDHFSJJM:
                // This buff type and any type not listed above fall through with an empty string.
                break;
            default:
                break;
        }

        return result;
    }

    public static string GetPerCentRange(string beforenum, string afternum)
    {
        // Only beforenum is checked for a percent sign; when it has one, the last character of
        // both strings is dropped before parsing. For example, "10%" and "15%" give "5%", while
        // "3" and "7.5" give "4.5".
        if (beforenum.Contains("%"))
        {
            return (float.Parse(afternum.Remove(afternum.Length - 1)) -
                    float.Parse(beforenum.Remove(beforenum.Length - 1))) + "%";
        }

        // float.Parse throws FormatException if either value isn't a plain number, for instance
        // when only afternum carries a percent sign.
        return (float.Parse(afternum) - float.Parse(beforenum)).ToString();
    }

    /// <summary>
    /// 获取建筑属性值
    /// </summary>
    /// <param name="type"></param>
    /// <param name="data"></param>
    /// <returns></returns>
    public static string GetShowValuesByBuildData(BuildAttributeType type, MapBuilding data)
    {
        var result = string.Empty;
        // Gives the value column for the same attribute types that GetShowNameByType labels; types
        // with an empty case return an empty string, which shows a blank value.
        switch (type)
        {
            case BuildAttributeType.ShengMing:
                result = data.attackable.hp.ToString();
                break;
            case BuildAttributeType.FangYu:
                result = data.damage.guard.ToString();
                break;
            case BuildAttributeType.MoKang:
                result = data.damage.magicalDamageDec.ToString();
                break;
            case BuildAttributeType.GongJi:
                result = data.damage.baseDamage.ToString();
                break;
            case BuildAttributeType.GongSu:
                // attackInterval is divided by 1000, so 1500 is shown as "1.5".
                var gongsu = data.tower.attackInterval / 1000.0f;
                result = gongsu.ToString();
                break;
            case BuildAttributeType.SheCheng:

                break;
            case BuildAttributeType.YiSu:
                break;
            case BuildAttributeType.TongShuaiLi:
                break;
            case BuildAttributeType.JianZaoHuaFei:
                break;
            case BuildAttributeType.ChuFaFanWei:
                // ChuFaFanWei and ZuoYongFanWei both cast to TrapAndStatueBase and throw
                // InvalidCastException for any other building kind.
                TrapAndStatueBase trapandstatueData = (TrapAndStatueBase)data;
                result = trapandstatueData.TriggerRange.ToString();
                break;
            case BuildAttributeType.ZuoYongFanWei:
                TrapAndStatueBase trapandstatueDatastatueDataa = (TrapAndStatueBase)data;

                result = trapandstatueDatastatueDataa.EffectRange.ToString();
                break;
            case BuildAttributeType.FuJiaXiaoGuo:
                TrapAndStatueBase trapandstatueDatastatueDatab = (TrapAndStatueBase)data;
                var impactIDToat = trapandstatueDatastatueDatab.Impacts[trapandstatueDatastatueDatab.Quality];
                // The text comes from GetBuffNumByBuffId, which picks the same impact row by
                // Quality and applies the level formula.
                result = GetBuffNumByBuffId(0, trapandstatueDatastatueDatab);
                break;
            case BuildAttributeType.ZuoYongShiJian:
                break;
            case BuildAttributeType.ZhaoHuanWuGongJi:
                TrapAndStatueBase trapandstatueDatategatueDatac = (TrapAndStatueBase)data;
                // The trigger row's callid array holds one soldier id per quality, so Quality
                // indexes it to find the summoned unit's soldiers row.
                var trapAnasxdFGDSADATE =
                    TableDataManager.GetInstance().triggerTable.GetIntArray(
                        trapandstatueDatategatueDatac.dataId, "callid");
                var soldiersTableID = trapAnasxdFGDSADATE[trapandstatueDatategatueDatac.Quality];
                var attack = TableDataManager.GetInstance().soldiersTable.GetInt(soldiersTableID, "attack");
                var atka = TableDataManager.GetInstance().soldiersTable.GetFloat(soldiersTableID, "atka");
                // Summoned attack grows linearly from level 1 and is truncated to int. For
                // example, attack 100, atka 12.5 and Level 3 give 100 + 2 * 12.5 = 125.
                attack = (int)(attack + ((trapandstatueDatategatueDatac.Level - 1) * atka));
                result = attack.ToString();
                break;
            case BuildAttributeType.ZhaoHuanWuXueLiang:
                TrapAndStatueBase trapandstatueDataateatueDataab = (TrapAndStatueBase)data;
                var trapAASDTFD = TableDataManager.GetInstance().triggerTable.GetIntArray(
                    trapandstatueDataateatueDataab.dataId, "callid");
                var soldiersTableIDa = trapAASDTFD[trapandstatueDataateatueDataab.Quality];
                var life = TableDataManager.GetInstance().soldiersTable.GetInt(soldiersTableIDa, "life");
                var lifea = TableDataManager.GetInstance().soldiersTable.GetFloat(soldiersTableIDa, "lifea");
                // Same linear growth as summoned attack, using life and lifea.
                life = (int)(life + ((trapandstatueDataateatueDataab.Level - 1) * lifea));
                result = life.ToString();
                break;
            case BuildAttributeType.ZhaoHuanWuFangYu:
                TrapAndStatueBase trapandstatueDataateatueDataabasc = (TrapAndStatueBase)data;
                var trapAASDTFDasd = TableDataManager.GetInstance().triggerTable.GetIntArray(
                    trapandstatueDataateatueDataabasc.dataId, "callid");
                var soldiersTableIDasda = trapAASDTFDasd[trapandstatueDataateatueDataabasc.Quality];
                var defense =
                    TableDataManager.GetInstance().soldiersTable.GetInt(soldiersTableIDasda, "defense");
                var defa = TableDataManager.GetInstance().soldiersTable.GetFloat(soldiersTableIDasda, "defa");
                // Same linear growth again, using defense and defa.
                defense = (int)(defense + ((trapandstatueDataateatueDataabasc.Level - 1) * defa));
                result = defense.ToString();
                break;
            case BuildAttributeType.YingXiongDengJi:


                // Reads the heroexplimit column of the buildings table for this building's dataId,
                // not a value from the live building object.
                var resultheroKongeldasd =
                    TableDataManager.GetInstance().buildingsTable.GetInt(data.dataId, "heroexplimit");


                result = resultheroKongeldasd.ToString();
                break;
            case BuildAttributeType.YingXiongSLSX:


                result = data.Heroamounts.ToString();
                break;
            case BuildAttributeType.KeShangZhenYingXiong:
                result = data.Heroslots.ToString();
                break;
            case BuildAttributeType.ZiYuanDianDengJi:

                // Several attribute types reuse the heroslots and heroamounts array columns and
                // pick element 0 or 1, so those columns must hold at least two entries for the
                // types that read index 1.
                result = TableDataManager.GetInstance().buildingsTable.GetIntArray(
                    data.dataId, "heroslots")[0].ToString();
                break;
            case BuildAttributeType.BaoWuDengJi:
                result = TableDataManager.GetInstance().buildingsTable.GetIntArray(
                    data.dataId, "heroamounts")[1].ToString();
                break;
            case BuildAttributeType.BaoWuShuLiang:
                result = data.Heroslots.ToString();
                break;
            case BuildAttributeType.XianJingDengJi:
                result = data.LevelNum.ToString();
                break;
            case BuildAttributeType.XianjingBaiFangShuLiang:
                result = TableDataManager.GetInstance().buildingsTable.GetIntArray(
                    data.dataId, "heroslots")[0].ToString();
                break;
            case BuildAttributeType.DiaoXiangBaiFangShuLiang:
                result = TableDataManager.GetInstance().buildingsTable.GetIntArray(
                    data.dataId, "heroslots")[1].ToString();
                break;
            case BuildAttributeType.QuYuKaiFang:


                var levela = data.LevelNum;
                // Walks every explore row in the order GetIDList returns and keeps the index of
                // the last row whose reqradar is at or below the building level. For example, with
                // reqradar values 1, 3 and 5 and level 4, rows 0 and 1 qualify and the result is
                // "1". If no row qualifies the result stays empty.
                List<int> diclista = TableDataManager.GetInstance().exploreTable.GetIDList();
                for (int ia = 0; ia < diclista.Count; ia++)
                {
                    var dataVaserax =
                        TableDataManager.GetInstance().exploreTable.GetInt(diclista[ia], "reqradar");
                    if (dataVaserax <= levela)
                    {
                        result = ia.ToString();
                    }
                }

                break;
            case BuildAttributeType.ZhuZhaShiBingShangXian:
                result = data.Heroslots.ToString();
                break;
            case BuildAttributeType.XianJingXieDaiShuLiang:
                result = data.Heroamounts.ToString();
                break;
            case BuildAttributeType.RESOURCE_CAPACITY:
                result = data.Heroamounts.ToString();
                break;
            case BuildAttributeType.YuanZhuShiJianJiaCheng:
                result = TableDataManager.GetInstance().buildingsTable.GetIntArray(
                    data.dataId, "heroslots")[0].ToString();
                break;
            case BuildAttributeType.JianZaoYuanZhuCiShu:
                result = TableDataManager.GetInstance().buildingsTable.GetIntArray(
                    data.dataId, "heroamounts")[0].ToString();
                break;
            case BuildAttributeType.ShenQiYuanZhuCiShu:

                result = TableDataManager.GetInstance().buildingsTable.GetIntArray(
                    data.dataId, "heroamounts")[1].ToString();
                break;
            case BuildAttributeType.BingYingChanBingSuDu:
                // Averages the pointspeed array and scales it by 1000, truncating to int. For
                // example, [0.5, 1.0] averages to 0.75 and is shown as "750".
                var inSD = TableDataManager.GetInstance().buildingsTable.GetFloatArray(data.dataId, "pointspeed");
                var result100ASD = 0.0f;
                for (int i = 0; i < inSD.Length; i++)
                {
                    result100ASD += inSD[i];
                }

                result = (int) ((result100ASD/inSD.Length)*1000.0f) + "";
                break;
            case BuildAttributeType.ZhandouShijianJianShao:
                var resultheroKonge =
                    TableDataManager.GetInstance().buildingsTable.GetInt(data.dataId, "heroexplimit");

                // The heroexplimit value is read as thousandths and shown as a percentage, so 150
                // becomes "15%".
                float resultheroKongefSSSS = resultheroKonge/1000.0f*100.0f;
                result = resultheroKongefSSSS + "%";
                break;
        }
        return result;
    }

    public static string GetMoneyType(int num, bool t)
    {
        // true renders the abbreviated amount in red and false in white; the amount goes through
        // ConvertInt either way.
        if (t)
        {
            return string.Format("<color=#ff0000>{0}</color>", ConvertInt(num));
        }

        return string.Format("<color=#ffffff>{0}</color>", ConvertInt(num));
    }

    public static string GetStrRsBuildingBgNameOnType(int producetype)
    {
        string result = string.Empty;
        // Resource production types 1 to 4 select a frame sprite; any other value gives an empty
        // string.
        switch (producetype)
        {
            case 1:
                result = "frame_gold";

                break;
            case 2:
                result = "frame_wood";

                break;
            case 3:
                result = "frame_stone";

                break;
            case 4:
                result = "frame_obsidian";

                break;
            default:
                break;
        }
        return result;
    }

    public static string GetShowNameByBuffType(BuffType type)
    {
        string result = string.Empty;
        // The text id is 15400 plus the enum's integer value, so a BuffType whose value is 3 reads
        // text 15403. Any new BuffType needs a matching entry at that offset.
        result = Lang.GetUIString(15400 + (int)(type));

        return result;
    }

    public static string GetFamilyNews(int pNewsID, string pNews_param)
    {
        var result = string.Empty;

        TableInfo table_family_news = TableDataManager.GetInstance().family_newsTable;

        // The message row is used as a string.Format pattern, and pNews_param supplies its
        // arguments separated by '#'.
        string message = table_family_news.GetString(pNewsID, "message");
        string[] parameters = pNews_param.Split('#');

        // The parameter column gives a kind for each argument: 1 keeps the raw text, 2 replaces it
        // with the family_position of the family_people row, and 3 replaces it with the tech_name
        // of technology row id * 100 + 1, so an argument "5" reads row 501.
        int[] pArameter = table_family_news.GetIntArray(pNewsID, "parameter");

        // Formatting happens only when the number of '#' parts matches the number of kinds;
        // otherwise a fixed error text is returned. An argument handled as kind 2 or 3 that isn't
        // an integer makes int.Parse throw.
        if (parameters.Length == pArameter.Length)
        {
            string[] finalParamroms = new string[pArameter.Length];
            for (int i = 0; i < pArameter.Length; i++)
            {
                if (pArameter[i] == 1)
                {
                    parameters[i] = parameters[i];
                }

                if (pArameter[i] == 2)
                {
                    parameters[i] =
                        TableDataManager.GetInstance()
                            .family_peopleTable.GetString(int.Parse(parameters[i]), "family_position");
                }

                if (pArameter[i] == 3)
                {
                    parameters[i] =
                        TableDataManager.GetInstance()
                            .family_technologyTable.GetString(int.Parse(parameters[i]) * 100 + 1, "tech_name");
                }
            }

            result = string.Format(message, parameters);
        }
        else
        {
            result = "Wrong Parameter Num.";
        }

        return result;
    }

    public static void OnBuyDiamondCheck(bool tempb)
    {
        // Callback for the select message box: only a confirm (true) opens the recharge panel, on
        // the diamond tab.
        if (tempb)
        {
            GoToBuyDiamond(RechargeTabType.ZS);
        }
    }

    public static void ShowIfGoToBuyDiamondMessageBox(string content, string okString = "", string cancelString = "")
    {
        // On an audit server the prompt is never shown, so no purchase path opens from here.
        if (GlobalConfig.GetInstance().IsAuditServer > 0)
        {
            return;
        }

        MessageBoxManager.GetInstance()
            .ShowMessageBoxSelect(content, UIHellper.OnBuyDiamondCheck, okString, cancelString);
    }

    public static void GoToBuyDiamond(RechargeTabType pType = RechargeTabType.ZS)
    {
        // The canvas is built only once; pType is applied only at that point, so a later call with
        // a different tab opens the canvas on the tab it already has.
        if (mRechargeCanvas == null)
        {
            var prefab = Util.LoadResource<RechargeCanvas>("Prefab/Control/RechargeCanvas");
            mRechargeCanvas = GameObject.Instantiate(prefab);
            mRechargeCanvas.transform.localPosition = Vector3.zero;
            mRechargeCanvas.transform.localScale = Vector3.one;
            mRechargeCanvas.transform.localRotation = Quaternion.identity;
            mRechargeCanvas.GetComponent<RechargeCanvas>().mCurTabType = pType;
        }
        
        // Closing an open panel before OpenPanel makes every call go through a fresh open, even
        // when the panel is already showing.
        if (mRechargeCanvas.IsShow)
        {
            mRechargeCanvas.ClosePanel();
        }

        mRechargeCanvas.OpenPanel();
    }

    public static string GetShowIconByType(BuildAttributeType type, MapBuilding data)
    {
        var result = string.Empty;
        // Icon counterpart of GetShowNameByType; attribute types that aren't listed return an
        // empty sprite name.
        switch (type)
        {
            case BuildAttributeType.ShengMing:
                result = "property01";
                break;
            case BuildAttributeType.FangYu:
                result = "property03";
                break;
            case BuildAttributeType.MoKang:
                result = "property_magic-resist";
                break;
            case BuildAttributeType.GongJi:
                result = "property02";
                break;
            case BuildAttributeType.GongSu:
                result = "property06";
                break;
            case BuildAttributeType.SheCheng:
                result = "property05";
                break;
            case BuildAttributeType.YiSu:
                result = "property08";
                break;
            case BuildAttributeType.TongShuaiLi:
                result = "property04";
                break;
            case BuildAttributeType.JianZaoHuaFei:
                result = "property16";
                break;
            case BuildAttributeType.ChuFaFanWei:
                result = "property_fanwei";
                break;
            case BuildAttributeType.ZuoYongFanWei:
                result = "property_fanwei";
                break;
            case BuildAttributeType.FuJiaXiaoGuo:
                // Like the label lookup, this case requires trap or statue data and picks the
                // impact row by Quality before mapping its statelogic to an icon.
                TrapAndStatueBase trapandstatueData = (TrapAndStatueBase)data;
                var impactIDToat = trapandstatueData.Impacts[trapandstatueData.Quality];
                var statelogicType =
                    TableDataManager.GetInstance().impactsTable.GetInt(impactIDToat, "statelogic");
                result = GetBuffIconByType((BuffType) statelogicType);
                break;
            case BuildAttributeType.ZuoYongShiJian:
                result = "property_fanwei";
                break;
            case BuildAttributeType.ZhaoHuanWuGongJi:
                result = "property02";
                break;
            case BuildAttributeType.ZhaoHuanWuXueLiang:
                result = "property01";
                break;
            case BuildAttributeType.ZhaoHuanWuFangYu:
                result = "property03";
                break;
            case BuildAttributeType.YingXiongDengJi:
                result = "property_zengyi";
                break;
            case BuildAttributeType.YingXiongSLSX:
                result = "property_fanwei";
                break;
            case BuildAttributeType.KeShangZhenYingXiong:
                result = "property_fanwei";
                break;
            case BuildAttributeType.ZiYuanDianDengJi:
                result = "property_zengyi";
                break;
            case BuildAttributeType.BaoWuDengJi:
                result = "property_zengyi";

                break;
            case BuildAttributeType.BaoWuShuLiang:
                result = "property_hudun";
                break;
            case BuildAttributeType.XianJingDengJi:
                result = "property_zengyi";
                break;
            case BuildAttributeType.XianjingBaiFangShuLiang:
                result = "property_hudun";

                break;
            case BuildAttributeType.DiaoXiangBaiFangShuLiang:
                result = "property_hudun";

                break;
            case BuildAttributeType.QuYuKaiFang:
                result = "property15";
                break;
            case BuildAttributeType.ZhuZhaShiBingShangXian:
                result = "property_fanwei";

                break;
            case BuildAttributeType.XianJingXieDaiShuLiang:
                result = "property_hudun";

                break;
            case BuildAttributeType.RESOURCE_CAPACITY:
                result = "property_fanwei";

                break;
            case BuildAttributeType.YuanZhuShiJianJiaCheng:
                result = "property_zengyi";
                break;
            case BuildAttributeType.JianZaoYuanZhuCiShu:
                result = "property_jiaxue";
                break;
            case BuildAttributeType.ShenQiYuanZhuCiShu:
                result = "property_jiaxue";
                break;
            case BuildAttributeType.BingYingChanBingSuDu:
                result = "property17";
                break;
            case BuildAttributeType.ZhandouShijianJianShao:
                result = "property07";
                break;
        }
        return result;
    }

    public static string GetBuffIconByType(BuffType type)
    {
        string result = string.Empty;
        // Maps each buff type to an attribute icon; the control effects (slow, freeze, root, stun
        // and the three tidal wind effects) all share property_kongzhi, and a type not listed
        // returns an empty string.
        switch (type)
        {
            //增生命
            case BuffType.SMSX:
                //招魂
            case BuffType.DQSM:
                result = "property_jiashengming";
                break;
            //虎卷
            case BuffType.HJ:
                result = "property03";
                break;
            //攻击
            case BuffType.GJ:
                result = "property02";
                break;
            //移动速度
            case BuffType.YDSD:
                result = "property08";
                break;
            //攻击间隔
            case BuffType.GJJG:
                result = "property06";
                break;
            //攻击减缓
            case BuffType.GJJL:
                result = "property05";
                break;
            //防御减免
            case BuffType.FYJM:
                result = "property_jianyi";
                break;
            //魔抗
            case BuffType.MK:
                result = "property_physics-resist";
                break;
            //增生命
            case BuffType.SMSXBFB:
                result = "property_jiashengming";
                break;
            //攻击
            case BuffType.GJBFB:
                result = "property02";
                break;
            //防御
            case BuffType.FYBFB:
                result = "property03";
                break;
            //招魂
            case BuffType.DQSMBFB:
                result = "property_jiashengming";
                break;
            //减速
            case BuffType.JS:
                result = "property_kongzhi";
                break;
            //攻击减速
            case BuffType.JGJSD:
                result = "property_kongzhi";
                break;
            //减生命
            case BuffType.JSMBFB:
                result = "property_jiashengming";
                break;
            //冻结时间
            case BuffType.DJSJ:
                result = "property_kongzhi";
                break;
            //定身时间
            case BuffType.DSSJ:
                result = "property_kongzhi";
                break;
            //源主时间
            case BuffType.YYSJ:
                result = "property_kongzhi";
                break;
            //眩晕
            case BuffType.BD:
                result = "property_kongzhi";
                break;
            //弑神潮风吹倒
            case BuffType.TZDZ:
                result = "property_kongzhi";
                break;
            //弑神潮风移动
            case BuffType.TZYD:
                result = "property_kongzhi";
                break;
            //弑神潮风攻击
            case BuffType.TZGJ:
                result = "property_kongzhi";
                break;
        }
        return result;
    }

    static void InitType()
    {
        // Dictionary.Add throws on a duplicate key, so this must run only once per dictionary;
        // GetTypeArr makes sure of that by calling it only while the field is still null.
        mTypeDic.Add(MapBuildingCreateableType.JianTa, new int[] { 1, 2, 3, 4, 5 });
        mTypeDic.Add(MapBuildingCreateableType.TuShiChe, new int[] { 1, 2, 3, 4, 5 });
        mTypeDic.Add(MapBuildingCreateableType.JuNuTa, new int[] { 1, 2, 3, 4, 5 });
        mTypeDic.Add(MapBuildingCreateableType.ShanDianTa, new int[] { 1, 2, 3, 4, 5 });
        mTypeDic.Add(MapBuildingCreateableType.FaShiTa, new int[] { 1, 2, 3, 4, 5 });
        mTypeDic.Add(MapBuildingCreateableType.BingTa, new int[] { 1, 2, 3, 4, 5 });
        mTypeDic.Add(MapBuildingCreateableType.HUOYANTA, new int[] { 1, 2, 3, 4, 5 });

        mTypeDic.Add(MapBuildingCreateableType.BingYing, new int[] { 1, 2, 3, 26, 33 });
        mTypeDic.Add(MapBuildingCreateableType.QiShiDaTing, new int[] { 1, 2, 3, 18, 19, 34 });
        mTypeDic.Add(MapBuildingCreateableType.TieJiangPu, new int[] { 1, 2, 3, 24, 29 });
        mTypeDic.Add(MapBuildingCreateableType.NeiZhengDaTing, new int[] { 1, 2, 3, 20 });
        mTypeDic.Add(MapBuildingCreateableType.HuiTuShi, new int[] { 1, 2, 3, 25 });
        mTypeDic.Add(MapBuildingCreateableType.XueShiTa, new int[] { 1, 2, 3, 21, 22 });

        mTypeDic.Add(MapBuildingCreateableType.TanXianXueHui, new int[] {1,2,3});
        mTypeDic.Add(MapBuildingCreateableType.ZhuJidi,new int[]{1,2,3});
        mTypeDic.Add(MapBuildingCreateableType.JiuGuan, new int[] { 1, 2, 3 });
        mTypeDic.Add(MapBuildingCreateableType.LongXue,new int[]{1,2,3});
        mTypeDic.Add(MapBuildingCreateableType.CONSORTIA_HALL, new int[] { 1, 2, 3 , 30, 31, 32});

        mTypeDic.Add(MapBuildingCreateableType.DiLeiXianJing, new int[] { 4, 10, 11 });
        mTypeDic.Add(MapBuildingCreateableType.DingShenXianJing, new int[] { 4, 10, 11, 12 });
        mTypeDic.Add(MapBuildingCreateableType.ChaoFengXianJing, new int[] { 1, 2, 3, 10, 11 });
        mTypeDic.Add(MapBuildingCreateableType.ZhaoHuanXianJing, new int[] { 10, 14, 15, 16 });
        mTypeDic.Add(MapBuildingCreateableType.DEBUFF_XIANJING, new int[] { 10, 11, 12 });

        mTypeDic.Add(MapBuildingCreateableType.GongJiDiaoXiang, new int[] { 1, 2, 3, 11, 12 });
        mTypeDic.Add(MapBuildingCreateableType.WULI_FANGYU_DiaoXiang, new int[] { 1, 2, 3, 11, 12 });
        mTypeDic.Add(MapBuildingCreateableType.MOFA_FANGYU_Diaoxiang, new int[] { 1, 2, 3, 11, 12 });
        mTypeDic.Add(MapBuildingCreateableType.ShengMingDiaoxiang, new int[] { 1, 2, 3, 11, 12 });
        mTypeDic.Add(MapBuildingCreateableType.HuiFuDiaoxiang, new int[] { 1, 2, 3, 11, 12 });

        mTypeDic.Add(MapBuildingCreateableType.EXCHEQUER, new int[] { 1, 2, 3, 28 });
        mTypeDic.Add(MapBuildingCreateableType.TIMBER_LIBRARY, new int[] { 1, 2, 3, 28 });
        mTypeDic.Add(MapBuildingCreateableType.STONE_STOREHOUSE, new int[] { 1, 2, 3, 28 });
        mTypeDic.Add(MapBuildingCreateableType.CRYSTAL_LIBRARY, new int[] { 1, 2, 3, 28 });
    }

    public static int[] GetTypeArr(MapBuildingCreateableType type)
    {
        // The map is created and filled on first use, so callers need no setup call first.
        if (mTypeDic == null)
        {
            mTypeDic = new Dictionary<MapBuildingCreateableType, int[]>();
            InitType();
        }


        if (mTypeDic.ContainsKey(type))
        {
            // The cached array itself is returned, so a caller that writes into it changes the
            // result of every later lookup for that type.
            return mTypeDic[type];
        }
        else
        {
            // A type with no entry gets a new empty array instead of null, so callers can loop
            // over the result without a null check.
            return new int[]{};
        }
    }

    public static void SetClickTip(GameObject go, string name, string remark)
    {
        // Adds the tip component only when the object lacks one, so repeated calls reuse the
        // existing controller.
        if (go.GetComponent<GeneralTipController>() == null)
        {
            go.AddComponent<GeneralTipController>();
        }

        // SetTips takes the remark first and the name second.
        go.GetComponent<GeneralTipController>().SetTips(remark, name);
    }

    public static void SetClickTip(GameObject go, TipTypes pType, int dataid)
    {
        if (go.GetComponent<GeneralTipController>() == null)
        {
            go.AddComponent<GeneralTipController>();
        }

        var tipObj = go.GetComponent<GeneralTipController>();

        var outName = string.Empty;
        var outRemarks = string.Empty;
        switch (pType)
        {
            case TipTypes.Item:
                outName = ItemManager.GetInstance().GetSpecialItem(dataid).name;
                outRemarks = ItemManager.GetInstance().GetSpecialItem(dataid).remarks;
                break;
            case TipTypes.Chancel:
                outName = TableDataManager.GetInstance().jiangyinTable.GetString(dataid, "jiangyin_name");
                outRemarks = TableDataManager.GetInstance().jiangyinTable.GetString(dataid, "jiangyin_remarks");
                break;
            case TipTypes.Hero:
                outName = TableDataManager.GetInstance().heroesTable.GetString(dataid, "name");
                outRemarks = TableDataManager.GetInstance().heroesTable.GetString(dataid, "represent");
                break;
            case TipTypes.Resource:
                outName = TableDataManager.GetInstance().resource.GetString(dataid, "name");
                outRemarks = TableDataManager.GetInstance().resource.GetString(dataid, "application");
                break;
            case TipTypes.Treasure:
                // Treasure ids carry a variant in the last two digits: the row is dataid with
                // those digits zeroed, and the remark is the array entry at dataid % 100. For
                // example, 30205 reads row 30200 and remark index 5.
                outName = TableDataManager.GetInstance().treasureTable.GetString((dataid / 100 * 100), "name");
                outRemarks =
                    TableDataManager.GetInstance()
                        .treasureTable.GetStringArray((dataid / 100 * 100), "remarks")[dataid % 100];
                break;
            case TipTypes.Trigger:
                // Trigger tips use the same row rounding, but their name and description don't
                // depend on the last two digits.
                outName = TableDataManager.GetInstance().triggerTable.GetString((dataid / 100 * 100), "name");
                outRemarks = TableDataManager.GetInstance().triggerTable.GetString((dataid / 100 * 100), "represent");
                break;
        }

        go.GetComponent<GeneralTipController>().SetTips(outRemarks, outName);
    }

    public static string ConvertInt(long src)
    {
        string result = string.Empty;
        // Builds a short label with one decimal digit and a K, M, B or T suffix; each larger unit
        // recomputes and replaces the shorter label. For example, 1234 gives "1.2K"; 1234567 first
        // gives "1.2K.5K" at the K step and is then replaced by "1.2M". The recursion works on the
        // scaled quotient, so the part before the point is abbreviated as well.
        if (System.Math.Abs(src) < 1000L)
        {
            // Values under 1000 in magnitude are returned as plain digits; a negative value keeps
            // its minus sign, so -1500 gives "-1.5K".
            result = src.ToString();
        }
        else
        {
            result = src.ToString().Substring(src.ToString().Length - 3, 1);
        }


        // Integer division truncates toward zero, so this branch applies once the magnitude
        // reaches 1000.
        var a1 = src/1000L;
        if (System.Math.Abs(a1) > 0L)
        {
            result = ConvertInt(a1) + "." + src.ToString().Substring(src.ToString().Length - 3, 1) + "K";
        }

        var a2 = src/1000000L;
        if (System.Math.Abs(a2) > 0L)
        {
            result = ConvertInt(a2) + "." + src.ToString().Substring(src.ToString().Length - 6, 1) + "M";
        }

        var a3 = src/1000000000L;
        if (System.Math.Abs(a3) > 0L)
        {
            result = ConvertInt(a3) + "." + src.ToString().Substring(src.ToString().Length - 9, 1) + "B";
        }

        // The T branch replaces the label once the magnitude reaches 100000000000 and reads its
        // decimal digit from the same position as the B branch.
        var a4 = src/100000000000L;
        if (System.Math.Abs(a4) > 0L)
        {
            result = ConvertInt(a4) + "." + src.ToString().Substring(src.ToString().Length - 9, 1) + "T";
        }

        return result;
    }

    public static long GetLongGuid(string shortGuide)
    {
        // Sixteen hex digits, laid out as three fields of 4, 4 and 8 digits, are filled from the
        // three '#'-separated parts of the short id.
        string pString = "0000000000000000";
        char[] chararr = pString.ToCharArray();
        // The input needs at least two '#' separators; with fewer parts, indexing tempstrarr[1] or
        // tempstrarr[2] throws IndexOutOfRangeException.
        string[] tempstrarr = shortGuide.Split('#');

        // Each part is right-aligned in its field by copying from its last character backwards;
        // leading digits beyond the field width are dropped and unused positions keep '0'. For
        // example, "1#2A#FF" becomes "0001002A000000FF".
        for (int i = 0; i < 4; i++)
        {
            if (i < tempstrarr[0].Length)
            {
                chararr[3 - i] = tempstrarr[0][(tempstrarr[0].Length - 1) - i];
            }
        }

        for (int i = 0; i < 4; i++)
        {
            if (i < tempstrarr[1].Length)
            {
                chararr[7 - i] = tempstrarr[1][(tempstrarr[1].Length - 1) - i];
            }
        }

        for (int i = 0; i < 8; i++)
        {
            if (i < tempstrarr[2].Length)
            {
                chararr[15 - i] = tempstrarr[2][(tempstrarr[2].Length - 1) - i];
            }
        }


        var bString = string.Empty;
        for (int i = 0; i < chararr.Length; i++)
        {
            bString += chararr[i].ToString();
        }


        // The digits are read as base 16; a non-hex character throws FormatException, and a value
        // whose top digit is 8 or more comes out negative because the result is a signed long.
        long value6 = System.Convert.ToInt64(bString, 16);

        return value6;
    }

    /// <summary>
    /// 将所有的东西全部显示为getObj对象
    /// item,hero为对应dataID,其他的为表一的Id或者part
    /// </summary>
    /// <param name="getLists"></param>
    /// <returns></returns>
    public static Queue<GetObj> GetDataQueue(params object[] getLists)
    {
        // Each argument is matched by exact runtime type to one of seven message list types, and
        // an argument of the same type later in the list replaces an earlier one. A null argument
        // makes GetType throw NullReferenceException, and an argument of any other type is
        // ignored.
        var result = new Queue<GetObj>();

        List<msg_item> itemList = new List<msg_item>();
        List<msg_Heros> heroList = new List<msg_Heros>();
        List<msg_treasure> treasureList = new List<msg_treasure>();
        List<msg_TrapTotem> tTList = new List<msg_TrapTotem>();
        List<msg_RewardRes> rewardRes = new List<msg_RewardRes>();
        List<NetProto.msg_Captain> heroTrial = new List<msg_Captain>();
        List<msg_coc_seal> jiangyinList=new List<msg_coc_seal>();
        for (int i = 0; i < getLists.Length; i++)
        {
            if (getLists[i].GetType() == itemList.GetType())
            {
                itemList = (List<msg_item>) getLists[i];
            }if (getLists[i].GetType() == heroList.GetType())
            {
                heroList = (List<msg_Heros>) getLists[i];
            }if (getLists[i].GetType() == treasureList.GetType())
            {
                treasureList = (List<msg_treasure>) getLists[i];
            }
            if (getLists[i].GetType() == tTList.GetType())
            {
                tTList = (List<msg_TrapTotem>) getLists[i];
            }
            if (getLists[i].GetType() == rewardRes.GetType())
            {
                rewardRes = (List<msg_RewardRes>) getLists[i];
            }
            if (getLists[i].GetType() == heroTrial.GetType())
            {
                heroTrial = (List<msg_Captain>) getLists[i];
            }
            if (getLists[i].GetType() == jiangyinList.GetType())
            {
                jiangyinList = (List<msg_coc_seal>) getLists[i];
            }
        }



        // Groups are enqueued in a fixed order: items, heroes, treasures, triggers, resources,
        // captains, then seals. Within a group, entries with the same key are merged into one
        // GetObj whose num is summed.
        if (itemList != null && itemList.Count > 0)
        {
            Dictionary<int, GetObj> tdic = new Dictionary<int, GetObj>();
            var tempcout = itemList.Count;
            var itemtable = TableDataManager.GetInstance().itemsTable;
            for (int i = 0; i < tempcout; i++)
            {
                GetObj o = new GetObj();

                var tempitemtableIndex = itemList[i].itemid;
                o.type = GetObjType.Item;

                if (tdic.ContainsKey(tempitemtableIndex))
                {
                    // Item counts are cast to int before being added to the merged entry.
                    tdic[tempitemtableIndex].num += (int) itemList[i].count;
                }
                else
                {
                    o.num = (int) itemList[i].count;
                    o.dataID = itemList[i].itemid;
                    o.name = itemtable.GetString(tempitemtableIndex, "name");
                    o.Icon = itemtable.GetString(tempitemtableIndex, "icon");
                    o.grade = itemtable.GetInt(tempitemtableIndex, "quality");
                    tdic.Add(tempitemtableIndex, o);
                }
            }

            var cvb = tdic.GetEnumerator();

            while (cvb.MoveNext())
            {
                result.Enqueue(cvb.Current.Value);
            }

            tdic.Clear();
        }

        if (heroList != null && heroList.Count > 0)
        {
            Dictionary<int, GetObj> tdic = new Dictionary<int, GetObj>();
            var tempcout = heroList.Count;
            var herotable = TableDataManager.GetInstance().heroesTable;
            for (int i = 0; i < tempcout; i++)
            {
                GetObj o = new GetObj();
                o.type = GetObjType.Hero;
                // The merge key is the hero's full dataid, while the displayed row is that id
                // rounded down to a multiple of 100 plus 1. For example, 10305 shows row 10301,
                // but 10305 and 10307 stay separate entries.
                var tempherotableIndex = (int) heroList[i].dataid;
                if (tdic.ContainsKey(tempherotableIndex))
                {
                    tdic[tempherotableIndex].num += 1;
                }
                else
                {
                    o.num = 1;
                    o.dataID = (tempherotableIndex/100*100) + 1;
                    o.name = herotable.GetString(o.dataID, "name");
                    o.Icon = herotable.GetString(o.dataID, "fighthead");
                    o.grade = herotable.GetInt(o.dataID, "grade");
                    tdic.Add(tempherotableIndex, o);
                }
            }

            var cvb = tdic.GetEnumerator();

            while (cvb.MoveNext())
            {
                result.Enqueue(cvb.Current.Value);
            }

            tdic.Clear();
        }

        if (treasureList != null && treasureList.Count > 0)
        {
            Dictionary<int, GetObj> tdic = new Dictionary<int, GetObj>();
            var tempcout = treasureList.Count;
            var treasureTable = TableDataManager.GetInstance().treasureTable;
            for (int i = 0; i < tempcout; i++)
            {
                GetObj o = new GetObj();
                o.type = GetObjType.Treasure;

                // Treasure entries count one per message and take their grade from the message's
                // qt value rather than the table; their dataID is left at its default.
                var tempInt = treasureList[i].treasureid;
                if (tdic.ContainsKey(tempInt))
                {
                    tdic[tempInt].num++;
                    continue;
                }
                o.name = treasureTable.GetString(tempInt, "name");
                o.Icon = treasureTable.GetString(tempInt, "icon");
                o.grade = treasureList[i].qt;
                o.num = 1;
                tdic.Add(tempInt, o);
            }

            var cvb = tdic.GetEnumerator();

            while (cvb.MoveNext())
            {
                result.Enqueue(cvb.Current.Value);
            }

            tdic.Clear();
        }


        if (tTList != null && tTList.Count > 0)
        {
            Dictionary<int, GetObj> tdic = new Dictionary<int, GetObj>();
            var tempcout = tTList.Count;
            var tTListTable = TableDataManager.GetInstance().triggerTable;
            for (int i = 0; i < tempcout; i++)
            {
                GetObj o = new GetObj();
                o.type = GetObjType.Trigger;
                // Trigger entries count one per message and use the listpic column as their icon,
                // with the grade from the message's quality.
                var tempInt = (int) tTList[i].data_id;

                if (tdic.ContainsKey(tempInt))
                {
                    tdic[tempInt].num++;
                }
                else
                {
                    o.name = tTListTable.GetString(tempInt, "name");
                    o.Icon = tTListTable.GetString(tempInt, "listpic");
                    o.grade = (int) tTList[i].quality;
                    o.num = 1;
                    tdic.Add(tempInt, o);
                }
            }

            var cvb = tdic.GetEnumerator();

            while (cvb.MoveNext())
            {
                result.Enqueue(cvb.Current.Value);
            }

            tdic.Clear();
        }



        if (rewardRes != null && rewardRes.Count > 0)
        {
            Dictionary<int, GetObj> tdic = new Dictionary<int, GetObj>();
            var tempcout = rewardRes.Count;
            var tTListTable = TableDataManager.GetInstance().resource;
            PlayerManager playerManager = PlayerManager.GetInstance();

            for (int i = 0; i < tempcout; i++)
            {
                msg_RewardRes tt = rewardRes[i];
                // Resource rewards with zero or negative amounts are skipped; the rest are merged
                // by resource type, and the grade -1 marks them as having no quality.
                if (tt.res_num > 0)
                {
                    GetObj o = new GetObj();
                    o.type = GetObjType.Source;             
                    o.dataID = (int)tt.res_type;            
                    int tempInt = (int)tt.res_type;
                    if (tdic.ContainsKey(tempInt))
                    {
                        tdic[tempInt].num += (int)tt.res_num;
                    }
                    else
                    {
                        o.name = tTListTable.GetString(tempInt, "name");
                        o.Icon = tTListTable.GetString((int)tt.res_type, "icon_bg");
                        o.grade = -1;
                        o.num = (int)tt.res_num;
                        tdic.Add(o.dataID, o);
                    }
                }
			}

            var cvb = tdic.GetEnumerator();

            while (cvb.MoveNext())
            {
                result.Enqueue(cvb.Current.Value);
            }

            tdic.Clear();
        }



        if (heroTrial != null && heroTrial.Count > 0)
        {
            Dictionary<int, GetObj> tdic = new Dictionary<int, GetObj>();
            var tempcout = heroTrial.Count;
            var tTListTable = TableDataManager.GetInstance().captainTable;
            var heroTrialManager = CommanderHeroManager.GetInstance();

            for (int i = 0; i < tempcout; i++)
            {
                msg_Captain tt = heroTrial[i];

                // Null captain entries are skipped; each remaining captain counts as one, and only
                // its icon (from mailhead) and dataID are set, with no name.
                if (tt != null)
                {
                    GetObj o = new GetObj();
                    o.type = GetObjType.Captain;              
                    o.dataID = (int)tt.dataid;               
                    int tempInt = (int)tt.dataid;            
                    o.Icon = tTListTable.GetString((int)tt.dataid, "mailhead");
                    o.grade = -1;
                    o.num = 1;
                    if (tdic.ContainsKey(tempInt))
                    {
                        tdic[tempInt].num++;
                    }
                    else
                    {
                        tdic.Add(o.dataID, o);
                    }

                }
            }

            var cvb = tdic.GetEnumerator();

            while (cvb.MoveNext())
            {
                result.Enqueue(cvb.Current.Value);
            }
            tdic.Clear();
        }


        if (jiangyinList != null && jiangyinList.Count > 0)
        {
            Dictionary<int, GetObj> tdic = new Dictionary<int, GetObj>();
            var tempcout = jiangyinList.Count;
            var jiangyinTable = TableDataManager.GetInstance().jiangyinTable;
            for (int i = 0; i < tempcout; i++)
            {
                GetObj o = new GetObj();
                o.type = GetObjType.Chancel;

                // Seals are keyed by their unique id, not by data_id, so two seals of the same
                // kind show as separate entries and only a repeated uid raises num.
                var tempInt = (int)jiangyinList[i].uid;
                if (tdic.ContainsKey(tempInt))
                {
                    tdic[tempInt].num++;
                }
                else
                {
                    o.num = 1;
                    o.dataID = (int)jiangyinList[i].data_id;
                    o.name = jiangyinTable.GetString(o.dataID, "jiangyin_name");
                    o.Icon = jiangyinTable.GetString(o.dataID, "jiangyin_icon");
                    o.grade = jiangyinTable.GetInt(o.dataID, "jiangyin_quality");
                    tdic.Add(tempInt, o);
                }
            }


            var cvb = tdic.GetEnumerator();

            while (cvb.MoveNext())
            {
                result.Enqueue(cvb.Current.Value);
            }

            tdic.Clear();
        }



        return result;
    }

    /// <summary>
    /// 获取当前极限等级数值
    /// </summary>
    /// <param name="beforeArr"></param>
    /// <param name="max"></param>
    /// <returns></returns>
    public static int[] GetArrayMaxable(int[] beforeArr, int max)
    {
        // Returns a new array with each element multiplied by max, leaving the input unchanged;
        // for example, [2, 3] with max 5 gives [10, 15].
        int[] result = new int[beforeArr.Length];
        for (int i = 0; i < result.Length; i++)
        {
            result[i] = beforeArr[i]*max;
        }

        return result;
    }

    public static Atlas GetAtlasByAtlasEnum(AtlasEnum pEnum)
    {
        Atlas v_resultAtlas=null;

        // The resource path is "Atlas/" followed by the enum member's name, so each AtlasEnum
        // member needs a prefab of the same name holding an Atlas component.
        v_resultAtlas =
             Util.LoadResource<GameObject>("Atlas/" + pEnum.ToString()).GetComponent<Atlas>();
        return v_resultAtlas;
    }

    public static bool SendC2g_shop_buy_goods(int pShopID, int pGoodsID, int pGoodsNum, int pGoodsType = 0)
    {
        bool v_result = true;
        // Goods type 103 needs a TieJiangPu building (its id must not be 0) and type 101 needs a
        // bachelor tower; if the one required is missing, a centred alert is shown and no request
        // is sent.
        if (pGoodsType == 103)
        {
            if (Singleton<PlayerData>.GetInstance().GetTieJiangPuBuildingID() == 0)
            {
                v_result = false;
                MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(17331), MessageAlertType.CENTRE);
            }
        }
        if (pGoodsType == 101)
        {
            if (Singleton<PlayerData>.GetInstance().GetBachelorTowerID() == 0)
            {
                v_result = false;
                MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(17332), MessageAlertType.CENTRE);
            }
        }
        if(v_result)
        {
            // The ids and count are cast to uint, so negative inputs wrap to large unsigned values
            // in the message.
            msg_c2g_shop_buy_goods msg = new msg_c2g_shop_buy_goods();
            msg.charguid = PlayerManager.GetInstance().Guid;
            msg.shop_id = (uint)pShopID;
            msg.goods_id = (uint)pGoodsID;
            msg.goods_num = (uint)pGoodsNum;
            // Sent with message code 11701; the return value only says whether the request went
            // out, not whether the purchase succeeded.
            NetController.Send(11701, msg, true);
        }
        return v_result;
    }

    public static void SetTextOutlineAndShadow(GameObject pGo, string pString)
    {
        // In Unity UI, Outline derives from Shadow, so GetComponents<Shadow> also returns the
        // Outline. The loop takes the first entry of a different type as the shadow, or the first
        // entry of any kind when there is no Outline.
        Outline v_Outline = pGo.GetComponent<Outline>();
        var shadows = pGo.GetComponents<Shadow>();
        Shadow v_Shadow = null;

        for (var i = 0; i < shadows.Length; i++)
        {
            if (v_Outline == null || shadows[i].GetType() != v_Outline.GetType())
            {
                v_Shadow = shadows[i];
                break;
            }
        }

        
        
        string v_OutlineColor = string.Empty;
        string v_OutlineXP = string.Empty;
        string v_OutlineyP = string.Empty;
        string v_ShadowColor = string.Empty;
        string v_ShadowXP = string.Empty;
        string v_ShadowyP = string.Empty;

        // The style prefix looks like "[#oc=RRGGBBAA#ox=1#oy=-1#sc=...#sx=...#sy=...]": oc, ox and
        // oy set the outline, and sc, sx and sy set the shadow. The string must contain ']' after
        // the prefix, or Substring throws. pString is only read here, so the prefix is not removed
        // from the text.
        if (pString.Length > 2 && pString.Substring(0, 2) == "[#")
        {
            
            int pEndIndex = pString.IndexOf("]");
            string[] v_Para = pString.Substring(2, pEndIndex - 2).Split('#');

            foreach (var s in v_Para)
            {
                // A pair without '=' makes param[1] throw IndexOutOfRangeException, even for a key
                // that isn't recognised.
                string[] param = s.Split('=');
                if (param[0] == "oc")
                {
                    v_OutlineColor = param[1];
                }
                else if (param[0] == "ox")
                {
                    v_OutlineXP = param[1];
                }
                else if (param[0] == "oy")
                {
                    v_OutlineyP = param[1];
                }
                else if (param[0] == "sc")
                {
                    v_ShadowColor = param[1];
                }
                else if (param[0] == "sx")
                {
                    v_ShadowXP = param[1];
                }
                else if (param[0] == "sy")
                {
                    v_ShadowyP = param[1];
                }
            }

        }


        // A colour of "&" or a missing colour leaves that effect unchanged; otherwise the colour
        // must have eight hex digits, each pair scaled from 0 to 255 down to 0 to 1.
        if (v_Outline != null && v_OutlineColor != "&" && !string.IsNullOrEmpty(v_OutlineColor))
        {
            string huifu = v_OutlineColor;
            var currentColor = v_Outline.effectColor;
            currentColor.r = System.Convert.ToInt32(huifu.Substring(0, 2), 16)*1.0f/255;
            currentColor.g = System.Convert.ToInt32(huifu.Substring(2, 2), 16)*1.0f/255;
            currentColor.b = System.Convert.ToInt32(huifu.Substring(4, 2), 16)*1.0f/255;
            currentColor.a = System.Convert.ToInt32(huifu.Substring(6, 2), 16)*1.0f/255;
            v_Outline.effectColor = currentColor;

            var currentX = v_Outline.effectDistance;
            // The offsets are parsed only when a colour was given, so a prefix with oc but without
            // ox or oy makes float.Parse throw on the empty string.
            currentX.x = float.Parse(v_OutlineXP);
            currentX.y = float.Parse(v_OutlineyP);
            v_Outline.effectDistance = currentX;
        }

        // Uses the same rules as the outline block, applied to the shadow found by the loop above
        // with the sc, sx and sy values.
        if (v_Shadow != null && v_ShadowColor != "&" && !string.IsNullOrEmpty(v_ShadowColor))
        {
            string huifu = v_ShadowColor;

            var currentColor1 = v_Shadow.effectColor;
            currentColor1.r = System.Convert.ToInt32(huifu.Substring(0, 2), 16)*1.0f/255;
            currentColor1.g = System.Convert.ToInt32(huifu.Substring(2, 2), 16)*1.0f/255;
            currentColor1.b = System.Convert.ToInt32(huifu.Substring(4, 2), 16)*1.0f/255;
            currentColor1.a = System.Convert.ToInt32(huifu.Substring(6, 2), 16)*1.0f/255;
            v_Shadow.effectColor = currentColor1;

            var currentX1 = v_Shadow.effectDistance;
            currentX1.x = float.Parse(v_ShadowXP);
            currentX1.y = float.Parse(v_ShadowyP);
            v_Shadow.effectDistance = currentX1;
        }
    }
}
