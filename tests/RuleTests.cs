/*
 * Calls GameStatus, ChildMatrix, AIPack and MyMathf directly, without Host commands. It checks
 * move checking and the winner it decides, and the grouping of pieces into shapes. It also covers
 * skills written to XML and read back, the search for new skills, and the robot choosing moves
 * that reach known skills.
 */
using UnityEngine;
using Xunit;

// The rules that the matches rest on: moves, winner, groups, skills
public class RuleTests
{
	/// <summary>
	/// Coordinates are 1-based; checkStep reads the move from these two GameStatus fields.
	/// </summary>
	static lineCord step(int x1, int y1, int x2, int y2)
	{
		GameStatus.currentStartCord = new Vector2(x1, y1);
		GameStatus.currentEndCord = new Vector2(x2, y2);
		return GameStatus.checkStep();
	}

	static void startPVE(int n)
	{
		Game.start();
		GameStatus.userSetBoardSize = n;
		GameStatus.startPVE();
	}

	[Fact]
	public void CheckStepTrimsEmptyEndsAndDecidesWinner()
	{
		Game.start();
		GameStatus.userSetBoardSize = 4;
		GameStatus.startPVP();
		Game.board(2, 1, 3, 1, 1, 2, 1, 3, 1, 4);
		// Row 1 holds pieces only at 2,1 and 3,1, so the line is trimmed to them; pieces remain,
		// so winner is 0.
		lineCord lc = step(1, 1, 4, 1);
		Assert.Equal((2, 1, 3, 1, 0), (lc.x1, lc.y1, lc.x2, lc.y2, lc.winner));
		// Ends given in reverse come back in order. This move leaves only 1,2, and the winner is
		// 2, the player who moved.
		lc = step(1, 4, 1, 3);
		Assert.Equal((1, 3, 1, 4, 2), (lc.x1, lc.y1, lc.x2, lc.y2, lc.winner));
		Assert.Equal(sceneState.finalConclusion, GameStatus.currentSceneState);

		GameStatus.startPVP();
		Game.board(3, 3);
		// Crossing the last piece makes player 2 the winner.
		Assert.Equal(2, step(3, 3, 3, 3).winner);
		// A move starting at 0,0 comes back with x1 of 0.
		Assert.Equal(0, step(0, 0, 3, 3).x1);
	}

	[Fact]
	public void GroupsAreTheSameShapesWhateverTheirPlaceAndOrder()
	{
		ChildMatrix a = new ChildMatrix(4, 4, 0, 0, 3, 0, true);
		ChildMatrix b = new ChildMatrix(4, 4, 0, 0, 3, 0, true);
		// Both boards hold a domino, a single and a three-cell corner, set at different places and
		// in a different order.
		foreach (int[] c in new[] { new[] { 0, 0 }, new[] { 1, 0 }, new[] { 3, 3 }, new[] { 0, 2 }, new[] { 0, 3 }, new[] { 1, 3 } }) a.matrix[c[0], c[1]] = 1;
		foreach (int[] c in new[] { new[] { 2, 1 }, new[] { 2, 2 }, new[] { 3, 2 }, new[] { 0, 3 }, new[] { 0, 0 }, new[] { 1, 0 } }) b.matrix[c[0], c[1]] = 1;
		a.regenerateChildMatrixTotal();
		b.regenerateChildMatrixTotal();
		Assert.Equal(3, a.childMatrixCount);
		// Groups are listed in one fixed order, so both boards give the same string.
		Assert.Equal("1,1,1;2,1,3;2,2,1,3", a.currentTrueCMG.CompressedNumsStr);
		Assert.Equal(a.currentTrueCMG.CompressedNumsStr, b.currentTrueCMG.CompressedNumsStr);
		ChildMatrix single = a.currentCMG.matrixList.Find(cm => cm.width == 1);
		Assert.Equal((3, 3), (single.x, single.y));
	}

	[Fact]
	public void SkillsRoundTripThroughXmlAndAreKeptOnce()
	{
		AIPack ai = new AIPack();
		ChildMatrix square = new ChildMatrix(2, 2, 0, 0, 3, 0, false);
		square.decompressIntToMatrix();
		square.regenerateChildMatrixTotal();
		ai.skillBankList[0].addSkill(square.currentTrueCMG);
		// The second add of the same group leaves the count at 2.
		ai.skillBankList[0].addSkill(square.currentTrueCMG);
		Assert.Equal(2, ai.skillBankList[0].skillList.Count);
		AIPack loaded = new AIPack();
		loaded.loadFromXml(ai.AISkillXMLString);
		// All 41 banks must match after the XML round trip, not only the one written to.
		for (int k = 0; k < 41; k++) Assert.Equal(ai.skillBankList[k].skillListXMLString, loaded.skillBankList[k].skillListXMLString);
		Assert.True(loaded.skillBankList[0].checkIsSkilled(square));
	}

	[Fact]
	public void CheckNewSkillLeavesOutMovesKnownToLose()
	{
		startPVE(4);
		Game.board(1, 1, 2, 1);
		Assert.Equal(2, MyMathf.checkNewSkill(GameStatus.mainMatrix).Count);
		Game.board(1, 1, 2, 1, 1, 2);
		Assert.All(MyMathf.checkNewSkill(GameStatus.mainMatrix), c => Assert.Equal(2, c.orderValue));
		Assert.Equal(2, MyMathf.checkNewSkill(GameStatus.mainMatrix).Count);
		// From the full 2x2 square, no new skill is found.
		Game.board(1, 1, 2, 1, 1, 2, 2, 2);
		Assert.Empty(MyMathf.checkNewSkill(GameStatus.mainMatrix));
	}

	[Fact]
	public void RobotMovesIntoSkillsByEachKind()
	{
		startPVE(5);
		int[][] boards =
		{
			new[] { 1, 1, 3, 1, 5, 1, 1, 3, 2, 3 },	// crossing the whole domino leaves three singles
			new[] { 1, 1, 2, 1 },	// one of a domino leaves a single
			new[] { 1, 1, 2, 1, 3, 1, 4, 1, 5, 1, 1, 2, 3, 2, 5, 2 },	// crossing the comb's back splits it into three singles
		};
		string[] left = { "1,1,1;1,1,1;1,1,1", "1,1,1", "1,1,1;1,1,1;1,1,1" };
		for (int i = 0; i < 3; i++)
		{
			Game.board(boards[i]);
			// Cleared before each turn, so the later check shows that this turn set it.
			GameStatus.hasConfidenceToWin = false;
			GameStatus.AITurn();
			Assert.Equal(left[i], GameStatus.mainMatrix.currentTrueCMG.CompressedNumsStr);
			Assert.True(GameStatus.hasConfidenceToWin);
		}
	}
}
