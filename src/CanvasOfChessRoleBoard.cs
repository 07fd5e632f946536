/*
 * Drives the two-slot player info panel on a match canvas. The canvas is shown only during match
 * and post-match scene states, and each slot holds a card, an avatar and name, rank, level, chess
 * point and speech labels. Start caches the RectTransform, Image and Text components of the
 * inspector-assigned objects into parallel arrays indexed by slot. Each frame, Update refreshes
 * speech text and PVP button placement, then polls three GameStatus flags and calls the matching
 * redraw method, which clears its flag before doing its work. changeBoardCardUI lays out and fills
 * both slots for the current match type, while changeEmotion and changePlayerInfo later refresh
 * only avatars, buttons, level and CP.
 */
using UnityEngine;

public class CanvasOfChessRoleBoard : MonoBehaviour
{
    /// <summary>
    /// Cached in Start and toggled in Update. Disabling a Canvas does not disable this component,
    /// so the flag polling in Update still runs while the panel is hidden.
    /// </summary>
    private Canvas ca;

    /// <summary>
    /// Avatar used for both human slots in PVP and for slot 0 in PVE.
    /// </summary>
    public Texture2D playerFaceTex;
    public GameObject btnCross;
    public GameObject btnNotFirst;
    /// <summary>
    /// Holds seven consecutive textures per face, read at index (faceId - 1) * 7 + emotion. With
    /// the default 14 entries, faceId 2 and emotion 3 give 7 + 3 = 10, and only faceId 1 or 2 with
    /// emotion values 0 to 6 stay in range.
    /// </summary>
    public Texture2D[] faceTexList = new Texture2D[14];
    /// <summary>
    /// Entry 0 backs the human slots. Entry 1 backs the AI-driven slots: PVE slot 1, both lan slots
    /// and the CVC slot.
    /// </summary>
    public Texture2D[] roleBoardTex = new Texture2D[2];
    /// <summary>
    /// In the PVP, PVE and lan layouts, slot 0 sits at negative y (y -165) and slot 1 at positive y
    /// (y 155). Every per-slot array below uses the same index.
    /// </summary>
    public GameObject[] boardCard = new GameObject[2];
    private RectTransform[] boardCardRT = new RectTransform[2];
    private UnityEngine.UI.Image[] boardCardImage = new UnityEngine.UI.Image[2];
    public GameObject[] cardAvatar = new GameObject[2];
    private RectTransform[] cardAvatarRT = new RectTransform[2];
    private UnityEngine.UI.Image[] cardAvatarImage = new UnityEngine.UI.Image[2];
    public GameObject[] textName = new GameObject[2];
    public GameObject[] textRank = new GameObject[2];
    public GameObject[] textLevel = new GameObject[2];
    public GameObject[] textCP = new GameObject[2];
    public GameObject[] textWords = new GameObject[2];
    /// <summary>
    /// Position and Text handles for each label are cached separately, so layout and content can
    /// change per match type without repeated GetComponent calls.
    /// </summary>
    private RectTransform[] textNameRT = new RectTransform[2];
    private RectTransform[] textRankRT = new RectTransform[2];
    private RectTransform[] textLevelRT = new RectTransform[2];
    private RectTransform[] textCPRT = new RectTransform[2];
    private RectTransform[] textWordsRT = new RectTransform[2];
    private UnityEngine.UI.Text[] textNameText = new UnityEngine.UI.Text[2];
    private UnityEngine.UI.Text[] textRankText = new UnityEngine.UI.Text[2];
    private UnityEngine.UI.Text[] textLevelText = new UnityEngine.UI.Text[2];
    private UnityEngine.UI.Text[] textCPText = new UnityEngine.UI.Text[2];
    private UnityEngine.UI.Text[] textWordsText = new UnityEngine.UI.Text[2];
    /// <summary>
    /// Update, changeBoardCardUI and changeEmotion all move these two buttons, so whichever of them
    /// runs last in a frame decides where the buttons end up.
    /// </summary>
    private RectTransform btnCrossRT;
    private RectTransform btnNotFirstRT;
    // Start is called before the first frame update
    void Start()
    {
        // Assumes a Canvas on the same GameObject, because Update dereferences ca every frame.
        ca = this.GetComponent<Canvas>();

        // Covers exactly the two slots. Every element of the public GameObject arrays must be
        // assigned in the inspector, or the GetComponent calls fail on a null entry.
        for (int i = 0; i <= 1; i++)
        {
            boardCardRT[i] = boardCard[i].GetComponent<RectTransform>();
            boardCardImage[i] = boardCard[i].GetComponent<UnityEngine.UI.Image>();
            cardAvatarRT[i] = cardAvatar[i].GetComponent<RectTransform>();
            cardAvatarImage[i] = cardAvatar[i].GetComponent<UnityEngine.UI.Image>();
            textNameRT[i] = textName[i].GetComponent<RectTransform>();
            textRankRT[i] = textRank[i].GetComponent<RectTransform>();
            textLevelRT[i] = textLevel[i].GetComponent<RectTransform>();
            textCPRT[i] = textCP[i].GetComponent<RectTransform>();
            textWordsRT[i] = textWords[i].GetComponent<RectTransform>();
            textNameText[i] = textName[i].GetComponent<UnityEngine.UI.Text>();
            textRankText[i] = textRank[i].GetComponent<UnityEngine.UI.Text>();
            textLevelText[i] = textLevel[i].GetComponent<UnityEngine.UI.Text>();
            textCPText[i] = textCP[i].GetComponent<UnityEngine.UI.Text>();
            textWordsText[i] = textWords[i].GetComponent<UnityEngine.UI.Text>();
        }

        btnCrossRT = btnCross.GetComponent<RectTransform>();
        btnNotFirstRT = btnNotFirst.GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        // The panel is visible in the local PVE, PVP and CVC states, LAN games and the two
        // post-match states. Anywhere else the canvas is hidden, but the flag checks further down
        // still run.
        if (GameStatus.currentSceneState == sceneState.localPVE || GameStatus.currentSceneState == sceneState.localPVP || GameStatus.currentSceneState == sceneState.localCVC || GameStatus.currentSceneState == sceneState.lanGame || GameStatus.currentSceneState == sceneState.finalConclusion || GameStatus.currentSceneState == sceneState.robotFinalFeelingWords)
        {
            ca.enabled = true;

            // The per-frame work depends only on the match type; layout is left to
            // changeBoardCardUI.
            if (GameStatus.CurrentMatchType == GameMatchType.PVP)
            {
                // The buttons follow the side that is to move. While player 2 is on turn, they go
                // to y 141 and y -199. Otherwise they go to the same spots that changeBoardCardUI
                // uses for PVP.
                if (GameStatus.isPlayer1Turn == false)
                {
                    btnCrossRT.localPosition = new Vector3(168f, 141f);
                    btnNotFirstRT.localPosition = new Vector3(1680f, -199f);
                }
                else
                {
                    btnCrossRT.localPosition = new Vector3(168f, -169f);
                    btnNotFirstRT.localPosition = new Vector3(1680f, -229f);
                }
            }
            else if (GameStatus.CurrentMatchType == GameMatchType.PVE)
            {
                // Slot 1 holds the AI opponent in PVE, so its speech is re-read from
                // GameStatus.AIWords every frame, passing 6 to speakingLines.
                textWordsText[1].text = MyStrFunc.speakingLines(GameStatus.AIWords, 6);
            }
            else if (GameStatus.CurrentMatchType == GameMatchType.CVC)
            {
                // CVC keeps the slot 0 speech fixed at an ellipsis.
                textWordsText[0].text = "...";
            }
            else if (GameStatus.CurrentMatchType == GameMatchType.lan)
            {
                // In lan, the local AI speaks in slot 0, and the remote enemy's words come from
                // currentEnemyInfo into slot 1.
                textWordsText[0].text = MyStrFunc.speakingLines(GameStatus.AIWords, 6);
                textWordsText[1].text = MyStrFunc.speakingLines(GameStatus.currentEnemyInfo.aiWords, 6);
            }                
        }
        else
        {
            ca.enabled = false;
        }

        
        // These checks run after the per-frame text above, so a redraw triggered in the same frame
        // has the last word on any text or position it touches. The order of the three checks also
        // matters: changeBoardCardUI places the buttons before changeEmotion can move them again.
        if (GameStatus.chessBoardUIChanged == true)
        {
            changeBoardCardUI();
        }
        
        if (GameStatus.emotionUIChanged == true)
        {
            changeEmotion();
        }

        if (GameStatus.aiInfoChanged == true)
        {
            changePlayerInfo();
        }
        
    }

