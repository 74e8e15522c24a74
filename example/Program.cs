// Plays the engine's part: builds the scenes and prefabs with the game's scripts, runs the frames (1/30 s each)
// and reads typed commands, one a line: tap NAME | tap X Y | drag NAME DX DY | tilt X Y Z | wait S | key NAME |
// dialog LABEL | look. After each, the game runs on for one second.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// stands in for the engine's UI event system in Title, Select and StageComplete
public class Tap : MonoBehaviour {
	/// <summary>
	/// Acts only on the frame a touch begins, sending HitRoutine to the object whose collider
	/// G.JudgeHit returns. Only MainCamera(true) adds this component, so Loading and GamePlay have
	/// no such dispatch.
	/// </summary>
	void Update () {
		if (G.TouchBegan ()) {
			RaycastHit2D hit = G.JudgeHit ();
			if (hit) {
				hit.collider.gameObject.SendMessage ("HitRoutine");
			}
		}
	}
}

public static class Program {
	/// <summary>
	/// The parent is set before localPosition, so the coordinates are relative to it. The sprite,
	/// named like the object and 48 by 48 unless sized, is what Centre measures when there is no
	/// collider.
	/// </summary>
	static GameObject Obj (string name, float x, float y, float z, GameObject parent = null, float w = 48, float h = 48) {
		GameObject o = new GameObject (name);
		if (parent != null) o.transform.parent = parent.transform;
		o.transform.localPosition = new Vector3 (x, y, z);
		o.AddComponent<SpriteRenderer> ().sprite = new Sprite (name, w, h);
		return o;
	}

	/// <summary>
	/// Children sit at z -1, one unit nearer the camera than their page; the component is returned
	/// so its fields can be set in the same expression.
	/// </summary>
	static T Button<T> (string name, float x, float y, GameObject parent = null) where T : Component {
		GameObject o = Obj (name, x, y, parent == null ? 0 : -1, parent);
		o.AddComponent<BoxCollider2D> ();
		return o.AddComponent<T> ();
	}

	// a full-screen page; a filter also takes the taps that reach it
	static GameObject Page (string name, bool filter) {
		GameObject o = Obj (name, 0, 0, 0, null, 480, 800);
		if (filter) o.AddComponent<BoxCollider2D> ();
		return o;
	}

	static Sprite[] Sprites (params string[] names) {
		return names.Select (n => new Sprite (n)).ToArray ();
	}

	/// <summary>
	/// With the camera here, Centre maps world (0, 0) to screen (0, 800) and world (480, -800) to
	/// screen (480, 0), so layouts use x from 0 and y down from 0.
	/// </summary>
	static GameObject MainCamera (bool tap) {
		GameObject cam = new GameObject ("Main Camera");
		cam.transform.position = new Vector3 (240, -400, -10);
		cam.AddComponent<Camera> ();
		if (tap) cam.AddComponent<Tap> ();
		return cam;
	}

