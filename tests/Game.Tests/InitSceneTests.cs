using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InitSceneTests
{
    [Fact]
    public void LoadingTextGrowsItsDots()
    {
        PlayerLoop.PrefsFile = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.json");
        File.Delete(PlayerLoop.PrefsFile);
        Game.Start();
        var text = Game.Find("InitSceneCanvas/txtDesc").GetComponent<Text>();
        var shown = new List<string>();
        for (int i = 0; i < 30; i++)
        {
            Game.Frames(1);
            if (shown.Count == 0 || shown[shown.Count - 1] != text.text) shown.Add(text.text);
        }
        Assert.Equal(new[] { "loading.", "loading..", "loading...", "loading....", "loading" }, shown.Take(5));
    }
}
