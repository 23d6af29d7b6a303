// The host's part that the Unity editor's scene would do: builds in code the scene that the scripts
// expect, with blank placeholder art (named materials and clips), and loads it through the stand-in.
using UnityEngine;
using UnityEngine.UI;

public static class ExampleScene
{
	/// <summary>
	/// Parent is set before position, and the Transform.parent setter keeps the world position, so
	/// x, y and z end up as world coordinates even under a moved parent.
	/// </summary>
	static GameObject Make (string name, Transform parent = null, float x = 0, float y = 0, float z = 0) {
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// A placeholder clip that carries only its name, so that which clip was chosen can be read
	/// back from AudioSource.clip or lastOneShot.
	/// </summary>
	static AudioClip Clip (string name) {
		return new AudioClip { name = name };
	}

	/// <summary>
	/// Reads xz as (x, z) pairs and puts each point at y = 1, named with the name plus its index;
	/// an odd trailing value is dropped by the integer division.
	/// </summary>
	static Transform[] Points (string name, params float[] xz) {
		Transform[] points = new Transform[xz.Length / 2];
		// For example, Points("SpawnPoint", -80, -40, -80, 0, ...) gives SpawnPoint0 at (-80, 1,
		// -40) and SpawnPoint1 at (-80, 1, 0).
		for (int i = 0; i < points.Length; i++) points[i] = Make(name + i, null, xz[2 * i], 1, xz[2 * i + 1]).transform;
		return points;
	}

	static ParticleSystem Particles (string name, Transform parent) {
		return Make(name, parent).AddComponent<ParticleSystem>();
	}

	/// <summary>
	/// Builds one zombie at (x, 1, 100) tagged "Zombie", with the components and placeholder clips
	/// that its ZombieAI fields are given below, a BloodParticle holder and a Fireball child.
	/// </summary>
	static ZombieAI Zombie (string name, float x) {
		GameObject g = Make(name, null, x, 1, 100);
		g.tag = "Zombie";
		g.AddComponent<Animation>();
		g.AddComponent<NavMeshAgent>();
		g.AddComponent<Rigidbody>();
		g.AddComponent<Collider>();
		ZombieAI zombie = g.AddComponent<ZombieAI>();
		zombie.footStepAudio = g.AddComponent<AudioSource>();
		zombie.zombieSoundSource = g.AddComponent<AudioSource>();
		zombie.footstep01 = Clip("footstep01");
		zombie.footstep02 = Clip("footstep02");
		zombie.zombieSoundClips = new AudioClip[] { Clip("groan0"), Clip("groan1"), Clip("groan2"), Clip("groan3") };
		zombie.zombieSoundClips2 = new AudioClip[] { Clip("hit0"), Clip("hit1"), Clip("death") };
		// An empty holder whose two children, BloodGround and BloodAir, are the particle systems.
		Transform blood = Make("BloodParticle", g.transform).transform;
		Particles("BloodGround", blood);
		Particles("BloodAir", blood);
		ParticleSystem fireball = Particles("Fireball", g.transform);
		// The offset is local to the zombie, 1.5 up and 0.5 along its forward. With the zombie
		// unrotated, zombie 0 has its fireball at world (0, 2.5, 100.5).
		fireball.transform.localPosition = new Vector3(0, 1.5f, 0.5f);
		fireball.gameObject.AddComponent<Collider>();
		fireball.gameObject.AddComponent<AudioSource>();
		fireball.gameObject.AddComponent<Fireball>();
		return zombie;
	}

	// The GUI's children by the screen tag that shows them; "Button/Label=text" puts the text on the
	// last name.
	static readonly string[][] screens = {
		new string[] { "MenuTitle", "TitleLabel=Zombie survival", "GameStartButton=Play" },
		new string[] { "MenuMenu", "StartButton=Start", "ModeButton/ModeLabel=Normal", "HighscoreButton=Highscore", "SettingsButton=Settings", "MoreGamesButton=More games" },
		new string[] { "MenuHighscore", "ScoresLabel=", "BackButton=Back" },
		new string[] { "MenuSettings", "SoundButton/SoundLabel=Sound: On", "ShadowsButton/ShadowsLabel=Shadows: Low", "AntiAliasingButton/AntiAliasingLabel=Anti Aliasing: 2",
			"LightsButton/LightsLabel=Lights: all", "SkyboxButton/SkyboxLabel=Dusk", "SettingsOkButton=Ok" },
		new string[] { "MenuIngame", "TimeLabel=", "ScoreLabel=", "AmmoLabel=", "ClipsLabel=", "FameLabel=", "RefillSupportTitleLabel=Refill (1)",
			"AirSupportTitleLabel=Air support (2)", "InteractionTitleLabel=", "InteractionKeyLabel=" },
		new string[] { "MenuMessage", "GameMessageLabel=" },
		new string[] { "MenuFinal", "FinalTimeLabel=", "FinalScoreLabel=", "FinalHeadLabel=", "FinalBodyLabel=", "FinalLimbLabel=", "FinalBurnedLabel=",
			"FinalNameInput/Text=", "EndButton=Submit" }
	};

	/// <summary>
	/// Clears the stand-in, builds the scene and loads it. Objects wake in the order they are made,
	/// so the GUI, whose GameController deactivates the others, comes last.
	/// </summary>
	public static GameController Build () {
		// Host.Clear empties GameObject.all and resets the statics, so a second Build does not
		// wake or search the objects of an earlier scene.
		Host.Clear();
		Make("MainController").AddComponent<MainController>();
		GameObject player = Make("Player", null, 0, 1, 0);
		GunScript gun = player.AddComponent<GunScript>();
		// The player starts with 30 rounds in the gun and 5 clips.
		gun.ammoLeft = 30;
		gun.clips = 5;
		PlayerHealth health = player.AddComponent<PlayerHealth>();
		Make("Manager");
		Make("StartCamera", null, 0, 20, -30).AddComponent<Camera>();

		// The AI car, its reset trigger at z = 80 and its stop trigger at z = -10 all lie on the
		// line x = -6.5.
		GameObject car = Make("AICar", null, -6.5f, 0, -70);
		car.tag = "Car";
		car.AddComponent<Collider>();
		car.AddComponent<CarAIControl>();
		car.AddComponent<WaypointProgressTracker>();
		AmmoPickup ammo = car.AddComponent<AmmoPickup>();
		ammo.limit = 1;
		HighlightFX highlight = car.AddComponent<HighlightFX>();
		Make("CarSound", car.transform).AddComponent<AudioSource>();
		// LookRotation((0, 0, -1)) has yaw atan2(0, -1) / 2 = π/2 and pitch 0, giving (0, 1, 0,
		// 0): a half turn about y, so the waypoint faces -z.
		Make("Waypoint 011", null, 13.8f, 2, -161.8f).transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, -1));
		GameObject carReset = Make("CarReset", null, -6.5f, 0, 80);
		carReset.AddComponent<Collider>();
		carReset.AddComponent<CarReset>();
		GameObject carStop = Make("CarStop", null, -6.5f, 0, -10);
		carStop.AddComponent<Collider>();
		carStop.AddComponent<CarStop>().carHornClip = Clip("horn");

