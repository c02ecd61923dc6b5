// The host: plays the engine's part for the project's code. It builds the objects a scene would hold,
// adds the start component and runs the frame loop.
//   dotnet run --project example [script.lua] [frames]   the game, driven by a Lua script (example/main.lua)
//   dotnet run --project example editor [frames]         the flight-path editor screen
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string dir = AppContext.BaseDirectory;
        string first = args.Length > 0 ? args[0] : Path.Combine(dir, "main.lua");
        int frames = args.Length > 1 ? int.Parse(args[1]) : 300;
        Screen.width = 720;
        Screen.height = 1280;
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "example-persistent");

        if (first == "editor")
        {
            Application.dataPath = Path.Combine(dir, "EditorData");
            EditorScene.Build();
        }
        else
        {
            GameScene.Build(File.ReadAllText(first));
        }

        for (int i = 0; i < frames && !Application.isQuitRequested; i++)
        {
            Engine.RunFrame(1f / 30);
        }
        return 0;
    }
}
