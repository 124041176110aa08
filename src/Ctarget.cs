using UnityEngine;


public class Ctarget : MonoBehaviour {
	private float mTime = 0;
	public Transform plane;
	public Cmain main;

	
	// Use this for initialization
	void Start () {
		mTime = 0f;
	}	
	
	// Update is called once per frame
	void Update () {
		// Faces the main camera every frame.
		transform.LookAt(Camera.mainCamera.transform.position);
		Material mat =  plane.renderer.material;	
		Color cTemp = mat.color;
		mTime += Time.deltaTime;
		
		// Blinks the plane: alpha 0 for the first 0.1 s, then 0.7 until 0.2 s, then the timer
		// restarts and that frame keeps the current alpha.
		if(mTime < 0.1f){
			cTemp.a = 0;
		}else if(mTime < 0.2f){
			cTemp.a = 0.7f;
		}else{
			mTime = 0;
		}
		
		mat.color = cTemp;
		// Passes main.Offset to the shader's _QOffset property each frame.
		mat.SetVector("_QOffset", main.Offset);
	}
}
