/*
 * Holds one list per column value kind: int, long, string, float, and arrays of each.
 */
using System.Collections.Generic;

// RowInfo
internal struct RowInfo {
    /// <summary>
    /// Lists are null in a default struct; each must be created before use.
    /// </summary>
    public List<int>     IntDataList;
    public List<long>    LongDataList;
    public List<string>  StringDataList;
    public List<float>   FloatDataList;
    public List<int[]>   IntArrayDataList;
    public List<long[]>  LongArrayDataList;
    public List<string[]> StringArrayDataList;
    public List<float[]> FloatArrayDataList;
}
