 /*
  * Builds the run's level layout from a packed text string. The constructor sets defaults and
  * calls localLoad, which splits the string into a column count and a series of frames, each frame
  * into groups, and each group into cells of type and x,y position. The result goes into totalGRP,
  * an ArrayList of frames, each an ArrayList of grpData, so callers read it as
  * totalGRP[frame][group].cellsData[cell]. Load parses the same format from a text file line by
  * line and appends to the same list.
  */
 using UnityEngine;
using System.Collections;
using System.IO;					//for file io

/// <summary>
/// One placed item; type, x and y stay 0 when a number fails to parse or the entry has no commas.
/// </summary>
public class cellData{
	public int type;
	public int x;
	public int y;
}

/// <summary>
/// A group of cells inside one frame. cellsData starts as an empty list, so a group with no cells
/// still has a list rather than null.
/// </summary>
public class grpData{
	public bool check = true;
	public ArrayList cellsData;
	
	public grpData(){
		cellsData = new ArrayList();
	}
	
	public string getCheck(){
		int val=0;
		if(check) val = 1; else val = 0;
		return val.ToString();
	}
}

public class CmapData{
	public int totalCol;
	private float hCol;
	private float oCol;
	/// <summary>
	/// The outer list is indexed by frame; each inner ArrayList holds that frame's grpData in the
	/// order the groups appear.
	/// </summary>
	public ArrayList totalGRP;
	public bool isLoadOK=false;
	private string totalData;
	
	/// <summary>
	/// Parsing runs here, so totalGRP is filled as soon as the object exists. The parsed header
	/// then replaces the value 24 in totalCol and hCol.
	/// </summary>
	public CmapData(){
		totalCol = 24;
		hCol = 24f;
		oCol = 24f;
		
		totalGRP = new ArrayList();
		
		localLoad();
	}
	
	private void displayCell(){
	}
	
