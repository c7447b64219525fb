// The start: reads commands from standard input, one a line, and prints the screen after each.
using System;
using System.IO;
using UnityEngine;

PlayerPrefs.Path = Path.Combine(Environment.CurrentDirectory, "PlayerPrefs.json");
var game = new Game();
Console.WriteLine(game.Screen());
string line;
while ((line = Console.ReadLine()) != null)
{
    if (line.Trim() == "") continue;
    Console.WriteLine("> " + line.Trim());
    Console.WriteLine(game.Do(line.Trim()));
}
