/*
 * Level layout editor. There are four levels, each a list of grpData groups whose cellsData record
 * placed item types and grid coordinates, drawn over a three-column grid of up to 25 rows. Start
 * loads cellData.txt, or falls back to four levels with one empty group each, then builds the grid
 * and 21 palette buttons and shows the focused group. OnGUI draws level tabs, group buttons with
 * check toggles, and a scrollbar that sets the visible row count. Palette clicks spawn draggable
 * CobsBT items; each drop snaps the item through chkLoca and rewrites the whole file through
 * saveData. curLevel and curFocus pick the group that displayCell shows and the group that
 * saveData refreshes from on-screen items.
 */
using UnityEngine;
using System.Collections;
using pumpkin.display;
using System.IO;
using System;

public class mapToolFlash :MovieClipOverlayCameraBehaviour{

		private MovieClip overlay;
		public bool displayAtTop = true;
		private float sx;
		private float sy;
		private int totalCol;
		private float cWid;
		private float hCol;
		private float oCol;
	
		private ArrayList cellArr;
		private ArrayList obsArr;
		private bool toggleTxt;
		private bool toggleImg;
		private int curFocus;
		private int curLevel;
		private string totalData;
		private ArrayList totalGRP;
		
		void Start () {
				// sx and sy are the grid origin: row 0 sits at y = sy and each further row is cWid
				// higher. oCol holds the last applied scrollbar value so OnGUI can detect a
				// change.
				sx = 600;
				sy = 700;
				totalCol = 24;
				cWid = 30;
				hCol = 24;
				oCol = 24;
				overlay = new MovieClip("mapTool2/mapEdit.swf:screen");
				this.stage.addChild(this.overlay);
		cellArr = new ArrayList ();
		obsArr = new ArrayList ();
		totalGRP = new ArrayList ();
		curFocus = 0;
		curLevel = 0;
		
		// If Load fails, for example because the file is missing or malformed, any partly loaded
		// levels are cleared and replaced with defaults.
		bool res = this.Load ("cellData.txt");
		if(!res){
			totalGRP.Clear();
			for(int i = 0; i < 4; i ++){
				ArrayList gArr = new ArrayList();
				gArr.Add(new grpData());
				totalGRP.Add(gArr);
			}
		}
		makeCellButton ();
		makeCells ();
		makeItemBT ();
		displayCell ();
		}
		
		
		void OnGUI(){
			// With a thumb size of 1, the value runs from 1 to 25, matching the 25 rows built by
			// makeCells.
			hCol = GUI.HorizontalScrollbar (new Rect (500, 735, 300, 30), hCol, 1.0f, 1.0f, 26.0f);
			if(hCol != oCol){
					// reSizeMap runs before oCol is updated and sets totalCol itself from the
					// truncated hCol.
					this.reSizeMap();
					oCol = hCol;
					totalCol = (int)hCol;
					this.saveData();
					Debug.Log("change Col:" + this.totalCol);
			}
		
		// Groups are laid out 14 per column: group 15 lands in column 1, row 1, at (170, 160).
		int perColumn = 14;
		ArrayList tArr = (ArrayList)(this.totalGRP[this.curLevel]);
		for(int i = 0; i < tArr.Count; i ++){
				grpData grp = (grpData)tArr[i];
			if(curFocus == i){
				GUI.color = Color.yellow;
			}
			else{
				GUI.color = Color.white;
			}
			int groupCount= i/perColumn;
			Rect tR = new Rect(20 + groupCount * 150, 115+(i%perColumn) * 45, 120, 40);
			if(GUI.Button (tR, "cell "+i.ToString())){
				curFocus = i;
				this.displayCell();
			}
			// The toggle writes straight into grp.check; the change is written on the next
			// saveData.
			grp.check = GUI.Toggle(new Rect(tR.x + 125, tR.y+ 10, 100, 30), grp.check, string.Empty);
		}
		GUI.color = Color.white;
		if(GUI.Button(new Rect(40, 60, 120, 40), "create new")){
				this.addData();	
		}
		if(GUI.Button(new Rect(170, 60, 120, 40), "delete")){
				this.deleteData();	
		}
		if(GUI.Button(new Rect(350, 60, 120, 40), "Test Map")){
				// The file is written before the scene switches.
				this.saveData();	
				Application.LoadLevel("DoongDoong");
		}
		for(int i = 0 ; i < 4; i++){
				Rect tR = new Rect(20 + i * 130, 10, 120, 40);
				if(i == this.curLevel){
						GUI.color = Color.yellow;
				}
				else{
						GUI.color = Color.white;
				}
			if(GUI.Button(tR, "level_" + i.ToString())){
					this.curLevel = i;
					this.changeLevel();
			}
		}
		}
		private void changeLevel(){
				Debug.Log("curLevel:" + this.curLevel);
				// Focus returns to the first group of the chosen level.
				this.curFocus = 0;
				this.displayCell();
		}
		private void reSizeMap(){
				Debug.Log("hCol:" + hCol);
		// The first hCol*3 cells stay visible, i.e. hCol rows of 3. For example, hCol 10.7
		// truncates to 10, showing 30 cells and setting totalCol to 10.
		int temp = (int)hCol * 3;
		Debug.Log("temp:" + temp);
		for(int i = 0; i < this.cellArr.Count; i ++){
				MovieClip tMC = (MovieClip)cellArr[i];
				if(i < temp){
						tMC.visible = true;
				}
				else{
						tMC.visible = false;
				}
		}
		totalCol = temp/3;		
		Debug.Log("totalCol:" + totalCol);
		}
		private void makeCells(){
				// 75 cells are built, with list index i*3+j for row i and column j.
				for(int i = 0; i < 25; i ++){
						for(int j = 0; j < 3; j ++){
								MovieClip tMC = new MovieClip("mapTool2/mapEdit.swf:cell");
								tMC.x = sx + j * cWid;
								tMC.y = sy - i * cWid;
								overlay.addChild(tMC);
								cellArr.Add(tMC);
						}
				}


		}
		private void displayCell(){
				// The old item clips are destroyed first, so obsArr only ever holds the focused
				// group's items.
				if(obsArr.Count > 0){
						foreach(CobsBT item in obsArr){
								item.clear();
						}
						obsArr.Clear();
				}
				ArrayList tArr = (ArrayList)(this.totalGRP[this.curLevel]);
				if(tArr.Count > 0){
						grpData gd = (grpData)tArr[this.curFocus];
						ArrayList subArr = gd.cellsData;
						// ry is the grid's bottom line. CobsBT puts a clip's bottom at ry -
						// y*cWid, so y = 2 ends at sy - 30.
						float ry = sy + cWid;
						for(int i = 0; i < subArr.Count; i ++){
								cellData cd = (cellData)subArr[i];
								float mx;
								// Types 4, 12, 19 and 20 are the two-wide items that chkLoca
								// centres between columns, so they are drawn half a cell to the
								// right.
								if(cd.type ==4 ||
								   cd.type ==12 ||
								   cd.type ==19 ||
								   cd.type == 20){
									mx = sx + cWid/2 +  cd.x * cWid;
								}else{
									mx = sx + cd.x * cWid;
								}
								float my = ry  - cd.y * cWid;
							
								makeItem("item_" + cd.type, cd.type, mx, my, cd.x, cd.y);
						}
				}
		}
		private void addData(){
				ArrayList tArr = (ArrayList)(this.totalGRP[curLevel]);
				// At most 42 groups (three columns of 14). saveData runs while curFocus still
				// points at the old group, so the items on screen are stored there before focus
				// moves.
				if(tArr.Count < (14*3)){
						grpData gd = new grpData();
						gd.check = true;
						tArr.Add(gd);
						saveData();
						curFocus = tArr.Count - 1;
						displayCell();
				}
		}
		private void deleteData(){
				ArrayList tArr = (ArrayList)(this.totalGRP[curLevel]);
				if(tArr.Count == 0) return;
				// If the last group is removed, curFocus drops to -1; displayCell then skips the
				// empty list.
				tArr.RemoveAt(curFocus);
				int len = tArr.Count;
				if(curFocus > len - 1){
						this.curFocus = len-1;
				}
				// displayCell runs first so that obsArr holds the newly focused group's items when
				// saveData reads it.
				displayCell();
				saveData();
		}

