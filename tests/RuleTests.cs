/*
 * Plays the rules of stage objects (timers, slides, tilt, items and flags) through stages 1 and 2
 * in fresh example processes and asserts on the look printout. Two tests work in the test process
 * instead: one sets its own stage table in G.wwwText, and one calls G.isInputGravity directly
 * after setting G.gx, gy and gz.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// GeneralObject's rules, played through the stages; G's own in this process, beside HintTests' game
[Collection ("this process")]
public class RuleTests {
	[Fact]
	public void TimerFiresOnlyAfterItsSecondsAndChangesItsLink () {
		// line_2 is still unchanged two seconds after the story closes; by five seconds it has
		// changed and line_3 has appeared.
		string[] l = Play.Looks (Play.Run ("tap ButtonLoadGame; tap Stage2; tap AnsCloseEx; look; look; wait 1; look", "stage=1"));
		Assert.Contains ("line_2 sprite=mapping_1_23 ", l[2]);
		Assert.DoesNotContain ("line_3", l[2]);
		Assert.Contains ("line_2 sprite=mapping_1_24 ", l[3]);
		Assert.Contains ("line_3 sprite=mapping_1_25 color=(1, 1, 1, 1) at (240, -192, -1)", l[3]);
	}

	[Fact]
	public void SlideFiresOnlyPastItsDistanceInItsDirection () {
		// Dragging line_3 the wrong way, or 50 twice, changes nothing; only the single 120-pixel
		// drag does. line_5 likewise ignores drags of -200 and 5 and responds to 200.
		string[] l = Play.Looks (Play.Run (Play.Start + "; drag line_3 -120 0; drag line_3 50 0; drag line_3 50 0; look; drag line_3 120 0; "
			+ "drag line_5 0 -200; drag line_5 0 5; look; drag line_5 0 200; look"));
		Assert.Contains ("line_3 sprite=mapping_1_4 ", l[1]);
		Assert.DoesNotContain ("line_5 sprite", l[1]);
		Assert.Contains ("line_5 sprite=mapping_1_6 ", l[2]);
		Assert.Contains ("line_5 sprite=mapping_1_9 ", l[3]);
	}

	[Fact]
	public void TiltCountsOnlyItsAxisAndDirection () {
		// A z tilt and a negative x tilt leave line_6 alone; a positive x tilt changes it.
		string[] l = Play.Looks (Play.Run (Play.Start + "; tilt 0 0 0.9; look; tilt -0.9 0 0; look; tilt 0.9 0 0; look"));
		Assert.Contains ("line_6 sprite=mapping_1_10 ", l[1]);
		Assert.Contains ("line_7 sprite=mapping_1_16 color=(1, 1, 1, 1) at (336, -288, -1)", l[1]);
		Assert.Contains ("line_6 sprite=mapping_1_10 ", l[2]);
		Assert.Contains ("line_6 sprite=mapping_1_11 ", l[3]);
	}

	[Fact]
	public void ItemIsNeededSelectedAndUsedUp () {
		// Tapping line_4 with no item, or with the item unselected and greyed, changes nothing.
		// Two slot taps open the popup; after closing it, one slot tap and then line_4 use the
		// item up.
		string[] l = Play.Looks (Play.Run (Play.Start + "; tap line_4; tap line_2; tap line_2; tap line_4; look; "
			+ "tap ButtonItem; tap ButtonItem; look; tap PopupItemClose; tap ButtonItem; tap line_4; look"));
		Assert.Contains ("line_4 sprite=mapping_1_7 ", l[1]);
		Assert.Contains ("ButtonItem sprite=item1 color=(0.5, 0.5, 0.5, 1)", l[1]);
		Assert.Contains ("PopupItem(Clone) sprite=common608", l[2]);
		Assert.DoesNotContain ("PopupItem", l[3]);
		Assert.Contains ("line_4 sprite=mapping_1_8 ", l[3]);
		Assert.Contains ("ButtonItem sprite=item0 ", l[3]);
	}

	[Fact]
	public void FlagsAreNeededRemovedAndAdded () {
		string[] l = Play.Looks (Play.Run (Play.Start + "; tap line_8; drag line_3 120 0; tap line_10; drag line_5 0 200; look; "
			+ "tap line_2; tap line_2; tap ButtonItem; tap line_4; tap line_8; look"));
		Assert.DoesNotContain ("Clear(Clone)", l[1]);
		Assert.Contains ("line_10 sprite=mapping_1_22 ", l[1]);
		Assert.Contains ("line_5 sprite=mapping_1_6 ", l[1]);
		Assert.Contains ("Clear(Clone)", l[2]);
	}

	// in this process: a stage whose first line has no story column and an object whose kind is left empty
	[Fact]
	public void StoryAndKindMayBeLeftOut () {
		Environment.SetEnvironmentVariable ("PLAYERPREFS", Path.GetTempFileName ());
		StringWriter o = new StringWriter ();
		Engine.Out = o;
		Program.Build ();
		Engine.LoadLevel ("Title");
		Program.Run (1);
		// G.wwwText is set between the Title and GamePlay loads; the test passes if nothing prints
		// an error and line_2 lands at (48, -336, -1).
		G.wwwText = new string[] { "", "0,0,0,0,0,2", "30,2,6,1,2,,0,0,0,0,0,,,,,,,,,,,," };
		Engine.LoadLevel ("GamePlay");
		Program.Run (1);
		Assert.DoesNotContain ("error: ", o.ToString ());
		Assert.Equal (new Vector3 (48, -336, -1), Engine.objects.Single (g => g.name == "line_2").transform.position);
	}

	[Fact]
	public void GravityCountsTheFlaggedAxesInTheirDirection () {
		G.gx = 0.6f;
		G.gy = -0.6f;
		G.gz = 0;
		// The cases expect the last argument to be axis bits, 1 for x, 2 for y and 4 for z: 3
		// fails on (0.5, 0.5, 0) because y opposes gy -0.6, and 4 fails because gz is 0.
		Assert.True (G.isInputGravity (0.5f, 0, 0, 1));
		Assert.False (G.isInputGravity (-0.5f, 0, 0, 1));
		Assert.True (G.isInputGravity (0.5f, -0.5f, 0.5f, 3));
		Assert.False (G.isInputGravity (0.5f, 0.5f, 0, 3));
		Assert.False (G.isInputGravity (0, 0, 0.5f, 4));
		Assert.True (G.isInputGravity (0, -0.5f, 0.5f, 2));
	}
}
