// A plain stand-in for the first-person kit's scripts that the scene holds (its gun, its ammo pickup,
// its highlight and the player's health): only the members src/ uses.
using UnityEngine;

public class GunScript : MonoBehaviour
{
	public float ammoLeft;
	public int clips;
	public int firedBullets;
}

public class AmmoPickup : MonoBehaviour
{
	public int limit;
}

public class HighlightFX : MonoBehaviour
{
	public bool selected;
}

public class PlayerHealth : MonoBehaviour
{
	public float health = 100;
	public bool isDead;

	public void ApplyFallDamage (float damage) {
		health -= damage;
	}

	public void Die () {
		isDead = true;
	}
}
