/*
 * Starts Umeng Analytics with an app key and a channel id after turning its logging off.
 */
using UnityEngine;

public class UmengStat : MonoBehaviour
{	
	void Start ()
	{
		// 옵션: 로그 출력 여부 설정, 기본값은 로그 출력
		Umeng.Analytics.SetLogEnabled(false);
		Umeng.Analytics.SetLogEnabled(false);

		Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY","MEITU_STORE");
		
	}
}
