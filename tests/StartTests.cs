/*
 * Checks start-up and the menus through Host. A loaded sentence pack leads to the battle menu,
 * while a data folder without the pack holds the game on its loading screen. It also covers
 * cycling pages with the side arrows, link clicks, Escape, the board-size key and the F5 skill
 * dump. Hero, skin and robot state must survive restarts with the same prefs.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The start and the menus, through MainGame as the example joins it
public class StartTests
{
	[Fact]
	public void PackLoadsAndBattleMenuOpens()
	{
		Game.start();
		Assert.Equal(sceneState.battleMenu, GameStatus.currentSceneState);
		Assert.Equal("至少要划掉一个棋子", SentenceBank.pack.sentences["msg_error_atLeastOne"]);
	}

	[Fact]
	public void MissingPackStaysOnLoading()
	{
		// A new, empty temp folder as data path has no pack to load.
		string screen = Game.start(dataPath: Directory.CreateTempSubdirectory().FullName).screen();
		Assert.Equal(sceneState.loadingInOpen, GameStatus.currentSceneState);
		Assert.Contains("bullet: load outside failed", screen);
	}

	[Fact]
	public void MenusLinksCanvasesAndEscape()
	{
		Host host = Game.start();
		Assert.DoesNotContain("canvas", host.screen());
		// The right arrow at 1200,330 goes from battle menu to help, author info and robot home;
		// the left arrow at 50,330 walks back and wraps from battle menu to robot home.
		Assert.Contains("canvas help", host.run("click 1200 330"));
		Assert.Contains("[authorInfo]", host.run("click 1200 330"));
		// Each link click shows up as an OpenURL log line.
		string screen = host.run("click 640 280") + host.run("click 640 200") + host.run("click 640 120");
		Assert.Contains("log: OpenURL https://group.example/join", screen);
		Assert.Contains("log: OpenURL https://developer.example/page", screen);
		Assert.Contains("log: OpenURL https://social.example/profile", screen);
		screen = host.run("click 1200 330");
		Assert.Contains("[robotHome]", screen);
		Assert.Contains("canvas robot home", screen);
		Assert.DoesNotContain("canvas help", screen);
		Assert.Contains("[authorInfo]", host.run("click 50 330"));
		Assert.Contains("[help]", host.run("click 50 330"));
		Assert.Contains("[battleMenu]", host.run("click 50 330"));
		Assert.Contains("[robotHome]", host.run("click 50 330"));
		Assert.False(Application.quitRequested);
		host.run("key Escape");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void BoardSizeKeySetsNextMatch()
	{
		Host host = Game.start();
		host.run("key Alpha5");
		host.run("click 300 450");
		Assert.Equal(5, GameStatus.currentBoardSize);
		Assert.Equal(5, GameStatus.mainMatrix.width);
	}

	[Fact]
	public void F5LogsFirstEightSkillLists()
	{
		string screen = Game.start().run("key F5");
		Assert.Contains("log: 1:[1,1,1]\n2:\n3:[1,1,1;1,1,1;1,1,1]", screen);
		Assert.Contains("8:", screen);
	}

	[Fact]
	public void HeroAndCollectionKeptAfterRestart()
	{
		Host host = Game.start();
		// changeHero takes no argument, so adding one is refused.
		Assert.Contains("bad command", host.run("button changeHero 1"));
		host.run("button changeHero");
		Assert.Equal(2, AvatarBank.faceId);
		host.run("button openTheShop 1");
		Assert.Equal(sceneState.shop_Hero, GameStatus.currentSceneState);
		// The skin is set directly so the restart below can show it was kept.
		AvatarBank.hasGetSkin[3] = true;
		host.run("button exit");
		Assert.Equal(sceneState.robotHome, GameStatus.currentSceneState);

		AIBank.AI[1].exp = 7;
		// AI[1] is saved through saveAI(2); the restart reads exp 7 back.
		AIBank.saveAI(2);
		// Switching back makes hero 1 the one in place before the restart.
		host.run("button changeHero");

		host = Game.start(samePrefs: true);
		Assert.Equal(1, AvatarBank.faceId);
		Assert.True(AvatarBank.hasGetSkin[3]);
		host.run("button changeHero");
		Assert.Equal(7, AIBank.AI[1].exp);
		Game.start(samePrefs: true);
		Assert.Equal("幻月", SentenceBank.pack.sentences[AvatarBank.CurrentSkinNameKey]);
	}
}
