/// <summary>
/// Names shared across the game. sceneState is the screen being shown and is set by LanManager
/// among others. robotGeneralEmotion is the robot's mood for a situation. lineCord is a line
/// between two end cells plus a winner field, which moves built by crossLine set to 0.
/// </summary>
public enum sceneState {
	loadingInOpen, firstOpenGame_Name, firstOpenGame_Avatar, mainTitle, battleMenu, robotHome, shop_Hero, mission, help, authorInfo, setting,
	localPVP, localPVE, localCVC, finalConclusion, robotFinalFeelingWords, playerRunAway,
	lanGamePrepare, lanGameWaiting, gameRoom, lanGame, lostConnection
}

public enum languageType { chinese }

public enum GameMatchType { PVP, PVE, CVC, lan }

// in the order of the face textures: faceTexList[(faceId-1)*7 + emotion]
public enum robotEmotion { normal, smile, think, nervous, sad, laugh, angry }

public enum robotGeneralEmotion {
	opening, think, wait, seeWin, seeLose, lose, win, faceTouched, netLost, humanLeaveNormal, humanLeaveBeforeLose, humanLeaveBeforeWin
}

public struct lineCord
{
	/// <summary>
	/// In moves from getLines, x1&lt;=x2 and y1&lt;=y2 with one pair equal, so a move crosses
	/// (x2-x1)+(y2-y1)+1 cells; (2,3)-(4,3) crosses 3.
	/// </summary>
	public int x1;
	public int y1;
	public int x2;
	public int y2;
	public int winner;

	public lineCord(int _x1,int _y1,int _x2,int _y2,int _winner){
		x1=_x1;
		y1=_y1;
		x2=_x2;
		y2=_y2;
		winner=_winner;
	}
}

public struct startEndCord
{
	public int start;
	public int end;
}
