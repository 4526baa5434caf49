using System;
using Common.Base;
using UnityEngine;
using Xunit;
[Collection("Game")]
public class BootScratch
{
    [Fact]
    public void Scratch()
    {
        BootPath.Walk();
        var b = Game.Find("b101(Clone)");
        Console.WriteLine("world? comps: " + string.Join(",", Array.ConvertAll(b.GetComponents<Component>(), c => c.GetType().Name)));
        Console.WriteLine("overUI " + Util.IsPointerOverUIObject(Input.mousePosition) + " land " + Land.IsLandDraged() + " confirmOpen " + BuildingEditor.GetInstance().IsCreateBuildingConfirmCanvasOpen());
        Console.WriteLine("whitelist " + UserGuideWhiteList.WhiteList.Count + " canedit " + BuildingEditor.GetInstance().BuildingCanEdit() + " scene " + SceneConfig.GetInstance().GetSceneType());
        PlayerInput.Click(b);
        Console.WriteLine("land after " + Land.IsLandDraged() + " mouse " + Input.mousePosition + " b pos " + b.transform.position + " cam " + Camera.main.name);
        Console.WriteLine("selected " + BuildingEditor.GetInstance().GetCurSelectedBuilding());
        Game.Frames(5);
        Console.Write(Dump.Tree(Game.Find("BuildingTipCanvas")));
    }
}
