/*
 * Checks the title scene: start-up, language choice, outside links and the way into new and saved
 * games, each from a fresh example process. Outputs are matched on printed lines and on the prefs
 * saved at the end.
 */
using Xunit;

public class StartTests {
	[Fact]
	public void StartInitializesOnceAndRemovesItself () {
		// Even a lone look must leave the indicator unshown and save stage=0.
		string o = Play.Run ("look");
		Assert.Contains ("First Init", o);
		Assert.Contains ("Second Init\n[AppC] init", o);
		Assert.Contains ("All Init Completed", o);
		Assert.DoesNotContain ("Indicator", o);
		Assert.Contains ("PREFS\nstage=0", o);
	}

	[Fact]
	public void LanguageButtonsShowTheChoice () {
		// The chosen language's button shows at full alpha, and the other drops to 0.3.
		string[] l = Play.Looks (Play.Run ("tap ButtonJapanese; look; tap ButtonEnglish; look"));
		Assert.Contains ("ButtonJapanese sprite=ButtonJapanese color=(1, 1, 1, 1)", l[1]);
		Assert.Contains ("ButtonEnglish sprite=ButtonEnglish color=(1, 1, 1, 0.3)", l[1]);
		Assert.Contains ("ButtonJapanese sprite=ButtonJapanese color=(1, 1, 1, 0.3)", l[2]);
		Assert.Contains ("ButtonEnglish sprite=ButtonEnglish color=(1, 1, 1, 1)", l[2]);
	}

	[Fact]
	public void OtherAppsAndPromotionWall () {
		string o = Play.Run ("tap ButtonOtherApps; tap InDooors");
		Assert.Contains ("> tap ButtonOtherApps\nopen URL http://apps.example/app_link/app_list1.php", o);
		Assert.Contains ("> tap InDooors\n[APUnityPlugin] promotion wall", o);
	}

	[Fact]
	public void NewGameShowsTheTutorialThenTheObjects () {
		// The tutorial pages come before any stage object shows.
		string o = Play.Run ("tap ButtonNewGame; look; tap Exp1; look; tap Exp2; look");
		Assert.Contains ("scene: Loading\nscene: GamePlay\nsound: play Sounds/bgm2 (loop)", o);
		string[] l = Play.Looks (o);
		Assert.Contains ("Exp1(Clone) sprite=exp1_en", l[1]);
		Assert.DoesNotContain ("line_2", l[1]);
		Assert.Contains ("Exp2(Clone) sprite=exp2_en", l[2]);
		Assert.Contains ("line_2 sprite=mapping_1_2 color=(1, 1, 1, 1) at (48, -144, -1)", l[3]);
		Assert.Contains ("line_9 sprite=common501", l[3]);
		Assert.DoesNotContain ("Exp2(Clone)", l[3]);
	}

	[Fact]
	public void LoadGameOffersTheClearedStagesAndTheNext () {
		// A fresh run offers only Stage1; the prefs saved after clearing stage 1 are fed back in
		// to unlock Stage2.
		string o = Play.Run ("tap ButtonLoadGame; look");
		Assert.Contains ("Stage1 sprite", o);
		Assert.DoesNotContain ("Stage2 sprite", o);
		string prefs = Play.Prefs (Play.Run (Play.Clear1));
		Assert.Contains ("stage=1", prefs);
		string[] l = Play.Looks (Play.Run ("tap ButtonLoadGame; look; tap Stage2; look", prefs));
		Assert.Contains ("Stage2 sprite", l[1]);
		Assert.Contains ("bg_story sprite=bg_story2", l[2]);
	}

	[Fact]
	public void EscapeReturnsToTitleAndNewGameWorksAgain () {
		// Escape from GamePlay returns to Title, yet First Init prints only once, so the second
		// title visit skips it while New Game still starts the tutorial.
		string o = Play.Run (Play.Start + "; key escape; tap ButtonNewGame; look");
		Assert.Contains ("> key escape\nscene: Title", o);
		Assert.Equal (1, Play.Count (o, "First Init"));
		Assert.Contains ("Exp1(Clone)", Play.Looks (o)[1]);
	}
}
