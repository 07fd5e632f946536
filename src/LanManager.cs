/*
 * Starts a LAN game as host or guest and turns connection events into GameStatus changes. Host and
 * join set the role and show the waiting screen; a client reaching the server prepares the game. A
 * disconnect on either side stops that side and shows the lost-connection screen with the netLost
 * emotion.
 */
using UnityEngine;
using UnityEngine.Networking;

// the LAN screen's buttons and the connection's events
public class LanManager : NetworkManager {

	public void host(){
		StartHost();
		// Both flags are set, so a role left from an earlier host or join is cleared.
		GameStatus.isHostPlayer = true;
		GameStatus.isGuestPlayer = false;
		GameStatus.currentSceneState = sceneState.lanGameWaiting;
	}

	public void join(){
		StartClient();
		GameStatus.isGuestPlayer = true;
		GameStatus.isHostPlayer = false;
		GameStatus.currentSceneState = sceneState.lanGameWaiting;
	}

	public override void OnServerConnect(NetworkConnection conn){
		GameStatus.clientGetStartAction = 1;
		GameStatus.prepareLanGame();
	}

	public override void OnServerDisconnect(NetworkConnection conn){
		StopHost();
		lostConnection();
	}

	public override void OnClientDisconnect(NetworkConnection conn){
		StopClient();
		lostConnection();
	}

	void lostConnection(){
		GameStatus.currentSceneState = sceneState.lostConnection;
		GameStatus.CurrentAIEmotion = robotGeneralEmotion.netLost;
	}
}
