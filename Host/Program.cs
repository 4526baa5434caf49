// dotnet run --project Host [-- SCRIPT]: starts the game, then plays the player's actions, one a line, from SCRIPT or stdin:
// click PATH | type PATH TEXT | drag PATH DX DY | wait N | dump [PATH] | quit
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

static class Program
{
    static int Main(string[] args)
    {
        Game.Start();
        TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        string line;
        while ((line = input.ReadLine()) != null)
        {
            var parts = line.Trim().Split(' ', 2);
            string verb = parts[0], rest = parts.Length > 1 ? parts[1] : "";
            if (verb == "" || verb.StartsWith("#")) continue;
            if (verb == "quit") break;
            if (verb == "wait") { Game.Frames(int.Parse(rest)); continue; }
            if (verb == "dump" && rest == "")
            {
                foreach (var root in Game.Roots()) Console.Write(Dump.Tree(root));
                continue;
            }
            var words = verb == "click" || verb == "dump" ? new[] { rest } : rest.Split(' ', 2);
            GameObject target = Game.Find(words[0]);
            if (target == null) { Console.Error.WriteLine("not found: " + words[0]); continue; }
            if (verb != "dump" && PlayerInput.Cover(target) is GameObject cover) { Console.Error.WriteLine("blocked by " + cover.name + ": tap it first"); continue; }
            switch (verb)
            {
                case "dump": Console.Write(Dump.Tree(target)); break;
                case "click": PlayerInput.Click(target); break;
                case "type": PlayerInput.Type(target, words.Length > 1 ? words[1] : ""); break;
                case "drag":
                    var d = words[1].Split(' ');
                    PlayerInput.Drag(target, float.Parse(d[0], CultureInfo.InvariantCulture), float.Parse(d[1], CultureInfo.InvariantCulture));
                    break;
                default: Console.Error.WriteLine("unknown action: " + line); break;
            }
        }
        return 0;
    }
}
