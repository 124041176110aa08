/*
 * A collectible pickup spins in place until magnet mode pulls it toward the runner. When it is
 * touched or pulled in, it adds cnt through main.changeBanana and leaves a short-lived effect.
 */
using UnityEngine;

public class Cbanana : MonoBehaviour {

    public Vector3 myPos;
    public Transform myObj;
    public Cmain main;
    public Transform effect;
    public Transform chaRenderObj;
    public Material myMat;
    public Material[] cMat;
    float time;
    bool isMaged;
    public int cnt = 1;
    bool firstChk = true;
    int initCnt = 1000;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Once magnetised, the pickup chases a point 2.5 above the runner, and its speed doubles
        // to 20 when it has fallen behind in z. Within 3 units it is collected just as if it had
        // been touched.
        if (isMaged)
        {
            Vector3 mPos=main.myChar.transform.position;
            mPos.y = 2.5f;

            float speed = 10;
            if (transform.position.z < mPos.z)
            {
                speed = 20;
            }
      
            transform.position = Vector3.Lerp(transform.position, mPos, speed * Time.deltaTime);
            float dist = Vector3.Distance(mPos, transform.position);
            if (dist < 3)
            {
                main.changeBanana(cnt);
                Transform effect1 = (Transform)Instantiate(effect, transform.position, Quaternion.identity);
                Destroy(effect1.gameObject, 0.2f);
                Destroy(gameObject);
            }
        }
        else
        {
            transform.Rotate(0, 200 * Time.deltaTime, 0);
            if (main.magnetMode == true)
            {
                // Only the z gap counts, so any pickup within 20 units ahead or behind is caught
                // whatever its lane. Its collider is removed so that triggers stop firing during
                // the pull.
                float dist = Mathf.Abs(main.myChar.transform.position.z - transform.position.z);
                if (dist < 20)
                {
                    isMaged = true;
                    Destroy(transform.collider);
                }
            }
        }
	}

    /// <summary>
    /// While it overlaps something tagged child or hillParent, the pickup rises 0.5 per physics
    /// step until it is free. Overlap with any other tag removes it.
    /// </summary>
    void OnTriggerStay(Collider col)
    {
        GameObject hitObj = col.gameObject;

        if (hitObj.tag.Equals("child") || hitObj.tag.Equals("hillParent"))
        {
           
            Vector3 mPos = transform.position;
            mPos.y = mPos.y + 0.5f;
            transform.position = mPos;
        }
        else
        {  
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider col)
    {
		string tagVal = col.gameObject.tag;
        if (tagVal.Equals("man"))
        {	
            main.changeBanana(cnt);
            Transform effect1 = (Transform)Instantiate(effect, transform.position, Quaternion.identity);
            // The effect is parented to the runner so it travels along with it. It lasts 0.2 s
            // above speed level 1 and 0.7 s otherwise.
            effect1.parent = main.myChar.transform;
            if (main.speedLevel > 1)
            {
                Destroy(effect1.gameObject, 0.2f);
            }
            else
            {
                Destroy(effect1.gameObject, 0.7f);
            }
            Destroy(gameObject);
        }
		else if (tagVal.Equals("enemy")) 
		{
			Destroy(gameObject);
		}
    }

    public void changeTexture(int type)
    {
        chaRenderObj.renderer.sharedMaterial = cMat[type];
    }

 
}
