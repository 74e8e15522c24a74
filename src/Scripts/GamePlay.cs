/*
 * Runs one stage scene. Start resets the shared flags on G, picks the background music and loads
 * the sprite set for the stage range. It then parses G.wwwText: the second line holds five
 * item-box ids, a background number and an optional story-image number, and each later line
 * describes one object. With a story image it shows an explanation (or the exp prefab on stage 1)
 * and defers object creation; otherwise MakeObject runs at once. Update polls G flags to spawn
 * objects after the explanation, show the clear or continue overlay, redraw the item box and
 * forward taps, while OnGUI draws the chip count, hint, answer and story text.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class GamePlay : MonoBehaviour {
    public GameObject prefab;		//PrefabObject
    public GameObject bg_black;		//BGBlack
    public GameObject background;    //HaikeiObject
    public GameObject bg_clear;		//ClearBGPrefab
    public GameObject explain; 		//beforeMessege
    public GameObject bg_continue;	//colorBG
    public GameObject AdSelectPage;	//AdSelectPagePrefab
    
    public Sprite[] ItemBoxTex = new Sprite[31];		//textures of itembox
    public GameObject[] ItemBox = new GameObject[5];	//itembox
    private SpriteRenderer[] srItemBox = new SpriteRenderer[5];
    /// <summary>
    /// Last sprite id drawn per slot, so a slot's sprite is only reassigned when G.itembox changes.
    /// </summary>
    private int[] pastItemBox = new int[5];									//for rendering

    public Sprite blankItemBox;
    public GUISkin skin;
    public GUISkin resultSkin;
    public GUISkin endingSkin;
    
    private string hintText    = string.Empty;	//text of hint
    private string answerText  = string.Empty;	//text of answer
    
    private string storyText   = string.Empty;	//text of ScrollView
	private Vector2 scrollPosition;
	private int cntNewLine;
	private GUIStyle style;
	private GUIStyleState styleState;

	private bool isContinueInit;
	private int bg_gameplay;
	
	public GameObject exp;

	private int pastStage;
	/// <summary>
	/// Maps the stage to one of four sprite sets and reloads "mapping_N" into G.sprites only when
	/// the set differs from the last one. For example, stage 45 gives set 3: if pastStage was 2 it
	/// loads mapping_3, and stage 50 afterwards reuses it. pastStage starts at 0 on a new instance,
	/// so the first call always loads.
	/// </summary>
	private void InitLoadSprite()
	{
		int stageFlag = 1;
		if (G.stage > 60)
			stageFlag = 4;		//100-61
		else if (G.stage > 40)
			stageFlag = 3;		//60-41
		else if (G.stage > 20)
			stageFlag = 2;		//40-21

		if (pastStage == stageFlag)
			return;

		pastStage = stageFlag;
		G.sprites = Resources.LoadAll<Sprite>("mapping_" + stageFlag);
	}

	private void Start () {
		style = new GUIStyle();
		style.wordWrap = true;
		styleState = new GUIStyleState();

		//Common
		G.isHint = false;
		G.inputTrigger = false;
		G.itemSelect   = 0;
		G.commonFlag   = 0;
		G.isFade = false;
		G.isFlagSound = false;
		
		//check ui state
		G.isNextStage    = false;
		G.isHint         = false;
		G.isBackPause    = false;
		G.isShowHint     = false;
		G.isShowAnswer   = false;
		G.isHT           = false; //hint and answer
		G.isResult = false;
		G.isExplain      = false; //before play explain
		G.isExplained    = false;
		G.lockImageID32  = 0;
		G.lockImageID33	 = 0;
		G.isGameStart    = false;
		
		isContinueInit = false;

		G.isTapjoyShowing = false;
		G.isGetPointTapjoy = false;
		
		hintText   = string.Empty;
		answerText = string.Empty;
		storyText  = string.Empty;
		
		scrollPosition = Vector2.zero;
		
		//BGM
		SoundManager.Instance.StopSE();
		if (G.playingBGM != 2) {
			G.playingBGM = 2;
			SoundManager.Instance.StopBGM ();
			SoundManager.Instance.PlayBGM (G.playingBGM);
		}

		//GUI
		style.fontSize = 48*Screen.width/1080;
		style.normal   = styleState;

		InitLoadSprite();

		//Instantiate General Object
		if (G.wwwText.Length <= 2)
			return;
	
		//itembox parse
		string[] strList = G.wwwText[1].Split(',');
		for (int i=0;i<5;i++)
			G.itembox[i] = int.Parse(strList[i]);
        bg_gameplay = int.Parse(strList[5]);
        /** story **/
        bool existStory = false;
        background.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("bg" + bg_gameplay);
        // The story image is only considered on a fresh start. On a continue, existStory stays
        // false, so objects are made immediately and the explanation is skipped.
        if (!G.isContinue) {
            if (strList.Length >= 6)
            {
                // Field 6 counts as a story number only if it contains a digit. The sprite is set
                // on the explain prefab's bg_story child, so the copy instantiated below shows it.
                if (strList.Length > 6 && Regex.IsMatch(strList[6], @"\d"))
                {
                    existStory = true;
                    explain.GetComponent<Transform>().FindChild("bg_story").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("bg_story" + int.Parse(strList[6]));
                }
            }
            else
            {
                explain.GetComponent<Transform>().FindChild("bg_story").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("bg_story" + int.Parse(strList[6]));
            }
        }
		if (existStory)
		{
			// Stage 1 shows exp and leaves G.isExplain false. Objects are made later, in Update,
			// once G.isExplained becomes true.
			if (G.stage == 1)
			{
				Instantiate(exp,new Vector3(0,0,-9.5f),Quaternion.identity);
			}
			else
			{
				// isBackPause makes every GeneralObject's Update return early while the
				// explanation is up.
				G.isExplain = true;	//before play
	        	G.isBackPause = true;
				Instantiate(explain ,new Vector3(0,0,-9.5f),Quaternion.identity);
			}
		}
		else
		{
			MakeObject();
			G.isGameStart = true;
		}
		// Cleared so the next Start treats the stage as fresh unless G.isContinue is set again.
		G.isContinue = false;
	}
	
	/// <summary>
	/// Creates one prefab per data line from index 2 on, skipping lines whose first field has no
	/// digit. Each object is named "line_"+index, which ChangeState uses with GameObject.Find to
	/// reach linked objects, and SetState receives its fields and that index.
	/// </summary>
	private void MakeObject () {
		for(int j=2;j<G.wwwText.Length;j++)
        {
			string[] strList = G.wwwText[j].Split(',');
			if (!Regex.IsMatch(strList[0],@"\d")) continue;

			GameObject go = Instantiate(prefab,Vector3.zero,Quaternion.identity) as GameObject;
			go.name = "line_" + j;
			GeneralObject go_script = go.GetComponent <GeneralObject>();
			go_script.SetState(strList,j);
		}
	}
	
	/// <summary>
	/// Caches the five item-box renderers before Start. Because pastItemBox starts at 0, any
	/// nonzero item id gets its sprite on the first Update.
	/// </summary>
	private void Awake()
    {
        bg_black.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.8f);

		//init itemselect
		for (int i=0;i<5;i++) {
			pastItemBox[i] = 0;
			srItemBox[i] = ItemBox[i].GetComponent<SpriteRenderer>();
		}
	}
	
	/// <summary>
	/// Only stage 7 sends the plugin notification; it is called once per stage clear from Update.
	/// </summary>
	void notify ()
    {
		if (G.stage == 7)
			UnityPlugin.ins.NotifyPid ("2", "7");
	}
	
	/// <summary>
	/// Static, so the count survives scene reloads. Clears and continues both add to it, and every
	/// third one shows an interstitial and restarts the count.
	/// </summary>
	static int adCount = 0;
	private void Update () {
		// has clicked back key
		if (Input.GetKey("escape") && !G.isAdmobShowing) {
			PlayerPrefs.SetInt ("ad_tmp_stage", -1);
			Application.LoadLevel("Title");
		}

		if (!G.isExplain) {
			// isExplained is one-shot: clearing it here makes MakeObject run only once after the
			// explanation ends.
			if (G.isExplained) {
				G.isGameStart = true;
				G.isExplained = false;
				MakeObject();
			}
			if (G.isNextStage) {
				G.isIndooorsShow = false;
				G.isResult   = true;
				G.isNextStage = false;
				G.isGameStart	 = false;
				Instantiate(bg_clear,new Vector3(0,0,-9.7f),Quaternion.identity);
				notify();
                // G.stage moves past 100 only here, after notify and the clear overlay have used
                // the old value.
                if (G.stage == 100)
                {
                    //for check the ad will be played
                    G.stage++;
                }

				//SE
				SoundManager.Instance.StopSE();
				SoundManager.Instance.PlaySE(37);

				adCount++;
				if (adCount >= 3) {
					iAD.instance.interstitial ();
					adCount = 0;
				}
			} else if (G.isContinue) {
				// isContinueInit limits the continue overlay and its ad count to once per scene,
				// even though this branch keeps running while G.isContinue stays true.
				if (!isContinueInit) {
					isContinueInit = true;
					Instantiate(bg_continue,new Vector3(0,0,-9.7f),Quaternion.identity);
					adCount++;
					if (adCount >= 3) {
						iAD.instance.interstitial ();
						adCount = 0;
					}
				}
				G.isIndooorsShow = false;
			}
			//itembox sprite disp
			for (int i=1;i<6;i++) {
				int j=i-1;
				if (pastItemBox[j] != G.itembox[j]) {
					pastItemBox[j] = G.itembox[j];
					srItemBox[j].sprite = ItemBoxTex[G.itembox[j]];
				}
				if (G.itembox[j] > 0) {
					if (G.itemSelect == i)
                    {
						srItemBox[j].color = new Color(1,1,1,1);
					}
                    else {
						srItemBox[j].color = new Color(0.5f,0.5f,0.5f,1);
					}
				}
                else {
					srItemBox[j].color = new Color(0.5f,0.5f,0.5f,1);
				}
			}
		}

		//each 1/30 seconds
		G.InputAccel();
		// Input is sampled every frame, even during the explanation, before taps are tested.
		G.InputSlide();
		
		// A touch that hits a collider sends HitRoutine to that object; GeneralObject handles it.
		if (G.TouchBegan())
        {
			RaycastHit2D hit2d = G.JudgeHit();
			if (hit2d) {
				hit2d.collider.gameObject.SendMessage("HitRoutine");
			}
		}
	}
    


	private void OnGUI()
    {
		if (G.isGameStart) 
        {
			GUI.Label(G.R(420,670,480,800, camera), "" + TestServer.ins.Chip, G.newStyle (28, Color.white));
		}

		//Draw Hint Scene
		if (G.isShowHint)
        {
			// Built once on first display, with each backslash turned into a newline. The cached
			// text stays until Start clears it.
			if (hintText == string.Empty)
            {
				string text = G.isJapanese ? G.hintText [G.stage] : G.hintText2 [G.stage];
				for (int i=0; i<text.Length; i++) {
					hintText += text.Substring (i, 1) == "\\" ? "\n" : text.Substring (i, 1);
				}
			}
			GUI.Label(G.R(110,300,336,566, camera), hintText, G.newStyle (28, Color.black));
		}
		
		//Draw Answer Scene
		if (G.isShowAnswer) {
			// scrollPosition.y accumulates G.dy but is capped at +2 per call. For example, dy 5
			// adds 2 and dy -3 subtracts 3.
			if (G.dy > 2) {
				scrollPosition.y += 2;
			} else {
				scrollPosition.y += G.dy;
			}
			// Built once like the hint, also resetting the scroll and counting line breaks in
			// cntNewLine.
			if (answerText == string.Empty) {
				cntNewLine = 0;
				scrollPosition.y = 0;
				string text = G.isJapanese ? G.answerText [G.stage] : G.answerText2 [G.stage];
				for (int i=0; i<text.Length; i++) {
					if (text.Substring (i, 1) == "\\") {
						answerText += "\n";
						cntNewLine++;
					} else {
						answerText += text.Substring (i, 1);
					}
				}
			}
			GUI.Label (G.R(24,100,428,800, camera), answerText, G.newStyle (28, Color.white));
		}
		
		//Draw Explanation Before PlayStart
		if (G.isExplain) {
			if (G.dy > 2) {
				scrollPosition.y += 2;
			} else {
				scrollPosition.y += G.dy;
			}
			// Same one-time build as the answer, drawn with a smaller font.
			if (storyText == string.Empty)
            {
				cntNewLine = 0;
				scrollPosition.y = 0;
				var text = G.isJapanese ? G.storyText [G.stage] : G.storyText2 [G.stage];
                for (int i = 0; i < text.Length; i++)
                {
                    if (text.Substring(i, 1) == "\\")
                    {
                        storyText += "\n";
                        cntNewLine++;
                    }
                    else
                    {
                        storyText += text.Substring(i, 1);
                    }
                }
            }

            GUI.Label(G.R(24, 100, 428, 800, camera), storyText, G.newStyle(22, Color.white));	
		}
	}
}
