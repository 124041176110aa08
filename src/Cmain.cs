/*
 * Runs one play session of a lane runner. It spawns the player and a lineup of the other
 * characters, and wires up the map controller, overlay UI and camera. Each Update then advances
 * the map, raises speed on a timer, spawns a single chasing enemy, fires the current weapon at
 * that enemy when both share a lane, and drains a life timer that bananas and items refill. Swipe
 * gestures from Gesture events become jump, lane-change or slide calls on the player. Timed power
 * modes are flags ended by named coroutines, and eatItem cancels any running mode through
 * stopAllItem before starting a new one. Owned consumables are spent in a chained sequence before
 * the run, which ends through toDie or restarts through reStartGame.
 */
using UnityEngine;
using System; 
using System.Collections; 

public class Cmain : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so it is set before this object's Start runs.
	/// </summary>
	public static Cmain _instance;
	//캐릭터
	public CmapControl mapCtrl;
	/// <summary>
	/// Character prefabs indexed by the character int value 0 to 4. Each carries both Cchar and
	/// Cenemy, and the unwanted one is destroyed after instantiation.
	/// </summary>
	public Transform[] mCharArr;
	public Cchar myChar;
	public Vector2 Offset = Vector2.zero;
	public Transform mainCam;
	public Ccamera myCam;
	public Material[] Mats;
	public Transform bound;
	public Transform stage;
	private Transform mStage;
	//input
	private bool isDown;
	private float upPow;
	private float rowPow;
	//sky
	public Material[] mSky;
	public int skyValue;
	//gameUI
	public Transform myLight;
	public float speedTime;
	public int speedLevel;
	/// <summary>
	/// Indices 0 to 3 are the levels the timer in Update steps through. Index 4 (60) is used for
	/// super mode and item 7.
	/// </summary>
	public readonly float[] speedArr = new float[]{15f, 19f, 26f, 36f, 60f};
	public Transform gameUIObj;
	public myOverlayCamera gameUI;
	public int bananaCnt;
	public int distance;
	public float totalTime;
	private bool isGameOver;
	/// <summary>
	/// One flag per pre-run consumable slot, set to 1 by initSpendItem. Slot 0 enables god mode,
	/// slot 1 super mode, and slot 2 the shield checked when life runs out.
	/// </summary>
	public int[] itemUse;
	
	//power item 
	public Transform pop;
	private bool doubleMode;
	public bool isGodMode;
	public bool magnetMode;
	public bool hairMode;
	public bool superMode;
	public bool isShield;
	public Transform superEffect;
	public Transform superEffect2;
	//enemy
	public ArrayList enemyArr;
	public Transform[] mWeapon;
	public float[] itemTimes;
	public float curChageTime;
	public float initChageTime;
	//score
	public int score;
	//test
	public Transform testBall;
	//firstdirection
	private ArrayList fCharArr;
	//snd
	public AudioClip[] mSounds;
	public AudioClip[] bgSounds;
	public AudioClip[] eatSounds;
	public AudioClip snd_col2;
	public AudioClip snd_jump;
	public AudioClip snd_slide;
	public AudioClip snd_attack1;
	public AudioClip snd_attack2;
	public AudioClip snd_bChange;
	public AudioClip snd_pang;
	public AudioClip snd_super;
	public AudioClip snd_ele;
	public AudioClip snd_graf;
	public Transform igloo;
	public Transform myCloud;
	public Transform clouds;
	
	public Transform myPang;
	public float superTime;

	private bool directionChange;
	private int dirCnt;
	private float targetOffset;
	private bool isEnemyApper;
	private float enemyTime;
	private int levelCnt;
	private int enemyCnt;
	public float maxLife;
	private int flevel;
	private int sndCnt;
	private int weaponPower;
	/// <summary>
	/// Name prefixes handed to each runner, indexed the same way as mCharArr.
	/// </summary>
	private string[] charNames = new string[]{"monkey_", "wood_", "toy_", "dr_", "ping_"};
	//skychage
	public int rSnd;
	private bool isChangeSky;
	/// <summary>
	/// Offset x targets picked by dirCnt on each speed tick. Because dirCnt is incremented before
	/// use, the first tick gives 0, then 1, 0, -1, and the cycle repeats.
	/// </summary>
	private float[] mDir = new float[]{-1f, 0f, 1f, 0f};
	//tutorial
	public bool tutorialMode;
	private bool tutOff;
	private float[] tutArr;
	private int tutCnt;
	private bool tutoEnemy;
	private Vector2 downPnt;
	private float targetCnt;
	/// <summary>
	/// Banana totals that trigger fever. flevel indexes this and is capped at 9, so 8000 is the
	/// highest threshold used.
	/// </summary>
	private int[] feverArr = new int[]{200, 500, 1000, 2000, 3000, 4000, 5000, 6000, 7000, 8000, 9000, 10000};
	
	
	void Awake(){
		_instance = this;
	}


	// Use this for initialization
	void Start () {
		// A missing or zero isTutorial key starts the tutorial, because GetInt returns 0 for a
		// missing key; procTutorial writes 1 when it finishes.
		tutorialMode = PlayerPrefs.GetInt("isTutorial") == 0? true:false;
		
		mapCtrl = transform.GetComponent("CmapControl") as CmapControl;
		mapCtrl.main = this;
		
		// If the equipped weapon is owned but its level1 is -1, equipment falls back to C0001 at
		// index 0. This happens before initGameData uses the index and level to pick weaponPower.
		for(int i=0; i<JsonData.Instance.arrayHaveWeapon.Count; i++){
			
			JsonData.Item item = JsonData.Instance.arrayHaveWeapon[i];
			
			if(item == null)
				continue;
			
			if(JsonData.Instance.curWeapon.Equals(item.itemCode) && int.Parse(item.level1) == -1){
				JsonData.Instance.curWeapon = "C0001";
				JsonData.Instance.curWeaponIntValue = 0;
				Debug.Log("  int.Parse(item.level1) == -1  ");
				break;
			}else if(JsonData.Instance.curWeapon.Equals(item.itemCode) && int.Parse(item.level1) != -1){
				Debug.Log("  int.Parse(item.level1) ");
				break;
			}
		}
		
		mapCtrl.initData();
		mapCtrl.makeFirestMap();
		
		gameUI = gameUIObj.GetComponent("myOverlayCamera") as myOverlayCamera;
		gameUI.main = this;
		gameUI.initUI();
		
		makeCloud();
		initOffset();
		initGameData();
		makeChar();
		
		myCam = mainCam.GetComponent("Ccamera") as Ccamera;
		myCam.target = myChar.transform;
		myCam.camTarget = myChar.camTarget;
		myCam.main = this;
		
		// The slots must exist before initSpendItem, firstUse or Update read them. reStartGame
		// recreates them the same way.
		itemUse = new int[4];

		
		// The tutorial skips item spending, and its run is later reset without calling
		// initSpendItem.
		if(tutorialMode){
			StartCoroutine("procTutorial");
			
		}else{
			initSpendItem();
		}
		
		gameUI.displayFeverCnt(feverArr[flevel]);
		
	}
	
	/// <summary>
	/// Polls every frame. Each time distance passes the next threshold in tutArr, it fires the
	/// matching step once and advances tutCnt, so distance 51 shows tutorial panel 0. The loop
	/// exits after step 7.
	/// </summary>
	private IEnumerator procTutorial(){
		tutOff = false;
		
		tutArr = new float[]{50f, 90f, 130f, 170f, 220f, 330f, 400f, 500f};
		tutCnt = 0;
		
		tutoEnemy = false;
		
		do{
			
			if(distance > tutArr[tutCnt]){
				
				if(tutCnt < 4){
					gameUI.dspTutorial(tutCnt);
					
				}else if(tutCnt == 4){
					gameUI.dspTutorial(4);
					
				}else if(tutCnt == 5){
					// tutoEnemy is raised only around this call, so makeEnemy passes its tutorial
					// guard for this single spawn.
					tutoEnemy = true;
					makeEnemy();
					tutoEnemy = false;
					
				}else if(tutCnt == 6){
					gameUI.dspTutorial(5);
					
				}else if(tutCnt == 7){
					// Ends the tutorial: the player returns to the start, counters, timers and the
					// map are reset, and the key is saved so later runs skip it.
					tutorialMode = false;
					myChar.transform.position = new Vector3(0f, 1f, 0f);
					distance = 0;
					enemyCnt = 0;
					levelCnt = 0;
					speedTime = 0f;
					GlobalFunction.Instance.startTime = DateTime.Now;
					GlobalFunction.Instance.playTime = 0;
					mapCtrl.clear();
					mapCtrl.resetMap();
					
					if(JsonData.Instance.curCharacter.Equals(JsonCommon.Item.itemCodeA0002)){
						speedLevel = 3;
					}else{
						speedLevel = 0;
					}
					myChar.mSpeed = speedArr[speedLevel];
					PlayerPrefs.SetInt("isTutorial", 1);
					
				}
				
				tutCnt++;
				
				if(tutCnt > 7){
					tutOff = true;
				}
				
			}
			
			yield return null;
		}while(!tutOff);
	}
	
	/// <summary>
	/// Both axes start at -1, and the same vector goes to every material's _QOffset so they all
	/// bend together. Update later eases only x.
	/// </summary>
	private void initOffset(){
		Offset.x = -1f;
		Offset.y = -1f;
		foreach(Material mMat in Mats){
			mMat.SetVector("_QOffset", Offset);
		}
	}
	
	/// <summary>
	/// Resets per-run state. It must run before initSpendItem because it zeroes
	/// curItemOrderForNetwork, the counter that chain advances.
	/// </summary>
	private void initGameData(){
		JsonData.Instance.curItemOrderForNetwork = 0;
		
		enemyCnt = 0;
		levelCnt = 0;
		
		skyValue = 0;
		
		speedTime = 0f;
		speedLevel = 0;
		
		bananaCnt = 0;
		distance = 0;
		
		
		
		GlobalFunction.Instance.startTime = DateTime.Now;
		GlobalFunction.Instance.playTime = 0;
		isDown = false;
		
		
		//여기서 수명 늘려주어요~
		int level2 = 0;
		for(int i=0; i<JsonData.Instance.arrayHaveCharacter.Count; i++){
			JsonData.Item item = JsonData.Instance.arrayHaveCharacter[i];
			
			if(item == null)
				continue;
			
			if(JsonData.Instance.curCharacter.Equals(item.itemCode)){
				level2 = int.Parse(item.level2);
			}
		}
		// For example, a level2 of 2 adds two LEVEL2_BONUS_TIME to DEFAULT_TIME. Life starts full
		// at this cap.
		maxLife = GlobalData.DEFAULT_TIME + (level2 * GlobalData.LEVEL2_BONUS_TIME);
		totalTime = maxLife;
		
		
		isGameOver = false;
		GlobalData.isGameing = isGameOver;
		bananaCnt = 0;
		isGodMode = false;
		doubleMode = false;
		magnetMode = false;
		superMode = false;
		isShield = false;
		
		enemyArr = new ArrayList();
		initChageTime = 5f;
		
		// Picks one of the first three background clips; Range with int bounds excludes 3.
		rSnd = UnityEngine.Random.Range(0, 3);
		playBG(bgSounds[rSnd]);
		
		igloo.gameObject.SetActive(true);
		clouds.position = Vector3.zero;
		clouds.rotation = Quaternion.Euler(0f, 0f, 0f);
		dirCnt = 0;
		directionChange = false;
		
		// changeSky flips skyValue, so setting 1 here makes each run start on skybox 0.
		skyValue = 1;
		isChangeSky = false;
		changeSky();
		
		isEnemyApper = false;
		enemyTime = 0f;
		flevel = 0;
		sndCnt = 0;
		superTime = 5.5f;
		int level1 = 0;
		for(int i=0; i<JsonData.Instance.arrayHaveWeapon.Count; i++){
			JsonData.Item item = JsonData.Instance.arrayHaveWeapon[i];
			
			if(item == null)
				continue;
			
			if(JsonData.Instance.curWeapon.Equals(item.itemCode)){
				level1 = int.Parse(item.level1);
			}
		}
		
		Debug.Log("curWeaponIntValue : " + JsonData.Instance.curWeaponIntValue);
		// The equipped weapon index and its level1 select the damage each shot carries.
		weaponPower = GlobalData.weaponPower[JsonData.Instance.curWeaponIntValue, level1];
		
	}
	
	private void makeCloud(){
		clouds = (Transform)Instantiate(myCloud, Vector3.zero, Quaternion.identity);
	}
	
	/// <summary>
	/// Ends the opening lineup: the extra runners and the igloo go away, and the clouds are placed
	/// at camera z minus 37 and parented to the camera so they follow it.
	/// </summary>
	public void firstCameraOff(){
		foreach(Transform mainChar in fCharArr){
			Destroy(mainChar.gameObject);
		}
		igloo.gameObject.SetActive(false);
		clouds.transform.position = new Vector3(0f, 0f, myCam.transform.position.z-37f);
		clouds.parent = myCam.transform;
		
	}
	
	/// <summary>
	/// Spends owned consumables one slot per call. It advances curItemOrderForNetwork (1 to 4) and
	/// maps it to item codes B0001 to B0004. If the player owns at least one of that item, it marks
	/// itemUse and lowers the count. The next call comes directly or from the network callbacks
	/// until slot 4 is done; then the items are shown and firstUse starts after 0.5 seconds.
	/// </summary>
	private void initSpendItem(){
		
		JsonData.Instance.curItemOrderForNetwork++;
		
		int curItemInCnt = 0;
		
		string curItemCode = string.Empty;
		switch(JsonData.Instance.curItemOrderForNetwork){
		
		case 1:
			curItemCode = JsonCommon.Item.itemCodeB0001;
			break;
		case 2:
			curItemCode = JsonCommon.Item.itemCodeB0002;
			break;
		case 3:
			curItemCode = JsonCommon.Item.itemCodeB0003;
			break;
		case 4:
			curItemCode = JsonCommon.Item.itemCodeB0004;
			break;
		}	
		
		for(int i=0; i<JsonData.Instance.arrayHaveItem.Count; i++){
			
			JsonData.Item item = JsonData.Instance.arrayHaveItem[i];
			
			if(item == null)
				continue;
			
			if(curItemCode.Equals(item.itemCode)){
				curItemInCnt = int.Parse(item.level1);
				break;
			}
		}
		
		// Here level1 holds the owned count. With none owned, the slot is skipped and itemUse is
		// left at 0.
		if(curItemInCnt > 0){
			
			itemUse[JsonData.Instance.curItemOrderForNetwork - 1] = 1;
			
			// In this login mode the decrement goes to the server, and the chain continues only
			// from itemWithMoneyUpdateComplete or itemWithMoneyUpdateError.
			if(JsonData.Instance.loginMode == LoginMode.Kakao){
				
				
				
				ItemWithMoneyUpdate.Instance.itemWithMoneyUpdate(curItemCode, curItemInCnt-1, 0,
				                                                 itemWithMoneyUpdateComplete,
				                                                 itemWithMoneyUpdateError);
				
			}else if(JsonData.Instance.loginMode == LoginMode.China){
				
				// In this mode the count is lowered in memory and the private data is saved
				// locally, then the chain continues at once.
				for(int i=0; i<JsonData.Instance.arrayHaveItem.Count; i++){
					JsonData.Item item = JsonData.Instance.arrayHaveItem[i];
					
					if(item == null)
						continue;
					
					if(curItemCode.Equals(item.itemCode)){
						item.level1 = string.Format("{0}", (int.Parse(item.level1)-1));
					}
				}
				
				PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
				
				if(JsonData.Instance.curItemOrderForNetwork == 4){
					gameUI.displayItems();
					StartCoroutine("firstUse", 0.5f);
				}else{
					initSpendItem();
				}
			}
		}else{
			
			if(JsonData.Instance.curItemOrderForNetwork == 4){
				gameUI.displayItems();
				StartCoroutine("firstUse", 0.5f);
			}else{
				initSpendItem();
			}
			
		}
		
	}
	
	
	void itemWithMoneyUpdateComplete()
	{
		
		Debug.Log("itemWithMoneyUpdateComplete !");
		
		if(JsonData.Instance.curItemOrderForNetwork == 4){
			gameUI.displayItems();
			StartCoroutine("firstUse", 0.5f);
		}else{
			
			initSpendItem();
		}
	}
	
	/// <summary>
	/// Steps the slot counter back so the retry handles the same slot. For example, a failure on
	/// slot 2 calls initSpendItem, which advances back to 2.
	/// </summary>
	void itemWithMoneyUpdateError(string message)
	{
		Debug.Log("itemWithMoneyUpdateError !" + message);
		JsonData.Instance.curItemOrderForNetwork--;
		
		initSpendItem();
	}
	
	/// <summary>
	/// Applies the spent items after a short delay. Slot 0 gives god mode. The A0002 character
	/// starts at speed level 3. Slot 1 gives super mode for ITEM_TIME_SUPER_MODE, and speedItemOver
	/// then restores speed. Without slot 1, the A0004 and A0005 characters get a free super start,
	/// and A0004 has magnet turned off right after.
	/// </summary>
	private IEnumerator firstUse(float sTime){
		
		yield return new WaitForSeconds(sTime);
		
		string curCharacter = JsonData.Instance.curCharacter;
		bool useSuper = false;
		
		if(itemUse[0] == 1){
			isGodMode = true;
		}
		
		if(curCharacter.Equals(JsonCommon.Item.itemCodeA0002)){
			speedLevel = 3;
			myChar.mSpeed = speedArr[speedLevel];
		}
		
		if(itemUse[1] == 1){
			useSuper = true;
			superTime = GlobalData.ITEM_TIME_SUPER_MODE;
			eatItem(4);
			gameUI.itemPlay(1, superTime);
			itemUse[1] = 0;
			StartCoroutine("speedItemOver", superTime);
		}
		
		if(!useSuper){
			if(curCharacter.Equals(JsonCommon.Item.itemCodeA0004)){
				superTime = GlobalData.ITEM_TIME_SUPER_MODE;
				eatItem(4);
				magnetMode = false;
			}else if(curCharacter.Equals(JsonCommon.Item.itemCodeA0005)){
				superTime = GlobalData.ITEM_TIME_SUPER_MODE;
				eatItem(4);
			}
		}
	}
	
	/// <summary>
	/// Restores the speed for the current level once the delay has passed.
	/// </summary>
	private IEnumerator speedItemOver(float sTime){
		yield return new WaitForSeconds(sTime);
		StopCoroutine("speedItemOver");
		myChar.mSpeed = speedArr[speedLevel];
	}
	

	public void isGoodModeOff(){
		isGodMode = false;
		gameUI.itemPlay(0, 1f);
		itemUse[0] = 0;
	}
	
	
	void OnGUI(){
	}
	
	/// <summary>
	/// Gesture handlers follow the enable state; exit and reStartGame also call these methods
	/// directly.
	/// </summary>
	void OnEnable(){

		Gesture.onDraggingE += new Gesture.DraggingHandler(OnDragging);
		Gesture.onUpE += new Gesture.UpHandler(OnUpE);
		Gesture.onDownE += new Gesture.DownHandler(OnDownE);
	}
	
	void OnDisable(){
		Gesture.onDraggingE -= new Gesture.DraggingHandler(OnDragging);
		Gesture.onUpE -= new Gesture.UpHandler(OnUpE);
		Gesture.onDownE -= new Gesture.DownHandler(OnDownE);
	}
	
	public void onStore(){
		Gesture.onDownE += storeDown;
		Gesture.onDraggingE += storeDrag;
		Gesture.onUpE += storeUp;
	}
	
	public void offStore(){
		Gesture.onDownE -= storeDown;
		Gesture.onDraggingE -= storeDrag;
		Gesture.onUpE -= storeUp;
	}
	
	private void storeDown(Vector2 pos){
		Debug.Log("down");
	}
	
	private void storeDrag(DragInfo dragInfo){
		
	}
	
	private void storeUp(Vector2 pos){
		
	}
	
	private void onTest(Vector2 pos){
		Debug.Log("gg");
	}
	
	
	/// <summary>
	/// Records the press point only on the first down of a gesture. OnDragging clears isDown after
	/// one action, so one press yields at most one move.
	/// </summary>
	private void OnDownE(Vector2 pos){
		if(isGameOver){
			return;
		}
		
		if(!isDown){
			upPow = 0f;
			rowPow = 0f;
			
			isDown = true;
			
			downPnt = pos;

		}
		
	}

	public Vector3 getShotVelocityAtoB(Vector3 A, Vector3 B, float t){

		Vector3 ballPos = A;
		Vector3 camPos = B;
		Vector3 ballXZPos = new Vector3(camPos.x, ballPos.y, camPos.z);
		
		float distXZMBToCam = Vector3.Distance(ballPos, ballXZPos);
		float distXZMBToCamX = camPos.x - ballPos.x;
		float distXZMBToCamZ = camPos.z - ballPos.z;
		float distXZMBToCamX1 = Vector2.Distance(new Vector2(ballPos.x, ballPos.z), new Vector2(camPos.x, camPos.z));
		float distMBToCam = Vector3.Distance(camPos, ballPos);
		
		// The x and z components are the horizontal gap divided by t. For example, from (0,0,0) to
		// (4,0,10) with t of 2 gives 2 and 5.
		float tv1 = distXZMBToCamX / t;
		float tv2 = distXZMBToCamZ / t;
		
		float gravity = 18.8f;
		
		float height = ballPos.y;
		float height2 = camPos.y;
		
		float tv3 = (height2 - height + gravity*Mathf.Pow(t,2)/2)/t;
		tv3 = 5f;
		
		return new Vector3(tv1, tv3, tv2);
	}
	
	public void enemyDie(){
		score += 100;
		playEffect(snd_attack2);
	}
	
	/// <summary>
	/// Releasing always clears the press state, so the next down starts a fresh gesture.
	/// </summary>
	private void OnUpE(Vector2 pos){
		if(isGameOver){
			return;
		}
		
		upPow = 0f;
		rowPow = 0f;
		isDown = false;
		
		
		
		
		if(enemyArr.Count < 1){
			return;
		}
		

		float mDist = Vector2.Distance(downPnt, pos);
		if(mDist > Screen.width*0.008f){
			return;
		}
	}
	
	/// <summary>
	/// Turns a drag of more than 7 units from the press point into one action chosen by direction.
	/// </summary>
	private void OnDragging(DragInfo dragInfo){
		
		if(isGameOver){
			return;
		} 
		if(isDown){
			
			float mDist = Vector2.Distance(downPnt, dragInfo.pos);
			
			
			if(mDist > 7f){
				// The vector runs from the current point back to the press point. A swipe toward
				// larger y gives deg near ±180 (jump), toward larger x gives -90 (moveX(1)),
				// toward smaller x gives 90 (moveX(-1)), and toward smaller y gives near 0
				// (slide).
				float angle = Mathf.Atan2(downPnt.x - dragInfo.pos.x, downPnt.y - dragInfo.pos.y);
				float deg = (angle / (Mathf.PI)) * 180;
				
				if(Mathf.Abs(deg) > 135){
					playEffect(snd_jump);
					myChar.jump(10f);
					
				}else if(deg > 45){
					myChar.moveX(-1);
					
				}else if(deg < -45){
					myChar.moveX(1);
					
				}else{
					playEffect(snd_slide);
					myChar.sliding();
				}
				
				isDown = false;
			}
		}
	}
	
	/// <summary>
	/// Spawns the player at x 0, z -60 with the current level speed. It then spawns the four other
	/// characters at z -55 as a starting lineup, which firstCameraOff later removes.
	/// </summary>
	private void makeChar(){
		Vector3 pos = new Vector3(0f, 1f, -60f);
		Transform mChar = (Transform)Instantiate(mCharArr[JsonData.Instance.curCharacterIntValue], pos, Quaternion.identity);
		myChar = mChar.GetComponent("Cchar") as Cchar;
		
		Destroy(mChar.GetComponent("Cenemy"));
		
		myChar.mSpeed = speedArr[speedLevel];
		myChar.main = this;
		myChar.kind = JsonData.Instance.curCharacterIntValue;
		myChar.myName = charNames[JsonData.Instance.curCharacterIntValue];
		
		myChar.startRun();
		
		
		// cnt jumps from 2 to 3, so the lineup takes x -4, -2, 2 and 4 and leaves x 0 for the
		// player.
		int cnt = 0;
		float dirX = 2f;
		float makeX = -4f;
		Vector3 mPos = new Vector3(makeX, 1f, -55f);
		fCharArr = new ArrayList();
		for(int i=0; i<5; i++){
			if(i != JsonData.Instance.curCharacterIntValue){
				mPos.x = makeX + cnt*dirX;
				Transform fChar = (Transform)Instantiate(mCharArr[i], mPos, Quaternion.identity);
				
				Cchar fCharC = fChar.GetComponent("Cchar") as Cchar;
				fCharC.tarX = mPos.x;
				
				Destroy(fChar.GetComponent("Cenemy"));
				// Lineup runners move at 80% of the first speed level, which is 12.
				fCharC.mSpeed = speedArr[0]*0.8f;
				fCharC.main = this;
				fCharC.kind = i;
				fCharC.myName = charNames[i];
				fCharC.startRun();
				
				fCharArr.Add(fChar);
				
				cnt++;
				if(cnt == 2){
					cnt = 3;
				}
			}
		}
	}
	
	public void destroyEnemy(Transform tr){
		//Cenemy.calLoca 가 Destroy 전까지 매 프레임 호출하므로 한 번만 처리
		if(!enemyArr.Contains(tr)) return;
		// The enemy leaves an item drop and leaves the list at once, while its object survives one
		// more second.
		mapCtrl.makeItem(tr);
		enemyArr.Remove(tr);
		Destroy(tr.gameObject, 1f);
	}
	
	/// <summary>
	/// Spawns at most one enemy at a time and never during super mode. In the tutorial it spawns
	/// only while procTutorial raises tutoEnemy.
	/// </summary>
	public void makeEnemy(){
		if(tutorialMode && !tutoEnemy){
			return;
		}
		if(superMode){
			return;
		}
		
		if(enemyArr.Count < 1){
			enemyTime = 0;
			//적생성
			
			int[] mKind = new int[4];
			int cnt = 0;
			// Collects the four character indices other than the player's, so the enemy is never
			// the player's own character.
			for(int i=0; i<5; i++){
				if(i != JsonData.Instance.curCharacterIntValue){
					mKind[cnt] = i;
					cnt++;
				}
			}	
			
			int rCnt = UnityEngine.Random.Range(0, 4);
			int kind = mKind[rCnt];
			
			// Spawned 4 units up at the camera's z minus 5.
			Vector3 mPos = new Vector3(0f, 4f, myCam.transform.position.z-5f);
			Transform enemy = (Transform)Instantiate(mCharArr[kind], mPos, Quaternion.identity);
			
			
			
			Cenemy enemyC = enemy.GetComponent("Cenemy") as Cenemy;
			
			// Distance bonus of one speed per 1000 distance, rounded and capped at 10. For
			// example, distance 2600 gives 3.
			int tempL = Mathf.RoundToInt(distance/1000f);
			if(tempL > 10){
				tempL = 10;
			}
			
			enemyC.mSpeed = speedArr[speedLevel] + tempL;
			
			enemyC.main = this;
			enemyC.kind = kind;
			enemyCnt++;
			// Each enemy gets 10 more power than the last, so the third one has 30. enemyCnt
			// resets only in initGameData and at the end of the tutorial.
			float mPower = enemyCnt*10f;
			enemyC.totalPower = mPower;
			enemyC.power = mPower;
			enemyC.myName = charNames[kind];
			enemyC.startRun();
			
			
			
			Destroy(enemy.GetComponent("Cchar"));
			enemyArr.Add(enemy);
		}
	}
	
	/// <summary>
	/// Escape is read before the game-over check, so pause still responds after a run ends.
	/// </summary>
	void Update(){
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			gameUI.pauseClick(0);
		}
		
		
		if(isGameOver){
			return;
		}
		
		// Without double or magnet mode, the player never keeps a head item.
		if(myChar && !doubleMode && !magnetMode){
			if(myChar.headItem){
				myChar.destroyHeadItem();
			}
		}
		
		if(myChar){
			mapCtrl.moveMap(myChar.transform.position.z);
		}
		
		// bound follows only the camera's z and stays at x 0, y 0.
		Vector3 mPos = Vector3.zero;
		if(myCam){
			mPos = myCam.transform.position;
		}
		mPos.y = 0;
		mPos.x = 0;
		bound.position = mPos;
		
		// While the first enemy is in eStep 1 and in the player's lane, time accumulates and a
		// weapon is fired at it every 0.7 seconds. A lane mismatch hides its target marker and
		// resets the timer.
		if(enemyArr.Count > 0){
			Transform firstEnemy = (Transform)enemyArr[0]; //가장 근접한 적
			
			Cenemy fEnemyC = firstEnemy.GetComponent("Cenemy") as Cenemy;
			
			if(fEnemyC.eStep == 1){
				if(myChar.lane == fEnemyC.lane){
					fEnemyC.tarActive(true);
					
					targetCnt += Time.deltaTime;
					
					if(targetCnt > 0.7f){
						
						targetCnt = 0f;
						
						myChar.shoot();
						
						Vector3 mWPos = myChar.transform.position;
						mWPos.y = 1.5f;
						mWPos.z += 1.5f;
						Transform weapon = (Transform)Instantiate(mWeapon[JsonData.Instance.curWeaponIntValue], mWPos, Quaternion.identity);
						Cweapon weaponC = weapon.GetComponent("Cweapon") as Cweapon;
						weaponC.main = this;
						weaponC.damage = weaponPower;
						weaponC.targetObj = firstEnemy;
						// Returning here skips the rest of this frame, including the speed timer,
						// the distance update and the life drain.
						return;
					}
					
				}else{
					fEnemyC.tarActive(false);
					targetCnt = 0f;
				}
			}
		}
		
		
		// Every initChageTime seconds (5), the level rises up to 3, speed is recomputed with the
		// distance bonus, and a new curve target is chosen. In super mode the level is held and
		// speed uses index 4 plus the bonus.
		speedTime += Time.deltaTime;
		if(speedTime > initChageTime){
			isEnemyApper = false;
			
			speedTime = 0;
			enemyTime = 0;
			if(!superMode){
				speedLevel++;
				if(speedLevel > 3){
					speedLevel = 3;
				}
			}
			
			levelCnt++;
			int tempL = Mathf.RoundToInt(distance/1000f);
			if(tempL > 10){
				tempL = 10;
			}
			
			
			if(!superMode){
				myChar.mSpeed = speedArr[speedLevel] + tempL;
			}else{
				myChar.mSpeed = speedArr[4] + tempL;
			}
			
			// The enemy is kept at the same level speed plus bonus.
			if(enemyArr.Count > 0){
				Transform firstEnemy = (Transform)enemyArr[0]; //가장 근접한 적
				Cenemy fEnemyC = firstEnemy.GetComponent("Cenemy") as Cenemy;
				fEnemyC.mSpeed = speedArr[speedLevel] + tempL;
			}
			
			// levelCnt counts ticks. Tick 2 of each ten starts the elephant, and tick 1 of each
			// ten spawns an enemy. At speed level 1, other ticks spawn one half the time, since
			// Range(0,2) gives 0 or 1.
			if(levelCnt%10 == 2){
				mapCtrl.startElephant(true);
			}else{
				if(speedLevel == 1 && UnityEngine.Random.Range(0, 2) == 1){
					makeEnemy();
				}
				
				if(levelCnt%10 == 1){
					makeEnemy();
				}
			}
			
			directionChange = true;
			dirCnt++;
			
			if(dirCnt > 3){
				dirCnt = 0;
			}
			
			targetOffset = mDir[dirCnt];
		}
		
		// isChangeSky latches, so the sky flips once when distance lands on a multiple of 500,
		// even across several frames there. The latch clears at a multiple of 501, such as 501
		// after 500.
		if(distance > 0){
			if(distance%500 == 0 && !isChangeSky){
				isChangeSky = true;
				changeSky();
			}else if(distance%501 == 0){
				isChangeSky = false;
			}
		}
		
		// Offset.x eases toward its target at four times the frame time and stops once within
		// 0.02. Every material is updated on each frame of the move.
		if(directionChange){
			Offset.x = Mathf.Lerp(Offset.x, targetOffset, Time.deltaTime*4);
			float del = Mathf.Abs(Offset.x - targetOffset);
			if(del < 0.02f){
				directionChange = false;
			}
			
			foreach(Material mMat in Mats){
				mMat.SetVector("_QOffset", Offset);
			}
		}
		if(myChar){
			// distance is 0.48 per unit of player z, rounded; for example, z 1000 gives 480.
			distance = Mathf.RoundToInt(myChar.transform.position.z * 0.48f);
		}
		
		if(!tutorialMode){
			// Life drains at half a unit per second outside the tutorial, then is clamped at 0 for
			// the gauge.
			totalTime -= Time.deltaTime*0.5f; 
		}
		
		totalTime = Mathf.Max(totalTime, 0f);
		gameUI.displayGauge(Mathf.RoundToInt(totalTime), totalTime/maxLife);
		
		// When life is nearly gone, a spent shield triggers manDie once, with isShield preventing
		// repeats. Otherwise a first revival offer appears, unless the carrier value is 3 or the
		// offer was already used; in those cases the run ends.
		if(totalTime < 0.3f){
			//shield item
			if(itemUse[2] == 1){
				if(!isShield){
					myChar.manDie(myChar.transform.position);
					isShield = true;
					gameUI.itemPlay(2, 1f);
				}
			}else{
				if (Manager._instance.getCarrier != 3) {
					if(Manager._instance.pd.isFristResurrection == 0){
						// The overlay is created only when no instance exists, so later frames at
						// low life do not stack copies.
						if(MainFristResurrection._instance==null){
							GlobalData.isShowFristFuhuo = true;
							Transform overlayPrefab =(Transform)Instantiate(Manager._instance.uimanager.MainFristResurrection);
							overlayPrefab.parent=gameUI.NGUIParent;
							overlayPrefab.localScale=new Vector3(1,1,1);
							overlayPrefab.localPosition=new Vector3(0,0,-1);
							overlayPrefab.name="MainFristResurrection";
						}
					}else{
						toDie();
					}
				}else{
					toDie();
				}
			}
		}
	}

	/// <summary>
	/// Refills life to the cap and resumes normal time.
	/// </summary>
	public void fristfuhuo(){
		totalTime = maxLife;
		Time.timeScale = 1f;
	
	}
	
	/// <summary>
	/// Ends the run: it stops the player and all item modes, plays the end clip, adds 10 points per
	/// distance unit and clears the enemy.
	/// </summary>
	public void toDie(){
		myChar.StopAllCoroutines();
		
		Material myCharMat = myChar.myMat;
		myCharMat.color = new Color(0.95f, 0.95f, 0.95f, 1f);
		
		
		
		audio.Stop();
		
		playBG(mSounds[3]);
		isGameOver = true;
		GlobalData.isGameing = isGameOver;
		
		myChar.enabled = false;
		stopAllItem();
		
		score += distance * 10;
		clearEnemy();
		
		// All coroutines here are stopped before openResultScene starts, so it is the one left
		// running.
		StopAllCoroutines();
		myCam.camSpeed = 0;
		
		gameUI.displayTimeOver();
		
		StartCoroutine("openResultScene", 1.5f);
	}
	
	public void clearGame(){
		myChar.StopAllCoroutines();
		audio.Stop();
		
		isGameOver = true;
		GlobalData.isGameing = isGameOver;
		myChar.enabled = false;
		stopAllItem();
		
		StopAllCoroutines();
		myCam.camSpeed = 0;
	}
	
	/// <summary>
	/// Time scale 0 is set only after the wait, since WaitForSeconds uses scaled time and would not
	/// finish if time were frozen first.
	/// </summary>
	private IEnumerator openResultScene(float wTime){
		yield return new WaitForSeconds(wTime);
		Time.timeScale = 0f;
		gameUI.disPlayResult(true);
		StopCoroutine("openResultScene");
	}
	
	public void clearEnemy(){
		if(enemyArr.Count > 0){
			foreach(Transform mEnemy in enemyArr){
				Destroy(mEnemy.gameObject);
			}
			enemyArr.Clear();
		}
	}
	
	/// <summary>
	/// Unsubscribes input and undoes the freeze set by openResultScene. With res true, it loads
	/// titleScene.
	/// </summary>
	public void exit(bool res){
		OnDisable();
		Time.timeScale = 1f;
		if(res){
			Application.LoadLevel("titleScene");
		}
	}
	
	/// <summary>
	/// Collects num bananas. Points per banana are 10, 30 or 50, chosen by the original num, and
	/// double mode doubles the count used for bananas, life and points. For example, num 2 in
	/// double mode gives 4 bananas, 1.6 life and 120 points.
	/// </summary>
	public void changeBanana(int num){
		
		
		
		playEffect(mSounds[1]);
		
		sndCnt++;
		
		if(sndCnt > 4){
			sndCnt = 0;
		}
		
		int sCnt = 10;
		if(num == 2){
			sCnt = 30;
		}else if(num == 3){
			sCnt = 50;
		}
		
		if(doubleMode){
			num *= 2;
		}
		
		bananaCnt += num;
		
		totalTime += 0.4f*num;
		if(totalTime > maxLife){
			totalTime = maxLife;
		}
		
		gameUI.displayStats();
		
		score += sCnt*num;
		
		//Fever Time
		if(bananaCnt >= feverArr[flevel]){
			superTime = GlobalData.FEVER_TIME;
			eatItem(4);
			
			gameUI.displayFever(superTime);
			
			flevel++;
			
			if(flevel > 9){
				flevel = 9;
			}
			gameUI.displayFeverCnt(feverArr[flevel]);
		}
	}
	
	/// <summary>
	/// Toggles between two looks. skyValue 0 becomes 1 with dark blue fog; otherwise it returns to
	/// 0 with pale fog. The chosen index also picks the skybox and each cloud's material.
	/// </summary>
	private void changeSky(){
		Color tempColor = RenderSettings.ambientLight;
		if(skyValue == 0){
			skyValue = 1;
			
			RenderSettings.fogColor = new Color(0.05f, 0.1f, 0.3f, 1f);
			RenderSettings.ambientLight = new Color(0.9f, 0.9f, 0.9f, 1f);
		}else{
			skyValue = 0;
			RenderSettings.fogColor = new Color(0.9f, 0.9f, 0.9f, 1f);
			RenderSettings.ambientLight = new Color(1f, 1f, 1f, 1f);
		}
		
		RenderSettings.skybox = mSky[skyValue];
		foreach(Transform mObj in clouds){
			if(mObj.tag.Equals("cloud")){
				Ccloud mCloud = mObj.GetComponent("Ccloud") as Ccloud;
				mCloud.setMyMat(skyValue); 
			}
		}
	}
	
	//곰 이외
	public void miniCollision(){
		// Costs 10 life, drops the speed level to 0, restarts the level timer, requests an enemy
		// and ends item modes. It is ignored in the tutorial.
		if(tutorialMode){
			return;
		}
		totalTime -= 10;
		playEffect(snd_col2);
		
		speedLevel = 0;
		levelCnt = 0;
		speedTime = 0;
		enemyTime = 0f;
		isEnemyApper = false;
		makeEnemy();
		stopAllItem();
	}
	
	//곰 
	public void manDie(){
		if(tutorialMode){
			return;
		}
		
		// Costs 30 life, resets the speed level and switches the camera to step 2. It also calls
		// godEle, and clearAfter removes the elephant 0.9 seconds later.
		totalTime -= 30;
		playEffect(mSounds[2]);
		
		speedLevel = 0;
		levelCnt = 0;
		isEnemyApper = false;
		enemyTime = 0f;
		
		myCam.live = false;
		myCam.step = 2;
		
		speedTime = 0;
		stopAllItem();
		
		//ele
		mapCtrl.godEle();
		StartCoroutine("clearAfter", 0.9f);
	}
	
	private IEnumerator clearAfter(float wTime){
		yield return new WaitForSeconds(wTime);		
		mapCtrl.clearEle();
		mapCtrl.startElephant(false);
		StopCoroutine("clearAfter");
	}
	
	/// <summary>
	/// The order matters. The old player is destroyed and the per-run state and map are reset. The
	/// clouds are detached from the camera, where firstCameraOff put them. Then a new player is
	/// made and the camera is retargeted before item spending starts again.
	/// </summary>
	public void reStartGame(){
		fCharArr.Clear();
		audio.Stop();
		
		//char
		Destroy(myChar.gameObject);
		if(mStage) Destroy(mStage.gameObject);
		
		initOffset();
		initGameData();
		mapCtrl.resetMap();
		
		isGameOver = false;
		GlobalData.isGameing = isGameOver;
		
		clouds.parent = transform.root;
		
		makeChar();
		myCam.startCam();
		myCam.target = myChar.transform;
		myCam.camTarget = myChar.camTarget;
		myCam.enabled = true;
		
		gameUI.displayStats();
		
		OnEnable();
		
		myCam.resetCam();
		
		itemUse = new int[4];
		initSpendItem();
	}
	
	public void makePang(Transform em){
		playEffect(snd_pang);
		
		
		// The effect sits 0.5 lower in z than the object, at a fixed height of 1.8, and is removed
		// after 0.5 seconds.
		Vector3 pos = em.transform.position;
		
		pos.z -= 0.5f;
		pos.y = 1.8f;
		
		Transform pChar = (Transform)Instantiate(myPang, pos, Quaternion.identity);
		Destroy(pChar.gameObject, 0.5f);
	}
	
	public void makePop(Vector3 pos){
		playEffect(snd_pang);
		pos.y = 2f;
		Transform popC = (Transform)Instantiate(pop, pos, Quaternion.identity);
		popC.parent = myChar.transform;
		Destroy(popC.gameObject, 2f);
	}
	
	/// <summary>
	/// stopAllItem runs first, so any active mode and its end coroutine are cancelled. Items other
	/// than 4 reset superTime to 5.5 and speed to the level speed. Item 4 uses whatever superTime
	/// the caller set, as fever and firstUse do.
	/// </summary>
	public void eatItem(int num){
		Debug.Log("eatItem : " + num);
		stopAllItem();
		
		if(num != 4){
			superTime = 5.5f;
			
			myChar.mSpeed = speedArr[speedLevel];
		}
		
		
		if(superMode){
			return;
		}
		
		playEffect(eatSounds[2]);
		if(num == 0){
			playEffect(snd_bChange);
			
			mapCtrl.changeColorBanana();
			
			makeSuperEffect();
			
			myChar.playEffect(8);
			
		}else if(num == 1){
			mapCtrl.makeItemInChar(1, 5f);
			
			doubleMode = true;
			// Restarting the end coroutine by name means only one timer governs the mode.
			StopCoroutine("endDoubleMode");
			StartCoroutine("endDoubleMode", GlobalData.ITEM_TIME_DOUBLE_MODE);
			
			makeSuperEffect();
			myChar.playEffect(8);
			
		}else if(num == 2){
			// Kills the current enemy, clears obstacles and shows the pop effect.
			if(enemyArr.Count > 0){
				Transform firstEnemy = (Transform)enemyArr[0]; //가장 근접한 적
				Cenemy fEnemyC = firstEnemy.GetComponent("Cenemy") as Cenemy;
				fEnemyC.enemyDie();
			}
			
			mapCtrl.clearObstacle(false);
			makePop(myChar.transform.position);
			
			makeSuperEffect();
			myChar.playEffect(8);
			
		}else if(num == 3){
			if(!magnetMode){
				mapCtrl.makeItemInChar(3, 7f);
			}
			
			magnetMode = true;
			StopCoroutine("endMagnetMode");
			StartCoroutine("endMagnetMode", GlobalData.ITEM_TIME_MAGNET_MODE);
			
			makeSuperEffect();
			myChar.playEffect(8);
			
		}else if(num == 4){
			Debug.Log("superTime : "+superTime);
			superMode = true;
			magnetMode = true;
			mapCtrl.makeItemInChar(4, superTime);
			
			StopCoroutine("endHairMode");
			StartCoroutine("endHairMode", superTime);
			
			makeSuperEffect();
			myChar.playEffect(8);
			
			myChar.mSpeed = speedArr[4];
			
			clearEnemy();
			
			playEffect(snd_super);
			
			
			Vector3 pos2 = myChar.transform.position;
			pos2.y += 2f;
			
			Transform superE2 = (Transform)Instantiate(superEffect2, pos2, Quaternion.identity);
			superE2.parent = myChar.transform;
			Destroy(superE2.gameObject, superTime - 1f);
			
		}else if(num == 5){
			playEffect(mSounds[1]);
			
			// Worth 100 bananas and 1000 points, and can trigger fever the same way changeBanana
			// does.
			bananaCnt += 100;
			gameUI.displayStats();
			
			score += 1000;
			//Fever Time
			if(bananaCnt >= feverArr[flevel]){
				superTime = GlobalData.FEVER_TIME;
				eatItem(4);
				
				gameUI.displayFever(superTime);
				
				flevel++;
				if(flevel > 9){
					flevel = 9;
				}
				gameUI.displayFeverCnt(feverArr[flevel]);
			}
		
		}else if(num == 6){
			playEffect(mSounds[1]);
			
			totalTime += 30f;
			if(totalTime > maxLife){
				totalTime = maxLife;
			}
			
			gameUI.displayStats();
			
		}else if(num == 7){
			myChar.mSpeed = speedArr[4];
			
		}else if(num == 8){
			myChar.mSpeed = speedArr[0];
		}
	}
	
	private IEnumerator endDoubleMode(float sTime){
		yield return new WaitForSeconds(sTime);
		
		doubleMode = false;
		myChar.destroyHeadItem();
		StopCoroutine("endDoubleMode");
	}
	
	private IEnumerator endMagnetMode(float sTime){
		yield return new WaitForSeconds(sTime);
		
		magnetMode = false;
		myChar.destroyHeadItem();
		
		StopCoroutine("endMagnetMode");
	}
	
	/// <summary>
	/// Ends super mode, clearing magnet with it and returning speed to the current level.
	/// </summary>
	private IEnumerator endHairMode(float sTime){
		yield return new WaitForSeconds(sTime);
		
		superMode = false;
		
		magnetMode = false;
		myChar.destroyHeadItem();
		
		StopCoroutine("endHairMode");
		
		myChar.mSpeed = speedArr[speedLevel];
		
		Debug.Log("speedLevel : " + speedLevel);
	}
	
	private IEnumerator endSuperMode(float sTime){
		yield return new WaitForSeconds(sTime);
		
		superMode = false;
		
		
		StopCoroutine("endSuperMode");

		myChar.mSpeed = speedArr[speedLevel];
		
		Material myCharMat = myChar.myMat;
		myCharMat.color = new Color(0.95f, 0.95f, 0.95f, 1f);
		myCharMat.SetVector("_QOffset", Offset);
		
	}
	
	private void makeSuperEffect(){
		Vector3 nPos = myChar.transform.position;
		nPos.y += 2f;
		nPos.z--;
		
		Transform superE = (Transform)Instantiate(superEffect, nPos, Quaternion.identity);
		superE.parent = myChar.transform;
		Destroy(superE.gameObject, 1f);
	}
	
	/// <summary>
	/// Clears every mode flag, stops each end coroutine by name and removes hair and the head item
	/// from the player.
	/// </summary>
	public void stopAllItem(){
		
		doubleMode = false;
		magnetMode = false;
		hairMode = false;
		superMode = false;
		
		StopCoroutine("endDoubleMode");
		StopCoroutine("endMagnetMode");
		StopCoroutine("endSuperMode");
		StopCoroutine("endHairMode");
		
		myChar.setHair(false, 0f);
		myChar.destroyHeadItem();
	}
	
	/// <summary>
	/// Places the four non-player characters near the origin facing it. Each is shifted along this
	/// object's forward by its diff2 entry and frozen after the fail motion.
	/// </summary>
	private void makeLastChar(){
		float[] diff = new float[]{-4.6f, -5f, -5f, -4.6f};
		float[] diff2 = new float[]{-2f, 0f, 0.3f, -1.5f, 0f};
		int cnt = 0;
		fCharArr.Clear();
		float dirX = 1f;
		for(int i=0; i<5; i++){
			if(i != JsonData.Instance.curCharacterIntValue){
				Vector3 mPos = new Vector3(-1.5f + cnt*dirX, 0f, diff[cnt]);
				
				if(i == 3){
					mPos.x += 0.8f;
				}
				
				
				Transform fChar = (Transform)Instantiate(mCharArr[i], mPos, Quaternion.identity);
				fChar.LookAt(Vector3.zero);
				
				mPos += transform.forward*diff2[i];
				fChar.position = mPos;
				
				Cchar fCharC = fChar.GetComponent("Cchar") as Cchar;
				
				fCharC.setHair(false, 0f);
				
				fCharC.main = this;
				fCharC.kind = i;
				fCharC.myName = charNames[i];
				fCharC.failMotion();
				
				fCharC.enabled = false;
				
				Destroy(fChar.GetComponent("Cenemy"));
				cnt++;
				
				fCharArr.Add(fChar);
			}
		}
	}
	
	
	
	//sounds
	public void playEffect(AudioClip clip){
		if(GlobalFunction.Instance.isEffect){
			audio.PlayOneShot(clip);
		}
	}
	
	public void playAnimalEffect(int type){
		if(GlobalFunction.Instance.isEffect){
			// Types above 1 pick 0 or 1 at random.
			if(type > 1){
				type = UnityEngine.Random.Range(0, 2);
			}
			
			if(type == 0){
				audio.PlayOneShot(snd_ele);
			}else if(type == 1){
				audio.PlayOneShot(snd_graf);
			}
			
		}
	}
	
	public void playEffectLoop(AudioClip clip){
		if(GlobalFunction.Instance.isEffect){
			audio.clip = clip;
			audio.loop = true;
			audio.Play();
		}
	}
	
	public void playBG(AudioClip clip){
		// Background music follows the sound setting, while the effect methods above follow the
		// separate effect setting.
		if(GlobalFunction.Instance.isSound){
			
			audio.clip = clip;
			audio.loop = true;
			audio.Play();
		}else{
			audio.Stop();
		}
	}
	
	//로더
	public void openLoader(){
		// Shows the loader; waitAndLoad then clears it and restarts the run after 1.5 seconds.
		Cloading mLoader = gameUI.GetComponent("Cloading") as Cloading;
		mLoader.makeLoading(false);
		StartCoroutine("waitAndLoad", 1.5f);
	}
	
	private IEnumerator waitAndLoad(float wTime){
		yield return new WaitForSeconds(wTime);
		Cloading loader = gameUI.GetComponent("Cloading") as Cloading;
		loader.clear();
		gameUI.overlayVisble();
		reStartGame();
		StopCoroutine("waitAndLoad");
	}
}
