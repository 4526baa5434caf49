namespace Common.Base
{
    /// <summary>Row ids of the nation settings in the shareconfig table.</summary>
    public enum NationalConfigIDType
    {
        NewOneTime = 201,
    }
}
