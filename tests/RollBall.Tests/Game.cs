using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// Runs the game as the host does (its scenes, frames and typed commands), on a fresh save folder.
static class Game
{
    /// <summary>
    /// Every start gets its own save folder and an empty SDK call log, so no saved value or
    /// recorded call carries over from an earlier test.
    /// </summary>
    public static void Start(string scene = "Game")
    {
        NewSave();
        com.cloud.sdk.controls.SDKController.Calls.Clear();
        Host.Start(scene);
        Engine.Run(0.5f);
    }

    // The app closed and started again on the same save.
    public static void Restart()
    {
        Engine.Step();
        Host.Start("Game");
        Engine.Run(0.5f);
    }

    public static void NewSave() =>
        Environment.SetEnvironmentVariable("ROLLBALL_SAVE_DIR", Path.Combine(Path.GetTempPath(), "rollball-test-" + Path.GetRandomFileName()));

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Host.Do(command, TextWriter.Null);
    }

    // Buttons that are not on screen now
    public static void Closed(params string[] buttons)
    {
        // Host.Find throws ArgumentException when no such button is on screen, so each name must
        // be absent or the test fails.
        foreach (string name in buttons) Assert.Throws<ArgumentException>(() => Host.Find<UnityEngine.UI.Button>(name));
    }

    // Frames run until `done` (a server's answer arrives off the frame loop), or for 1 s of real time.
    public static void Settle(Func<bool> done = null)
    {
        var clock = Stopwatch.StartNew();
        // With `done`, this waits up to 10 s and stops as soon as it holds. Without it, this
        // always runs for the full second.
        while (done == null ? clock.ElapsedMilliseconds < 1000 : !done() && clock.ElapsedMilliseconds < 10000)
        {
            Engine.Step();
            // The real-time pause gives an answer made off the frame loop time to arrive between
            // frames.
            Thread.Sleep(5);
        }
    }

    // A loopback port that nothing listens on now
    public static int FreePort()
    {
        // Port 0 lets the system choose a free port. It is released at once, so the port is only
        // free until someone else binds it.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public static string Show()
    {
        var output = new StringWriter();
        Host.Do("show", output);
        return output.ToString();
    }
}
