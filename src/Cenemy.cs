/*
 * Drives an enemy runner on the player's three-lane track, with lanes at x = -3, 0 and 3. Each
 * calLoca call sets speed from the eStep phase: 0 catches up, 1 paces the player, 2 speeds away
 * and is removed, -1 follows death. It then reads the current map cell and forward sphere casts to
 * pick a target lane, jump or slide, and moves the transform forward while easing x toward tarX.
 * damage lowers power and at zero calls enemyDie and main.enemyDie. Start must run first, since it
 * creates sTarget and sets the lane.
 */
using UnityEngine;
using System.Collections;

public class Cenemy : Cchar {
	
	float sTime;
	public int eStep = 0;
	
	public Transform mTarget;
	Transform sTarget;
  	
	float lifeTime;
	public float totalPower;
	public float power;
	float chkTime;
	float findTime;
	int bLane;

	public override void Start () {
		base.Start ();
		
		gameObject.layer = 14;
		sTime = 0;
		eStep = 0;
		
		randomLane ();
		isEnemy = true;
		
		Vector3 tPos = transform.position;
		tPos.z -= 0.8f;
		tPos.y += 1.8f;
		// The marker is cloned from mTarget 0.8 behind and 1.8 above the enemy, then parented so
		// it follows; it starts hidden and tarActive toggles it.
		sTarget = (Transform) Instantiate (mTarget , tPos , Quaternion.identity);
		sTarget.parent = transform;
		
		Ctarget targetScript = (Ctarget) sTarget.GetComponent ("Ctarget");
		targetScript.main = main;
   		transform.gameObject.tag = "enemy";
		lifeTime = 0;
		sTarget.gameObject.SetActive(false);
		
		setBar (true);
	}
	
	public void tarActive(bool res){
		sTarget.gameObject.SetActive (res);
	}
	
	public void damage(float num){
		power -= num;
		if (power <=0){
			enemyDie ();
			main.enemyDie ();
		}
		
		// rate is the remaining power fraction, e.g. power 30 of totalPower 120 gives 0.25; at or
		// below zero the gauge is hidden instead of drawn.
		float rate = power / totalPower;
		if (rate <=0){
			gauge.gameObject.SetActive(false);
		} else {
			displayGauge (rate);
		}

	}
	
	/// <summary>
	/// Randomly picks one of the two lanes in -1..1 that the player is not in and aims tarX at its
	/// centre. This relies on the player's lane being -1, 0 or 1, so exactly two slots of tArray
	/// get filled.
	/// </summary>
	void randomLane () {
		int[] tArray = new int[2];
		int cnt = 0;
		int pLane = main.myChar.lane;
		for (int i=-1 ; i<2; i++){
			if (i!=pLane){
				tArray[cnt] = i;
				cnt++;
			}
		}
		int num = Random.Range (0 , 2);
		lane = tArray[num];
		tarX = 3 * lane;
	}
	
	void searchLoca () {
		int pLane = main.myChar.lane;
		if (lane == pLane) {
			randomLane ();
		}
	}
	
