/*
 * Button handlers that drive GameStatus. exit picks the next scene state from the current one and
 * saves AI or collection data where needed; the other handlers start an AI-first game, switch hero
 * or open the shop. AI thinking runs as a coroutine from GameStatus.checkAICD, restarted so that
 * at most one runs at a time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
public class BtnManager : MonoBehaviour {

	// Update is called once per frame
	void Update () {

	}
	public void exit(){
		switch(GameStatus.currentSceneState){
		case sceneState.localPVP:
			GameStatus.currentSceneState=sceneState.battleMenu;
			break;
		case sceneState.localPVE:
			// Leaving an undecided PVE game counts as running away. The AI's reaction depends on
			// the confidence flags, with hasConfidenceToWin checked first.
			if(!GameStatus.hasDecidedTheWinner){
				GameStatus.currentSceneState=sceneState.playerRunAway;
				if(GameStatus.hasConfidenceToWin){
					GameStatus.CurrentAIEmotion=robotGeneralEmotion.humanLeaveBeforeLose;
				}else if(GameStatus.hasConfidenceToLose){
					GameStatus.CurrentAIEmotion=robotGeneralEmotion.humanLeaveBeforeWin;
				}else{
					GameStatus.CurrentAIEmotion=robotGeneralEmotion.humanLeaveNormal;
				}
			}else{
				GameStatus.currentSceneState=sceneState.battleMenu;
			}
			AIBank.saveAI(AvatarBank.faceId);
			break;
		case sceneState.localCVC:
			GameStatus.currentSceneState=sceneState.battleMenu;
			AIBank.saveAI(AvatarBank.faceId);
			break;
		case sceneState.lanGame:
			break;
		case sceneState.lanGamePrepare:
			GameStatus.currentSceneState=sceneState.battleMenu;
			break;
		// Unlock flags are saved on leaving the shop, before returning to robotHome.
		case sceneState.shop_Hero:
			AvatarBank.SaveCollectState();
			GameStatus.currentSceneState=sceneState.robotHome;
			break;
		default:
			break;
		}
	}
	public void confirmCross(){
		GameStatus.checkStep();
	}
	public void letAIFirst(){
		// Only allowed before any step has been played; the board is regenerated and the turn
		// handed to the AI.
		if(GameStatus.stepCount==0){
			GameStatus.mainMatrix.regenerateChildMatrixTotal();
			GameStatus.isPlayer1Turn=false;
			GameStatus.currentAIThinkCD=GameStatus.AIThinkCDTime;
			startAIThink();
		}
	}
	IEnumerator aiThink;
	public void startAIThink(){
		// Stopping the previous coroutine keeps two AI think loops from running at once.
		if(aiThink!=null) StopCoroutine(aiThink);
		aiThink=GameStatus.checkAICD ();
		StartCoroutine (aiThink);
	}
	public void changeHero(){
		// Toggles only between faces 1 and 2; any other faceId stays as it is, but its pack is
		// still reloaded.
		if (AvatarBank.faceId == 1) {
			AvatarBank.faceId = 2;
		} else if (AvatarBank.faceId == 2) {
			AvatarBank.faceId = 1;
		}
		GameStatus.saveCurrentChoose ();
		AIBank.loadAI (AvatarBank.faceId);
	}
	public void openTheShop(int shopType){
		// Only shop type 1 is handled; any other value leaves the scene unchanged.
		if(shopType == 1){
			GameStatus.currentSceneState=sceneState.shop_Hero;
		}
	}


}
