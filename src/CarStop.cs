using UnityEngine;

public class CarStop : MonoBehaviour {
	public AudioClip carHornClip;
	
	GameController gameController;
	
	GameObject car;
	CarAIControl carAI;
	
	AudioSource carSound;
	
	Vector3 carStartPos;
	Quaternion carStartRot;
	
	void Awake () {
		gameController = GameObject.Find("GUI").GetComponent<GameController>();
		car = GameObject.Find("AICar");
		carAI = car.GetComponent<CarAIControl>();
		carSound = car.transform.Find("CarSound").GetComponent<AudioSource>();
		// The start pose is captured from the scene in Awake, unlike CarReset's fixed position.
		carStartPos = car.transform.position;
		carStartRot = car.transform.rotation;
	}
	
	// Debugging
	void Update () {
		if (Input.GetKeyDown(KeyCode.I)) {
			car.SetActive(false);
		}
		if (Input.GetKeyDown(KeyCode.O)) {
			car.SetActive(true);
			car.transform.position = carStartPos;
			car.transform.rotation = carStartRot;
			car.GetComponent<WaypointProgressTracker>().Reset();
		}
		if (Input.GetKeyDown(KeyCode.M)) {
			car.GetComponent<CarAIControl>().SetDriving(true);	
		}
	}
	
	void OnTriggerEnter (Collider other) {
		if (other.tag == "Car") {
			// Only a car that is still driving is handled, so the horn sounds once per stop and
			// not again while the car sits in the trigger.
			if (carAI.GetDriving()) {
				if (gameController.gameState == GameController.GameState.Ingame) {
					// The horn is swapped onto the car's sound source at low volume, replacing
					// whatever clip it held.
					carSound.volume = 0.2f;
					carSound.audio.clip = carHornClip;
					carSound.Play();
				}
				carAI.SetDriving(false);
			}
		}
	}
}
