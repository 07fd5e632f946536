/*
 * Holds the game's shared static state and the rules of a board game in which each turn clears
 * pieces from a single cell or one row or column segment of a square grid. A start method
 * (startPVP, startPVE, startCVC or startLanGame) resizes the board through resetBoard, builds a
 * new mainMatrix, and resets clocks, turn and AI flags. A move is read from currentStartCord and
 * currentEndCord by checkStep, which validates it, clears the cells, flips the turn and calls
 * checkWinner. checkWinner either settles the winner or sets prepareToStartAICoroutine, the flag
 * that checkAICD clears when it runs. checkAICD then picks a move through AITurn and its Micro,
 * Macro and Strive branches, and each branch sends that move back through checkStep.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameStatus  {

	//--------------------------------------基本全局变量-----------------
	public static sceneState currentSceneState = sceneState.loadingInOpen;
    public static int currentBundleVersion = 1;
    public static int currentNetVersion = 1;
    public static int currentAvatarVersion = 1;
    public static int currentSaveSlotVersion = 1;

	public static languageType currentLanguageType = languageType.chinese;


	/// <summary>
	/// currentBoardSize is the side of the active board and is changed through resetBoard;
	/// userSetBoardSize is the player's choice, which each start method passes to resetBoard.
	/// </summary>
	public static int currentBoardSize = 9;   // 设置棋盘边长
    public static int userSetBoardSize = 9;
	/// <summary>
	/// Both values are recomputed by resetBoard from a 640-unit board side, so these initial values
	/// hold only until the first reset.
	/// </summary>
	public static int chessSize = 70;   // 9 length chess size is 70 
	public static int chessBoardStartYFix = 0;  // 9 length matrix Y 偏差

 
	public static bool isChessChanged = false;

	/// <summary>
	/// True while player 1, whose clock is blackThinkTime, is to move; checkStep flips it after
	/// every accepted move, before checkWinner reads it.
	/// </summary>
	public static bool isPlayer1Turn = true;

	public static int playerRank = 1;
	public static int bestRank = 1;
	public static float totalPlayTime = 0f;
	public static int totalMatchCount = 0;
    public static int selfTempCount = 0;
    public static int maxTempCount = 0;

	//---------------------------------------------------------------------
	public static List<TextBullet> textBulletList = new List<TextBullet>();
	/// <summary>
	/// getBulletTextRect sets this back to 1 whenever textBulletList is empty.
	/// </summary>
	public static int currentTextBulletUid = 1;
	public static int textBulletSize = 24;

	/// <summary>
	/// A cell holds a positive value where a piece stands and 0 where it is empty, indexed as
	/// matrix[x-1, y-1] with 1-based board coordinates.
	/// </summary>
	public static ChildMatrix mainMatrix;  // Your chess matrix

	public static GUIStyle fontBigTitle1 = new GUIStyle();
	public static GUIStyle fontTitle1 = new GUIStyle();
	public static GUIStyle fontTitleWhite1 = new GUIStyle();
    public static GUIStyle fontTitleWhite2 = new GUIStyle();
	public static GUIStyle fontTitle2 = new GUIStyle();
	public static GUIStyle fontTitle3 = new GUIStyle();
	public static GUIStyle font1 = new GUIStyle();
	public static GUIStyle fontWhite1 = new GUIStyle();
	public static GUIStyle font2 = new GUIStyle();
	public static GUIStyle fontHud3 = new GUIStyle();

    public static GUIStyle fontBullet = new GUIStyle();
    public static GUIStyle fontSystem = new GUIStyle();

	/// <summary>
	/// 1-based board coordinates of the chosen move's two ends; a 0 in any component means no point
	/// was chosen, which checkStep rejects.
	/// </summary>
	public static Vector2 currentStartCord = Vector2.zero;
	public static Vector2 currentEndCord = Vector2.zero;
	public static Vector2 currentStartPosition = Vector2.zero;
    public static Vector2 currentEndPosition = Vector2.zero;
	public static bool startPointChoosed = false;

	public const float broadcastStopInterval = 0.15f;

	public static float totalThinkTime = 0f;
	public static float blackThinkTime = 0f;
	public static float whiteThinkTime = 0f;
	public static bool hasDecidedTheWinner = false;
	public static int winner  = 0; // 0 = no 1 = black 2 = white

	public static enemyInfo currentEnemyInfo;

    public static bool chessBoardUIChanged = false;
    public static GameMatchType currentMatchType = GameMatchType.PVP;
	/// <summary>
	/// Assigning through this property also raises chessBoardUIChanged, even when the value does
	/// not change, so start methods use it rather than the field.
	/// </summary>
	public static GameMatchType CurrentMatchType{
		get{return currentMatchType;}
		set{
			currentMatchType = value;
			chessBoardUIChanged = true;
		}
	}
	public static int stepCount = 0;


	//-----------------------------------------对话与表情系统--------
	
	public static string aiWords = string.Empty;
	public static int wordsRandomId = 1;
	public static float aiWordsCD = 0f;
	public static bool aiWordsChanged = false;
	public static bool prepareToStartAICoroutine= false;
	public static bool emotionUIChanged = false;
	public static bool aiInfoChanged = false;
	public static robotEmotion currentAIEmotion = robotEmotion.normal;
	/// <summary>
	/// Seconds checkAICD waits before the AI moves; CVC play multiplies it by AISelfCDMultiple,
	/// e.g. 2 * 1 = 2 seconds.
	/// </summary>
	public static float AIThinkCDTime = 2f;
	public static float AISelfCDMultiple = 1f;
	public static float currentAIThinkCD = 0f;
	public static bool hasConfidenceToWin =false;
	public static bool hasConfidenceToLose = false;

	/// <summary>
	/// Every assignment raises aiWordsChanged and sets the display time to 0.2 seconds per
	/// character, e.g. a 20-character line gives aiWordsCD = 4.
	/// </summary>
	public static string AIWords{
		get{return aiWords;}
		set{
			aiWordsChanged = true;
			aiWords = value;
			aiWordsCD = aiWords.Length*0.2f;
		}
	}
	
	/// <summary>
	/// Write-only: it maps the broad situation to a face in currentAIEmotion, draws a matching line
	/// from SentenceBank keyed by the current skin prefix, and then raises emotionUIChanged.
	/// </summary>
	public static robotGeneralEmotion CurrentAIEmotion{
		set{
			robotEmotion re1 = robotEmotion.normal;
			if(value == robotGeneralEmotion.opening || value == robotGeneralEmotion.seeWin || value == robotGeneralEmotion.humanLeaveBeforeWin)
			{
				re1 = robotEmotion.smile;
			}else if(value == robotGeneralEmotion.think)
			{
				re1 = robotEmotion.think;
			}else if(value == robotGeneralEmotion.wait)
			{
				re1 = robotEmotion.normal;
			}else if(value == robotGeneralEmotion.seeLose || value == robotGeneralEmotion.netLost || value == robotGeneralEmotion.humanLeaveNormal)
			{
				re1 = robotEmotion.nervous;
			}else if(value == robotGeneralEmotion.lose)
			{
				re1 = robotEmotion.sad;
			}else if(value == robotGeneralEmotion.win)
			{
				re1 = robotEmotion.laugh;
			}else if(value == robotGeneralEmotion.faceTouched || value == robotGeneralEmotion.humanLeaveBeforeLose)
			{
				re1 = robotEmotion.angry;
			}
			
			currentAIEmotion = re1;
			// These situations have several variants, so the key gets a numbered suffix, e.g.
			// prefix + "_think_2"; the second group uses a single key with no number.
			if(value == robotGeneralEmotion.opening || value == robotGeneralEmotion.think || value == robotGeneralEmotion.wait || value == robotGeneralEmotion.seeLose || value == robotGeneralEmotion.seeWin || value == robotGeneralEmotion.lose || value == robotGeneralEmotion.win)
			{
				// The integer form of Random.Range excludes the upper bound, so the id is 1, 2 or
				// 3.
				wordsRandomId = UnityEngine.Random.Range(1,4);		   
				AIWords = SentenceBank.pack.sentences[AvatarBank.CurrentSkinWordsKeyPre + "_" + value.ToString()+"_"+wordsRandomId].ToString();
			}else if(value == robotGeneralEmotion.faceTouched || value == robotGeneralEmotion.netLost || value == robotGeneralEmotion.humanLeaveNormal || value == robotGeneralEmotion.humanLeaveBeforeLose || value == robotGeneralEmotion.humanLeaveBeforeWin)
			{
				AIWords = SentenceBank.pack.sentences[AvatarBank.CurrentSkinWordsKeyPre + "_" + value.ToString()].ToString();
			}
			
			// On the end-of-match screens a line longer than 15 characters gets one break: just
			// after the first "♪" if there is one, otherwise at index 15. Since the insert goes
			// through the AIWords setter, aiWordsCD is recomputed with the extra character.
			if(AIWords.Length > 15)
			{
				if(currentSceneState == sceneState.finalConclusion || currentSceneState == sceneState.robotFinalFeelingWords || currentSceneState == sceneState.playerRunAway)
				{
					if(AIWords.Contains("♪"))
					{
						AIWords = AIWords.Insert((AIWords.IndexOf("♪")+1),"\n");
					}else{
						AIWords = AIWords.Insert(15,"\n");
					}
				}
			}
			emotionUIChanged = true;
		}
	}

	/// <summary>
	/// Sets colour and size on the shared GUIStyle objects. Dark titles and text use 0.25 grey and
	/// the white variants 0.95 grey; sizes range from 128 down to 22.
	/// </summary>
	public static void initDisplay()
	{
		fontBigTitle1.normal.background = null;
		fontBigTitle1.normal.textColor = new Color(0.25f,0.25f,0.25f);
		fontBigTitle1.fontSize = 128;

		fontTitle1.normal.background = null;
		fontTitle1.normal.textColor = new Color(0.25f,0.25f,0.25f);
		fontTitle1.fontSize = 48;
		
		fontTitle2.normal.background = null;
		fontTitle2.normal.textColor = new Color(0.25f,0.25f,0.25f);
		fontTitle2.fontSize = 36;
		
		fontTitle3.normal.background = null;
		fontTitle3.normal.textColor = new Color(0.25f,0.25f,0.25f);
		fontTitle3.fontSize = 28;
		
		fontTitleWhite1.normal.background = null;
		fontTitleWhite1.normal.textColor = new Color(0.95f,0.95f,0.95f);
		fontTitleWhite1.fontSize = 48;
		
		fontTitleWhite2.normal.background = null;
		fontTitleWhite2.normal.textColor = new Color(0.95f,0.95f,0.95f);
		fontTitleWhite2.fontSize = 36;
		
		font1.normal.background = null;
		font1.normal.textColor = new Color(0.25f,0.25f,0.25f);
		font1.fontSize = 28;

		fontWhite1.normal.background = null;
		fontWhite1.normal.textColor = new Color(0.95f,0.95f,0.95f);
		fontWhite1.fontSize = 28;
		
		font2.normal.background = null;
		font2.normal.textColor = new Color(0.25f,0.25f,0.25f);
		font2.fontSize = 24;

		fontBullet.normal.background = null;
		fontBullet.normal.textColor = new Color(0.25f,0.25f,0.25f);
		fontBullet.fontSize = 24;

		fontSystem.normal.background = null;
		fontSystem.normal.textColor = new Color(1f,1f,0f);
		fontSystem.fontSize = 28;
		
		fontHud3.normal.background = null;
		fontHud3.normal.textColor = new Color(0f,0f,0f,0.8f);
		fontHud3.fontSize = 22;
	}

	/// <summary>
	/// Fits n cells into 640 units with integer division and keeps the leftover as a Y offset. For
	/// example, n = 9 gives chessSize 71 and offset 640 - 639 = 1, and n = 7 gives 91 and 3.
	/// </summary>
	public static void resetBoard(int n = 9) {
		currentBoardSize = n;
		chessSize = 640/currentBoardSize;
		chessBoardStartYFix = 640-currentBoardSize*chessSize;
	}

	//---------------------------------------------------------------------\\
	//---------------------------------------------------------------------\\
	public static bool[] isSoundStart = new bool[3];

	public static float soundVolume = 1f;

	/// <summary>
	/// Only ids 1 to 3 are accepted, and each sets isSoundStart[id-1]; any other id is ignored
	/// without effect.
	/// </summary>
	public static void playSound(int soundId)
	{
		if(soundId>=1 && soundId<=3)
		{
			isSoundStart[soundId-1] = true;
		}
	}

	//--------------------- Game Params ------------------------------
	public static void startPVP(){
		// resetBoard must run before the ChildMatrix is built, so that the matrix is created with
		// the user's board size.
		currentSceneState = sceneState.localPVP;
		resetBoard(userSetBoardSize);
		mainMatrix = new ChildMatrix(currentBoardSize,currentBoardSize,0,0,3,0,false);
		mainMatrix.decompressIntToMatrix();
		mainMatrix.regenerateChildMatrixId();
		
		totalThinkTime = 0f;
		blackThinkTime = 0f;
		whiteThinkTime = 0f;	
		hasDecidedTheWinner = false;
		isPlayer1Turn = true;
		// Each match starts from step 0 with player 1 to move and no winner, and it counts toward
		// totalMatchCount.
		CurrentMatchType = GameMatchType.PVP;
		stepCount = 0;
		totalMatchCount++;
	}
	
	/// <summary>
	/// Follows the same reset as startPVP and also clears the AI confidence flags. It sets the
	/// opening face and words, and it counts the game for the selected AI.
	/// </summary>
	public static void startPVE(){
		currentSceneState = sceneState.localPVE;
		resetBoard(userSetBoardSize);
		mainMatrix = new ChildMatrix(currentBoardSize,currentBoardSize,0,0,3,0,false);
		mainMatrix.decompressIntToMatrix();
		mainMatrix.regenerateChildMatrixId();
		
		totalThinkTime = 0f;
		blackThinkTime = 0f;
		whiteThinkTime = 0f;	
		hasDecidedTheWinner = false;
		isPlayer1Turn = true;
		CurrentMatchType = GameMatchType.PVE;
		hasConfidenceToWin =false;
		hasConfidenceToLose = false;
		CurrentAIEmotion = robotGeneralEmotion.opening;
		stepCount = 0;

		// faceId is 1-based, so the AI entry is at faceId-1; loadCurrentChoose turns a stored 0
		// into 1 to keep this index from going negative.
		AIBank.AI[AvatarBank.faceId-1].pvcCount++;
		totalMatchCount++;
	}

	/// <summary>
	/// The AI plays both sides, so prepareToStartAICoroutine is raised right away with the
	/// self-play delay. This mode adds to selfPlayCount but not to totalMatchCount.
	/// </summary>
	public static void startCVC(){
		currentSceneState = sceneState.localCVC;
		resetBoard(userSetBoardSize);
		mainMatrix = new ChildMatrix(currentBoardSize,currentBoardSize,0,0,3,0,false);
		mainMatrix.decompressIntToMatrix();
		mainMatrix.regenerateChildMatrixTotal();

		totalThinkTime = 0f;
		blackThinkTime = 0f;
		whiteThinkTime = 0f;	
		hasDecidedTheWinner = false;
		isPlayer1Turn = true;
		CurrentMatchType = GameMatchType.CVC;
		hasConfidenceToWin =false;
		hasConfidenceToLose = false;
		CurrentAIEmotion = robotGeneralEmotion.think;
		currentAIThinkCD = AIThinkCDTime*AISelfCDMultiple;
		prepareToStartAICoroutine = true;
		stepCount = 0;

		AIBank.AI[AvatarBank.faceId-1].selfPlayCount++;
	}
	
	/// <summary>
	/// Unlike the local modes, this one starts with isPlayer1Turn false. It also clears the network
	/// move state (lc1, hasSync, hasCalledCmd) and silences the pending words flag.
	/// </summary>
	public static void startLanGame(){
		currentSceneState = sceneState.lanGame;
		resetBoard(userSetBoardSize);
		mainMatrix = new ChildMatrix(currentBoardSize,currentBoardSize,0,0,3,0,false);
		mainMatrix.decompressIntToMatrix();
		mainMatrix.regenerateChildMatrixTotal();

		totalThinkTime = 0f;
		blackThinkTime = 0f;
		whiteThinkTime = 0f;	
		hasDecidedTheWinner = false;
		isPlayer1Turn = false;
		CurrentMatchType = GameMatchType.lan;

		CurrentAIEmotion = robotGeneralEmotion.opening;

		lc1 = new lineCord(0,0,0,0,0);
		hasSync = false;
		currentAIThinkCD = AIThinkCDTime;
		aiWordsChanged = false;
		prepareToStartAICoroutine = true;
		hasCalledCmd = false;
		stepCount = 0;
		totalMatchCount++;
	}
	
	public static void prepareLanGame() {
		currentSceneState = sceneState.gameRoom;
	}

	/// <summary>
	/// Zeroes the opponent's identity fields in place, which works because the struct is a static
	/// field; emotion and aiWords are left unchanged.
	/// </summary>
	public static void resetEnemyInfo()
	{
		currentEnemyInfo.bundleVersion = 0;
		currentEnemyInfo.lanRoleType = 0;
		currentEnemyInfo.level = 0;
		currentEnemyInfo.cp = 0;
		currentEnemyInfo.rank = 0;
		currentEnemyInfo.name = string.Empty;
		currentEnemyInfo.faceId = 0;
	}

	/// <summary>
	/// Clears the board, then places ten fixed pieces whose indices reach 3, so the board must be
	/// at least 4 by 4 and mainMatrix must already exist.
	/// </summary>
	public static void initTestMatrix(){
		for(int i=1;i<=currentBoardSize;i++)
		{
			for(int j=1;j<=currentBoardSize;j++)
			{
				mainMatrix.matrix[i-1,j-1] = 0;
			}
		}
		mainMatrix.matrix[0,1] = 1;
		mainMatrix.matrix[0,2] = 1;
		mainMatrix.matrix[0,0] = 1;
		mainMatrix.matrix[1,0] = 1;
		mainMatrix.matrix[1,2] = 1;
		mainMatrix.matrix[2,2] = 1;
		mainMatrix.matrix[3,2] = 1;
		mainMatrix.matrix[1,3] = 1;
		mainMatrix.matrix[2,3] = 1;
		mainMatrix.matrix[3,3] = 1;
	}

	/// <summary>
	/// Meant to be called every frame: during a match scene it adds the frame time to the total and
	/// to the clock of the side whose turn it is.
	/// </summary>
	public static void addThinkTime()
	{
		if(currentSceneState == sceneState.localPVE || 
		   currentSceneState == sceneState.localPVP || 
		   currentSceneState == sceneState.lanGame ||
		   currentSceneState == sceneState.localCVC)
		{
			totalThinkTime += Time.deltaTime;
			
			if(isPlayer1Turn)
			{
				blackThinkTime+=Time.deltaTime;
			}else{
				whiteThinkTime+=Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// Coroutine: it clears the start flag first so it is not started twice, shows the think face,
	/// and waits currentAIThinkCD seconds. It then stores the AI move in lc1; a LAN game moves only
	/// once hasSync is set and consumes it.
	/// </summary>
	public static IEnumerator checkAICD(){
		prepareToStartAICoroutine = false;
		CurrentAIEmotion = robotGeneralEmotion.think;
		yield return new WaitForSeconds(currentAIThinkCD);
		if(CurrentMatchType == GameMatchType.PVE)
		{
			lc1 = AITurn();
		}else if(CurrentMatchType == GameMatchType.lan && hasSync){
			lc1 = AITurn();
			hasSync= false;
		}else if(CurrentMatchType == GameMatchType.CVC){
			lc1 = AITurn();
		}

	}

	/// <summary>
	/// Picks the AI's move strategy: strive when the AI has been hit by a skill, micro or macro
	/// when checkNewSkill returns candidates, and otherwise strive after growing a skill.
	/// </summary>
	public static lineCord AITurn()
	{
		if(AIBank.AI[AvatarBank.faceId-1].checkIsBeenSkilled(mainMatrix))
		{
			hasConfidenceToLose = true;
			return AITurnStriveAction();
		}
		List<CordWithOrderValue> tempCWOVList = MyMathf.checkNewSkill(mainMatrix);
		if(tempCWOVList.Count > 0)
		{
			return AITurnMicroAction(tempCWOVList);
		}

		// Growth adds 50 per turn, and any overflow past 100 carries over; e.g. 50 becomes 100,
		// drops to 0, and a skill is added.
		AIBank.AI[AvatarBank.faceId-1].growthPct += 50;
		Debug.Log(AIBank.AI[AvatarBank.faceId-1].growthPct);
		if(AIBank.AI[AvatarBank.faceId-1].growthPct >= 100)// 增长满100开始循环
		{
			AIBank.AI[AvatarBank.faceId-1].growthPct -= 100;//超出部分留作下一次的growthPct
			AIBank.AI[AvatarBank.faceId-1].addSkill(mainMatrix);
		}
		return AITurnStriveAction();
	}

	/// <summary>
	/// Plays the skill move when tryUseSkill returns one; otherwise it falls back to a random
	/// candidate. Both branches in the confidence check end with the seeWin face.
	/// </summary>
	public static lineCord AITurnMicroAction(List<CordWithOrderValue> CWOVList)
	{
		lineCord tempLc = AIBank.AI[AvatarBank.faceId-1].tryUseSkill();

		// A zero in any coordinate means no skill move, since valid coordinates start at 1.
		if(tempLc.x1 > 0 && tempLc.y1 > 0 && tempLc.x2 > 0 && tempLc.y2 >0)
		{
			currentStartCord = new Vector2(tempLc.x1,tempLc.y1);
			currentEndCord = new Vector2(tempLc.x2,tempLc.y2);
			if(hasConfidenceToWin)
			{
				CurrentAIEmotion = robotGeneralEmotion.seeWin;
			}else{
				hasConfidenceToWin = true;
				CurrentAIEmotion = robotGeneralEmotion.seeWin;
			}
			return checkStep();
		}else{
			return AITurnMacroAction(CWOVList);
		}
	}

	public static lineCord AITurnMacroAction(List<CordWithOrderValue> CWOVList)
	{
		CurrentAIEmotion = robotGeneralEmotion.wait;
		// The integer Range excludes Count, so the index is always valid; AITurn calls this only
		// with a non-empty list.
		int tempIndex = UnityEngine.Random.Range(0,CWOVList.Count);
		currentStartCord = new Vector2(CWOVList[tempIndex].lc.x1,CWOVList[tempIndex].lc.y1);
		currentEndCord = new Vector2(CWOVList[tempIndex].lc.x2,CWOVList[tempIndex].lc.y2);
		return checkStep();
	}

	/// <summary>
	/// Removes a single piece by setting both ends to the same occupied cell.
	/// </summary>
	public static lineCord AITurnStriveAction()
	{
		CurrentAIEmotion = robotGeneralEmotion.seeLose;
		for(int x=1;x<=currentBoardSize;x++)
		{
			for(int y=1;y<=currentBoardSize;y++)
			{
				if(mainMatrix.matrix[x-1,y-1] > 0)
				{
					currentStartCord = new Vector2(x,y);
					currentEndCord = new Vector2(x,y);
					// The break leaves only the inner loop, so the scan keeps going and ends on
					// the lowest-y piece in the highest x column that has one.
					break;
				}
			}
		}
		return checkStep();
	}
	//------------------------------------------------
	public static lineCord checkStep()
	{
		// Applies the move held in currentStartCord and currentEndCord. A rejected move shows an
		// error bullet and AI line, plays sound 2, and returns an all-zero lineCord without
		// changing the board or turn. An accepted move returns its trimmed ends plus checkWinner's
		// result.
		string tempStr = string.Empty;
		int x1,x2,y1,y2,temp;
		int tempCounter = 0;
		int whiteFixCounter = 0;

		// The coordinates are stored as floats and rounded here, so values such as 2.9999 still
		// map to cell 3.
		x1 = Mathf.RoundToInt(currentStartCord.x);
		x2 = Mathf.RoundToInt(currentEndCord.x);
		y1 = Mathf.RoundToInt(currentStartCord.y);
		y2 = Mathf.RoundToInt(currentEndCord.y);

		if(x1 == 0 || x2 == 0 || y1 == 0 || y2 == 0)
		{
			tempStr = SentenceBank.pack.sentences["msg_error_atLeastOne"].ToString(); 
			AIWords = SentenceBank.pack.sentences[AvatarBank.CurrentSkinWordsKeyPre+"_error_atLeastOne"].ToString();
			textBulletList.Add(new TextBullet(tempStr,getBulletTextRect(tempStr.Length),Color.black,80));
			playSound(2);
			return new lineCord(0,0,0,0,0); 
		}
		
		// The selection is cleared only once both ends are set; a missing end leaves the start
		// point chosen.
		startPointChoosed = false;

		if( x1 != x2 && y1 != y2 ) // diff line
		{
			tempStr = SentenceBank.pack.sentences["msg_error_sameLine"].ToString();
			AIWords = SentenceBank.pack.sentences[AvatarBank.CurrentSkinWordsKeyPre+"_error_sameLine"].ToString();
			textBulletList.Add(new TextBullet(tempStr,getBulletTextRect(tempStr.Length),Color.black,80));
			playSound(2);
			return new lineCord(0,0,0,0,0);
		}

		// A single cell is a valid move only when it holds a piece.
		if( x1 == x2 && y1 == y2 ) // dot
		{
			if(mainMatrix.matrix[x1-1,y1-1] >0)
			{
				mainMatrix.matrix[x1-1,y1-1] = 0;
				isPlayer1Turn = !isPlayer1Turn;
				return new lineCord(x1,y1,x2,y2,checkWinner());
			}else{
				tempStr = SentenceBank.pack.sentences["msg_error_atLeastOne"].ToString(); 
				AIWords = SentenceBank.pack.sentences[AvatarBank.CurrentSkinWordsKeyPre+"_error_atLeastOne"].ToString();
				textBulletList.Add(new TextBullet(tempStr,getBulletTextRect(tempStr.Length),Color.black,80));
				playSound(2);
				return new lineCord(0,0,0,0,0);
			}
		}
		
		// Same y means a horizontal move along x; the ends are swapped so the loops below can run
		// from x1 up to x2.
		if(y1 == y2) // horizontal
		{
			if(x1 >= x2)
			{
				temp = x1;
				x1 = x2;
				x2 = temp;
			}
			
			tempCounter = 0;
			for(int i=x1;i<=x2;i++)
			{
				if(mainMatrix.matrix[i-1,y1-1]>0)
				{
					tempCounter ++;
				}
			}
			// A segment with no pieces at all is rejected with the same message as an empty cell.
			if(tempCounter == 0)
			{
				tempStr = SentenceBank.pack.sentences["msg_error_atLeastOne"].ToString(); 
				AIWords = SentenceBank.pack.sentences[AvatarBank.CurrentSkinWordsKeyPre+"_error_atLeastOne"].ToString();
				textBulletList.Add(new TextBullet(tempStr,getBulletTextRect(tempStr.Length),Color.black,80));
				playSound(2);
				return new lineCord(0,0,0,0,0);
			}
			
			// Empty cells are trimmed from both ends. For example, x = 2..6 holding 0,1,1,0,0
			// shrinks to 3..4 before the gap check.
			for(int i=x1;i<=x2;i++)
			{
				if(mainMatrix.matrix[i-1,y1-1] == 0)
				{
					x1 ++;
				}else{
					break;
				}
			}
			for(int i=x2;i>=x1;i--)
			{
				if(mainMatrix.matrix[i-1,y1-1] == 0)
				{
					x2 --;
				}else{
					break;
				}
			}
			
			
			// Any empty cell left between the trimmed ends means the pieces are not contiguous, so
			// the move is refused as a split line. For example, 1,0,1 is refused.
			whiteFixCounter = 0;
			for(int i=x1;i<=x2;i++)
			{
				if(mainMatrix.matrix[i-1,y1-1] == 0)
				{
					whiteFixCounter ++;
					break;
				}
			}
			if(whiteFixCounter > 0)
			{
				tempStr = SentenceBank.pack.sentences["msg_error_splitLine"].ToString();
				AIWords = SentenceBank.pack.sentences[AvatarBank.CurrentSkinWordsKeyPre+"_error_splitLine"].ToString();
				Debug.Log("x1="+x1+",y1="+y1+",x2="+x2+",y2="+y2);
				textBulletList.Add(new TextBullet(tempStr,getBulletTextRect(tempStr.Length),Color.black,80));
				playSound(2);
				return new lineCord(0,0,0,0,0);
			}else{

				// The whole trimmed span is cleared, and then the turn passes before checkWinner
				// runs.
				for(int i=x1;i<=x2;i++)
				{
					mainMatrix.matrix[i-1,y1-1] = 0;
				}
				isPlayer1Turn = !isPlayer1Turn;
				return new lineCord(x1,y1,x2,y2,checkWinner());
			}
		}else if(x1 == x2){
			
			// This branch mirrors the horizontal one, with y varying and x fixed.
			if(y1 >= y2)
			{
				temp = y1;
				y1 = y2;
				y2 = temp;
			}
			
			tempCounter = 0;
			for(int i=y1;i<=y2;i++)
			{
				if(mainMatrix.matrix[x1-1,i-1]>0)
				{
					tempCounter ++;
				}
			}
			if(tempCounter == 0)
			{
				tempStr = SentenceBank.pack.sentences["msg_error_atLeastOne"].ToString(); 
				AIWords = SentenceBank.pack.sentences[AvatarBank.CurrentSkinWordsKeyPre+"_error_atLeastOne"].ToString();
				textBulletList.Add(new TextBullet(tempStr,getBulletTextRect(tempStr.Length),Color.black,80));
				playSound(2);
				return new lineCord(0,0,0,0,0);
			}
			
			for(int i=y1;i<=y2;i++)
			{
				if(mainMatrix.matrix[x1-1,i-1] == 0)
				{
					y1 ++;
				}else{
					break;
				}
			}
			for(int i=y2;i>=y1;i--)
			{
				if(mainMatrix.matrix[x1-1,i-1] == 0)
				{
					y2 --;
				}else{
					break;
				}
			}
			
			
			whiteFixCounter = 0;
			for(int i=y1;i<=y2;i++)
			{
				if(mainMatrix.matrix[x1-1,i-1] == 0)
				{
					whiteFixCounter ++;
					break;
				}
			}
			if(whiteFixCounter > 0)
			{
				tempStr = SentenceBank.pack.sentences["msg_error_splitLine"].ToString();
				AIWords = SentenceBank.pack.sentences[AvatarBank.CurrentSkinWordsKeyPre+"_error_splitLine"].ToString();
				Debug.Log("x1="+x1+",y1="+y1+",x2="+x2+",y2="+y2);
				textBulletList.Add(new TextBullet(tempStr,getBulletTextRect(tempStr.Length),Color.black,80));
				playSound(2);
				return new lineCord(0,0,0,0,0);
			}else{
				
				
				for(int i=y1;i<=y2;i++)
				{
					mainMatrix.matrix[x1-1,i-1] = 0;
				}
				isPlayer1Turn = !isPlayer1Turn;
				return new lineCord(x1,y1,x2,y2,checkWinner());
			}
			
			
		}
		
		return new lineCord(0,0,0,0,0);
	}
	
	//------------------------------------------------
	public static int checkWinner()
	{
		// Runs after every accepted move, once the turn has already flipped, so isPlayer1Turn
		// names the side about to move. It counts the step, plays sound 3, and counts the
		// remaining pieces.
		stepCount ++;
		playSound(3);
		int onMatrixChessCount =0;
		int tempRet = 0;
		mainMatrix.regenerateChildMatrixTotal();

		for(int i=1;i<=currentBoardSize;i++)
		{
			for(int j=1;j<=currentBoardSize;j++)
			{
				if(mainMatrix.matrix[i-1,j-1]>0)
				{
					onMatrixChessCount++;
				}
			}
		}
		
		// Leaving exactly one piece wins for the side that just moved, and taking the last piece
		// loses. So with one piece left and player 1 to move, player 2 wins; with none left,
		// player 1 wins. Winner ids are 1 for black and 2 for white.
		if(onMatrixChessCount == 1)
		{
			if(isPlayer1Turn)
			{
				winner = 2;
				tempRet=2;
			}else{
				winner = 1;
				tempRet=1;
			}
			hasDecidedTheWinner = true;
			if(CurrentMatchType != GameMatchType.lan) currentSceneState = sceneState.finalConclusion;
		}else if(onMatrixChessCount == 0){
			if(isPlayer1Turn)
			{
				winner = 1;
				tempRet=1;
			}else{
				winner = 2;
				tempRet=2;
			}
			hasDecidedTheWinner = true;
			if(CurrentMatchType != GameMatchType.lan) currentSceneState = sceneState.finalConclusion;
		}else{
			
			// When the game goes on, the AI is scheduled on player 2's turn in PVE and LAN, and
			// after every move in CVC.
			if(CurrentMatchType == GameMatchType.PVE)
			{
				if(!isPlayer1Turn)
				{
					currentAIThinkCD = AIThinkCDTime;
					prepareToStartAICoroutine = true;
				}else{
				}
			}else if(CurrentMatchType == GameMatchType.CVC){
				currentAIThinkCD = AIThinkCDTime * AISelfCDMultiple;
				prepareToStartAICoroutine = true;
			}else if(CurrentMatchType == GameMatchType.lan){
				if(!isPlayer1Turn)
				{
					currentAIThinkCD = AIThinkCDTime;
					prepareToStartAICoroutine = true;
				}
			}

			tempRet=0;
		}

		// In PVE a winner of 1 means the AI lost; the LAN mapping is reversed.
		if(tempRet>0)
		{
			if(CurrentMatchType == GameMatchType.PVE)
			{
				if(tempRet == 1)
				{
					CurrentAIEmotion = robotGeneralEmotion.lose;
				}else if(tempRet == 2)
				{
					CurrentAIEmotion = robotGeneralEmotion.win;			
				}
			}else if(CurrentMatchType == GameMatchType.lan){
				if(tempRet == 1)
				{
					CurrentAIEmotion = robotGeneralEmotion.win;
				}else if(tempRet == 2)
				{
					CurrentAIEmotion = robotGeneralEmotion.lose;			
				}			
			}
			// Self-play restarts itself until selfTempCount reaches maxTempCount.
			if(CurrentMatchType == GameMatchType.CVC && selfTempCount < maxTempCount)
			{
				selfTempCount++;
				startCVC();
			}
		}

		return tempRet;
	}

	//----------------------------------------------------------------------\\
	public static Rect getBulletTextRect(int strlength)
	{
		// Bullets start off-screen to the right: x = 1280 + 40 per queued bullet, plus 800 for
		// every full 20. For example, 25 queued bullets give 1280 + 1000 + 800 = 3080. The row
		// comes from the last bullet's uid modulo 20 times 36, and the width is 24 per character.
		if(textBulletList.Count == 0)
		{
			currentTextBulletUid = 1;
			return new Rect(1280+40*textBulletList.Count+Mathf.FloorToInt(textBulletList.Count/20)*800,0,textBulletSize*strlength,textBulletSize);

		}else{
			return new Rect(1280+40*textBulletList.Count+Mathf.FloorToInt(textBulletList.Count/20)*800,36*(textBulletList[textBulletList.Count-1].uid%20),textBulletSize*strlength,textBulletSize);

		}
	}
	//----------------------------------------------------------------------\\

	//--------------------------------------------------------------------------\\
	public static void printErrorInfoBullet(string str1)
	{
		playSound(2);
		textBulletList.Add(new TextBullet(str1,getBulletTextRect(str1.Length),Color.black,80));
	}

	//--------------------------------------------------------------------------\\
	public static void updataCrossLineOnServer(int x1,int y1,int x2,int y2)
	{
		// Clears a span with no validation, turn change or winner check. The loops need x1 <= x2
		// or y1 <= y2, and if neither coordinate matches, nothing is cleared.
		if(y1 == y2) // horizontal
		{
			for(int i=x1;i<=x2;i++)
			{
				mainMatrix.matrix[i-1,y1-1] = 0;
			}
		}else if(x1 == x2){ // vertical
			for(int i=y1;i<=y2;i++)
			{
				mainMatrix.matrix[x1-1,i-1] = 0;
			}
		}else{
			//do nothing
		}
		mainMatrix.regenerateChildMatrixTotal();
		playSound(3);
	}

	//-------------------------------- local data save -----------------------------------\\
	public static void saveCurrentChoose()
	{
		// Persists the current face and chess choice to PlayerPrefs so loadCurrentChoose can
		// restore them.
		PlayerPrefs.SetInt("_currentFaceId",AvatarBank.faceId);
		PlayerPrefs.SetInt("_currentChessId",AvatarBank.chessId);
	}
	
	public static void loadCurrentChoose()
	{
		// Missing keys leave the current ids unchanged, and a stored 0 becomes 1. Any exception is
		// swallowed.
		try{
			if(PlayerPrefs.HasKey("_currentFaceId")){
				AvatarBank.faceId	= PlayerPrefs.GetInt("_currentFaceId");
				if(AvatarBank.faceId == 0)
				{
					AvatarBank.faceId = 1;
				}
			}
			
			if(PlayerPrefs.HasKey("_currentChessId")){
				AvatarBank.chessId	= PlayerPrefs.GetInt("_currentChessId");
				if(AvatarBank.chessId == 0)
				{
					AvatarBank.chessId = 1;
				}
			}
		}catch{}
	}

	//----------------------------------    NetWork Params     -----------------------------------------\\
	public static string strToSend = string.Empty;
	public static float sendStrCD = 0f;

	public static string superBigStr = string.Empty;
	public static int receiveStrCount = 0;
	public static bool isBigStrReceiveStart = false;
	public static bool isReceiveCount = false;
	public static bool isBigStrReceiveEnd = false;

	public static bool isBigStrBroadcastStart = false;
	public static bool isBroadcastCount = false;
	public static int currentBroadcastStrPhaseId = 0;
	public static bool isBigStrBroadcastEnd = false;

	public const int maxPhaseSize = 2048;

	public static List<string> receivedBigStrList = new List<string>();

	public static string receivedBigStrTotal = string.Empty;

	public static bool isGuestPlayer = false;	
	public static bool isHostPlayer = false;
	/// <summary>
	/// Holds the most recent AI move returned by checkAICD, or zeros when no move was accepted;
	/// startLanGame resets it.
	/// </summary>
	public static lineCord lc1 = new lineCord(0,0,0,0,0);
	public static bool hasCalledCmd = false;
	public static int lanRoleType = 0;
	public static int clientGetStartAction = 0;
	public static bool prepareToStopClient = false;
	public static bool hasSync = false;
}

/// <summary>
/// Opponent profile for LAN play; resetEnemyInfo zeroes every field except emotion and aiWords.
/// </summary>
public struct enemyInfo
{
	public int bundleVersion;
	public int lanRoleType;
	public int level;
	public int cp;
	public int rank;
	public string name;
	public int faceId;

	public robotEmotion emotion;
	public string aiWords;

	public enemyInfo(int _bundleVersion,int _lanRoleType,int _level,int _cp,int _rank,string _name,int _faceId,robotEmotion emotion1,string aiWords1){
		bundleVersion=_bundleVersion;
		lanRoleType=_lanRoleType;
		level=_level;
		cp=_cp;
		rank=_rank;
		name=_name;
		faceId=_faceId;
		emotion=emotion1;
		aiWords=aiWords1;
	}

	/// <summary>
	/// Builds a short-tag string of the seven identity fields in fixed order, leaving out emotion
	/// and aiWords.
	/// </summary>
	public string GetXMLString
	{
		get{
			string returnStr = "<eI>";
			returnStr+="<v>"+bundleVersion+"</v>";
			returnStr+="<t>"+lanRoleType+"</t>";
			returnStr+="<l>"+level+"</l>";
			returnStr+="<c>"+cp+"</c>";
			returnStr+="<r>"+rank+"</r>";
			returnStr+="<n>"+name+"</n>";
			returnStr+="<f>"+faceId+"</f>";
			returnStr+="</eI>";
			return returnStr;
		}
	}
}