		private void saveData(){
				// Format: totalCol, then "$", then levels joined by "&" and groups by "#". Each
				// group is its check flag, "@", then items as "type,x,y" joined by ";". Example:
				// "24$1@4,0,2;7,1,5#1@&1@&1@&1@".
				string saveMapString = this.totalCol.ToString() + "$";
				for(int i = 0; i < this.totalGRP.Count; i ++){
						ArrayList tArr = (ArrayList)(this.totalGRP[i]);
						for(int j =0 ; j < tArr.Count; j ++){
								grpData gd = (grpData)tArr[j];
								saveMapString = saveMapString + gd.getCheck() + "@";
								// The focused group of the current level is rebuilt from obsArr.
								// Items with a negative row or col, i.e. off-grid or never
								// snapped, are left out of both the file and cellsData.
								if(j == this.curFocus && i == this.curLevel){
										gd.cellsData.Clear();
										ArrayList cArr = new ArrayList();
										for(int k = 0; k < obsArr.Count; k ++){
												CobsBT cb = (CobsBT)obsArr[k];
												if(cb.col >= 0 &&  cb.row >= 0){
														saveMapString = saveMapString + cb.type.ToString() + ",";
														saveMapString = saveMapString + cb.row.ToString() + ",";
														saveMapString = saveMapString + cb.col.ToString() ;
														if(k == obsArr.Count - 1){
																if(j != tArr.Count - 1){
																		saveMapString = saveMapString + "#";
																}
														}else{
																saveMapString = saveMapString + ";";
														}
														cellData cd = new cellData();
														cd.type = cb.type;
														cd.x = cb.row;
														cd.y = cb.col;
														cArr.Add(cd);
												
												}
										}
										if(cArr.Count > 0){
												gd.cellsData = cArr;
												// If the last obsArr items were skipped, a trailing
												// ";" remains; it is swapped for "#" when more
												// groups follow.
												if(saveMapString.EndsWith(";")){
														saveMapString = saveMapString.Substring(0, saveMapString.Length - 1) + (j != tArr.Count - 1 ? "#" : "");
												}
										}else{
										if(j != tArr.Count - 1){
												saveMapString = saveMapString + "#";
										}
										}
								}else{
										ArrayList cArr = gd.cellsData;
										if(cArr.Count > 0){
												for(int m = 0; m < cArr.Count; m ++){
														cellData cd = (cellData)cArr[m];
														saveMapString = saveMapString + cd.type.ToString() + ",";
														saveMapString = saveMapString + cd.x.ToString() + ",";
														saveMapString = saveMapString + cd.y.ToString() ;
														if(m == cArr.Count - 1){
																if(j != tArr.Count - 1){
																		saveMapString = saveMapString + "#";
																}
														}else{
																saveMapString = saveMapString + ";";
														}
												}
										}else{
										if(j != tArr.Count - 1){
												saveMapString = saveMapString + "#";
										}
										}
								
								}
						}
						if(i != this.totalGRP.Count - 1){
								saveMapString = saveMapString + "&";
						}
				}
				Debug.Log(saveMapString);
				File.WriteAllText("cellData.txt", saveMapString);
		}
		private void makeItemBT(){
				// 21 palette buttons in three columns of 7. Item 9 is in column 1, row 2, at
				// (1005, 214), and frame i+1 shows item type i.
				for(int i = 0; i < 21; i ++){
				int column = i/7;
						CmyButton itemBT = new CmyButton(overlay, "itemBT", 900+(105 * column) , 10 + (i%7) * 102);
						itemBT.id = i;
						itemBT.itemBT.gotoAndStop(i+1);
						itemBT.mh += new myHandler(this.onClickItem);
				}
				
		}
		public void onClickItem(MovieClip tMC, int _id){
			// New items start at (800, 300) with row and col -1, so they are not saved until
			// dropped onto the grid.
			makeItem("item_" + _id, _id, 800, 300, -1, -1);
		}
		public void makeItem(string _name, int _id, float x, float y, int cx, int cy){
				CobsBT itemImg = new CobsBT(overlay, _name, x, y);
				itemImg.type = _id;
				itemImg.mh += new dOverHandler(this.onDragOver);
				itemImg.row = cx;
				itemImg.col = cy;
				obsArr.Add(itemImg);
		}
		public void onDragOver(CobsBT cb){
				this.chkLoca(cb);
				saveData();
		}

