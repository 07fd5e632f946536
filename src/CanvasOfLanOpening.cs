/*
 * Shows the opening canvas only during a LAN game while total think time is under 2 seconds,
 * writing one cheer line for the player's skin and one for the enemy's name. Start caches the
 * components that Update uses every frame.
 */
using UnityEngine;

public class CanvasOfLanOpening : MonoBehaviour
{
    private Canvas ca;
    public GameObject[] textOpening = new GameObject[2];
    private RectTransform[] textOpeningRT = new RectTransform[2];
    private UnityEngine.UI.Text[] textOpeningText = new UnityEngine.UI.Text[2];
    // Start is called before the first frame update
    void Start()
    {
        ca = this.GetComponent<Canvas>();
        // Both array slots must be assigned in the inspector before Start runs.
        for (int i = 0; i <= 1; i++)
        {
            textOpeningRT[i] = textOpening[i].GetComponent<RectTransform>();
            textOpeningText[i] = textOpening[i].GetComponent<UnityEngine.UI.Text>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (GameStatus.currentSceneState == sceneState.lanGame && GameStatus.totalThinkTime < 2f)
        {
            ca.enabled = true;
            textOpeningText[0].text = "上吧！" + SentenceBank.pack.sentences[AvatarBank.CurrentSkinNameKey].ToString() + "！";
            textOpeningText[1].text = "上吧！" + GameStatus.currentEnemyInfo.name + "！";
        }
        else
        {
            // Hides the canvas again once the 2-second window passes or the scene changes.
            ca.enabled = false;
        }
    }
}