		GameObject airSupport = Make("AirSupport", null, 0, 30, 0);
		airSupport.AddComponent<AudioSource>().clip = Clip("planes");
		airSupport.AddComponent<AirSupport>();
		for (int i = 1; i <= 3; i++) {
			// Because Make sets the position after the parent, the three blasts sit at world x =
			// -20, 0 and 20 for i = 1 to 3, and at y = 1, not 31.
			GameObject blast = Make("AirExplosion" + i, airSupport.transform, -40 + 20 * i, 1, 0);
			blast.AddComponent<ParticleSystem>();
			blast.AddComponent<SphereCollider>();
			blast.AddComponent<AudioSource>().clip = Clip("explosion");
			blast.AddComponent<AirExplosion>();
		}
		GameObject dead = Make("ZombieDeadParticle");
		dead.AddComponent<DeadParticle>().deadParticles = new ParticleSystem[] { Particles("DeadParticle1", dead.transform), Particles("DeadParticle2", dead.transform) };

		ZombieAI[] zombies = new ZombieAI[6];
		// Zombie1 to Zombie6 stand at x = 0, 2, ..., 10 on z = 100; the two escorts follow at x =
		// 20 and 22.
		for (int i = 0; i < zombies.Length; i++) zombies[i] = Zombie("Zombie" + (i + 1), 2 * i);
		ZombieAI[] escorts = { Zombie("ZombieNPC1", 20), Zombie("ZombieNPC2", 22) };
		GameObject soldier = Make("Soldier1", null, 30, 1, 100);
		soldier.AddComponent<NavMeshAgent>().speed = 2;
		soldier.AddComponent<Soldier>();

