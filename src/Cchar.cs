/*
 * Drives the runner every frame: it moves along its forward axis at mSpeed while easing x toward
 * the lane target tarX, and it keeps a ground shadow that pulses and fades with height. moveX,
 * jump, sliding, attack and shoot change the lane, the rigidbody velocity or the collider shape,
 * and they play clips named myName plus a suffix through playAni, which also schedules the return
 * to the run clip. Collisions choose between landing, a glancing bump that sends the runner back
 * to oldLane, and death. Death hands off to main and to the reStart coroutine, which puts the
 * runner back in a free lane; setHair and startBling switch on the powered-up hair and start its
 * repeating flash.
 */
using UnityEngine;
using System.Collections;

public class Cchar : MonoBehaviour {
	/// <summary>
	/// Forward speed in units per second, reloaded from main.speedArr on respawn, on bumps and when
	/// the flash starts.
	/// </summary>
	public float mSpeed;
	/// <summary>
	/// X position the runner eases toward; it is always set to 3 times lane, so it is -3, 0 or 3.
	/// </summary>
	public float tarX;
	public float tarSpeed;
	public int lane;
	/// <summary>
	/// Lane before the last change; calLoca commits it once the runner is within 0.2 of tarX, and
	/// miniCollision falls back to it.
	/// </summary>
	public int oldLane;
	public Cmain main;
	public bool live;
	public Transform shadow;
	public Vector3 sPos;
	public Material myMat;
	
	/// <summary>
	/// Capsule height and center recorded in Start so that reCollider can undo the flattening done
	/// by sliding.
	/// </summary>
	public float colHeight;
	public Vector3 shadowScale;
	public Vector3 colCPos;

	public Transform camTarget;
	/// <summary>
	/// Phase of the shadow pulse, advanced by 0.5 every frame whatever the frame time.
	/// </summary>
	public float theta;

    public Transform myHair;

    public bool  isEnemy;
	public Transform headItem;
    public Transform hair;
    public Transform toyHair;
    public Material toyHairMat;
	/// <summary>
	/// Chooses the hair handling in setHair and RepeatingFunction: 2 uses toyHairMat, and 2 to 4
	/// hide toyHair while the power-up hair shows.
	/// </summary>
	public int kind;
	//------------------------

    public string myName;
	public bool reStartMode;
	public GameObject myObj;

	public Color tColor;
	public float superTime;
	public AudioClip[] mySnd;

	public int layerMask = 0x300;

	public Transform gauge;
	/// <summary>
	/// True from jump until the runner lands on ground or on top of an obstacle, or starts a slide;
	/// while true, jump does nothing.
	/// </summary>
	public bool isJump;
	//-----------------------------------------
	// Use this for initialization
	public virtual void Start () {

		theta = 0;
		lane = 0;
		oldLane = 0;
		live = true;

        sPos = shadow.position;

        // Start the shadow at 40 percent opacity, the same value Update uses at height zero.
        Color tmpC = shadow.renderer.material.color;
        tmpC.a = 0.4f;
        shadow.renderer.material.color = tmpC;

		shadowScale = shadow.localScale;
		
		// Record the standing collider shape before sliding can change it.
		CapsuleCollider tempCapsuleCollider = (CapsuleCollider)GetComponent("CapsuleCollider");
		colHeight = tempCapsuleCollider.height; // CapsuleColliderの高さを記憶しておく
        colCPos = tempCapsuleCollider.center;
        isEnemy = false;
        // Hides the power-up hair and cancels any flash at spawn.
        setHair(false,0.0f);

		reStartMode = false;
		tColor = new Color(0.95f,0.95f,0.95f,1);
		myMat.color = tColor;
		superTime = 0;

		setBar (false);
	}

    public void startRun()
    {
        animation.wrapMode = WrapMode.Loop;
		animation.Play(myName + "run");
    }

	public void setBar(bool res)
	{
		gauge.gameObject.SetActive (res);
	}

	public void displayGauge(float num)
	{
		CeBar tScript = (CeBar)gauge.GetComponent ("CeBar");
		tScript.setGauge(num);
	}

