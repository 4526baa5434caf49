/// <summary>
/// Plain data for one AddResourceItem row, copied into its labels by Init.
/// </summary>
public class AddResourceItemVo
{
    public int ID;
    public SourceType SType;
    public string Icon;
    public string Name;
    public string Desc;
    public string Source;
    public int OwnNum;
    public int GetNum;
}
