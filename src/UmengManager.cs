/*
 * Keeps one object alive across scenes that starts Umeng analytics in Awake, reports pause and
 * resume in turn on each OnApplicationPause call, and reports a process kill on quit.
 */
using UnityEngine;

public class UmengManager : MonoBehaviour {
#region MonoBehaviour
	void Awake () {
		DontDestroyOnLoad(transform.gameObject);
		// initial SDK apllication 
		Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
	}
	
	private bool isPause = true;
	private void OnApplicationPause() {
		if(isPause)
		{
			Umeng.Analytics.onPause();
		}
		else
		{
			Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
		}
		// Toggles on every callback because the parameterless handler cannot tell pause from
		// resume; the first call reports a pause.
		isPause = !isPause;
	}
	void OnApplicationQuit()
	{
		Umeng.Analytics.onKillProcess();
	}
#endregion MonoBehaviour
}