	public override void calLoca () {
		sTime += Time.deltaTime;
		lifeTime += Time.deltaTime;
		Vector3 pPos = main.myChar.transform.position;
		float dis = pPos.z - transform.position.z;
		// Once the player is more than 20 units ahead, the enemy is killed and the rest of the
		// frame is skipped.
		if (dis > 20){
			enemyDie ();
			return;
		}
		
		int nextLane = 0;
		if (eStep == -1){
			mSpeed = main.myChar.mSpeed * 0.8f;
		} else if (eStep == 0){
			// Phase 0 runs at 1.5 times player speed until at least 10 units ahead, then matches
			// speed, enters phase 1 and restarts the phase timer.
			if (transform.position.z < pPos.z + 10){
				mSpeed = main.myChar.mSpeed * 1.5f;
			} else {
				mSpeed = main.myChar.mSpeed;
				eStep = 1;
				sTime = 0;
			}

		} else if (eStep == 1){
					
			
			// Phase 1 ends after 15 seconds or once more than 13 units ahead; the marker is hidden
			// and this frame does no movement.
			if (sTime > 15){
				eStep = 2;
				if (sTarget) {
					sTarget.gameObject.SetActive(false);
				}
				return;
			}
			
			if (transform.position.z > pPos.z + 13){
				eStep = 2;
				if (sTarget) {
					sTarget.gameObject.SetActive(false);
				}
				return;
			}
			
			mSpeed = main.myChar.mSpeed;
		} else if (eStep == 2){
			// Phase 2 runs at double player speed until 50 units ahead, then hands the enemy to
			// main for removal.
			if (transform.position.z < pPos.z + 50){
				mSpeed = main.myChar.mSpeed * 2f;
				
			} else {
				main.destroyEnemy(transform);
				return;
			}
		}
		Ccell cell = main.mapCtrl.getNowCell(transform.position);
		lane = curLane ();
		
		bLane = cell.bananaLane;
		// A bananaLane of 100 means the cell has none; otherwise, from phase 1 on and while the
		// cell is not flagged hasObs, the enemy steers toward that lane.
		if (bLane != 100 && !cell.hasObs&& eStep>0 && bLane != lane){
			tarX = 3 * bLane;
		}
		
		int frontProp = chkFront (lane);
		// The chkFront codes are 2 for a blocked lane (switch to the first clear lane), 1 for
		// jump, 3 for slide, and 0 for clear. Being blocked in the banana lane flags the cell
		// hasObs, so the banana stops attracting the enemy.
		if (frontProp == 2){
			int tNum = getSafeLane ();
			tarX = 3 * tNum; 
			if (lane == bLane) {
				cell.hasObs = true;
			}
		} else if (frontProp == 1){
			jump(2);
		} else if (frontProp == 3){
			sliding();
		}

		
		Vector3 tPos = transform.position;
   		Vector3 tDir = Vector3.zero;
   
   		if (tPos.x < tarX){
   		  tDir = Vector3.right;
   		} else if (tPos.x > tarX){
   		  tDir = Vector3.left;
   		}
   		
		tPos += mSpeed * Time.deltaTime * transform.forward;
		
		// If the sphere cast toward the steering side hits something, the ease toward tarX at rate
		// 10*deltaTime is skipped and the enemy only moves forward.
		GameObject sideObj = chkSide (tDir);
		
		if (sideObj == null){
			tPos.x = Mathf.Lerp (tPos.x , tarX , 10 *Time.deltaTime);
		}
		transform.position = tPos;
	}
	 
	/// <summary>
	/// Casts a radius 1.3 sphere forward from the centre of lane num at head height, reaching
	/// mSpeed*0.3, against layers 8 and 9. It returns the hit object's Cobstacle property, or 0
	/// when nothing is hit.
	/// </summary>
	int chkFront (int num) {
		Vector3 pos = transform.position;
		pos.y += 1.7f;
		pos.x = num*3;
		RaycastHit hit;
		float dis = mSpeed*0.3f;
		int layerMask = (1 << 8) | (1 << 9);
		if(Physics.SphereCast (pos , 1.3f , Vector3.forward , out hit , dis , layerMask)){
			GameObject tObj = hit.collider.gameObject;
			Cobstacle tScript = (Cobstacle) tObj.GetComponent ("Cobstacle");
			return tScript.property;
		} else {
			return 0;
		}
	}
	
	/// <summary>
	/// Returns the leftmost lane in -1..1 whose forward cast is not 2; if all three are blocked, it
	/// logs and falls back to lane 1.
	/// </summary>
	int getSafeLane () {
		ArrayList safeArr = new ArrayList();
		for (int i=-1;i<2;i++){
			int tChk = chkFront (i);
			if (tChk != 2){
				safeArr.Add (i);
			}
		}
		if (safeArr.Count == 0){
			Debug.Log ("errrrrrrorrrorror!!!!");
			return 1;
		} else {
			return (int) safeArr[0];
		}
	}
	
	/// <summary>
	/// Maps x to a lane using the midpoints ±1.5 between the lane centres, e.g. x = 2.0 gives lane
	/// 1 and x = -1.5 gives lane 0.
	/// </summary>
	int curLane () {
		float tX = transform.position.x;
		if (tX < -1.5f){
			return -1;
		} else if (tX < 1.5f){
			return 0;
		}else {
			return 1;
		}
	}	
	
	/// <summary>
	/// Tries to shift one lane toward dir. A clear side cast calls moveX. A "hill" hit retargets
	/// the neighbouring lane, jumps and lifts the body 1.7 units. Any other hit returns false.
	/// </summary>
	bool findLine (Vector3 dir) {
		int dirNum;
		if (dir.x < 0){
			dirNum = -1;
		} else {
			dirNum  = 1;
		}
		GameObject sideObj = chkSide (dir);

		if (sideObj == null){
			moveX (dirNum);
			return true;
		} else {
			if (sideObj.tag.Equals("hill")){
				int tLane = lane + dirNum;
				lane = tLane;
				tarX = 3 * tLane;
				
				jump2 (2);
				Vector3 tPos = transform.position;
				tPos.y += 1.7f;
				transform.position = tPos;
				return true;
			} else {
				return false;
			}	
		}
	}
	
