/*
 * Drives one puzzle object built from a comma-split data line. SetState decodes the fields: 0
 * sprite or animation, 1–3 grid position, 4 visibility and hit checks, 5 process type (1 tap
 * count, 128 timer, above 1000 tilt, other values slide bits) with 6 its threshold, 7 required
 * item, 8 and 9 flag masks, 10 reward or event, and 11 on the next state plus states for linked
 * objects. Each frame, Update tests the preconditions and then runs the timer, tilt and slide
 * routines. When one of them or HitRoutine sets isChangeState, ChangeState applies the effects and
 * rewrites this object and its linked objects through SetStateMini. ResetCollider swaps sprites
 * and records the id in G.animeDB.
 */
using UnityEngine;
using System.Collections;

public class GeneralObject : MonoBehaviour
{
	/// <summary>
	/// Sprite ids from field 0. With three or more '|' parts, the last part is the frame delay in
	/// hundredths of a second, not a frame.
	/// </summary>
	private int[] animations    = new int[1];
	private SpriteRenderer sr;							//SpriteRenderer
	private Transform      tf;							//Transform

	private string[] state;								//custom state from wwwText

	/// <summary>
	/// Data-line index, also the key into G.animeDB and the value matched against G.slidingNum.
	/// </summary>
	private int      myname;							//my line number
    public bool isConcreate;							//If the collider is neseccary, set true
    private int      touchCnt;							//touch counter
	private int      hitType;							//hit type number
	private float    slideDx;							//slide dx

	private bool     isUpdate;							//update flag
	private bool	 isUseItem;							//Is use item trigger
	private float    timer;								//timer counter
	private bool     isTimer;							//timer state flag
	private bool     isHitJudge;						//hit judge
	private bool     isChangeState;						//change state trigger
	
	/// <summary>
	/// Tilt thresholds from field 6, up to three '|' parts. For types 2000 and up, a positive
	/// component also lets that axis of G.gx/gy/gz move the object.
	/// </summary>
	private float[]  judgeVec = new float[3]{0,0,0};	//for gravity judge vector
	private int      judgeGravityFlag;					//for gravity judge type

	private int      animeCnt;							//Animation Counter
	private int		 animeCntPast;
	private float    animeTimer;						//Animation Chenge Timer
	private float    animeSpeed;						//Animation Change Speed

	public bool      isDeleteItem;						//Delete Item DB

	public int		 debugAnimeID;						//Debug:CurrentImageID

	private void Awake()
    {
		sr = GetComponent<SpriteRenderer>();
		tf = GetComponent<Transform>();
		
		//init state
		this.state       = new string[1];
		
		//init actual state
		this.myname      = 0;
        this.isConcreate = false;
		this.touchCnt    = 0;
		this.hitType     = 0;
		this.slideDx     = 0;

		this.isUpdate    = false;
		this.isUseItem 	 = false;
		this.timer       = 0;
		this.isTimer     = false;
		this.isHitJudge  = false;
		this.isChangeState  = false;
		this.isDeleteItem = false;

		this.animeTimer  = 0;
		this.animeSpeed  = 0;
		this.animeCnt    = 0;
		this.animeCntPast = 0;
	}
	
	private void Update()
    {
		if (G.isBackPause || G.isResult || G.isContinue)
            return;

		//SetState()が完了するまでは追加処理をしない
		if (!this.isUpdate)
            return;
		
		//画面外に出た時、画面内に収める
		float px = tf.position.x;
		float py = tf.position.y;
		// Keeps x within 0..480 world units every frame; y is left free.
		if (px < 0) px = 0;
		if (px > 480) px = 480;
		tf.position = new Vector3 (px, py, tf.position.z);

		/** hit judge condition **/
		this.isHitJudge = ConditionBeforeHitJudge ();

		/** processing type **/
		TimerRoutine ();
		GravityRoutine ();
		SlideRoutine ();
		
		// Applied after all three routines, so several triggers in one frame cause a single
		// ChangeState.
		if (this.isChangeState) {
			ChangeState();
			this.isChangeState = false;
		}

		AnimeRoutine();
	}

