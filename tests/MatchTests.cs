/*
 * Plays whole matches through the Host command interface. The cases are a human-only game that
 * walks through each rejected move, a human against the robot until the end, and a player leaving
 * mid-match. The robot also plays itself and learns a losing position, saves it, and uses it after
 * a restart. Drag coordinates are 1-based, column then row.
 */
using System.Text;
using Xunit;

// The matches and the learning robot, each through MainGame as the example joins it
public class MatchTests
{
	[Fact]
	public void HumanAgainstHuman()
	{
		Host host = Game.start();
		host.run("key Alpha4");
		host.run("click 300 450");
		host.run("drag 1 1 2 2");
		// A diagonal line is refused and the turn stays with player 1.
		Assert.Contains("bullet: 只能在同一行或同一列划线", host.run("button confirmCross"));
		Assert.True(GameStatus.isPlayer1Turn);
		host.run("drag 1 1 4 1");
		host.run("button confirmCross");
		Assert.False(GameStatus.isPlayer1Turn);
		// Row 1 was cleared by player 1, so this line crosses nothing.
		host.run("drag 1 1 3 1");
		Assert.Contains("bullet: 至少要划掉一个棋子", host.run("button confirmCross"));
		host.run("drag 2 2 2 2");
		host.run("button confirmCross");
		// 2,2 was just crossed, which leaves a gap inside this row.
		host.run("drag 1 2 4 2");
		Assert.Contains("bullet: 划线中间不能有空位", host.run("button confirmCross"));
		Assert.True(GameStatus.isPlayer1Turn);
		// These leave only 1,2 on the board; player 1 made that last move and is named winner.
		foreach (string line in new[] { "drag 3 2 4 2", "drag 4 3 1 3", "drag 1 4 4 4" })
		{
			host.run(line);
			host.run("button confirmCross");
		}
		Assert.Contains("winner: player 1", host.screen());
		Assert.Equal(sceneState.finalConclusion, GameStatus.currentSceneState);
		Assert.Contains("[battleMenu]", host.run("click 1000 50"));
	}

	[Fact]
	public void HumanAgainstRobotToTheEnd()
	{
		Host host = Game.start();
		host.run("key Alpha4");
		string screen = host.run("click 900 450");
		Assert.Contains("[letAIFirst button]", screen);
		Assert.Contains("【紫数学】 | 段位：青铜 | 等级：1 | 棋力：5", screen);
		host.run("button letAIFirst");
		host.run("button letAIFirst");
		host.run("wait 1");
		Assert.Equal(16, Game.pieces());
		// After one second the robot has not moved yet, and by two and a half seconds it has.
		host.run("wait 1.5");
		Assert.True(Game.pieces() < 16);
		Assert.True(GameStatus.isPlayer1Turn);
		Assert.Contains("robot (angry): 不要戳我的脸！", host.run("click 1000 500"));
		for (int i = 0; i < 40 && GameStatus.currentSceneState == sceneState.localPVE; i++)
		{
			// The robot moves during waits; the loop gives up after 40 rounds.
			if (!GameStatus.isPlayer1Turn) { host.run("wait 0.5"); continue; }
			// Scans cells in order, with column (c-1)%4 and row (c-1)/4 against the matrix indexed
			// [x,y]; c=6 is x 1, y 1, giving "drag 2 2 2 2". Each human move crosses one present
			// piece.
			int c = 1;
			while (GameStatus.mainMatrix.matrix[(c - 1) % 4, (c - 1) / 4] == 0) c++;
			host.run("drag " + ((c - 1) % 4 + 1) + " " + ((c - 1) / 4 + 1) + " " + ((c - 1) % 4 + 1) + " " + ((c - 1) / 4 + 1));
			host.run("button confirmCross");
		}
		Assert.Equal(sceneState.finalConclusion, GameStatus.currentSceneState);
		// The robot is player 2 here, so its win means laugh and its loss sad.
		robotEmotion final = GameStatus.winner == 2 ? robotEmotion.laugh : robotEmotion.sad;
		Assert.Equal(final, GameStatus.currentAIEmotion);
		Assert.Contains("[robotFinalFeelingWords]", host.run("click 640 360"));
		Assert.Contains("[battleMenu]", host.run("click 1000 50"));
	}

	[Fact]
	public void PlayerRunsAwayFromRobot()
	{
		Host host = Game.start();
		host.run("click 900 450");
		host.run("drag 1 1 1 1");
		host.run("button confirmCross");
		Assert.Contains("robot (nervous): 你怎么走了？", host.run("button exit"));
		Assert.Equal(sceneState.playerRunAway, GameStatus.currentSceneState);
		Assert.Contains("[battleMenu]", host.run("click 1000 50"));
	}

	[Fact]
	public void RobotAgainstItself()
	{
		Host host = Game.start();
		host.run("key Alpha5");
		host.run("click 900 150");
		// Alpha5 sets a 5 by 5 board; the self-play match is expected to end with one piece or
		// none.
		Game.waitFor(host, sceneState.finalConclusion, 300);
		Assert.True(Game.pieces() <= 1);
		Assert.Equal(1, AIBank.AI[0].selfPlayCount);
		Assert.Contains("[battleMenu]", host.run("click 1000 50"));
	}

	[Fact]
	public void RobotLearnsLosingPositionKeepsAndUsesIt()
	{
		Host host = Game.start();
		host.run("key Alpha4");
		// Experience starts at 4, so what it gains over these two games brings it to 5 and level
		// 2.
		AIBank.AI[0].exp = 4;
		StringBuilder screens = new StringBuilder();
		for (int i = 0; i < 2; i++)
		{
			host.run("click 900 450");
			// A full 2x2 square with the robot to move, the same position in both games.
			Game.board(1, 1, 2, 1, 1, 2, 2, 2);
			host.run("button letAIFirst");
			screens.Append(host.run("wait 2.5"));
			host.run("button exit");
			host.run("click 1000 50");
		}
		Assert.Contains("bullet: 【紫数学】学会了一个新技能", screens.ToString());
		Assert.Contains("bullet: 【紫数学】升级了！等级2", screens.ToString());

		// Restarting with the same prefs reloads the robot, which shows that the skill, experience
		// and match count were saved.
		Game.start(samePrefs: true);
		Assert.Equal("[1,1,1][2,2,3,3]\n", AIBank.AI[0].skillBankList[0].getOutputSkillList());
		Assert.Equal(5, AIBank.AI[0].exp);
		Assert.Equal(2, AIBank.AI[0].pvcCount);
		host = Game.start(samePrefs: true);
		host.run("key Alpha4");
		host.run("click 900 450");
		// The square plus a pair below it; the robot crosses that pair to leave the learned
		// square, and smiles.
		Game.board(1, 1, 2, 1, 1, 2, 2, 2, 1, 3, 2, 3);
		host.run("button letAIFirst");
		host.run("wait 2.5");
		Assert.Equal("2,2,3,3", GameStatus.mainMatrix.currentTrueCMG.CompressedNumsStr);
		Assert.Equal(robotEmotion.smile, GameStatus.currentAIEmotion);
	}
}
