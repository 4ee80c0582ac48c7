using System;

/// <summary>
/// Starts the game in its menu and plays the commands read from standard input, one a line.
/// </summary>
static class Program {
	static void Main(string[] args) {
		int seed = Array.IndexOf(args, "--seed");
		Host.Start(seed >= 0 ? int.Parse(args[seed + 1]) : (int?)null);
		string line;
		while((line = Console.ReadLine()) != null && Host.Do(line)) {
		}
	}
}
