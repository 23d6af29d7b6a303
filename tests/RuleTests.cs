/*
 * Checks the narrower rules behind play in three groups: how wave records choose and place what
 * they spawn, when support actions can be bought, and how score, fame and the highscore list are
 * counted. The classes share SceneTest's fixed random seed, so chance rolls come out the same on
 * every run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules and branches that the player's actions rest on.
public class WaveRuleTests : SceneTest
{
	[Fact]
	public void SoldierEventRollsItsChance () {
		// The same soldier record with 100 in place of 0 brings out the soldier and escorts in
		// WavesSpawnSoldiersAndZombiesThenTheEnding; with 0, neither appears.
		StartGame("1;0", "0;90;91;1;2;0;1;0");
		Assert.False(gui.soldiers[0].gameObject.activeSelf);
		Assert.DoesNotContain(gui.zombiesNPC, z => z.gameObject.activeSelf);
	}

	[Fact]
	public void OtherKindSpawnsNothingButUsesItsSlot () {
		// A first field of 5 spawns no zombie and no soldier.
		StartGame("5;0;1;3;4;0;1;100");
		Run("wait 1");
		Assert.Empty(Spawned());
		Assert.False(gui.soldiers[0].gameObject.activeSelf);
		// The ending still arrives about 22 s in, matching
		// WavesSpawnSoldiersAndZombiesThenTheEnding, so the empty wave still takes its turn.
		Run("wait 21");
		Assert.Equal("Died by heart attack", Label("GameMessageLabel"));
	}

	[Fact]
	public void ZeroCountSpawnsOne () {
		// Compared with oneZombie, the lower pair of values here still yields one zombie.
		StartGame("0;0;1;0;1;0;1;0");
		Assert.Single(Spawned());
	}

	[Fact]
	public void NoFreeSoldierSendsNoEscorts () {
		// Adding the main zombie pool makes enough escort zombies available that only a lack of
		// soldiers can limit them.
		gui.zombiesNPC = gui.zombiesNPC.Concat(gui.zombies).ToArray();
		StartGame("1;100", "1;100", "0;90;91;1;2;0;1;0");
		Run("wait 0.1");
		// Only two escorts come out across both soldier records, so the second record sends none.
		Assert.Equal(2, gui.zombiesNPC.Count(z => z.gameObject.activeSelf));
	}

	[Fact]
	public void SpawnRangePastTheLastPointIsCut () {
		// Five zombies appear, and each stands at spawn point 2 or 3.
		StartGame("0;0;1;5;6;2;99;0");
		Assert.Equal(5, Spawned().Length);
		Assert.All(Spawned(), z => Assert.Contains(new[] { 2, 3 }, i => Vector3.Distance(z.transform.position, gui.spawnPoints[i].position) < 0.5f));
	}
}

public class SupportRuleTests : SceneTest
{
	[Fact]
	public void RefillNeedsFameAndAParkedCar () {
		StartGame("0;0;1;1;2;0;1;0");
		// 999 fame is not enough: the parked car stays hidden after the refill key.
		gui.SetFame(999);
		Run("trigger CarReset AICar", "key Alpha1");
		Assert.False(Car().gameObject.activeSelf);
		gui.SetFame(1001);
		Run("key Alpha1");
		Assert.Equal((true, 1000), (Car().gameObject.activeSelf, gui.GetFame()));
		// With the car already back, the keypad refill key spends nothing.
		Run("key Keypad1");
		Assert.Equal(1000, gui.GetFame());
	}

	[Fact]
	public void AirSupportNeedsFameAndWaitsItsCooldown () {
		StartGame("0;0;1;1;2;0;1;0");
		gui.SetFame(4999);
		// 4999 fame is not enough for the strike.
		Run("key Alpha2");
		Assert.Equal(4999, gui.GetFame());
		gui.SetFame(5001);
		// The third key press comes 10 s after the strike, inside the cooldown measured in
		// AirSupportBlastsAndComesBack, so only one strike is paid for.
		Run("key Alpha2", "wait 10", "key Alpha2");
		Assert.Equal(5000, gui.GetFame());
	}

	[Fact]
	public void CarStopsSilentlyOutsideTheGame () {
		// Outside a game, stopping the car sounds no horn, unlike CarStopsAndHonksOnce.
		Run("key M", "trigger CarStop AICar");
		Assert.False(Car().GetDriving() || Car().transform.Find("CarSound").audio.isPlaying);
	}
}

public class ScoreRuleTests : SceneTest
{
	[Fact]
	public void DamageToADyingZombieIsIgnored () {
		StartGame("0;0;1;1;2;0;1;0");
		// 100 damage kills the zombie and brings its health to 0; the 50 that follows adds neither
		// fame nor score.
		Run("send Zombie1 DoDamage 100", "send Zombie1 DoDamage 50");
		Assert.Equal((200, 2000, 0), (gui.GetFame(), gui.GetScore(), Spawned()[0].health));
	}

	[Fact]
	public void HardScalesFameAndTimeBonus () {
		Run("click ModeButtonClicked");
		gui.hardWaves = new[] { "0;0;1;1;2;0;1;0" };
		StartGame();
		Run("send Zombie1 DoDamage 50", "wait 2", "send GUI SetPlayerDidIt");
		// The expected score spells out the time bonus: 500 from the hit plus 2 s × 3 × 5, where 3
		// is the hard mode value; in normal mode, 50 damage gives 50 fame, so hard mode gives
		// less.
		Assert.Equal((37, 500 + 2 * 3 * 5), (gui.GetFame(), gui.GetScore()));
	}

	[Fact]
	public void HighscoreListIsBestFirstAndCutAtTen () {
		MainController mainController = GameObject.Find("MainController").GetComponent<MainController>();
		// Eleven scores are inserted in mixed order, so the lowest one, 5, must be dropped.
		foreach (int score in new[] { 30, 110, 5, 70, 90, 20, 100, 60, 40, 80, 50 }) mainController.StartInsertScore("P" + score, score);
		Run("click HighscoreButtonClicked");
		string[] lines = Label("ScoresLabel").TrimEnd('\n').Split('\n');
		// Each board line splits on five spaces into date, name and score, and the score is the
		// third part.
		Assert.Equal(new[] { 110, 100, 90, 80, 70, 60, 50, 40, 30, 20 }, lines.Select(l => int.Parse(l.Split("     ")[2])));
		Assert.EndsWith("     P110     110", lines[0]);
	}
}
