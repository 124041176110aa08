/*
 * Registers itself with Manager on Start and offers a check that clears the daily claim count and
 * the free resurrection flag. A flag is cleared when the current year, month or day number exceeds
 * the one in its saved timestamp, and each reset is saved at once.
 */
using UnityEngine;

public class SiginManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Manager._instance.siginmanager = this;
	}
	public void _initSiginInfo(){
		// Each saved timestamp must be readable by DateTime.Parse, or a FormatException is thrown.
		if(System.DateTime.Now.Year > System.DateTime.Parse(Manager._instance.pd.siginTime).Year ||
		 System.DateTime.Now.Month > System.DateTime.Parse(Manager._instance.pd.siginTime).Month ||
		 System.DateTime.Now.Day > System.DateTime.Parse(Manager._instance.pd.siginTime).Day){
			 Manager._instance.pd.siginRewardNum = 0;
			 Manager._instance.filedatamanager.saveShooterData();	
		}	
		if(System.DateTime.Now.Year > System.DateTime.Parse(Manager._instance.pd.fristResurrectionTime).Year ||
		 System.DateTime.Now.Month > System.DateTime.Parse(Manager._instance.pd.fristResurrectionTime).Month ||
		 System.DateTime.Now.Day > System.DateTime.Parse(Manager._instance.pd.fristResurrectionTime).Day){
			 Manager._instance.pd.isFristResurrection = 0;
			Manager._instance.filedatamanager.saveShooterData();	
		}
	}

}
