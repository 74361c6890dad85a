/*
 * Pushes meteors along this object's forward axis while they are in its trigger, but only if the
 * parent TileTowerBase is powered and the particle system is playing.
 */
using UnityEngine;

public class PulseEmittor : MonoBehaviour {
	private TileTowerBase tower;
	private ParticleSystem pulse;

	// Use this for initialization
	void Start () {
		tower = transform.parent.GetComponent<TileTowerBase>();
		pulse = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerStay(Collider c) {
		if(c.GetComponent<Meteor>() != null && tower.powered && pulse.isPlaying) {
			c.rigidbody.AddForce(transform.forward * Time.deltaTime * 1 * tower.pulsePower);		
		}
	}

	void OnTriggerEnter(Collider c) {
		if(c.GetComponent<Meteor>() != null && tower.powered && pulse.isPlaying) {
			// The entry push is 10000 times the per-step stay push for the same pulsePower.
			c.rigidbody.AddForce(transform.forward * Time.deltaTime * 10000 * tower.pulsePower);		
		}
	}
}
