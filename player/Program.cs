// Example host: does the first scene's part on the engine stand-in, then plays the commands read from
// standard input (tap, press, release, drag, frames, show), 60 frames after each.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using BlackHole;

if (args.Length > 0)
{
    string[] size = args[0].Split('x');
    Screen.width = int.Parse(size[0]);
    Screen.height = int.Parse(size[1]);
}
SceneManager.LoadScene("Menu");
new GameObject("PanelRoot").AddComponent<PanelRoot>();
Host.Frames(60);

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0 || words[0].StartsWith('#')) continue;
    try
    {
        switch (words[0])
        {
            case "tap": Host.Tap(words[1]); break;
            case "press": Host.Press(words[1]); break;
            case "release": Host.Release(words[1]); break;
            case "drag": Host.Drag(words[1], float.Parse(words[2]), float.Parse(words[3])); break;
            case "frames": Host.Frames(int.Parse(words[1])); break;
            case "show": Console.Write(Host.Print(words.Length > 1 ? words[1] : null)); break;
            default: Console.WriteLine("commands: tap NAME, press NAME, release NAME, drag NAME DX DY, frames N, show [NAME]"); break;
        }
        Host.Frames(60);
    }
    catch (Exception e)
    {
        Console.WriteLine(e.Message);
    }
}
