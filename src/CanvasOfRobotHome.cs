using UnityEngine;

public class CanvasOfRobotHome : MonoBehaviour
{
    private Canvas ca;
    // Start is called before the first frame update
    void Start()
    {
        ca = this.gameObject.GetComponent<Canvas>();
    }

    // Update is called once per frame
    void Update()
    {
        ca.enabled = (GameStatus.currentSceneState == sceneState.robotHome);
    }
}
