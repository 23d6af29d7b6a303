/*
 * Sends the AI car back to the start. When the car enters this trigger it is hidden and placed at
 * a fixed position, facing the way a named waypoint faces, and the object is marked ready.
 * ResetCar then restarts waypoint tracking, shows the car, sets the car ammo pickup limit to 1 and
 * resumes driving.
 */
using UnityEngine;

public class CarReset : MonoBehaviour {
	GameObject car;
	
	WaypointProgressTracker carWaypointTrackker;
	
	CarAIControl carAI;
	
	Vector3 carStartPos;
	Quaternion carStartRot;
	
	GameController gameController;
	
	bool isReady = false;
	
	void Awake () {
		car = GameObject.Find("AICar");
		carWaypointTrackker = car.GetComponent<WaypointProgressTracker>();
		carAI = car.GetComponent<CarAIControl>();
		
		carStartPos = new Vector3(13.8f, 2f, -161.8f);
		carStartRot = GameObject.Find("Waypoint 011").transform.rotation;
		
		gameController = GameObject.Find("GUI").GetComponent<GameController>();
	}
	
	void OnTriggerEnter (Collider other) {
		if (other.tag == "Car") {
			car.SetActive(false);
			car.transform.position = carStartPos;
			car.transform.rotation = carStartRot;
			// Stays true until ResetCar is called, so callers can poll GetIsReady to know when the
			// car is waiting.
			isReady = true;
		}
	}
	
	public bool GetIsReady() {
		return isReady;
	}
	
	public void ResetCar() {
		isReady = false;
		carWaypointTrackker.Reset();
		car.SetActive(true);
		gameController.carAmmoPickup.limit = 1;
		carAI.SetDriving(true);
	}
}
