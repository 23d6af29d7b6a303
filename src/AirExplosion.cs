/*
 * Runs one bomb blast: a trigger sphere grows from nothing for a quarter second while particles
 * and sound play. Any object tagged Zombie that the sphere reaches gets a hit-area message and a
 * damage message.
 */
using UnityEngine;
using System.Collections;

public class AirExplosion : MonoBehaviour {
	private ParticleSystem particles;
	
	void Awake () {
		particles = transform.GetComponent<ParticleSystem>();
		// The sphere starts disabled so nothing is hit until StartExplosion turns it on.
		collider.enabled = false;
	}
	
	public void StartExplosion() {
		collider.enabled = true;
		StartCoroutine(Explosion());
	}
	
	IEnumerator Explosion() {
		particles.Play();
		audio.pitch = Random.Range(0.8f, 1.2f);
		audio.Play();
		
		SphereCollider sc = (SphereCollider)collider;
		
		float t = 0.0f;
        // The radius grows by 80 per second, so after 0.1 s it is 8, and it peaks near 20.
        while (t < 0.25f) {
			sc.radius = t * 80;
            yield return true;
            t += Time.deltaTime;
        }
		
		// Setting the radius to zero and disabling the collider lets the same object explode
		// again.
		sc.radius = 0;
		collider.enabled = false;
		yield return true;
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Zombie") {
			other.SendMessage("HitArea", 3);
			other.SendMessage("DoDamage", 150);
		}
	}
}
