/*
 * Controls a zombie through a state machine in enemyState, which several coroutines read and
 * overwrite. StartEnemy or StartEnemyAttackNPC resets health and physics, sets the first state,
 * and starts the AI loop and a groan loop, plus FireChance for fire zombies. AI polls every half
 * second and steers the NavMeshAgent toward a street point, the player or a soldier. When close,
 * it starts a timed attack coroutine that restores a chasing state when done. DoDamage cancels
 * attacks and plays a stagger; at zero health, Dead deactivates the object until it is started
 * again.
 */
using UnityEngine;
using System.Collections;

public class ZombieAI : MonoBehaviour {
	
	public Transform leftFoot;
	public Transform rightFoot;
	public AudioSource footStepAudio;
	public AudioClip footstep01;
	public AudioClip footstep02;
	/// <summary>
	/// Holds 0 or 1 and picks which footstep clip plays next.
	/// </summary>
	private int switchIt = 0;
	public AudioSource zombieSoundSource;
	public AudioClip[] zombieSoundClips;
	public AudioClip[] zombieSoundClips2;
	private DeadParticle deadParticle;
	
	/// <summary>
	/// AI acts only on RunToStreet, AttackPlayer, AttackNPC and Idle. In any other state it just
	/// waits, leaving the agent and animation to the attack, hit or death coroutine that set that
	/// state.
	/// </summary>
	public enum EnemyState{RunToStreet, AttackPlayer, AttackNPC, Attacking, AttackingFire, Hitted, Dead, Idle}
	public EnemyState enemyState;

	public int health = 100;
	private bool fireZombie = false;

	private NavMeshAgent agent;
	private Transform target;
	private GameObject player;
	private GameObject soldier;
	
	private Fireball fireBall;
	private Vector3 fireballStartPos;
			
	private ParticleSystem bloodGround;
	private ParticleSystem bloodAir;
	
	private GameController gameController;

	private void Awake(){

		animation["attack01"].speed = 1.75f;
		
		agent = transform.GetComponent<NavMeshAgent>();
		
		player = GameObject.Find ("Player");
		// This is a separate scene object, not a child, used only to hold the destination
		// position. Each zombie creates one in Awake.
		target = new GameObject().transform;
		target.name = "ZTarget";
		
		bloodGround = transform.FindChild("BloodParticle/BloodGround").GetComponent<ParticleSystem>();
		bloodAir = transform.FindChild("BloodParticle/BloodAir").GetComponent<ParticleSystem>();
		
		fireBall = transform.FindChild("Fireball").GetComponent<Fireball>();
		// The saved local offset lets StartEnemy and AttackFire reattach the fireball and put it
		// back in place after it has been detached to fly.
		fireballStartPos = fireBall.transform.localPosition;
		
		deadParticle = GameObject.Find("ZombieDeadParticle").GetComponent<DeadParticle>();
		
		animation.Play("run");
		
		footStepAudio.clip = footstep01;
		
		gameController = GameObject.Find("GUI").GetComponent<GameController>();

	}

	public void StartEnemy (bool useFire) {

		fireZombie = useFire;
		
		fireBall.transform.parent = transform;
		fireBall.transform.localPosition = fireballStartPos;
		
		// Undoes Dead, which made the body kinematic and turned off its collider.
		rigidbody.isKinematic = false;
		collider.enabled = true;
		
		health = 100;
		
		enemyState = EnemyState.RunToStreet;
		
		// Both bounds are ints, so z is a whole number from -40 to 19 while x stays at -25.
		target.position = new Vector3 (-25, 1, Random.Range (-40, 20));
		agent.SetDestination(target.position);
		animation.Play("run");
		
		// AI and FireChance are started by name so they can be stopped by name. ZombieAudio is
		// passed as an enumerator, so only StopAllCoroutines ends it.
		StartCoroutine ("AI");
		if (fireZombie) { StartCoroutine ("FireChance"); }
		StartCoroutine (ZombieAudio ());
		
    }
	
    /// <summary>
    /// Unlike StartEnemy, this leaves fireZombie and the fireball untouched and starts no
    /// FireChance.
    /// </summary>
    public void StartEnemyAttackNPC (GameObject npcTarget) {
		
		soldier = npcTarget;
		
		rigidbody.isKinematic = false;
		collider.enabled = true;
		
		health = 100;
		
		enemyState = EnemyState.AttackNPC;
		
		agent.SetDestination(soldier.transform.position);
		animation.Play("run");
		
		StartCoroutine ("AI");
		StartCoroutine (ZombieAudio ());

    }

	private IEnumerator ZombieAudio () {
		
		while(true){
		
			if (enemyState == EnemyState.RunToStreet || enemyState == EnemyState.AttackPlayer || enemyState == EnemyState.AttackNPC){
				
				// The int range gives 0 to 6, so one groan in seven uses clip 2 or 3 and the rest
				// use 0 or 1; zombieSoundClips needs at least four entries.
				int rand = Random.Range(0, 7);
				
				if (rand == 0){
					
					zombieSoundSource.clip = zombieSoundClips[Random.Range(2, 4)];  
					zombieSoundSource.volume = Random.Range (0.15f, 0.25f);
					zombieSoundSource.Play();  
	
				}
				else{
				
					int randomZ = Random.Range (0, 2);
					
					zombieSoundSource.clip = zombieSoundClips[randomZ];  
					zombieSoundSource.volume = Random.Range (0.15f, 0.25f);
					zombieSoundSource.Play();  
				
				}
				
			}
			
			yield return new WaitForSeconds (0.75f);
			
		}
		
	}

