/*
 * Plays the first idle particle system in the pool at the given position. If all are playing,
 * nothing is shown.
 */
using UnityEngine;

public class DeadParticle : MonoBehaviour {
	public ParticleSystem[] deadParticles;
	
	public void PlaydeadParticle(Vector3 pos) {
		foreach (ParticleSystem p in deadParticles) {
			if (!p.isPlaying) {
				p.transform.position = pos;
				p.Play();
				break;
			}
		}
	}
}