	/// <summary>
	/// Advances animeCnt each time animeTimer passes animeSpeed, wrapping before the last element
	/// because that slot holds the delay. For example, "3|4|5|20" cycles sprites 3, 4, 5 every 0.2
	/// s. With one id the count stays 0 and no coroutine starts.
	/// </summary>
	private void AnimeRoutine () {
		animeTimer += Time.deltaTime;
		if (animeTimer > animeSpeed) {
			animeTimer = 0;
			animeCnt++;
			if (animeCnt >= animations.Length-1) {
				animeCnt = 0;
			}
			if (animeCntPast != animeCnt) {
				animeCntPast = animeCnt;
				StartCoroutine(ResetCollider(animations[animeCnt]));
			}
		}
	}
	
	/*
	 * Hit judge condition
	 */
	private bool ConditionBeforeHitJudge ()
	{
        /** concreate setting **/
        if (!this.isConcreate)
            return false;
		
		//require item
		if (this.state.Length > 7 && int.Parse(this.state[7]) != 0) {
			//no item selected
			if (G.itemSelect == 0) {
				return false;
			}
			//no match item
			if (int.Parse(this.state[7]) != G.itembox[G.itemSelect-1]) {
				// G.itemSelect is 1-based, hence the -1. A match sets isUseItem so ChangeState may
				// remove the item.
				return false;
			}
			
			isUseItem = true;
		}
		
		//check commonFlag
		if (this.state.Length > 8) {
			// All bits of the field-8 mask must be set in G.commonFlag. For example, mask 6 passes
			// with commonFlag 7 and fails with 5.
			int andNum = int.Parse(this.state[8]);
			//flag exist
			if (andNum > 0) {
				//Not Match
				if ((G.commonFlag & andNum) != andNum) {
					return false;
				}
				//Checker
				if (myname <= 0) {
					return false;
				}
			}
		}

		/** Timer on/off **/
		if (state.Length > 5 && state[5] != string.Empty) {
			// Type 128 re-arms the timer on every check, because SetStateMini clears isTimer
			// without touching state.
			if (int.Parse(state[5]) == 128) {
				isTimer = true;
			}
		}

		/** item box full checker **/
		if (state.Length > 10) {
			// A reward id 1..99 in field 10 blocks the object while all five slots are nonzero, so
			// it waits for a free slot.
			if (int.Parse(state[10]) > 0 && int.Parse(state[10]) < 100) {
				int cnt = 0;
				for(;cnt<5;cnt++) {
					if (G.itembox[cnt] == 0) {
						break;
					}
				}
				if (cnt == 5)
					return false;
			}
		}

		return true;
	}
	
	/*
	 * Timer Type
	 */
	private void TimerRoutine ()
	{
		// Losing the precondition resets the timer, so field 6 is a count of uninterrupted
		// seconds; "2.5" fires after 2.5 s of continuous eligibility.
		if (!isHitJudge) {
			timer = 0;
			return;
		}
		//return fail
		if (!this.isTimer) {
            return;
		}
		this.timer += Time.deltaTime;
		if(this.timer > float.Parse(state[6])){
			isChangeState = true;
			this.timer = 0;
		}
	}
	
	/*
	 * Gravity Type
	 */
	private void GravityRoutine ()
	{
		if (!isHitJudge)
			return;
		//if Not Gravity Type
		if (hitType <= 1000)
			return;
		// Types above 1000 are tilt types. SetState has already stripped 1000 or 2000 from the
		// type to form judgeGravityFlag.
		if (G.isInputGravity (judgeVec [0], judgeVec [1], judgeVec [2],judgeGravityFlag)) {
			isChangeState = true;
		}
		if (hitType >= 2000) {
			float dgx = judgeVec[0] > 0 ? G.gx : 0;
			float dgy = judgeVec[1] > 0 ? G.gy : 0;
			float dgz = judgeVec[2] > 0 ? G.gz : 0;
			tf.position = new Vector3 (tf.position.x + dgx, tf.position.y + dgy, tf.position.z + dgz);
		}
		if (isChangeState) {
			// Zeroing hitType stops both the tilt check and the movement until SetState sets a
			// type again.
			hitType = 0;
		}
	}
	