	/// <summary>
	/// Objects made outside the scene lambdas are built once and shared: prefab templates go into
	/// Engine.resources under Prefabs paths, and the rest into script fields. Each lambda builds
	/// its camera and buttons again when its scene loads.
	/// </summary>
	public static void Build () {
		GameObject indicator = Page ("Indicator", true);
		indicator.AddComponent<IndicatorAutoDestroy> ();
		indicator.AddComponent<IndicatorBG> ();
		// SoundManager and TestServer reach the game only through Initialize.AdPrefab in Title.
		GameObject soundManager = new GameObject ("SoundManager");
		soundManager.AddComponent<SoundManager> ();
		GameObject testServer = new GameObject ("TestServer");
		testServer.AddComponent<TestServer> ();
		GameObject general = new GameObject ("GeneralObject");
		general.AddComponent<SpriteRenderer> ();
		general.AddComponent<GeneralObject> ();

		GameObject selectHint = Page ("SelectHint", true);
		selectHint.AddComponent<BackFilter> ();
		Button<Hint2> ("Hint2", 96, -400, selectHint);
		Button<Answer> ("Answer", 240, -400, selectHint);
		Button<SelectHintClose> ("SelectHintClose", 384, -400, selectHint);
		GameObject showHint = Page ("ShowHint", true);
		showHint.AddComponent<HintText> ();
		Button<HintClose> ("HintClose", 216, -650, showHint);
		GameObject showAnswer = Page ("ShowAnswer", true);
		showAnswer.AddComponent<AnsPage> ().ans = Obj ("AnswerPicture", 120, -450, -1, showAnswer, 240, 160);
		Button<AnsClose> ("AnsClose", 216, -650, showAnswer);
		GameObject selectFree = Page ("SelectFree", true);
		selectFree.AddComponent<BGAdPage> ().window = Sprites ("window_test", "window");
		selectFree.AddComponent<BackFilter> ();
		Button<AdWall> ("AdWall", 96, -400, selectFree).indicator = indicator;
		Button<AdMovie> ("AdMovie", 240, -400, selectFree);
		Button<DialogClose> ("DialogClose", 384, -400, selectFree);
		Engine.resources["Prefabs/SelectHint"] = selectHint;
		Engine.resources["Prefabs/ShowHint"] = showHint;
		Engine.resources["Prefabs/ShowAnswer"] = showAnswer;
		Engine.resources["Prefabs/SelectFree"] = selectFree;

		// Built in reverse order, Exp2 then Exp1 then ExPage, since each page's script needs the
		// next page already made: Exp1 holds Exp2, and AnsCloseEx holds Exp1.
		GameObject exp2Page = Page ("Exp2", true);
		exp2Page.AddComponent<exp2> ().sprite = Sprites ("exp2_ja", "exp2_en");
		GameObject exp1Page = Page ("Exp1", true);
		exp1 e1 = exp1Page.AddComponent<exp1> ();
		e1.exp = exp2Page;
		e1.sprite = Sprites ("exp1_ja", "exp1_en");
		GameObject exPage = Page ("ExPage", true);
		Obj ("bg_story", 0, -100, -0.5f, exPage, 480, 300);
		Button<AnsCloseEx> ("AnsCloseEx", 216, -650, exPage).exp = exp1Page;
		GameObject clear = Page ("Clear", false);
		Button<ResultNext> ("ResultNext", 96, -500, clear);
		Button<ResultShare> ("ResultShare", 216, -500, clear).indicator = indicator;
		Button<ResultReview> ("ResultReview", 336, -500, clear);
		Button<ToTitle> ("ToTitle", 96, -600, clear);
		Button<GoodApps> ("GoodApps", 216, -600, clear);
		GameObject continueBG = Page ("ContinueBG", false);
		continueBG.AddComponent<ContinueRandom> ().bg = Sprites ("continue1", "continue2", "continue3", "continue4");
		Button<Continue> ("Continue", 96, -500, continueBG);
		Button<ToTitle> ("ToTitle", 216, -500, continueBG);
		Button<ResultShare> ("ResultShare", 336, -500, continueBG).indicator = indicator;
		GameObject popupItem = Page ("PopupItem", false);
		popupItem.AddComponent<PopupItemShow> ();
		Button<PopupItemClose> ("PopupItemClose", 216, -650, popupItem);

		Engine.scenes["Title"] = () => {
			MainCamera (true);
			Initialize init = new GameObject ("Initialize").AddComponent<Initialize> ();
			init.AdPrefab = new GameObject[] { soundManager, testServer };
			init.clearStage = -1;
			init.indicator = indicator;
			Button<ButtonNewGame> ("ButtonNewGame", 120, -400);
			Button<ButtonLoadGame> ("ButtonLoadGame", 312, -400);
			Button<ButtonEnglish> ("ButtonEnglish", 120, -500);
			Button<ButtonJapanese> ("ButtonJapanese", 312, -500);
			Button<ButtonOtherApps> ("ButtonOtherApps", 120, -600);
			Button<InDooors> ("InDooors", 312, -600).gameObject.AddComponent<OpenIndooors> ();
		};
		Engine.scenes["Select"] = () => {
			MainCamera (true);
			// Stage buttons run along y -300, 72 apart starting from x 72, so Stage2 sits at 144.
			for (int i = 1; i <= G.MAXSTAGE; i++) {
				Button<ButtonStage> ("Stage" + i, 72 * i, -300).stage = i;
			}
			Button<ToTitle> ("ToTitle", 216, -700);
		};
		Engine.scenes["Loading"] = () => {
			MainCamera (false);
			new GameObject ("Loading").AddComponent<Loading> ();
		};
		Engine.scenes["StageComplete"] = () => {
			MainCamera (true);
			Button<StageCompleteClose> ("StageCompleteClose", 216, -650, Page ("StageComplete", false));
		};
		Engine.scenes["GamePlay"] = () => {
			GamePlay gp = MainCamera (false).AddComponent<GamePlay> ();
			gp.prefab = general;
			// bg_black at z 2 and background at z 1 lie behind the stage objects, which print at z
			// -1.
			gp.bg_black = Obj ("bg_black", 0, 0, 2, null, 480, 800);
			gp.background = Obj ("background", 0, 0, 1, null, 480, 800);
			gp.bg_clear = clear;
			gp.explain = exPage;
			gp.bg_continue = continueBG;
			gp.exp = exp1Page;
			// item0 is the empty-slot sprite every box starts with; tests see a slot return to it
			// once its item is used.
			gp.ItemBoxTex = Enumerable.Range (0, 31).Select (i => new Sprite ("item" + i)).ToArray ();
			gp.ItemBox = new GameObject[] {
				Button<ButtonItem> ("ButtonItem", 0, -736).gameObject,
				Button<ButtonItem2> ("ButtonItem2", 48, -736).gameObject,
				Button<ButtonItem3> ("ButtonItem3", 96, -736).gameObject,
				Button<ButtonItem4> ("ButtonItem4", 144, -736).gameObject,
				Button<ButtonItem5> ("ButtonItem5", 192, -736).gameObject
			};
			gp.ItemBox[0].GetComponent<ButtonItem> ().pop = popupItem;
			gp.ItemBox[1].GetComponent<ButtonItem2> ().pop = popupItem;
			gp.ItemBox[2].GetComponent<ButtonItem3> ().pop = popupItem;
			gp.ItemBox[3].GetComponent<ButtonItem4> ().pop = popupItem;
			gp.ItemBox[4].GetComponent<ButtonItem5> ().pop = popupItem;
			foreach (GameObject slot in gp.ItemBox) slot.GetComponent<SpriteRenderer> ().sprite = gp.ItemBoxTex[0];
			GameObject behind = new GameObject ("GamePlayBehind");
			behind.AddComponent<GamePlayBehind> ();
			Button<Hint> ("Hint", 240, 0, behind).sp = Sprites ("hint", "hint_pushed");
			Button<PopupHint> ("PopupHint", 288, 0, behind);
			Button<StageSelect> ("StageSelect", 336, 0, behind).sp = Sprites ("stageselect", "stageselect_pushed");
			Button<OtherApps> ("OtherApps", 384, 0, behind).sp = Sprites ("otherapps", "otherapps_pushed");
			foreach (Transform c in behind.transform) c.gameObject.tag = "StageButton";
			new GameObject ("TapjoyPlugin").AddComponent<TapjoyPlugin> ();
		};
	}

