/*
 * An orbit slot around a planet that sells at most one satellite and spins while it holds one.
 * Hovering an empty slot shows three purchase buttons, and the FixedUpdate countdown hides them
 * about five physics steps after the last OnMouseOver. ButtonPressed deducts the prefab's
 * Satellite.moneyCost from ResourceManager.money, instantiates the prefab as a child and stores it
 * in satellite. KillSatellite destroys the satellite and resets the slot's rotation. Pulse calls
 * from the grid swap the slot material and forward to the satellite.
 */
using UnityEngine;

public class OrbitTile : MonoBehaviour {
	public int ringIndex = 1;

	public Material selectedBgMaterial;

	public GameObject satellite1Prefab;
	public GameObject satellite2Prefab;
	public GameObject satellite3Prefab;

	public GameObject satellite1Button;
	public GameObject satellite2Button;
	public GameObject satellite3Button;

	private Material previousMaterial;

	public Satellite satellite;

	/// <summary>
	/// Physics steps left before the buttons hide. Each OnMouseOver resets it to 5.
	/// </summary>
	int mouseOverTime;

	private float direction = 1;

	// Use this for initialization
	void Start () {
		previousMaterial = renderer.material;
		// Ring 2 spins the opposite way.
		if(ringIndex == 2)
			direction = -1;
		HideAllButtons();
	}
	
	void FixedUpdate () {
		if(mouseOverTime > 0) {
			mouseOverTime--;
			if(mouseOverTime <= 0) {
				OnMouseOut();
			}
		}

		if(!IsEmpty()) {
			// Adds 0.3/ringIndex degrees per physics step, for example 0.3 on ring 1 and 0.1 on
			// ring 3.
			transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles + new Vector3(0f, 0f, 3f / ringIndex * .1f * direction));
		}
	}

	public void ButtonPressed(string buttonName) {
		ResourceManager res = GameObject.FindGameObjectWithTag("ResourceManager").GetComponent<ResourceManager>();
		// Money is only checked and spent when the price is covered. Otherwise nothing is built
		// and the buttons stay visible.
		if(res.money >= GetButtonPrice(buttonName)) {
			res.money -= GetButtonPrice(buttonName);
			
			GameObject instance = Instantiate(GetPrefab(buttonName)) as GameObject;
			// As a child, the satellite turns with the slot's rotation.
			instance.transform.parent = transform;
			instance.transform.position = satellite2Button.transform.position;
			satellite = instance.GetComponent<Satellite>();
			
			HideAllButtons();
		}
	}

	public void KillSatellite() {
		Destroy(satellite.gameObject);
		satellite = null;

		// The rotation is reset because an empty slot no longer spins.
		transform.localRotation = Quaternion.identity;
	}

	public void OnMouseOver() {
		if(IsEmpty())
			ShowAllButtons();
		mouseOverTime = 5;
	}

	public void OnMouseOut() {
		HideAllButtons();
	}

	public bool IsEmpty() {
		return satellite == null;
	}

	public void ReceivePulse() {
		if(!IsEmpty()) {
			renderer.material = selectedBgMaterial;
			satellite.ReceivePulse();
		}
	}

	public void Pulse() {
		// Unlike ReceivePulse, this only refreshes the highlight and does not call the satellite.
		if(!IsEmpty())
			renderer.material = selectedBgMaterial;
	}
	public void EndPulse() {
		// previousMaterial is the material captured in Start.
		renderer.material = previousMaterial;
		if(!IsEmpty())
			satellite.EndPulse();
	}

	public int GetButtonPrice(string buttonName) {
		// These names must match TileButton.buttonName. Any other name is priced 0.
		if(buttonName == "Satellite1Button") {
			return satellite1Prefab.GetComponent<Satellite>().moneyCost;
		} else if (buttonName == "Satellite2Button") {
			return satellite2Prefab.GetComponent<Satellite>().moneyCost;
		} else if (buttonName == "Satellite3Button") {
			return satellite3Prefab.GetComponent<Satellite>().moneyCost;
		}
		return 0;
	}

	public GameObject GetPrefab(string buttonName) {
		if(buttonName == "Satellite1Button") {
			return satellite1Prefab;
		} else if (buttonName == "Satellite2Button") {
			return satellite2Prefab;
		} else if (buttonName == "Satellite3Button") {
			return satellite3Prefab;
		}
		return null;
	}
	
	public void ShowAllButtons() {
		foreach(GameObject ob in new GameObject[]{satellite1Button, satellite2Button, satellite3Button}) {
			ShowGameObject(ob);
		}
	}

	public void HideAllButtons() {
		foreach(GameObject ob in new GameObject[]{satellite1Button, satellite2Button, satellite3Button}) {
			HideGameObject(ob);
		}
	}

	/// <summary>
	/// Hiding disables every renderer and collider under the object, so a hidden button can neither
	/// be seen nor clicked while the object stays active.
	/// </summary>
	public void HideGameObject(GameObject obj) {
		foreach(Renderer r in obj.GetComponentsInChildren<Renderer>()) {
			r.enabled = false;
		}
		foreach(Collider c in obj.GetComponentsInChildren<Collider>()) {
			c.enabled = false;
		}
	}

	public void ShowGameObject(GameObject obj) {
		foreach(Renderer r in obj.GetComponentsInChildren<Renderer>()) {
			r.enabled = true;
		}
		foreach(Collider c in obj.GetComponentsInChildren<Collider>()) {
			c.enabled = true;
		}
	}
}
