// The start: loads "opening" (or the scene named by the one argument), then reads standard input,
// a line at a time: "[N] [name ...]" holds the names for N frames (1 when left out).
using System;
using UnityEngine;

Scenes.Register();
var first = args.Length > 0 ? args[0] : "opening";
if (!Engine.Scenes.ContainsKey(first))
{
    Console.Error.WriteLine("no scene \"" + first + "\"; the scenes: " + string.Join(", ", Engine.Scenes.Keys));
    return 1;
}
Engine.Load(first);
string well = null;
for (var line = Console.ReadLine(); line != null; line = Console.ReadLine())
{
    var names = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    int frames = 1;
    if (names.Length > 0 && int.TryParse(names[0], out frames)) names = names[1..];
    else frames = 1;
    for (int i = 0; i < frames; i++) Engine.Frame(names);
    if (Engine.Scene == "GameScene" && Scenes.Well() != well) Console.Write(well = Scenes.Well());
}
return 0;
