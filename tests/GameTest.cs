/*
 * Every test shares this base, which points the process-wide Console.Out at a private buffer and
 * sets PayService.Completes to false before Example.Start. Tests then drive the game with Run and
 * read back the printed log, UI texts and components. Parallel test runs are disabled because
 * Console.SetOut and the game's statics are global.
 */
using System;
using System.IO;
using System.Linq;
using Cinemachine;
using PaySdk;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example afresh on the home screen, with nothing saved, and reads what it prints.
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Console.SetOut(output);
        PayService.Completes = false;
        Example.Start();
    }

    /// <summary>
    /// Puts back the writer captured at construction so later tests and the runner print normally
    /// again.
    /// </summary>
    public void Dispose() => Console.SetOut(console);

    /// <summary>
    /// Splits the command on single spaces, so a string such as "load 1 hold wait 0.5" is passed as
    /// separate words.
    /// </summary>
    protected static void Run(string words) => Example.Run(words.Split(' '));

    protected string Printed()
    {
        string printed = output.ToString();
        // Clearing after reading makes each call return only what was printed since the previous
        // call, so a bare Printed() discards earlier output.
        output.GetStringBuilder().Clear();
        return printed;
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static string Text(string name) => Find<Text>(name).text;
    /// <summary>
    /// Single throws unless exactly one virtual camera has priority 1, so this also checks that
    /// just one camera is live.
    /// </summary>
    protected static CinemachineVirtualCamera LiveCamera() => Object.FindObjectsOfType<CinemachineVirtualCamera>().Single(c => c.Priority == 1);
}
