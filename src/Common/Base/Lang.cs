namespace Common.Base
{
    /// <summary>UI texts: the "tips" column of the jiemianwenzi table in the player's language; an id the table lacks shows as the id.</summary>
    public static class Lang
    {
        public static string GetUIString(int id)
        {
            TableInfo table = Singleton<TableDataManager>.GetInstance().jiemianwenziTable;
            string text = table.HasId(id) ? table.GetString(id, "tips") : null;
            return text ?? id.ToString();
        }
    }
}
