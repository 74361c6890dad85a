using UnityEngine;

/// <summary>
/// A meteor, moved by its Rigidbody; hitting a planet damages its health and ore and ends it.
/// </summary>
public class Meteor : MonoBehaviour {
	public int planetDamage = 1;
	public float planetMoneyDamage = 0.1f;

	void OnCollisionEnter(Collision c) {
		Planet planet = c.gameObject.GetComponent<Planet>();
		if(planet != null) {
			planet.Damage(planetDamage);
			planet.DamageMoney(planetMoneyDamage);
			Die();
		}
	}

	public void Die() {
		Destroy(gameObject);
	}
}