	public virtual void calLoca () {
		if (live) {
			Vector3 tPos = transform.position;
			tPos += mSpeed * Time.deltaTime * transform.forward;
			// The lerp factor 10*dt closes about a sixth of the gap each frame at 60 fps, so a
			// 3-unit lane change settles in a fraction of a second.
			tPos.x = Mathf.Lerp(tPos.x, tarX, 10f*Time.deltaTime);
			transform.position = tPos;
			
			float dist = Mathf.Abs (tPos.x - tarX);
			// The lane change counts as done only near the target, so a bump during the move
			// returns the runner to the lane it left.
			if (dist < 0.2f) {
				oldLane = lane;
			}
		}
	}
	
	// Update is called once per frame
	public virtual void Update () {
		calLoca ();
		if (isJump) {
			Vector3 temp = rigidbody.velocity;
			// A falling body swaps the rising clip for the looping down clip.
			if (temp.y < 0 && !animation.IsPlaying (myName + "down")) {
				playAni ("down",WrapMode.Loop,0.0f);
			}
		}

		Vector3 tempPos = shadow.position;
		// The shadow is pinned just above the ground whatever the runner's height.
		tempPos.y = 0.1f;
		shadow.position = tempPos;

		Vector3 tScale = shadow.localScale;
		// Scale swings up to one fifth above and below shadowScale; with timeScale 0 the pulse
		// stops.
		tScale = shadowScale + shadowScale * Mathf.Sin(theta) / 5.0f * Time.timeScale ;
		shadow.localScale = tScale;
		theta += 0.5f;

		Color tmpC = shadow.renderer.material.color;
		// Fades with height: y 0 gives alpha 0.4, y 1.6 gives 0.2, and at y 3.2 the shadow is
		// invisible.
		tmpC.a = 0.4f - transform.position.y / 8.0f;
		shadow.renderer.material.color = tmpC;
	}
	
	public void jump(float pow) {
		if (live && !isJump) {
			isJump = true;

			Vector3 temp = rigidbody.velocity;

			// Landing on a footHold calls jump(100) for the 60 launch; any other value gives the
			// normal 14.5.
			if(pow != 100)
				temp.y = 14.5f;
			else
				temp.y = 60;
			rigidbody.velocity = temp;
			playEffect (6);

			playAni ("up",WrapMode.Loop,0.0f);
		}
	}

	public void sliding() {
		// Sliding mid-air cuts the jump short with a downward speed of 7.
		if (isJump) {
			Vector3 temp = rigidbody.velocity;
			temp.y = -7;
			rigidbody.velocity = temp;
			isJump = false;
		}

		playAni ("slide",WrapMode.Once,0.6f);
		CapsuleCollider tempCapsuleCollider = (CapsuleCollider)GetComponent("CapsuleCollider");
		// Flattening the capsule lets the runner pass under obstacles; aniControll restores it
		// after the 0.6 s slide clip, because playAni skips reCollider for "slide".
		tempCapsuleCollider.height = 0.0f; // CapsuleColliderの高さを変える
		Vector3 vec = tempCapsuleCollider.center;
		vec.y = 0.01f;
		tempCapsuleCollider.center = vec;

		playEffect (7);
	}

	public void reCollider() {
		CapsuleCollider tempCapsuleCollider = (CapsuleCollider)GetComponent("CapsuleCollider");
		if(tempCapsuleCollider){
			tempCapsuleCollider.height = colHeight; // CapsuleColliderの高さを変える
			tempCapsuleCollider.center = colCPos;
		}
	}
	//-----------------	

	public void attack(int tLane) {
		// A positive lane argument swings right; zero or negative swings left.
		if (tLane > 0)
		{
			playAni ("aRight", WrapMode.Once, 0.3f);
		}
		else
		{
			playAni ("aLeft", WrapMode.Once, 0.3f);;
		}
		playEffect (0);
	}

    public bool shoot()
    {        
        playAni("shoot", WrapMode.Once, 0.45f);
		playEffect (1);
        return true;
    }
	// x축 이동
	public void moveX(int dx) {
		if (live) {
			// The sideways clips play only on the ground, but the lane changes in the air too.
			if(!isJump){
				if(dx < 0){
					playAni ("left",WrapMode.Once,0.2f);
				}else{
					playAni ("right",WrapMode.Once,0.2f);
				}
			}
			oldLane = lane;
			lane += dx;
			// For example, lane 1 with dx 1 becomes 2 and is clamped back to 1, so tarX stays 3.
			lane = Mathf.Clamp(lane, -1, 1);

			tarX = 3.0f * (float)lane;
			playEffect (5);
		}
	}
	
