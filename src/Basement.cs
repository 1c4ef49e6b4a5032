/*
 * Runs a falling-digit grid game: Update spawns a digit piece in a random top cell, moves it by
 * keys or swipes, drops it a row at a time and, when it lands, LuckyCheck clears rows, columns or
 * neighbour pairs whose values sum to a multiple of Division. BusyLst, ValueLst and TransLst are
 * parallel grids indexed [column,row] with row 0 at the bottom, and every move or clear updates
 * all three together. CanGenerate and CanDrop hand control back and forth between the spawn phase
 * and the drop phase. StartGame lays out PointLst before LoadGame revives a saved board, and the
 * score drives both the level speed and the high-score messages.
 */
using UnityEngine;
using App42Demo;

public class Basement : MonoBehaviour
{
/// <summary>
/// GameMode 0 clears whole rows and columns, 1 clears adjacent pairs, and any other value clears
/// nothing.
/// </summary>
public int GameMode;
public Transform cubeBasePrefab;
public Transform cubePropPrefab;

/// <summary>
/// Set from cubePropPrefab in StartGame; only its position, scale and rotation are read, to lay out
/// the grid.
/// </summary>
private Transform cubePrefab;
/// <summary>
/// The piece being dropped; it stays set after landing, so the spawn phase can stop its spin.
/// </summary>
Transform curcubeToMove;
/// <summary>
/// World position of each cell; the row index grows upward by the prefab's y scale.
/// </summary>
private Vector3[,] PointLst = new Vector3 [100,100];
public int horiz_ratio;
public int vert_ratio;
/// <summary>
/// True for every occupied cell, including the one holding the falling piece.
/// </summary>
bool[,] BusyLst = new bool[100,100];
/// <summary>
/// Digit of each landed piece; 0 marks an empty cell and adds nothing to the sums in LuckyCheck.
/// </summary>
float[,] ValueLst = new float[100,100];
/// <summary>
/// Holds landed pieces only; a null entry is skipped when clearing.
/// </summary>
Transform[,] TransLst = new Transform[100,100];
public float ObjGenerationDelay;
public float ObjDropDelay;
public float ObjDropDelayStep;
public bool CanGenerate;
public bool CanDrop;
public bool Paused;
/// <summary>
/// Seconds since the last landing, compared with ObjGenerationDelay.
/// </summary>
float curDelay;
/// <summary>
/// Seconds toward the next one-row fall; a down input jumps it to the threshold.
/// </summary>
float curDropDelay;
/// <summary>
/// Inspector drop delay captured in Start, so each StartGame can undo the speedups that levels made
/// to ObjDropDelay.
/// </summary>
float firstDropDelay;
public Transform lineprefab;
public Transform GameOverObject;

Vector3 cubePos;
 Vector3 leftPoint;
 Vector3 rightPoint;
 int cur_index_hor;
 int cur_index_ver;
/// <summary>
/// Also suffixes the PlayerPrefs high-score key, so each divisor keeps its own best.
/// </summary>
public static float Division;
public static string UsrName;
public GUIText YourScoreTxt;
float YourScore;
public GUIText HighScoreTxt;
float UserHighScore;
float TopHighScore;
public GUIText RatioTxt;
public GUIText LevelTxt;
/// <summary>
/// Score thresholds; passing entry i moves CurLevelIndex to i and shortens ObjDropDelay by
/// ObjDropDelayStep.
/// </summary>
public float[] LevelsDropDelay;
int CurLevelIndex;
public Transform LevelShowTr;
public GUIText LevelShowTxt;

/// <summary>
/// Kept between frames, since a swipe's Began and Ended phases arrive in different frames.
/// </summary>
Vector3 firsttappos;
Vector3 lasttappos;
public float GestSensetivity=500;
float GestStrength;
public static bool loadgame;

