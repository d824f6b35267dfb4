using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

/// <summary>
/// Plays the host (the game from its first scene) in a process of its own, with typed commands, and
/// keeps what the screen and the log showed and the data folder it saved into.
/// </summary>
public sealed class Play
{
    public string Data { get; private set; }
    public string Screen { get; private set; }
    public string Log { get; private set; }

    /// <summary>A fresh data folder, unless one is given (a restart of an earlier play).</summary>
    public static Play Run(string commands, string data = null, IDictionary<string, string> env = null)
    {
        data = data ?? Path.Combine(Path.GetTempPath(), "quiz-test-" + Guid.NewGuid().ToString("N"));
        var start = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "Host.dll")}\" --data \"{data}\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        foreach (KeyValuePair<string, string> kv in env ?? new Dictionary<string, string>()) start.Environment[kv.Key] = kv.Value;
        using Process p = Process.Start(start);
        var err = p.StandardError.ReadToEndAsync();
        var output = p.StandardOutput.ReadToEndAsync();
        p.StandardInput.Write(commands.Replace(";", "\n") + "\n");
        p.StandardInput.Close();
        if (!p.WaitForExit(180000)) p.Kill(true);
        return new Play { Data = data, Screen = output.Result, Log = err.Result };
    }

    /// <summary>What the n-th look (from 0) printed; -1 for the last.</summary>
    public string Look(int n = -1)
    {
        string[] parts = Screen.Split("> look\n").Skip(1).Select(s => s.Split("\n> ")[0].TrimEnd('\n') + "\n").ToArray();
        return parts[n < 0 ? parts.Length + n : n];
    }

    public string Save => File.ReadAllText(Path.Combine(Data, "persistentInfo.json"));
}

/// <summary>Saved games to start from: each play gets a copy in a fresh folder.</summary>
public static class Saves
{
    public const string Guide = "wait 4;click loginBtn;wait 1;click btn2;wait 0.5;click openBtn;wait 1;click cash;wait 0.5;"
                                + "click hbItem(Clone)[0]/ui/cashBtn/cashBtn;wait 0.5;click ProgressPanel/ui/closeBtn/closeBtn;wait 0.5";

    static readonly System.Lazy<string> pastGuide = new System.Lazy<string>(() => Play.Run(Guide + ";quit").Data);

    /// <summary>A player who has finished the new-player guide, on level 2 (isYaSui spent).</summary>
    public static string PastGuide => pastGuide.Value;

    /// <summary>A copy of the save, with fields of persistentInfo.json changed (JSON values).</summary>
    public static string Copy(string from, params (string Field, object Value)[] changes)
    {
        string to = Path.Combine(Path.GetTempPath(), "quiz-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(to);
        foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
        if (changes.Length > 0)
        {
            string path = Path.Combine(to, "persistentInfo.json");
            var info = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(path));
            foreach ((string field, object value) in changes) info[field] = Newtonsoft.Json.Linq.JToken.FromObject(value);
            File.WriteAllText(path, info.ToString(Newtonsoft.Json.Formatting.None));
        }
        return to;
    }
}

/// <summary>The game's data started in this test process, once, on an empty data folder.</summary>
public static class InProcess
{
    public static readonly string Folder = SaveTests.FreshFolder();
    public static readonly StaticData Data = Start();

    static StaticData Start()
    {
        // The panels get the lengths the Main scene gives, in a scene of their own.
        UnityEngine.Player.RegisterScene("Panels", () => { }, Program.Lengths);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Panels");
        UnityEngine.Player.Step();
        StaticData.Instance.InitInfo();
        return StaticData.Instance;
    }
}
