/*
 * Plays the example scene through the same commands a player gives (clicks, keys, waits, triggers
 * and sent messages) and checks menus, labels, settings and game objects afterwards. xUnit makes a
 * new instance for each test, so each test starts from a scene that SceneTest has just built. Most
 * tests call StartGame first, which swaps in their own normal wave records and then clicks through
 * to play. Waits add up within a test, so each timing checked is the total of the waits before it.
 * Results are read through the shared helpers Shown, Label, LabelColor, Spawned and Car, or
 * straight from controller fields.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// One test for each thing the player does, started as the player starts it.
public class PlayTests : SceneTest
{
	/// <summary>
	/// A wave record that StartAGame shows puts exactly one zombie into play at the start; other
	/// tests reuse it when they need a single target named Zombie1.
	/// </summary>
	const string oneZombie = "0;0;1;1;2;0;1;0";

	[Fact]
	public void TitleToMenu () {
		// Shown returns the tags of the active menu children, so a one-element array means no
		// other menu is visible.
		Assert.Equal(new[] { "MenuTitle" }, Shown());
		Run("click GameStartButtonClicked");
		Assert.Equal(new[] { "MenuMenu" }, Shown());
	}

	[Fact]
	public void GameModeTogglesAndHardPlaysHardWaves () {
		Run("click ModeButtonClicked");
		Assert.Equal("Hard", Label("ModeButton/ModeLabel"));
		// The mode button reports 3 for hard and 2 for normal, and the time bonus in
		// ScoreRuleTests scales by these values.
		Assert.Equal(3, gui.GetGameMode());
		gui.hardWaves = new[] { "0;0;1;3;4;0;1;0" };
		// StartGame writes oneZombie into normalWaves, which hard mode does not read, so the three
		// zombies can only come from the hardWaves record set just above.
		StartGame(oneZombie);
		Assert.Equal(3, Spawned().Length);
		Run("click ModeButtonClicked");
		Assert.Equal("Normal", Label("ModeButton/ModeLabel"));
		Assert.Equal(2, gui.GetGameMode());
	}

	[Fact]
	public void HighscoreBoardListsStoredEntries () {
		Run("click HighscoreButtonClicked");
		Assert.Equal(new[] { "MenuHighscore" }, Shown());
		// The board reads the stored "Scores" preference when its button is clicked, so it is
		// empty at first and needs a second click after the preference is written.
		Assert.Equal("", Label("ScoresLabel"));
		PlayerPrefs.SetString("Scores", "2026-01-02 10:00\tBob\t50\n2025-12-31 09:15\tAmy\t20\n");
		Run("click HighscoreButtonClicked");
		// Each stored line is date and time, name and score, separated by tabs; the board keeps
		// the date, drops the time of day and joins the fields with five spaces.
		Assert.Equal("2026-01-02     Bob     50\n2025-12-31     Amy     20\n", Label("ScoresLabel"));
	}

	[Fact]
	public void SettingsScreenAndBack () {
		Run("click GameStartButtonClicked", "click SettingsButtonClicked");
		Assert.Equal(new[] { "MenuSettings" }, Shown());
		Run("click SettingsOkButtonClicked");
		Assert.Equal(new[] { "MenuMenu" }, Shown());
	}

	[Fact]
	public void SoundToggles () {
		Run("click SoundButtonClicked");
		Assert.Equal(("Sound: Off", 0f), (Label("SoundButton/SoundLabel"), AudioListener.volume));
		Run("click SoundButtonClicked");
		Assert.Equal(("Sound: On", 1f), (Label("SoundButton/SoundLabel"), AudioListener.volume));
	}

	[Fact]
	public void ShadowsCycleAndKeepTheChosenAntiAliasing () {
		// One anti-aliasing click sets the value to 4 (see AntiAliasingCycles), so the later check
		// shows that changing the quality level leaves this choice in place.
		Run("click AntiAliasingButtonClicked");
		foreach ((string label, int level) in new[] { ("High", 4), ("Off", 2), ("Low", 3) }) {
			Run("click ShadowsButtonClicked");
			Assert.Equal("Shadows: " + label, Label("ShadowsButton/ShadowsLabel"));
			Assert.Equal((level, 4), (QualitySettings.GetQualityLevel(), QualitySettings.antiAliasing));
		}
	}

	[Fact]
	public void AntiAliasingCycles () {
		// The sequence wraps from Off back to 2.
		foreach ((string label, int mode) in new[] { ("4", 4), ("8", 8), ("Off", 0), ("2", 2) }) {
			Run("click AntiAliasingButtonClicked");
			Assert.Equal(("Anti Aliasing: " + label, mode), (Label("AntiAliasingButton/AntiAliasingLabel"), QualitySettings.antiAliasing));
		}
	}

	[Fact]
	public void SkyboxToggles () {
		Run("click SkyboxButtonClicked");
		Assert.Equal(("Night", gui.skyBoxNight), (Label("SkyboxButton/SkyboxLabel"), RenderSettings.skybox));
		Run("click SkyboxButtonClicked");
		Assert.Equal(("Dusk", gui.skyBoxDusk), (Label("SkyboxButton/SkyboxLabel"), RenderSettings.skybox));
	}

	[Fact]
	public void LightsCycle () {
		// Builds one character per light in child order, so "101" means the first and third lights
		// are on and the middle one is off.
		string Lit () => string.Concat(gui.lightsContainer.Cast<Transform>().Select(l => l.gameObject.activeSelf ? "1" : "0"));
		Run("click LightsButtonClicked");
		Assert.Equal(("Lights: off", "000"), (Label("LightsButton/LightsLabel"), Lit()));
		Run("click LightsButtonClicked");
		Assert.Equal(("Lights: some", "101"), (Label("LightsButton/LightsLabel"), Lit()));
		Run("click LightsButtonClicked");
		Assert.Equal(("Lights: all", "111"), (Label("LightsButton/LightsLabel"), Lit()));
	}

	[Fact]
	public void MoreGamesTriesEveryRedirect () {
		// Printed captures what the commands write to the console, which is how the URL and script
		// calls become visible; in the first 0.4 s only the URL open is printed.
		string printed = Printed("click MoreGamesButtonClicked", "wait 0.4");
		Assert.Equal("Application.OpenURL(http://www.portal.example/)", printed.Trim());
		printed = Printed("wait 4");
		// After four more seconds, eight script evaluations have been printed, and one of them
		// sets the page location.
		Assert.Equal(8, Regex.Matches(printed, "ExternalEval").Count);
		Assert.Contains("window.document.location.href ='http://www.portal.example/';", printed);
	}

	[Fact]
	public void StartAGame () {
		Camera startCamera = GameObject.Find("StartCamera").GetComponent<Camera>();
		// The car is moved away first so the position check below proves that starting a game puts
		// it back at its start point.
		Run("move AICar 5 0 5");
		StartGame(oneZombie);
		Assert.Equal(new[] { "MenuIngame" }, Shown());
		Assert.False(startCamera.gameObject.activeSelf);
		// Untagging matters because Camera.main finds cameras by the MainCamera tag, so the start
		// camera must not stay a candidate.
		Assert.Equal("Untagged", startCamera.tag);
		Assert.Equal("(-6.5, 0.0, -70.0)", Car().transform.position.ToString());
		Assert.True(Car().GetDriving());
		Assert.True(GameObject.Find("Player") && GameObject.Find("Manager") && Screen.lockCursor);
		Assert.Single(Spawned());
	}

	[Fact]
	public void HudShowsTheGame () {
		StartGame(oneZombie);
		// The ammo value 12.7 is shown as "12", so the label cuts off the fraction instead of
		// rounding.
		Run("wait 2", "set Player GunScript.ammoLeft 12.7", "send Zombie1 DoDamage 10");
		Assert.Equal(("00:02", "0000020", "0000002"), (Label("TimeLabel"), Label("ScoreLabel"), Label("FameLabel")));
		Assert.Equal(("12", "/ 05"), (Label("AmmoLabel"), Label("ClipsLabel")));
		// The zombie damage alone leaves too little fame for either support, so both titles take
		// the not-affordable colour.
		Assert.Equal((notAffordable, notAffordable), (LabelColor("RefillSupportTitleLabel"), LabelColor("AirSupportTitleLabel")));
		gui.SetFame(5000);
		Run("wait 0.1");
		// With 5000 fame, air support turns normal but refill shows the delay colour, because
		// StartGame leaves the car driving; CarResetParksTheCar shows refill turning normal once
		// the car is parked.
		Assert.Equal((delay, normal), (LabelColor("RefillSupportTitleLabel"), LabelColor("AirSupportTitleLabel")));
	}

	[Fact]
	public void PauseHoldsTimerAndWaves () {
		// Unlike oneZombie, this record puts no zombie into play at the start, so the single
		// zombie after 2.5 s of unpaused play shows that the 5 paused seconds did not count.
		StartGame("0;2;3;1;2;0;1;0");
		Run("key P");
		Assert.Equal((0f, false), (Time.timeScale, Screen.lockCursor));
		Run("wait 5");
		Assert.Equal("00:00", Label("TimeLabel"));
		Assert.Empty(Spawned());
		Run("key P", "wait 2.5");
		Assert.Equal((1f, true), (Time.timeScale, Screen.lockCursor));
		Assert.Equal("00:02", Label("TimeLabel"));
		Assert.Single(Spawned());
	}

	[Fact]
	public void ParkedCarOffersRefillThenDrivesOff () {
		StartGame(oneZombie);
		// Stopping the car and marking it selected brings up the refill prompt.
		Run("trigger CarStop AICar", "set AICar HighlightFX.selected true");
		Assert.Equal(("Refill 180 rounds of ammo", "Use (E)"), (Label("InteractionTitleLabel"), Label("InteractionKeyLabel")));
		// Emptying the pickup plays the interaction clip, sends the car driving again and clears
		// the prompt.
		Run("set AICar AmmoPickup.limit 0");
		AudioSource carSound = Car().transform.Find("CarSound").GetComponent<AudioSource>();
		Assert.Equal((gui.interactionClip, true), (carSound.clip, carSound.isPlaying));
		Assert.True(Car().GetDriving());
		Assert.Equal("", Label("InteractionTitleLabel"));
	}

	[Fact]
	public void FastRefillBringsTheCarBack () {
		StartGame(oneZombie);
		gui.SetFame(1500);
		// The empty, parked car is hidden (see CarResetParksTheCar); the refill key brings it back
		// driving, with one pickup restored and fame lowered from 1500 to 500.
		Run("set AICar AmmoPickup.limit 0", "trigger CarReset AICar", "key Alpha1");
		Assert.True(Car().gameObject.activeSelf && Car().GetDriving());
		Assert.Equal((1, 500), (gui.carAmmoPickup.limit, gui.GetFame()));
	}

	[Fact]
	public void AirSupportBlastsAndComesBack () {
		StartGame(oneZombie);
		AirSupport airSupport = GameObject.Find("AirSupport").GetComponent<AirSupport>();
		gui.SetFame(5000);
		Run("key Keypad2");
		Assert.Equal((0, true, false), (gui.GetFame(), airSupport.audio.isPlaying, airSupport.GetIsReady()));
		// Total time 4.8 s: no particles yet. By 5.4 s they play, and the explosion trigger on
		// Zombie1 kills it.
		Run("wait 4.8");
		Assert.DoesNotContain(airSupport.GetComponentsInChildren<ParticleSystem>(), p => p.isPlaying);
		Run("wait 0.6", "trigger AirExplosion2 Zombie1");
		Assert.All(airSupport.GetComponentsInChildren<ParticleSystem>(), p => Assert.True(p.isPlaying));
		Assert.Equal(ZombieAI.EnemyState.Dead, Spawned()[0].enemyState);
		// The cooldown ends between 34.9 s (4.8 + 0.6 + 29.5) and 35.9 s after the strike was
		// bought.
		Run("wait 29.5");
		Assert.False(airSupport.GetIsReady());
		Run("wait 1");
		Assert.True(airSupport.GetIsReady());
		// Ending the game brings up the final labels, which count the zombie killed by the air
		// strike as burned.
		Run("send GUI SetPlayerDidIt", "wait 5");
		Assert.Equal("Burned Zombies: 1", Label("FinalBurnedLabel"));
	}

	[Fact]
	public void WavesSpawnSoldiersAndZombiesThenTheEnding () {
		StartGame("1;100", "0;1;2;2;3;1;2;0");
		Run("move Player 0 1 300");
		Assert.True(gui.soldiers[0].gameObject.activeSelf);
		Assert.All(gui.zombiesNPC, z => Assert.Equal(ZombieAI.EnemyState.AttackNPC, z.enemyState));
		for (int i = 0; i < 2; i++) Assert.True(Vector3.Distance(gui.zombiesNPC[i].transform.position, gui.spawnPointsNPC1[i + 1].position) < 0.5f);
		// The zombies from the second record appear between 0.85 s and 1.05 s, two of them at
		// spawnPoints[1].
		Run("wait 0.85");
		Assert.Empty(Spawned());
		Run("wait 0.2");
		Assert.Equal(2, Spawned().Length);
		Assert.All(Spawned(), z => Assert.True(Vector3.Distance(z.transform.position, gui.spawnPoints[1].position) < 1));
		// The ending message is still empty at 20.55 s and present at 22.55 s; its text matches
		// the SetPlayerDidIt ending in EndingsShowTheirMessageAndFinalLabels.
		Run("wait 19.5");
		Assert.Equal("", Label("GameMessageLabel"));
		Run("wait 2");
		Assert.Equal("Died by heart attack", Label("GameMessageLabel"));
	}

	[Fact]
	public void ZombieChasesAndKillsThePlayer () {
		StartGame(oneZombie, "0;0;1;1;2;3;4;0");
		Run("wait 3");
		Assert.All(Spawned(), z => Assert.Equal(ZombieAI.EnemyState.RunToStreet, z.enemyState));
		// Moving the player near the street switches the first zombie to attacking within a
		// second; eight seconds later the player is dead and every zombie in play has gone idle.
		Run("move Player -60 1 -40", "wait 1");
		Assert.Equal(ZombieAI.EnemyState.AttackPlayer, gui.zombies[0].enemyState);
		Run("wait 8");
		Assert.Equal("You are dead", Label("GameMessageLabel"));
		Assert.True(gui.playerHealth.isDead);
		Assert.All(Spawned(), z => Assert.Equal(ZombieAI.EnemyState.Idle, z.enemyState));
	}

	[Fact]
	public void ZombieHitsCountAndKill () {
		StartGame(oneZombie);
		ZombieAI zombie = Spawned()[0];
		// Each hit area is recorded once, and 50 damage leaves the zombie hit but alive; a further
		// 60, making 110, kills it.
		Run("send Zombie1 HitArea 0", "send Zombie1 HitArea 1", "send Zombie1 HitArea 2", "send Zombie1 DoDamage 50");
		Assert.Equal((50, 500, ZombieAI.EnemyState.Hitted), (gui.GetFame(), gui.GetScore(), zombie.enemyState));
		Assert.True(zombie.animation.IsPlaying("damage01"));
		Run("send Zombie1 DoDamage 60");
		Assert.Equal(ZombieAI.EnemyState.Dead, zombie.enemyState);
		Assert.True(zombie.animation.IsPlaying("death") && !zombie.collider.enabled && zombie.rigidbody.isKinematic);
		// The dead zombie is switched off between 3.4 s and 3.6 s after its death.
		Run("wait 3.4");
		Assert.True(zombie.gameObject.activeSelf);
		Run("wait 0.2");
		Assert.False(zombie.gameObject.activeSelf);
		Run("send GUI SetPlayerDidIt", "wait 5");
		// The three final counters each show 1, one for each of the hit areas 0, 1 and 2 sent
		// above.
		Assert.Equal("Headshots: 1 Bodyshots: 1 Limbshots: 1", Label("FinalHeadLabel") + " " + Label("FinalBodyLabel") + " " + Label("FinalLimbLabel"));
	}

	[Fact]
	public void BurningZombieThrowsAFireball () {
		// Spawn point 0 is moved and the player placed 90 units from it, within reach of the
		// fireball.
		gui.spawnPoints[0].position = new Vector3(-25, 1, -200);
		StartGame("0;0;1;1;2;0;1;100");
		Run("move Player -25 1 -110");
		Fireball fireball = Spawned()[0].transform.Find("Fireball").GetComponent<Fireball>();
		// Polls in half-second steps for up to 25 s, stopping at the first throw.
		for (int i = 0; i < 50 && !fireball.GetIsFlying(); i++) Run("wait 0.5");
		Assert.True(fireball.GetIsFlying());
		Assert.Null(fireball.transform.parent);
		Vector3 start = fireball.transform.position;
		Run("wait 1");
		// Once thrown, the fireball is detached from the zombie and covers about 9 units in one
		// second.
		Assert.InRange(Vector3.Distance(start, fireball.transform.position), 8.5f, 9.5f);
		// It is still flying 14 s after the first check and has stopped, with its collider off, by
		// 15.1 s.
		Run("wait 13");
		Assert.True(fireball.GetIsFlying());
		Run("wait 1.1");
		Assert.False(fireball.GetIsFlying() || fireball.collider.enabled);
		// A stopped fireball can be started again directly.
		fireball.StartFireball();
		Run("wait 1");
		Assert.True(fireball.GetIsFlying());
	}

	[Theory]
	[InlineData("SetPlayerDead", "You are dead", true)]
	[InlineData("SetPlayerDeadKilledFriend", "Don't kill humans!", false)]
	[InlineData("SetPlayerDidIt", "Died by heart attack", true)]
	public void EndingsShowTheirMessageAndFinalLabels (string ending, string message, bool fallDamage) {
		StartGame(oneZombie, "0;5;6;1;2;0;1;0");
		// Two seconds of play give a score of 20: the time bonus of 2 s × mode 2 × 5 worked out in
		// HardScalesFameAndTimeBonus.
		Run("wait 2", "send GUI " + ending, "wait 1.2");
		Assert.Equal(message, Label("GameMessageLabel"));
		Assert.Equal(new[] { "MenuMessage" }, Shown());
		Run("wait 4");
		// The message menu shows alone at first; the final menu joins it between 1.2 s and 5.2 s
		// after the ending.
		Assert.Equal(new[] { "MenuMessage", "MenuFinal" }, Shown());
		Assert.Equal(("Survived: 00:02", "Score: 20"), (Label("FinalTimeLabel"), Label("FinalScoreLabel")));
		// Passing a precision of 1 compares the alpha rounded to one decimal place.
		Assert.Equal(0.6f, LabelColor("GameMessageLabel").a, 1);
		// Each ending marks the player dead, but only the two endings with fallDamage true bring
		// health to 0; killing a human leaves it at 100.
		Assert.Equal((true, fallDamage ? 0f : 100f), (gui.playerHealth.isDead, gui.playerHealth.health));
		Assert.Equal(ZombieAI.EnemyState.Idle, Spawned().Single().enemyState);
		Run("wait 5");
		// Five more seconds still show one zombie, so the ending neither removes the zombie in
		// play nor lets the wave add more.
		Assert.Single(Spawned());
	}

	[Fact]
	public void SubmitScoreGoesToThePageAndTheBoard () {
		StartGame(oneZombie);
		// The ending follows straight after the damage, so the time bonus adds nothing and the
		// score is the 500 that 50 damage also gives in ZombieHitsCountAndKill; the typed text
		// becomes the player's name.
		Run("send Zombie1 DoDamage 50", "send GUI SetPlayerDidIt", "wait 5", "type Anna Lee");
		Assert.Equal("Application.ExternalCall(kongregate.stats.submit, HighScore, 500)", Printed("click EndButtonClicked").Trim());
		Run("click HighscoreButtonClicked");
		// The board line carries only the date, followed by the typed name and the submitted
		// score.
		Assert.Matches(@"^\d{4}-\d\d-\d\d     Anna Lee     500\n$", Label("ScoresLabel"));
	}

	[Fact]
	public void CarStopsAndHonksOnce () {
		StartGame(oneZombie);
		AudioSource carSound = Car().transform.Find("CarSound").GetComponent<AudioSource>();
		Run("trigger CarStop AICar");
		Assert.False(Car().GetDriving());
		// The first stop plays the horn at volume 0.2.
		Assert.Equal(("horn", 0.2f, true), (carSound.clip.name, carSound.volume, carSound.isPlaying));
		carSound.Stop();
		// A second stop while already stopped plays nothing.
		Run("trigger CarStop AICar");
		Assert.False(Car().GetDriving() || carSound.isPlaying);
	}

	[Fact]
	public void CarDebugKeys () {
		Run("move AICar 1 2 3", "set AICar WaypointProgressTracker.progressNum 4", "key I");
		Assert.False(Car().gameObject.activeSelf);
		Run("key O");
		Assert.True(Car().gameObject.activeSelf);
		Assert.Equal(("(-6.5, 0.0, -70.0)", 0), (Car().transform.position.ToString(), Car().GetComponent<WaypointProgressTracker>().progressNum));
		Run("key M");
		Assert.True(Car().GetDriving());
	}

	[Fact]
	public void CarResetParksTheCar () {
		StartGame(oneZombie);
		Run("trigger CarReset AICar");
		Assert.False(Car().gameObject.activeSelf);
		Assert.Equal("(13.8, 2.0, -161.8)", Car().transform.position.ToString());
		// Parking puts the hidden car at a fixed spot facing the same way as that waypoint.
		Assert.Equal(GameObject.Find("Waypoint 011").transform.rotation, Car().transform.rotation);
		gui.SetFame(1000);
		Run("wait 0.1");
		// With the car parked, 1000 fame is enough to turn the refill title normal, compared with
		// the delay colour in HudShowsTheGame.
		Assert.Equal(normal, LabelColor("RefillSupportTitleLabel"));
	}

	[Fact]
	public void TrafficLightBeaconsRampUntilDisabled () {
		Transform trafficLight = GameObject.Find("TrafficLight").transform;
		Light light1 = trafficLight.Find("Point light1").GetComponent<Light>();
		Light light2 = trafficLight.Find("Point light2").GetComponent<Light>();
		Material beacon1 = trafficLight.Find("Cylinder1").renderer.material;
		Run("wait 1");
		// Forty samples 0.05 s apart cover two seconds; each beacon's alpha must track its light,
		// such as 2.55 intensity giving 0.1 alpha.
		HashSet<float> seen1 = new HashSet<float>(), seen2 = new HashSet<float>();
		for (int i = 0; i < 40; i++) {
			Run("wait 0.05");
			seen1.Add(light1.intensity);
			seen2.Add(light2.intensity);
			Assert.Equal(light1.intensity * 10 / 255, beacon1.GetColor("_TintColor").a, 4);
		}
		// More than 20 distinct values for each light rule out a light that only switches between
		// a few levels.
		Assert.True(seen1.Count > 20 && seen2.Count > 20);
		// Once the component is disabled, the intensity stops changing.
		Run("set TrafficLight TrafficLight.enabled false");
		float before = light1.intensity;
		Run("wait 0.5");
		Assert.Equal(before, light1.intensity);
	}

	[Fact]
	public void AnimatedTextureShowsTheCellForTheTime () {
		Material material = GameObject.Find("Billboard").GetComponent<Renderer>().material;
		Run("wait 0.65");
		// A texture scale of 0.25 makes each cell a quarter of the texture across and down; the
		// offset picks the cell for 0.65 s.
		Assert.Equal(("(0.50, 0.75)", "(0.25, 0.25)"), (material.GetTextureOffset("_MainTex").ToString(), material.GetTextureScale("_MainTex").ToString()));
	}

	[Fact]
	public void DeadParticleUsesTheFirstIdleSystem () {
		DeadParticle deadParticle = GameObject.Find("ZombieDeadParticle").GetComponent<DeadParticle>();
		// This record puts three zombies into play, as the hard-wave record in
		// GameModeTogglesAndHardPlaysHardWaves does.
		StartGame("0;0;1;3;4;0;1;0");
		Run("send Zombie1 DoDamage 100", "wait 2.1");
		Assert.Equal((true, false), (deadParticle.deadParticles[0].isPlaying, deadParticle.deadParticles[1].isPlaying));
		Vector3 zombie1 = gui.zombies[0].transform.position;
		// The effect starts two units in front of the dead zombie.
		Assert.Equal((zombie1 + gui.zombies[0].transform.forward * 2).ToString(), deadParticle.deadParticles[0].transform.position.ToString());
		// While the first system is still playing, the second death goes to the second system.
		Run("send Zombie2 DoDamage 100", "wait 2.1");
		Assert.True(deadParticle.deadParticles[1].isPlaying);
		// Moving the second system to a marked spot shows that the third death does not reuse it
		// while it is still playing.
		deadParticle.deadParticles[1].transform.position = new Vector3(9, 9, 9);
		Run("send Zombie3 DoDamage 100", "wait 2.1");
		Assert.Equal("(9.0, 9.0, 9.0)", deadParticle.deadParticles[1].transform.position.ToString());
	}

	[Fact]
	public void ZombieGroansAndAlternatesFootsteps () {
		StartGame(oneZombie);
		ZombieAI zombie = Spawned()[0];
		// A zombie in play groans with a clip from its own list and starts again within 0.8 s
		// after being stopped.
		Assert.Contains(zombie.zombieSoundSource.clip, zombie.zombieSoundClips);
		zombie.zombieSoundSource.Stop();
		Run("wait 0.8");
		Assert.True(zombie.zombieSoundSource.isPlaying);
		Run("trigger Zombie1 Terrain");
		// Footsteps alternate between the two clips on each terrain contact.
		Assert.Equal(zombie.footstep02, zombie.footStepAudio.lastOneShot);
		Run("trigger Zombie1 Terrain");
		Assert.Equal(zombie.footstep01, zombie.footStepAudio.lastOneShot);
		// Touching the car plays no footstep, so the next terrain step continues the alternation.
		Run("trigger Zombie1 AICar", "trigger Zombie1 Terrain");
		Assert.Equal(zombie.footstep02, zombie.footStepAudio.lastOneShot);
	}

	[Fact]
	public void SoldierWalksItsRouteAndLeaves () {
		// With no escort zombies, nothing can attack the soldier, so the route runs to its end.
		gui.zombiesNPC = new ZombieAI[0];
		StartGame("1;100", "0;90;91;1;2;0;1;0");
		Soldier soldier = gui.soldiers[0];
		// By 20.1 s the soldier stands at route point 4; by 60.1 s it has left at point 7,
		// switched off but not counted as dead.
		Run("wait 20.1");
		Assert.True(Vector3.Distance(soldier.transform.position, gui.spawnPointsNPC1[4].position) < 1);
		Run("wait 40");
		Assert.False(soldier.gameObject.activeSelf || soldier.GetIsDead());
		Assert.True(Vector3.Distance(soldier.transform.position, gui.spawnPointsNPC1[7].position) < 1);
	}

	[Fact]
	public void EscortsStrikeTheirSoldierDead () {
		StartGame("1;100", "0;90;91;1;2;0;1;0");
		Soldier soldier = gui.soldiers[0];
		// With escorts in place, the soldier is dead and hidden within 15 s.
		Run("wait 15");
		Assert.True(soldier.GetIsDead());
		Assert.False(soldier.gameObject.activeSelf);
		Run("wait 1");
		// Once their soldier is dead, at least one escort turns on the player.
		Assert.Contains(gui.zombiesNPC, z => z.enemyState == ZombieAI.EnemyState.AttackPlayer);
	}

	[Fact]
	public void EscortKilledMidStrikeStaysDead () {
		StartGame("1;100", "0;90;91;1;2;0;1;0");
		ZombieAI escort = gui.zombiesNPC[0];
		// At 6 s the escort is in the middle of a strike.
		Run("wait 6");
		Assert.Equal(ZombieAI.EnemyState.Attacking, escort.enemyState);
		// Killing the escort mid-strike leaves it dead after the strike time has passed.
		Run("send ZombieNPC1 DoDamage 100", "wait 1.5");
		Assert.Equal(ZombieAI.EnemyState.Dead, escort.enemyState);
	}
}