	//---------------------------------------------------
	public virtual void manDie(Vector3 pos) {
		if (live) {
			// The die clip is played before live is cleared, because playAni does nothing once
			// live is false.
			playAni ("die",WrapMode.Once,0);
			live = false;
			mSpeed = 0f;
			
			main.manDie ();

			shadow.gameObject.SetActive (false);

			// A small backward and upward knock applied to the rigidbody.
			Vector3 vec = rigidbody.velocity;
			vec.z = -0.5f;	vec.y = 3f;
			reStartMode = true;
			StartCoroutine("reStart",1.0f);
			playEffect (3);
            rigidbody.velocity = vec;
        }
	}
	//----------------------------------------------------
	public IEnumerator reStart(float wTime){
		
		yield return new WaitForSeconds(wTime);
		// live must be true before playAni, or the run clip would be ignored.
		live = true;
		main.mapCtrl.clearObstacle (true);
		playAni ("run",WrapMode.Loop,0.0f);
		isJump = false;

		StopCoroutine ("reStart");
		mSpeed = main.speedArr [1];
		shadow.gameObject.SetActive (true);
		shadow.localScale = shadowScale;

		reStartMode = true;
		// chkObs moves the runner to a lane the sphere casts find clear of obstacles.
		chkObs ();
		StopCoroutine("reStart");

		main.myCam.step = 3;

		// A shield that was active is used up by the respawn: totalTime is set to half of maxLife
		// and itemUse[2] is zeroed.
		if (main.isShield) {
			main.isShield = false;
			main.totalTime = main.maxLife / 2.0f;
			main.itemUse [2] = 0;
		}
	}
	
	IEnumerator reStartRace(float wTime){
		
		yield return new WaitForSeconds(wTime);
		reStartMode = false;
		mSpeed = main.speedArr [0];
		StopCoroutine("reStartRace");
	}
	
	//---------------------------------------------------
	public void playAni(string _name,WrapMode mode,float eTime) {
		if (live) {
			// Stopping the pending return-to-run means only the newest clip's timer can end it.
			StopCoroutine ("aniControll");
			
			animation.Rewind ();
			animation.wrapMode = mode;
			animation.Play (myName + _name);
			
			if (eTime > 0) {
				StartCoroutine ("aniControll", eTime);
			}
			
			// becuase reCollider aniControll coroutine for slide animation, run anim should be played later
			if(!_name.Equals("slide"))
				reCollider();
		}
	}
	
	/// <summary>
	/// Runs eTime seconds after a timed clip, then loops run and restores the standing collider.
	/// </summary>
	IEnumerator aniControll(float wtime) {
		yield return new WaitForSeconds (wtime);
		animation.wrapMode = WrapMode.Loop;
		animation.Play (myName + "run");
		reCollider ();
	}
	
	//-------------------------------
	bool chkGodMod(GameObject tObject) {
		if (main.isGodMode) {
			if(tObject.tag.Equals ("child"))
			{
				Transform tempObj = tObject.transform.parent;
				tempObj.gameObject.SetActive(false);
			}
			else
			{
				tObject.gameObject.SetActive(false);
			}
			main.isGoodModeOff();
			main.makePop(tObject.transform.position);
			return true;
		} else {
			return false;
		}
	}

