/*
 * Runs the character selection screen: curSel picks one of five characters laid out 7 units apart
 * in charBox, and Update slides the box so the chosen one sits at the origin. It links itself to
 * the overlay camera script, saves the choice when leaving for the title scene, and swaps gesture
 * handlers when the store panel opens or closes.
 */
using UnityEngine;

public class CcharStore : MonoBehaviour {
    public Transform myUICam;
	public charOverlayCamera myUI;

	public Transform stage;
	public Transform charBox;
	public Material eyeMat;

	private Vector3 tarPos;
	/// <summary>
	/// Selected character index, kept between 0 and 4 and written back to JsonData on exit.
	/// </summary>
	private int curSel;

	// Use this for initialization
	void Start () {
        myUI = (charOverlayCamera)myUICam.GetComponent("charOverlayCamera");
        myUI.main = this;
		tarPos = new Vector3 (0, 0, 0);
		curSel = JsonData.Instance.curCharacterIntValue;
		// jump snaps the box straight to the saved character; later moves are eased.
		jump ();
		eyeMat.SetVector ("_QOffset", Vector2.zero);
	}
	
	void OnGUI () {
	}
	
	public void backClick(){
		// Delegate removal matches by target and method, so a new delegate instance unsubscribes
		// the handler added earlier.
		Gesture.onDownE -= new Gesture.DownHandler(OnDownE);
		JsonData.Instance.curCharacterIntValue = curSel;
		Application.LoadLevel ("titleScene");
	}
	
	public void moveClick(int dir) {
		curSel += dir;
		curSel = Mathf.Clamp (curSel, 0, 4);
		// For example, curSel 3 puts the box at x -21.
		float tx = curSel * -7f;
		tarPos = new Vector3 (tx,0,0);
		myUI.displayNotice (curSel);
	}	
	
	//-------------------------
	void jump() {
		float tx = curSel * -7f;
		tarPos = new Vector3 (tx,0,0);
		charBox.transform.position = tarPos;
	}
	
	//--------------------------
	void Update() {
		// Eases about 10*dt of the remaining distance each frame toward tarPos.
		charBox.transform.position = Vector3.Lerp(charBox.transform.position, tarPos, 10f * Time.deltaTime);
	}
	
	//-------------------------
	void OnEnable() {
		Gesture.onDownE += new Gesture.DownHandler(OnDownE);
	}
	
	public void OnDisable() {
		Gesture.onDownE -= new Gesture.DownHandler(OnDownE);
	}
	
	void OnDownE(Vector2 pos){
	}
	
	public void onStore(){
		Debug.Log ("- OnDownE");
		// Store mode replaces the plain tap handler with down, drag and up handlers and hides the
		// characters; offStore reverses this.
		Gesture.onDownE -= new Gesture.DownHandler(OnDownE);
		
		Gesture.onDownE += new Gesture.DownHandler(storeDown);
		Gesture.onDraggingE += new Gesture.DraggingHandler(storeDrag);
		Gesture.onUpE += new Gesture.UpHandler(storeUp);
		
		charBox.gameObject.SetActive (false);
	}
	
	public void offStore(){
		Debug.Log ("offStore2222 ???");
		Debug.Log ("+ OnDownE");
		Gesture.onDownE += new Gesture.DownHandler(OnDownE);
		
		Gesture.onDownE -= new Gesture.DownHandler(storeDown);
		Gesture.onDraggingE -= new Gesture.DraggingHandler(storeDrag);
		Gesture.onUpE -= new Gesture.UpHandler(storeUp);
		
		charBox.gameObject.SetActive (true);
		myUI.displayState();
	}
	
	void storeDown(Vector2 pos) {
		Debug.Log("down");
	}
	
	void storeDrag(DragInfo dragInfo) {
	}
	
	void storeUp(Vector2 pos) {
	}	
}
