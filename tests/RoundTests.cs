using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1 to 3: boot, the start page and a round.
/// </summary>
public class RoundTests
{
	const string Remote = "20\t0\t1\t20\t0\t0\t10\t1\t1\t0\t0\t0\t0\t0\t8|killChicken\t3\teasy\tKill 3 chickens\t1|StartCoin:2500,MyHpStart:4";

	[Fact]
	public void BootPlaysTheMovieOnceAppliesRemoteDataAndOpensTheStartPage()
	{
		Play p = Play.Boot(Remote);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Single(p.Log.ToString().Split('\n').Where(l => l.StartsWith("PlayFullScreenMovie")));
		Assert.Contains("[StartPage(Clone)]", p.Show());
		Assert.Equal(2500, _data_editor.StartCoin_);
		Assert.Equal("Kill 3 chickens", mission_.MissionActiveList[0]._description);
		p.Do("press StartPage(Clone) _OnPlay");
		Assert.Equal(4, _manager.Live);
		Assert.Equal(2500, _manager.Coin);
		p.NoErrors();
	}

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

	[Fact]
	public void BirdsReachingHomeCostLivesAndTheRoundEndsOnTheDeadPageWithTheRecord()
	{
		Play p = Play.Boot(Remote);
		p.Do("press StartPage(Clone) _OnPlay", "wait 3");
		p.TapBird();
		p.Do("wait 30");
		Assert.False(_manager.playing);
		Assert.Equal(0, _manager.Live);
		Assert.Contains("[RebornPage(Clone)]", p.Show());
		p.Do("press RebornPage(Clone) _OnDes", "wait 2");
		Assert.Contains("[DeadPage(Clone)]", p.Show());
		Assert.True(GameState_.Point > 0);
		Assert.Equal(GameState_.Point, PlayerPrefs.GetInt("TOPPOINT"));
		p.NoErrors();
	}
}
