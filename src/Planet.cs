/*
 * Keeps a planet's health and ore money, picks a random material at start, and relays the three
 * pulse phases to the TileGrid found among its children. Clicking a planet that is not mainPlanet
 * asks the main camera's CameraControls to centre on it.
 */
using UnityEngine;

public class Planet : MonoBehaviour {
	public bool mainPlanet;

	public int maxHealth = 1;
	public int health = 1;
	public int planetSize = 1;
	public int oreMoney = 5000;

	public Material[] planetMaterials;

	public TileGrid grid;

	// Use this for initialization
	void Start () {
		grid = GetComponentInChildren<TileGrid>();
		// The int overload of Random.Range excludes the upper bound, so every index in
		// planetMaterials can be chosen.
		renderer.material = planetMaterials[Random.Range(0, planetMaterials.Length)];
	}

	public void Damage(int amount) {
		if(amount == 0) 
			return;
		health -= amount;
		Debug.Log("planet damage! Now at " + health + "/" + maxHealth + " health.");
	}

	public void DamageMoney(float percent) {
		if(percent == 0)
			return;
		// The removed share is floored. For example, 5000 at 0.15 loses 750.
		oreMoney -= Mathf.FloorToInt(oreMoney * percent);
		Debug.Log("planet money damage! Now at " + oreMoney + " money left.");
	}

	void OnMouseDown() {
		if(mainPlanet == false) {
			CameraControls controls = Camera.mainCamera.GetComponent<CameraControls>();
			controls.SetCenterTarget(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ReceivePulse() {
		grid.ReceivePulse();
		// Sound components get only the pulse start, not Pulse or EndPulse.
		foreach(PlaySoundOnPulseStart playSoundOnPulse  in gameObject.GetComponentsInChildren<PlaySoundOnPulseStart>()) {
			playSoundOnPulse.ReceivePulse();
		}
	}

	public void Pulse() {
		grid.Pulse();
	}

	public void EndPulse() {
		grid.EndPulse();
	}
}
