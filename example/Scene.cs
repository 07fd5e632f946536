// The engine host's part: the scene that the Unity editor would hold, built in code.
// Missing art is a blank texture.
using System;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
	public MainGame mainGame;
	public BtnManager btnManager;
	public LanManager lanManager;

	public Scene()
	{
		mainGame = new GameObject("MainGame").AddComponent<MainGame>();
		mainGame.arrowTex = new Texture2D[] { blank(), blank() };

		new GameObject("GUIManager").AddComponent<GUIManager>().UIHelp = canvas("help");
		btnManager = new GameObject("BtnManager").AddComponent<BtnManager>();

		Canvas board = canvas("role board");
		CanvasOfChessRoleBoard roleBoard = board.gameObject.AddComponent<CanvasOfChessRoleBoard>();
		roleBoard.playerFaceTex = blank();
		roleBoard.btnCross = uiObject(board, "confirmCross button");
		roleBoard.btnNotFirst = uiObject(board, "letAIFirst button");
		// Fourteen faces is two faces of seven emotions each, indexed as faceTexList[(faceId-1)*7
		// + emotion]; faceId 2 with angry (6) gives 13, the last slot.
		for (int i = 0; i < 14; i++) roleBoard.faceTexList[i] = blank();
		// Each of the two slots gets its own board texture, a card and an avatar that each carry
		// an Image, and five text objects, all parented under the role board canvas.
		for (int i = 0; i < 2; i++)
		{
			roleBoard.roleBoardTex[i] = blank();
			roleBoard.boardCard[i] = uiObject(board, "card");
			roleBoard.boardCard[i].AddComponent<Image>();
			roleBoard.cardAvatar[i] = uiObject(board, "avatar");
			roleBoard.cardAvatar[i].AddComponent<Image>();
			roleBoard.textName[i] = text(board);
			roleBoard.textRank[i] = text(board);
			roleBoard.textLevel[i] = text(board);
			roleBoard.textCP[i] = text(board);
			roleBoard.textWords[i] = text(board);
		}

		Canvas opening = canvas("lan opening");
		CanvasOfLanOpening lanOpening = opening.gameObject.AddComponent<CanvasOfLanOpening>();
		for (int i = 0; i < 2; i++) lanOpening.textOpening[i] = text(opening);

		canvas("robot home").gameObject.AddComponent<CanvasOfRobotHome>();

		lanManager = new GameObject("LanManager").AddComponent<LanManager>();
		// Unset variables fall back to the manager's own address and port. A NETWORK_PORT value
		// that is not an integer makes int.Parse throw, so the scene is never built.
		lanManager.networkAddress = Environment.GetEnvironmentVariable("NETWORK_ADDRESS") ?? lanManager.networkAddress;
		lanManager.networkPort = int.Parse(Environment.GetEnvironmentVariable("NETWORK_PORT") ?? lanManager.networkPort.ToString());
		// The player prefab is an object in the scene; it is made inactive only after its
		// NetPublicStatus component is added.
		lanManager.playerPrefab = new GameObject("NetPublicStatus");
		lanManager.playerPrefab.AddComponent<NetPublicStatus>();
		lanManager.playerPrefab.SetActive(false);
	}

	/// <summary>
	/// Every missing piece of art gets its own 64 by 64 texture with no pixels set.
	/// </summary>
	static Texture2D blank() { return new Texture2D(64, 64); }

	static Canvas canvas(string name)
	{
		// The RectTransform is added before the Canvas, as every UI object here gets one.
		GameObject go = new GameObject(name);
		go.AddComponent<RectTransform>();
		return go.AddComponent<Canvas>();
	}

	static GameObject uiObject(Canvas parent, string name)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<RectTransform>();
		// Parenting to the canvas's transform puts each card, avatar and text under its own
		// canvas.
		go.transform.parent = parent.transform;
		return go;
	}

	static GameObject text(Canvas parent)
	{
		GameObject go = uiObject(parent, "text");
		go.AddComponent<Text>();
		return go;
	}
}
