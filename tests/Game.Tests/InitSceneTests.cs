/*
 * Checks that the init scene's loading text grows its dots: the game starts, loading the init
 * scene if its text is missing, and each change of the text over 60 frames is recorded.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InitSceneTests
{
    [Fact]
    public void LoadingTextGrowsItsDots()
    {
        PlayerLoop.PrefsFile = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.json");
        Game.Start();
        if (Game.Find("InitSceneCanvas/txtDesc") == null)
        {
            UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("init");
            Game.Frames(1);
        }
        var text = Game.Find("InitSceneCanvas/txtDesc").GetComponent<Text>();
        var shown = new List<string>();
        for (int i = 0; i < 60; i++)
        {
            Game.Frames(1);
            // Only changed texts are kept, so the join holds each shown text once and the
            // assertion needs "loading." directly followed by "loading..".
            if (shown.Count == 0 || shown[shown.Count - 1] != text.text) shown.Add(text.text);
        }
        Assert.Contains("loading.|loading..", string.Join("|", shown));
    }
}
