/*
 * Runs the title and settings menus, the in-game HUD, zombie and soldier wave spawning, and the
 * end screens, from one component on the UI root. Awake finds scene objects and child labels,
 * pools every zombie and soldier as inactive, and hides everything except the title children.
 * Start launches GameStateLoop, which runs every frame but only does work while gameState is
 * Ingame: it refreshes the HUD and spends fame on key presses. Button handlers change gameState
 * and show only the children tagged for the new screen. StartButtonClicked starts ZombieWaves by
 * name, so the end coroutines can stop it by that name; other scripts report statistics through
 * the Set methods, and one of the three SetPlayer methods ends the run.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
	// external
	private MainController mainController;
	/// <summary>
	/// Swapped into RenderSettings.skybox by SkyboxButtonClicked, depending on the skybox label
	/// text.
	/// </summary>
	public Material skyBoxDusk;
	public Material skyBoxNight;
	public GunScript gunScript;
	public AmmoPickup carAmmoPickup;
	public HighlightFX carReloadInfo;
	public PlayerHealth playerHealth;
	/// <summary>
	/// Zombie spawn positions, chosen by a random index between fields 5 and 6 of a zombie wave
	/// entry.
	/// </summary>
	public Transform[] spawnPoints;
	/// <summary>
	/// Indexes 0 to 7 are read: 0 places the soldier, 1 and 2 place its two attackers, and 3 to 7
	/// are passed to StartSoldier, so at least eight entries are needed.
	/// </summary>
	public Transform[] spawnPointsNPC1;
	/// <summary>
	/// Pools: an inactive entry counts as free and is reused by the wave code.
	/// </summary>
	public ZombieAI[] zombies;
	public ZombieAI[] zombiesNPC;
	public Soldier[] soldiers;
	public Transform lightsContainer;
	/// <summary>
	/// Lights turned off in the "Lights: some" setting after every child of lightsContainer has
	/// been turned on.
	/// </summary>
	public GameObject[] someLightsOff;
	public AudioClip interactionClip;
	
	// internal
	private GameObject player;
	private GameObject manager;
	private Camera startCamera;
	/// <summary>
	/// Seconds played, added only by GameStateLoop while Ingame; it feeds the clock label and the
	/// end score.
	/// </summary>
	private float timer;
	private int minutes;
	/// <summary>
	/// Kept in fields so the end screens can print the last displayed time.
	/// </summary>
	private float seconds;
	private int secondsInt;
	private CarAIControl carAI;
	private WaypointProgressTracker carWaypointTrackker;
	private Vector3 carStartPos;
	private Quaternion carStartRot;
	private AudioSource carSound;
	private CarReset carReset;
	private AirSupport airSupport;
	
	// statistics
	private int score;
	private int fame;
	/// <summary>
	/// Copied from gunScript.firedBullets on each in-game frame.
	/// </summary>
	private int shots;
	private int hits;
	private int hitsHead;
	private int hitsBody;
	private int hitsLimbs;
	private int hitsBurned;
	private bool gameHasEnded;

	// label
	private Text modeLabel;
	private Text scoresLabel;
	private Text soundLabel;
	private Text shadowsLabel;
	private Text antiAliasingLabel;
	private Text lightsLabel;
	private Text skyboxLabel;
	private Text timeLabel;
	private Text scoreLabel;
	private Text ammoLabel;
	private Text clipsLabel;
	private Text fameLabel;
	private Text refillLabel;
	private Text airSupportLabel;
	private Text interactionTitleLabel;
	private Text interactionKeyLabel;
	private Text messageLabel;
	private Text finalTimeLabel;
	private Text finalScoreLabel;
	private Text headShotsLabel;
	private Text bodyShotsLabel;
	private Text limbShotsLabel;
	private Text burnedShotsLabel;
	private Text finalNameLabel;

	/// <summary>
	/// HUD action colors: white when usable, grey while cooling down, red when fame is too low; all
	/// share alpha 0.627.
	/// </summary>
	private Color actionColorNormal;
	private Color actionColorDelay;
	private Color actionColorX;

	// settings	
	private int gameMode = 2; // 1 == Easy (not in use), 2 == Normal, 3 == Hard
	/// <summary>
	/// Cycles 2, 4, 8, 0 and back to 2, and is reapplied after each shadow quality change so the
	/// chosen sample count survives the level switch.
	/// </summary>
	private int anitaliasingMode = 2;

	// game state	
	public enum GameState
	{
		Title,
		Menu,
		MenuSettings,
		Ingame,
		Pause,
		End
	};
	/// <summary>
	/// Read each frame by Update for pausing and by GameStateLoop for the HUD.
	/// </summary>
	[HideInInspector] public GameState gameState = GameState.Title;



	// zombie waves
	private string[] gameWaves;
	/// <summary>
	/// Each entry is fields split by ';'. An entry starting with "0" is a zombie wave: min;max
	/// delay, min;max count, min;max spawn index, fire percent. Because int Random.Range excludes
	/// its maximum, "0;5;10;3;6;0;4;20" waits 5 to 9 s and spawns 3 to 5 zombies at spawn points 0
	/// to 3, each with a 20% fire chance. An entry starting with "1" gives a soldier spawn percent.
	/// </summary>
	public string[] easyWaves;
	public string[] normalWaves;
	public string[] hardWaves;
	/// <summary>
	/// Advanced once per pass of ZombieWaves.
	/// </summary>
	private int waveIndex = 0;

	void Awake () {
		mainController = GameObject.Find ("MainController").GetComponent<MainController>();
		// Level 3 is the one ShadowsButtonClicked pairs with "Shadows: Low".
		QualitySettings.SetQualityLevel(3);

		player = GameObject.Find("Player");
		manager = GameObject.Find("Manager");
		startCamera = GameObject.Find("StartCamera").GetComponent <Camera>();
		carAI = GameObject.Find("AICar").GetComponent <CarAIControl>();
		carWaypointTrackker = carAI.transform.GetComponent <WaypointProgressTracker>();
		carSound = carAI.transform.Find("CarSound").GetComponent<AudioSource>();
		// The car is put back at this pose whenever a game starts.
		carStartPos = new Vector3(-6.5f, 0f, -70f);
		carStartRot = Quaternion.identity;
		carReset = GameObject.Find("CarReset").GetComponent<CarReset>();
		airSupport = GameObject.Find("AirSupport").GetComponent<AirSupport>();

		// Deactivated here so the spawn code sees every pool entry as free.
		foreach (ZombieAI zombie in zombies) zombie.gameObject.SetActive(false);
		foreach (ZombieAI zombie in zombiesNPC) zombie.gameObject.SetActive(false);
		foreach (Soldier soldier in soldiers) soldier.gameObject.SetActive(false);

		// Paths are relative to this object and must match the UI hierarchy, or GetComponent is
		// called on null.
		modeLabel = transform.Find("ModeButton/ModeLabel").GetComponent<Text>();
		scoresLabel = transform.Find("ScoresLabel").GetComponent<Text>();
		soundLabel = transform.Find("SoundButton/SoundLabel").GetComponent<Text>();
		shadowsLabel = transform.Find("ShadowsButton/ShadowsLabel").GetComponent<Text>();
		antiAliasingLabel = transform.Find("AntiAliasingButton/AntiAliasingLabel").GetComponent<Text>();
		lightsLabel = transform.Find("LightsButton/LightsLabel").GetComponent<Text>();
		skyboxLabel = transform.Find("SkyboxButton/SkyboxLabel").GetComponent<Text>();

		timeLabel = transform.Find("TimeLabel").GetComponent<Text>();
		scoreLabel = transform.Find("ScoreLabel").GetComponent<Text>();
		ammoLabel = transform.Find("AmmoLabel").GetComponent<Text>();
		clipsLabel = transform.Find("ClipsLabel").GetComponent<Text>();
		fameLabel = transform.Find("FameLabel").GetComponent<Text>();
		refillLabel = transform.Find("RefillSupportTitleLabel").GetComponent<Text>();
		airSupportLabel = transform.Find("AirSupportTitleLabel").GetComponent<Text>();
		interactionTitleLabel = transform.Find("InteractionTitleLabel").GetComponent<Text>();
		interactionKeyLabel = transform.Find("InteractionKeyLabel").GetComponent<Text>();
		messageLabel = transform.Find("GameMessageLabel").GetComponent<Text>();
		
		finalTimeLabel = transform.Find("FinalTimeLabel").GetComponent<Text>();
		finalScoreLabel = transform.Find("FinalScoreLabel").GetComponent<Text>();
		headShotsLabel = transform.Find("FinalHeadLabel").GetComponent<Text>();
		bodyShotsLabel = transform.Find("FinalBodyLabel").GetComponent<Text>();
		limbShotsLabel = transform.Find("FinalLimbLabel").GetComponent<Text>();
		burnedShotsLabel = transform.Find("FinalBurnedLabel").GetComponent<Text>();
		finalNameLabel = transform.Find("FinalNameInput/Text").GetComponent<Text>();
		
		actionColorNormal = new Color(1f, 1f, 1f, 0.627f);
		actionColorDelay = new Color(0.5f, 0.5f, 0.5f, 0.627f);
		actionColorX = new Color(0.75f, 0f, 0f, 0.627f);

		// Title screen: only MenuTitle children stay visible, player and manager stay inactive,
		// and the start camera carries the MainCamera tag until StartButtonClicked removes it.
		gameState = GameState.Title;
		foreach (Transform child in transform) {
			if (child.tag != "MenuTitle") child.gameObject.SetActive(false);
		}	
		
		player.gameObject.SetActive(false);
		manager.gameObject.SetActive (false);
		startCamera.tag = "MainCamera";
	}

	void Start () {
		StartCoroutine(GameStateLoop());
	}

	void Update(){
		// pause		
		if (Input.GetKeyDown (KeyCode.P) && gameState == GameState.Ingame) {
			gameState = GameState.Pause;
			Screen.lockCursor = false;
			Time.timeScale = 0f;
		} else if (Input.GetKeyDown (KeyCode.P) && gameState == GameState.Pause) {
			gameState = GameState.Ingame;
			Screen.lockCursor = true;
			Time.timeScale = 1f;
		}
	}

	private IEnumerator GameStateLoop () {
		// Runs for the whole lifetime; yield return true only waits one frame.
		while (true) {
			if (gameState == GameState.Menu) {
			}
			if (gameState == GameState.Ingame) {
				timer += Time.deltaTime;
				// time label
				minutes = (int) Mathf.Floor(timer / 60);
				seconds = timer % 60;
				secondsInt = Mathf.FloorToInt(seconds);					
				timeLabel.text = minutes.ToString("D2") + ":" + secondsInt.ToString("D2");
				// score label
				scoreLabel.text = score.ToString("D7");
				// ammo label
				int ammo = (int) gunScript.ammoLeft;
				ammoLabel.text = ammo.ToString("D2");
				// clips label
				clipsLabel.text = "/ " + gunScript.clips.ToString("D2");
				// fame label
				fameLabel.text = fame.ToString("D7");
				// actions labels
				refillLabel.color = actionColorNormal;
				airSupportLabel.color = actionColorNormal;
				if (!carReset.GetIsReady()) {
					refillLabel.color = actionColorDelay;
				}
				if (fame < 1000) {
					refillLabel.color = actionColorX;
				}
				if (!airSupport.GetIsReady()) {
					airSupportLabel.color = actionColorDelay;
				}
				if (fame < 5000) {
					airSupportLabel.color = actionColorX;
				}
				// interaction label
				interactionTitleLabel.text = string.Empty;
				interactionKeyLabel.text = string.Empty;
				if (carAI.transform.gameObject.activeSelf) {
					// The hint needs ammo left in the car pickup, the car's highlight selected,
					// and the car stopped.
					if (carAmmoPickup.limit > 0 && carReloadInfo.selected && !carAI.GetDriving()) {
						interactionTitleLabel.text = "Refill 180 rounds of ammo";
						interactionKeyLabel.text = "Use (E)";
					}
					// Once the stopped car's pickup is empty it plays the interaction clip and
					// drives on; GetDriving is then true, so the clip is not replayed on the next
					// frame.
					if (!carAI.GetDriving() && carAmmoPickup.limit == 0) {
						carSound.volume = 0.75f;
						carSound.audio.clip = interactionClip;
						carSound.audio.Play();
						carAI.SetDriving(true);
					}
				}

				// fast refill car, cost 1.000 fame
				if (Input.GetKeyDown (KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1)) {
					if (carReset.GetIsReady() && fame >= 1000) {
						carReset.ResetCar();
						fame -= 1000;
					}
				}
				// air support, cost 5.000 fame
				if (Input.GetKeyDown (KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2)) {
					if (airSupport.GetIsReady() && fame >= 5000) {
						airSupport.StartAirSupport();
						fame -= 5000;
					}
				}
				// hit ratio
				shots = gunScript.firedBullets;
			}
			if (gameState == GameState.Pause) {
			}
			if (gameState == GameState.End) {
			}
			yield return true;
		}
	}

	/// <summary>
	/// Walks gameWaves in order, one entry per pass. Zombie entries wait before spawning, soldier
	/// entries do not, and after the last entry a 20 s pause leads to SetPlayerDidIt. The mode
	/// chosen at the time the coroutine starts fixes which wave list is used.
	/// </summary>
	private IEnumerator ZombieWaves(){
		int count = 0;
		int zombieCount = 0;
		// easy (not in use)
		if (gameMode == 1) {
			gameWaves = easyWaves;
		} 
		// normal
		else if (gameMode == 2) {
			gameWaves = normalWaves;
		}
		// hard
		else if (gameMode == 3) {
			gameWaves = hardWaves;
		}
		while(true){
			// The separator is the char ';' taken from a one-letter string.
			string[] waveInfo = gameWaves[waveIndex].Split(new char[]{";"[0]});

			if (waveInfo[0] == "1") {
				// The roll is 0 to 99 and the soldier spawns when the field is greater, so "30"
				// means a 30% chance.
				int soldierChance = Random.Range(0,100);
				if (int.Parse (waveInfo[1]) > soldierChance) {
					GameObject targetSoldier = null;
					// Takes the first free soldier; if none is free, no attackers are spawned
					// either.
					foreach (Soldier soldier in soldiers){
						if (!soldier.gameObject.activeSelf) {
							soldier.gameObject.SetActive(true);
							soldier.transform.position = spawnPointsNPC1[0].position;
							soldier.StartSoldier(spawnPointsNPC1[3].position, spawnPointsNPC1[4].position, spawnPointsNPC1[5].position, spawnPointsNPC1[6].position, spawnPointsNPC1[7].position);
							targetSoldier = soldier.gameObject;
							break;
						}
					}
					count = 0;
					if (targetSoldier != null) {
						// Up to two free NPC zombies start at spawnPointsNPC1[1] and [2] and
						// target the new soldier.
						foreach (ZombieAI zombie in zombiesNPC){
							if (!zombie.gameObject.activeSelf) {
								zombie.gameObject.SetActive(true);
								zombie.transform.position = spawnPointsNPC1[count+1].position;
								zombie.StartEnemyAttackNPC(targetSoldier);
								count++;
							}
							// Checked after each element, so the loop stops as soon as two
							// attackers are started.
							if (count == 2) {
								break;
							}
						}
					}
				}
			}
			// ZOMBIE
			else if (waveInfo[0] == "0") {	
				// Max is exclusive here too: "5;10" waits 5 to 9 whole seconds.
				yield return new WaitForSeconds(Random.Range(int.Parse(waveInfo[1]), int.Parse(waveInfo[2])));
				// spawn zombies
				zombieCount = Random.Range(int.Parse(waveInfo[3]), int.Parse(waveInfo[4]));
				count = 0;
				// Free zombies are taken in array order until zombieCount is reached; a pool with
				// fewer free entries gives a smaller wave. The check follows each element, so a
				// count of 0 still starts the first zombie if it is free.
				foreach (ZombieAI zombie in zombies){
					if (!zombie.gameObject.activeSelf) {
						zombie.gameObject.SetActive(true);
						// fix mistyped values in spawnIdRange
						if (int.Parse(waveInfo[6]) > spawnPoints.Length) {
							waveInfo[6] = spawnPoints.Length.ToString();
						}
						zombie.transform.position = spawnPoints[Random.Range(int.Parse(waveInfo[5]), int.Parse(waveInfo[6]))].position;
						bool fire = false;
						int fireChance = Random.Range(0,100);
						if (int.Parse (waveInfo[7]) > fireChance) {
							fire = true;
						}
						zombie.StartEnemy(fire);
						count++;
					}
					if (count >= zombieCount) {
						break;
					}
				}
			}
			
			waveIndex++;

			// Stops after the last entry has been handled.
			if (gameWaves.Length-1 < waveIndex) {
				break;
			}
			// Waits one frame between entries, so soldier entries with no delay still take a frame
			// each.
			yield return true;
		}
		yield return new WaitForSeconds(20f);
		SetPlayerDidIt ();
	}

	/// <summary>
	/// Each end path sets End at once, so GameStateLoop stops updating the HUD and handling fame
	/// keys.
	/// </summary>
	public void SetPlayerDead () {
		gameState = GameState.End;
		StartCoroutine (SetPlayerDead2());
	}
	public void SetPlayerDeadKilledFriend () {
		gameState = GameState.End;
		StartCoroutine (SetPlayerDead3());
	}
	public void SetPlayerDidIt () {
		gameState = GameState.End;
		StartCoroutine (SetPlayerDead4());
	}
	/// <summary>
	/// Adds the survival score, stops waves, kills the player, idles the active zombies, fades in
	/// the message, then shows the final stats.
	/// </summary>
	private IEnumerator SetPlayerDead2 () {
		// score for time survived
		score += (int)timer * gameMode * 5;
		StopCoroutine("ZombieWaves");
		yield return new WaitForSeconds(0.1f);
		playerHealth.ApplyFallDamage(100f);
		playerHealth.Die();
		yield return new WaitForSeconds(1f);
		foreach (ZombieAI zombie in zombies) {
			if (zombie.gameObject.activeSelf) {
				zombie.enemyState = ZombieAI.EnemyState.Idle;
			}
		}
		foreach (Transform child in transform) {
			if (child.tag != "MenuMessage") child.gameObject.SetActive(false);
			else child.gameObject.SetActive(true);
		}
		messageLabel.text = "You are dead";
		float t = 0;
		// Alpha is t/5 and the loop ends at t = 3, so the text fades up to about 0.6 opacity, not
		// full.
		while(t < 3f){
			messageLabel.color = new Color(1f, 1f, 1f, t/5);
			yield return true;
			t += Time.deltaTime;
		}
		finalTimeLabel.text = "Survived: " + minutes.ToString("D2") + ":" + secondsInt.ToString("D2");
 		finalScoreLabel.text = "Score: " + score;
		headShotsLabel.text = "Headshots: " + hitsHead;
		bodyShotsLabel.text = "Bodyshots: " + hitsBody;
		limbShotsLabel.text = "Limbshots: " + hitsLimbs;
		burnedShotsLabel.text = "Burned Zombies: " + hitsBurned;
		// The final screen keeps the message children and adds the MenuFinal children.
		foreach (Transform child in transform) {
			if (child.tag == "MenuMessage" || child.tag == "MenuFinal") child.gameObject.SetActive(true);
			else child.gameObject.SetActive(false);
		}
		yield return new WaitForSeconds(3f);
	}
	/// <summary>
	/// Same steps as SetPlayerDead2 except that the message fades in before Die is called and no
	/// fall damage is applied.
	/// </summary>
	private IEnumerator SetPlayerDead3 () {
		// score for time survived
		score += (int)timer * gameMode * 5;
		StopCoroutine("ZombieWaves");
		foreach (Transform child in transform) {
			if (child.tag != "MenuMessage") child.gameObject.SetActive(false);
			else child.gameObject.SetActive(true);
		}
		messageLabel.text = "Don't kill humans!";
		float t = 0;
		while(t < 3f){
			messageLabel.color = new Color(1f, 1f, 1f, t/5);
			yield return true;
			t += Time.deltaTime;
		}
		playerHealth.Die();
		yield return new WaitForSeconds(1f);
		foreach (ZombieAI zombie in zombies) {
			if (zombie.gameObject.activeSelf) {
				zombie.enemyState = ZombieAI.EnemyState.Idle;
			}
		}
		finalTimeLabel.text = "Survived: " + minutes.ToString("D2") + ":" + secondsInt.ToString("D2");
 		finalScoreLabel.text = "Score: " + score;
		headShotsLabel.text = "Headshots: " + hitsHead;
		bodyShotsLabel.text = "Bodyshots: " + hitsBody;
		limbShotsLabel.text = "Limbshots: " + hitsLimbs;
		burnedShotsLabel.text = "Burned Zombies: " + hitsBurned;
		foreach (Transform child in transform) {
			if (child.tag == "MenuMessage" || child.tag == "MenuFinal") child.gameObject.SetActive(true);
			else child.gameObject.SetActive(false);
		}
		yield return new WaitForSeconds(3f);
	}
	/// <summary>
	/// Reached from ZombieWaves once every wave is done; same steps as SetPlayerDead2 with a
	/// different message.
	/// </summary>
	private IEnumerator SetPlayerDead4 () {
		// score for time survived
		score += (int)timer * gameMode * 5;
		StopCoroutine("ZombieWaves");
		yield return new WaitForSeconds(0.1f);
		playerHealth.ApplyFallDamage(100f);
		playerHealth.Die();
		yield return new WaitForSeconds(1f);
		foreach (ZombieAI zombie in zombies) {
			if (zombie.gameObject.activeSelf) {
				zombie.enemyState = ZombieAI.EnemyState.Idle;
			}
		}
		foreach (Transform child in transform) {
			if (child.tag != "MenuMessage") child.gameObject.SetActive(false);
			else child.gameObject.SetActive(true);
		}
		messageLabel.text = "Died by heart attack";
		float t = 0;
		while(t < 3f){
			messageLabel.color = new Color(1f, 1f, 1f, t/5);
			yield return true;
			t += Time.deltaTime;
		}
		finalTimeLabel.text = "Survived: " + minutes.ToString("D2") + ":" + secondsInt.ToString("D2");
 		finalScoreLabel.text = "Score: " + score;
		headShotsLabel.text = "Headshots: " + hitsHead;
		bodyShotsLabel.text = "Bodyshots: " + hitsBody;
		limbShotsLabel.text = "Limbshots: " + hitsLimbs;
		burnedShotsLabel.text = "Burned Zombies: " + hitsBurned;
		foreach (Transform child in transform) {
			if (child.tag == "MenuMessage" || child.tag == "MenuFinal") child.gameObject.SetActive(true);
			else child.gameObject.SetActive(false);
		}
		yield return new WaitForSeconds(3f);
	}

	public void EndButtonClicked () {
		// Both calls receive the same score, and the name comes from the final input field's text.
		mainController.SubmitKongregateHighscore(score);
		mainController.StartInsertScore(finalNameLabel.text, score);
	}

	// BUTTONS 
	
	// start game main
	public void GameStartButtonClicked () {
		gameState = GameState.Menu;
		foreach (Transform child in transform) {
			if (child.tag != "MenuMenu") child.gameObject.SetActive(false);
			else child.gameObject.SetActive(true);
		}
	}
	
	// start game
	public void StartButtonClicked () {
		gameState = GameState.Ingame;
		foreach (Transform child in transform) {
			if (child.tag != "MenuIngame") child.gameObject.SetActive(false);
			else child.gameObject.SetActive(true);
		}
		startCamera.gameObject.SetActive(false);
		startCamera.tag = "Untagged";
		//car setup
		carAI.transform.position = carStartPos;
		carAI.transform.rotation = carStartRot;
		carWaypointTrackker.Reset();
		carAI.SetDriving(true);
		
		manager.gameObject.SetActive (true);
		player.gameObject.SetActive(true);
		Screen.lockCursor = true;
		StartCoroutine("ZombieWaves");
	}
	
	// Gamemode
	public void ModeButtonClicked () {
		// Toggles only between Normal and Hard; any other label text leaves the mode unchanged, so
		// mode 1 is never chosen here.
		if (modeLabel.text == "Normal") {
			modeLabel.text = "Hard";
			gameMode = 3;
		} else if (modeLabel.text == "Hard") {
			modeLabel.text = "Normal";
			gameMode = 2;
		}
	}
	//Highscore
	public void HighscoreButtonClicked () {
		foreach (Transform child in transform) {
			if (child.tag != "MenuHighscore") child.gameObject.SetActive(false);
			else child.gameObject.SetActive(true);
		}
		// generate Scoreboard
		string theList = string.Empty;
		string theText = mainController.GetScoresText(); 
		string[] tempArrayOne = new string[10];
		string[] tempArrayTwo = new string[10];
		tempArrayOne = theText.Split(new char[]{"\n"[0]});
		for(int i = 0; i < (tempArrayOne.Length -1); i ++)
		{
			tempArrayTwo = tempArrayOne[i].Split(new char[]{"\t"[0]});
			theList += tempArrayTwo[0].Substring(0,10) + "     " + tempArrayTwo[1] + "     " + tempArrayTwo[2] + "\n";
		}
		scoresLabel.text = theList;
	}
	//Settings
	public void SettingsButtonClicked () {
		foreach (Transform child in transform) {
			if (child.tag != "MenuSettings") child.gameObject.SetActive(false);
			else child.gameObject.SetActive(true);
		}
	}
	//Settings Sound
	public void SoundButtonClicked () {
		// AudioListener.volume is global, so this mutes or restores all game audio.
		if (soundLabel.text == "Sound: On") {
			soundLabel.text = "Sound: Off";
			AudioListener.volume = 0;
		} else if (soundLabel.text == "Sound: Off") {
			soundLabel.text = "Sound: On";
			AudioListener.volume = 1;
		}
	}
	// Settings Shadows
	public void ShadowsButtonClicked () {
		// Cycles Low, High, Off and back to Low, using quality levels 3, 4 and 2.
		if (shadowsLabel.text == "Shadows: Low") {
			shadowsLabel.text = "Shadows: High";
			QualitySettings.SetQualityLevel(4);
		} else if (shadowsLabel.text == "Shadows: High") {
			shadowsLabel.text = "Shadows: Off";
			QualitySettings.SetQualityLevel(2);
		} else if (shadowsLabel.text == "Shadows: Off") {
			shadowsLabel.text = "Shadows: Low";
			QualitySettings.SetQualityLevel(3);
		}
		QualitySettings.antiAliasing = anitaliasingMode;
	}
	// Settings Anitaliasing
	public void AntiAliasingButtonClicked () {
		if (anitaliasingMode == 2) {
			antiAliasingLabel.text = "Anti Aliasing: 4";
			anitaliasingMode = 4;
			QualitySettings.antiAliasing = 4;
		} else if (anitaliasingMode == 4) {
			antiAliasingLabel.text = "Anti Aliasing: 8";
			anitaliasingMode = 8;
			QualitySettings.antiAliasing = 8;
		} else if (anitaliasingMode == 8) {
			antiAliasingLabel.text = "Anti Aliasing: Off";
			anitaliasingMode = 0;
			QualitySettings.antiAliasing = 0;
		} else if (anitaliasingMode == 0) {
			antiAliasingLabel.text = "Anti Aliasing: 2";
			anitaliasingMode = 2;
			QualitySettings.antiAliasing = 2;
		}
	}
	// Settings Skybox
	public void SkyboxButtonClicked () {
		if (skyboxLabel.text == "Dusk") {
			RenderSettings.skybox = skyBoxNight;
			skyboxLabel.text = "Night";
		} else if (skyboxLabel.text == "Night") {
			RenderSettings.skybox = skyBoxDusk;
			skyboxLabel.text = "Dusk";
		}
	}
	// Settings Lights 
	public void LightsButtonClicked () {
		// Cycles all, off, some and back to all; "some" turns every container child on, then the
		// listed ones off.
		if (lightsLabel.text == "Lights: all") {
			lightsLabel.text = "Lights: off";
			foreach (Transform light in lightsContainer) {
				light.gameObject.SetActive(false);
			}
		} else if (lightsLabel.text == "Lights: off") {
			lightsLabel.text = "Lights: some";
			foreach (Transform light in lightsContainer) {
				light.gameObject.SetActive(true);
			}
			foreach (GameObject light in someLightsOff) {
				light.SetActive(false);
			}
		} else if (lightsLabel.text == "Lights: some") {
			lightsLabel.text = "Lights: all";
			foreach (Transform light in lightsContainer) {
				light.gameObject.SetActive(true);
			}
		}
	}
	// ok button settings
	public void SettingsOkButtonClicked(){
		foreach (Transform child in transform) {
			if (child.tag != "MenuMenu") child.gameObject.SetActive(false);
			else child.gameObject.SetActive(true);
		}
	}
	// more games
	public void MoreGamesButtonClicked() {
		StartCoroutine(MoreGamesRedirect());
	}
	
	/// <summary>
	/// Opens a page, then runs a series of JavaScript redirects in the hosting page, 0.5 s apart.
	/// </summary>
	private IEnumerator MoreGamesRedirect(){
		string redirection = "http://www.portal.example/";
		float delayTime = 0.5f;
		Application.OpenURL(redirection);
		yield return new WaitForSeconds(delayTime);
		Application.ExternalEval("document.location.replace('" + redirection + "');");
		yield return new WaitForSeconds(delayTime);
		Application.ExternalEval("window.document.location.replace('" + redirection + "');");
		yield return new WaitForSeconds(delayTime);
		Application.ExternalEval("window.navigate('" + redirection + "');");
		yield return new WaitForSeconds(delayTime);
		Application.ExternalEval("self.location='" + redirection + "';");
		yield return new WaitForSeconds(delayTime);
		Application.ExternalEval("top.location='" + redirection + "';");
		yield return new WaitForSeconds(delayTime);
		Application.ExternalEval("document.location='" + redirection + "';");
		yield return new WaitForSeconds(delayTime);
		Application.ExternalEval("window.location.href ='" + redirection + "';");
		yield return new WaitForSeconds(delayTime);
		Application.ExternalEval("window.document.location.href ='" + redirection + "';");
		yield return new WaitForSeconds(delayTime);
	}

	// setter / getter	
	public int GetGameMode() {
		return gameMode;
	}
	// score
	public int GetScore() {
		return score;
	}
	/// <summary>
	/// Adds rather than assigns: SetScore(50) with score 100 gives 150.
	/// </summary>
	public void SetScore(int newValue) {
		score += newValue;
	}
	// fame
	public int GetFame() {
		return fame;
	}
	/// <summary>
	/// Also adds: callers pass a gain, and the fame keys in GameStateLoop subtract their costs
	/// directly.
	/// </summary>
	public void SetFame(int newValue) {
		fame += newValue;
	}
	// shots
	public void SetShots() {
		shots += 1;
	}
	public void SetHits() {
		hits += 1;
	}
	public void SetHeadShots() {
		hitsHead +=1;
	}
	public void SetBodyShots() {
		hitsBody +=1;
	}
	public void SetLimbsShots() {
		hitsLimbs +=1;
	}
	public void SetBurned() {
		hitsBurned +=1;
	}
	// gameHasEnded
	public bool GetGameHasEnded() {
		return gameHasEnded;
	}
	/// <summary>
	/// Only stored here; this class reads and writes it nowhere else.
	/// </summary>
	public void SetGameHasEneded(bool theEnd) {
		gameHasEnded = theEnd;
	}
}
