using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the built host as a child process with a script on its standard input, as a player would,
// with its own save file; the game keeps its state in statics, so each run is a fresh process.
public sealed class HostRun : IDisposable
{
	public readonly string SavePath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");
	public string[] Lines { get; private set; } = new string[0];
	public string Errors { get; private set; } = "";

	public string[] Run(params string[] commands)
	{
		var psi = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\" --save \"" + SavePath + "\"") {
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
		};
		using (Process p = Process.Start(psi)) {
			var err = p.StandardError.ReadToEndAsync();
			p.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			Assert.True(p.WaitForExit(300000), "the host did not end");
			Errors = err.Result;
			Lines = output.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Length > 0).ToArray();
		}
		Assert.DoesNotContain("Exception", Errors);
		return Lines;
	}

	// The status line printed after the command at that index (0 is the line before any command).
	public string StatusAfter(int command)
	{
		return Lines.Where(l => l == "intro playing" || l == "intro fading" || l.StartsWith("panels=")).ElementAt(command);
	}

	// Changes this run's save through the game's own Data, as an earlier session would have left it.
	public void Save(Action change)
	{
		UnityEngine.PlayerPrefs.path = SavePath;
		change();
		UnityEngine.PlayerPrefs.Save();
	}

	// A first run that fills the save, then the change, then a run with the commands from the menu.
	public string[] FromMenu(Action change, params string[] commands)
	{
		Run("wait 200");
		Save(change);
		return Run(new[] { "fire", "wait 90", "fire", "wait 30" }.Concat(commands).ToArray());
	}

	public string Last(string prefix) { return Lines.Last(l => l.StartsWith(prefix)); }

	public void Dispose() { File.Delete(SavePath); }
}