	/*
	 * Slide Type
	 */
	private void SlideRoutine ()
	{
		if (!isHitJudge)
			return;
		//if not slideable type
		if (hitType == 1)
			return;
		//if not sliding
		if ((hitType & 1) != 1) {
			// Bit 0 is set by HitRoutine while this object is being touched.
			return;
		}
		//change state has finished. not sliding type
		if ((hitType > 16 && hitType < 32) || hitType > 48) {
			return;
		}
		//I am not sliding so return.
		if (G.slidingNum != this.myname) {
			// Only the object whose line HitRoutine last stored in G.slidingNum responds.
			return;
		}
		//finish slideroutine
		if (G.TouchEnded() && (int.Parse(state[5]) & 4) != 4) {
            //Touch状態が途切れた場合
			hitType = hitType - (hitType & 1);
			//init
			slideDx = 0;
			G.slidingNum = -1;
			return;
		}
		//aside:4 dxy:8
		float dx = 0;
		float dy = 0;
		// Bit 8 follows both axes and never triggers a change. Bit 2 follows x and accumulates
		// slideDx. Otherwise only y counts.
		if ((hitType & 8) == 8) {
			dx = G.dx;
			dy = G.dy;
		} else if ((hitType & 2) == 2) { //aside
			slideDx += G.dx;
			dx = G.dx;
			dy = 0;
		} else {
			dy = G.dy;
			dx = 0;
		}
		if ((hitType & 4) == 4) {  //move it
			// The object moves by a tenth of the input delta.
			tf.position = new Vector3(tf.position.x + 0.1f*dx,tf.position.y+0.1f*dy,tf.position.z);
		}
		//dxy
		if ((hitType & 8) == 8) {
			return;
		}
		//aside
		if ((hitType & 2) == 2) {
			// Horizontal slides fire when the accumulated slideDx passes field 6 in the direction
			// of its sign; for example, -30 needs slideDx below -30.
			float slideCompare = float.Parse(state[6]);
			//plus
			if (slideCompare > 0) {
				if (slideDx > slideCompare) {
					isChangeState = true;
				}
			} else if (slideCompare < 0) {	//mynus
				if (slideDx < slideCompare) {
					isChangeState = true;
				}
			}
		} else {	//updown
			// Vertical slides compare only this frame's G.dy with field 6, not a running total.
			float nowDy = float.Parse(state[6]);
			//plus
			if (nowDy > 0) {
				if (G.dy > nowDy) {
					isChangeState = true;
				}
			} else if (nowDy < 0) {
				if (G.dy < nowDy) {
					isChangeState = true;
				}
			}
		}
        //init
		if (isChangeState) {
			// Clearing bit 0 stops sliding until the next tap.
			hitType = hitType - (hitType & 1);
			slideDx = 0;
		}
	}
	
	/*
	 * SetConcreate
	 */
	public void SetConcreate (int t)
	{
        // 0 hides the renderer, 1 shows it, and 2 shows it and enables hit checks. Any other value
        // leaves the renderer as it is and disables hit checks.
        isConcreate = false;
        switch (t) {
		case 0:
			gameObject.renderer.enabled = false;
			break;
		case 1:
			gameObject.renderer.enabled = true;
			break;
		case 2:
			gameObject.renderer.enabled = true;
			isConcreate = true;
            break;
        }
	}
	
