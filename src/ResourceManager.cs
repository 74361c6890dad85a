/*
 * Holds money and power, shows them on optional text meshes, and drives the global pulse cycle
 * that each Planet-tagged object follows.
 */
using UnityEngine;

public class ResourceManager : MonoBehaviour {
	public int money;

	public int availablePower;
	public int totalPower;

	public TextMesh moneyText;
	public TextMesh powerText;

	private float pulseTime = 0;
	public float pulseIntervals = 30;

	public float pulseLength = 30;
	private float currentPulseTime = 0;

	private bool pulsed = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(moneyText != null)
			moneyText.text = "Money: $" + money;
		if(powerText != null)
			powerText.text = "Power: " + availablePower + "/" + totalPower;

		// Both timers advance 30 per second, so pulseIntervals 30 waits one second and pulseLength
		// 30 pulses for one second.
		pulseTime += Time.deltaTime * 30;

		if(pulseTime >= pulseIntervals) {
			currentPulseTime += Time.deltaTime * 30;
			// pulsed makes ReceivePulse run once per cycle, on this manager and on each planet,
			// while Pulse repeats every frame.
			if(!pulsed) {
				ReceivePulse();
			}
			foreach(GameObject planetObject in GameObject.FindGameObjectsWithTag("Planet")) {
				if(!pulsed)
					planetObject.GetComponent<Planet>().ReceivePulse();
				planetObject.GetComponent<Planet>().Pulse();
				if(currentPulseTime > pulseLength) {
					planetObject.GetComponent<Planet>().EndPulse();
				}
			}
			pulsed = true;
			// After the pulse, every timer and the pulsed flag reset, which starts the next wait.
			if(currentPulseTime > pulseLength) {
				EndPulse();
				currentPulseTime = 0;
				pulseTime = 0;
				pulsed = false;
			}
		}

		if(availablePower < 0) {
			// Each pass finds a Tower-tagged object and calls DePower on it, until availablePower
			// is no longer negative.
			do {
				TileTowerBase tower = GameObject.FindGameObjectWithTag("Tower").GetComponent<TileTowerBase>();
				tower.DePower();
			} while (availablePower < 0);
		}
	}

	public void ReceivePulse() {
		// Both power totals start from zero at each pulse.
		availablePower = 0;
		totalPower = 0;
	}

	public void EndPulse() {
	}
}
