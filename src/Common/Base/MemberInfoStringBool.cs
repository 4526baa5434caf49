namespace Common.Base
{
    /// <summary>A sort key for Util.AutoSort: the field to sort by and whether it sorts ascending.</summary>
    public class MemberInfoStringBool
    {
        public string fieldName;
        public bool isPositive;

        public MemberInfoStringBool(string fieldName, bool isPositive)
        {
            this.fieldName = fieldName;
            this.isPositive = isPositive;
        }
    }
}
