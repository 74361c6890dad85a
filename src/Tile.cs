/*
 * A surface build slot that holds at most one TileEntityBase and has a two-level hover menu and
 * pulse highlighting. Hovering an empty tile shows the tower, city and powerplant buttons, and
 * TowerButton swaps these for three tower choices plus back. Hovering a tile with a tower shows
 * the power toggle. A purchase instantiates the prefab under this tile, copies its local
 * transform, links the entity to this tile, powers towers if availablePower allows, and deducts
 * money. Two FixedUpdate countdowns restore materials and hide menus once hover or pulse calls
 * stop.
 */
using UnityEngine;

public class Tile : MonoBehaviour {
	public GameObject bgTile;

	public Material selectedMaterial;
	public Material selectedBgMaterial;

	public TileEntityBase tileEntity;

	public GameObject tower1Prefab;
	public GameObject tower2Prefab;
	public GameObject tower3Prefab;
	public GameObject cityPrefab;
	public GameObject powerplantPrefab;

	public GameObject backButton;
	public GameObject towerButton;
	public GameObject cityButton;
	public GameObject powerplantButton;
	public GameObject tower1Button;
	public GameObject tower2Button;
	public GameObject tower3Button;

	public GameObject powerButton;

	private Material previousMaterial;
	private Material previousBgMaterial;
	/// <summary>
	/// Physics steps until the highlight and buttons reset. Hover and pulse calls set it to 5.
	/// </summary>
	private int mouseOverTime;
	/// <summary>
	/// Non-zero while a menu counts as open. OnMouseOver reopens the first tier only at zero, so a
	/// tower submenu is not replaced while the pointer stays on it.
	/// </summary>
	private int buttonOverTime;

	public TileGrid grid;
	// Use this for initialization
	void Start () {
		previousMaterial = renderer.material;
		previousBgMaterial = bgTile.renderer.material;
		// The TileGrid is expected on the grandparent.
		grid = transform.parent.parent.GetComponent<TileGrid>();
		HideAllButtons();
	}

	void FixedUpdate() {
		if(mouseOverTime > 0) {
			mouseOverTime--;
			if(mouseOverTime == 0) {
				mouseOverTime = 0;
				buttonOverTime = 0;
				// Both materials are restored when the countdown ends. During a pulse, Pulse
				// refreshes the countdown every frame, so the highlight outlasts the pulse by five
				// steps.
				renderer.material = previousMaterial;
				bgTile.renderer.material = previousBgMaterial;
				HideAllButtons();
			}
		}
		
		if(buttonOverTime > 0) {
			buttonOverTime--;
			if(buttonOverTime == 0) {
				buttonOverTime = 0;
				HideAllButtons();
			}
		}
	}

	public void TileEntityDestroyed() {
		// Destroys the entity's object and marks the tile empty.
		Destroy(tileEntity.gameObject);

		tileEntity = null;
		HideAllButtons();

		Debug.Log("boom");
	}

	public void ButtonPressed(string buttonName) {
		switch(buttonName) {
		case "PowerButton":
			ResourceManager resources;
			Debug.Log("power button press");
			resources = GameObject.FindGameObjectWithTag("ResourceManager").GetComponent<ResourceManager>();
			if((tileEntity as TileTowerBase).powered) {
				Debug.Log("power button press1");
				(tileEntity as TileTowerBase).DePower();
			} else if(resources.availablePower - tileEntity.powerCost >= 0) {
				Debug.Log("power button press2");
				(tileEntity as TileTowerBase).Power();
			}
			break;
		case "TowerButton":
			// Swaps the first tier for the tower choices and the back button.
			HideFirstTierButtons();
			ShowTowerButtons();
			break;
		case "Tower1Button":
		case "Tower2Button":
		case "Tower3Button":
		case "CityButton":
		case "PowerplantButton":
			int tempMoneyCost = GetButtonPrice(buttonName);
			ResourceManager res = GameObject.FindGameObjectWithTag("ResourceManager").GetComponent<ResourceManager>();
			// If money is short, nothing is built and the menu stays open.
			if(res.money >= tempMoneyCost){
				GameObject instance = Instantiate(GetPrefab(buttonName)) as GameObject;
				// The instance is parented before its local position, rotation and scale are
				// copied from the prefab, so it sits where the prefab places it relative to this
				// tile.
				instance.transform.parent = transform;
				tileEntity = instance.GetComponent<TileEntityBase>();
				instance.transform.localPosition = GetPrefab(buttonName).transform.localPosition;
				instance.transform.localRotation = GetPrefab(buttonName).transform.localRotation;
				instance.transform.localScale = GetPrefab(buttonName).transform.localScale;
				tileEntity.tile = this;

				if(tileEntity is TileTowerBase) {
					// A tower that cannot be powered yet is still built, just left unpowered.
					if(res.availablePower - tileEntity.powerCost >= 0) {
						(tileEntity as TileTowerBase).Power();
					}
				}

				res.money -= tempMoneyCost;
				HideAllButtons();
			}
			break;
		case "BackButton":
			HideTowerButtons();
			ShowFirstTierButtons();
			break;
		}
	}
	