		GameObject lights = Make("Lights");
		// Light1 to Light3 sit at x = 10, 20 and 30, 8 units up; Light2 is the one later listed in
		// someLightsOff.
		for (int i = 1; i <= 3; i++) Make("Light" + i, lights.transform, 10 * i, 8, 0).AddComponent<Light>();
		GameObject trafficLight = Make("TrafficLight", null, 5, 0, 5);
		for (int i = 1; i <= 2; i++) {
			Make("Point light" + i, trafficLight.transform).AddComponent<Light>();
			// Each cylinder gets its own material, Beacon1 or Beacon2, so the two can be told
			// apart by name.
			Make("Cylinder" + i, trafficLight.transform).AddComponent<Renderer>().material = new Material { name = "Beacon" + i };
		}
		trafficLight.AddComponent<TrafficLight>();
		GameObject billboard = Make("Billboard", null, 0, 10, 50);
		billboard.AddComponent<Renderer>().material = new Material { name = "Fire" };
		billboard.AddComponent<AnimatedTextureExtendedUV>();
		Make("Terrain").AddComponent<Collider>();

		GameObject gui = Make("GUI");
		foreach (string[] screen in screens) {
			// Index 0 of each row is the tag, so the entries start at 1.
			for (int i = 1; i < screen.Length; i++) {
				// parts[0] is a slash path and parts[1] is the text, which may be empty. None of
				// the texts holds an '=', which would split them further.
				string[] parts = screen[i].Split('=');
				Transform parent = gui.transform;
				// Each path segment is made as a child of the one before. For example,
				// "ModeButton/ModeLabel=Normal" makes ModeButton under GUI and ModeLabel under
				// ModeButton.
				foreach (string name in parts[0].Split('/')) parent = Make(name, parent).transform;
				// Only the top-level child of the path gets the screen's tag; nested objects such
				// as ModeLabel keep "Untagged".
				gui.transform.Find(parts[0].Split('/')[0]).tag = screen[0];
				// The Text goes on the last object of the path. "FinalNameInput/Text" is the label
				// that Program's type command writes into.
				parent.gameObject.AddComponent<Text>().text = parts[1];
			}
		}
		GameController controller = gui.AddComponent<GameController>();
		controller.skyBoxDusk = new Material { name = "Dusk" };
		controller.skyBoxNight = new Material { name = "Night" };
		controller.gunScript = gun;
		controller.carAmmoPickup = ammo;
		controller.carReloadInfo = highlight;
		controller.playerHealth = health;
		// Four spawn points at y = 1, from (-80, 1, -40) to (-70, 1, 70); the NPC list below has
		// eight.
		controller.spawnPoints = Points("SpawnPoint", -80, -40, -80, 0, -80, 40, -70, 70);
		controller.spawnPointsNPC1 = Points("SpawnPointNPC", 40, -40, 40, -50, 44, -50, 40, -20, 40, 0, 40, 20, 40, 40, 70, 40);
		controller.zombies = zombies;
		controller.zombiesNPC = escorts;
		controller.soldiers = new Soldier[] { soldier.GetComponent<Soldier>() };
		controller.lightsContainer = lights.transform;
		controller.someLightsOff = new GameObject[] { lights.transform.Find("Light2").gameObject };
		controller.interactionClip = Clip("interaction");
		// Wave strings are semicolon-separated lists: four for normal mode and three for hard
		// mode.
		controller.normalWaves = new string[] { "1;100", "0;1;3;2;3;0;4;30", "0;5;10;2;4;0;4;30", "0;5;10;3;5;0;4;50" };
		controller.hardWaves = new string[] { "1;100", "0;1;3;3;5;0;4;50", "0;3;6;4;6;0;4;70" };
		// No script has had Awake until this call, because AddComponent wakes nothing while
		// Host.loaded is false.
		Host.Load();
		return controller;
	}
}
