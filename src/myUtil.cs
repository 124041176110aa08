/*
 * Places a MovieClip on screen by a named anchor, treating pos as an offset inward from the
 * anchored edges.
 */
using UnityEngine;
using System;
using pumpkin.display;
using pumpkin.events;

public class myUtil 
{



	public myUtil()
	{
	}

	/// <summary>
	/// An unknown anchor name leaves the clip where it is. topCenter and btCenter ignore pos.x, and
	/// centerLeft and centerRight subtract pos.y while center adds it. Example: topRight on a
	/// 1080-wide screen with a 200-wide clip and pos.x 20 gives x 860.
	/// </summary>
	public void setLoca(string loca,Vector2 pos,MovieClip tMC)
	{
		float wid = Screen.width;
		float hei = Screen.height;
		
		if(loca.Equals("topCenter")){
			float movieWid = tMC.width;
			float newX = wid/2 - movieWid/2;
			tMC.x = newX;
			tMC.y = pos.y;
			
		}else if(loca.Equals("topLeft")){
			tMC.x = pos.x;
			tMC.y = pos.y;
		}else if(loca.Equals("topRight")){
			tMC.x = wid - tMC.width -pos.x;
			tMC.y = pos.y;
		}else if(loca.Equals("center")){
			float movieWid = tMC.width;
			float newX = wid/2 - movieWid/2 + pos.x;

			float movieHei = tMC.height;
			float newY = hei/2 - movieHei/2  +  pos.y;
			tMC.x = newX;
			tMC.y = newY;
		}
		else if(loca.Equals("btLeft")){
			tMC.x = pos.x;
			tMC.y = hei - tMC.height - pos.y;
		}

		else if(loca.Equals("btRight")){
			tMC.x = wid - tMC.width - pos.x;
			tMC.y = hei - tMC.height - pos.y;
		}
		else if(loca.Equals("btCenter")){
			float movieWid = tMC.width;
			float newX = wid/2 - movieWid/2;
			tMC.x = newX;
			tMC.y =  hei - tMC.height - pos.y;;
		}
		else if(loca.Equals("centerLeft")){
			tMC.x = pos.x;
			tMC.y = hei/2 - tMC.height/2 - pos.y;
		}
		else if(loca.Equals("centerRight")){
			tMC.x = wid - tMC.width - pos.x;
			tMC.y = hei/2 - tMC.height/2 - pos.y;
		}
	}


}
