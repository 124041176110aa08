using UnityEngine;
using System.Collections;

public class RankingProfileImg : MonoBehaviour {

	
	public void setProfileImage(string imageUrl)
	{
		LoadImage(imageUrl);
	}
	
	// 通过URL直接读取
	public void LoadImage( string uid )
	{
		StopCoroutine("downloadImage");
		
		if( uid != null )
		{
			StartCoroutine("downloadImage", uid);
		}
	}
	
	// 打开URL，取图片
	IEnumerator downloadImage( string uid )
	{
		// Start a download of the given URL
		WWW www = new WWW (uid);
		
		// Wait for download to complete
		yield return www;
		
		// assign texture
		if (this == null)
			yield break;
		
		if (www.error != null || uid.Equals(string.Empty))
		{
			//异常后，加载取得的默认图片
			gameObject.GetComponent<UITexture>().mainTexture = Resources.Load("KakaoUI/Ranking/Profilebox") as Texture2D;
			www.Dispose();
		}
		else
		{
			//异步下载，直接 .texture 即可读取。若同步下载，texture = www.LoadImageIntoTexture(tex);
			Texture2D tex = www.texture;
			www.Dispose();
			
			gameObject.GetComponent<UITexture>().mainTexture = tex;
		}
	}
}
