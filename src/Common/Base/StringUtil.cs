namespace Common.Base
{
    public static class StringUtil
    {
        /// <summary>The text cut to maxLength characters with the suffix added when it was longer.</summary>
        public static string SubStringWithSuffix(string text, int maxLength, string suffix)
        {
            return text.Length <= maxLength ? text : text.Substring(0, maxLength) + suffix;
        }
    }
}
