using UnityEngine;

public class GUIManager : MonoBehaviour {
	public Canvas UIHelp;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		switch(GameStatus.currentSceneState)
		{

		case sceneState.help:
			UIHelp.enabled = true;
			break;

		default:
			UIHelp.enabled = false;
			break;
		}
	}
}
