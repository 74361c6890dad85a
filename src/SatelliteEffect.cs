/*
 * The particle effect of a satellite. It pushes meteors entering its trigger away from its centre
 * and/or kills them, counting each hit. ReceivePulse resets the count and restarts the particles.
 * Reaching a positive hit limit takes it offline until the next ReceivePulse.
 */
using UnityEngine;

public class SatelliteEffect : MonoBehaviour {
	public float pushMeteorsPower;
	public bool killMeteors;

	/// <summary>
	/// 0 means the effect is never disabled by hits.
	/// </summary>
	public int numOfMeteorCollisionsUntilDisable = 0;
	private int currentCollisions = 0;

	private ParticleSystem system;

	private bool online = true;

	// Use this for initialization
	void Start () {
		system = GetComponent<ParticleSystem>();
	}

	void OnTriggerEnter(Collider c) {
		if(c.gameObject.GetComponent<Meteor>() != null) {
			if(!online) {
				return;
			}
			if(pushMeteorsPower > 0) {
				// The direction is normalized, so the push strength depends only on
				// pushMeteorsPower and frame time, not on distance.
				c.rigidbody.AddForce(Vector3.Normalize(c.transform.position - transform.position) * Time.deltaTime * 10000 * pushMeteorsPower);
			}
			if(killMeteors) {
				c.gameObject.GetComponent<Meteor>().Die();
			}
			currentCollisions++;
			if(numOfMeteorCollisionsUntilDisable > 0 && currentCollisions >= numOfMeteorCollisionsUntilDisable) {
				online = false;
				EndPulse();
			}
		}
	}

	public void ReceivePulse() {
		currentCollisions = 0;
		online = true;
		system.Play();
	}

	public void EndPulse() {
		system.Stop();
		system.Clear();
	}
}