	/// <summary>
	/// Hands the array references to LoadSaveGame. With no cube falling, active_digit_value 0 tells
	/// LoadGame that none is to be revived.
	/// </summary>
	void SaveGame ()
	{
		LoadSaveGame.BusyLst=BusyLst;
		LoadSaveGame.ValueLst=ValueLst;
		LoadSaveGame.curDropDelay=curDropDelay;
		LoadSaveGame.CurLevelIndex=CurLevelIndex;
		LoadSaveGame.cur_index_hor=cur_index_hor;
		LoadSaveGame.cur_index_ver=cur_index_ver;
		LoadSaveGame.Division=Division;
		LoadSaveGame.horiz_ratio=horiz_ratio;
		LoadSaveGame.vert_ratio=vert_ratio;
		LoadSaveGame.YourScore=YourScore;
		LoadSaveGame.active_digit_value=CanDrop?curcubeToMove.GetComponent<CubeProp1>().cube_value:0;
		LoadSaveGame.ObjDropDelay=ObjDropDelay;
		LoadSaveGame.ObjGenerationDelay=ObjGenerationDelay;
		LoadSaveGame.Save();
	}
	
	
	void LoadGame ()
	{
		// Load fills LoadSaveGame's statics, and the array references then replace this object's
		// grids wholesale.
		LoadSaveGame.Load();
		BusyLst=LoadSaveGame.BusyLst;
		ValueLst=LoadSaveGame.ValueLst;
		curDropDelay=LoadSaveGame.curDropDelay;
		CurLevelIndex=LoadSaveGame.CurLevelIndex;
		cur_index_hor=LoadSaveGame.cur_index_hor;
		cur_index_ver=LoadSaveGame.cur_index_ver;
		Division=LoadSaveGame.Division;
		horiz_ratio=LoadSaveGame.horiz_ratio;
		vert_ratio=LoadSaveGame.vert_ratio;
		YourScore=LoadSaveGame.YourScore;
		ObjDropDelay=LoadSaveGame.ObjDropDelay;
		ObjGenerationDelay=LoadSaveGame.ObjGenerationDelay;
		// Rebuilds a piece for every busy cell at its PointLst position, which StartGame has
		// already filled; when a piece was falling, its cell is skipped here because it takes
		// active_digit_value below.
		for (int i=0;i<horiz_ratio;i++)
		{
			for(int j=0;j<vert_ratio;j++)
			{
				if(BusyLst[i,j])
				{
					TransLst[i,j]=FishkaPool.getChildSilent(PointLst[i,j]);
					if(i!=cur_index_hor||j!=cur_index_ver||LoadSaveGame.active_digit_value==0)
						{TransLst[i,j].gameObject.SendMessage("ContinueLife",LoadSaveGame.ValueLst[i,j]);}
				}
			}
		}
		// Saved with no cube falling, play resumes by spawning the next one.
		if(LoadSaveGame.active_digit_value==0)
			{CanGenerate=true; return;}
		curcubeToMove=TransLst[cur_index_hor, cur_index_ver];
		// As after a spawn, the falling cube gets its TransLst entry only when it lands.
		TransLst[cur_index_hor, cur_index_ver]=null;
		curcubeToMove.gameObject.SendMessage("ContinueLife",LoadSaveGame.active_digit_value);
		CanDrop = true;
	}
	
	
	void StartGame ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		YourScore = 0;
		YourScoreControl(YourScore);
		
		GetHighScore();
		
		
		cubePrefab = cubePropPrefab.transform;
		
		CanDrop = false;
		CanGenerate = false;
		
		// A piece still falling from a previous round is sent KillYourself before the board is
		// rebuilt.
		if (curcubeToMove) {
			curcubeToMove.SendMessageUpwards ("KillYourself");
		}
		curcubeToMove=null;
		
		 cubePos =cubePrefab.position;
		 cur_index_hor = 0;
		 cur_index_ver = 0;		
		 // Example: with cubePos.x 0, 5 columns and x scale 1, (5-1)/2 is 2, so column 0 sits at x
		 // -2 and column 4 at x 2; with 6 columns the int division also gives 2.
		 leftPoint.x = -cubePos.x/2-(horiz_ratio-1)/2*cubePrefab.localScale.x;
		 leftPoint.y = 0;
		 leftPoint.z = 0;
		 curDelay = 0;
		// -1 means no score threshold has been passed yet. The shown level is CurLevelIndex+2, so
		// play starts at level 1, at the first level's speed.
		CurLevelIndex=-1;
		ObjDropDelay=firstDropDelay;