	/// <summary>
	/// The format is "columns$frame&amp;frame", where a frame is "group#group", a group is
	/// "flag@cells" and cells are "type,x,y;type,x,y". For example, "1@8,2,4;9,0,12" gives check
	/// true and the cells (8,2,4) and (9,0,12), while "1@" gives check true and no cells. Always
	/// returns true.
	/// </summary>
	private bool localLoad(){
		string takeCode = "19$1@#1@13,2,8#1@8,0,8;8,2,15#1@8,2,11;13,2,4#1@13,1,6;9,0,12#1@8,1,14;8,1,7;8,2,4#1@8,2,10;8,0,15;8,0,7;8,2,4#1@13,2,9;13,1,5;13,0,13#1@13,2,5;13,0,8;13,1,13#1@9,2,8;9,0,11#1@9,2,14;9,0,8#1@9,2,9;13,0,5;13,0,12#1@9,0,4;9,0,13;13,2,9#1@9,2,4;9,2,14;13,1,9#1@8,2,15;9,1,11;13,1,5#1@8,1,9;9,1,15;13,1,3#1@8,2,10;9,0,9;13,1,3#1@8,2,11;9,1,4;13,0,10#1@8,1,4;9,2,12;13,0,9#1@8,2,2;8,0,16;9,1,9;13,2,13;13,0,4#1@8,2,8;9,2,16;13,2,1;9,0,4;8,0,12&1@10,1,4#1@10,2,9#1@10,0,8#1@10,1,5;10,2,14#1@10,0,3;10,2,9#1@10,1,2;10,1,13#1@10,2,2;10,0,14#1@10,2,2;10,1,8#1@10,2,7;10,0,11#1@10,2,13;10,0,8#1@10,1,11;10,2,3;10,0,2#1@10,2,13;10,2,4;10,0,7#1@10,0,8;10,1,12;10,1,4;10,2,8#1@10,2,5;10,0,11;10,2,14;10,0,3#1@10,0,4;9,2,8;8,2,15;13,0,12#1@10,0,4;10,2,7;9,1,8;9,1,16;8,2,2#1@10,0,5;9,0,11;8,2,16;10,2,11;9,1,3#1@10,2,3;9,2,1;9,2,9;9,0,15;10,0,9;8,1,6#1@10,1,15;10,1,2;9,1,8;9,1,12#1@10,0,3;9,0,9;10,0,12;9,2,14;9,2,3;10,2,8#1@10,0,4;13,0,1;13,2,5;13,2,11;10,2,14;10,0,12#1@13,0,4;13,2,7;10,2,12;10,0,9;9,1,17#1@13,0,15;13,2,12;9,2,9;9,0,8;8,1,5;8,1,2#1@13,2,16;13,0,16;10,2,4;10,1,9;9,1,5;9,1,14;8,1,2;10,0,4#1@0,2,8;8,1,15;8,1,4#1@0,0,8;13,2,5;8,2,15#1@8,2,4;13,2,17;0,2,9;9,1,7;9,0,14#1@9,1,15;13,2,11;0,1,3;13,0,9;8,2,1;8,1,13&1@12,1,14;12,1,6;12,1,10;0,0,9;10,2,1#1@12,0,4;12,0,5;4,1,11;13,2,8;0,2,14;13,0,10;13,0,17#1@4,1,4;4,1,10;4,0,7;4,0,16#1@4,1,12;4,1,8;4,1,4;13,0,6;13,0,11;13,0,16#1@12,0,14;12,0,12;12,0,7;12,0,5;12,1,3;12,1,10;12,1,11;12,1,2#1@4,1,2;4,1,9;12,0,6;12,0,7;12,1,14;12,1,15;12,0,12;12,0,13;4,0,16#1@4,1,14;4,1,2;12,0,8;12,0,7;12,0,11;12,0,9;12,0,10;12,0,6#1@12,1,4;12,1,3;12,1,5;12,1,11;12,1,8;12,1,9;12,1,7;12,1,6;12,1,10;12,1,12;12,1,13;12,1,14;13,0,4;13,0,10;9,0,17#1@12,0,3;12,0,4;12,0,11;12,0,12;12,0,8;12,0,7;12,0,6;12,0,14;12,0,13;12,0,15;13,2,9;13,2,5;13,2,14;9,2,1#1@12,0,3;12,1,4;12,0,7;12,0,11;12,1,8;12,1,6;12,0,5;12,1,14;12,0,13;12,1,12;12,1,16;12,0,15#1@19,1,12;20,0,14;20,0,8;20,0,3;19,1,10;19,1,11#1@#1@#1@#1@#1@#1@#1@#1@#1@#1@20,1,5;20,1,12;20,0,2;20,0,9;10,2,14&1@10,2,7;17,1,12;18,0,6#1@17,0,8;17,2,9;17,0,12;17,0,10;17,2,13;17,2,11#1@17,1,13;17,1,10;17,1,7;16,2,12;16,2,10;16,2,11;16,2,14;16,2,13;16,0,10;16,0,13;16,0,11;16,0,12;16,0,14#1@16,1,11;16,1,9;16,1,10;16,1,8;16,1,12;15,2,11;15,0,12;13,0,3;13,2,2#1@7,1,6;7,0,12;7,1,15;17,2,17;17,2,15;17,2,13;17,2,11;17,2,9#1@15,0,11;15,2,13;15,0,15;15,2,17;10,1,3;10,1,10#1@7,0,6;7,2,5;10,1,7;10,1,13;7,0,13;7,2,15#1@15,2,13;15,1,15;15,1,17;15,2,12;15,2,11;15,1,16;15,2,5;7,0,5;7,0,11;15,2,6;15,2,7#1@17,2,6;17,2,11;17,1,2;17,0,8;17,1,13;17,2,16#1@16,2,5;16,2,12;16,1,9;16,1,8;16,2,4;16,2,11;16,0,12;16,1,7;16,2,10;16,0,14;16,0,13;16,2,15;16,2,16;16,2,17;16,0,5#1@15,0,7;15,2,7;13,1,1;13,1,3;16,1,9;16,1,11;16,1,12;16,1,10;10,2,10;10,0,10;16,1,18;16,1,17;16,1,16;16,1,15";
		
		//1.데이터가져오기
		string[] splitData = takeCode.Split('$');
		
		// TryParse writes 0 into totalCol when the header is not a number.
		int.TryParse(splitData[0],out totalCol);
		hCol = totalCol;
		string[] splitframe = splitData[1].Split('&');
		
		// Each frame adds exactly one entry to totalGRP, so frame indexes match the frames' order
		// in the string.
		for(int t=0;t<splitframe.Length;t++){
			ArrayList gs = new ArrayList();
			// An empty frame, as between two adjacent '&', still gets one default grpData, so it
			// is not dropped.
			if(splitframe[t] != string.Empty){
				string[] splitGRP = splitframe[t].Split('#');
				if(splitGRP.Length>0){
					for(int j=0;j<splitGRP.Length;j++){
						string[] splitAttr = splitGRP[j].Split('@');
						
						grpData gd = new grpData();
						
						// With an empty cell list the group keeps its defaults of check true and
						// no cells, and the flag before '@' is not read.
						if(splitAttr[1] == string.Empty){
							
						}else{
							string[] splitCell = splitAttr[1].Split(';');
							
							ArrayList cs = new ArrayList();
							for(int k=0;k<splitCell.Length;k++){
								string[] splitVal = splitCell[k].Split(',');
								cellData cd = new cellData();
								
								// An entry with no comma is logged and still added with all fields
								// 0, so the cell count is unchanged.
								if(splitVal.Length == 1) Debug.Log("error");
								else{
									int.TryParse(splitVal[0],out cd.type);	
									int.TryParse(splitVal[1],out cd.x);	
									int.TryParse(splitVal[2],out cd.y);
								}
								cs.Add(cd);
							}
							int checkNum = 0;
							// Any nonzero flag sets check; an unparsable flag parses as 0 and
							// clears it.
							int.TryParse(splitAttr[0],out checkNum);
							if(checkNum == 0)
								gd.check = false;
							else
								gd.check = true;
							gd.cellsData = cs;
						}					  	
						gs.Add(gd);
					}
				}
			}
			else{
				grpData gd1 = new grpData();
				gs.Add(gd1);	
			}
			totalGRP.Add(gs);
		}
		totalData = takeCode;
		
		return true;
	}
	
	
	