	private void SetStateMappingID (string stateID)
	{
		#region
		// "0" keeps the current sprite and animation.
		if (stateID == "0") return;
		string[] strAnime = stateID.Split('|');
		animations = new int[1];
		// Two parts use only the first id; three or more parts become a cycle.
		if (strAnime.Length > 2) {
			animations = new int[strAnime.Length];
			int cntAnime = 0;
			foreach(string vAnime in strAnime) {
				animations[cntAnime] = int.Parse(vAnime);
				cntAnime++;
			}
			animeSpeed = 0.01f * animations[animations.Length-1];
		} else {
			animations[0] = int.Parse(strAnime[0]);
		}
		// Id 998 blanks the sprite and skips the collider reset.
		if (animations[0] == 998)
        {
            sr.sprite = null;
		}
        else {
			StartCoroutine(ResetCollider(animations[0]));
		}
		#endregion
	}
	
	//change state assistant only use to destination director
	public void SetStateMini (string[] s,int line)
    {
		//init
		isUseItem = false;
		
		this.isUpdate		   = false;
		this.isHitJudge 	   = false;
		//for specific controll
		this.isTimer	 	   = false;
		
		this.myname      	   = line;
		if (s[0] != string.Empty) {
			SetStateMappingID(s[0]);
		}
		//position setting
		float px;
		// Grid to world: x = (col-1)*48, y = -(row+1)*48, z = -layer. For example, col 3 and row 2
		// give (96, -144).
		if (s[1] != string.Empty)
			px = (float.Parse(s[1]) - 1) * 48;
		else
			px = tf.position.x;
		
		float py;
		if (s[2] != string.Empty)
			py = (float.Parse(s[2]) + 1) * -48;
		else
			py = tf.position.y;
		
		float pz;
		if (s[3] != string.Empty)
			pz = -float.Parse(s[3]);
		else
			pz = tf.position.z;

		tf.position = new Vector3(px,py,pz);
		
		//concreate setting
		if (s[4] != string.Empty) {
			SetConcreate (int.Parse(s[4]));
		}
		
		this.isUpdate    	   = true;
	}
	
	//line state introduce method
	public void SetState (string[] knownState,int line)
	{
		this.isUpdate      = false;
		//jusgement for hit by judging "processType"
		this.isHitJudge    = false;
		//for specific controll
		this.isTimer       = false;
		//for Gravity I/O
		this.judgeGravityFlag = 0;
		
		//an integral body of "lineY"
		this.myname        = line;
		
		// Copies the fields, so state[7] can be rewritten below without altering knownState.
		this.state         = new string[knownState.Length];
		int cntState = 0;
		foreach(string vState in knownState) {
			this.state[cntState] = vState;
			cntState++;
		}
		
		//raw state parse
		SetStateMappingID (knownState[0]) ;
		
		#region
		string[] parts;
		if (knownState.Length > 7) {
			// Field 7 may be "id|1": the suffix 1 marks the item for deletion on use, and only the
			// id is kept in state[7].
			parts = knownState[7].Split ('|');
			if (parts.Length > 1) {
				if (parts[1] == "1") {
					isDeleteItem = true;
				}
				state[7] = parts[0];
			}
		}
		
		//reset the gravity vector
		for (int i=0;i<3;i++) {
			judgeVec[i] = 0;
		}
		
		//game data(Vector) required
		if (knownState.Length > 6 && knownState [5] != string.Empty) {
			int gravityType = int.Parse (knownState [5]);
			if (gravityType > 1000) {
				//init process type
				gravityType -= 1000;
				if (gravityType > 1000) {
					gravityType -= 1000;
				}
				judgeGravityFlag = gravityType;
				parts = knownState [6].Split ('|');
				if (parts [0] != string.Empty) {
					judgeVec [0] = float.Parse (parts [0]);
				}
				if (parts.Length >= 2) {
					if (parts [1] != string.Empty) {
						judgeVec [1] = float.Parse (parts [1]);
					}
					if (parts.Length == 3) {
						if (parts [2] != string.Empty) {
							judgeVec [2] = float.Parse (parts [2]);
						}
					}
				}
			}
		}
		#endregion
		
		//pos
		float px = 48*(float.Parse(knownState[1])-1);
		float py = -48*(float.Parse(knownState[2])+1);
		float pz = -float.Parse(knownState[3]);
		
		tf.position = new Vector3(px,py,pz);
		SetConcreate (int.Parse(knownState[4]));
		
		this.isUpdate     = true;
		
		// An empty field 5 is stored as "0" so later int.Parse calls on state[5] succeed; hitType
		// keeps its previous value.
		if (knownState[5] == string.Empty) {
			state[5] = "0";
			return;
		}
		
		// Type 1 leaves hitType alone because HitRoutine counts its taps. Slide types start with
		// bit 0 clear so they wait for a tap; for example, 7 becomes 6.
		int processType = int.Parse(knownState[5]);
		if (processType == 1) { //standard
		} else if (processType == 128) { //timer
			this.isTimer      = true;
			this.timer	     = 0;
		} else if (processType > 1000) { //requires key x y z
			this.hitType = processType;
		} else {  //slide
			this.hitType = processType - (processType & 1); //init
				this.slideDx     = 0;
		}
	}
	