		// Recomputes cell positions and empties all three grids, sending KillYourself to any
		// landed piece.
		for(int i=0;i<horiz_ratio;i++)
		{
			for(int j=0;j<vert_ratio;j++)
			{
				PointLst[i,j].x=leftPoint.x+cubePrefab.localScale.x*i;
				PointLst[i,j].y=leftPoint.y+cubePrefab.localScale.y*j;
				PointLst[i,j].z=0;
				BusyLst[i,j]=false;
				ValueLst[i,j]=0;
				if(TransLst[i,j])
					{TransLst[i,j].SendMessageUpwards("KillYourself");}
				TransLst[i,j]=null;
				
			}
		}
		// Runs after the grid loop so revived pieces are placed at computed positions; LoadGame
		// then swaps in the saved arrays.
		if(loadgame){
		LoadGame();}
		RatioTxt.text=MainMenu.Titles_array[MainMenu.Current_Language,11]+Division.ToString();
		LevelShowTr.animation.Play();
		// The level shown is CurLevelIndex+2, e.g. index 0, reached after the first threshold,
		// shows level 2.
		LevelShowTxt.text=MainMenu.Titles_array[MainMenu.Current_Language,18]+(CurLevelIndex+2).ToString();
		
		LevelTxt.text=MainMenu.Titles_array[MainMenu.Current_Language,10]+(CurLevelIndex+2).ToString();
		
		// Adding 0 refreshes the score label with any loaded score, and can raise the level one
		// step if that score passes the next threshold.
		YourScoreControl(0);
		// After a load with a cube falling, generation waits for it to land.
		if(!loadgame)
		{CanGenerate = true;}
		
