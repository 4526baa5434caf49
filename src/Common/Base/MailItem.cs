using Common.Tools;

namespace Common.Base
{
    /// <summary>An attachment of a mail as the mail screens show it (kind, id, count and its icon, name, quality, text).</summary>
    public class MailItem
    {
        /// <summary>The attachment kinds: below 100 the resources (numbered as SourceType), from 100 the things with levels.</summary>
        public enum AssetType
        {
            EAT_GOLD = 1,
            EAT_WOOD = 2,
            EAT_STONE = 3,
            EAT_CRYSTAL = 4,
            EAT_ITEM = 100,
            EAT_HERO = 101,
            EAT_TREASURE = 102,
            EAT_TRAPTOTEM = 103,
            EAT_CAPTAIN = 104,
        }

        public AssetType Type;
        public int Id;
        public long Num;
        public Atlas MyAtlas;
        public string Icon;
        public string Name;
        public int Quality;
        public string Desc;
    }
}