	//taped by mouse or finger
	public void HitRoutine() {
		if (G.isBackPause || G.isResult)
			return;

		//check judge condition
		if (!isHitJudge) {
			// A tap while conditions fail clears bit 0 for types 32 and up and zeroes smaller
			// types.
			if (hitType >= 32) {
				hitType = hitType - (hitType & 1);
			} else {
				hitType = 0;
			}
			return;
		}
		
		//touchCounter
		if (int.Parse(state[5]) == 1) {
			touchCnt++;
			// Fires once the tap count reaches field 6.
			if (touchCnt >= int.Parse(state[6])) {			//touched count
				isChangeState = true;
			}
            return;
        }
		//other processed type
		G.slidingNum = myname;
		hitType |= 1;
	}

    void SoundConfig()
    {
		int image = G.animeDB[myname]-1;
        Debug.Log("image number" + image);
        Debug.Log("line number" + myname);
        //ドア音
        if (G.stage <= 100 && myname == 4)
        {
            SoundManager.Instance.PlaySE(1);
        }
        //電気
        if (G.stage <= 100 && myname == 30)
        {
            SoundManager.Instance.PlaySE(0);
        }
        if (G.stage <= 100 && myname == 31)
        {
            SoundManager.Instance.PlaySE(0);
        }
        if (G.stage <= 100 && myname == 32)
        {
            SoundManager.Instance.PlaySE(0);
        }
        //小人
        if (G.stage <= 100 && myname == 28)
        {
            SoundManager.Instance.PlaySE(2);
        }
        if (G.stage <= 100 && myname == 29)
        {
            SoundManager.Instance.PlaySE(2);
        }
    }
	
