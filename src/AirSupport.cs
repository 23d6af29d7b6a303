/*
 * Bombs an area with every AirExplosion found among its children. A start call shuffles their
 * order and runs a coroutine that plays a sound, waits 5 s, then sets off one explosion every 0.15
 * s. After that comes a 30 s cooldown, which callers read through GetIsReady.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AirSupport : MonoBehaviour {
	List<AirExplosion> airExplosionObjects;
	
	bool isReady = true;
	
	void Awake () {
		airExplosionObjects = new List<AirExplosion>();
		
		foreach (AirExplosion ae in transform.GetComponentsInChildren<AirExplosion>()) {
			airExplosionObjects.Add(ae);
		}
	}
	
	public void StartAirSupport() {
		isReady = false;
		for (int i=0;i<airExplosionObjects.Count;i++) {
			AirExplosion temp = airExplosionObjects[i];
			// Swaps slot i with a random slot from i to the end, since the integer Random.Range
			// excludes its maximum, so each ordering is equally likely.
			int randomIndex = Random.Range(i, airExplosionObjects.Count);
			airExplosionObjects[i] = airExplosionObjects[randomIndex];
			airExplosionObjects[randomIndex] = temp;
		}
		StartCoroutine(AirSupportNow());
	}
	
	IEnumerator AirSupportNow() {
		audio.Play();
		yield return new WaitForSeconds(5f);
		
		foreach (AirExplosion ae in airExplosionObjects) {
			ae.StartExplosion();
			yield return new WaitForSeconds(0.15f);
		}
		
		yield return new WaitForSeconds(30f);
		// Ready returns only after the cooldown ends, 30 s after the last explosion.
		isReady = true;
		yield return true;
	}
	
	public bool GetIsReady() {
		return isReady;
	}
}