	private IEnumerator AI () {
		
		yield return new WaitForSeconds (1.0f);

		while(true){
			
			if (enemyState == EnemyState.RunToStreet){
				
				if (Vector3.Distance(transform.position, player.transform.position) < 30 || agent.remainingDistance < 2.5f) {
				
					enemyState = EnemyState.AttackPlayer;
		
				}
			
			}

			if (enemyState == EnemyState.AttackPlayer){
				
				// The destination is refreshed on every poll, so the path follows the player with
				// up to half a second of lag.
				target.position = player.transform.position;
				agent.SetDestination(target.position);
			
				if (Vector3.Distance(transform.position, player.transform.position) < 2.5f) {
					
					enemyState = EnemyState.Attacking;
					// Setting Attacking stops this branch from firing again until Attack sets
					// AttackPlayer back.
					StartCoroutine ("Attack");
				}	
				
			}
			
			if (enemyState == EnemyState.AttackNPC){
				
				// A destroyed soldier tests false here, so the zombie falls back to chasing the
				// player.
				if (soldier){
				
					target.position = soldier.transform.position;
					agent.SetDestination(target.position);
			
					if (Vector3.Distance(transform.position, soldier.transform.position) < 1.5f) {
						
						enemyState = EnemyState.Attacking;
						StartCoroutine ("AttackNPC");
					}
					
				}
				else {
					
					enemyState = EnemyState.AttackPlayer;
					
				}
				
			}
			
			// Idle is only set from outside through SetEnemyState. StopAllCoroutines halts the
			// other loops, and break ends this one, leaving the zombie standing.
			if (enemyState == EnemyState.Idle){
				
				StopAllCoroutines();
				agent.Stop();
				animation.Play("idle");
				break;
				
			}
			
			yield return new WaitForSeconds (0.5f);
			
		}
		
	}
	
	/// <summary>
	/// After 7 s, a check runs every 5 s. Random.Range(0, 2) gives 0 or 1, so there is a 50% throw
	/// chance when the player is within 90 units. AttackFire ends in AttackPlayer, and only
	/// StartEnemy sets RunToStreet, so one start allows at most one throw.
	/// </summary>
	private IEnumerator FireChance () {
		
		yield return new WaitForSeconds (7.0f);
		
		while(true){
		
			if (enemyState == EnemyState.RunToStreet && !fireBall.GetIsFlying()){
			
				int random = Random.Range (0, 2);
			
				if (random == 0 && Vector3.Distance(transform.position, player.transform.position) < 90.0f){
					StartCoroutine ("AttackFire");
				}
			
			}

			yield return new WaitForSeconds (5.0f);
			
		}
		
	}
	
	private void DoDamage (int damage) {
		
		if (enemyState != EnemyState.Dead){
		
			float m = 1;
			
			if (gameController.GetGameMode() == 3){
				m = 0.75f;
			}
			
			// Fame and score grow with damage squared and are truncated to int. Damage 50 gives
			// fame 50 (37 in mode 3) and score 500; damage 25 gives fame 12 (9 in mode 3) and
			// score 125.
			float calc = ((damage/50.0f)*damage)*m;
			float calcScore = (damage/50.0f)*(damage*10);
		
			gameController.SetFame((int)calc);
			gameController.SetScore((int)calcScore);
			
			zombieSoundSource.clip = zombieSoundClips2[Random.Range(0, 2)];  
			zombieSoundSource.volume = Random.Range (0.7f, 0.8f);
			zombieSoundSource.Play();  
			
			health -= damage;
			
			// Any running attack is cut short and Hitted restarts, so each hit starts a fresh
			// half-second stagger, and Hitted resumes the agent an attack may have stopped.
			StopCoroutine ("Hitted");
			StopCoroutine ("Attack");
			StopCoroutine ("AttackFire");
			StopCoroutine ("AttackNPC");
			
			StartCoroutine ("Hitted");
			
			if (health <= 0){
				
				zombieSoundSource.clip = zombieSoundClips2[2];  
				zombieSoundSource.volume = Random.Range (0.7f, 0.8f);
				zombieSoundSource.Play();  	
				
				enemyState = EnemyState.Dead;
				// Hitted has already set state Hitted before its first yield. It is stopped here
				// so Dead's sequence is not overwritten by its return to AttackPlayer.
				StopCoroutine ("Hitted");
				StartCoroutine ("Dead");
				
			}
		
		}
		
	}
	
