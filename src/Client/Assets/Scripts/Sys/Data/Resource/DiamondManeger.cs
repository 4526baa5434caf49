/*
 * Converts a resource shortfall into a diamond price using a piecewise-linear table. The
 * constructor caches each row's range, base price and rate for seven resource kinds as parallel
 * arrays. GetIndex finds the row whose range holds the amount, and GetNeedDiamondOneSource prices
 * from that row. GetNeedDiamondMultipleSources prices only what the player lacks and adds up each
 * resource's price.
 */
using System.Collections.Generic;

using UnityEngine;

using Common.Base;

public class DiamondManeger : Singleton<DiamondManeger>
{
    /// <summary>
    /// Index i in every array refers to table row ids[i]. min and max bound the amount range, Value
    /// is the diamond price at min, and trans is the amount per extra diamond.
    /// </summary>
    private long[] goldmin;
    private long[] goldmax;
    private float[] goldValue;

    private long[] woodmin;
    private long[] woodmax;
    private float[] woodValue;

    private long[] crystalmin;
    private long[] crystalmax;
    private float[] crystalValue;

    private long[] timemin;
    private long[] timemax;
    private float[] timeValue;

    private long[] stonemin;
    private long[] stonemax;
    private float[] stoneValue;

    private long[] advicesmin;
    private long[] advicesmax;
    private float[] advicesValue;

    private long[] markmin;
    private long[] markmax;
    private float[] markValue;

    private float[] transgold;
    private float[] transwood;
    private float[] transcrystal;
    private float[] transtime;
    private float[] transstone;
    private float[] transAdvices;
    private float[] transmark;

    public DiamondManeger()
    {
        // The table is read once, when the singleton is built.
        List<int> ids = Singleton<TableDataManager>.GetInstance().diamond.GetIDList();


        int length = ids.Count;
        goldmin = new long[length];
        goldmax = new long[length];
        goldValue = new float[length];

        woodmin = new long[length];
        woodmax = new long[length];
        woodValue = new float[length];

        crystalmin = new long[length];
        crystalmax = new long[length];
        crystalValue = new float[length];

        timemin = new long[length];
        timemax = new long[length];
        timeValue = new float[length];

        stonemin = new long[length];
        stonemax = new long[length];
        stoneValue = new float[length];

        advicesmin = new long[length];
        advicesmax = new long[length];
        advicesValue = new float[length];

        markmin = new long[length];
        markmax = new long[length];
        markValue = new float[length];

        transgold = new float[length];
        transwood = new float[length];
        transcrystal = new float[length];
        transtime = new float[length];
        transstone = new float[length];
        transAdvices = new float[length];
        transmark = new float[length];

        for (int i = 0; i < length; i++)
        {
            goldmin[i] = Singleton<TableDataManager>.GetInstance().diamond.GetInt(ids[i], "goldmin");
            goldmax[i] = Singleton<TableDataManager>.GetInstance().diamond.GetInt(ids[i], "goldmax");
            goldValue[i] = Singleton<TableDataManager>.GetInstance().diamond.GetFloat(ids[i], "goldvalue");

            woodmin[i] = Singleton<TableDataManager>.GetInstance().diamond.GetInt(ids[i], "woodmin");
            woodmax[i] = Singleton<TableDataManager>.GetInstance().diamond.GetInt(ids[i], "woodmax");
            woodValue[i] = Singleton<TableDataManager>.GetInstance().diamond.GetFloat(ids[i], "woodvalue");

            crystalmin[i] = Singleton<TableDataManager>.GetInstance().diamond.GetInt(ids[i], "crystalmin");
            crystalmax[i] = Singleton<TableDataManager>.GetInstance().diamond.GetInt(ids[i], "crystalmax");
            crystalValue[i] = Singleton<TableDataManager>.GetInstance().diamond.GetFloat(ids[i], "crystalvalue");

            timemin[i] = Singleton<TableDataManager>.GetInstance().diamond.GetInt(ids[i], "timemin");
            timemax[i] = Singleton<TableDataManager>.GetInstance().diamond.GetInt(ids[i], "timemax");
            timeValue[i] = Singleton<TableDataManager>.GetInstance().diamond.GetFloat(ids[i], "timevalue");

            stonemin[i] = Singleton<TableDataManager>.GetInstance().diamond.GetInt(ids[i], "stonemin");
            stonemax[i] = Singleton<TableDataManager>.GetInstance().diamond.GetInt(ids[i], "stonemax");
            stoneValue[i] = Singleton<TableDataManager>.GetInstance().diamond.GetFloat(ids[i], "stonevalue");

            // The advices arrays come from the rouleau columns.
            advicesmin[i] = Singleton<TableDataManager>.GetInstance().diamond.GetInt(ids[i], "rouleaumin");
            advicesmax[i] = Singleton<TableDataManager>.GetInstance().diamond.GetInt(ids[i], "rouleaumax");
            advicesValue[i] = Singleton<TableDataManager>.GetInstance().diamond.GetFloat(ids[i], "rouleauvalue");


            markmin[i] = Singleton<TableDataManager>.GetInstance().diamond.GetInt(ids[i], "markmin");
            markmax[i] = Singleton<TableDataManager>.GetInstance().diamond.GetInt(ids[i], "markmax");
            markValue[i] = Singleton<TableDataManager>.GetInstance().diamond.GetFloat(ids[i], "markvalue");

            transgold[i] = Singleton<TableDataManager>.GetInstance().diamond.GetFloat(ids[i], "transgold");
            transwood[i] = Singleton<TableDataManager>.GetInstance().diamond.GetFloat(ids[i], "transwood");
            transcrystal[i] = Singleton<TableDataManager>.GetInstance().diamond.GetFloat(ids[i], "transcrystal");
            transtime[i] = Singleton<TableDataManager>.GetInstance().diamond.GetFloat(ids[i], "transtime");
            transstone[i] = Singleton<TableDataManager>.GetInstance().diamond.GetFloat(ids[i], "transstone");
            transAdvices[i] = Singleton<TableDataManager>.GetInstance().diamond.GetFloat(ids[i], "transrouleau");
            transmark[i] = Singleton<TableDataManager>.GetInstance().diamond.GetFloat(ids[i], "transmark");
        }
    }

