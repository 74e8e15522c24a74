/*
 * Shares game state across scenes as static fields, such as stage progress, the five item slots,
 * the stage's data lines and the story, hint and answer texts in two languages, alongside input
 * and layout helpers. InputSlide and InputAccel copy this frame's touch movement and tilt into dx,
 * dy and gx, gy, gz. Each must run once a frame before anything reads those fields, isInputGravity
 * included. R and newStyle scale a 480x800 layout to the real screen.
 */
using UnityEngine;

// the game's shared state
public static class G {
	public const int MAXSTAGE = 2;		//stages shipped

	public static int stage;
	public static int clearStage;
	public static int[] itembox = new int[5];		//item ids of the five slots
	public static int itemSelect;					//selected slot 1-5, 0 none
	public static int commonFlag;
	public static int[] animeDB = new int[1000];	//sprite id per data line
	public static Sprite[] sprites;
	public static string[] wwwText = new string[0];	//the stage's data lines

	//one entry a stage, index 0 empty; "\\" is a line break
	public static string[] hintText = { "", "箱は二回たたくと開く\\鍵は扉に使おう", "時計が鳴るまで待とう" };
	public static string[] hintText2 = { "", "Tap the box twice to open it.\\Use the key on the door.", "Wait for the clock to ring." };
	public static string[] answerText = { "", "箱を二回たたいて鍵を取る\\鍵を選んで扉をたたく\\出口をたたく", "三秒待って出てきた出口をたたく" };
	public static string[] answerText2 = { "", "Tap the box twice and take the key.\\Select the key and tap the door.\\Then tap the exit.", "Wait three seconds, then tap the exit that appears." };
	public static string[] storyText = { "", "妖怪の家に閉じ込められた", "次の部屋には古い時計がある\\じっと待つのだ" };
	public static string[] storyText2 = { "", "You are locked in the yokai's house.", "The next room has an old clock.\\Just wait." };

	public static int initFinishedPrefab;
	public static int playingBGM;
	public static int slidingNum = -1;		//-1 while nothing slides
	public static float dx, dy;				//touch move since the last frame
	public static float gx, gy, gz;			//acceleration
	public static bool inputTrigger;
	public static int lockImageID32, lockImageID33;

	public static bool isAdmobShowing, isAndroidAd, isBackPause, isContinue, isDestroyTitle, isExplain, isExplained;
	public static bool isFade, isFlagSound, isGameStart, isGetPointTapjoy, isHT, isHint, isJapanese, isNextStage;
	public static bool isPushHintAnswer, isResult, isShowAnswer, isShowHint, isTapjoyShowing, isTitleInit, isUnlockHint;
	public static bool isIndooorsShow = true;
	public static bool isTestMode = false;

	private static Vector3 lastTouch;

	public static bool TouchBegan () {
		return Input.GetMouseButtonDown (0);
	}

	public static bool TouchEnded () {
		return Input.GetMouseButtonUp (0);
	}

	public static RaycastHit2D JudgeHit () {
		return Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
	}

	public static void InputSlide () {
		// The press frame gives zero movement, so the jump from where the last touch ended isn't
		// counted; e.g. a touch pressed at x 100 and held at 112 next frame gives dx 12.
		if (Input.GetMouseButton (0) && !TouchBegan ()) {
			dx = Input.mousePosition.x - lastTouch.x;
			dy = Input.mousePosition.y - lastTouch.y;
		} else {
			dx = 0;
			dy = 0;
		}
		lastTouch = Input.mousePosition;
	}

	public static void InputAccel () {
		gx = Input.acceleration.x;
		gy = Input.acceleration.y;
		gz = Input.acceleration.z;
	}

	//flag 1:x 2:y 4:z, each value reached in its direction
	public static bool isInputGravity (float x, float y, float z, int flag) {
		// Axes whose bit is clear are skipped, so flag 0 always gives true; flag 5 tests x and z
		// only.
		if ((flag & 1) == 1 && !isReached (gx, x))
			return false;
		if ((flag & 2) == 2 && !isReached (gy, y))
			return false;
		if ((flag & 4) == 4 && !isReached (gz, z))
			return false;
		return true;
	}

	private static bool isReached (float g, float v) {
		// The target's sign picks the direction: v -0.5 needs g at or below -0.5, v 0.5 needs at
		// least 0.5, and v 0 counts as positive.
		return v < 0 ? g <= v : g >= v;
	}

	//screen rect of a box of the 480x800 layout
	public static Rect R (float x1, float y1, float x2, float y2, Camera cam) {
		// Each axis scales on its own, so on a 960x1600 screen the box (0, 0, 240, 400) becomes x
		// 0, y 0, width 480, height 800.
		float sx = Screen.width / 480f;
		float sy = Screen.height / 800f;
		return new Rect (x1 * sx, y1 * sy, (x2 - x1) * sx, (y2 - y1) * sy);
	}

	public static GUIStyle newStyle (int size, Color color) {
		GUIStyle style = new GUIStyle ();
		style.wordWrap = true;
		// Integer arithmetic truncates: size 15 on a 500-wide screen gives 7500 / 480 = 15.
		style.fontSize = size * Screen.width / 480;
		style.normal.textColor = color;
		return style;
	}
}