		//2012-0920 chk...!
		private void chkLoca(CobsBT cb){
				MovieClip tMC = cb.mBT;
				int mx = 0;
				int my = 0;
				
				float limitLeft = sx - cWid/2;
				float limitRight = sx + 3 * cWid - cWid/2;
				int hasBig;
				if(cb.type == 4 ||
				   cb.type == 12 ||
				   cb.type == 19 ||
				   cb.type  == 20){
					hasBig  = 1;					
				}else{
					hasBig = 0;
				}
				//2012-0920 x chk..
				if(hasBig == 0){
					
						// Drops outside the columns are pushed farther off the grid and marked mx
						// = -1 so saveData leaves them out.
						if(tMC.x < limitLeft){
								tMC.x = sx - tMC.width * 2;
								mx = -1;
						}else if(tMC.x > limitRight){
								tMC.x = limitRight + tMC.width* 2;
								mx = -1;
						}else{
								float gx = tMC.x - limitLeft;
								mx = Mathf.FloorToInt(gx / cWid);
								tMC.x = sx + (mx) * tMC.width;
						}
						//2012-0920 y chk..
						float sky = sy + cWid;
						float limitTop = sky - (totalCol * cWid);
						float gapBottom = tMC.y + tMC.height;
						// Below the floor clamps to row 0; above limitTop (sky - totalCol*cWid, 10
						// when totalCol is 24) the clip is set to that top line and its row is
						// measured from there.
						if(gapBottom > sky){
								tMC.y = sky - tMC.height;
								float pb = tMC.y + tMC.height;
								float diff = Mathf.Abs(sky - pb);
								my = Mathf.RoundToInt(diff / cWid);
								
						}else if(tMC.y < limitTop){
								tMC.y = sky - ((totalCol) * cWid);
								float pb = tMC.y + tMC.height;
								float diff = Mathf.Abs(sky - pb);
								my = Mathf.RoundToInt(diff / cWid);
						}else{
								
								float pb = tMC.y + tMC.height;
								float diff = Mathf.Abs(sky - pb);
								
								my = Mathf.RoundToInt(diff / cWid);
								tMC.y = sky  -(my * cWid ) - tMC.height;
								
						}
				}else{
					if(tMC.x < limitLeft){
						tMC.x = sx - tMC.width * 2;
						mx = -1;
					}else if(tMC.x > limitRight){
						tMC.x = limitRight + tMC.width* 2;
						mx = -1;
					}else{
						float gx = tMC.x - limitLeft;
						// Two-wide items take only column 0 or 1, split at gx = 45, and are
						// centred on the boundary between two columns.
						if(gx < cWid + cWid/2){
							mx = 0;
						}else{
							mx = 1;
						}
						tMC.x = sx + mx*cWid + cWid/2;
					}
					//2012-0920 y chk..
					float sky = sy + cWid;
					float limitTop = sky - (totalCol * cWid);
					float gapBottom = tMC.y + tMC.height;
					if(gapBottom > sky){
						tMC.y = sky - tMC.height;
						float pb = tMC.y + tMC.height;
						float diff = Mathf.Abs(sky - pb);
						my = Mathf.RoundToInt(diff / cWid);
						
					}else if(tMC.y < limitTop){
						tMC.y = sky - ((totalCol) * cWid);
						float pb = tMC.y + tMC.height;
						float diff = Mathf.Abs(sky - pb);
						my = Mathf.RoundToInt(diff / cWid);
					}else{
						
						float pb = tMC.y + tMC.height;
						float diff = Mathf.Abs(sky - pb);
						
						my = Mathf.RoundToInt(diff / cWid);
						tMC.y = sky  -(my * cWid ) - tMC.height;
						
					}
				
				}
				Debug.Log("????????????????:" +  mx + "," + my);
				cb.row = mx;
				cb.col = my;
		}
		/// <summary>
		/// Only three anchors are handled; any other value leaves the clip where it is.
		/// </summary>
		public void setLoca(string standard , Vector2 pos, MovieClip tMC){
				float cw = UnityEngine.Screen.width;
				float ch = UnityEngine.Screen.height;
				if(standard.Equals("topCenter")){
				float subW = tMC.width;
				float mx = cw/2 - subW/2;
				tMC.x = mx;
				tMC.y = pos.y;
				}else if(standard.Equals("topLeft")){
				tMC.x = pos.x;
				tMC.y = pos.y;
				}else if(standard.Equals("center")){
				float subW = tMC.width;
				float subH = tMC.height;
				float mx = cw/2 - subW/2;
				float my = ch/2 - subH/2;
				tMC.x = mx;
				tMC.y = my;
				}
				
		}

