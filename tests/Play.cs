using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's scene and drives it with the host's typed commands.
static class Play
{
    // Starts the game on saved values given as "key=int", "key=1.5f" or "key='text'".
    public static Host Start(params string[] saved)
    {
        string path = Path.GetTempFileName();
        File.WriteAllLines(path, saved.Select(s => s.Split('=')).Select(p =>
            p[1].StartsWith("'") ? p[0] + "\tstring\t" + p[1].Trim('\'') : p[1].EndsWith("f") ? p[0] + "\tfloat\t" + p[1].TrimEnd('f') : p[0] + "\tint\t" + p[1]));
        return new Host(path);
    }

    // Runs each command in turn and returns what the last one printed.
    public static string Do(this Host host, params string[] commands)
    {
        string result = "";
        foreach (string command in commands) result = host.Run(command);
        return result;
    }

    // Crouch, jump, hold the first trick for a second, turn, release, touch down and wait for the run to go on.
    public static string Jump(this Host host, float turn = 0, string land = "land")
    {
        host.Do("key space", "key space", "key space", "wait 1");
        if (turn != 0) host.Run("turn " + turn);
        return host.Do("key space", land, "wait 2");
    }

    public static void NoExceptions()
    {
        Assert.Equal(0, Engine.Exceptions);
    }
}
