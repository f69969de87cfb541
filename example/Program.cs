// Starts Pita: builds the scene, sets it going, then runs the typed commands until the input ends or the game quits.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		Host.Start(args.Length > 0 ? args[0] : null);
		Host.Wait(0.5f);
		string line;
		while ((line = Console.ReadLine()) != null && Host.Run(line)) { }
		if (UnityEngine.Application.HasQuit) Console.WriteLine("[quit]");
	}
}
