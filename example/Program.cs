// The start: opens one scene, runs its first frame, then runs the commands typed one a line, printing the state.
using System;
using UnityEngine;

Scene scene = Scene.Open(args.Length == 1 ? args[0] : "");
if(scene == null)
{
	Console.WriteLine("usage: dotnet run --project example -- carSelection|level7");
	return 2;
}
Console.WriteLine(scene.State());
string line;
while((line = Console.ReadLine()) != null)
{
	try
	{
		scene.Command(line.Trim());
		Console.WriteLine(scene.State());
	}
	catch(Exception e) when (e is ArgumentException || e is FormatException)
	{
		Console.WriteLine("error: " + e.Message);
	}
}
// Unity writes the prefs when the game quits.
PlayerPrefs.Save();
return 0;
