/*
 * Offers a paid revive. Start zeroes Time.timeScale and fills a slider, which Update drains while
 * GlobalData.isShowFristFuhuo is set. If the slider empties or BuyFail is called, the flag is
 * cleared, time resumes, Cmain.toDie runs and the panel destroys itself. BuySuccessTofuhuo instead
 * marks the revive as used, saves, and calls fristfuhuo.
 */
using UnityEngine;

public class MainFristResurrection : MonoBehaviour
{
	public static MainFristResurrection _instance;
	
	public UISprite role;
	public Transform But_OK;
	

	public UISlider Slider;
	bool isGotoFufei=false;

	void Awake()
	{
		_instance = this;
	}
	
	void Start ()
	{
		UIEventListener.Get(But_OK.gameObject).onClick = Buy;
		LoadInfo();
		Time.timeScale=0f;
	}
	
	void LoadInfo ()
	{		
		Slider.value =1f;
		role.spriteName="FristResurrection_role_" +(JsonData.Instance.curCharacterIntValue+1);
		role.MakePixelPerfect();
	}
	void Update(){
		if(isGotoFufei)
			return;
		if(GlobalData.isShowFristFuhuo){	
			if(Slider.value>0){
				// The step is per frame and ignores the zero timeScale: 500 frames empty the bar,
				// unless Buy has set isGotoFufei to freeze it.
				Slider.value -= 0.002f;	

			}else{
				if(Cmain._instance!=null){
					GlobalData.isShowFristFuhuo=false;
					Time.timeScale=1f;
					Cmain._instance.toDie();
				}
				GameObject.Destroy(this.gameObject);
			}
		}
	}
	void Buy(GameObject obj){
		isGotoFufei=true;
		Umeng.GA.Pay(10, Umeng.GA.PaySource.AppStore, "daily_recover_from_01", 1, 10);
		Purchase.BuyItem("daily_recover_from_01");		
	}
	public void BuyFail(){
		if(Cmain._instance!=null){
			GlobalData.isShowFristFuhuo=false;
			Time.timeScale=1f;
			Cmain._instance.toDie();
		}
		GameObject.Destroy(this.gameObject);					
	}
	public void BuySuccessTofuhuo(){
		if(Cmain._instance!=null){
			Time.timeScale=1f;
			Manager._instance.pd.isFristResurrection=1;
			Manager._instance.filedatamanager.saveShooterData();
			
			GlobalData.isShowFristFuhuo=false;
			Cmain._instance.fristfuhuo();
			GameObject.Destroy(this.gameObject);
		}
	}
	

}
