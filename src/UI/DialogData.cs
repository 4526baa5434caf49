/// <summary>
/// 打开面板时传给面板的数据（UIPanel.OpenPanel）
/// </summary>
public class DialogData
{
    public object[] Data;
    public Callback<object> CallBack;
    public TaskGuideData MyTaskGuideData;

    /// <summary>
    /// With no arguments Data is an empty array, while a single object[] argument becomes Data
    /// itself rather than being wrapped.
    /// </summary>
    public DialogData(params object[] data)
    {
        Data = data;
    }

    public DialogData(Callback<object> callBack, params object[] data)
    {
        CallBack = callBack;
        Data = data;
    }

    public DialogData(TaskGuideData guideData)
    {
        MyTaskGuideData = guideData;
        // Keeps Data non-null for guide openings.
        Data = new object[0];
    }
}
