// Starts the game at scene 0 and plays the commands typed on standard input, one a line.
using System;
using UnityEngine;

Host.start (args.Length > 0 ? args [0] : "playerprefs.txt");
Console.WriteLine (Host.screen ());
string line;
while (!Engine.quit && (line = Console.ReadLine ()) != null) {
	if (line.Trim () != "") {
		Console.WriteLine ("> " + line.Trim ());
		Console.WriteLine (Host.command (line));
	}
}
// The engine saves PlayerPrefs when the player leaves the game.
PlayerPrefs.Save ();
