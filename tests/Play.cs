using System;
using System.Diagnostics;
using System.IO;

// plays the example the way a player does: a fresh program, typed commands ("; " between them), its printout
public static class Play {
	public const string Start = "tap ButtonNewGame; tap Exp1; tap Exp2";
	public const string Clear1 = Start + "; tap line_2; tap line_2; tap ButtonItem; tap line_4; tap line_8";

	// the printout, then "PREFS" and the saved PlayerPrefs
	public static string Run (string commands, string prefs = "") {
		string file = Path.GetTempFileName ();
		File.WriteAllText (file, prefs);
		// This uses the test host's dotnet where it is given, else dotnet on the PATH.
		string dotnet = Environment.GetEnvironmentVariable ("DOTNET_HOST_PATH") ?? "dotnet";
		ProcessStartInfo info = new ProcessStartInfo (dotnet, "exec \"" + Path.Combine (AppContext.BaseDirectory, "example.dll") + "\"");
		info.RedirectStandardInput = info.RedirectStandardOutput = true;
		info.Environment["PLAYERPREFS"] = file;
		using (Process p = Process.Start (info)) {
			p.StandardInput.Write (commands.Replace ("; ", "\n") + "\n");
			// Closing input makes ReadLine return null, which ends the program's loop.
			p.StandardInput.Close ();
			// Read everything before WaitForExit, so a full output pipe cannot stall the child.
			string output = p.StandardOutput.ReadToEnd ();
			p.WaitForExit ();
			Xunit.Assert.DoesNotContain ("error: ", output);
			return output + "PREFS\n" + File.ReadAllText (file);
		}
	}

	// [0] before the first look, [n] what the nth look printed and all that followed until the next
	public static string[] Looks (string output) {
		return output.Split ("> look\n");
	}

	public static string Prefs (string output) {
		// 6 is the length of "PREFS\n".
		return output.Substring (output.IndexOf ("PREFS\n") + 6);
	}

	public static int Count (string output, string text) {
		// Counts occurrences that do not overlap.
		return output.Split (text).Length - 1;
	}
}
