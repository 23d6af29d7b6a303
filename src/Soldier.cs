/*
 * Moves a pooled soldier along a five-point route with its NavMeshAgent, and hides it when the
 * route ends or its health runs out. StartSoldier resets health and the dead flag before Walk
 * starts, so a reused soldier starts fresh.
 */
using UnityEngine;
using System.Collections;

public class Soldier : MonoBehaviour {
	
	private NavMeshAgent agent;
	private Vector3[] route;
	private int health = 100;
	private bool isDead = false;

	private void Awake(){
		
		agent = transform.GetComponent<NavMeshAgent>();
		
	}

	/// <summary>
	/// Walks the five points in order, then leaves the scene so the pool can send it again.
	/// </summary>
	public void StartSoldier (Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4, Vector3 p5) {
		
		health = 100;
		isDead = false;
		route = new Vector3[]{p1, p2, p3, p4, p5};
		StartCoroutine ("Walk");
		
	}

	private IEnumerator Walk () {
		
		foreach (Vector3 point in route){
			
			agent.SetDestination(point);
			
			// Yields each frame until the agent is within 0.5 units of the point, then moves on to
			// the next one.
			while (agent.remainingDistance > 0.5f){
				yield return true;
			}
			
		}
		
		transform.gameObject.SetActive(false);
		
	}

	public void SetDamage (int damage) {
		
		health -= damage;
		
		// Zero counts as dead: 100 health taking 60 and then 40 damage reaches 0 here.
		if (health <= 0){
			
			isDead = true;
			transform.gameObject.SetActive(false);
			
		}
		
	}

	public bool GetIsDead () {
		return isDead;
	}
}