	//	데이터 로딩함수
	
	private bool Load(string fileName)
    {
		// Reads fileName with the system default encoding and parses every line as localLoad does,
		// appending after frames already in totalGRP; totalData ends as the last line read. Any
		// exception is logged and gives false.
		try{	
			string line;
			string filePath = "" + fileName;
			StreamReader theReader = 
				new StreamReader(filePath, System.Text.Encoding.Default);
			using(theReader)
			{
				// 한 줄씩 읽어 들입니다. 
				do
				{
					line = theReader.ReadLine();
					if (line != null)
					{
						//1.데이터가져오기
						string[] splitData = line.Split('$');
						
						int.TryParse(splitData[0],out totalCol);
						hCol = totalCol;
						string[] splitframe = splitData[1].Split('&');
						
						for(int t=0;t<splitframe.Length;t++){
							ArrayList gs = new ArrayList();
							if(splitframe[t] != string.Empty){
								string[] splitGRP = splitframe[t].Split('#');
								if(splitGRP.Length>0){
									for(int j=0;j<splitGRP.Length;j++){
										string[] splitAttr = splitGRP[j].Split('@');
										
										grpData gd = new grpData();
										
										if(splitAttr[1] == string.Empty){
											
										}else{
											string[] splitCell = splitAttr[1].Split(';');
											
											ArrayList cs = new ArrayList();
											for(int k=0;k<splitCell.Length;k++){
												string[] splitVal = splitCell[k].Split(',');
												cellData cd = new cellData();
												
												if(splitVal.Length == 1) Debug.Log("error");
												else{
													int.TryParse(splitVal[0],out cd.type);	
													int.TryParse(splitVal[1],out cd.x);	
													int.TryParse(splitVal[2],out cd.y);
												}
												cs.Add(cd);
											}
											int checkNum = 0;
											int.TryParse(splitAttr[0],out checkNum);
											if(checkNum == 0)
												gd.check = false;
											else
												gd.check = true;
											gd.cellsData = cs;
										}					  	
										gs.Add(gd);
									}
								}
							}
							else{
								grpData gd1 = new grpData();
								gs.Add(gd1);	
							}
							totalGRP.Add(gs);
						}
						totalData = line;
					}
				}
				while (line != null);
				theReader.Close();
				return true;
			}
		}
       	catch(System.Exception ex)
        {
			Debug.Log("error:"+ex.Message);
			return false;
        }
	}
}