	private void makeCellButton(){


	}
	/// <summary>
	/// Each line is split on "$" into totalCol and level data. If only one level is present, three
	/// levels holding a single group with flag 1 and no items are appended. The first four "&amp;"
	/// parts become levels: an empty part gives one default group, otherwise groups split on "#"
	/// and items on ";". Any exception returns false.
	/// </summary>
	private bool Load(string fileName) {
		Debug.Log("load");
		try {
			string line;
			StreamReader theReader = new StreamReader(fileName, System.Text.Encoding.Default);
			using (theReader) {
				do {
					line = theReader.ReadLine();
					if (line != null) {
						string[] datas = line.Split('$');
						int.TryParse(datas[0], out totalCol);
						this.hCol = totalCol;
						string[] subDatas = datas[1].Split('&');
						if(subDatas.Length == 1){
							datas[1] += "&1@&1@&1@";
						}
						subDatas = datas[1].Split('&');
						for(int j = 0; j < 4; j ++){
							ArrayList gArr = new ArrayList();
							if(subDatas[j] != string.Empty){
							string[] gDatas = subDatas[j].Split('#');
							if(gDatas.Length > 0){
								for(int i = 0; i < gDatas.Length; ++i) {
									string[] subSubDatas = gDatas[i].Split('@');
									grpData gd = new grpData();
									// A group without items is unchecked only when its flag is the
									// text "0"; a group with items is unchecked when its flag
									// parses to 0.
									if(subSubDatas[1] == string.Empty){
										Debug.Log("noting");
										gd.check = subSubDatas[0] != "0";
									}else{
										string[] cD = subSubDatas[1].Split(';');
										ArrayList cArr = new ArrayList();
										for(int k = 0; k < cD.Length; k ++){
											string[] csub = cD[k].Split(',');
											cellData cd = new cellData();
											
											// An item with one field still adds a default
											// cellData; int.TryParse leaves 0 in any field that
											// fails to parse.
											if(csub.Length == 1){
												Debug.Log("error");
											}else{
												int.TryParse(csub[0], out cd.type);
												int.TryParse(csub[1], out cd.x);
												int.TryParse(csub[2], out cd.y);
											}
											cArr.Add(cd);
										}
										int id = 0;
										int.TryParse(subSubDatas[0], out id);
										if(id == 0){
												gd.check = false;
										}else{
												gd.check =  true;
										}
										gd.cellsData = cArr;
									}
									gArr.Add(gd);
								}
							}
						}else{
							grpData ggd = new grpData();
							gArr.Add(ggd);
						}
							totalGRP.Add(gArr);
						}
						totalData = line;
						
					}
				} while (line != null);
				theReader.Close();
				Debug.Log("totlD:" + this.totalData);
				return true;
			}
		}
		catch (Exception e) {
			Debug.Log("error:" + e.Message);
			return false;
		}
	}
}