    /// <summary>
    /// Price = ceil((count - min) / trans + value) for the matching row. With goldmin 1000,
    /// transgold 100, goldValue 5 and count 1550: 550/100 + 5 = 10.5, so 11. Types not listed here
    /// return 0.
    /// </summary>
    public int GetNeedDiamondOneSource(int count, SourceType type)
    {
        int needNum = 0;
        if (type == SourceType.Gold)
        {
            int index = GetIndex(count, goldmin, goldmax);
            // When count is in no range, row 0 is used and its line is extended, which can give a
            // negative offset.
            float price = (count - goldmin[index]) / transgold[index];
            needNum = Mathf.CeilToInt(price + goldValue[index]);
            return needNum;
        }
        else if (type == SourceType.Obsidian)
        {
            int index = GetIndex(count, crystalmin, crystalmax);
            float price = (count - crystalmin[index]) / transcrystal[index];
            needNum = Mathf.CeilToInt(price + crystalValue[index]);
            return needNum;
        }
        else if (type == SourceType.Time)
        {
            int index = GetIndex(count, timemin, timemax);
            float price = (count - timemin[index]) / transtime[index];
            needNum = Mathf.CeilToInt(price + timeValue[index]);
            return needNum;
        }
        else if (type == SourceType.Wood)
        {
            int index = GetIndex(count, woodmin, woodmax);
            float price = (count - woodmin[index]) / transwood[index];
            needNum = Mathf.CeilToInt(price + woodValue[index]);
            return needNum;
        }
        else if (type == SourceType.Stone)
        {
            int index = GetIndex(count, stonemin, stonemax);
            float price = (count - stonemin[index]) / transstone[index];
            needNum = Mathf.CeilToInt(price + stoneValue[index]);
            return needNum;
        }
        else if (type == SourceType.ADVICES)
        {
            int index = GetIndex(count, advicesmin, advicesmax);
            float price = (count - advicesmin[index]) / transAdvices[index];
            needNum = Mathf.CeilToInt(price + advicesValue[index]);
            return needNum;
        }
        else if(type == SourceType.SealBuyItem)
        {
            // SealBuyItem is priced with the mark columns.
            int index = GetIndex(count, markmin, markmax);
            float price = (count - markmin[index]) / transmark[index];
            needNum = Mathf.CeilToInt(price + markValue[index]);
            return needNum;
        }
        return needNum;
    }

    /// <summary>
    /// Returns the first row whose inclusive min..max range holds count; if ranges overlap the
    /// earlier row wins, and if none match it returns 0.
    /// </summary>
    private int GetIndex(long count, long[] array01, long[] array02)
    {
        int index = 0;
        for (int i = 0; i < array01.Length; i++)
        {
            if (count >= array01[i] && count <= array02[i])
            {
                index = i;
                break;
            }
        }
        return index;
    }

    /// <summary>
    /// Only shortfalls are priced: holding 300 against a need of 500 prices 200. needSourceNumbers
    /// must be at least as long as needSourceTypes. The total is multiplied by useNum.
    /// </summary>
    public int GetNeedDiamondMultipleSources(int[] needSourceTypes, int[] needSourceNumbers, int useNum = 1)
    {
        int dia = 0;
        for (int i = 0; i < needSourceTypes.Length; ++i)
        {
            int hasNum = Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)needSourceTypes[i]) - needSourceNumbers[i];
            if (hasNum < 0)
            {
                hasNum = 0 - hasNum;
                // Each resource is rounded up on its own, so the result is a sum of ceilings.
                dia += Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(hasNum, (SourceType)needSourceTypes[i]);
            }
        }
        return dia * useNum;
    }

    public override void OnUninitSingleton()
    {
    }
}
