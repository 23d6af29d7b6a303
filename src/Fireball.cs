/*
 * Moves a projectile forward along its local axis at 9 units per second once started. It stops
 * after 15 seconds, about 135 units, and resets its lifetime so it can be fired again.
 */
using UnityEngine;

public class Fireball : MonoBehaviour {
	ParticleSystem particles;
	
	bool isFlying = false;
	float speed = 9;
	float lifetime = 15;
	
	void Awake() {
		particles = transform.GetComponent<ParticleSystem>();
		collider.enabled = false;
		
		audio.loop = true;
		audio.volume = 0.7f;
	}
	
	void Update() {
		if (isFlying) {
			transform.Translate(Vector3.forward * Time.deltaTime * speed);
			
			lifetime -= Time.deltaTime;
			if (lifetime <= 0) {
				StopFireball();
			}
		}
	}
	
	void StopFireball() {
		collider.enabled = false;
		isFlying = false;
		particles.Stop();
		audio.Stop();
		
		// Restoring the lifetime here lets the next StartFireball get a full 15 seconds.
		lifetime = 15;
	}
	
	public bool GetIsFlying() {
		return isFlying;
	}
	
	public void StartFireball() {
		isFlying = true;
		collider.enabled = true;
		particles.maxParticles = 200;
		particles.emissionRate = 50;
		particles.Play();
		audio.Play();
	}
}
