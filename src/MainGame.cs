/*
 * Runs the game's main scene. Start sets up the shared static banks and saved state, builds a
 * procedural background and two arrow sprites, and launches a coroutine that loads a sentence pack
 * in XML for the current language. Each frame, Update runs the input logic and then the visuals.
 * The logic reads GameStatus.currentSceneState and maps mouse clicks in fixed screen-pixel
 * rectangles to scene changes, match starts or board-cell coordinates, all written back into
 * GameStatus. The visuals tint and slide the background and place the arrows according to the
 * scene and whose turn it is. Nearly all game state lives in static classes, so this component
 * mostly reads and writes state that other code also uses.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Unity calls Start once before the first Update and then calls Update every frame, so all sprites
/// and renderers this class uses are created in Start.
/// </summary>
public class MainGame : MonoBehaviour {

    //public items
    public Texture2D[] arrowTex = new Texture2D[2];

    //private items
    private Texture2D backTex;
    /// <summary>
    /// Child object holding the generated background sprite; updateBackTex recolours and moves it
    /// every frame.
    /// </summary>
    private GameObject backLayer;
    /// <summary>
    /// Fractional part of half the elapsed time, a 0 to 1 sawtooth that drives the background
    /// drift.
    /// </summary>
    private float backCD;
    private SpriteRenderer backLayerRenderer;
    /// <summary>
    /// Index 0 is the left arrow and index 1 the right arrow; in match scenes, index 0 becomes the
    /// turn marker.
    /// </summary>
    private GameObject[] arrow = new GameObject[2];
    private SpriteRenderer[] arrowRenderer = new SpriteRenderer[2];
	

    //initial
    void Start()
    {
        // All click rectangles below are hard-coded pixels in this 1280x720 space, with
        // Input.mousePosition measured from the bottom-left corner, so any other resolution moves
        // every button.
        Screen.SetResolution(1280, 720, true);
        // Every init call runs before any load call below, so the loads fill structures that
        // already exist.
        GameStatus.initDisplay();
        AvatarBank.init();
        AIPack.generateExpTable();
        AIBank.init();

        // This must finish before the first Update, because displayUpdate uses backLayerRenderer
        // and arrowRenderer with no null checks.
        generateBackTex();

        // The sentence bank is initialised before the loading coroutine starts, because the
        // coroutine later calls SentenceBank.loadFromXml.
        SentenceBank.init();

        StopCoroutine(LoadOutside());
        // StartCoroutine runs LoadOutside up to its first yield right away, then resumes it on
        // later frames. The saved-state loads below therefore run before the XML has been parsed.
        StartCoroutine(LoadOutside());

        GameStatus.loadCurrentChoose();
        AvatarBank.loadCollectState();
        // faceId is read only after both load calls above, so it holds whatever they set.
        AIBank.loadAI(AvatarBank.faceId);

    }

    //load outside xml file

    IEnumerator LoadOutside()
    {
        //open WWW

        string path = string.Empty;

        if (SystemInfo.operatingSystemFamily == OperatingSystemFamily.Windows)
        {
            path = "file://" + Application.dataPath + "/StreamingAssets/" + GameStatus.currentLanguageType.ToString() + "pack.xml";

        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            path = Application.streamingAssetsPath + "/" + GameStatus.currentLanguageType.ToString() + "pack.xml";
        }

        WWW www = new WWW(path);
         
		// Suspends the coroutine until the request finishes; the following lines then run on a
		// later frame.
		yield return www;

        // Loading counts as successful only when the request reports no error text.
        if (www != null && string.IsNullOrEmpty(www.error))
        {

            string txt = www.text;

            // The raw text is parsed first. If it throws an XmlException, the parse is retried
            // with the first character removed, which handles text that begins with one stray
            // character before the root element. Either successful parse moves the scene to
            // battleMenu. If both fail, the scene state is left unchanged and the error is shown
            // through GameStatus. Only XmlException is caught here.
            try
            {
                SentenceBank.loadFromXml(txt);
                print("1st success");
                GameStatus.currentSceneState = sceneState.battleMenu;
            }
            catch (XmlException e)
            {
                print(e.Message);
                try
                {
                    SentenceBank.loadFromXml(txt.Remove(0, 1));
                    print("2nd success");
                    GameStatus.currentSceneState = sceneState.battleMenu;
                }
                catch (XmlException f)
                {
                    print(f.Message);
                    // Shows the second parser message to the player, not just in the log.
                    GameStatus.printErrorInfoBullet(f.Message);
                    
                }
            }
            
        }
        else
        {
            // Reached when the request reports an error. The scene state is not changed, and the
            // message goes to both the log and the on-screen error display.
            print("load outside failed");
            GameStatus.printErrorInfoBullet("load outside failed");
        }

    }
	
	// Update is called once per frame
	void Update () {

        // Logic runs before display, so a scene change made this frame is already reflected in the
        // arrow placement drawn the same frame.
        logicUpdate();
        displayUpdate();

	}


    //in current scene logicUpdate

    void logicUpdate()
    {

        if (Input.GetMouseButtonUp(0))
        {
        }

        // Play time accrues on every frame, in every scene, before the scene switch.
        updatePlayTime();

        // Each case checks only its own rectangles. Inside a case the else-if chain lets only the
        // first matching rectangle act, so any overlap is resolved by order.
        switch (GameStatus.currentSceneState)
        {
            case sceneState.firstOpenGame_Name:
                break;
            case sceneState.firstOpenGame_Avatar:
                break;
            case sceneState.mainTitle:
                if (Input.GetMouseButtonUp(0))
                {
                    // Example: a release at (600, 400) falls inside 418..905 by 357..560 and opens
                    // the battle menu. A release at (1250, 700) matches the top-right corner test
                    // and quits. A release at (1150, 700) hits the band from 1120 to 1199 and
                    // opens help.
                    if (Input.mousePosition.x > 418 && Input.mousePosition.x < 905 && 
                        Input.mousePosition.y > 357 && Input.mousePosition.y < 560) { GameStatus.currentSceneState = sceneState.battleMenu; }
                    else if (Input.mousePosition.x > 24 && Input.mousePosition.x < 417 &&
                        Input.mousePosition.y > 88 && Input.mousePosition.y < 314) { GameStatus.currentSceneState = sceneState.robotHome; }
                    else if (Input.mousePosition.x > 911 && Input.mousePosition.x < 1280 &&
                        Input.mousePosition.y > 102 && Input.mousePosition.y < 356) { GameStatus.currentSceneState = sceneState.shop_Hero; }
                    else if (Input.mousePosition.x > 600 && Input.mousePosition.x < 700 &&
                        Input.mousePosition.y > 182 && Input.mousePosition.y < 348) { GameStatus.currentSceneState = sceneState.mission; }
                    else if (Input.mousePosition.y >= 640 && Input.mousePosition.x >= 1200) { Application.Quit(); }
                    else if (Input.mousePosition.y >= 640 && Input.mousePosition.x >= 1120 && Input.mousePosition.x < 1200) { GameStatus.currentSceneState = sceneState.help; }

                }
                break;
            case sceneState.battleMenu:
                if (Input.GetMouseButtonUp(0))
                {
                    // The four 480x240 buttons form a 2x2 grid. The top row (y 350 to 590) starts
                    // PVP on the left and PVE on the right. The bottom row (y 50 to 290) opens LAN
                    // preparation on the left and starts CVC on the right.
                    if (Input.mousePosition.y > 350 && Input.mousePosition.y < 590 && Input.mousePosition.x > 110 && Input.mousePosition.x < 590) { GameStatus.startPVP(); }
                    else if (Input.mousePosition.y > 350 && Input.mousePosition.y < 590 && Input.mousePosition.x > 690 && Input.mousePosition.x < 1170) { GameStatus.startPVE(); }
                    else if (Input.mousePosition.y > 50 && Input.mousePosition.y < 290 && Input.mousePosition.x > 110 && Input.mousePosition.x < 590) { GameStatus.currentSceneState = sceneState.lanGamePrepare; }
                    else if (Input.mousePosition.y > 50 && Input.mousePosition.y < 290 && Input.mousePosition.x > 690 && Input.mousePosition.x < 1170) { GameStatus.startCVC(); }
                    else if ((Input.mousePosition.x >= 1180 && Input.mousePosition.y >= 270 && Input.mousePosition.y <= 390)
                        || (Input.mousePosition.x >= 960 && Input.mousePosition.y >= 640)) { GameStatus.currentSceneState = sceneState.help; }
                    else if ((Input.mousePosition.x <= 100 && Input.mousePosition.y >= 270 && Input.mousePosition.y <= 390) 
                        || (Input.mousePosition.x <= 320 && Input.mousePosition.y >= 640)) { GameStatus.currentSceneState = sceneState.robotHome; }
                }
                // Both keyboard checks run every frame while in the battle menu, whether or not
                // there was a click.
                changeBoardSize();
                checkSkillList();
                break;
            case sceneState.robotHome:
                if (Input.GetMouseButtonUp(0))
                {
                    // Going right returns to battleMenu and going left opens authorInfo, matching
                    // the page cycle described for battleMenu.
                    if ((Input.mousePosition.x >= 1180 && Input.mousePosition.y >= 270 && Input.mousePosition.y <= 390)
                        || (Input.mousePosition.x >= 960 && Input.mousePosition.y >= 640)) { GameStatus.currentSceneState = sceneState.battleMenu; }
                    else if ((Input.mousePosition.x <= 100 && Input.mousePosition.y >= 270 && Input.mousePosition.y <= 390)
                        || (Input.mousePosition.x <= 320 && Input.mousePosition.y >= 640)) { GameStatus.currentSceneState = sceneState.authorInfo; }
                }
                break;
            case sceneState.shop_Hero:
                if (Input.GetMouseButtonUp(0))
                {
                }
                break;
            case sceneState.mission:
                if (Input.GetMouseButtonUp(0))
                {
                }
                break;
            case sceneState.help:
                if (Input.GetMouseButtonUp(0))
                {
                    // Going right opens authorInfo and going left returns to battleMenu.
                    if ((Input.mousePosition.x >= 1180 && Input.mousePosition.y >= 270 && Input.mousePosition.y <= 390)
                        || (Input.mousePosition.x >= 960 && Input.mousePosition.y >= 640)) { GameStatus.currentSceneState = sceneState.authorInfo; }
                    else if ((Input.mousePosition.x <= 100 && Input.mousePosition.y >= 270 && Input.mousePosition.y <= 390)
                        || (Input.mousePosition.x <= 320 && Input.mousePosition.y >= 640)) { GameStatus.currentSceneState = sceneState.battleMenu; }
                }
                break;
            case sceneState.authorInfo:
                if (Input.GetMouseButtonUp(0))
                {
                    // Besides the edge arrows, three link rows sit at x 400 to 880. Their y tests
                    // use 720 minus mousePosition.y, which measures from the top. Each row is 60
                    // pixels tall with 20-pixel gaps (410 to 470, 490 to 550, 570 to 630 from the
                    // top), and each opens an external page with Application.OpenURL.
                    if ((Input.mousePosition.x >= 1180 && Input.mousePosition.y >= 270 && Input.mousePosition.y <= 390)
                        || (Input.mousePosition.x >= 960 && Input.mousePosition.y >= 640)) { GameStatus.currentSceneState = sceneState.robotHome; }
                    else if ((Input.mousePosition.x <= 100 && Input.mousePosition.y >= 270 && Input.mousePosition.y <= 390)
                        || (Input.mousePosition.x <= 320 && Input.mousePosition.y >= 640)) { GameStatus.currentSceneState = sceneState.help; }
                    else if (Input.mousePosition.x >= 400 && Input.mousePosition.x <= 880 && 
                        720 - Input.mousePosition.y >= 410 && 720 - Input.mousePosition.y <= 470) {Application.OpenURL("https://group.example/join");}
                    else if (Input.mousePosition.x >= 400 && Input.mousePosition.x <= 880 && 
                        720 - Input.mousePosition.y >= 490 && 720 - Input.mousePosition.y <= 550) { Application.OpenURL("https://developer.example/page"); }
                    else if (Input.mousePosition.x >= 400 && Input.mousePosition.x <= 880 &&
                        720 - Input.mousePosition.y >= 570 && 720 - Input.mousePosition.y <= 630) { Application.OpenURL("https://social.example/profile"); }
                }
                break;
            case sceneState.setting:
                if (Input.GetMouseButtonUp(0))
                {
                }
                break;

            case sceneState.localPVP:
                // Thinking time is added every frame while this scene is active, independent of
                // input.
                GameStatus.addThinkTime();
                if (Input.GetMouseButtonDown(0))
                {
                    // A drag is split over three frames of input. Press picks the start cell,
                    // holding updates the end cell, and release records the final end cell. The
                    // board covers pixels 40 to 680 on both axes. Cell i spans x from
                    // 40+(i-1)*chessSize+1 to 40+i*chessSize, so with a chessSize of 80 a press at
                    // x 125 gives i = 2 (121 to 200). Pixel 40 itself belongs to no cell. i counts
                    // columns from the left and j counts rows from the bottom.
                    if (Input.mousePosition.x >= 40 && Input.mousePosition.x <= 680 && Input.mousePosition.y >= 40 && Input.mousePosition.y <= 680)
                    {
                        for (int i = 1; i <= GameStatus.currentBoardSize; i++)
                        {
                            for (int j = 1; j <= GameStatus.currentBoardSize; j++)
                            {
                                if (Input.mousePosition.x >= 40 + (i - 1) * GameStatus.chessSize + 1 && Input.mousePosition.x <= 40 + i * GameStatus.chessSize &&
                                    Input.mousePosition.y >= 40 + (j - 1) * GameStatus.chessSize + 1 && Input.mousePosition.y <= 40 + j * GameStatus.chessSize)
                                {
                                    // This flag gates the hold and release branches below, so a
                                    // drag only tracks an end cell after a press landed on a cell.
                                    GameStatus.startPointChoosed = true;
                                    GameStatus.currentStartCord = new Vector2(i, j);
                                    GameStatus.currentStartPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                                    // The break leaves only the inner loop; the outer loop keeps
                                    // going, but cells do not overlap, so no second cell can
                                    // match.
                                    break;
                                }
                            }
                        }
                    }
                }
                else if (Input.GetMouseButton(0))
                {
                    if (GameStatus.startPointChoosed == true)
                    {
                        if (Input.mousePosition.x >= 40 && Input.mousePosition.x <= 680 && Input.mousePosition.y >= 40 && Input.mousePosition.y <= 680)
                        {
                            for (int k = 1; k <= GameStatus.currentBoardSize; k++)
                            {
                                for (int l = 1; l <= GameStatus.currentBoardSize; l++)
                                {
                                    if (Input.mousePosition.x >= 40 + (k - 1) * GameStatus.chessSize + 1 && Input.mousePosition.x <= 40 + k * GameStatus.chessSize &&
                                        Input.mousePosition.y >= 40 + (l - 1) * GameStatus.chessSize + 1 && Input.mousePosition.y <= 40 + l * GameStatus.chessSize)
                                    {
                                        GameStatus.currentEndCord = new Vector2(k, l);
                                        GameStatus.currentEndPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    if (GameStatus.startPointChoosed == true)
                    {
                        if (Input.mousePosition.x >= 40 && Input.mousePosition.x <= 680 && Input.mousePosition.y >= 40 && Input.mousePosition.y <= 680)
                        {
                            for (int m = 1; m <= GameStatus.currentBoardSize; m++)
                            {
                                for (int n = 1; n <= GameStatus.currentBoardSize; n++)
                                {
                                    if (Input.mousePosition.x >= 40 + (m - 1) * GameStatus.chessSize + 1 && Input.mousePosition.x <= 40 + m * GameStatus.chessSize &&
                                        Input.mousePosition.y >= 40 + (n - 1) * GameStatus.chessSize + 1 && Input.mousePosition.y <= 40 + n * GameStatus.chessSize)
                                    {
                                        GameStatus.currentEndCord = new Vector2(m, n);
                                        GameStatus.currentEndPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                break;
            case sceneState.localPVE:
                // Thinking time accrues on every frame of the match, whoever's turn it is.
                GameStatus.addThinkTime();
                // The human drags only on player 1's turn. On the other turn the AI coroutine is
                // started, but only while prepareToStartAICoroutine is set.
                if (GameStatus.isPlayer1Turn)
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        if (Input.mousePosition.x >= 40 && Input.mousePosition.x <= 680 && Input.mousePosition.y >= 40 && Input.mousePosition.y <= 680)
                        {
                            for (int i = 1; i <= GameStatus.currentBoardSize; i++)
                            {
                                for (int j = 1; j <= GameStatus.currentBoardSize; j++)
                                {
                                    if (Input.mousePosition.x >= 40 + (i - 1) * GameStatus.chessSize + 1 && Input.mousePosition.x <= 40 + i * GameStatus.chessSize &&
                                        Input.mousePosition.y >= 40 + (j - 1) * GameStatus.chessSize + 1 && Input.mousePosition.y <= 40 + j * GameStatus.chessSize)
                                    {
                                        GameStatus.startPointChoosed = true;
                                        GameStatus.currentStartCord = new Vector2(i, j);
                                        GameStatus.currentStartPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else if (Input.GetMouseButton(0))
                    {
                        if (GameStatus.startPointChoosed == true)
                        {
                            if (Input.mousePosition.x >= 40 && Input.mousePosition.x <= 680 && Input.mousePosition.y >= 40 && Input.mousePosition.y <= 680)
                            {
                                for (int k = 1; k <= GameStatus.currentBoardSize; k++)
                                {
                                    for (int l = 1; l <= GameStatus.currentBoardSize; l++)
                                    {
                                        if (Input.mousePosition.x >= 40 + (k - 1) * GameStatus.chessSize + 1 && Input.mousePosition.x <= 40 + k * GameStatus.chessSize &&
                                            Input.mousePosition.y >= 40 + (l - 1) * GameStatus.chessSize + 1 && Input.mousePosition.y <= 40 + l * GameStatus.chessSize)
                                        {
                                            GameStatus.currentEndCord = new Vector2(k, l);
                                            GameStatus.currentEndPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (Input.GetMouseButtonUp(0))
                    {
                        if (GameStatus.startPointChoosed == true)
                        {
                            if (Input.mousePosition.x >= 40 && Input.mousePosition.x <= 680 && Input.mousePosition.y >= 40 && Input.mousePosition.y <= 680)
                            {
                                for (int m = 1; m <= GameStatus.currentBoardSize; m++)
                                {
                                    for (int n = 1; n <= GameStatus.currentBoardSize; n++)
                                    {
                                        if (Input.mousePosition.x >= 40 + (m - 1) * GameStatus.chessSize + 1 && Input.mousePosition.x <= 40 + m * GameStatus.chessSize &&
                                            Input.mousePosition.y >= 40 + (n - 1) * GameStatus.chessSize + 1 && Input.mousePosition.y <= 40 + n * GameStatus.chessSize)
                                        {
                                            GameStatus.currentEndCord = new Vector2(m, n);
                                            GameStatus.currentEndPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (GameStatus.prepareToStartAICoroutine)
                {
                    startAIThink();
                }
                // This runs on every turn. The face rectangle is x 900 to 1150 and 50 to 300
                // pixels from the top, which is y 420 to 670 from the bottom.
                if (Input.GetMouseButtonUp(0))
                {
                    if (Input.mousePosition.x >= 900 && Input.mousePosition.x <= 1150 &&
                        720 - Input.mousePosition.y >= 50 && 720 - Input.mousePosition.y <= 300)
                    {
                        GameStatus.CurrentAIEmotion = robotGeneralEmotion.faceTouched;
                    }
                }
                    break;
            case sceneState.localCVC:
                GameStatus.addThinkTime();
                // Both branches do the same thing: whichever side is to move, the AI coroutine
                // starts once the prepare flag is set.
                if (GameStatus.isPlayer1Turn)
                {
                    if (GameStatus.prepareToStartAICoroutine)
                    {
                        startAIThink();
                    }
                }
                else
                {
                    if (GameStatus.prepareToStartAICoroutine)
                    {
                        startAIThink();
                    }
                }
                break;
            case sceneState.finalConclusion:
                if (Input.GetMouseButtonUp(0))
                {
                    // The bottom-right button is x at least 790 and y at most 90. CVC returns to
                    // the battle menu only through that button. PVE moves on to the robot's
                    // closing words on any click. LAN does nothing. Any other match type returns
                    // through the bottom-right button.
                    if (GameStatus.CurrentMatchType == GameMatchType.CVC)
                    {
                        if (Input.mousePosition.x >= 790 && Input.mousePosition.y <= 90)
                        {
                            GameStatus.currentSceneState = sceneState.battleMenu;
                        }
                    }
                    else
                    {
                        if (GameStatus.CurrentMatchType == GameMatchType.lan)
                        {
                        }
                        else if (GameStatus.CurrentMatchType == GameMatchType.PVE)
                        {
                            GameStatus.currentSceneState = sceneState.robotFinalFeelingWords;
                        }
                        else if (Input.mousePosition.x >= 790 && Input.mousePosition.y <= 90)
                        {
                            GameStatus.currentSceneState = sceneState.battleMenu;
                        }
                    }
                    // Runs on every release in this scene, wherever it lands, so the current
                    // face's AI is saved each time, even when no scene change happens.
                    AIBank.saveAI(AvatarBank.faceId);
                }
                break;
            case sceneState.robotFinalFeelingWords:
                if (Input.GetMouseButtonUp(0))
                {
                    if (Input.mousePosition.x >= 790 && Input.mousePosition.y <= 90)
                    {
                        // Only PVE and CVC matches leave this scene through the bottom-right
                        // button; other match types stay here.
                        if (GameStatus.CurrentMatchType == GameMatchType.PVE || GameStatus.CurrentMatchType == GameMatchType.CVC)
                        {
                            GameStatus.currentSceneState = sceneState.battleMenu;
                        }
                    }
                }
                break;
            case sceneState.lanGamePrepare:
                break;
            case sceneState.lanGameWaiting:
                break;
            case sceneState.gameRoom:
                break;
            case sceneState.lanGame:
                break;
            case sceneState.playerRunAway:
                // Same bottom-right button as the conclusion screen, returning to the battle menu.
                if (Input.GetMouseButtonUp(0))
                {
                    if (Input.mousePosition.x >= 790 && Input.mousePosition.y <= 90)
                    {
                        GameStatus.currentSceneState = sceneState.battleMenu;
                    }
                }
                break;

            case sceneState.lostConnection:
                // Uses the same bottom-right button to return to the battle menu.
                if (Input.GetMouseButtonUp(0))
                {
                    if (Input.mousePosition.x >= 790 && Input.mousePosition.y <= 90)
                    {
                        GameStatus.currentSceneState = sceneState.battleMenu;
                    }
                }
                break;
            default:
                break;
        }

        //Exit Game
        if (Input.GetKeyUp(KeyCode.Escape)) { Application.Quit(); }
    }


    //start AI think.
    IEnumerator aiThink;
    /// <summary>
    /// Keeps a reference to the running enumerator, so that starting a new think first stops the
    /// previous one. At most one checkAICD coroutine started here runs at a time, however many
    /// frames request it.
    /// </summary>
    public void startAIThink()
    {

        if (aiThink != null) StopCoroutine(aiThink);
        aiThink = GameStatus.checkAICD();
        StartCoroutine(aiThink);
    }

    //changeBoardSize
    void changeBoardSize()
    {
        // Only one key is honoured per frame, checked from 4 upward, and only top-row digit keys
        // are read. The value goes into userSetBoardSize, not currentBoardSize.
        if (Input.GetKeyUp(KeyCode.Alpha4)) { GameStatus.userSetBoardSize = 4; }
        else if (Input.GetKeyUp(KeyCode.Alpha5)) { GameStatus.userSetBoardSize = 5; }
        else if (Input.GetKeyUp(KeyCode.Alpha6)) { GameStatus.userSetBoardSize = 6; }
        else if (Input.GetKeyUp(KeyCode.Alpha7)) { GameStatus.userSetBoardSize = 7; }
        else if (Input.GetKeyUp(KeyCode.Alpha8)) { GameStatus.userSetBoardSize = 8; }
        else if (Input.GetKeyUp(KeyCode.Alpha9)) { GameStatus.userSetBoardSize = 9; }
    }

    /// <summary>
    /// On F5, builds a single string with entries 1 through 8, each being the index, a colon and
    /// that skill bank's output list, then logs it once. faceId is used 1-based, so face 1 reads
    /// AI[0], and that AI's skillBankList needs at least 8 entries.
    /// </summary>
    void checkSkillList()
    {
        if (Input.GetKeyUp(KeyCode.F5))
        {
            string temp = string.Empty;

            for (int i = 1; i <= 8; i++)
            {
                temp = temp + i + ":" + AIBank.AI[AvatarBank.faceId - 1].skillBankList[i - 1].getOutputSkillList();
            }
            Debug.Log(temp);
        }
    }

    void updatePlayTime()
    {
        // Any exception from the per-AI update is ignored, so the global total on the next line
        // still accrues in every frame.
        try { AIBank.AI[AvatarBank.faceId - 1].totalPlayTime += Time.deltaTime; }
        catch { }
        GameStatus.totalPlayTime += Time.deltaTime;
    }





    //display

    void displayUpdate()
    {
        // The background is updated before the arrows; the two touch separate objects, so the
        // order does not change the result.
        updateBackTex();
        updateArrowTex();
    }

    /// <summary>
    /// The two palettes are the light and dark checker squares. Cor2 holds slightly darker versions
    /// of each, used for the line through the middle of every tile.
    /// </summary>
    void generateBackTex()
    {
        Color[] Cor = new Color[2];
        Color[] Cor2 = new Color[2];
        Cor[0] = new Color(0.9f, 0.9f, 0.9f);
        Cor[1] = new Color(0.85f, 0.85f, 0.85f);
        Cor2[0] = new Color(0.87f, 0.87f, 0.87f);
        Cor2[1] = new Color(0.82f, 0.82f, 0.82f);


        // 34 by 20 tiles of 40 pixels give exactly 1360 by 800. That is wider and taller than the
        // 1280x720 screen, which leaves room for the drift applied in updateBackTex.
        backTex = new Texture2D(1360, 800);
        for (int x = 1; x <= 34; x++)
        {
            for (int y = 1; y <= 20; y++)
            {
                for (int x_Color = 1; x_Color <= 40; x_Color++)
                {
                    for (int y_Color = 1; y_Color <= 40; y_Color++)
                    {
                        // Columns and rows 19 and 20 of every tile, counted from 1, are drawn
                        // darker, making a 2-pixel cross through each tile. The (x + y) % 2 index
                        // alternates tiles: tile (1,1) uses palette entry 0 and tile (2,1) uses
                        // entry 1. Pixel x is (x-1)*40 + x_Color - 1, which covers 0 to 1359.
                        if (x_Color == 19 || x_Color == 20 || y_Color == 19 || y_Color == 20)
                        {
                            backTex.SetPixel((x - 1) * 40 + x_Color - 1, (y - 1) * 40 + y_Color - 1, Cor2[(y + x) % 2]);
                        }
                        else { backTex.SetPixel((x - 1) * 40 + x_Color - 1, (y - 1) * 40 + y_Color - 1, Cor[(y + x) % 2]); }
                    }
                }
            }
        }
        // SetPixel changes only the CPU-side copy; Apply uploads it, so without this call the
        // sprite shows none of the pattern.
        backTex.Apply();

        backLayer = new GameObject("background");
        backLayer.AddComponent<SpriteRenderer>();
        backLayerRenderer = backLayer.GetComponent<SpriteRenderer>();
        // With a centre pivot and Unity's default 100 pixels per unit, the sprite is 13.6 by 8
        // units and centred on its local position.
        backLayerRenderer.sprite = Sprite.Create(backTex, new Rect(0, 0, backTex.width, backTex.height), new Vector2(0.5f, 0.5f));
        backLayer.transform.parent = transform;
        backLayer.transform.localPosition = new Vector3(0, 0, 0);


        // The arrows are children of this object. Their sprites come from arrowTex, also with
        // centre pivots, and their z of -1 separates them from the background at z 0.
        for (int j = 1; j <= 2; j++)
        {
            arrow[j - 1] = new GameObject("arrowObj");
            arrow[j - 1].AddComponent<SpriteRenderer>();
            arrowRenderer[j - 1] = arrow[j - 1].GetComponent<SpriteRenderer>();
            arrowRenderer[j - 1].sprite = Sprite.Create(arrowTex[j - 1], new Rect(0, 0, arrowTex[j - 1].width, arrowTex[j - 1].height), new Vector2(0.5f, 0.5f));
            arrow[j - 1].transform.parent = transform;
        }
        arrow[0].transform.localPosition = new Vector3(-5.8f, -0.3f, -1);
        arrow[0].transform.localScale = new Vector3(2, 2, 1);
        arrow[1].transform.localPosition = new Vector3(5.8f, -0.3f, -1);
        arrow[1].transform.localScale = new Vector3(2, 2, 1);

    }

    void updateBackTex()
    {
        // The sprite colour multiplies the texture. Each channel swings between 0.8 and 1.0 at its
        // own rate, so the tint drifts slowly instead of repeating every few seconds.
        backLayerRenderer.color = new Color(0.9f + 0.1f * Mathf.Cos(Time.time * 0.5f),
                                            0.9f + 0.1f * Mathf.Cos(Time.time * 0.6f),
                                            0.9f + 0.1f * Mathf.Cos(Time.time * 0.4f), 1);

        // backCD climbs from 0 to 1 every 2 seconds and then wraps. At Time.time 3.0 it is 0.5,
        // giving an offset of 0.2 units. The largest offset, 0.4 units, is 40 pixels, one tile on
        // each axis. That leaves (x + y) parity unchanged, so the wrap back to 0 keeps the checker
        // pattern in the same place.
        backCD = Time.time * 0.5f - Mathf.FloorToInt(Time.time * 0.5f);
        backLayer.transform.localPosition = new Vector3(backCD * 0.4f, backCD * 0.4f, 0);
    }

    void updateArrowTex()
    {

        // These are the four scenes that have the left and right page strips. Both arrows pulse in
        // colour at their edge positions there.
        if (GameStatus.currentSceneState == sceneState.battleMenu || GameStatus.currentSceneState == sceneState.help ||
            GameStatus.currentSceneState == sceneState.authorInfo || GameStatus.currentSceneState == sceneState.robotHome)
        {
            arrowRenderer[0].color = new Color(0.9f + 0.1f * Mathf.Cos(Time.time * 2.4f), 0.9f + 0.1f * Mathf.Cos(Time.time * 1.6f), 0.9f + 0.1f * Mathf.Cos(Time.time * 2), 1);
            arrowRenderer[1].color = new Color(0.9f + 0.1f * Mathf.Cos(Time.time * 1.6f), 0.9f + 0.1f * Mathf.Cos(Time.time * 2), 0.9f + 0.1f * Mathf.Cos(Time.time * 2.4f), 1);
            arrow[0].transform.localPosition = new Vector3(-5.8f, -0.3f, -1f);
            arrow[1].transform.localPosition = new Vector3(5.8f, -0.3f, -1f);
        }
        else if (GameStatus.currentSceneState == sceneState.localPVP || GameStatus.currentSceneState == sceneState.localPVE || GameStatus.currentSceneState == sceneState.lanGame)
        {
            // In match scenes, arrow 0 becomes the turn marker: y -1.58 on player 1's turn and
            // 1.62 otherwise. Arrow 1 is parked at x 15.8. localCVC is not in this list, so it
            // uses the last branch.
            arrowRenderer[0].color =    new Color(0.9f + 0.1f * Mathf.Cos(Time.time * 2.0f), 0.9f + 0.1f * Mathf.Cos(Time.time * 2.4f), 0.9f + 0.1f * Mathf.Cos(Time.time * 1.6f), 1);
            arrowRenderer[1].color = new Color(0.9f + 0.1f * Mathf.Cos(Time.time * 2.0f), 0.9f + 0.1f * Mathf.Cos(Time.time * 2.4f), 0.9f + 0.1f * Mathf.Cos(Time.time * 1.6f), 1);
            if (GameStatus.isPlayer1Turn)
            {
                arrow[0].transform.localPosition = new Vector3(6, -1.58f, -1f);
            }
            else
            {
                arrow[0].transform.localPosition = new Vector3(6, 1.62f, -1f);
            }
            arrow[1].transform.localPosition = new Vector3(15.8f, -0.3f, -1f);
        }
        else 
        {
            // Every other scene parks both arrows at x -15.8 and 15.8 without changing their
            // colour.
            arrow[0].transform.localPosition = new Vector3(-15.8f, -0.3f, -1f);
            arrow[1].transform.localPosition = new Vector3(15.8f, -0.3f, -1f);
        }
    }

    void gotoBattleMenu()
    {
        GameStatus.currentSceneState = sceneState.battleMenu;
    }
}
