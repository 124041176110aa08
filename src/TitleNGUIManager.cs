/*
 * Shows one lobby page at a time on request and tears all of them down when the close button is
 * pressed. Some pages are scene views that are simply switched on or off. Others are prefabs
 * spawned next to this object, and each of those guards against duplicates through its own static
 * instance. The isOpen flag blocks new requests while certain pages are up. Closing hands control
 * back to mparent, which must have been set through setParent beforehand.
 */
using UnityEngine;

public class TitleNGUIManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake to the most recently awoken manager, so other scripts reach the lobby popups
	/// through it.
	/// </summary>
	public static TitleNGUIManager _instance;
	public GameObject dailyCheckView;
	public GameObject rankingView;
	public GameObject inviteView;
	public GameObject recMessageView;
	public Transform _MainMissionPrefab;	
	public GameObject passRankView;
	public GameObject MainSigin;
	public Transform _MainLotteryPrefab;
	public Transform _MainExchangePrefab;
	public GameObject MainSuperworth;
	public Transform _RoleLibao1Prefab;
	public Transform _RoleLibao2Prefab;
	public Transform _MainJuhuasuanPrefab;
	public Transform _ShopBuyDialogPrefab;
	public Transform _UnlockBuyDiaogPrefab;
	public Transform _XinshouPackPrefab;
	public Transform _Title_But_More;
	public GameObject MainAbout;
	public titleOverlayCamera mparent;
	/// <summary>
	/// True while a prefab page that sets it is open; initPage ignores every request until
	/// closeBtnPressed clears it.
	/// </summary>
	public bool isOpen = false;
	public GameObject coconut;
	void Awake() {
		_instance = this;	
	}
	
	public void setParent(titleOverlayCamera _parent) {
		mparent = _parent;
	}
	
	/// <summary>
	/// Scene views are toggled so that only the requested one stays active, and a request for a
	/// prefab page deactivates them all. inviteView is not touched here.
	/// </summary>
	public void initPage( Title_Page pageName ) {
		Debug.Log("TitleNGUIManager initPage : " + pageName);

		if (!isOpen) {
			dailyCheckView.SetActive( pageName == Title_Page.Title_Page_DailyCheck);
			rankingView.SetActive( pageName == Title_Page.Title_Page_Ranking);
			recMessageView.SetActive( pageName == Title_Page.Title_Page_RecMessage);
			passRankView.SetActive( pageName == Title_Page.Title_Page_PassRank);
			MainSigin.SetActive( pageName == Title_Page.Title_Page_MainSigin);
			MainSuperworth.SetActive( pageName == Title_Page.Title_Page_MainSuperworth);
			MainAbout.SetActive( pageName == Title_Page.Title_Page_MainAbout);
			
			// Each prefab branch returns early if that page's static instance already exists, so a
			// second request never spawns a duplicate. The view toggling above has already run by
			// then.
			if( pageName == Title_Page.Title_Page_MainLottery ) {
				if( MainLottery._instance != null){ return;}
				Transform tmpThing = (Transform)Instantiate(_MainLotteryPrefab);
				tmpThing.parent = transform.parent;
				// Assigning parent keeps the world transform, so the local position and scale are
				// set afterwards to place the page at the parent's origin, offset -5 on z.
				tmpThing.localPosition = new Vector3(0,0,-5);
				tmpThing.localScale = new Vector3(1,1,1);
				isOpen = true;
			}
			
			if( pageName == Title_Page.Title_Page_MainExchange ) {
				if( MainExchange._instance != null){ return;}
				Transform tmpThing = (Transform)Instantiate(_MainExchangePrefab);
				tmpThing.parent = transform.parent;
				tmpThing.localPosition = new Vector3(0,0,-5);
				tmpThing.localScale = new Vector3(1,1,1);	
				isOpen = true;
			}
			if( pageName == Title_Page.Title_Page_Mission ) {
				if( MainMission._instance != null){ return;}
				Transform tmpThing = (Transform)Instantiate(_MainMissionPrefab);
				tmpThing.parent = transform.parent;
				tmpThing.localPosition = new Vector3(0,0,-5);
				tmpThing.localScale = new Vector3(1,1,1);
				isOpen = true;
			}
			if( pageName == Title_Page.Title_Page_RoleLibao1 ) {
				print ("1111111111111111111111111111");
			
				if( RoleLibao1._instance != null){ return;}
				print ("222222222222222222222222222");
				Transform tmpThing = (Transform)Instantiate(_RoleLibao1Prefab);
				tmpThing.parent = transform.parent;
				tmpThing.localPosition = new Vector3(0,0,-5);
				tmpThing.localScale = new Vector3(1,1,1);	
				isOpen = true;
			}
			
			if( pageName == Title_Page.Title_Page_RoleLibao2 ) {
				if( RoleLibao2._instance != null){ return;}
				Transform tmpThing = (Transform)Instantiate(_RoleLibao2Prefab);
				tmpThing.parent = transform.parent;
				tmpThing.localPosition = new Vector3(0,0,-5);
				tmpThing.localScale = new Vector3(1,1,1);	
				isOpen = true;
			}
			
			if( pageName == Title_Page.Title_Page_MainJuhuasuan ) {
				if( MainJuhuasuan._instance != null){ return;}
				Transform tmpThing = (Transform)Instantiate(_MainJuhuasuanPrefab);
				tmpThing.parent = transform.parent;
				tmpThing.localPosition = new Vector3(0,0,-5);
				tmpThing.localScale = new Vector3(1,1,1);	
				isOpen = true;
			}
			
			// The shop, unlock and new-player dialogs leave isOpen false, so initPage still
			// accepts requests while they are showing.
			if( pageName == Title_Page.Title_Page_ShopBuyDialog ) {
				if( ShopBuyDialog._instance != null){ return;}
				Transform tmpThing = (Transform)Instantiate(_ShopBuyDialogPrefab);
				tmpThing.parent = transform.parent;
				tmpThing.localPosition = new Vector3(0,0,-5);
				tmpThing.localScale = new Vector3(1,1,1);	
			}
			
			if( pageName == Title_Page.Title_Page_UnlockBuyDiaog ) {
				if( UnlockBuyDialog._instance != null){ return;}
				Transform tmpThing = (Transform)Instantiate(_UnlockBuyDiaogPrefab);
				tmpThing.parent = transform.parent;
				tmpThing.localPosition = new Vector3(0,0,-5);
				tmpThing.localScale = new Vector3(1,1,1);	
			}
			
			if( pageName == Title_Page.Title_Page_XinshouPack ) {
				if( XinshouPack._instance != null){ return;}
				Transform tmpThing = (Transform)Instantiate(_XinshouPackPrefab);
				tmpThing.parent = transform.parent;
				tmpThing.localPosition = new Vector3(0,0,-5);
				tmpThing.localScale = new Vector3(1,1,1);	
			}
		}
	}
	
	/// <summary>
	/// Clears isOpen, hides every scene view including inviteView, and destroys each prefab page
	/// that still has a live instance. It then has mparent close its popup and refresh its state
	/// and start item.
	/// </summary>
	public void closeBtnPressed() {

		isOpen = false ;
		dailyCheckView.SetActive( false );
		rankingView.SetActive( false );
		recMessageView.SetActive( false );
		passRankView.SetActive( false );
		inviteView.SetActive( false );
		MainSigin.SetActive( false );
		MainSuperworth.SetActive( false );
		MainAbout.SetActive( false );
		
		if( MainLottery._instance != null) {
			Destroy(MainLottery._instance.gameObject);
			// Closing the lottery also refreshes the start item through the Manager singleton, in
			// addition to the refresh through mparent below.
			Manager._instance._titleOverlayCamera.startMC.setItem();
		}
		if( MainExchange._instance != null) {
			Destroy(MainExchange._instance.gameObject);
		}
		if( MainMission._instance != null) {
			Destroy(MainMission._instance.gameObject);
		}
		if( RoleLibao1._instance != null) {
			Destroy(RoleLibao1._instance.gameObject);
		}
		if( RoleLibao2._instance != null) {
			Destroy(RoleLibao2._instance.gameObject);
		}
		if( MainJuhuasuan._instance != null) {
			Destroy(MainJuhuasuan._instance.gameObject);
		}
		if( XinshouPack._instance != null) {
			Destroy(XinshouPack._instance.gameObject);
		}
		mparent.closePop();
		mparent.displayState();
		mparent.startMC.setItem();
	}
	
	/// <summary>
	/// Swaps the ranking view for the invite view; inviteCloseBtnPressed swaps them back.
	/// </summary>
	public void inviteBtnPressed() {
		Debug.Log("inviteBtnPressed");
		rankingView.SetActive( false );
		inviteView.SetActive( true );
	}
	
	public void inviteCloseBtnPressed() {
		Debug.Log("inviteCloseBtnPressed");
		rankingView.SetActive( true );
		inviteView.SetActive( false );
	}
	
	/// <summary>
	/// Shows or hides the more button. Hiding it also hides the sibling named morebut&amp;aboutbut,
	/// while showing it leaves that sibling as it was.
	/// </summary>
	public void setMoreBut(bool b) {
		_Title_But_More.gameObject.SetActive(b);
		if (!b) {
			_Title_But_More.parent.FindChild("morebut&aboutbut").gameObject.SetActive(b);
		}
	}
	
}