    public virtual void OnTriggerEnter(Collider other)
    {
        Quaternion tRot = other.transform.rotation;

        if (other.gameObject.tag.Equals("fan"))
        {
			if(main.superMode)
				return;

            // A fan with a rotation y component of 0 pushes the runner one lane right; any other
            // rotation pushes one lane left.
            if (tRot.y == 0f)
            {
                moveX(1);
            }
            else
            {
                moveX(-1);
            }
            return;
        }
    }
    //------------------------------------------
	// --------------------------
	public virtual void OnCollisionEnter(Collision coll) { //		충돌체크 
		if (!live)	return;

		GameObject tObject = coll.gameObject;

		// superMan 
		if(!isEnemy)
		{
			// In super mode every object not on layer 10 is switched off on contact, unless this
			// runner is an enemy.
			if (main.superMode && tObject.layer != 10)
			{
				if(tObject.tag.Equals ("child"))
				{
					Transform tempObj = tObject.transform.parent;
					tempObj.gameObject.SetActive(false);
				}
				else
				{
					tObject.gameObject.SetActive(false);
				}
				main.makePop(tObject.transform.position);
				return;
			}
		}

		// obsacleLayer
		if (tObject.layer == 8 || tObject.layer == 9) {
			if(tObject.tag.Equals ("child") || tObject.tag.Equals ("hillParent"))
			{
				float gap;
				gap = Mathf.Abs((transform.position.x - tObject.transform.position.x));

				// For "child" and "hillParent" objects, more than 1 unit of x offset counts as a
				// side hit; otherwise the runner has landed on top.
				if ( gap > 1.0f)
				{
					if(! chkGodMod(tObject))
						miniCollision(tObject);
				}
				else
				{
					reCollider ();
					if (isJump) {
						isJump = false;
						playAni ("run",WrapMode.Loop,0.0f);
						shadow.gameObject.SetActive (true);
					}
				}
			}
			else if(tObject.tag.Equals ("mobs"))
			{
				if(! chkGodMod(tObject))
					manDie(tObject.transform.position);
			}
			else if (tObject.tag.Equals ("footHold"))
			{
				jump(100);
			}
			else
			{
					Vector3 size = tObject.collider.bounds.size;
					float height = tObject.collider.bounds.center.y + size.y / 2;

					// A hit counts as frontal when the runner is below 90 percent of the obstacle
					// top; for bounds centred at y 1 with height 2 the top is 2, so the threshold
					// is 1.8.
					if (transform.position.y < height*0.9f) {
						// Being behind the obstacle's origin in z means running into its face,
						// which is fatal; otherwise it is only a bump.
						if(transform.position.z < tObject.transform.position.z)
						{
							if(! chkGodMod(tObject))
								manDie(tObject.transform.position);
						}
						else
						{
							if(! chkGodMod(tObject))
								miniCollision(tObject);
						}
					} else {
						reCollider();
						if (isJump) {
							isJump = false;
							playAni ("run",WrapMode.Loop,0.0f);
							shadow.gameObject.SetActive (true);
						}
					}
			}
		} else if(tObject.tag.Equals ("ground") && isJump) { // ground
			isJump = false;
			playAni ("run",WrapMode.Loop,0.0f);
			shadow.gameObject.SetActive (true);
		}
	}

	//----------------------------
	public virtual void miniCollision(GameObject tObject){
		// Sends the runner back to its previous lane and drops it to the base speed.
		lane = oldLane;
		tarX = 3.0f * (float)lane;

		if(transform.position.x > tObject.transform.position.x)
			playAni ("bRight",WrapMode.Once,0.6f);
		else
			playAni ("bLeft",WrapMode.Once,0.6f);

		mSpeed = main.speedArr [0];
		main.miniCollision ();
		playEffect(2);
	}

	//--------------------------------
	public void chkObs(){

		// The probe starts 10 units behind the camera at x 0 and height 1.7; if the middle is
		// blocked it tries x -3, and if that is blocked too it takes lane 1 without checking.
		Vector3 vec = UnityEngine.Camera.mainCamera.transform.position;
		vec.y = 1.7f;
		vec.x = 0f;
		vec.z-= 10f;

		lane = 0;	oldLane = 0;
		Debug.DrawRay (vec, Vector3.forward * 20.0f, Color.red, 10);
		RaycastHit tHit;
		if (Physics.SphereCast (vec, 1, Vector3.forward, out tHit, 10, layerMask)) {
			lane = -1;	oldLane = -1;
			vec.x = -3;

			if(Physics.SphereCast (vec, 1, Vector3.forward, out tHit, 10, layerMask)) {
				lane = 1;	oldLane = 1;
				vec.x = 3;
			}
		}

		tarX = lane * 3;
		vec.y = 0f;
		transform.position = vec;
	}

	//------------------------
	public void changeSky(int res) {
	}

