/*
 * Makes two red lights pulse on separate schedules. OnEnable starts one coroutine per light. Each
 * coroutine waits a random delay under one second, then loops forever: it ramps its point light's
 * intensity and its cylinder's _TintColor alpha up over stepTime, holds for pauseTime, ramps down
 * and holds again. Awake must run first to cache the lights and materials. OnDisable stops both
 * loops, so re-enabling restarts them with new delays.
 */
using UnityEngine;
using System.Collections;

public class TrafficLight : MonoBehaviour {
	
	
	private Light pointLight1;
	private Material shineMaterial1;
	private Light pointLight2;
	private Material shineMaterial2;
	public float stepTime = 1;
	public float pauseTime = 0.25f;
	public float maxIntensity = 5;
				
	private void Awake(){
	
        // Reading renderer.material gives this cylinder its own material instance, so tinting it
        // does not change other objects that share the material.
        pointLight1 = transform.FindChild("Point light1").GetComponent<Light>();
        shineMaterial1 = transform.FindChild("Cylinder1").renderer.material;
		
		pointLight2 = transform.FindChild("Point light2").GetComponent<Light>();
        shineMaterial2 = transform.FindChild("Cylinder2").renderer.material;
		
	}
	
	private IEnumerator LightFlash () {
		
		//random startdelay to mix the flashing
		yield return new WaitForSeconds (Random.Range (0, 1.0f));
		
        while(true){
		
            // t grows by frame time, and each yield resumes on the next frame. With maxIntensity 5
            // and stepTime 1, t = 0.5 gives intensity 2.5 and alpha 0.5 * 50/255 ≈ 0.098. The loop
            // exits before t reaches stepTime, so the peak stays just under 5 and ≈ 0.196.
            for (float t = 0; t < stepTime; t+= Time.deltaTime){
				
                pointLight1.intensity = t * (maxIntensity/stepTime);
                shineMaterial1.SetColor ("_TintColor", new Color (1f, 0f, 0f, t * ((maxIntensity*10)/255) / stepTime));
				
				yield return true;
            }
			
		   yield return new WaitForSeconds (pauseTime);
		
            for (float t = stepTime; t > 0; t-= Time.deltaTime){
				
                pointLight1.intensity = t * (maxIntensity/stepTime);
                shineMaterial1.SetColor ("_TintColor", new Color (1f, 0f, 0f, t * ((maxIntensity*10)/255) / stepTime));
                
				yield return true;
            }
			
		   yield return new WaitForSeconds (pauseTime);
        }

    }
	
	/// <summary>
	/// Runs the same cycle as LightFlash for the second light; its own random start delay keeps the
	/// two lights out of phase.
	/// </summary>
	private IEnumerator LightFlash2 () {
		
		//random startdelay to mix the flashing
		yield return new WaitForSeconds (Random.Range (0, 1.0f));
		
        while(true){
		
            for (float t = 0; t < stepTime; t+= Time.deltaTime){
				
               	pointLight2.intensity = t * (maxIntensity/stepTime);
                shineMaterial2.SetColor ("_TintColor", new Color (1f, 0f, 0f, t * ((maxIntensity*10)/255) / stepTime));
               
				yield return true;
            }
			
		   yield return new WaitForSeconds (pauseTime);
		
            for (float t = stepTime; t > 0; t-= Time.deltaTime){
				
                pointLight2.intensity = t * (maxIntensity/stepTime);
                shineMaterial2.SetColor ("_TintColor", new Color (1f, 0f, 0f, t * ((maxIntensity*10)/255) / stepTime));
                
				yield return true;
            }
			
		   yield return new WaitForSeconds (pauseTime);
        }

    }

	private void OnEnable () {
        StartCoroutine (LightFlash ());
		StartCoroutine (LightFlash2 ());
    }

	private void OnDisable () {
        StopAllCoroutines();
    }

}