	/// <summary>
	/// Area codes 0 to 3 count head, body, limb and burn hits; any other value is ignored.
	/// </summary>
	private void HitArea (int area) {
		
		if (area == 0){
			
 			gameController.SetHeadShots ();
			
		}
		else if (area == 1){
 			
 			gameController.SetBodyShots ();
			
		}
		else if (area == 2){
 			
 			gameController.SetLimbsShots ();
			
		}
		else if (area == 3){
 			
 			gameController.SetBurned ();
			
		}
		
	}
	
	/// <summary>
	/// The crossfade starts at 0. The agent stops at 0.05 s. The reach check runs at 0.3 s, and the
	/// game-ended flag lets only the first kill report. Chasing resumes at 1.0 s.
	/// </summary>
	private IEnumerator Attack(){
		
		animation.CrossFade("attack01");
		
		yield return new WaitForSeconds (0.05f);
		
		agent.Stop();
		
		yield return new WaitForSeconds (0.25f);
		
		if (Vector3.Distance(transform.position, player.transform.position) <= 2.5f && !gameController.GetGameHasEnded()){
			
			gameController.SetGameHasEneded (true);
			gameController.SetPlayerDead ();
			
		}
		
		yield return new WaitForSeconds (0.7f);
		
		agent.Resume();
		enemyState = EnemyState.AttackPlayer;
		animation.CrossFade("run");
		
	}
	
	private IEnumerator AttackFire(){
		
		animation.CrossFade("attack01");
		
		yield return new WaitForSeconds (0.05f);
		
		agent.Stop();
		
		// The fireball is reset to its saved offset and aimed at the player before being
		// unparented, so its flight no longer follows the zombie.
		fireBall.transform.parent = transform;
        fireBall.transform.localPosition = fireballStartPos;
		
		Vector3 look = player.transform.position - fireBall.transform.position;
        fireBall.transform.rotation = Quaternion.LookRotation(look);
		
		fireBall.transform.parent = null;
		
		fireBall.StartFireball();
		
		yield return new WaitForSeconds (1.0f);
		
		agent.Resume();
		enemyState = EnemyState.AttackPlayer;
		animation.CrossFade("run");
		
	}
	
	private IEnumerator AttackNPC(){
		
		bool damaged = false;
		
		animation.CrossFade("attack01");
		
		yield return new WaitForSeconds (0.05f);
		
		agent.Stop();
		
		yield return new WaitForSeconds (0.25f);
		
		if (Vector3.Distance(transform.position, soldier.transform.position) <= 1.5f){
			
			soldier.GetComponent<Soldier>().SetDamage(100);
			damaged = true;
			
		}
		
		yield return new WaitForSeconds (0.7f);
		
		agent.Resume();

		// If the hit landed or the soldier is already dead, the zombie switches to the player;
		// otherwise it goes back to AttackNPC and tries again.
		if (damaged || soldier.GetComponent<Soldier>().GetIsDead()){
			enemyState = EnemyState.AttackPlayer;
		}
		else {
			enemyState = EnemyState.AttackNPC;
		}
		
		animation.CrossFade("run");
		
	}
	
	private IEnumerator Hitted(){
		
		enemyState = EnemyState.Hitted;
		
		// Stop then Play restarts the burst even if the last one is still playing.
		bloodAir.Stop();
		bloodAir.Play();

		agent.Stop();

		animation.CrossFade("damage01");
		
		yield return new WaitForSeconds (0.5f);
		
		agent.Resume();
		
		animation.CrossFade("run");
		enemyState = EnemyState.AttackPlayer;
	
	}
	
	private IEnumerator Dead(){
		
		enemyState = EnemyState.Dead;
		fireZombie = false;

		bloodGround.Stop();
		bloodGround.Play();
		
		agent.Stop();
		
		animation.CrossFade("death");

		// With physics frozen and the collider off, the corpse no longer pushes things or triggers
		// footsteps. The death particle appears 2 s later, two units ahead, and the object is
		// deactivated 3.5 s in.
		rigidbody.isKinematic = true;
		collider.enabled = false;
		
		yield return new WaitForSeconds (2.0f);
		
		deadParticle.PlaydeadParticle(transform.position + transform.forward * 2.0f);
		
		yield return new WaitForSeconds (1.5f);
		
		StopAllCoroutines();
		
		transform.gameObject.SetActive(false);
		
	}
	
	public void SetEnemyState(EnemyState es){
		
		enemyState = es;
		
	}

	private void OnTriggerEnter (Collider other) {
		
		if (enemyState == EnemyState.RunToStreet || enemyState == EnemyState.AttackPlayer || enemyState == EnemyState.AttackNPC){
		
			if (other.name == "Terrain" || other.name == "Street1Lane90m" || other.name == "Sidewalk" || other.name == "Plane" || other.name == "CrossT" || other.name == "Place"){
			
				// A step is skipped while a clip still plays, and switchIt flips only when a sound
				// actually starts, so the two clips alternate strictly.
				if (switchIt == 0 && !footStepAudio.isPlaying){
					
					footStepAudio.PlayOneShot (footstep02, 0.275f);
					switchIt = 1;		
					
				}
				else if (switchIt == 1  && !footStepAudio.isPlaying){
					
					footStepAudio.PlayOneShot (footstep01, 0.275f);
					switchIt = 0;		
					
				}
			
			}
		
		}
		
	}

}