		// Builds one base tile per cell at z 0.5, raised by a tenth of its height; (i + j) % 2
		// alternates 0 and 1 between neighbouring cells.
		for(int i=0;i<horiz_ratio;i++)
		{
			for(int j=0;j<vert_ratio;j++)
			{
		
			 Transform cubeCopy=(Transform)Instantiate(cubeBasePrefab,PointLst[i,j],cubePrefab.rotation);
				
			 Vector3 posit=cubeCopy.position;
				posit.z=0.5f;
				posit.y+=0.1f*cubeCopy.localScale.y;
				cubeCopy.position=posit;
				cubeCopy.SendMessageUpwards("SetMaterial",(i + j) % 2, SendMessageOptions.DontRequireReceiver);// send @ cube
			}
		}
	}//end start game
		
	
	void Start ()
	{
		// The pool is sized and filled from the piece prefab before StartGame asks it for pieces.
		FishkaPool.hor_count=horiz_ratio;
		FishkaPool.vert_count=vert_ratio;
		FishkaPool.Start(cubePropPrefab);
		firstDropDelay=ObjDropDelay;
		StartGame ();
	}// end start
	
	// Update is called once per frame
	void Update ()
	{
		// While paused nothing advances, including the spawn and drop timers.
		if (!Paused) {
			if (CanGenerate) {
				//allcheck
				bool CheckPlace = false;
				// Ends the spin of the piece that just landed.
				if (curcubeToMove && curcubeToMove.gameObject.activeSelf) {
					curcubeToMove.SendMessageUpwards ("SetRotationOff");
				}
				// CheckPlace becomes true if any top-row cell is free.
				for (int i = 0; i < horiz_ratio; i++) {
					if (!BusyLst [i, vert_ratio - 1]) {
						CheckPlace = true;
					}
				}
				if (CheckPlace) {
					curDelay += Time.deltaTime;
					if (curDelay >= ObjGenerationDelay) {
						// The column is drawn among all columns, so drawing an occupied top cell
						// ends the game even while another top cell is free.
						int RandomHorPos = Random.Range (0, horiz_ratio);
						if (BusyLst [RandomHorPos, vert_ratio - 1]) {
							CanGenerate = false;
							CanDrop = false;
							SaveHighScore ();
							GameOverObject.SendMessageUpwards ("GameOver", (int)YourScore);

							return;
						}
						cur_index_hor = RandomHorPos;				
						cur_index_ver = vert_ratio - 1;
				
						// The spawn cell is marked busy at once, so sideways moves and falls treat
						// it like any other occupied cell.
						BusyLst [cur_index_hor, cur_index_ver] = true;
						curcubeToMove=FishkaPool.getChild(PointLst [cur_index_hor, cur_index_ver]);
						
						curDelay = 0;
						CanGenerate = false;
						CanDrop = true;
					}
				} else {
					// No top-row cell is free, so no digit can spawn and the game ends.
					CanGenerate = false;
					SaveHighScore ();
					GameOverObject.SendMessageUpwards ("GameOver", (int)YourScore);
				}
			}
	
			if (CanDrop && curcubeToMove) {
				// At most one column step per frame; a right input in the same frame overrides
				// left.
				int dirhor =0;
				if (Input.GetButtonDown ("left") && cur_index_hor > 0) {
					dirhor = -1;
				}
				if (Input.GetButtonDown ("right") && cur_index_hor < horiz_ratio - 1) {
					dirhor = 1;
				}
				
				if (Input.GetButtonDown ("down") && cur_index_ver > 0) {
					// Setting the timer to the threshold makes this frame's fall check pass, so
					// each press drops the piece one row at once.
					curDropDelay = ObjDropDelay / horiz_ratio;
				}
				
				
				// -2 means no touch ended this frame; a touch that ends gives -1, 0 or 1 from
				// WhatDirection.
				int swipe =-2;
			
				for( int z=0;z<Input.touchCount;z++){
				Touch touch=Input.GetTouch(z);
				if(touch.phase==TouchPhase.Began){
						firsttappos=touch.position;
				}
				if(touch.phase==TouchPhase.Ended){
						lasttappos=touch.position;
						
						swipe=WhatDirection(firsttappos,lasttappos);
				}
				}
				if (swipe==-1&&cur_index_hor > 0) {
					dirhor = swipe;
				
					
				}
				if (swipe==1&&cur_index_hor < horiz_ratio - 1) {
					dirhor = swipe;
					
				}
				if (swipe==0&& cur_index_ver > 0) {
					curDropDelay = ObjDropDelay / horiz_ratio;
				}
				// With dirhor 0 the piece's own cell is busy, so nothing moves; otherwise the
				// piece shifts only into a free cell.
				if(!BusyLst[cur_index_hor+dirhor,cur_index_ver])
				{
				curcubeToMove.position = PointLst [cur_index_hor+dirhor, cur_index_ver];
				BusyLst[cur_index_hor,cur_index_ver]=false;
					cur_index_hor += dirhor;
					BusyLst[cur_index_hor,cur_index_ver]=true;
				}
				
				
				
				curDropDelay += Time.deltaTime;
				// The fall step is ObjDropDelay/horiz_ratio seconds, e.g. 2 seconds over 5 columns
				// drops a row every 0.4 seconds.
				if (curDropDelay >= ObjDropDelay/horiz_ratio) { //test hit
					// A piece lands when the cell below is busy or it reaches row 0; either way
					// its digit and transform are stored before LuckyCheck reads them.
					if (cur_index_ver-1>= 0) {
						if (!BusyLst [cur_index_hor, cur_index_ver - 1]) {
							curcubeToMove.position = PointLst [cur_index_hor, cur_index_ver - 1];
							BusyLst[cur_index_hor,cur_index_ver]=false;
							cur_index_ver -= 1;
							BusyLst[cur_index_hor,cur_index_ver]=true;
						} else {
							CanDrop= false;
							ValueLst[cur_index_hor,cur_index_ver]=curcubeToMove.GetComponent<CubeProp1>().cube_value;
							TransLst[cur_index_hor,cur_index_ver]=curcubeToMove;
							LuckyCheck(cur_index_hor,cur_index_ver);
							
							CanGenerate=true;
						}
					} else {
						CanDrop= false;
						ValueLst[cur_index_hor,cur_index_ver]=curcubeToMove.GetComponent<CubeProp1>().cube_value;
						TransLst[cur_index_hor,cur_index_ver]=curcubeToMove;
						LuckyCheck(cur_index_hor,cur_index_ver);
						CanGenerate=true;
					}
					curDropDelay = 0;
				}
			}
		}
	}//// end update
	/// <summary>
	/// Classifies a finished touch from its start and end screen points: 1 right, -1 left, 0 down.
	/// Level or upward swipes count as sideways. For a downward swipe, midPoint shares the start's
	/// x and the end's y, so the two distances compare the vertical and horizontal legs; e.g. from
	/// (100,300) to (110,100) the vertical leg of 200 beats 10, and the result is 0.
	/// </summary>
	int WhatDirection(Vector3 fstpos, Vector3 scdpos)
	{
		Vector3 midPoint= new Vector3(fstpos.x,scdpos.y);
		if(fstpos.y<=scdpos.y)
		{
			if(fstpos.x<=scdpos.x)
				{
				//"right";
			return 1;}
			else
				{//"left";
			return -1;}
		}
		else
		{
			if((fstpos-midPoint).sqrMagnitude<=(midPoint-scdpos).sqrMagnitude)
			{
				if(fstpos.x<=scdpos.x)
				{//"right";
			return 1;}
			else
				{//"left";
			return -1;}
		
			}
			else
				{//"no";
			return 0;}
		}
	}
	
	/// <summary>
	/// Tests the cell that just changed and clears when values sum to a non-zero multiple of
	/// Division; a clear calls ReArrangeCubes, which calls back here, so cascades resolve by
	/// recursion.
	/// </summary>
	void LuckyCheck(int cur_hor, int cur_ver)
	{
		///////////////////////////////////////  MODE0
		if(GameMode==0)
		{
		float rowsumm=0;
		float columnsumm=0;
		bool rowclear=false;
		bool columnclear=false;
	
		// Sums the whole row and column through the cell; e.g. with Division 5, a row holding 2, 3
		// and empties sums to 5 and is cleared.
		for (int i=0; i<horiz_ratio; i++)
			{
			rowsumm+=ValueLst[i,cur_ver];
			}
		
		for (int j=0; j<vert_ratio; j++)
			{
			columnsumm+=ValueLst[cur_hor,j];
			}
		
		if(columnsumm%Division==0&&columnsumm!=0)
			{columnclear=true;}
		if(rowsumm%Division==0&&rowsumm!=0)
			{rowclear=true;}
		if(rowclear||columnclear)
			{ClearLuckyCubesMode0(cur_hor,cur_ver,rowclear,columnclear);
			ReArrangeCubes();
			}
		
		}
		
		
		
		///////////////////CUBE WITH CUBE MODE1
		if(GameMode==1)
		{
		// A neighbour pairs with the cell when their sum divides by Division and both are
		// non-zero.
		bool AnyClear=false;
		float[] Neighbours=new float[4];
		//L
		if(cur_hor!=0)
			{
			Neighbours[0]=ValueLst[cur_hor-1,cur_ver];
			if(((Neighbours[0]+ValueLst[cur_hor,cur_ver])%Division==0)&&(Neighbours[0]!=0)&&(ValueLst[cur_hor,cur_ver]!=0))
				{
				AnyClear=true;
				// This clear sets the cell's value to 0, so the remaining checks fail and at most
				// one pair clears per call.
				ClearLuckyCubesMode1(cur_hor,cur_ver,cur_hor-1,cur_ver);
				}
			}
		//R
		if(cur_hor!=horiz_ratio)
			{
			Neighbours[1]=ValueLst[cur_hor+1,cur_ver];
			if(((Neighbours[1]+ValueLst[cur_hor,cur_ver])%Division==0)&&(Neighbours[1]!=0)&&(ValueLst[cur_hor,cur_ver]!=0))
				{
				AnyClear=true;
				ClearLuckyCubesMode1(cur_hor,cur_ver,cur_hor+1,cur_ver);
				}
			}
		//U
		if(cur_ver!=0)
			{
			Neighbours[2]=ValueLst[cur_hor,cur_ver-1];
			if(((Neighbours[2]+ValueLst[cur_hor,cur_ver])%Division==0)&&(Neighbours[2]!=0)&&(ValueLst[cur_hor,cur_ver]!=0))
				{
				AnyClear=true;
				ClearLuckyCubesMode1(cur_hor,cur_ver,cur_hor,cur_ver-1);
				}
			}
		//D
		if(cur_ver!=vert_ratio)
			{
			Neighbours[3]=ValueLst[cur_hor,cur_ver+1];
			if(((Neighbours[3]+ValueLst[cur_hor,cur_ver])%Division==0)&&(Neighbours[3]!=0)&&(ValueLst[cur_hor,cur_ver]!=0))
				{
				AnyClear=true;
				ClearLuckyCubesMode1(cur_hor,cur_ver,cur_hor,cur_ver+1);
				}
			}
		if(AnyClear){ReArrangeCubes();}
		}
	}
	
	/// <summary>
	/// Each cleared cell adds its digit to the score before it is emptied; when both lines clear,
	/// the crossing cell is already 0 by the column loop, so it counts once.
	/// </summary>
	void ClearLuckyCubesMode0(int cur_hor, int cur_ver, bool Hor, bool Vert)
	{
		
		if(Hor)
			{
			for(int i=0;i<horiz_ratio;i++)
				{
				YourScoreControl(ValueLst[i,cur_ver]);
				BusyLst[i,cur_ver]=false;
				ValueLst[i,cur_ver]=0;
				
				if(TransLst[i,cur_ver])
					{TransLst[i,cur_ver].SendMessageUpwards("KillYourself");}
				TransLst[i,cur_ver]=null;
				}
			}//end Hor
		if(Vert)
			{
			for(int j=0;j<vert_ratio;j++)
				{
				YourScoreControl(ValueLst[cur_hor,j]);
				BusyLst[cur_hor,j]=false;
				ValueLst[cur_hor,j]=0;
				
				if(TransLst[cur_hor,j])
					{TransLst[cur_hor,j].SendMessageUpwards("KillYourself");}
				
				
				TransLst[cur_hor,j]=null;
				}
			}//end vert
	}
	
	/// <summary>
	/// Scores both digits, then empties both cells and sends KillYourself to their pieces.
	/// </summary>
	void ClearLuckyCubesMode1(int cur_hor, int cur_ver, int Hor, int Vert)
	{
		YourScoreControl(ValueLst[cur_hor,cur_ver]);
		YourScoreControl(ValueLst[Hor,Vert]);
		BusyLst[cur_hor,cur_ver]=false;
		ValueLst[cur_hor,cur_ver]=0;
		
		if(TransLst[cur_hor,cur_ver])
			{TransLst[cur_hor,cur_ver].SendMessageUpwards("KillYourself");}
		
		
		TransLst[cur_hor,cur_ver]=null;
		
		
		BusyLst[Hor,Vert]=false;
		ValueLst[Hor,Vert]=0;
		
		if(TransLst[Hor,Vert])
			{TransLst[Hor,Vert].SendMessageUpwards("KillYourself");}
		
		
		TransLst[Hor,Vert]=null;
	}
		
		/// <summary>
		/// Moves any piece that has a free cell below it down one row, carrying its Busy, Value and
		/// Trans entries together, and restarts the whole scan after each move; it returns only
		/// when no piece has a gap beneath it.
		/// </summary>
		void FallToTheEnd()
		{
		for(int j=1;j<vert_ratio;j++)
			{
			for(int i=0;i<horiz_ratio;i++)
				{
				if(BusyLst[i,j]&&!BusyLst[i,j-1])
					{
					TransLst[i,j].position=PointLst[i,j-1];
					BusyLst[i,j]=false;
					BusyLst[i,j-1]=true;
					ValueLst[i,j-1]=ValueLst[i,j];
					ValueLst[i,j]=0;
					TransLst[i,j-1]=TransLst[i,j];
					TransLst[i,j]=null;
					FallToTheEnd();
			}
				
				
				}
			
			
			
			}
		}
		
		
	/// <summary>
	/// Lets pieces settle after a clear, then rechecks the board, since fallen pieces can form new
	/// clears.
	/// </summary>
	void ReArrangeCubes()
	{
		FallToTheEnd();
		if(GameMode==0)
		{
		
		// The diagonal (j,j) plus the far edge touches every row and column; e.g. 3 columns by 5
		// rows checks (0,0), (1,1), (2,2), then (2,2), (2,3), (2,4).
		if(horiz_ratio<=vert_ratio)
			{
			for(int j=0;j<horiz_ratio;j++)
				{LuckyCheck(j,j);}
			for(int j=horiz_ratio-1;j<vert_ratio;j++)
				{LuckyCheck(horiz_ratio-1,j);}
			}
			if(horiz_ratio>vert_ratio)
			{
			for(int j=0;j<vert_ratio;j++)
				{LuckyCheck(j,j);}
			for(int j=vert_ratio-1;j<horiz_ratio;j++)
				{LuckyCheck(j,vert_ratio-1);}
			}
		}
		if(GameMode==1)
		{
		// Mode 1 retests every cell, since any settled piece may now touch a matching neighbour.
		for(int i=0;i<horiz_ratio;i++)
			{
			for(int j=0;j<vert_ratio;j++)
				{
				LuckyCheck(i,j);
				}
			}
		
		
		}
	}
	
	/// <summary>
	/// Adds the value and truncates the total to an integer, then raises the level at most one step
	/// per call. E.g. with thresholds {10, 30}, index -1 and a score of 35, this call moves to
	/// index 0 and the next call to index 1.
	/// </summary>
	void YourScoreControl(float Val)
	{
		YourScore += Val;
		YourScore=(int)YourScore;
		YourScoreTxt.text=MainMenu.Titles_array[MainMenu.Current_Language,8]+YourScore.ToString();
		for(int i=0;i<LevelsDropDelay.Length;i++)
		{
			if(LevelsDropDelay[i]<=YourScore&&CurLevelIndex<i)
				{CurLevelIndex++;
				ObjDropDelay-=ObjDropDelayStep;
				LevelShowTr.animation.Play();
				LevelShowTxt.text=MainMenu.Titles_array[MainMenu.Current_Language,18]+(CurLevelIndex+2).ToString();
				
				LevelTxt.text=MainMenu.Titles_array[MainMenu.Current_Language,10]+(CurLevelIndex+2).ToString();
				break;
				}
			
		}
	}
	
		/// <summary>
		/// Sets Paused, which Update checks before anything else.
		/// </summary>
		void PauseMe(bool pause)
	{
		Paused=pause;
	}
	
	
		/// <summary>
		/// Both values are zeroed before the score requests go out; unless PutScoreResult has set
		/// one by the time of the checks, the label shows the PlayerPrefs best for this Division,
		/// and a known top score takes precedence over the user's.
		/// </summary>
		void GetHighScore()
	{
		TopHighScore = 0;
		UserHighScore = 0;
		transform.SendMessage ("StartScore");
		transform.SendMessage ("GetUserResult");
		
		if(TopHighScore==0)
		{HighScoreTxt.text=MainMenu.Titles_array[MainMenu.Current_Language,9]+(int)UserHighScore;}
		else
		{HighScoreTxt.text=MainMenu.Titles_array[MainMenu.Current_Language,9]+(int)TopHighScore;}
		
		if(TopHighScore==0&&UserHighScore==0)
		{HighScoreTxt.text=MainMenu.Titles_array[MainMenu.Current_Language,9]+PlayerPrefs.GetFloat("UserHighScore"+((int)Division).ToString()).ToString();}
	}
	
		void SaveHighScore()
	{
		
		// Compared with the stored local best, which PutScoreResult keeps equal to the user's online
		// best once that has arrived.
		if(PlayerPrefs.GetFloat("UserHighScore"+((int)Division).ToString())<YourScore)
		{
		PlayerPrefs.SetFloat("UserHighScore"+((int)Division).ToString(), YourScore);
		}
		
		
		// Only positive scores are sent as the user result.
		if(YourScore>0){
       transform.SendMessage ("SaveUserResult",YourScore);}
	}
	
	
	/// <summary>
	/// Only responses with failure equal to 2 are read; each value comes from results_out[1,0] and
	/// is skipped when null.
	/// </summary>
	void PutScoreResult(Respond respond)
	{
		//	callbacktype=2 GetUserResult
		//	callbacktype=3 GetHighScore
		if (respond.failure == 2)
		{
			if (respond.callbacktype == 2)
            {
				if(respond.results_out[1,0]!= null)
                {
					UserHighScore = float.Parse (respond.results_out [1, 0]);
				
				// The user's online best overwrites the local key for this Division.
				PlayerPrefs.SetFloat("UserHighScore"+((int)Division).ToString(), UserHighScore);
                }

            }
			if (respond.callbacktype == 3)
			{
				if(respond.results_out[1,0]!= null)
                {
				TopHighScore=float.Parse(respond.results_out[1,0]);
				
				HighScoreTxt.text=MainMenu.Titles_array[MainMenu.Current_Language,9]+((int)TopHighScore).ToString();
                }

			}
		}
	}

}// end class
