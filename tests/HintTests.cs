/*
 * Plays the hint, answer, free-chip and dialog pages, then checks what they print and how many
 * chips they leave. Most tests start a fresh example process through Play with a command script
 * and starting prefs, then read the printout split at each look. The last test builds the scenes
 * inside the test process and steps the frames itself. The collection attribute groups this class
 * with RuleTests, so xUnit never runs their tests at once; both change static Engine state and the
 * PLAYERPREFS variable.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection ("this process")]
public class HintTests {
	[Fact]
	public void HintPageOpensAndPausesTheObjectsUntilClosed () {
		// About eight seconds after the story closes, line_2 is still unchanged, while RuleTests
		// sees it change within five.
		string[] l = Play.Looks (Play.Run ("tap ButtonLoadGame; tap Stage2; tap AnsCloseEx; tap Hint; look; wait 4; look; tap SelectHintClose; wait 3; look", "stage=1"));
		Assert.Contains ("SelectHint(Clone) sprite=SelectHint", l[1]);
		Assert.Contains ("line_2 sprite=mapping_1_23 ", l[2]);
		Assert.DoesNotContain ("SelectHint", l[3]);
		Assert.Contains ("line_2 sprite=mapping_1_24 ", l[3]);
	}

	[Fact]
	public void ChipsBuyTheHintAndTheAnswer () {
		// Starting from 12 chips, Hint2 leaves 10, and the Answer then takes the rest, ending at
		// 0.
		string o = Play.Run (Play.Start + "; tap Hint; tap Hint2; look; tap HintClose; tap Hint; tap Answer; look; tap AnsClose; look", "chip=12");
		string[] l = Play.Looks (o);
		Assert.Contains ("ShowHint(Clone)", l[1]);
		Assert.Contains ("GUI: Tap the box twice to open it.\nUse the key on the door.", l[1]);
		Assert.Contains ("GUI: 10", l[1]);
		Assert.Contains ("AnswerPicture sprite=stage1", l[2]);
		Assert.Contains ("GUI: Tap the box twice and take the key.\nSelect the key and tap the door.\nThen tap the exit.", l[2]);
		Assert.Contains ("GUI: 0", l[2]);
		Assert.DoesNotContain ("ShowAnswer", l[3]);
		Assert.Contains ("chip=0", Play.Prefs (o));
	}

	[Fact]
	public void TooFewChipsOpenTheFreeChipsPageAndKeepTheBalance () {
		// Nine chips fall short of the 10 the Answer took above, but they are enough for Hint2: 9
		// - 2 = 7.
		string o = Play.Run (Play.Start + "; tap Hint; tap Answer; look; tap DialogClose; tap Hint2; look", "chip=9");
		string[] l = Play.Looks (o);
		Assert.Contains ("SelectFree(Clone)", l[1]);
		Assert.DoesNotContain ("ShowAnswer", l[1]);
		Assert.Contains ("ShowHint(Clone)", l[2]);
		Assert.Contains ("chip=7", Play.Prefs (o));
	}

	[Fact]
	public void FreeChipsPageOpensTheWallsAndGoesBack () {
		// Three AdWall taps are expected to print the wall only twice.
		string o = Play.Run (Play.Start + "; tap Hint; tap Hint2; tap AdWall; look; tap AdWall; wait 3; tap AdWall; tap AdMovie; tap DialogClose; look");
		string[] l = Play.Looks (o);
		Assert.Contains ("Indicator(Clone)", l[1]);
		Assert.Equal (2, Play.Count (o, "[CAReward] offer wall"));
		Assert.Contains ("> tap AdMovie\n[Tapjoy] show offers", o);
		Assert.Contains ("SelectHint(Clone)", l[2]);
		Assert.DoesNotContain ("SelectFree", l[2]);
	}

	[Fact]
	public void ChantDialogAnswersNoAndYes () {
		// The no answer prints nothing further; the yes answer logs the counters and opens a
		// second dialog just once.
		string o = Play.Run (Play.Start + "; tap PopupHint; dialog no; tap PopupHint; dialog yes");
		Assert.Equal (2, Play.Count (o, "dialog: Call Souls by chant?"));
		Assert.Contains ("[no] [yes]", o);
		Assert.Contains ("> dialog yes\ncurrenct and old : 0,0\ndialog: Any soul doesn't help you", o);
		Assert.Equal (1, Play.Count (o, "Any soul"));
	}

	[Fact]
	public void OtherAppsAndStageSelectWaitWhileThePageIsOpen () {
		string o = Play.Run (Play.Clear1 + "; tap OtherApps; tap StageSelect; tap ToTitle; " + Play.Start + "; tap OtherApps; tap StageSelect");
		// The slice runs from the first OtherApps echo to the ToTitle echo, so it covers only the
		// taps made while the Clear page is up.
		string cleared = o.Substring (o.IndexOf ("> tap OtherApps"), o.IndexOf ("> tap ToTitle") - o.IndexOf ("> tap OtherApps"));
		Assert.DoesNotContain ("open URL", cleared);
		Assert.DoesNotContain ("scene: Select", cleared);
		Assert.EndsWith ("> tap OtherApps\nopen URL http://apps.example/app_link/app_list1.php\n> tap StageSelect\nscene: Select\n", o.Split ("PREFS")[0]);
	}

	// in this process: the example's scenes, driven a frame at a time, so two taps can come before the first is done
	[Fact]
	public void SecondTapOnHintWhilePendingDoesNothing () {
		Environment.SetEnvironmentVariable ("PLAYERPREFS", Path.GetTempFileName ());
		PlayerPrefs.SetInt ("chip", 12);
		Engine.Out = TextWriter.Null;
		Program.Build ();
		Engine.LoadLevel ("Title");
		Program.Run (1);
		foreach (string name in new string[] { "ButtonNewGame", "Exp1", "Exp2", "Hint", "Hint2" }) {
			Program.Press (Program.Centre (name).Value);
			Program.Release ();
			// The second Hint2 tap comes with no frames run in between, so the result must be one
			// page and one 2-chip charge, 12 to 10.
			if (name == "Hint2") {
				Program.Press (Program.Centre (name).Value);
				Program.Release ();
			}
			Program.Run (1);
		}
		Assert.Single (Engine.objects.Where (g => g.name == "ShowHint(Clone)"));
		Assert.Equal (10, PlayerPrefs.GetInt ("chip"));
	}
}
