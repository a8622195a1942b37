// The start: runs the level with music from a WAV file and keys from standard input, one line a
// frame, and prints the state after each frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using NAudio.Wave;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // Vector3.ToString and the F2 and F1 formats follow the current culture, so this makes the
        // printed state use '.' for decimals on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        using var reader = new WaveFileReader(args[0]);
        var samples = reader.ToSampleProvider();
        // Each Read of a full frame gives one sample per channel, and only the first is kept, so
        // the music is mono; a short final read ends the loop.
        var frame = new float[reader.WaveFormat.Channels];
        var music = new List<float>();
        while (samples.Read(frame) == frame.Length) music.Add(frame[0]);
        Run(music.ToArray(), reader.WaveFormat.SampleRate, Console.In, Console.Out);
    }

    // After each frame, Application.Quit ends the run and Application.LoadLevel builds the level afresh.
    public static void Run(float[] music, int rate, TextReader keys, TextWriter output)
    {
        var engine = new Engine();
        Level.Build(music, rate);
        string line;
        for (int frame = 1; (line = keys.ReadLine()) != null; frame++)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Holding both left and right gives 1 - 1 = 0, no horizontal input.
            engine.Frame((words.Contains("right") ? 1 : 0) - (words.Contains("left") ? 1 : 0), words.Contains("jump"), words.Contains("escape"));
            // The state is printed before any request is acted on, so the frame that asks to quit
            // is still reported.
            output.WriteLine(State(frame));
            if (Application.quitRequested)
            {
                output.WriteLine("quit");
                return;
            }
            // The requested index itself goes unused: any value of 0 or more rebuilds the same
            // level, and the new Engine sets levelToLoad back to -1 and starts with an empty set
            // of started scripts, so Start runs on the new objects.
            if (Application.levelToLoad >= 0)
            {
                engine = new Engine();
                Level.Build(music, rate);
                output.WriteLine("level reloaded");
            }
        }
    }

    static string State(int frame)
    {
        // Only active objects count, and [0] throws if the level has no active Player,
        // CameraFollow or bar.
        var player = Engine.Active<Player>()[0];
        int icons = new[] { player.health1, player.health2, player.health3 }.Count(icon => icon.GetComponent<Renderer>().enabled);
        var state = $"{frame} player {player.transform.position} facing {player.transform.forward} icons {icons}"
            + $" pickups '{player.pickUpText.text}' camera {Engine.Active<CameraFollow>()[0].transform.position.x:F2}";
        foreach (var enemy in Engine.Active<EnemyMovement>()) state += $" enemy {enemy.transform.position} h {enemy.transform.localScale.y:F2}";
        foreach (var fireBall in Engine.Active<FireBallMovement>()) state += $" fireball {fireBall.transform.position.y:F2}";
        foreach (var pickUp in Engine.Active<PickUpObject>())
            state += $" pickup {pickUp.transform.position} a {pickUp.GetComponent<Renderer>().material.color.a:F2}";
        var bars = Engine.Active<AudioObjectColorChange>();
        state += " bars " + string.Join(" ", bars.Select(bar => bar.transform.localScale.y.ToString("F1")));
        return state + $" emission {bars[0].GetComponent<Renderer>().material.GetColor("_EmissionColor")}";
    }
}