	//------------------------
	public void setHair(bool res,float time) { // super mod hair
        if (hair) 
		{
            hair.gameObject.SetActive(res);
			if( res ) {
                if (kind == 2)
                {
                    if (toyHairMat)
                    {
                        toyHairMat.color = new Color(1.0f, 1.0f, 1.0f, 1f); ;
                        toyHairMat.SetVector("_QOffset", main.Offset);
                    }
                    else
                    {
                        Time.timeScale = 0;
                        Debug.Log("tag:" + transform.tag);
                    }
                }
                else
                {
                    Material tMat = hair.renderer.material;
                    tMat.color = new Color(1.0f, 1.0f, 1.0f, 1f); ;
                    tMat.SetVector("_QOffset", main.Offset);
                }

                // Flashing starts only after time seconds, through startBling.
                setBling(time);
			}
			else {
                // Turning the hair off stops any flash already running.
                CancelInvoke("RepeatingFunction");
			}
            
            if (kind == 2)
            {
                if (toyHair) toyHair.gameObject.SetActive(!res);
                if (res)
                {
                    hair.animation.Play("hair_01");
                }
            }
            else if (kind == 3 || kind == 4)
            {
                if (toyHair) toyHair.gameObject.SetActive(!res);
            }
		}
	}

    public void setBling(float time) {
        Debug.Log("+-----------------++" );
        StartCoroutine("startBling", time);
	}

    IEnumerator startBling(float wTime)
    {

        yield return new WaitForSeconds(wTime);
        Debug.Log("++++++++++++++++++++++++++") ;
        // When the delay ends, speed goes to speedArr[1] and the hair flashes every 0.15 s.
        main.speedLevel = 1;
        mSpeed = main.speedArr[1];
		CancelInvoke("RepeatingFunction");
		InvokeRepeating("RepeatingFunction",0f,0.15f);

        StopCoroutine("startBling");
    }

    void RepeatingFunction()
    {
        if (kind == 2)
        {
            if (toyHairMat)
            {
                // The red channel is tested to tell which of the two colours is on, so each call
                // swaps white and (3,3,3).
                if (toyHairMat.color.r == 1) toyHairMat.color = new Color(3.0f, 3.0f, 3.0f, 1f);
                else toyHairMat.color = new Color(1.0f, 1.0f, 1.0f, 1f); ;

                toyHairMat.SetVector("_QOffset", main.Offset);
            }
            else
            {
                Time.timeScale = 0;
                Debug.Log("tag:" + transform.tag);
            }
        }
        else
        {

            if (hair)
            {
                Material tMat = hair.renderer.material;
                if (tMat.color.r == 1) tMat.color = new Color(3.0f, 3.0f, 3.0f, 1f);
                else tMat.color = new Color(1.0f, 1.0f, 1.0f, 1f);

                tMat.SetVector("_QOffset", main.Offset);
            }
        }
	}
	//------------------------------
    public void destroyHeadItem() {
		if (headItem) 
		{
			// Stops the item's invokes before destroying it.
			CheadItem tScript = (CheadItem)headItem.GetComponent ("CheadItem");
			tScript.stopInvoke();
			Destroy(headItem.gameObject);
        }
    }

    public void playEffect(int num) {
        // Sound indexes used here: 0 attack, 1 shoot, 2 bump, 3 death, 5 lane change, 6 jump, 7
        // slide, 8 game over.
        if (GlobalFunction.Instance.isEffect && !isEnemy)
        {
            audio.PlayOneShot(mySnd[num]);
        }
    }

    public void gameOver() {
		Vector3 vec = transform.localScale;
		vec *= 2;
		transform.localScale = vec;

		// Removing the rigidbody keeps physics from moving the runner once it is placed at the
		// origin.
		if(transform.rigidbody)
			Destroy (transform.rigidbody);
      	
		transform.position = new Vector3 (0, 1.26f, 0);
		transform.rotation = Quaternion.Euler (0, 180f, 0);

        playAni("ready",WrapMode.Loop,0.0f);
		playEffect (8);
	}

	public void failMotion(){
		Vector3 vec = transform.localScale;
		// Shrinks the runner to 90 percent and plays the die clip once.
		vec *= 0.9f;
		transform.localScale = vec;

		playAni ("die",WrapMode.Once,0f);
	}
}
