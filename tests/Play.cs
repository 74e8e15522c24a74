using System;
using System.Diagnostics;
using System.IO;

// plays the example the way a player does: a fresh program, typed commands, its printout
public static class Play {
	public static string Run (string commands, string prefs = "") {
		string file = Path.GetTempFileName ();
		File.WriteAllText (file, prefs);
		ProcessStartInfo info = new ProcessStartInfo (Environment.GetEnvironmentVariable ("DOTNET_HOST_PATH") ?? "dotnet", "exec \"" + Path.Combine (AppContext.BaseDirectory, "example.dll") + "\"");
		info.RedirectStandardInput = info.RedirectStandardOutput = true;
		info.Environment["PLAYERPREFS"] = file;
		using (Process p = Process.Start (info)) {
			p.StandardInput.Write (commands.Replace ("; ", "\n") + "\n");
			p.StandardInput.Close ();
			string output = p.StandardOutput.ReadToEnd ();
			p.WaitForExit ();
			return output + "\nPREFS\n" + File.ReadAllText (file);
		}
	}
}