	/// <summary>
	/// From the middle lane it tries the banana side first (left when bLane is -1, otherwise right)
	/// and then the other side; from an edge lane it tries only the inward side. A success resets
	/// chkTime.
	/// </summary>
	bool moveSide () {
		Debug.Log ("moveSIde");
		if (lane == 0){ //-1, 1
			if (bLane == -1){ //guessLane = left
				if (findLine (Vector3.left)){
					chkTime = 0;
					return true;
				} else if (findLine (Vector3.right)){
					chkTime = 0;
					return true;
				} else {
					Debug.Log ("erro 0");
				}
			} else { //guessLane = right

				if (findLine (Vector3.right)){
					chkTime = 0;
					return true;
				} else if (findLine (Vector3.left)){
					chkTime = 0;
					return true;
				} else {
					Debug.Log ("erro 1");
				}		
			}
		} else {
			if (lane == -1){
				if (findLine (Vector3.right)){
					chkTime = 0;
					return true;
				} else {
					Debug.Log ("side error 1");
					return false;
				}
			} else if (lane == 1){
				if (findLine (Vector3.left)){
					chkTime = 0;
					return true;
				} else {
					Debug.Log ("side error -1");
					return false;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Sphere casts with radius 2 over 2 units from the absolute height y = 1.7, unlike chkFront's
	/// offset, in dir against layers 8 and 9. It returns the first object hit, or null.
	/// </summary>
	GameObject chkSide (Vector3 dir) {
		Vector3 tPos = transform.position;
		tPos.y = 1.7f;
		RaycastHit hit;
   		float tDis = 2;
   		int layerMask = (1 << 8) | (1 << 9);
		bool res = Physics.SphereCast(tPos , 2 , dir , out hit , tDis , layerMask);
		if (res){
			return hit.collider.gameObject;
		} else {
			return null;
		}
	}
	
	GameObject chkLane (int num) {
		Vector3 pos = transform.position;
		pos.y += 1.7f;
		pos.x = num*3;
		RaycastHit hit;
		float dis = mSpeed*0.3f;
		int layerMask = (1 << 8) | (1 << 9);
		bool res = Physics.SphereCast (pos , 1.3f , Vector3.forward , out hit , dis , layerMask);
		if (res){
			return hit.collider.gameObject;
		} else {
			return null;
		}
	}
	
	/// <summary>
	/// Sets vertical velocity to a fixed 7 while keeping the horizontal velocity, then plays the
	/// jump effect and the looping "up" animation.
	/// </summary>
	public void jump2 (float pow) {
		isJump = true;
		Vector3 vel = rigidbody.velocity;
		vel.y = 7;
		rigidbody.velocity = vel;

		playEffect (6);
		playAni("up" , WrapMode.Loop , 0);
	}
	
	/// <summary>
	/// Moves the body 1 unit forward, pushes it sideways at 5 and sets phase -1. If calLoca runs
	/// again, phase -1 replaces this zero speed with 0.8 of the player's.
	/// </summary>
	public void enemyDie () {
		playAni ("die" , WrapMode.Once , 0);
		sTarget.gameObject.SetActive(false);
		live = false;
		mSpeed = 0;
		shadow.gameObject.SetActive(false);
		Vector3 pos = transform.position;
		pos.z += 1f;
		transform.position = pos;
		
		Vector3 vel = rigidbody.velocity;
		vel.x = 5;
		rigidbody.velocity = vel;
		
		eStep = -1;
		main.destroyEnemy(transform);
		
	}
	
	public override void manDie (Vector3 pos) {
	}

	public override void miniCollision(GameObject tObject){
	}
	

	void OnCollisionStay (Collision coll) {
		GameObject tObject = coll.gameObject;
		if (tObject.layer == 9){ //ground layer 9
		}
		
	}
	
	/// <summary>
	/// Touching a "hill" on layer 9 while below 90% of its top snaps the body 0.3 above the top,
	/// e.g. top 2.0 and y 1.5 gives y 2.3. Any collision also ends a jump and restores the run
	/// animation and the shadow.
	/// </summary>
	void OnCollisionEnter (Collision coll) {
		GameObject tObject = coll.gameObject;
		if (tObject.layer == 9){
			if (tObject.tag.Equals("hill")){
				Vector3 tSize = tObject.collider.bounds.size;
				float upY = tObject.collider.bounds.center.y + tSize.y / 2;
				if (transform.position.y<upY*0.9f){
					Vector3 pos = transform.position;
					pos.y = upY + 0.3f;
					transform.position = pos;
				}		
			}
		}
		
		reCollider ();
		if (isJump){
			isJump = false;
			playAni ("run" , WrapMode.Loop , 0);
			shadow.gameObject.SetActive(true);
		}
		
	}
	
}
