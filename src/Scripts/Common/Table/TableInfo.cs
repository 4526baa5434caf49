/*
 * Loads one CSV config table per instance on first use and answers typed cell lookups by row ID
 * and column name. The first getter, GetIDList or HasId call triggers InitTable. InitTable picks a
 * language folder from the "language" PlayerPrefs value, loads the text and reads three header
 * lines for description, column names and column types. Each data row is then parsed into a
 * RowInfo with one list per value kind. Column positions are recorded from the first data row
 * only, mapping each name to its index within the list of its kind, so all rows must share one
 * layout. A bad cell value is logged and stored as -1 or an empty array. A bad ID, a short file or
 * a duplicate key throws out of the load, is logged, and leaves only the rows parsed so far.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Common.Base;
using UnityEngine;
using Object = UnityEngine.Object;

public class TableInfo
{
    /// <summary>
    /// Row IDs in file order, filled during loading and returned directly by GetIDList.
    /// </summary>
    private List<int> mIDs = new List<int>();
    /// <summary>
    /// Only the name is stored here. Nothing is loaded until the first lookup.
    /// </summary>
    public TableInfo(string tempTableName)
    {
        TableName = tempTableName;
    }

    /// <summary>
    /// Returns the column's index within the list for its value kind, or -1 when the name is
    /// unknown.
    /// </summary>
    private int GetColumnIndex(string tempColumnName, string DataType)
    {
        int columnIndex;
        if (!ColumnIndices.TryGetValue(tempColumnName, out columnIndex)) columnIndex = -1;
        return columnIndex;
    }

    public string GetString(int ID, string columnName)
    {
        // Records the ID and column so that a load error triggered by this call can be reported
        // with them.
        mCurId = ID.ToString();
        mCurColumnName = columnName.ToString();
        // Loads the table lazily. If it is still empty afterwards, because the file is missing or
        // loading failed before the first row, the lookup returns null. Every later lookup then
        // tries loading again.
        if (TableDatas.Count == 0)
            InitTable(TableName);
        if (TableDatas.Count == 0)
            return null;
        int tempColumnIndex = GetColumnIndex(columnName, "STRING");
        // The name map stores no type, so a column must be read with the getter that matches its
        // declared type. The bounds check covers rows with fewer cells of that kind.
        if (!TableDatas.ContainsKey(ID) || tempColumnIndex < 0 || tempColumnIndex >= TableDatas[ID].StringDataList.Count)
            return null;
        // A literal backslash-n written in the cell becomes a real line break.
        return TableDatas[ID].StringDataList[tempColumnIndex].Replace("\\n", "\n");
    }

    public int GetInt(int ID, string columnName)
    {
        mCurId = ID.ToString();
        mCurColumnName = columnName.ToString();
        if (TableDatas.Count == 0)
            InitTable(TableName);
        if (TableDatas.Count == 0)
            return -1;
        int tempColumnIndex = GetColumnIndex(columnName, "INT");
        if (!TableDatas.ContainsKey(ID) || tempColumnIndex < 0 || tempColumnIndex >= TableDatas[ID].IntDataList.Count)
            return -1;
        // -1 is returned both for a missing row or column and for a cell that failed to parse, so
        // callers cannot tell these apart from a stored -1.
        return TableDatas[ID].IntDataList[tempColumnIndex];
    }

    public long GetLong(int ID, string columnName)
    {
        mCurId = ID.ToString();
        mCurColumnName = columnName.ToString();
        if (TableDatas.Count == 0)
            InitTable(TableName);
        if (TableDatas.Count == 0)
            return -1;
        int tempColumnIndex = GetColumnIndex(columnName, "LONG");
        if (!TableDatas.ContainsKey(ID) || tempColumnIndex < 0 || tempColumnIndex >= TableDatas[ID].LongDataList.Count)
            return -1;
        // Reads INT64 columns.
        return TableDatas[ID].LongDataList[tempColumnIndex];
    }

    public float GetFloat(int ID, string columnName)
    {
        mCurId = ID.ToString();
        mCurColumnName = columnName.ToString();
        if (TableDatas.Count == 0)
            InitTable(TableName);
        if (TableDatas.Count == 0)
            return -1f;
        int tempColumnIndex = GetColumnIndex(columnName, "FLOAT");
        if (!TableDatas.ContainsKey(ID) || tempColumnIndex < 0 || tempColumnIndex >= TableDatas[ID].FloatDataList.Count)
            return -1f;
        // Reads FLOAT columns, with -1 for missing or unparsable values.
        return TableDatas[ID].FloatDataList[tempColumnIndex];
    }

    public float[] GetFloatArray(int ID, string columnName)
    {
        mCurId = ID.ToString();
        mCurColumnName = columnName.ToString();
        if (TableDatas.Count == 0)
            InitTable(TableName);
        if (TableDatas.Count == 0)
            return new float[0];
        int tempColumnIndex = GetColumnIndex(columnName, "STRING_FLOAT");
        if (!TableDatas.ContainsKey(ID) || tempColumnIndex < 0 || tempColumnIndex >= TableDatas[ID].FloatArrayDataList.Count)
            return new float[0];
        // Returns the array held in the cached row, so any change made by the caller alters the
        // table's data.
        return TableDatas[ID].FloatArrayDataList[tempColumnIndex];
    }

    public int[] GetIntArray(int ID, string columnName)
    {
        mCurId = ID.ToString();
        mCurColumnName = columnName.ToString();
        if (TableDatas.Count == 0)
            InitTable(TableName);
        if (TableDatas.Count == 0)
            return new int[0];
        int tempColumnIndex = GetColumnIndex(columnName, "STRING_INT");
        if (!TableDatas.ContainsKey(ID) || tempColumnIndex < 0 || tempColumnIndex >= TableDatas[ID].IntArrayDataList.Count)
            return new int[0];
        // Reads STRING_INT columns and the sized variants, which all share the int-array list.
        return TableDatas[ID].IntArrayDataList[tempColumnIndex];
    }

    public string[] GetStringArray(int ID, string columnName)
    {
        mCurId = ID.ToString();
        mCurColumnName = columnName.ToString();
        if (TableDatas.Count == 0)
            InitTable(TableName);
        if (TableDatas.Count == 0)
            return new string[0];
        int tempColumnIndex = GetColumnIndex(columnName, "STRING_ARRAY");
        if (!TableDatas.ContainsKey(ID) || tempColumnIndex < 0 || tempColumnIndex >= TableDatas[ID].StringArrayDataList.Count)
            return new string[0];
        // The returned array has its backticks already turned into commas.
        return TableDatas[ID].StringArrayDataList[tempColumnIndex];
    }

    public List<int> GetIDList()
    {
        if (TableDatas.Count == 0)
            InitTable(TableName);
        // Returns the internal list itself, in file order.
        return mIDs;
    }
    public bool HasId(int id)
    {
        if (TableDatas.Count == 0)
            InitTable(TableName);
        // Loads the table if needed, then checks whether the row exists.
        return TableDatas.ContainsKey(id);
    }
    /// <summary>
    /// Sets the table name and catches any exception from loading, logging it with the last
    /// requested ID and column.
    /// </summary>
    public void InitTable(string tableName)
    {
        TableName = tableName;
        try
        {
            InitTable();
        }
        catch (Exception e)
        {
            GLogger.LogError(string.Format("配表有错误 表名:{0}\n ID:{1}\n columnName：{2}\n err msg:{3}", TableName, mCurId, mCurColumnName, e.Message));
        }
    }
    private void InitTable()
    {
        // Skips loading when rows are already present, so repeated calls do not add rows twice.
        if (TableDatas.Count > 0)
            return;
        string lanAbbrev = "zh-cn";
        // Enum.Parse throws when the stored value is not an ELanguage member name. The outer catch
        // logs this and the table stays empty.
        ELanguage eLanguage = (ELanguage) Enum.Parse(typeof (ELanguage), PlayerPrefs.GetString("language"));
        switch (eLanguage)
        {
            case ELanguage.CHINESE:
                lanAbbrev = "zh-cn";
                break;
            case ELanguage.CHINESE_TW:
                lanAbbrev = "zh-tw";
                break;
            case ELanguage.ENGLISH:
                lanAbbrev = "en";
                break;
            // Any other language falls back to the English folder.
            default:
                lanAbbrev = "en";
                break;
        }
        // For example, table "Item" in English loads "Tables/en/Item.csv", while the "RawText"
        // table loads "RawText/en/RawText".
        var path = "Tables/" + lanAbbrev + "/" + TableName + ".csv";
        if (string.Compare(TableName, "RawText") == 0) 
        {
            path = "RawText/" + lanAbbrev + "/" + TableName;
        }
        var textAsset = Util.LoadResource<TextAsset>(path);
        
        if (textAsset == null)
        {
            return;
        }
        var txt = textAsset.text;
        var split = new[] { '\r', '\n' };
        // Splitting on both CR and LF while dropping empty entries keeps CRLF endings and blank
        // lines from producing rows, so indexes count only non-empty lines.
        var lines = txt.Split(split, StringSplitOptions.RemoveEmptyEntries);
        // The file needs at least three non-empty lines: description, column names and column
        // types. With fewer, the indexing throws and InitTable(string) logs the error.
        var descr = lines[0];
        if (descr == null)
            return;

        var columnName = lines[1];
        if (columnName == null)
            return;

        ColumnName = columnName.Split(',');

        var dataType = lines[2];
        if (dataType == null)
            return;

        ColumnDataType = dataType.Split(',');

        // Keep the current row's ID and raw text so the parse-error logs can show them.
        int Id = -1;
        string result = null;
        for (int i = 3; i < lines.Length; i++)
        {
            // RowInfo is declared without new, which C# allows only for a struct, so each of its
            // lists is created fresh for every row.
            RowInfo tempRowInfo;
            tempRowInfo.IntDataList = new List<int>();
            tempRowInfo.LongDataList = new List<long>();
            tempRowInfo.FloatDataList = new List<float>();
            tempRowInfo.StringDataList = new List<String>();
            tempRowInfo.IntArrayDataList = new List<int[]>();
            tempRowInfo.LongArrayDataList = new List<long[]>();
            tempRowInfo.StringArrayDataList = new List<string[]>();
            tempRowInfo.FloatArrayDataList = new List<float[]>();
            string line = lines[i];
            result = line;
            // Splits on plain commas, so a cell cannot hold a comma. STRING and STRING_ARRAY cells
            // turn a backtick into a comma after splitting.
            string[] strs = line.Split(',');
            // Column 0 is the row ID and is not guarded, so a non-numeric ID ends the whole load.
            Id = int.Parse(strs[0]);
            // Data cells start at column 1, and each needs a matching type in the header. A row
            // with more cells than types throws.
            for (int j = 1; j < strs.Length; j++)
            {
                // Type names are compared in upper case, so "int" and "INT" match. An unrecognised
                // type stores no value.
                switch (ColumnDataType[j].ToUpper())
                {
                    // All INT and UINT widths go into the same int list. A failure stores -1, so a
                    // UINT32 value above int.MaxValue overflows and becomes -1.
                    case "INT":
                    {
                        try
                        {
                            tempRowInfo.IntDataList.Add(int.Parse(strs[j]));
                        }
                        catch (Exception e)
                        {
                            tempRowInfo.IntDataList.Add(-1);
                            GLogger.LogErrInfo("table", e.Message);
                            GLogger.LogErrInfo("table", TableName + result + strs[j]);
                        }
                        break;
                    }
                    case "INT8":
                    {
                        try
                        {
                            tempRowInfo.IntDataList.Add(int.Parse(strs[j]));
                        }
                        catch (Exception e)
                        {
                            tempRowInfo.IntDataList.Add(-1);
                            GLogger.LogErrInfo("table", e.Message);
                            GLogger.LogErrInfo("table", TableName + result + strs[j]);
                        }
                        break;
                    }
                    case "INT16":
                    {
                        try
                        {
                            tempRowInfo.IntDataList.Add(int.Parse(strs[j]));
                        }
                        catch (Exception e)
                        {
                            tempRowInfo.IntDataList.Add(-1);
                            GLogger.LogErrInfo("table", e.Message);
                            GLogger.LogErrInfo("table", TableName + result + strs[j]);
                        }
                        break;
                    }
                    case "UINT8":
                    {
                        try
                        {
                            tempRowInfo.IntDataList.Add(int.Parse(strs[j]));
                        }
                        catch (Exception e)
                        {
                            tempRowInfo.IntDataList.Add(-1);
                            GLogger.LogErrInfo("table", e.Message);
                            GLogger.LogErrInfo("table", TableName + result + strs[j]);
                        }
                        break;
                    }
                    case "UINT16":
                    {
                        try
                        {
                            tempRowInfo.IntDataList.Add(int.Parse(strs[j]));
                        }
                        catch (Exception e)
                        {
                            tempRowInfo.IntDataList.Add(-1);
                            GLogger.LogErrInfo("table", e.Message);
                            GLogger.LogErrInfo("table", TableName + result + strs[j]);
                        }
                        break;
                    }
                    case "INT32":
                    {
                        try
                        {
                            tempRowInfo.IntDataList.Add(int.Parse(strs[j]));
                        }
                        catch (Exception e)
                        {
                            tempRowInfo.IntDataList.Add(-1);
                            GLogger.LogErrInfo("table", e.Message);
                            GLogger.LogErrInfo("table", TableName + result + strs[j]);
                        }
                        break;
                    }
                    case "UINT32":
                    {
                        try
                        {
                            tempRowInfo.IntDataList.Add(int.Parse(strs[j]));
                        }
                        catch (Exception e)
                        {
                            tempRowInfo.IntDataList.Add(-1);
                            GLogger.LogErrInfo("table", e.Message);
                            GLogger.LogErrInfo("table", TableName + result + strs[j]);
                        }
                        break;
                    }
                    // INT64 values go into the separate long list.
                    case "INT64":
                    {
                        try
                        {
                            tempRowInfo.LongDataList.Add(long.Parse(strs[j]));
                        }
                        catch (Exception e)
                        {
                            tempRowInfo.LongDataList.Add(-1);
                            GLogger.LogErrInfo("table", e.Message);
                            GLogger.LogErrInfo("table", TableName + result + strs[j]);
                        }
                        break;
                    }
                    case "FLOAT":
                    {
                        try
                        {
                            // Parsing with InvariantCulture reads "1.5" as 1.5 whatever the device
                            // locale.
                            tempRowInfo.FloatDataList.Add(float.Parse(strs[j], CultureInfo.InvariantCulture));
                        }
                        catch (Exception e)
                        {
                            tempRowInfo.FloatDataList.Add(-1f);
                            GLogger.LogErrInfo("table", e.Message);
                            GLogger.LogErrInfo("table", TableName + result + strs[j]);
                        }
                        break;
                    }
                    case "STRING_INT":
                    {
                        // Array cells split on '|', so "1|2|3" becomes [1,2,3]. A single bad
                        // element, including an empty cell that splits to one empty piece, turns
                        // the whole array into an empty one.
                        string[] strList = strs[j].Split('|');
                        try
                        {
                            int[] intArray = Array.ConvertAll(strList, s => int.Parse(s));
                            tempRowInfo.IntArrayDataList.Add(intArray);
                        }
                        catch (Exception e)
                        {
                            tempRowInfo.IntArrayDataList.Add(new int[0]);
                            GLogger.LogErrInfo("table", e.Message);
                            GLogger.LogErrInfo("table", TableName + result + strs[j]);
                        }
                        break;
                    }
                    case "STRING_INT8":
                    {
                        string[] strList = strs[j].Split('|');
                        try
                        {
                            int[] intArray = Array.ConvertAll(strList, s => int.Parse(s));
                            tempRowInfo.IntArrayDataList.Add(intArray);
                        }
                        catch (Exception e)
                        {
                            tempRowInfo.IntArrayDataList.Add(new int[0]);
                            GLogger.LogErrInfo("table", e.Message);
                            GLogger.LogErrInfo("table", TableName + result + strs[j]);
                        }
                        break;
                    }
                    case "STRING_INT16":
                    {
                        string[] strList = strs[j].Split('|');
                        try
                        {
                            int[] intArray = Array.ConvertAll(strList, s => int.Parse(s));
                            tempRowInfo.IntArrayDataList.Add(intArray);
                        }
                        catch (Exception e)
                        {
                            tempRowInfo.IntArrayDataList.Add(new int[0]);
                            GLogger.LogErrInfo("table", e.Message);
                            GLogger.LogErrInfo("table", TableName + result + strs[j]);
                        }
                        break;
                    }
                    case "STRING_INT32":
                    {
                        string[] strList = strs[j].Split('|');
                        try
                        {
                            int[] intArray = Array.ConvertAll(strList, s => int.Parse(s));
                            tempRowInfo.IntArrayDataList.Add(intArray);
                        }
                        catch (Exception e)
                        {
                            tempRowInfo.IntArrayDataList.Add(new int[0]);
                            GLogger.LogErrInfo("table", e.Message);
                            GLogger.LogErrInfo("table", TableName + result + strs[j]);
                        }
                        break;
                    }
                    case "STRING_FLOAT":
                    {
                        string[] strList = strs[j].Split('|');
                        try
                        {
                            float[] floatArray = Array.ConvertAll(strList, s => float.Parse(s, CultureInfo.InvariantCulture));
                            tempRowInfo.FloatArrayDataList.Add(floatArray);
                        }
                        catch (Exception e)
                        {
                            tempRowInfo.FloatArrayDataList.Add(new float[0]);
                            GLogger.LogErrInfo("table", e.Message);
                            GLogger.LogErrInfo("table", TableName + result + strs[j]);
                        }
                        break;
                    }
                    case "STRING_LONG":
                    {
                        // Arrays of longs go into LongArrayDataList.
                        string[] strList = strs[j].Split('|');
                        try
                        {
                            long[] longArray = Array.ConvertAll(strList, s => long.Parse(s));
                            tempRowInfo.LongArrayDataList.Add(longArray);
                        }
                        catch (Exception e)
                        {
                            tempRowInfo.LongArrayDataList.Add(new long[0]);
                            GLogger.LogErrInfo(string.Empty, e);
                            GLogger.LogErrInfo("table", TableName + result + strs[j]);
                        }
                        break;
                    }
                    case "STRING":
                    {
                        // After the comma split, each backtick in the cell is turned back into a
                        // comma.
                        tempRowInfo.StringDataList.Add(strs[j].Replace('`', ','));
                        break;
                    }
                    case "STRING_ARRAY":
                    {
                        string[] strList = strs[j].Split('|');
                        for (var index = 0; index < strList.Length; index++)
                        {
                            strList[index] = strList[index].Replace('`', ',');
                        }
                        try
                        {
                            tempRowInfo.StringArrayDataList.Add(strList);
                        }
                        catch (Exception e)
                        {
                            GLogger.LogErrInfo(string.Empty, e);
                            GLogger.LogErrInfo("table", TableName + result + strs[j]);
                        }
                        break;
                    }
                }
                // The column map is built only while parsing the first data row, right after each
                // cell is appended, so later rows must follow the same layout.
                if (i == 3)
                    AddColumnIndex(j, tempRowInfo);
            }
            // A duplicate ID is logged, and then Dictionary.Add throws, which ends the load
            // through the outer catch. By then the ID is already in mIDs.
            if (TableDatas.ContainsKey(Id))
            {
                GLogger.LogErrInfo("TableInfo", "ColumnIndices already ContainsKey1111:" + Id + " in " + this.TableName + " table");
            }
            mIDs.Add(Id);
            TableDatas.Add(Id, tempRowInfo);
        }
    }

    /// <summary>
    /// Runs immediately after column Index has been appended, so the last index of that kind's list
    /// is the column's position. For example, columns typed INT, STRING, INT, FLOAT map to 0, 0, 1
    /// and 0. A type not listed maps to 0.
    /// </summary>
    private void AddColumnIndex(int Index, RowInfo tempRowInfo)
    {
        var tempIndex = 0;
        switch (ColumnDataType[Index].ToUpper())
        {
            case "INT":
            {
                tempIndex = tempRowInfo.IntDataList.Count - (0 + 1);
                break;
            }
            case "INT8":
            {
                tempIndex = tempRowInfo.IntDataList.Count - (0 + 1);
                break;
            }
            case "INT16":
            {
                tempIndex = tempRowInfo.IntDataList.Count - (0 + 1);
                break;
            }
            case "UINT8":
            {
                tempIndex = tempRowInfo.IntDataList.Count - (0 + 1);
                break;
            }
            case "UINT16":
            {
                tempIndex = tempRowInfo.IntDataList.Count - (0 + 1);
                break;
            }
            case "INT32":
            {
                tempIndex = tempRowInfo.IntDataList.Count - (0 + 1);
                break;
            }
            case "UINT32":
            {
                tempIndex = tempRowInfo.IntDataList.Count - (0 + 1);
                break;
            }
            case "INT64":
            {
                tempIndex = tempRowInfo.LongDataList.Count - (0 + 1);
                break;
            }
            case "FLOAT":
            {
                tempIndex = tempRowInfo.FloatDataList.Count - (0 + 1);
                break;
            }
            case "STRING_INT":
            {
                tempIndex = tempRowInfo.IntArrayDataList.Count - (0 + 1);
                break;
            }
            case "STRING_INT8":
            {
                tempIndex = tempRowInfo.IntArrayDataList.Count - (0 + 1);
                break;
            }
            case "STRING_INT16":
            {
                tempIndex = tempRowInfo.IntArrayDataList.Count - (0 + 1);
                break;
            }
            case "STRING_INT32":
            {
                tempIndex = tempRowInfo.IntArrayDataList.Count - (0 + 1);
                break;
            }
            case "STRING_FLOAT":
            {
                tempIndex = tempRowInfo.FloatArrayDataList.Count - (0 + 1);
                break;
            }
            case "STRING":
            {
                tempIndex = tempRowInfo.StringDataList.Count - (0 + 1);
                break;
            }
            case "STRING_ARRAY":
            {
                tempIndex = tempRowInfo.StringArrayDataList.Count - (0 + 1);
                break;
            }
        }
        // A repeated column name is logged, and then Add throws and the outer catch ends the load.
        if (ColumnIndices.ContainsKey(ColumnName[Index]))
        {
            GLogger.LogErrInfo("TableInfo",
                "ColumnIndices already ContainsKey:" + ColumnName[Index] + " in " + TableName + " table");
        }
        ColumnIndices.Add(ColumnName[Index], tempIndex);
    }

    /// <summary>
    /// ID and column of the most recent lookup, kept only for error messages.
    /// </summary>
    private string mCurId = string.Empty;
    private string mCurColumnName = string.Empty;
    private string TableName;

    /// <summary>
    /// Header arrays indexed by CSV column, including column 0, which holds the ID.
    /// </summary>
    private string[] ColumnDataType;
    private string[] ColumnName;

    //记录大概字段的行数
    private Dictionary<int, RowInfo> TableDatas = new Dictionary<int, RowInfo>();

    //记录大概字段的列数
    private Dictionary<string, int> ColumnIndices = new Dictionary<string, int>();
}
