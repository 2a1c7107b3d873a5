// The console host: does the engine's part for the scripts in src/ on the stand-in in stubs/. It
// builds the two scenes as their scene files would, starts on scene 0 and reads standard input a
// line at a time: a button's method name clicks that button, `wait N` runs N seconds of frames.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Reads commands until input ends or Application.Quit sets Engine.Quitted; the flag is checked
    /// before each read, so a command that quits ends the loop at once.
    /// </summary>
    public static void Main()
    {
        Begin();
        string line;
        while (!Engine.Quitted && (line = Console.ReadLine()) != null)
        {
            Do(line);
        }
    }

    /// <summary>
    /// Resets the static clock and quit flag so Begin can be called again on the same process, as
    /// the tests do. BuildScene must be set before Load, which calls it straight away.
    /// </summary>
    public static void Begin()
    {
        Engine.Quitted = false;
        Engine.Now = 0;
        Engine.BuildScene = Build;
        Engine.Load(0);
    }

    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Only "wait" followed by exactly one number runs frames: "wait 6" runs round(6 × 32) =
        // 192 frames. A value that is not a number makes float.Parse throw.
        if (words.Length == 2 && words[0] == "wait")
        {
            Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            return;
        }
        // Runs Start on behaviours that have not had it, so a click given right after a scene load
        // still finds them started.
        Engine.StartPending();
        // The whole trimmed line is taken as the method name, so any other line, including "wait"
        // with extra words, is looked up as a button and reports "no button".
        var name = line.Trim();
        var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
        // Takes the first behaviour, in object then component order, whose own class declares a
        // public instance method of that name. DeclaredOnly keeps inherited members such as
        // GetComponent from matching.
        var target = Engine.Behaviours.FirstOrDefault(b => b.GetType().GetMethod(name, flags) != null);
        if (target == null)
        {
            Console.WriteLine("no button " + name);
            return;
        }
        target.GetType().GetMethod(name, flags).Invoke(target, null);
    }

    /// <summary>
    /// Scene 0 holds only the logo; any other index builds the game scene. Canvas, End, every
    /// worker and Page1 start inactive.
    /// </summary>
    static void Build(int scene)
    {
        if (scene == 0)
        {
            new GameObject("Logo").AddComponent<Logo>();
            return;
        }
        var canvas = new GameObject("Canvas", false);
        var end = new GameObject("End", false);
        end.AddComponent<Animator>();
        var start = new GameObject("StartScreen").AddComponent<StartCS>();
        start.Canvavas = canvas;
        start.End = end;

        var figure = new GameObject("Figure");
        var money = figure.AddComponent<AddMoney>();
        // Set fills private fields by name, as the scene file's serialized values would; a
        // misspelled name makes GetField return null and the call throw.
        Set(money, "anim", figure.AddComponent<Animator>());
        money.Canvavas = canvas;
        money.End = end;
        var rabs = new GameObject[39];
        for (int i = 0; i < rabs.Length; i++)
        {
            rabs[i] = new GameObject("Worker" + i, false);
            rabs[i].AddComponent<Worker>();
            rabs[i].AddComponent<Animator>();
        }
        Set(money, "rabs", rabs);
        Set(money, "Mtxt", Text("Money"));
        Set(money, "Htxt", Text("Lives"));
        Set(money, "Dtxt", Text("Kills"));
        Set(money, "LifeCost_txt", Text("LifeCost"));
        Set(money, "WC_txt", Text("WorkerCount"));
        Set(money, "WS_txt", Text("WorkerSpeed"));

        var pages = new GameObject("PageContriler").AddComponent<PageContriler>();
        Set(pages, "Pages", new[] { new GameObject("Page0"), new GameObject("Page1", false) });
        Set(pages, "P_txt", Text("PageLabel"));
    }

    static TMP_Text Text(string name)
    {
        return new GameObject(name).AddComponent<TMP_Text>();
    }

    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
