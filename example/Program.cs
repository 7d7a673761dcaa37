// The start: `dotnet run --project example` begins at build index 0 (Menu) and reads one command a
// line from standard input; after each it prints what changed. End of input or Quit ends it.
using System;
using UnityEngine;

Game.Start();
Game.Changes(new System.Collections.Generic.SortedDictionary<string, string>(), Game.Look());
string line;
while (!Application.quit && (line = Console.ReadLine()) != null)
{
	var before = Game.Look();
	Console.WriteLine("> " + line);
	Game.Do(line);
	Game.Changes(before, Game.Look());
}
