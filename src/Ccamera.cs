/*
 * Drives the race camera as a state machine on step. Step 0 is the intro sweep and step 1 follows
 * the runner. Steps 2 and 3 drift forward at camSpeed, and step 3 hands back to following once the
 * runner overtakes. After each frame outside the intro, the ground is moved along in 30-unit jumps
 * beneath the camera.
 */
using UnityEngine;

public class Ccamera : MonoBehaviour {

    public Transform target;
    public Transform camTarget;
    public Cmain main;

    public bool live = false;



	public float backPos=5f;
	public float camSpeed=10f;

	Vector3 startPos;
	Quaternion startRot;

	Vector3 endPos;
	Quaternion endRot;

	public int step =0;
	public Transform ground;


	// Use this for initialization
    void Start()
    {
        live = true;
		startPos = new Vector3 (0,5.6f,-5.8f);
		startRot = Quaternion.Euler(new Vector3(26.39f,0,0));

		endPos = new Vector3(0,2,-10);
		endRot =  Quaternion.Euler(new Vector3(4,0,0));
        resetCam();
    }

    /// <summary>
    /// Puts the camera at its intro pose, turned to face back along the track, and restarts the
    /// state machine at step 0.
    /// </summary>
    public void resetCam()
    {
		camSpeed = 10;
		step = 0;
		transform.position = new Vector3(-2.8f,5.6f,0);
		transform.rotation=Quaternion.Euler(new Vector3(4.68f,186,0));
    }
	
	void LateUpdate() {
	
		
		
		if (!target)
			return;

		// Until the target passes z 10, the camera only turns to watch it. After that it eases
		// toward a point behind the target at intro height and toward startRot. Once the
		// rotation's y component is under 0.01, main is told the intro has ended and following
		// begins.
		if (step==0) {
            if (target.position.z <= -60)
            {
                transform.LookAt(target.position);
            }
            else if(target.position.z > -60 && target.position.z < 10)
            {
                transform.LookAt(target.position);
            }
            else
            {

                Vector3 newPos = target.position;
                newPos.z -= (backPos-2);
                newPos.y = startPos.y;
                newPos.x = 0;
                transform.position = Vector3.Lerp(transform.position, newPos, 10 * Time.deltaTime);

                transform.rotation = Quaternion.Lerp(transform.rotation, startRot, 2 * Time.deltaTime);

                float tmpDist = Mathf.Abs(transform.rotation.y);
                if (tmpDist < 0.01f)
                {
                    main.firstCameraOff();
                    step++;
                }
            }
            return;
		} 
		else if (step ==1) 
		{
			Vector3 newPos = target.position;
			
			// Sideways follow is clamped to the range -2 to 2 and then smoothed. Height rises with
			// the target, so a target y of 2.3 gives 6.2.
			newPos.x = Mathf.Clamp(newPos.x,-2,2);
			newPos.x = Mathf.Lerp(transform.position.x,newPos.x,8*Time.deltaTime);
			
			newPos.z -= backPos;
				
			float yPos=5.2f+(target.position.y/2.3f);
			newPos.y = Mathf.Lerp(transform.position.y,yPos,8*Time.deltaTime);
			transform.position = newPos;
		
			// Only the x and w components are taken from LookAt, and y and z are kept from the
			// previous rotation.
			Quaternion preQua = this.transform.rotation;
			transform.LookAt(camTarget);
			Quaternion newQua = this.transform.rotation;
			newQua.z = preQua.z;
			newQua.y = preQua.y;
			transform.rotation = newQua;
			
		} 
		else if( step == 2){
      
            Vector3 newPos = transform.position;
            newPos.z += camSpeed * Time.deltaTime;
            transform.position = newPos;
           

		}
		else if( step == 3)
		{
			Vector3 newPos = transform.position;
			newPos.z +=camSpeed*Time.deltaTime;
			transform.position = newPos;

			if(main.myChar.transform.position.z>transform.position.z+5)
			{
				main.myChar.mSpeed = main.speedArr[0];
				step = 1;
			}
		}
		
		float posZ = transform.position.z;
		if(posZ>0)
		{
			Vector3 groundPos = transform.position;
			// For example, a camera z of 75 gives 2.5, which floors to 2 and leaves a remainder of
			// 15, so the ground sits at z 60.
			float modVal = posZ/30;
			int lotNum = Mathf.FloorToInt(modVal);
			float newVal = 30*(modVal-lotNum);
			groundPos.z-=newVal;
			groundPos.y = 0;
			groundPos.x = 0;
			ground.transform.position=groundPos;
		}
	}
	
	

	public void startCam()
	{
		transform.position = startPos;
		transform.rotation = startRot;
	}
	
	public void resultCam()
	{
		transform.position = endPos;
		transform.rotation = endRot;
	}
}