	public static void Run (float seconds) {
		// Frames are seconds times 30, rounded: wait 4 runs 120 frames, wait 0.1 runs 3, and zero
		// or less runs none.
		for (int i = 0; i < Math.Round (seconds * 30); i++) Engine.Frame ();
	}

	public static void Press (Vector3 p) {
		Engine.mousePosition = p;
		// mouseDown lasts this one frame while mouseHeld stays set until Release, so a drag's
		// later frames count as held rather than as new presses.
		Engine.mouseDown = Engine.mouseHeld = true;
		Engine.Frame ();
		Engine.mouseDown = false;
	}

	public static void Release () {
		Engine.mouseHeld = false;
		Engine.mouseUp = true;
		Engine.Frame ();
		Engine.mouseUp = false;
	}

	// the screen pixel at the centre of the first live object of that name
	public static Vector3? Centre (string name) {
		// Plain names also match instantiated (Clone) copies; inactive objects are skipped, and
		// Engine.objects order picks among duplicates.
		GameObject o = Engine.objects.FirstOrDefault (g => (g.name == name || g.name == name + "(Clone)") && g.activeInHierarchy);
		if (o == null) {
			Engine.Print ("no " + name + " here");
			return null;
		}
		BoxCollider2D box = o.GetComponent<BoxCollider2D> ();
		SpriteRenderer sr = o.GetComponent<SpriteRenderer> ();
		// The size comes from the collider first, then the sprite rect, else zero, which leaves
		// the point on the object's position.
		Vector2 size = box != null ? box.size : sr != null && sr.sprite != null ? new Vector2 (sr.sprite.rect.width, sr.sprite.rect.height) : Vector2.zero;
		Vector3 p = o.transform.position - Camera.main.transform.position;
		// The position is read as the top-left corner, so half the size goes right and down, and
		// 240 and 400 turn camera-relative units into screen pixels. For example, an object at
		// (96, -400) sized 48 by 48 gives (120, 376).
		return new Vector3 (p.x + size.x / 2 + 240, p.y - size.y / 2 + 400, 0);
	}