	public GameObject GetPrefab(string buttonName) {
		if(buttonName == "Tower1Button") {
			return tower1Prefab;
		} else if (buttonName == "Tower2Button") {
			return tower2Prefab;
		} else if (buttonName == "Tower3Button") {
			return tower3Prefab;
		} else if (buttonName == "CityButton") {
			return cityPrefab;
		} else if (buttonName == "PowerplantButton") {
			return powerplantPrefab;
		}
		return null;
	}

	public int GetButtonPrice(string buttonName) {
		switch(buttonName) {
		// TowerButton, BackButton and unknown names cost 0. TileButton shows these prices as
		// button text.
		case "TowerButton":
			break;
		case "Tower1Button":
			return tower1Prefab.GetComponent<TileBuildingBase>().moneyCost;
		case "Tower2Button":
			return tower2Prefab.GetComponent<TileBuildingBase>().moneyCost;
		case "Tower3Button":
			return tower3Prefab.GetComponent<TileBuildingBase>().moneyCost;
		case "PowerplantButton":
			return powerplantPrefab.GetComponent<TileBuildingBase>().moneyCost;
		case "CityButton":
			return cityPrefab.GetComponent<TileBuildingBase>().moneyCost;
		case "BackButton":
			break;
		}
		return 0;
	}
	
	public void OnMouseOver() {
		if(buttonOverTime == 0 && IsEmpty()) {
			ShowFirstTierButtons();
		} else if (buttonOverTime == 0 && !IsEmpty() && tileEntity is TileTowerBase) {
			ShowPowerButton();
		}
		// Every hover refreshes both countdowns and the highlight.
		buttonOverTime = 5;
		renderer.material = selectedMaterial;
		mouseOverTime = 5;
	}

	public bool IsEmpty() {
		return tileEntity == null;
	}

	public void ReceivePulse() {
		renderer.material = selectedMaterial;
		// The background changes only for an occupied tile whose entity is not a tower, or is a
		// powered tower.
		if(ShouldChangeBG())
			bgTile.renderer.material = selectedBgMaterial;
		mouseOverTime = 5;
		if(tileEntity != null) {
			tileEntity.ReceivePulse();
		}
	}

	private bool ShouldChangeBG() {
		return !IsEmpty() && (!(tileEntity is TileTowerBase) || (tileEntity as TileTowerBase).powered);
	}

	public void Pulse() {
		// Repeated every frame during a pulse. It keeps the highlight alive but does not notify
		// the entity.
		renderer.material = selectedMaterial;
		if(ShouldChangeBG())
			bgTile.renderer.material = selectedBgMaterial;
		mouseOverTime = 5;
	}
	public void EndPulse() {
		// Only the background is restored here. The tile's own material comes back when the
		// mouseOverTime countdown runs out.
		bgTile.renderer.material = previousBgMaterial;
		if(tileEntity != null) {
			tileEntity.EndPulse();
		}
	}

	public void HideAllButtons() {
		HideFirstTierButtons();
		HideTowerButtons();
		HidePowerButton();
		HideGameObject(backButton);
	}

	public void ShowPowerButton() {
		ShowGameObject(powerButton);
	}

	public void HidePowerButton() {
		HideGameObject(powerButton);
	}

	public void ShowFirstTierButtons() {
		foreach(GameObject ob in new GameObject[]{towerButton, cityButton, powerplantButton}) {
			ShowGameObject(ob);
		}
	}

	public void HideFirstTierButtons() {
		foreach(GameObject ob in new GameObject[]{towerButton, cityButton, powerplantButton}) {
			HideGameObject(ob);
		}
	}

	public void HideTowerButtons() {
		foreach(GameObject ob in new GameObject[]{tower1Button, tower2Button, tower3Button}) {
			HideGameObject(ob);
		}
		HideGameObject(backButton);
	}

	public void ShowTowerButtons() {
		foreach(GameObject ob in new GameObject[]{tower1Button, tower2Button, tower3Button}) {
			ShowGameObject(ob);
		}
		ShowGameObject(backButton);
	}

	/// <summary>
	/// Disables every renderer and collider under the object, so hidden buttons cannot receive
	/// clicks.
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
