/*
 * Relays a two-player LAN match between the host, which runs the server, and the guest client. It
 * copies static GameStatus fields into SyncVars, which the server replicates to the guest, and the
 * guest calls Commands to write those SyncVars on the server. Each frame Update branches on
 * GameStatus.currentSceneState: in the waiting room the host's start or stop decision reaches the
 * guest, in the game room the two sides swap profiles, and in play and the conclusion line
 * coordinates, winners and emotion text cross over. Many fields use zero to mean nothing pending,
 * so the receiving side acts once and then resets the value.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class NetPublicStatus : NetworkBehaviour
{
	//For transferring in-game info
	[SyncVar] public int x1;
	/// <summary>
	/// With x1, these are the endpoints of the last line drawn; x1 above zero marks a move the
	/// receiver has not applied yet. The winner field, when above zero, is the winner as the sender
	/// sees it.
	/// </summary>
	[SyncVar] public int y1;
	[SyncVar] public int x2;
	[SyncVar] public int y2;
	[SyncVar] public int winner;
	/// <summary>
	/// Says whose move is in the coordinates: 2 after the host writes one for the guest, 1 after
	/// the guest uploads one through CmdUploadValue.
	/// </summary>
	[SyncVar] public int currentPlayer = 1;
	/// <summary>
	/// Host profile fields; the guest treats bundleVersion above zero as the sign that they have
	/// arrived.
	/// </summary>
	[SyncVar] public int bundleVersion;
	[SyncVar] public int lanRoleType;
	[SyncVar] public int level;
	[SyncVar] public int cp;
	[SyncVar] public int rank;
	[SyncVar] public string AIName = string.Empty;
	[SyncVar] public int faceId;
	/// <summary>
	/// Host's decision for the waiting guest: 1 starts the game, 2 stops the client, 0 means none
	/// yet.
	/// </summary>
	[SyncVar] public int clientGetStartAction;
	/// <summary>
	/// Emotions travel as the enum value plus one so that zero can mean no new message; enum value
	/// 0 is sent as 1 and read back as 1 - 1 = 0.
	/// </summary>
	[SyncVar] public int guestEmotion;
	[SyncVar] public string guestWords= string.Empty;
	[SyncVar] public int hostEmotion;
	[SyncVar] public string hostWords = string.Empty;
	/// <summary>
	/// Guest profile filled by CmdUploadGuestInfo; guestFaceId stays 0 until the upload arrives,
	/// and the host waits on that.
	/// </summary>
	[SyncVar] public int guestLevel;
	[SyncVar] public int guestCp;
	[SyncVar] public int guestRank;
	[SyncVar] public string guestName = string.Empty;
	[SyncVar] public int guestFaceId;

	/// <summary>
	/// Black 32-point text with no background, set up in Start.
	/// </summary>
	public GUIStyle font1 = new GUIStyle();

	void Start()
	{
		font1.normal.background = null;   //这是设置背景填充的
		font1.normal.textColor = new Color(0,0,0);   //设置字体颜色的
		font1.fontSize = 32;
	}

	void Update()
	{
		switch (GameStatus.currentSceneState)
		{
			case sceneState.lanGameWaiting:
				// The host publishes the static start flag in the SyncVar and zeroes the static
				// one so the same decision is copied once.
				if (GameStatus.isHostPlayer)
				{
					if (GameStatus.clientGetStartAction == 1)
					{
						GameStatus.clientGetStartAction = 0;
						clientGetStartAction = 1;
					}

					else if (GameStatus.clientGetStartAction == 2)
					{
						GameStatus.clientGetStartAction = 0;
						clientGetStartAction = 2;
					}
				}

				else if (GameStatus.isGuestPlayer)
				{
					if (clientGetStartAction == 1)
					{
						// faceId is one-based, so faceId 1 reads AIBank.AI[0]. This runs on the
						// server and fills the guest SyncVars that the host reads in the game
						// room.
						CmdUploadGuestInfo(AIBank.AI [AvatarBank.faceId - 1].Level, AIBank.AI [AvatarBank.faceId - 1].ChessPoint, AIBank.AI [AvatarBank.faceId - 1].Rank, SentenceBank.pack.sentences[AvatarBank.CurrentSkinNameKey].ToString(), AvatarBank.faceId);
						GameStatus.prepareLanGame();
					}

					else if (clientGetStartAction == 2)
					{
						GameStatus.prepareToStopClient = true;
					}
				}
				break;

				
			case sceneState.gameRoom:
				if (GameStatus.isGuestPlayer)
				{
					//If client got the host info
					print("is in game room client");
					if (bundleVersion > 0)
					{
						GameStatus.currentEnemyInfo = new enemyInfo (bundleVersion, lanRoleType, level, cp, rank, AIName, faceId, GameStatus.currentAIEmotion, GameStatus.AIWords);
						GameStatus.startLanGame();
						// Only the local copy changes, because SyncVar writes made on a client are
						// not sent to the server; this keeps the profile from being applied again
						// next frame.
						bundleVersion = 0;
						print("is start langame");
					}
				} 

				else if (GameStatus.isHostPlayer)
				{
					//If host got client's info
					GameStatus.clientGetStartAction = 0; //Reset clientGetStartAction
					// The start signal is held at 1 for as long as the host stays in the game
					// room.
					clientGetStartAction = 1;
					// Guest profile not uploaded yet; checked again on the next frame.
					if (guestFaceId == 0) break;
					// The guest becomes the host's enemy with role type 2, while the host's own
					// profile is published below with role type 1.
					GameStatus.currentEnemyInfo = new enemyInfo (GameStatus.currentBundleVersion, 2, guestLevel, guestCp, guestRank, guestName, guestFaceId, robotEmotion.normal, string.Empty);
					bundleVersion = GameStatus.currentBundleVersion;
					lanRoleType = 1;
					level = AIBank.AI [AvatarBank.faceId - 1].Level;
					cp = AIBank.AI [AvatarBank.faceId - 1].ChessPoint;
					rank = AIBank.AI [AvatarBank.faceId - 1].Rank;
					AIName = SentenceBank.pack.sentences[AvatarBank.CurrentSkinNameKey].ToString();
					faceId= AvatarBank.faceId;

					GameStatus.startLanGame();
					// The host takes the first turn.
					GameStatus.isPlayer1Turn = true;
					GameStatus.hasSync = true;
					startAIThink();
				}
				break;


			case sceneState.lanGame:
				if (GameStatus.isHostPlayer)
				{
					if (guestEmotion > 0)
					{
						GameStatus.currentEnemyInfo.emotion = (robotEmotion)(guestEmotion-1); 
						GameStatus.currentEnemyInfo.aiWords = guestWords;

						guestEmotion = 0;
						guestWords = string.Empty;
						GameStatus.emotionUIChanged = true;
					}
				} 

				else if (GameStatus.isGuestPlayer)
				{
					if (hostEmotion > 0)
					{
						GameStatus.currentEnemyInfo.emotion = (robotEmotion)(hostEmotion-1); 
						GameStatus.currentEnemyInfo.aiWords = hostWords;

						// The guest asks the server to clear hostEmotion, since its own writes to
						// that SyncVar would stay local.
						CmdClearAIWords();
						GameStatus.emotionUIChanged = true;
						}
				}


				
				if (x1 > 0)
				{
					// Host side: a move uploaded by the guest, which CmdUploadValue marks with
					// currentPlayer 1.
					if (NetworkServer.active && currentPlayer == 1)
					{  
						GameStatus.isPlayer1Turn = true;
						GameStatus.updataCrossLineOnServer (x1, y1, x2, y2);
						x1 = 0;
						y1 = 0;
						x2 = 0;
						y2 = 0;
						if (winner > 0)
						{
							GameStatus.hasDecidedTheWinner = true;
							// winner is stored from the sender's side, so 3 - winner swaps it: a
							// guest-reported 1 becomes 2 here, and 2 becomes 1.
							GameStatus.winner = 3-winner;
							winner = 0;
							GameStatus.currentSceneState = sceneState.finalConclusion;

							// A result of 1 adds to the score of the player's own entry in AIBank
							// and 2 takes from it, both weighted by the opponent's rank.
							if (GameStatus.winner == 1)
							{
								GameStatus.CurrentAIEmotion = robotGeneralEmotion.win;
								AIBank.AI [AvatarBank.faceId - 1].addScore(GameStatus.currentEnemyInfo.rank);
							}

							else if (GameStatus.winner == 2)
							{
								GameStatus.CurrentAIEmotion = robotGeneralEmotion.lose;
								AIBank.AI [AvatarBank.faceId - 1].lostScore(GameStatus.currentEnemyInfo.rank);
							}

						if (GameStatus.aiWordsChanged)
						{
							GameStatus.aiWordsChanged = false;
							hostEmotion = (int)GameStatus.currentAIEmotion+1;
							hostWords = GameStatus.AIWords;
						}
						} 

						else 
						{
							GameStatus.hasSync = true;
							startAIThink();
						}
					} 

					else if (NetworkClient.active && !NetworkServer.active && currentPlayer == 2 && !GameStatus.hasCalledCmd)
					{
						// Guest side: hasCalledCmd stops the same host move being applied again
						// while CmdClearValue is on its way; it is set back to false when the
						// guest uploads its own move.
						GameStatus.isPlayer1Turn = true;
						GameStatus.updataCrossLineOnServer(x1, y1, x2, y2);
						if (winner > 0)
						{
							GameStatus.hasDecidedTheWinner = true;
							GameStatus.winner = 3-winner;
							GameStatus.currentSceneState = sceneState.finalConclusion;

						if (GameStatus.winner == 1)
						{
							GameStatus.CurrentAIEmotion = robotGeneralEmotion.win;
							AIBank.AI [AvatarBank.faceId - 1].addScore(GameStatus.currentEnemyInfo.rank);
						}

						else if (GameStatus.winner == 2)
						{
							GameStatus.CurrentAIEmotion = robotGeneralEmotion.lose;
							AIBank.AI [AvatarBank.faceId - 1].lostScore(GameStatus.currentEnemyInfo.rank);
						}

						if (GameStatus.aiWordsChanged)
						{
							GameStatus.aiWordsChanged = false;
							CmdUploadAIWords((int)GameStatus.currentAIEmotion+1, GameStatus.AIWords);
						}
						} 

						else 
						{
							// Clearing on the server keeps the host's next check of x1 from seeing
							// a stale move.
							CmdClearValue();
							GameStatus.hasCalledCmd = true;
							GameStatus.hasSync = true;
							startAIThink();
						}
					}
				}

				GameStatus.addThinkTime();
				if (GameStatus.isGuestPlayer)
				{
					// lc1 holds the move made on this machine; x1 above zero means one is waiting
					// to be sent.
					if (GameStatus.lc1.x1 > 0)
					{
						if (GameStatus.lc1.winner > 0)
						{
							GameStatus.currentSceneState = sceneState.finalConclusion;
							if (GameStatus.lc1.winner == 1)
							{
								GameStatus.CurrentAIEmotion = robotGeneralEmotion.win;
								AIBank.AI [AvatarBank.faceId - 1].addScore(GameStatus.currentEnemyInfo.rank);
							}

							else if (GameStatus.lc1.winner == 2)
							{
								GameStatus.CurrentAIEmotion = robotGeneralEmotion.lose;
								AIBank.AI [AvatarBank.faceId - 1].lostScore(GameStatus.currentEnemyInfo.rank);
							}
						}
						// Sends the winner unchanged; the host flips it with 3 - winner when it
						// applies the move.
						CmdUploadValue(GameStatus.lc1.x1, GameStatus.lc1.y1, GameStatus.lc1.x2, GameStatus.lc1.y2, GameStatus.lc1.winner);
						GameStatus.hasCalledCmd = false;
						// Zeroing lc1 makes sure each local move is sent only once.
						GameStatus.lc1 = new lineCord(0,0,0,0,0);
					}

					

					if (GameStatus.aiWordsChanged)
					{
						GameStatus.aiWordsChanged = false;
						CmdUploadAIWords((int)GameStatus.currentAIEmotion+1, GameStatus.AIWords);
					}
				} 

				else
				{
					// Host side: its move goes straight into the SyncVars, and currentPlayer 2
					// tells the guest it is the one to apply it.
					if (GameStatus.lc1.x1 > 0)
					{
						if (GameStatus.lc1.winner > 0)
						{
							GameStatus.currentSceneState = sceneState.finalConclusion;
							if (GameStatus.lc1.winner == 1)
							{
								GameStatus.CurrentAIEmotion = robotGeneralEmotion.win;
								AIBank.AI [AvatarBank.faceId - 1].addScore(GameStatus.currentEnemyInfo.rank);
							}

							else if (GameStatus.lc1.winner == 2)
							{
								GameStatus.CurrentAIEmotion = robotGeneralEmotion.lose;
								AIBank.AI [AvatarBank.faceId - 1].lostScore(GameStatus.currentEnemyInfo.rank);
							}
						}
							x1 = GameStatus.lc1.x1;
							y1 = GameStatus.lc1.y1;
							x2 = GameStatus.lc1.x2;
							y2 = GameStatus.lc1.y2;
							winner = GameStatus.lc1.winner;
							GameStatus.lc1 = new lineCord(0,0,0,0,0);
							currentPlayer = 2;
					} 

					

					if (GameStatus.aiWordsChanged)
					{
						GameStatus.aiWordsChanged = false;
						hostEmotion = (int)GameStatus.currentAIEmotion+1;
						hostWords = GameStatus.AIWords;
					}
				}
				break;


			// After the game ends, emotion text is still relayed both ways and a last local move
			// is still sent, but nothing here scores it.
			case sceneState.finalConclusion:
				if (GameStatus.isHostPlayer)
				{
					if (guestEmotion > 0)
					{
						GameStatus.currentEnemyInfo.emotion = (robotEmotion)(guestEmotion-1); 
						GameStatus.currentEnemyInfo.aiWords = guestWords;

						guestEmotion = 0;
						guestWords = string.Empty;
						GameStatus.emotionUIChanged = true;
					}
				} 

				else if (GameStatus.isGuestPlayer)
				{
					if (hostEmotion > 0)
					{
						GameStatus.currentEnemyInfo.emotion = (robotEmotion)(hostEmotion-1); 
						GameStatus.currentEnemyInfo.aiWords = hostWords;

						CmdClearAIWords();
						GameStatus.emotionUIChanged = true;
					}
				}
				
				if (GameStatus.isGuestPlayer)
				{
					if (GameStatus.lc1.x1 > 0)
					{
						CmdUploadValue(GameStatus.lc1.x1, GameStatus.lc1.y1, GameStatus.lc1.x2, GameStatus.lc1.y2, GameStatus.lc1.winner);
						GameStatus.hasCalledCmd = false;
						GameStatus.lc1 = new lineCord(0,0,0,0,0);
					}

					

					if (GameStatus.aiWordsChanged)
					{
						GameStatus.aiWordsChanged = false;
						CmdUploadAIWords((int)GameStatus.currentAIEmotion+1, GameStatus.AIWords);
					}
				} 

				else
				{
					if (GameStatus.lc1.x1 > 0)
					{
							x1 = GameStatus.lc1.x1;
							y1 = GameStatus.lc1.y1;
							x2 = GameStatus.lc1.x2;
							y2 = GameStatus.lc1.y2;
							winner = GameStatus.lc1.winner;
							GameStatus.lc1 = new lineCord(0,0,0,0,0);
							currentPlayer = 2;
					} 

					

					if (GameStatus.aiWordsChanged)
					{
						GameStatus.aiWordsChanged = false;
						hostEmotion = (int)GameStatus.currentAIEmotion+1;
						hostWords = GameStatus.AIWords;
					}
				}
				break;


			default:
				break;
		}

		if (NetworkServer.active || NetworkClient.active)
		{
			
		}

		else
		{
			// Once neither the server nor a client is running, the object removes itself.
			Destroy (gameObject);
		}

	}

	/// <summary>
	/// The running think coroutine, kept so that a new call can stop it first.
	/// </summary>
	IEnumerator aiThink;
	public void startAIThink ()
	{
		// Stopping the earlier coroutine keeps at most one think timer running at a time.
		if (aiThink != null) StopCoroutine (aiThink);
		aiThink = GameStatus.checkAICD();
		StartCoroutine (aiThink);
	}

	void OnGUI()
	{
	}

	/// <summary>
	/// Runs on the server for the guest's move; currentPlayer 1 tells the host that the coordinates
	/// come from the guest.
	/// </summary>
	[Command]
	public void CmdUploadValue (int _x1, int _y1, int _x2, int _y2, int _winner)
		{
			x1 = _x1;
			y1 = _y1;
			x2 = _x2;
			y2 = _y2;
			winner = _winner;
			currentPlayer = 1;
		}

	/// <summary>
	/// Zeroes the move fields on the server so that every copy sees no pending move.
	/// </summary>
	[Command]
	public void CmdClearValue ()
	{
		x1 = 0;
		y1 = 0;
		x2 = 0;
		y2 = 0;
		winner = 0;
	}

	/// <summary>
	/// Carries the guest's emotion (already plus one) and words to the host through the guest
	/// SyncVars.
	/// </summary>
	[Command]
	public void CmdUploadAIWords (int emotion1, string enemyWords1)
	{
		guestEmotion = emotion1;
		guestWords = enemyWords1;
	}

	/// <summary>
	/// Publishes the guest's profile; faceId1 is at least 1, so guestFaceId turning nonzero lets
	/// the host continue.
	/// </summary>
	[Command]
	public void CmdUploadGuestInfo (int level1, int cp1, int rank1, string name1, int faceId1)
	{
		guestLevel = level1;
		guestCp = cp1;
		guestRank = rank1;
		guestName = name1;
		guestFaceId = faceId1;
	}

	/// <summary>
	/// Lets the guest reset the host's emotion message after showing it, so it is not applied
	/// twice.
	/// </summary>
	[Command]
	public void CmdClearAIWords ()
	{
		hostEmotion = 0;
		hostWords = string.Empty;
	}
}
