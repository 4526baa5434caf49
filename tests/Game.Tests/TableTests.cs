using System;
using System.IO;
using System.Linq;
using Common.Base;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class TableTests
{
    static TableDataManager Tables()
    {
        PlayerLoop.PrefsFile = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.json");
        PlayerLoop.DataFolder = Path.Combine(Game.RepoRoot(), "src", "Resources");
        PlayerPrefs.SetString("language", ELanguage.ENGLISH.ToString());
        return Singleton<TableDataManager>.GetInstance();
    }

    [Fact]
    public void ARowReadsItsIntStringAndArrayColumnsByName()
    {
        TableInfo items = Tables().itemsTable;
        Assert.Equal(3, items.GetInt(100301, "type"));
        Assert.Equal("Gold Pouch", items.GetString(100301, "name"));
        Assert.Equal(new[] { 1000 }, items.GetIntArray(100301, "resourcequantity"));
    }

    [Fact]
    public void EveryTableLoadsWithoutATableError()
    {
        Tables();
        var tables = new TableDataManager();
        TextWriter stderr = Console.Error;
        var log = new StringWriter();
        Console.SetError(log);
        try
        {
            foreach (var field in typeof(TableDataManager).GetFields().Where(f => f.FieldType == typeof(TableInfo)))
                ((TableInfo)field.GetValue(tables)).GetIDList();
        }
        finally
        {
            Console.SetError(stderr);
        }
        Assert.DoesNotContain(log.ToString().Split('\n'), l => l.Contains("[table]") || l.Contains("[TableInfo]") || l.Contains("表名"));
    }

    // The Chinese settings read Tables/zh-cn|zh-tw and RawText/zh-cn|zh-tw (the English rows stand for them): the patch
    // URL the restart needs and the UI texts are there.
    [Fact]
    public void TheChineseSettingsReadThePatchUrlAndTheUiTexts()
    {
        Tables();
        try
        {
            foreach (var lang in new[] { ELanguage.CHINESE, ELanguage.CHINESE_TW })
            {
                PlayerPrefs.SetString("language", lang.ToString());
                Assert.Equal("http://127.0.0.1:18080/version.json", new TableInfo("RawText").GetString(15001, "helpremarks"));
                Assert.True(new TableInfo("jiemianwenzi").HasId(210035));
            }
        }
        finally
        {
            PlayerPrefs.SetString("language", ELanguage.ENGLISH.ToString());
        }
    }
}
