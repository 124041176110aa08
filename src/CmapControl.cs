/*
 * Builds and recycles an endless track along the z axis from two queues: decorative map segments
 * (trees, big hills, speakers, igloo) and gameplay cells holding hills, obstacles, bananas and
 * items. initData must run first because it creates the lists and the per-distance obstacle pools,
 * and makeFirestMap then lays out four segments and four cells. moveMap, given a z value, destroys
 * the rearmost segment or cell once it falls far enough behind and appends a new one at the front.
 * What a new piece contains depends on main.distance, tutorialMode, the elephant flag and the
 * running counters mapCnt, cellCnt and level. The remaining public methods act on the first three
 * cells or on the elephant obstacles kept in eleArr.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class CmapControl : MonoBehaviour {

	public Transform[] patterns_0;
	/// <summary>
	/// Indexed by hill height minus one: a height-1 hill uses element 0 and a height-2 hill uses
	/// element 1.
	/// </summary>
	public Transform[]	obstacle_0;	//make Hills
	/// <summary>
	/// Indexed by obstacle type number; the code uses indices 0 to 16.
	/// </summary>
	public Transform[] 	obstacle;
	public Transform[] 	fences;
	/// <summary>
	/// Indexed 0 to 2 after makeMoveObs remaps the elephant type.
	/// </summary>
	public Transform[] 	obstacle_move;
	
	public Transform 	newCell;
	public Transform pBanana;
	public Transform bigHill;


	/// <summary>
	/// Number of map segments built since the last reset; every 46th gets an igloo, and isIgloo
	/// reads it.
	/// </summary>
	private 	int mapCnt;
	/// <summary>
	/// Running count of cells built, used as the cell id; every sixth cell gets an item, and the
	/// tutorial reacts to particular counts.
	/// </summary>
	private 	int cellCnt;
	private 	ArrayList mapArr;
	private 	ArrayList cellArr;
	private 	ArrayList eleArr;
	/// <summary>
	/// Key is a distance level (0 to 9, one per 1000 of main.distance); value is four distinct
	/// obstacle types from 0 to 9 followed by 10 or 11.
	/// </summary>
	private	Dictionary<int, ArrayList> arrayRandomObstacle;
	public Transform mainCam;
	public Transform[] trees;

	private float 	mapSize = 45f;
	private float 	cellSize = 45f;
	private float startPoint = -30f;
	private int 	maxMapCnt = 4;
	private int 	maxCellCnt = 4;
	private float[] lainLoca = new float[]{-3f,0,3f};
	/// <summary>
	/// Substitute obstacle types drawn by makeSmallObs when two lanes hold hills or two property-2
	/// blockers are already counted in the cell.
	/// </summary>
	private int[] passObs = new int[]{1,2,3,4,5,7,8,9};
	private int[ ]  aniObsArr = new int[] {1,0,0,2,2,1,0,1,0,1,2,2,2,0,1,2,0,1,2};
	/// <summary>
	/// 1 while the segment just built is an igloo segment; makeCell then places no hills and only
	/// fence types 2 and 3.
	/// </summary>
	private int mapType;
	private int treeType;
	public Cmain main;
	private CmapData cmd;
	public Transform[] items;
	public Transform[] items_Drop;
	public Transform[] headItems;
	public Transform headLight;
	public Transform igloo;
	public Transform bigBox;
	public Transform fenseBig;
	public Transform speaker;
	public bool elephant;
	private int eleCnt;
	/// <summary>
	/// Starts at -1 and is incremented by each startElephant(true), so the first elephant run uses
	/// type 0.
	/// </summary>
	private int eleType;
	/// <summary>
	/// Increases by one for each item cell, capped at 40, and adds that many percentage points to
	/// the small-obstacle chance.
	/// </summary>
	private int level;
	/// <summary>
	/// True when the previous makeCell placed a height-2 hill; the next cell is then limited to
	/// height-1 hills.
	/// </summary>
	private bool isBigHill;

	void Start () {	
		mapCnt = 0;
		cellCnt = 0;
		mapType = 0;
		treeType = 0;
		elephant = false;
		eleCnt = 0;
		eleType = -1;
		level = 0;
	}

	/// <summary>
	/// Replaces eleArr without destroying its contents, so resetMap calls clearEle before this.
	/// </summary>
	public void initData () {
		mapArr = new ArrayList ();
		cellArr = new ArrayList ();
		eleArr = new ArrayList ();
		setRandomArrayObstacle ();
    }


    /// <summary>
    /// With startPoint -30, segments start at z -30, 15, 60 and 105, and cells start at z 50, 95,
    /// 140 and 185.
    /// </summary>
    public void makeFirestMap () {
		mapCnt = 0;
		cmd = new CmapData ();
		for (int i=0; i<maxMapCnt; i++) {
			makeMap (startPoint + (i * mapSize));
		}
		for (int i2=0; i2<maxCellCnt; i2++) {
			if (main.tutorialMode) {
				makeTutorialBlank (startPoint + 80f + (i2 * cellSize));
			} else {
				makeCell (startPoint + 80f + (i2 * cellSize));
			}
			
		}
	}
    

	void Update () {
        
	}
	
	public void clear () {
		foreach (Transform tr in mapArr) {
			Destroy (tr.gameObject);
		}
		foreach (Transform tr in cellArr) {
			Destroy (tr.gameObject);
		}
		mapArr.Clear ();
	}

	/// <summary>
	/// Order matters: elephant obstacles are destroyed before initData replaces their list. The
	/// obstacle pools are rebuilt once more after makeFirestMap, so the first four cells draw from
	/// the set created inside initData.
	/// </summary>
	public void resetMap () {
		mapCnt = 0;
		cellCnt = 0;
		treeType = 0;
		elephant = false;
		eleCnt = 0;
		eleType = -1;
		level = 0;
		clearEle ();
		initData ();
		makeFirestMap ();
		setRandomArrayObstacle ();
	}
    
    
    /// <summary>
    /// Each list takes four distinct values from 0 to 9 by drawing repeatedly and discarding
    /// repeats, then adds 10 or 11 with equal chance. Keys come from the current Count, so they run
    /// 0 to 9 in insertion order.
    /// </summary>
    private void setRandomArrayObstacle () {
        arrayRandomObstacle = new Dictionary<int, ArrayList>();
        int[] arr = new int[] {0,1,2,3,4,5,6,7,8,9};
        for (int i=0; i<10; i++) {
            ArrayList array = new ArrayList();
            while (true) {
                int Num = arr[Random.Range(0, arr.Length)];
                if (array.IndexOf(Num) == -1) {
                    array.Add(Num);
                    if (array.Count == 4) {
                        break;
                    }
                }
            }

            if (Random.Range(0, 2) == 0) {
                array.Add(10);
            } else {
                array.Add(11);
            }
            
            arrayRandomObstacle.Add(arrayRandomObstacle.Count, array);
        }
    }
    
    
    private void makeMap (float zPos) {
		Vector3 mapPos = new Vector3 (0, 0, zPos);
		// Every segment uses the same pattern prefab, element 1.
		Transform map = (Transform)Instantiate (patterns_0[1], mapPos, Quaternion.identity);
		mapType = 0;
		

		// Incremented before the checks, so mapCnt is this segment's 1-based number: segments 46,
		// 92 and so on receive the igloo.
		mapCnt++;

		if (mapCnt%46 == 0) {	//Igloo
			mapType = 1;
			makeIgloo (map, zPos);
		}

        // Igloo segments and the five after them get no scenery. Otherwise the distance band
        // chooses the scenery, e.g. distance 2500 gives treeType 2, 5500 a big hill, 6500 a
        // speaker and 7500 treeType 0 again.
        if (isIgloo()) {
            //igloo
        } else if (main.distance < 1000 || (main.distance > 7000 &&main.distance < 8000)) {
			treeType = 0;
			makeTrees (map, zPos);
		} else if (main.distance < 2000 || (main.distance > 8000 &&main.distance < 9000)) {
			treeType = 1;
			makeTrees (map, zPos);
		} else if (main.distance < 3000 || (main.distance > 9000 &&main.distance < 10000)) {
			treeType = 2;
			makeTrees (map, zPos);
		} else if (main.distance < 4000 || (main.distance > 10000 &&main.distance < 11000)) {
			treeType = 3;
			makeTrees (map, zPos);
		} else if (main.distance < 5000 || (main.distance > 11000 &&main.distance < 12000)) {
			treeType = 4;
			makeTrees (map, zPos);
		} else if (main.distance < 6000 || (main.distance > 12000 &&main.distance < 13000)) {	
			makeBigHill (map, zPos);
		} else if (main.distance < 7000 || (main.distance > 13000 &&main.distance < 14000)) {	
			makeSpeaker (map, zPos);
		} else {	
			makeSpeaker (map, zPos);
		}
		
		mapArr.Add (map);
	}

	/// <summary>
	/// Moves every live elephant obstacle to layer 15.
	/// </summary>
	public void godEle () {
		if (eleArr.Count > 0) {
			foreach (Transform tr in eleArr){
				if (tr != null){
					tr.gameObject.layer =15;
				}
			}
		}
	}

	public void clearEle () {
		if (eleArr.Count > 0) {
			// Destroyed Unity objects compare equal to null, so entries already destroyed
			// elsewhere are skipped.
			foreach (Transform tr in eleArr){
				if (tr != null){
					Destroy (tr.gameObject);
				}
			}
			eleArr.Clear();
		}
	}

	public void removeEle (Transform ele) {
		eleArr.Remove (ele);
	}

	/// <summary>
	/// Discards the current elephant obstacles before switching modes; a new run (res true) moves
	/// on to the next elephant type.
	/// </summary>
	public void startElephant (bool res) {
		clearEle ();
		eleArr = new ArrayList ();
		elephant = res;
		eleCnt = 0;
		if (res) {
			eleType ++;
		}
		
	}

	/// <summary>
	/// Builds an empty cell carrying moving obstacles. For the first three cells of an elephant
	/// run, one obstacle goes in a random lane at botY+15 and two go in distinct lanes at botY+30,
	/// leaving one lane free. The fourth call places nothing and ends the run, so moveMap builds
	/// normal cells again afterwards.
	/// </summary>
	private void makeEleCell (float botY) {
		
		Vector3 cellPos = new Vector3 (0, 0, botY);
		Transform cellPiece = (Transform)Instantiate (newCell, cellPos, Quaternion.identity);
		Ccell cel = (Ccell)cellPiece.GetComponent ("Ccell");
		cel.main = main;
		cel.id = cellCnt;
		// 100 is the value makeCell also stores when a cell gets no banana row.
		cel.bananaLane = 100;
		cellArr.Add (cellPiece);
		cellCnt++;
		eleCnt++;
		int a = -1;
		if (eleCnt > 0 && eleCnt <= 3) {
			main.playAnimalEffect (eleType);
			for (int i = 0; i < 2; i++ ) {
				int _Min = 0;
				int _Max = 3;
				
				//any Number
				int rnd = Random.Range( _Min, _Max );
				int rnd2 = Random.Range( 0, 4 );
				if (i == 1) {
					ArrayList list= new ArrayList();
					list.Add(-1);
					list.Add(0);
					list.Add(1);
					
					
					
					// Drawing without replacement from -1, 0 and 1 keeps the two obstacles in
					// different lanes.
					for(int j = 0 ; j < 2 ; j++ ) {
						int intRandom =  Random.Range (0 , list.Count);
						int val = (int)list[intRandom];
						list.RemoveAt(intRandom);
						
						Transform obs2 = makeMoveObs (eleType, new Vector3(3 * val,0,botY+15f + ( 15 * i)));
						eleArr.Add (obs2);
					}
				} else {
					Transform obs = makeMoveObs (eleType, new Vector3(-3 + ( 3 * rnd),0,botY+15f + ( 15 * i)));
					eleArr.Add (obs);
					a = rnd;

				}
				
			}
			
		}  else if (eleCnt > 3) {
			eleCnt = 0;
			elephant = false;
		}
	}

	/// <summary>
	/// cellCnt is incremented first, so only the third cell built here gets obstacles: two type-0
	/// obstacles at x -3 and 0, 20 units into the cell.
	/// </summary>
	private void makeTutorialBlank (float botY) {
		
		Vector3 cellPos = new Vector3 (0, 0, botY);
		Transform cellPiece = (Transform)Instantiate (newCell, cellPos, Quaternion.identity);
		Ccell cel = (Ccell)cellPiece.GetComponent ("Ccell");
		cel.main = main;
		cel.id = cellCnt;
		cellArr.Add (cellPiece);

		cellCnt ++;
		if (cellCnt == 3) {
			int index = 0;
			for (int i=0; i<2; i++) {
				
				
				Vector3 pos2 = new Vector3 (3 * ((index-1)), 0, botY+20f);
				Quaternion rot2 = Quaternion.identity;
				Transform obs2 = makeObs (cellPiece, 0, pos2, rot2);
				Cobstacle sc2 = (Cobstacle)obs2.GetComponent ("Cobstacle");
				
				
				
				cel.addObstacle (obs2);
				index++;
			}
		}
	}

	/// <summary>
	/// cellCnt keeps counting from the cells already built. When makeFirestMap has built four
	/// tutorial cells, the first call here reaches 5 and takes the last branch.
	/// </summary>
	private void makeTutorialCell (float botY) {
		
		Vector3 cellPos = new Vector3 (0, 0, botY);
		Transform cellPiece = (Transform)Instantiate (newCell, cellPos, Quaternion.identity);
		Ccell cel = (Ccell)cellPiece.GetComponent ("Ccell");
		cel.main = main;
		cel.id = cellCnt;
		cellArr.Add (cellPiece);

		cellCnt ++;
		if (cellCnt == 1) {
			for (int i=1; i<3; i++) {
				
				
				Vector3 pos2 = new Vector3 (3 * ((i-1)), 0, botY+20f);
				Quaternion rot2 = Quaternion.identity;
				Transform obs2 = makeObs (cellPiece, 8, pos2, rot2);
				Cobstacle sc2 = (Cobstacle)obs2.GetComponent ("Cobstacle");
				
				
				
				cel.addObstacle (obs2);
			}
		} else if (cellCnt == 3) {
			

			// A height-1 hill in every lane, at x -3, 0 and 3.
			for (int i = -1; i < 2; i++) {
				makeHill (cellPiece, 0, i, botY);
				
			}
		} else if (cellCnt == 5) {
			for (int i=0; i<3; i++) {
				
				
				Vector3 pos2 = new Vector3 (3 * ((i-1)), 0, botY+20f);
				Quaternion rot2 = Quaternion.identity;
				Transform obs2 = makeObs (cellPiece, 7, pos2, rot2);
				Cobstacle sc2 = (Cobstacle)obs2.GetComponent ("Cobstacle");
				
				
				
				cel.addObstacle (obs2);
			}
		}
	}

	/// <summary>
	/// Builds one random cell. It places up to two hills and records each lane's height in lanArr
	/// (0 none, 1 low, 2 high), then adds an optional banana row. A cell with no hill may get a
	/// special obstacle, fences or a pool obstacle; the special and pool branches return early.
	/// Otherwise it may add an item every sixth cell and small obstacles in the empty lanes.
	/// </summary>
	private void makeCell (float botY) {
		
		Vector3 cellPos = new Vector3 (0, 0, botY);
        Transform cellPiece = (Transform)Instantiate (newCell, cellPos, Quaternion.identity);
		Ccell cel = (Ccell)cellPiece.GetComponent ("Ccell");
		cel.main = main;
		cel.id = cellCnt;
		cellArr.Add (cellPiece);
		cellCnt++;
    
		int hillRnd = 0;
		int _hillRnd = Random.Range (0, 100);
		// Half of all cells, and every cell on an igloo segment, have no hill; the rest get one or
		// two hill lanes.
		if (_hillRnd < 50 || mapType == 1) {
			hillRnd = 0;
		} else {
			hillRnd = Random.Range (1, 3);
		}

		int[] lanArr = new int[3];

		bool isFinish = false;
		int myMax = 2;
		// Random.Range with int bounds excludes the maximum, so myMax 2 allows height 1 only and
		// myMax 3 allows 1 or 2.
		if (!isBigHill) {
			myMax = 3;
		}
		int hillCnt = 0;
		if (hillRnd == 1) {
			hillCnt = Random.Range( 1, myMax );
			int hillLane = Random.Range (-1, 2);
			if (hillCnt == 2) {
				isFinish = true;
			}
			makeHill (cellPiece, hillCnt-1, hillLane, botY);
			lanArr [hillLane+1] = hillCnt;
			
		} else if (hillRnd == 2) {
			ArrayList _arr= new ArrayList();
			_arr.Add(-1);
			_arr.Add(0);
			_arr.Add(1);



			for(int i = 0 ; i < 2 ; i++ ) {
				hillCnt = Random.Range( 1, myMax );
				int intRandom =  Random.Range (0 , _arr.Count);
				int val = (int)_arr[intRandom];
				_arr.RemoveAt(intRandom);
				if (hillCnt == 2) {
					isFinish = true;
				}
				makeHill (cellPiece, hillCnt-1, val, botY);
				lanArr [val+1] = hillCnt;
				
			}

		}

		if (isFinish) {
			isBigHill = true;
		} else {
			isBigHill = false;
		}
		
		
		int bananaRnd = Random.Range (0, 100);
		ArrayList templateArray= new ArrayList();
		
		// At most two lanes hold hills, so at least one lane always qualifies for bananas.
		for(int i = 0 ; i < 3 ; i++ ) {
			if (lanArr[i] != 2) {
				templateArray.Add (i - 1);
			}
		}

		int intRandom2 =  Random.Range (0 , templateArray.Count);
		int val2 = (int)templateArray[intRandom2];

		// 70% chance of a banana row; on a height-1 hill its y is raised to 3.14 so the bananas
		// sit on top.
		if (bananaRnd < 70) {
			int _cnt = lanArr [val2 + 1];
			float tY = 0.9f;
			if (_cnt == 1) {
				tY = 3.14f;
			}
			makeBanana (cellPiece, botY, val2, tY);
		} else {
			cel.bananaLane = 100;
		}

		if (hillRnd == 0) {
			int tRnd = Random.Range (0, 100);

			if (tRnd < 30) {
				int obsInt = 0;
				// Below 1000 distance the choice is always type 13; each later band of 1000 allows
				// one more option, up to five from 4000 on.
				if (main.distance < 1000) {
					obsInt = 1;
				} else if (main.distance < 2000) {
					obsInt = Random.Range (0, 2);
				} else if (main.distance < 3000) {
					obsInt = Random.Range (0, 3);
				} else if (main.distance < 4000) {
					obsInt = Random.Range (0, 4);
				} else if (main.distance < 5000) {
					obsInt = Random.Range (0, 5);
				} else{ 
					obsInt = Random.Range (0, 5);
				}
				if (obsInt == 0) {
					int _rnd = Random.Range (0, 2);
					// Type 12 goes in the left or middle lane only (x -3 or 0).
					Vector3 pos150 = new Vector3 (-3+ (3 * _rnd), 0, botY+15f);
					Transform obs150 = makeObs (cellPiece, 12, pos150, Quaternion.identity);
					Ccooler sc150 = (Ccooler)obs150.GetComponent ("Ccooler");
					sc150.main = main;
					cel.addObstacle (obs150);
					return;
				} else if (obsInt == 1) {
					Vector3 pos150 = new Vector3 (0, 0, botY+15f);
					Transform obs150 = makeObs (cellPiece, 13, pos150, Quaternion.identity);
					Ctv sc150 = (Ctv)obs150.GetComponent ("Ctv");
					sc150.main = main;
					cel.addObstacle (obs150);
					return;
				} else if (obsInt == 2) {
					ArrayList _arr= new ArrayList();
					_arr.Add(-1);
					_arr.Add(0);
					_arr.Add(1);
					
					
					
					// Three type-14 obstacles cover all lanes in shuffled order at z offsets 0, 12
					// and 24.
					for(int i = 0 ; i < 3 ; i++ ) {
						int intRandom =  Random.Range (0 , _arr.Count);
						int val = (int)_arr[intRandom];
						_arr.RemoveAt(intRandom);
						
						
						Vector3 pos150 = new Vector3 (3 * val, 0, botY + (i * 12f));
						Transform obs150 = makeObs (cellPiece, 14, pos150, Quaternion.identity);
						Cspade sc150 = (Cspade)obs150.GetComponent ("Cspade");
						sc150.main = main;
						cel.addObstacle (obs150);
					}
					return;
				} else if (obsInt == 3) {
					// On igloo segments options 3 and 4 place nothing and fall through to the item
					// and small-obstacle steps.
					if (isIgloo()) {
						
					} else {
						
						
						int[] _arr = new int[] {-1,0,1};
						
						for (int i = 0; i < 3; i++) {
							
							
							Vector3 pos150 = new Vector3 (3 * _arr[i], 0, botY+15f);
							Transform obs150 = makeObs (cellPiece, 15, pos150, Quaternion.identity);
							Foothold sc150 = (Foothold)obs150.GetComponent ("Foothold");
							sc150.main = main;
							cel.addObstacle (obs150);
						}
						
						
						// A type-3 item floats at height 3.14 above a random lane of the three
						// footholds.
						makeItem(cel, new Vector3(_arr[Random.Range (0, 3)] * 3, 3.14f, botY+15), 3);
						return;
					}
				}else if (obsInt == 4) {
					if (isIgloo()) {
					
					} else {
						Quaternion _rot = Quaternion.identity;
						int _rnd = Random.Range (0, 2);
						if (_rnd == 1) {
							_rot = Quaternion.Euler (new Vector3 (0, 180, 0));
						}
						// Placed at x -6 or 6, outside the lanes, and turned 180 degrees on the
						// right side.
						Vector3 pos150 = new Vector3 ((_rnd == 0)?-2*3:2*3, 0, botY+15f);
						Transform obs150 = makeObs (cellPiece, 16, pos150, _rot);
						Fan sc150 = (Fan)obs150.GetComponent ("Fan");
						sc150.main = main;
						cel.addObstacle (obs150);
						return;
					}
				}
			}else if (tRnd < 60) {
				
				float ydown = UnityEngine.Random.Range(5f, 15f);
				int _rnd = Random.Range (0, 2);
				int rndType;
				if (mapType == 1) {
					rndType = Random.Range (2, 4);
				} else {
					rndType = Random.Range (0, 4);
				}
				
				
                
				
				int aniRnd = Random.Range (0, 2);
				if (aniRnd == 0) {
					// Fences sit between lanes at x -1.5 or 1.5; either one random fence or both
					// are placed.
					Vector3 position = new Vector3 (-1.5f+( 3f * _rnd), 0, botY+ ydown);
					Transform obs = this.makeFence (cellPiece, rndType, position, Quaternion.identity);
					cel.addObstacle (obs);
				} else {
					for (int i = 0; i < 2; i++) {
						Vector3 position = new Vector3 (-1.5f+( 3f * i), 0, botY+ ydown);
						Transform obs = this.makeFence (cellPiece, rndType, position, Quaternion.identity);
						cel.addObstacle (obs);
					}
				}	
				
				
				
			} else if (tRnd < 80) {

				// Distance level is the thousands of distance, clamped to the last pool: 3500
				// gives 3, 25000 gives 9.
				int distanceLevel = Mathf.Min(Mathf.FloorToInt(main.distance / 1000), this.arrayRandomObstacle.Count - 1);
				ArrayList lv;
				lv = arrayRandomObstacle[distanceLevel];
				
				
				// Every pool ends with exactly one of 10 or 11, so one of these branches always
				// places an obstacle at x 0 and returns.
				if (lv.IndexOf(10) > -1) {
					Vector3 pos150 = new Vector3 (0, 0, botY+15f);
					Transform obs150 = makeObs (cellPiece, 10, pos150, Quaternion.identity);
					cel.addObstacle (obs150);
					return;
				} else if (lv.IndexOf(11) > -1) {
					Vector3 pos150 = new Vector3 (0, 0, botY+15f);
					Transform obs150 = makeObs (cellPiece, 11, pos150, Quaternion.identity);
					cel.addObstacle (obs150);
					return;
				}
                
			}
			
		}

		// cellCnt is already incremented, so this fires on the 6th, 12th and later cells. The item
		// lane must not hold a height-2 hill.
		if (cellCnt%6 == 0) {
			ArrayList _arr= new ArrayList();
			for (int i=0; i<3; i++) {
				int cnt = lanArr [i];
				if (cnt < 2) {
					_arr.Add (i - 1);
				}
			}
			
			int intRandom =  Random.Range (0 , _arr.Count);
			int val = (int)_arr[intRandom];
			int _cnt = lanArr [val + 1];
			float tY = 0.9f;
			if (_cnt == 1) {
				tY = 3.14f;
			}
			makeItem (cel, new Vector3 (val * 3, tY, botY+20f), -1);
			// Marking the lane as occupied keeps makeSmallObs from putting an obstacle there.
			lanArr [val + 1] = 1;
			level ++;
			if (level > 40) {
				level = 40;
			}
		}

		int iRnd = Random.Range (0, 100);
		// Small obstacles are attempted in 79 of 100 cells.
		if (iRnd > 20) {
			
			makeSmallObs (lanArr, hillRnd, botY, cellPiece, cel);
		}
        
         

	}

	/// <summary>
	/// _hillCnt receives the number of hill lanes from makeCell. Only lanes with state 0 (no hill
	/// or item) get an obstacle, each with chance 50+level percent, e.g. 90% at level 40. smbCnt
	/// counts height-2 hills and property-2 obstacles as the lanes are visited left to right.
	/// </summary>
	private void makeSmallObs (int[] lanArr, int _hillCnt, float botY, Transform cellPiece, Ccell cel) {
		int smbCnt = 0;
		for (int i = 0; i < 3; i++) {
			int state = lanArr [i];
			
			

			
			if (state == 0) {
				
				int _rnd2 = Random.Range (0, 100);
				if (_rnd2 < (50 + level)) {
					int distanceLevel = Mathf.Min(Mathf.FloorToInt(main.distance / 1000), this.arrayRandomObstacle.Count - 1);
					ArrayList lv;
					lv = arrayRandomObstacle[distanceLevel];
                    
					// The exclusive upper bound lv.Count-1 means only the first four pool entries
					// are drawn, never the trailing 10 or 11.
					int _rnd1 = (int)lv[Random.Range(0, lv.Count - 1)];
					
					
					
					if (_hillCnt == 2 || smbCnt == 2) {
						_rnd1 = passObs [Random.Range (0, 8)];
					}
					
					
                    
					int rnd2 = Random.Range (1, 4);
					// z offset is 7, 14 or 21 into the cell.
					Vector3 pos = new Vector3 (3 * (i - 1), 0, botY + (rnd2 * 7f));
					Quaternion rot = Quaternion.identity;
					// Type 6 is shifted 1.5 outward on the right lane and turned 180 degrees on
					// the left. In the middle lane it is replaced by type 4.
					if (_rnd1 == 6) {
						
						if (i == 2) {
							pos = new Vector3 (4.5f, 0, botY + (rnd2 * 7f));
						} else if (i == 1) {
							_rnd1 = 4;
						} else {
							rot = Quaternion.Euler (new Vector3 (0, 180, 0));
							pos = new Vector3 (-4.5f + (3 * i), 0, botY + (rnd2 * 7f));
						}
						
						
						
					}
					
					Transform obs = makeObs (cellPiece, _rnd1, pos, rot);
					Cobstacle sc = (Cobstacle)obs.GetComponent ("Cobstacle");
					
					
					if (sc.property == 2) {
						smbCnt++;
					}
					
					cel.addObstacle (obs);
				}
				
			} else if (state == 2) {
				smbCnt++;
			}
		}
	}

	/// <summary>
	/// True for mapCnt 46 to 51, 92 to 97 and so on: the igloo segment and the five after it. The
	/// %45 test excludes multiples of 45, such as 90.
	/// </summary>
	private bool isIgloo () {
		if (mapCnt > 45 && mapCnt%45 > 0 && mapCnt%46 < 6) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Parenting to the cell makes the fence go when the cell is destroyed in moveMap.
	/// </summary>
	private Transform makeFence (Transform _parent, int _type, Vector3 pos, Quaternion rot) {
		Transform _trans = (Transform)Instantiate (fences[_type], pos, rot); 
		_trans.parent = _parent;
		
		Cobstacle sc = (Cobstacle)_trans.GetComponent ("Cobstacle");
		sc.mType = _type;
		return _trans;
	}

	/// <summary>
	/// Elephant types 0 and 1 map straight to a prefab; types 2 and 3 pick randomly from 0 and 1,
	/// and higher types from 0 to 2. These obstacles get no parent, so they are tracked only
	/// through eleArr.
	/// </summary>
	private Transform makeMoveObs (int _type, Vector3 pos) {
		if (_type > 1 && _type < 4) {
			_type = Random.Range(0, 2);
		} else if (_type >= 4) {
			_type = Random.Range(0, 3);
		}

		Transform _trans = (Transform)Instantiate (obstacle_move[_type], pos, Quaternion.identity); 
		Cobstacle sc = (Cobstacle)_trans.GetComponent ("Cobstacle");
		sc.mType = _type;
		CmovingObs co = (CmovingObs)_trans.GetComponent ("CmovingObs");
		co.mSpeed = 13;
		co.main = main;
		return _trans;
	}

	private Transform makeObs (Transform _parent, int _type, Vector3 pos, Quaternion rot) {
		Transform _trans = (Transform)Instantiate (obstacle[_type], pos, rot); 
		_trans.parent = _parent;
		Cobstacle sc = (Cobstacle)_trans.GetComponent ("Cobstacle");
		sc.mType = _type;
		return _trans;
	}

	/// <summary>
	/// _type is hill height minus one; lane -1, 0 or 1 gives x -3, 0 or 3, and the hill sits at the
	/// cell's start z.
	/// </summary>
	private void makeHill (Transform _parent, int _type, int _lane, float pz) {
		Ccell cell = (Ccell)_parent.GetComponent ("Ccell");
		Quaternion rot = Quaternion.identity;
		Vector3 pos = new Vector3 (3f * _lane, 0, pz);
		Transform _trans = (Transform)Instantiate (obstacle_0[_type], pos, rot); 
		_trans.parent = _parent;
		Cobstacle sc = (Cobstacle)_trans.GetComponent ("Cobstacle");
		sc.mType = _type;
		cell.addObstacle (_trans);
	}

	/// <summary>
	/// No items spawn in superMode; itemType -1 picks one of items 0 to 4 at random.
	/// </summary>
	public void makeItem (Ccell cell, Vector3 pos, int itemType) {
		if (main.superMode) {
			return;
		}

		Transform parentTr = cell.transform;
		float pz = parentTr.transform.position.z;
		if (itemType == -1) {
			itemType = Random.Range (0, 5);
		}

		Transform _trans = (Transform)Instantiate (items[itemType], pos, Quaternion.identity); 
		Citem si = (Citem)_trans.GetComponent ("Citem");
		si.id = itemType;
		si.main = main;
		_trans.parent = parentTr;
	}

	/// <summary>
	/// Spawns a drop item for values 0 to 40 of Random.Range(0, 100), so 41 times in 100. The
	/// target cell is the one before the first cell starting beyond tr. Nothing spawns if tr is
	/// behind every cell or ahead of all of them.
	/// </summary>
	public void makeItem (Transform tr) {
		if (main.superMode) {
			return;
		}

		if (Random.Range (0, 100) > 40) {
			return;
		}
		Transform cel = null;

		for (int i=0; i<cellArr.Count; i++) {
			Transform _tr = (Transform)cellArr [i];

			if (tr.position.z < _tr.position.z) {
				cel = i > 0 ? (Transform)cellArr [i - 1] : null;
				break;
			}
		}

		if (cel == null) {
			return;
		}

		float pz = cel.transform.position.z;
		int[] dropItem = new int[] {
			3,
			4,
			5,
			6,
			7,
			8
		};

		int _rnd = Random.Range (0, dropItem.Length);
		// Prefab index 0 to 5 maps to item ids 3 to 8 through dropItem; the item appears 40 units
		// into the cell at tr's x.
		Transform _trans = (Transform)Instantiate (items_Drop[_rnd], new Vector3(tr.position.x, 0.9f, pz+40f), Quaternion.identity); 
		Citem si = (Citem)_trans.GetComponent ("Citem");
		si.id = dropItem [_rnd];
		si.main = main;
		_trans.parent = cel;
	}

	/// <summary>
	/// Index is the distance from the first cell divided by cellSize, rounded up when the fraction
	/// exceeds 0.8. For example, first cell at 50 and pos.z 90 give 0.888, hence cell 1. The result
	/// is clamped to the existing cells.
	/// </summary>
	public Ccell getNowCell (Vector3 pos) {
		Transform _tr = (Transform)cellArr [0];
		float zz = _tr.position.z;
		float distance = pos.z - zz;
		float ret = distance / cellSize;
		int ret2 = (int)ret;
		float ret3 = ret * 10;
		float ret4 = ret3 % 10;
		if (ret4 > 8) {
			ret2++;
			if (ret2 > maxCellCnt - 1) {
				ret2 = maxCellCnt - 1;
			}

		}
		if (ret2 > cellArr.Count -1) {
			ret2 = cellArr.Count - 1;
		}
		if (ret2 < 0) {
			ret2 = 0;
		}
		 _tr = (Transform)cellArr [ret2];
		Ccell cell = (Ccell)_tr.GetComponent ("Ccell");
		return cell;
	}

	public void getNextPiece (Vector3 pos) {
	}

	private void makeIgloo (Transform _parent, float pz) {
		Vector3 pos = new Vector3 (0, 0, pz);

		Transform _trans = (Transform)Instantiate (igloo, pos, Quaternion.identity); 
		_trans.parent = _parent;
	}

	/// <summary>
	/// Places two trees[5] mirrored at x -9 and 9 at the segment start.
	/// </summary>
	private void makeDomino (Transform _parent, float pz) {
		
		float px = -9f;
		float size_Z = mapSize / 2f;

		
		Vector3 pos = new Vector3 (px, 0, pz);
		
		
		
		
		Transform trans = (Transform)Instantiate (trees [5], pos, Quaternion.identity);
		trans.parent = _parent;

		pos.x *= -1f;
		Transform trans2 = (Transform)Instantiate (trees [5], pos, Quaternion.identity);
		trans2.parent = _parent;
	}

	private void makeSpeaker (Transform _parent, float pz) {
		// With len 1 a single speaker stands at the segment start, x 0.
		int len = 1;
		float speakerLen = 4f;
		
		
		for (int j=0; j<len; j++) {
			Vector3 pos = new Vector3 (0, 0, pz + (speakerLen * j));
			
			
			Transform trans = (Transform)Instantiate (speaker, pos, Quaternion.identity);
			trans.parent = _parent;
		}
	}

	private void makeBigBox (Transform _parent, float pz, float px) {
		int len = 1;
		float speakerLen = 4f;
		
		
		for (int j=0; j<len; j++) {
			Vector3 pos = new Vector3 (px, 0, pz + (speakerLen * j));
			
			
			Transform trans = (Transform)Instantiate (bigBox, pos, Quaternion.identity);
			trans.parent = _parent;
		}
	}

	/// <summary>
	/// Three trees per side at x -7 and 7, at z offsets 11.25, 22.5 and 33.75 (quarters of
	/// mapSize), with random yaw and uniform scale 1.5 to 2.5.
	/// </summary>
	private void makeTrees (Transform _parent, float pz) {

		float px = -7f;
		float size_Z = mapSize / 4f;

		for (int i=1; i<4; i++) {
			Vector3 pos = new Vector3 (px, 0, pz + (size_Z * i));




			Transform trans = (Transform)Instantiate (trees [treeType], pos, Quaternion.Euler (new Vector3 (0, Random.Range (0, 360), 0)));

			Vector3 scale = trans.localScale;
			scale.y = scale.x = scale.z = Random.Range(1.5f, 2.5f);
			trans.localScale = scale;

			trans.parent = _parent;
		}

		px *= -1f;
		for (int i2=1; i2<4; i2++) {
			Vector3 pos2 = new Vector3 (px, 0, pz + (size_Z * i2));




			Transform trans2 = (Transform)Instantiate (trees [treeType], pos2, Quaternion.Euler (new Vector3 (0, Random.Range (0, 360), 0)));

			Vector3 scale = trans2.localScale;
			scale.y = scale.x = scale.z = Random.Range(1.5f, 2.5f);
			trans2.localScale = scale;

			trans2.parent = _parent;
		}
	}

	private void makeBigHill (Transform _parent, float pz) {


		// Two big hills at x -15 and 15, with random yaw and height scale 0.5 to 1.5.
		for (int i=0; i<2; i++) {
			Vector3 pos2 = new Vector3 (-15f + i*30f, 0, pz);
			Quaternion rot2 = Quaternion.Euler (new Vector3 (0, Random.Range (0, 360), 0));
			Transform obs2 = (Transform)Instantiate (bigHill, pos2, rot2);
			Vector3 scale = obs2.localScale;
			scale.y = Random.Range (0.5f, 1.5f);
			obs2.localScale = scale;
			obs2.parent = _parent;
		}
	}

	/// <summary>
	/// At most one segment and one cell are recycled per call. A segment goes once it lies more
	/// than 45 behind dis and a cell once more than 90 behind. The replacement is placed one length
	/// after the last piece so the queue stays contiguous. Example: dis 100 recycles the segment at
	/// -30 and builds one at 150.
	/// </summary>
	public void moveMap (float dis) {
		Transform _tr = (Transform)mapArr [0];
		if (_tr.position.z < dis - mapSize) {
			 mapArr.Remove (_tr);
			 Destroy (_tr.gameObject);
			_tr = (Transform)mapArr [mapArr.Count - 1];
			Vector3 pos = _tr.position;
			pos.z += mapSize;
            makeMap (pos.z);

		}

        _tr = (Transform)cellArr [0];
		if (_tr.position.z < dis - (cellSize*2f)) {
			
			cellArr.Remove (_tr);
			Destroy (_tr.gameObject);
			_tr = (Transform)cellArr [cellArr.Count - 1];
			Vector3 pos = _tr.position;
			pos.z += cellSize;

			// Tutorial takes priority over elephant mode, which takes priority over normal cells.
			if (main.tutorialMode) {
				makeTutorialCell (pos.z);
			} else if (elephant) {
				makeEleCell(pos.z);
			} else {	
				makeCell (pos.z);
			}
		}
	}

	/// <summary>
	/// Seven bananas spaced 5 apart from pz+1.2 to pz+31.2, each rotated 30 degrees more than the
	/// one before.
	/// </summary>
	private void makeBanana (Transform _parent, float pz, int lane, float tY) {
		Ccell cell = (Ccell)_parent.GetComponent ("Ccell");
		int cnt = 7;
		for (int i = 0; i < cnt; i++) {
			
			Vector3 pos = new Vector3 (3*lane, tY, pz+1.2f + (i*5f));
			Transform obs = (Transform)Instantiate (pBanana, pos, Quaternion.identity);
			obs.Rotate (0, 30f * i, 0);
			
			Cbanana cban = (Cbanana)obs.GetComponent ("Cbanana");
			cban.myPos = pos;
			
			
			cell.addBanana (obs);
			cban.main = main;
			obs.parent = _parent;
			
		}
		cell.bananaLane = lane;
		
	}

	/// <summary>
	/// Expects at least three cells in cellArr, as makeFirestMap provides. Also ends any elephant
	/// run.
	/// </summary>
	public void clearObstacle (bool res) {
		for (int i=0; i<3; i++) {
			Transform _tr = (Transform)cellArr [i];

			if (_tr) {
				Ccell cell = (Ccell)_tr.GetComponent ("Ccell");
				cell.removeObstacle (res);
			}


		}

		startElephant (false);
		clearEle ();
	}

	/// <summary>
	/// In each of the first three cells, every live banana gets texture 0 and cnt 2 with 80%
	/// chance, otherwise texture 1 and cnt 3.
	/// </summary>
	public void changeColorBanana () {
		for (int i=0; i<3; i++) {
			Transform _tr = (Transform)cellArr [i];

			Ccell cell = (Ccell)_tr.GetComponent ("Ccell");
			if (cell.bananaArray.Count > 0) {
				foreach (Transform _t in cell.bananaArray) {
					if (_t) {
						Cbanana ba = (Cbanana)_t.GetComponent ("Cbanana");
						int cnt = Random.Range (0, 10);

						if (cnt < 8) {
							ba.changeTexture (0);
							ba.cnt = 2;
						} else {
							ba.changeTexture (1);
							ba.cnt = 3;
						}
					}
				}
			}
		}
	}

	public void makeItemInChar (int num, float blingTime) {
		Vector3 pos = main.myChar.transform.position;
		int kind = main.myChar.kind;
		// The head offset depends on the character kind; a kind outside 0 to 4 gets no offset.
		if (kind == 0) {
			pos.z += 0.6f;
			pos.y += 2.5f;
		} else if (kind == 1) {
			pos.z += 0.6f;
			pos.y += 2.6f;
		} else if (kind == 2) {
			pos.z += 0.6f;
			pos.y += 2.8f;
		} else if (kind == 3) {
			pos.z += 0.6f;
			pos.y += 3.4f;
		} else if (kind == 4) {
			pos.z += 0.6f;
			pos.y += 3f;
		}

		// num 1 uses headItems[0], 3 uses [1], 4 uses [2], and any other value falls back to [0].
		int _kind = 0;
		if (num == 1) {
			_kind = 0;
		} else if (num == 3) {
			_kind = 1;
		} else if (num == 4) {
			_kind = 2;
		}
		
		Transform _trans = (Transform)Instantiate (headItems[_kind], pos, Quaternion.identity); 
		CheadItem ch = (CheadItem)_trans.GetComponent ("CheadItem");
		ch.type = num;
		ch.setBling (blingTime);

		// Parented to the character so it follows it, and stored as its headItem.
		_trans.parent = main.myChar.transform;
		main.myChar.headItem = _trans;
	}
    
}
