using UnityEngine;

public class TermsTextList : MonoBehaviour {
	
	
	
	
	public  TextAsset		textService;
	public  TextAsset		textPersonal;
	public UITextList  		textListService;
	public UITextList  		textListPersonal;
	
	

	// Use this for initialization
		void Start () {
		textListService.Add( textService.text );
	  	textListPersonal.Add( textPersonal.text );
	  
	  }
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
}
