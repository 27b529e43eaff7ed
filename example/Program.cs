// The engine's part: builds the scene, passes on the player's commands and steps frames of 0.1 s.
using System;
using System.Globalization;
using UnityEngine;

// Reads commands such as sound on or wait 1.5 from standard input, applies each to a World built
// for the scene named by the first argument (Level1 by default), then prints one line of state.
// The invariant culture makes wait parse 1.5 and makes the F2 values print with a dot on any
// machine.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
var world = new World(args.Length > 0 ? args[0] : "Level1");
var options = world.options;
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Trim().Split(' ', 2);
    var argument = words.Length > 1 ? words[1].Trim() : "";
    switch (words[0])
    {
        // Any argument other than on, including none, turns the choice off.
        case "sound": options.SetSoundState(argument == "on"); break;
        case "music": options.SetMusicState(argument == "on"); break;
        case "graphics": options.SetGraphicsLevel(argument); break;
        case "link": options.OpenLink(argument); break;
        case "close": world.window.SetActive(false); break;
        case "open": world.window.SetActive(true); break;
        case "load": world.screen.gameObject.SetActive(true); break;
        case "wait":
            float.TryParse(argument, out var seconds);
            // Seconds become whole 0.1 s ticks, so wait 1.5 gives 15 ticks. An argument that does
            // not parse leaves 0 and runs no tick.
            for (int i = 0; i < Math.Round(seconds * 10); i++) Engine.Tick(0.1f);
            break;
    }
    Console.WriteLine(
        $"sound {options.soundButton.sprite.name} muted {world.vfx.mute}, " +
        $"music {options.musicButton.sprite.name} muted {world.music.mute}, " +
        $"quality {QualitySettings.GetQualityLevel()} low {options.graphicsLowText.color.a}, " +
        $"cube {world.cube.transform.position.y:F2}, bar {world.screen.ImageLoad.rectTransform.localScale.x:F2}, window shown {world.window.activeInHierarchy}");
}