	/*
	 * Change state by judge condition
	 */
	private void ChangeState() {
		//effectSE
		if (int.Parse(state[10]) != 101)
			SoundConfig ();

		//item delete
		if (isUseItem && G.itemSelect > 0) {
			// An item is removed only when it was required, a slot is still selected, and field 7
			// carried the |1 mark.
			if (isDeleteItem) {
				G.itembox [G.itemSelect - 1] = 0;
				G.itemSelect = 0;
			}
		}
		
		//check commonFlag
		if (state.Length > 8) {
			// Clears the field-8 bits and sets the field-9 bits. For example, commonFlag 7 with
			// remove 2 and append 8 gives 13.
			int removeNum = int.Parse(state[8]);	//remove
			//remove exists
			if (removeNum > 0) {
				//remove
				G.commonFlag -= (G.commonFlag & removeNum);
			}
			if (state.Length > 9) {
				//append
				G.commonFlag |= int.Parse(state[9]);
			}
		}

		//directSet
		string[] directState = new string[6];
		// Field 10: 100 clears the stage and raises saved progress only when this stage is beyond
		// it, 101 starts a continue, and any other nonzero id goes into the first empty slot.
		if (state.Length > 10) {
			//event change paper
			if (int.Parse (state [10]) == 100) {
				if (G.stage > G.clearStage) {
					G.clearStage++;
					PlayerPrefs.SetInt ("stage", G.clearStage);
				}
				G.isNextStage = true;
			} else if (int.Parse (state [10]) == 101) {
				G.isContinue = true;
			} else if (int.Parse (state [10]) != 0) {
				SoundManager.Instance.PlaySE(24);
				for (int i=0; i<5; i++) {
					if (G.itembox [i] == 0) {
						G.itembox [i] = int.Parse (state [10]);
						break;
					}
				}
			}
		}
		//Destination Parse
		for (int i=0;i<5;i++) {
			// Fields 11–15 are this object's next state.
			if (state.Length < 11+i)
				break;
			directState[i] = state[11+i];
		}
		
		//come to my border
		SetStateMini(directState,myname);
		
		// Field 16 names one linked line, whose next state is in fields 17–21.
		if (state [16] == string.Empty)
			return;
		//search connect object
		GameObject conObj = GameObject.Find ("line_" + int.Parse (state [16]));
		string[] conState;
		if (conObj) {
			conState = new string[6];
			for (int i=0;i<5;i++) {
				conState [i] = state [17 + i];
			}
			GeneralObject pCon = conObj.GetComponent<GeneralObject> ();
			pCon.SetStateMini (conState, int.Parse (state [16]));
		}
		
		SetStateMini(directState,myname);
		if (state.Length < 23)
			return;
		if (state [22] == string.Empty)
			return;
		
		// Field 22 counts further links of six fields each, starting at 23; amount 2 reads fields
		// 23–28 and 29–34.
		for (int i=23,amount = int.Parse(state[22]);i<23+amount*6;i+=6) {
			if (state [i] == string.Empty)
				break;
			//search connect object
			conObj = GameObject.Find ("line_" + int.Parse (state [i]));
			if (conObj) {
				conState = new string[6];
				for (int j=0;j<5;j++) {
					conState [j] = state [i + 1 + j];
				}
				GeneralObject pCon = conObj.GetComponent<GeneralObject> ();
				pCon.SetStateMini (conState, int.Parse (state [i]));
			}
		}
	}
	
	/*
	 * updated sprite
	 * isConcreate = audoSetCollider
     */
	private IEnumerator ResetCollider (int mappingID)
    {
        // Data ids are 1-based. G.animeDB stores the 0-based index, ids 500 and up load
        // "common"+id, and lower ids index G.sprites at id-1.
        mappingID--;
        //Debug
        debugAnimeID = mappingID;

        G.animeDB[myname] = mappingID;

		int spriteID = mappingID+1;
		if (spriteID >= 500) {
			sr.sprite = Resources.Load<Sprite> ("common" + spriteID);
		} else {
			sr.sprite = G.sprites[mappingID];
		}
		// Destroy only takes effect at the end of the frame, so the new collider is added a frame
		// later; a freshly added BoxCollider2D sizes itself to the new sprite.
		Destroy (gameObject.GetComponent ("BoxCollider2D"));
		yield return 0;
		gameObject.AddComponent ("BoxCollider2D");
		//for castom size
		Vector2 size = GetComponent<BoxCollider2D> ().size;
		float width = size.x;
		float height = size.y;
		// Each side is at least 0.07, so blank or tiny sprites still have a hit area.
		if (width < 0.07f)
			width = 0.07f;
		if (height < 0.07f)
			height = 0.07f;
		GetComponent<BoxCollider2D> ().size = new Vector2 (width, height);
	}
}
