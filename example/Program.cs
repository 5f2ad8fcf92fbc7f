// The start of Program: opens the main menu, reads typed commands as a player's clicks and keys, and prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

Engine.levels = Levels.Build;
Application.LoadLevel(0);
// LoadLevel only queues the level; this frame builds it.
Engine.Frame();
Console.WriteLine(Levels.Show());
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null) {
	var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0)
		continue;
	// Invariant culture, so "wait 0.5" parses the same in any locale.
	if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], CultureInfo.InvariantCulture, out var seconds))
		Engine.Run(seconds);
	else if (words[0] == "key" && words.Length == 2)
		Engine.Frame(words[1].ToLower());
	else if (!Levels.Click(words[0], words.Skip(1).ToArray()))
		Console.WriteLine("Nothing in this level answers to \"" + line.Trim() + "\".");
	if (!Engine.quit)
		Console.WriteLine(Levels.Show());
}