	static void Look () {
		foreach (GameObject o in Engine.objects) {
			SpriteRenderer sr = o.GetComponent<SpriteRenderer> ();
			// Only active objects with an enabled renderer print; the tests search for this exact
			// wording.
			if (o.activeInHierarchy && sr != null && sr.enabled) {
				Engine.Print (o.name + " sprite=" + (sr.sprite == null ? "none" : sr.sprite.name) + " color=" + sr.color + " at " + o.transform.position);
			}
		}
		foreach (string label in Engine.labels) Engine.Print ("GUI: " + label);
	}

	static void Main () {
		// Invariant culture lets float.Parse read 0.9 and makes colours print as (1, 1, 1, 0.3) on
		// any locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Build ();
		Engine.LoadLevel ("Title");
		Run (1);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			// A blank line is skipped before the echo, so it prints nothing and moves no time on.
			if (words.Length == 0) continue;
			// Play.Looks splits the output on this echo.
			Engine.Print ("> " + line.Trim ());
			Vector3? p;
			if (words[0] == "tap" && words.Length == 3) {
				Press (new Vector3 (float.Parse (words[1]), float.Parse (words[2]), 0));
				Release ();
			} else if (words[0] == "tap" && words.Length == 2 && (p = Centre (words[1])) != null) {
				Press (p.Value);
				Release ();
			} else if (words[0] == "drag" && words.Length == 4 && (p = Centre (words[1])) != null) {
				Press (p.Value);
				// Ten steps of a tenth each: drag line_3 120 0 moves the pointer 12, 24, … 120
				// pixels right, one frame each, and Release ends there.
				for (int i = 1; i <= 10; i++) {
					Engine.mousePosition = p.Value + new Vector3 (float.Parse (words[2]) * i / 10, float.Parse (words[3]) * i / 10, 0);
					Engine.Frame ();
				}
				Release ();
			} else if (words[0] == "tilt" && words.Length == 4) {
				// The tilt holds for every later frame until the next tilt.
				Engine.acceleration = new Vector3 (float.Parse (words[1]), float.Parse (words[2]), float.Parse (words[3]));
			} else if (words[0] == "wait" && words.Length == 2) {
				// With the second added after every command, wait 3 moves the game on four
				// seconds.
				Run (float.Parse (words[1]));
			} else if (words[0] == "key" && words.Length == 2) {
				Engine.key = words[1];
				Engine.Frame ();
				Engine.key = null;
			} else if (words[0] == "dialog" && words.Length >= 2) {
				// Substring(7) drops "dialog " so a label containing spaces arrives whole; the
				// second Trim removes any extra spaces before it.
				DialogManager.Instance.Press (line.Trim ().Substring (7).Trim ());
			} else if (words[0] == "look") {
				Look ();
			} else if (words.Length == 1 || words[0] != "tap" && words[0] != "drag") {
				Engine.Print ("unknown command: " + line.Trim ());
			}
			// Unknown commands are also followed by one second of frames.
			Run (1);
		}
	}
}
