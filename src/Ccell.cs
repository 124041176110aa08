/*
 * A track cell holds lists of its obstacles, pickups and moving obstacles, which the add methods
 * fill. removeObstacle clears the cell, and Update starts the moving obstacles once the cell comes
 * within range of the main camera.
 */
using System.Collections;
using UnityEngine;

public class Ccell : MonoBehaviour {

    public Transform ground;
    public ArrayList obsArray = new ArrayList();
    public ArrayList bananaArray = new ArrayList();
    public ArrayList moveArray=new ArrayList();
    
    public int bananaLane;
    public Cmain main;
    public int id;
    public bool hasObs=false;

    // Use this for initialization
    void Start()
    {
     
    }

    public void addMove(Transform obj)
    {
        moveArray.Add(obj);
    }
    public void addObstacle(Transform obj)
    {

        obsArray.Add(obj);
    }

	public void addBanana(Transform obj) {
		bananaArray.Add (obj);
	}

    public void removeBanana()
    {
        foreach (Transform obj in bananaArray)
        {
            // Pickups may already have destroyed themselves, so dead references are skipped.
            if (obj) {
                Destroy(obj.gameObject);
            }
        }
        bananaArray.Clear();
    }

    /// <summary>
    /// Destroys every obstacle and empties the moving list. With res true the pickups are destroyed
    /// too; otherwise they are lowered to y 0.9 and stay in place.
    /// </summary>
    public void removeObstacle(bool res)
    {
        
        int num=0;

        for(int i=obsArray.Count-1;i>-1;i--)
        {
            Transform tmpObj = (Transform)obsArray[i];
            Destroy(tmpObj.gameObject);
            num++;
            
        }
        obsArray.Clear();
        moveArray.Clear();

		if (res) {
			foreach (Transform tmpObj in bananaArray) {
				if (tmpObj) {
					Destroy(tmpObj.gameObject);
				}
			}
			bananaArray.Clear ();
		} else {
			foreach (Transform tmpObj in bananaArray) {
				if (tmpObj) {
					Vector3 tmpPos = tmpObj.position;
					tmpPos.y = 0.9f;
					tmpObj.position = tmpPos;
				}
			}
		}
    }

 

    // Update is called once per frame
    void Update()
    {
        if (moveArray.Count > 0)
        {
			// This runs only once. When the cell is between 0 and 40 units ahead of the main
			// camera, each moving obstacle's CmovingObs is switched on, and clearing the list
			// stops the check.
			float dist = transform.position.z-Camera.mainCamera.transform.position.z;
            if (dist < 40 && dist > 0)
            {
                foreach (Transform m in moveArray)
                {
                    CmovingObs tmpObs = (CmovingObs)m.GetComponent("CmovingObs");
                    tmpObs.isOn = true;
               }
                moveArray.Clear();
            }
        }
    }


}
