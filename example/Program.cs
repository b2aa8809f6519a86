// Plays the game from typed commands, one a line: wait, hold, tilt, key, tap, click, show, list, quit.
using System;
using System.Globalization;
using UnityEngine;

CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
int width = 640, height = 960, option = Array.IndexOf(args, "--screen");
if (option >= 0)
{
    string[] size = args[option + 1].Split('x');
    width = int.Parse(size[0]);
    height = int.Parse(size[1]);
}
Host.Start(width, height);
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
    if (line.Trim().Length > 0 && !line.TrimStart().StartsWith("#"))
        Host.Run(line);