    /// <summary>
    /// Full layout and content pass for the current match type. It positions every element of both
    /// slots, assigns card and avatar sprites, and fills the name, rank, level, CP and speech
    /// labels. Each sprite is built fresh from the whole texture with a centred pivot.
    /// </summary>
    public void changeBoardCardUI()
    {
        // The flag is cleared first, so a call that throws is not retried on later frames. A new
        // pass happens only when something sets the flag again.
        GameStatus.chessBoardUIChanged = false;

        switch (GameStatus.CurrentMatchType)
        {
            // Two humans: both slots use the human card texture and playerFaceTex, and only the
            // names are filled.
            case GameMatchType.PVP:
                boardCardRT[0].localPosition = new Vector3(305f, -165f);
                boardCardRT[1].localPosition = new Vector3(305f, 155f);
                cardAvatarRT[0].localPosition = new Vector3(380f, -165f);
                cardAvatarRT[1].localPosition = new Vector3(380f, 155f);
                textNameRT[0].localPosition = new Vector3(290f, -25f);
                textNameRT[1].localPosition = new Vector3(290f, 295f);
                textRankRT[0].localPosition = new Vector3(3800f, -25f);
                textRankRT[1].localPosition = new Vector3(3800f, 295f);
                textLevelRT[0].localPosition = new Vector3(1750f, -64f);
                textLevelRT[1].localPosition = new Vector3(1750f, 256f);
                textCPRT[0].localPosition = new Vector3(1750f, -94f);
                textCPRT[1].localPosition = new Vector3(1750f, 226f);
                textWordsRT[0].localPosition = new Vector3(1830f, -133f);
                textWordsRT[1].localPosition = new Vector3(1830f, 187f);
                btnCrossRT.localPosition = new Vector3(168f, -169f);
                btnNotFirstRT.localPosition = new Vector3(1680f, -229f);
                boardCardImage[0].overrideSprite = Sprite.Create(roleBoardTex[0],
                    new Rect(0.0f, 0.0f, roleBoardTex[0].width, roleBoardTex[0].height), new Vector2(0.5f, 0.5f));
                boardCardImage[1].overrideSprite = Sprite.Create(roleBoardTex[0],
                    new Rect(0.0f, 0.0f, roleBoardTex[0].width, roleBoardTex[0].height), new Vector2(0.5f, 0.5f));
                cardAvatarImage[0].overrideSprite = Sprite.Create(playerFaceTex,
                    new Rect(0.0f, 0.0f, playerFaceTex.width, playerFaceTex.height), new Vector2(0.5f, 0.5f));
                cardAvatarImage[1].overrideSprite = Sprite.Create(playerFaceTex,
                    new Rect(0.0f, 0.0f, playerFaceTex.width, playerFaceTex.height), new Vector2(0.5f, 0.5f));
                // Names come from the SentenceBank keys text_human1 and text_human2, wrapped in
                // corner brackets.
                textNameText[0].text = "【" + SentenceBank.pack.sentences["text_human1"].ToString() + "】";
                textNameText[1].text = "【" + SentenceBank.pack.sentences["text_human2"].ToString() + "】";
                break;
            // The human is in slot 0 and the AI opponent in slot 1. The slot 1 avatar is not set
            // here; changeEmotion supplies it from faceTexList once emotionUIChanged is raised.
            case GameMatchType.PVE:
                boardCardRT[0].localPosition = new Vector3(305f, -165f);
                boardCardRT[1].localPosition = new Vector3(305f, 155f);
                cardAvatarRT[0].localPosition = new Vector3(380f, -165f);
                cardAvatarRT[1].localPosition = new Vector3(380f, 155f);
                textNameRT[0].localPosition = new Vector3(290f, -25f);
                textNameRT[1].localPosition = new Vector3(190f, 295f);
                textRankRT[0].localPosition = new Vector3(3800f, -25f);
                textRankRT[1].localPosition = new Vector3(380f, 295f);
                textLevelRT[0].localPosition = new Vector3(1750f, -64f);
                textLevelRT[1].localPosition = new Vector3(175f, 256f);
                textCPRT[0].localPosition = new Vector3(1750f, -94f);
                textCPRT[1].localPosition = new Vector3(175f, 226f);
                textWordsRT[0].localPosition = new Vector3(1800f, -133f);
                textWordsRT[1].localPosition = new Vector3(180f, 121f);
                btnCrossRT.localPosition = new Vector3(168f, -169f);
                btnNotFirstRT.localPosition = new Vector3(168f, -229f);
                boardCardImage[0].overrideSprite = Sprite.Create(roleBoardTex[0],
                    new Rect(0.0f, 0.0f, roleBoardTex[0].width, roleBoardTex[0].height), new Vector2(0.5f, 0.5f));
                boardCardImage[1].overrideSprite = Sprite.Create(roleBoardTex[1],
                    new Rect(0.0f, 0.0f, roleBoardTex[1].width, roleBoardTex[1].height), new Vector2(0.5f, 0.5f));
                cardAvatarImage[0].overrideSprite = Sprite.Create(playerFaceTex,
                    new Rect(0.0f, 0.0f, playerFaceTex.width, playerFaceTex.height), new Vector2(0.5f, 0.5f));
                textNameText[0].text = "【" + SentenceBank.pack.sentences["text_human"].ToString() + "】";
                // The opponent's display name is looked up by the current skin key rather than by
                // a fixed key.
                textNameText[1].text = "【" + SentenceBank.pack.sentences[AvatarBank.CurrentSkinNameKey].ToString() + "】";
                // AIBank.AI is indexed by faceId - 1, so faceId counts from 1. Any rank of 7 or
                // more shows text_rank_7. Lower ranks build the key by concatenation, so rank 3
                // reads text_rank_3.
                if (AIBank.AI[AvatarBank.faceId - 1].Rank >= 7)
                {
                    textRankText[1].text = SentenceBank.pack.sentences["text_robotHome_rank"].ToString() + "：" + SentenceBank.pack.sentences["text_rank_7"].ToString();
                }
                else
                {
                    textRankText[1].text = SentenceBank.pack.sentences["text_robotHome_rank"].ToString() + "：" + SentenceBank.pack.sentences["text_rank_" + AIBank.AI[AvatarBank.faceId - 1].Rank].ToString();
                }
                textLevelText[1].text = SentenceBank.pack.sentences["text_robotHome_lv"].ToString() + "：" + AIBank.AI[AvatarBank.faceId - 1].Level;
                textCPText[1].text = SentenceBank.pack.sentences["text_robotHome_CP"].ToString() + "：" + AIBank.AI[AvatarBank.faceId - 1].ChessPoint;
                textWordsText[1].text = MyStrFunc.speakingLines(GameStatus.AIWords, 6);
                break;
            // The local AI is in slot 0 and the remote enemy in slot 1, both on the AI card
            // texture. Their avatars are picked from faceTexList by face id and current emotion.
            case GameMatchType.lan:
                boardCardRT[0].localPosition = new Vector3(305f, -165f);
                boardCardRT[1].localPosition = new Vector3(305f, 155f);
                cardAvatarRT[0].localPosition = new Vector3(380f, -165f);
                cardAvatarRT[1].localPosition = new Vector3(380f, 155f);
                textNameRT[0].localPosition = new Vector3(190f, -25f);
                textNameRT[1].localPosition = new Vector3(190f, 295f);
                textRankRT[0].localPosition = new Vector3(380f, -25f);
                textRankRT[1].localPosition = new Vector3(380f, 295f);
                textLevelRT[0].localPosition = new Vector3(175f, -64f);
                textLevelRT[1].localPosition = new Vector3(175f, 256f);
                textCPRT[0].localPosition = new Vector3(175f, -94f);
                textCPRT[1].localPosition = new Vector3(175f, 226f);
                textWordsRT[0].localPosition = new Vector3(180f, -204f);
                textWordsRT[1].localPosition = new Vector3(180f, 121f);
                btnCrossRT.localPosition = new Vector3(1680f, -169f);
                btnNotFirstRT.localPosition = new Vector3(1680f, -229f);
                boardCardImage[0].overrideSprite = Sprite.Create(roleBoardTex[1],
                    new Rect(0.0f, 0.0f, roleBoardTex[1].width, roleBoardTex[1].height), new Vector2(0.5f, 0.5f));
                boardCardImage[1].overrideSprite = Sprite.Create(roleBoardTex[1],
                    new Rect(0.0f, 0.0f, roleBoardTex[1].width, roleBoardTex[1].height), new Vector2(0.5f, 0.5f));
                // The local avatar uses AvatarBank.faceId with GameStatus.currentAIEmotion. The
                // enemy's avatar uses its own faceId and emotion from currentEnemyInfo, with the
                // same seven-per-face indexing.
                cardAvatarImage[0].overrideSprite = Sprite.Create(faceTexList[(AvatarBank.faceId - 1) * 7 + (int)GameStatus.currentAIEmotion],
                    new Rect(0.0f, 0.0f, faceTexList[(AvatarBank.faceId - 1) * 7 + (int)GameStatus.currentAIEmotion].width, faceTexList[(AvatarBank.faceId - 1) * 7 + (int)GameStatus.currentAIEmotion].height), new Vector2(0.5f, 0.5f));
                cardAvatarImage[1].overrideSprite = Sprite.Create(faceTexList[(GameStatus.currentEnemyInfo.faceId - 1) * 7 + (int)GameStatus.currentEnemyInfo.emotion],
                    new Rect(0.0f, 0.0f, faceTexList[(GameStatus.currentEnemyInfo.faceId - 1) * 7 + (int)GameStatus.currentEnemyInfo.emotion].width, faceTexList[(GameStatus.currentEnemyInfo.faceId - 1) * 7 + (int)GameStatus.currentEnemyInfo.emotion].height), new Vector2(0.5f, 0.5f));
                textNameText[0].text = "【" + SentenceBank.pack.sentences[AvatarBank.CurrentSkinNameKey].ToString() + "】";
                // The enemy name is shown as received, not looked up in SentenceBank.
                textNameText[1].text = "【" + GameStatus.currentEnemyInfo.name + "】";

                if (AIBank.AI[AvatarBank.faceId - 1].Rank >= 7)
                {
                    textRankText[0].text = SentenceBank.pack.sentences["text_robotHome_rank"].ToString() + "：" + SentenceBank.pack.sentences["text_rank_7"].ToString();
                }
                else
                {
                    textRankText[0].text = SentenceBank.pack.sentences["text_robotHome_rank"].ToString() + "：" + SentenceBank.pack.sentences["text_rank_" + AIBank.AI[AvatarBank.faceId - 1].Rank].ToString();
                }

                // Applies the same clamp at 7 as for the local rank, this time to the enemy's
                // reported rank.
                if (GameStatus.currentEnemyInfo.rank >= 7)
                {
                    textRankText[1].text = SentenceBank.pack.sentences["text_robotHome_rank"].ToString() + "：" + SentenceBank.pack.sentences["text_rank_7"].ToString();
                }
                else
                {
                    textRankText[1].text = SentenceBank.pack.sentences["text_robotHome_rank"].ToString() + "：" + SentenceBank.pack.sentences["text_rank_" + GameStatus.currentEnemyInfo.rank].ToString();
                }
                
               
                
                textLevelText[0].text = SentenceBank.pack.sentences["text_robotHome_lv"].ToString() + "：" + AIBank.AI[AvatarBank.faceId - 1].Level;
                textCPText[0].text = SentenceBank.pack.sentences["text_robotHome_CP"].ToString() + "：" + AIBank.AI[AvatarBank.faceId - 1].ChessPoint;
                textWordsText[0].text = MyStrFunc.speakingLines(GameStatus.AIWords, 6);
                textLevelText[1].text = SentenceBank.pack.sentences["text_robotHome_lv"].ToString() + "：" + GameStatus.currentEnemyInfo.level;
                textCPText[1].text = SentenceBank.pack.sentences["text_robotHome_CP"].ToString() + "：" + GameStatus.currentEnemyInfo.cp;
                textWordsText[1].text = MyStrFunc.speakingLines(GameStatus.currentEnemyInfo.aiWords, 6);

                break;
            // A single AI sits in slot 0, centred at y 0. The slot 1 elements get x values ten
            // times those used in the other layouts, and no slot 1 sprite or text is assigned
            // here.
            case GameMatchType.CVC:
                boardCardRT[0].localPosition = new Vector3(305f, 0f);
                boardCardRT[1].localPosition = new Vector3(3050f, 155f);
                cardAvatarRT[0].localPosition = new Vector3(380f, 0f);
                cardAvatarRT[1].localPosition = new Vector3(3800f, 155f);
                textNameRT[0].localPosition = new Vector3(190f, 140f);
                textNameRT[1].localPosition = new Vector3(1900f, 295f);
                textRankRT[0].localPosition = new Vector3(380f, 140f);
                textRankRT[1].localPosition = new Vector3(3800f, 295f);
                textLevelRT[0].localPosition = new Vector3(175f, 102f);
                textLevelRT[1].localPosition = new Vector3(1750f, 256f);
                textCPRT[0].localPosition = new Vector3(175f, 72f);
                textCPRT[1].localPosition = new Vector3(1750f, 226f);
                textWordsRT[0].localPosition = new Vector3(180f, -40f);
                textWordsRT[1].localPosition = new Vector3(1800f, 187f);
                btnCrossRT.localPosition = new Vector3(1680f, -169f);
                btnNotFirstRT.localPosition = new Vector3(1680f, -229f);
                // Only the slot 0 card is assigned here; its avatar comes from changeEmotion.
                boardCardImage[0].overrideSprite = Sprite.Create(roleBoardTex[1],
                    new Rect(0.0f, 0.0f, roleBoardTex[1].width, roleBoardTex[1].height), new Vector2(0.5f, 0.5f));
                textNameText[0].text = "【" + SentenceBank.pack.sentences[AvatarBank.CurrentSkinNameKey].ToString() + "】";
                if (AIBank.AI[AvatarBank.faceId - 1].Rank >= 7)
                {
                    textRankText[0].text = SentenceBank.pack.sentences["text_robotHome_rank"].ToString() + "：" + SentenceBank.pack.sentences["text_rank_7"].ToString();
                }
                else
                {
                    textRankText[0].text = SentenceBank.pack.sentences["text_robotHome_rank"].ToString() + "：" + SentenceBank.pack.sentences["text_rank_" + AIBank.AI[AvatarBank.faceId - 1].Rank].ToString();
                }
                textLevelText[0].text = SentenceBank.pack.sentences["text_robotHome_lv"].ToString() + "：" + AIBank.AI[AvatarBank.faceId - 1].Level;
                textCPText[0].text = SentenceBank.pack.sentences["text_robotHome_CP"].ToString() + "：" + AIBank.AI[AvatarBank.faceId - 1].ChessPoint;
                textWordsText[0].text = "...";
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Refreshes avatars after an emotion change and repositions the two buttons. Each replaced
    /// avatar sprite is destroyed before a new one is created from faceTexList, so only the sprite
    /// from the latest call stays on the Image. For PVP, the method only clears the flag.
    /// </summary>
    public void changeEmotion()
    {
        // Cleared before the work, as in changeBoardCardUI.
        GameStatus.emotionUIChanged = false;

        switch (GameStatus.CurrentMatchType)
        {
            case GameMatchType.PVP:
                break;
            case GameMatchType.PVE:
                // The previous override sprite is destroyed before the new one, built from the
                // AI's face and current emotion, replaces it.
                Destroy(cardAvatarImage[1].overrideSprite);
                cardAvatarImage[1].overrideSprite = Sprite.Create(faceTexList[(AvatarBank.faceId - 1) * 7 + (int)GameStatus.currentAIEmotion],
                    new Rect(0.0f, 0.0f, faceTexList[(AvatarBank.faceId - 1) * 7 + (int)GameStatus.currentAIEmotion].width, faceTexList[(AvatarBank.faceId - 1) * 7 + (int)GameStatus.currentAIEmotion].height), new Vector2(0.5f, 0.5f));

                // Before the first move (stepCount 0), both buttons sit at x 168, 30 units higher
                // than later. Once a move is made, btnCross returns to y -169 and btnNotFirst
                // moves to x 1680.
                if (GameStatus.stepCount == 0)
                {
                    btnCrossRT.localPosition = new Vector3(168f, -139f);
                    btnNotFirstRT.localPosition = new Vector3(168f, -199f);
                }
                else
                {
                    btnCrossRT.localPosition = new Vector3(168f, -169f);
                    btnNotFirstRT.localPosition = new Vector3(1680f, -229f);
                }
                break;
            // Both avatars are rebuilt: slot 0 from the local face and emotion, slot 1 from
            // currentEnemyInfo.
            case GameMatchType.lan:
                Destroy(cardAvatarImage[0].overrideSprite);
                cardAvatarImage[0].overrideSprite = Sprite.Create(faceTexList[(AvatarBank.faceId - 1) * 7 + (int)GameStatus.currentAIEmotion],
                    new Rect(0.0f, 0.0f, faceTexList[(AvatarBank.faceId - 1) * 7 + (int)GameStatus.currentAIEmotion].width, faceTexList[(AvatarBank.faceId - 1) * 7 + (int)GameStatus.currentAIEmotion].height), new Vector2(0.5f, 0.5f));
                Destroy(cardAvatarImage[1].overrideSprite);
                cardAvatarImage[1].overrideSprite = Sprite.Create(faceTexList[(GameStatus.currentEnemyInfo.faceId - 1) * 7 + (int)GameStatus.currentEnemyInfo.emotion],
                    new Rect(0.0f, 0.0f, faceTexList[(GameStatus.currentEnemyInfo.faceId - 1) * 7 + (int)GameStatus.currentEnemyInfo.emotion].width, faceTexList[(GameStatus.currentEnemyInfo.faceId - 1) * 7 + (int)GameStatus.currentEnemyInfo.emotion].height), new Vector2(0.5f, 0.5f));
                // lan and CVC both place the two buttons at x 1680, at y -139 and y -199.
                btnCrossRT.localPosition = new Vector3(1680f, -139f);
                btnNotFirstRT.localPosition = new Vector3(1680f, -199f);
                break;
            // Only the slot 0 avatar exists in CVC.
            case GameMatchType.CVC:
                Destroy(cardAvatarImage[0].overrideSprite);
                cardAvatarImage[0].overrideSprite = Sprite.Create(faceTexList[(AvatarBank.faceId - 1) * 7 + (int)GameStatus.currentAIEmotion],
                    new Rect(0.0f, 0.0f, faceTexList[(AvatarBank.faceId - 1) * 7 + (int)GameStatus.currentAIEmotion].width, faceTexList[(AvatarBank.faceId - 1) * 7 + (int)GameStatus.currentAIEmotion].height), new Vector2(0.5f, 0.5f));
                btnCrossRT.localPosition = new Vector3(1680f, -139f);
                btnNotFirstRT.localPosition = new Vector3(1680f, -199f);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Re-renders only the level and chess point labels for the local AI after aiInfoChanged,
    /// reading AIBank.AI[faceId - 1]. It writes slot 1 in PVE and slot 0 in lan. Rank, name and
    /// speech are left to changeBoardCardUI and Update, and PVP and CVC only clear the flag.
    /// </summary>
    public void changePlayerInfo()
    {
        // Cleared unconditionally, even for match types that update nothing.
        GameStatus.aiInfoChanged = false;

        switch (GameStatus.CurrentMatchType)
        {
            case GameMatchType.PVP:
                break;
            case GameMatchType.PVE:
                textLevelText[1].text = SentenceBank.pack.sentences["text_robotHome_lv"].ToString() + "：" + AIBank.AI[AvatarBank.faceId - 1].Level;
                textCPText[1].text = SentenceBank.pack.sentences["text_robotHome_CP"].ToString() + "：" + AIBank.AI[AvatarBank.faceId - 1].ChessPoint;
                break;
            case GameMatchType.lan:
                textLevelText[0].text = SentenceBank.pack.sentences["text_robotHome_lv"].ToString() + "：" + AIBank.AI[AvatarBank.faceId - 1].Level;
                textCPText[0].text = SentenceBank.pack.sentences["text_robotHome_CP"].ToString() + "：" + AIBank.AI[AvatarBank.faceId - 1].ChessPoint;
                break;
            case GameMatchType.CVC:
                break;
            default:
                break;
        }
    }
}
