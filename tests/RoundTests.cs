/*
 * Drives the game end to end through the Play harness: each test boots with a remote data string
 * or the shipped data, runs scripted presses and waits, then checks the static state in _manager,
 * _data_editor, GameState_ and mission_ and the page text returned by Show. A remote string has
 * three sections split by "|": tab-separated wave rows, mission rows, then comma-separated config
 * keys. The parsed copy is cached in PlayerPrefs under DataGameLoadingFinish and read from
 * Scenes.RemotePath, so the load tests restart and check that earlier values survive. Most tests
 * end with NoErrors, so an error logged anywhere in the round fails them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Boot, the start page and a round.
/// </summary>
public class RoundTests
{
	/// <summary>
	/// One wave row, one mission row and config that sets start coins to 2500 and starting lives to
	/// 4. The tests read these figures back after boot and after play begins.
	/// </summary>
	const string Remote = "20\t0\t1\t20\t0\t0\t10\t1\t1\t0\t0\t0\t0\t0\t8|killChicken\t3\teasy\tKill 3 chickens\t1|StartCoin:2500,MyHpStart:4";

	/// <summary>
	/// StartCoin reaches _data_editor at boot and _manager.Coin on play, and MyHpStart becomes
	/// _manager.Live. After the remote file is deleted, the restart logs loadfail but still reads
	/// 2500, taken from the copy the first boot cached.
	/// </summary>
	[Fact]
	public void BootPlaysTheMovieOnceAppliesRemoteDataAndOpensTheStartPage()
	{
		Play p = Play.Boot(Remote);
		Assert.Equal(1, Application.loadedLevel);
		// The log is split into lines and exactly one may start with PlayFullScreenMovie, so a
		// second movie call during boot fails the test.
		Assert.Single(p.Log.ToString().Split("\n"), l => l.StartsWith("PlayFullScreenMovie"));
		Assert.Contains("[StartPage(Clone)]", p.Show());
		Assert.Equal(2500, _data_editor.StartCoin_);
		Assert.Equal("Kill 3 chickens", mission_.MissionActiveList[0]._description);
		p.Do("press StartPage(Clone) _OnPlay");
		Assert.Equal(4, _manager.Live);
		Assert.Equal(2500, _manager.Coin);
		System.IO.File.Delete(Scenes.RemotePath);
		p.Restart();
		Assert.Contains("loadfail", p.Log.ToString());
		Assert.Equal(2500, _data_editor.StartCoin_);
		p.NoErrors();
	}

	/// <summary>
	/// A download with fewer than three sections, or an error page, leaves the cached copy in use.
	/// </summary>
	[Fact]
	public void ABrokenDownloadFallsBackOnTheCachedCopy()
	{
		Play p = Play.Boot(Remote);
		// Keeping everything before the last "|" leaves two of the three sections, so this file
		// counts as broken.
		System.IO.File.WriteAllText(Scenes.RemotePath, Remote.Substring(0, Remote.LastIndexOf('|')));
		p.Restart();
		Assert.Equal(2500, _data_editor.StartCoin_);
		// Binding to port 0 makes the OS pick a free port, and stopping the listener at once frees
		// that port for the HttpListener.
		var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		listener.Start();
		int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		using var server = new System.Net.HttpListener();
		server.Prefixes.Add("http://localhost:" + port + "/");
		server.Start();
		// Answers a single request with a 404 whose body still splits into three sections on "|",
		// so only the error status can mark this download as broken.
		server.BeginGetContext(r =>
		{
			var c = server.EndGetContext(r);
			c.Response.StatusCode = 404;
			c.Response.OutputStream.Write(System.Text.Encoding.UTF8.GetBytes("a|Not|Found"));
			c.Response.Close();
		}, null);
		// Pointing RemotePath at the local server makes the next restart fetch over HTTP instead
		// of reading a file.
		Scenes.RemotePath = "http://localhost:" + port + "/";
		p.Restart();
		Assert.Equal(2500, _data_editor.StartCoin_);
		// The cached copy is still the full Remote string, so neither broken load overwrote it.
		Assert.Equal(Remote, PlayerPrefs.GetString("DataGameLoadingFinish"));
		p.NoErrors();
	}

	/// <summary>
	/// Uses the shipped data. After three seconds of play, one tap gives one point, 10 coins, and
	/// one count each in the round kill counter and the killTotal mission counter.
	/// </summary>
	[Fact]
	public void TappedBirdDiesAndPaysPointsCoinsAndMissionEvents()
	{
		Play p = Play.Boot();
		p.Do("press StartPage(Clone) _OnPlay", "wait 3");
		int coins = _manager.Coin;
		p.TapBird();
		Assert.Equal(1, GameState_.Point);
		Assert.Equal(coins + 10, _manager.Coin);
		Assert.Equal(1, _manager.KillAll_Count);
		Assert.Equal(1, mission_.KeepCounts[(int)MISSION_Keeper.killTotal]);
		p.NoErrors();
	}

	/// <summary>
	/// After the one tap, the remaining birds reach home within 30 s and use up all 4 lives. The
	/// round stops on the RebornPage, and declining with _OnDes, then waiting and closing, leads to
	/// the DeadPage, where the points are saved as TOPPOINT.
	/// </summary>
	[Fact]
	public void BirdsReachingHomeCostLivesAndTheRoundEndsOnTheDeadPageWithTheRecord()
	{
		Play p = Play.Boot(Remote);
		p.Do("press StartPage(Clone) _OnPlay", "wait 3");
		p.TapBird();
		p.Do("wait 30");
		Assert.False(_manager.playing);
		Assert.Equal(0, _manager.Live);
		// Both counters are still 1, so birds that got home added no points and no kills.
		Assert.Equal((1, 1), (GameState_.Point, _manager.KillAll_Count));
		Assert.Contains("[RebornPage(Clone)]", p.Show());
		p.Do("press RebornPage(Clone) _OnDes", "wait 9", "press close");
		Assert.Contains("[DeadPage(Clone)]", p.Show());
		Assert.True(GameState_.Point > 0);
		Assert.Equal(GameState_.Point, PlayerPrefs.GetInt("TOPPOINT"));
		p.NoErrors();
	}

	/// <summary>
	/// The shipped file gives ten rows, and row index 2 is checked column by column against
	/// WaveData. Booting again with Remote replaces the list with its single row, whose last column
	/// sets ChickenBossLife to 8.
	/// </summary>
	[Fact]
	public void WavesParseFromTheShippedFileOrTheRemoteCopy()
	{
		Play.Boot();
		Assert.Equal(10, _manager.mg.gen.WaveList.Count);
		WaveData w = _manager.mg.gen.WaveList[2];
		Assert.Equal((40f, 1, 1.3f, 10, 5, 1.05f, 2, 1, 14), (w.LifeTime, w.Extra, w.GenTime, w.ChangeDef, w.ChangeBoom, w.Speed, w.Seagull, w.Owl, w.ChickenBossLife));
		Play.Boot(Remote);
		Assert.Single(_manager.mg.gen.WaveList);
		Assert.Equal(8, _manager.mg.gen.WaveList[0].ChickenBossLife);
	}

	/// <summary>
	/// A wave drops its row's birds among chickens, shields and bombs by its chances, then the
	/// boss, whose death starts the next wave.
	/// </summary>
	[Fact]
	public void WaveDropsItsBirdsThenTheBossWhoseDeathStartsTheNextWave()
	{
		// Two wave rows whose first ends with boss life 3. MyHpStart 50 keeps birds that get home
		// from ending the round during the checks, and after 5.1 s the first wave has dropped its
		// birds but not yet its boss.
		Play p = Play.Boot("4\t1\t1\t20\t100\t0\t0\t1\t2\t2\t0\t0\t0\t0\t3\n9\t0\t1\t20\t0\t0\t0\t1\t1\t0\t0\t0\t0\t0\t5|killTotal\t50\teasy\tKill 50 birds\t1|MyHpStart:50");
		p.Do("press StartPage(Clone) _OnPlay", "wait 5.1");
		_chicken[] birds = _manager.mg.gen.GroupChicken.GetComponentsInChildren<_chicken>();
		Assert.Equal(2, birds.Count(b => b._chickentype == ChickenType.Seagull));
		Assert.Equal(3, birds.Count(b => b._chickentype == ChickenType.DefNullChicken));
		Assert.All(birds.Where(b => b._chickentype == ChickenType.DefNullChicken), b => Assert.True(b._objDef.activeSelf && !b._objBoom.activeSelf && b.live == 2));
		Assert.DoesNotContain(birds, b => b._chickentype == ChickenType.BossChicken);
		// The tap lands on a shielded bird: the killDefChicken counter rises while KillAll_Count
		// stays 0, so a shield hit is not a kill.
		p.TapBird();
		Assert.Equal((0, 1), (_manager.KillAll_Count, mission_.KeepCounts[(int)MISSION_Keeper.killDefChicken]));
		p.Do("wait 1");
		_chicken boss = _manager.mg.gen.GroupChicken.GetComponentsInChildren<_chicken>().Single(b => b._chickentype == ChickenType.BossChicken);
		// The boss life equals the last column of the first row, so three boss taps kill it.
		Assert.Equal(3, boss.live);
		for (int i = 0; i < 3; i++) p.TapBird(ChickenType.BossChicken);
		Assert.Equal(1, _manager.KillBoss_Count);
		// The boss death moves the generator to wave 1 and sets changeChickenDef back to 0.
		Assert.Equal(1, _manager.mg.gen.wave);
		Assert.Equal(0, _manager.mg.gen.changeChickenDef);
		p.NoErrors();
	}

	/// <summary>
	/// A row whose ItemTime comes every two seconds with a ChangeItem of 100.
	/// </summary>
	[Fact]
	public void WaveRowsBringPowerUpsThatDoubleCoinsOrShootForThePlayer()
	{
		Play p = Play.Boot("20\t0\t1\t2\t0\t0\t100\t1\t1\t0\t0\t0\t0\t0\t8|killTotal\t1000\teasy\tKill 1000 birds\t1|MyHpStart:100");
		p.Do("press StartPage(Clone) _OnPlay");
		// WaitFor watches the log for up to 30 s. The autobot shoots by itself, so 1.5 s later a
		// bird has died without any tap.
		p.WaitFor("power-up autobot", 30);
		p.Do("wait 1.5");
		Assert.True(_manager.KillAll_Count > 0);
		p.WaitFor("power-up x2coin", 30);
		int coins = _manager.Coin;
		// Under x2coin one kill pays 20 coins, twice the 10 paid in the plain tap test.
		p.TapBird();
		Assert.Equal(coins + 20, _manager.Coin);
		p.NoErrors();
	}

	[Fact]
	public void TokensAreSavedAndThoseWonInARoundCounted()
	{
		Play p = Play.Boot();
		p.Do("press StartPage(Clone) _OnPlay");
		// changeToken stores the count, so after the in-memory value is zeroed, LoadData reads
		// back 17 from storage, while TokenGet keeps the 5 won this round.
		_manager.mg.ui.changeToken(5);
		_data_editor.token = 0;
		_data_editor.LoadData();
		Assert.Equal(17, _data_editor.token);
		Assert.Equal(5, _manager.TokenGet);
		p.NoErrors();
	}

	[Fact]
	public void BirdsBornInsideAClearingBlastDieWithoutAnError()
	{
		// A GenTime of 0.05 spawns birds almost constantly, and 20000 coins pay for the blast.
		// Birds born while the blast is clearing must die without a logged error, for more than
		// ten kills in total.
		Play p = Play.Boot("20\t0\t0.05\t20\t0\t0\t0\t1\t1\t0\t0\t0\t0\t0\t8|killTotal\t1000\teasy\tKill 1000 birds\t1|StartCoin:20000");
		p.Do("press StartPage(Clone) _OnPlay", "wait 1", "press pause", "press shopTab", "press buyBoomClear", "wait 0.5");
		Assert.True(_manager.KillAll_Count > 10);
		p.NoErrors();
	}

	/// <summary>
	/// With the offer used, the second bird home takes the last life and ends the round at once;
	/// birds that get home pay nothing.
	/// </summary>
	[Fact]
	public void WithTheOfferUsedTheNextBirdHomeEndsTheRoundUnpaid()
	{
		Play p = Play.Boot("6\t0\t3\t20\t0\t0\t0\t1\t1\t0\t0\t0\t0\t0\t8|killTotal\t1000\teasy\tKill 1000 birds\t1|MyHpStart:1");
		p.Do("press StartPage(Clone) _OnPlay");
		p.WaitFor("[RebornPage(Clone)]");
		p.Do("press accept", "wait 0.1", "press goon", "wait 6");
		// Every figure on the DeadPage is 0, because no bird was shot and birds that reach home
		// pay nothing.
		Assert.Contains("[DeadPage(Clone)] point: 0 | best: 0 | coins: 0 | tokens: 0 | kills: 0", p.Show());
		p.NoErrors();
	}

	[Fact]
	public void AfterTheOfferALandedBossIsFollowedByTheNextWave()
	{
		// A one-row wave with 100 lives. After 2 s one tap clears the ordinary bird, and one
		// second later the boss is on screen.
		Play p = Play.Boot("1\t0\t1\t20\t0\t0\t0\t1\t1\t0\t0\t0\t0\t0\t8|killTotal\t1000\teasy\tKill 1000 birds\t1|MyHpStart:100");
		p.Do("press StartPage(Clone) _OnPlay", "wait 2");
		p.TapBird();
		p.Do("wait 1");
		// Moving the boss down to y -3 makes it land at once, and the RebornPage must appear
		// within 1 s.
		_manager.mg.gen.GroupChicken.GetComponentsInChildren<_chicken>().Single(b => b._chickentype == ChickenType.BossChicken).transform.position = new Vector3(0, -3, 0);
		p.WaitFor("[RebornPage(Clone)]", 1);
		// After the player accepts and goes on, the generator is on wave 1 and the first bird it
		// lists is a DefNullChicken.
		p.Do("press accept", "wait 0.1", "press goon", "wait 1.5");
		Assert.Equal(1, _manager.mg.gen.wave);
		Assert.Contains("birds 1 [DefNullChicken", p.Show());
		p.NoErrors();
	}
}
