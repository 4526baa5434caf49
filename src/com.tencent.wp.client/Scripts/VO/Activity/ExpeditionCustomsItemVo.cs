/// <summary>
/// Stage record: setting SetCurrent to a level marks it open when ID is at most that level and
/// current when equal.
/// </summary>
public class ExpeditionCustomsItemVo
{
    public int ID;

    public int ChapterId;

    public bool IsCurrent;

    public bool IsOpen;

    public int BoxId;

    //当前id
    public uint SetCurrent
    {
        set
        {
            IsCurrent = ID == value;
            IsOpen = ID <= value;
        }
    }
}
