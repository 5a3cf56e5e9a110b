/*
 * Console host that subscribes to the shared updater's exit and progress events, then starts it.
 */
using System;

namespace UpdaterWin
{
	class Program
	{
		static void Main(string[] args) {

			DotNetAutoUpdate.Updater.Updater updater = DotNetAutoUpdate.Updater.Updater.Instance;
			updater.ExitApp += Exit;
			updater.UpdateProgress += (float f, string s) => { Console.WriteLine($"percent: {f}, Message: {s}"); };

			updater.Start();

			// Keeps the process open after Start returns, until Enter is pressed or the ExitApp
			// handler ends it.
			Console.ReadLine();
		}
		private static void Exit() {
			Environment.Exit(0);
		}
	}
}
