// Starts the example's scenes on the engine stand-in and drives them with host commands.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Session
{
    // DESIGN.md's walk through the whole game, from the disclaimer to the win and the credits.
    protected static readonly string[] Walk =
    {
        "wait 3", "key Space", "click Start", "wait 5", "key W 0.6", "key Space", "key Space", "key Space",
        "key W 0.5", "key W 0.3", "key Space", "wait 3", "key W 0.8", "key W 0.3", "wait 3", "key W 1.3",
        "key W 0.3", "key Space", "key Space", "wait 7",
    };

    protected readonly List<string> log = new List<string>();

    protected void Start(bool editor = false)
    {
        Scenes.Register();
        Engine.Start("Manager", log.Add, editor);
    }

    // Into the game scene from the menu, as inside the editor, 1.5 s after it loads.
    protected void StartGame()
    {
        Start(true);
        Do("click Start", "wait 1.5");
    }

    // Through Mr. Krabs's first talk and out of his office.
    protected void LeaveOffice() => Do("key W 0.6", "key Space", "key Space", "key Space", "key W 0.5");

    // Out of the office, then the chocolate fetched with F1: the chaser is on.
    protected void ChaserOn()
    {
        StartGame();
        LeaveOffice();
        Do("key F1", "key W 0.3");
    }

    protected void Do(params string[] commands)
    {
        foreach (var command in commands) Engine.Do(command);
    }

    protected bool Saw(string text) => log.Any(l => l.Contains(text));
    protected int Count(string text) => log.Count(l => l.Contains(text));
    protected static Transform Find(string name) => Object.FindObjectsOfType<Transform>().First(t => t.name == name);
    protected static Transform Player => PLAYER.instance.PlayerT();
}
