using System;
using System.Linq;
using Common.Base;
using UnityEngine;
using Xunit;
[Collection("Game")]
public class BootScratch
{
    [Fact]
    public void Scratch()
    {
        Game.Start();
        Game.Until(() => Application.loadedLevelName == "login", 300);
        Game.Frames(30);
        Console.WriteLine("ROOTS " + string.Join(",", Game.Roots().Select(r => r.name)));
        try { BootPath.Walk(); } catch (Exception e) { Console.WriteLine("WALK " + e.Message); }
        Console.WriteLine("ROOTS " + string.Join(",", Game.Roots().Select(r => r.name)));
        foreach (var kv in BootPath.Seen) Console.WriteLine(kv.Key + " = " + kv.Value);
    }
}
