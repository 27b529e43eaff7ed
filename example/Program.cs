// The engine's part: builds the scene, passes on the player's commands and steps frames of 0.1 s.
using System;
using System.Globalization;
using UnityEngine;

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
        case "sound": options.SetSoundState(argument == "on"); break;
        case "music": options.SetMusicState(argument == "on"); break;
        case "graphics": options.SetGraphicsLevel(argument); break;
        case "link": options.OpenLink(argument); break;
        case "close": world.window.SetActive(false); break;
        case "open": world.window.SetActive(true); break;
        case "load": world.loading.SetActive(true); break;
        case "wait":
            float.TryParse(argument, out var seconds);
            for (int i = 0; i < Math.Round(seconds * 10); i++) Engine.Tick(0.1f);
            break;
        default: Console.WriteLine("Unknown command: " + line); break;
    }
    Console.WriteLine(
        $"sound {options.soundButton.sprite.name} toggle {options.soundToggle.isOn} muted {world.vfx.mute}, " +
        $"music {options.musicButton.sprite.name} toggle {options.musicToggle.isOn} muted {world.music.mute}, " +
        $"quality {QualitySettings.GetQualityLevel()} low {options.graphicsLowText.color.a} high {options.graphicsHighText.color.a}, " +
        $"cube {world.cube.transform.position}, bar {world.bar.rectTransform.localScale.x:F2}, window {(world.window.activeInHierarchy ? "shown" : "hidden")}");
}
