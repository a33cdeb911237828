// The Unity player's part: loads a scene (Scene.cs), runs its frames and takes typed commands.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        string data = "save";
        string scene = "game";
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--data") data = args[++i];
            else if (args[i] == "--scene") scene = args[++i];
        }
        Player.Reset(data);
        Scene.Build(scene);
        Player.Frame();
        Player.Run(Console.In);
    }
}
