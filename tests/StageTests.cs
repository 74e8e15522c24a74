/*
 * Plays stage 1 from start to exit, clears it, follows on to stage 2 and the closing scene, and
 * checks game over, continue and the interstitial count. Each test runs in its own example process
 * with its own prefs file. The look sections of the printout are matched against sprite names,
 * colours, positions, sounds and scene changes. No test touches this process's static state, so
 * the class needs no shared collection.
 */
using System.Linq;
using Xunit;

public class StageTests {
	[Fact]
	public void EveryObjectOfStage1Plays () {
		// The walk uses every stage 1 rule: get and use the item, two drags, three tilts, then
		// line_10. The small 0.2 y tilt comes before the full ones.
		string o = Play.Run (Play.Start + "; look; tap line_2; tap line_2; tap ButtonItem; look; tap line_4; look; drag line_3 120 0; look; "
			+ "drag line_5 0 200; tilt 0 0.2 0; look; tilt 0.9 0 0; look; tilt 0 0.9 0; tap line_10; look; look");
		string[] l = Play.Looks (o);
		Assert.DoesNotContain ("line_5 sprite", l[1]);
		Assert.Contains ("> tap line_2\nimage number0\nline number2\nsound: play Sounds/se24", l[1]);
		Assert.Contains ("line_2 sprite=mapping_1_3 ", l[2]);
		Assert.Contains ("ButtonItem sprite=item1 color=(1, 1, 1, 1)", l[2]);
		Assert.Contains ("sound: play Sounds/se1", l[2]);
		Assert.Contains ("line_4 sprite=mapping_1_8 ", l[3]);
		Assert.Contains ("ButtonItem sprite=item0 ", l[3]);
		Assert.Contains ("line_3 sprite=mapping_1_5 ", l[4]);
		Assert.Contains ("line_5 sprite=mapping_1_6 color=(1, 1, 1, 1) at (48, -288, -1)", l[4]);
		Assert.Contains ("line_5 sprite=mapping_1_9 color=(1, 1, 1, 1) at (96, -240, -1)", l[5]);
		// After the 0.2 tilt, line_7 still reads -28 something but no longer exactly -288, so it
		// has moved only a little; the later 0.9 tilt takes it to -240.
		Assert.Contains ("line_7 sprite=mapping_1_16 color=(1, 1, 1, 1) at (336, -28", l[5]);
		Assert.DoesNotContain ("line_7 sprite=mapping_1_16 color=(1, 1, 1, 1) at (336, -288, -1)", l[5]);
		Assert.Contains ("line_6 sprite=mapping_1_11 ", l[6]);
		Assert.Contains ("line_11 sprite=mapping_1_12 color=(1, 1, 1, 1) at (48, -576, -1)", l[6]);
		Assert.Contains ("line_12 sprite=mapping_1_13 color=(1, 1, 1, 1) at (192, -576, -1)", l[6]);
		Assert.Contains ("line_7 sprite=mapping_1_17 color=(1, 1, 1, 1) at (336, -240, -1)", l[7]);
		Assert.Contains ("line_10 sprite=mapping_1_22 ", l[7]);
		// Reading line_13 from every look after the first must give exactly two distinct versions,
		// so the exit changes once over the walk; First throws if a look lacks it.
		string[] exit = l.Skip (1).Select (s => s.Split ('\n').First (x => x.StartsWith ("line_13 "))).Distinct ().ToArray ();
		Assert.Equal (2, exit.Length);
	}

	[Fact]
	public void ClearSavesSharesAndLeadsToTheNextStageThenTheEnd () {
		// After stage 2's Clear page, ResultNext leads to StageComplete rather than another
		// GamePlay, and the prefs end at stage=2.
		string o = Play.Run (Play.Clear1 + "; look; tap ResultShare; tap ResultReview; tap GoodApps; tap ResultNext; "
			+ "tap AnsCloseEx; wait 3; tap line_3; tap ResultNext; look; tap StageCompleteClose");
		string[] l = Play.Looks (o);
		Assert.Contains ("sound: play Sounds/se37", l[0]);
		Assert.Contains ("Clear(Clone) sprite=Clear", l[1]);
		Assert.Contains ("[Intent] share \"[ yokaicatch spot the difference game ] Stage 1 Completed!!\"", l[1]);
		Assert.Contains ("> tap ResultReview\nopen URL https://itunes.apple.com/", l[1]);
		Assert.Contains ("> tap GoodApps\nopen URL http://apps.example/", l[1]);
		Assert.Contains ("> tap ResultNext\nscene: Loading\nscene: GamePlay", l[1]);
		Assert.Contains ("> tap ResultNext\nscene: Loading\nscene: StageComplete", l[1]);
		Assert.Contains ("StageCompleteClose sprite", l[2]);
		Assert.Contains ("> tap StageCompleteClose\nscene: Title", l[2]);
		Assert.Contains ("stage=2", Play.Prefs (o));
	}

	[Fact]
	public void StoryPageShowsTheStoryInTheChosenLanguage () {
		string[] l = Play.Looks (Play.Run ("tap ButtonLoadGame; tap Stage2; look; tap AnsCloseEx; look", "stage=1"));
		Assert.Contains ("ExPage(Clone) sprite=ExPage", l[1]);
		Assert.Contains ("bg_story sprite=bg_story2", l[1]);
		Assert.Contains ("GUI: The next room has an old clock.\nJust wait.", l[1]);
		Assert.DoesNotContain ("ExPage", l[2]);
		Assert.Contains ("line_2 sprite=mapping_1_23", l[2]);
		// A second run picks Japanese on the title and expects the same story line in that
		// language.
		string ja = Play.Run ("tap ButtonJapanese; tap ButtonLoadGame; tap Stage2; look", "stage=1");
		Assert.Contains ("GUI: 次の部屋には古い時計がある\nじっと待つのだ", ja);
	}

	[Fact]
	public void GameOverOffersContinueTitleAndShare () {
		// Continue reloads GamePlay without the tutorial, with line_2 and the item slot back at
		// their first state.
		string o = Play.Run (Play.Start + "; tap line_2; tap line_2; tap line_9; look; tap ResultShare; tap Continue; look; tap line_9; tap ToTitle");
		string[] l = Play.Looks (o);
		Assert.Matches ("sound: play Sounds/se(34|38|22|36)", l[0]);
		Assert.Matches ("ContinueBG\\(Clone\\) sprite=continue[1-4]", l[1]);
		Assert.Contains ("[Intent] share \"[ yokaicatch spot the difference game ] GameOver… Stage 1\"", l[1]);
		Assert.Contains ("> tap Continue\nscene: Loading\nscene: GamePlay", l[1]);
		Assert.DoesNotContain ("Exp1", l[2]);
		Assert.Contains ("line_2 sprite=mapping_1_2 ", l[2]);
		Assert.Contains ("ButtonItem sprite=item0 ", l[2]);
		Assert.Contains ("> tap ToTitle\nscene: Title", l[2]);
	}

	[Fact]
	public void EveryThirdEndShowsAnInterstitial () {
		// Three game overs print the interstitial only once, and only after the look, so it comes
		// at the third.
		string o = Play.Run (Play.Start + "; tap line_9; tap Continue; tap line_9; tap Continue; look; tap line_9");
		Assert.Equal (1, Play.Count (o, "[iAD] interstitial"));
		Assert.Contains ("[iAD] interstitial", Play.Looks (o)[1]);
	}
}
