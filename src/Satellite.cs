using UnityEngine;

/// <summary>
/// Orbit satellite; it is removed from its OrbitTile when health reaches zero.
/// </summary>
public class Satellite : MonoBehaviour {
	public int moneyCost = 50;
	public int powerCost;
	
	public int health = 5;
	private int maxHealth;

	public int moneyCostOverTime;

	private SatelliteEffect effect;

	// Use this for initialization
	void Start () {
		effect = GetComponentInChildren<SatelliteEffect>();
		// maxHealth keeps the starting health as set on the prefab.
		maxHealth = health;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision c) {
		if(c.gameObject.GetComponent<Meteor>()) {
			health--;
		}
		// Parent must be an OrbitTile; once it has let this satellite go, later hits before its destruction pass.
		if(health <= 0 && transform.parent.GetComponent<OrbitTile>().satellite == this) {
			transform.parent.GetComponent<OrbitTile>().KillSatellite();
		}
	}

	public void ReceivePulse() {
		effect.ReceivePulse();
	}

	public void EndPulse() {
		effect.EndPulse();
	}
}
