/*
 * A clickable button placed under a Tile or an OrbitTile. At start it writes the parent's price
 * for buttonName into its text mesh and records the parent kind. Clicks and hovers are then
 * forwarded to that parent.
 */
using UnityEngine;

public class TileButton : MonoBehaviour {
	public string buttonName = "Button";

	bool orbitTile = false;
	
	// Use this for initialization
	void Start () {
		// orbitTile is set only inside this branch, so a button without a TextMesh always forwards
		// to a Tile parent.
		if(GetComponentInChildren<TextMesh>() != null) {
			if(transform.parent.GetComponent<Tile>() != null) {
				GetComponentInChildren<TextMesh>().text = string.Empty + transform.parent.GetComponent<Tile>().GetButtonPrice(buttonName);
			} else if (transform.parent.GetComponent<OrbitTile>() != null) {
				GetComponentInChildren<TextMesh>().text = string.Empty + transform.parent.GetComponent<OrbitTile>().GetButtonPrice(buttonName);
				orbitTile = true;
			}
		}
	}

	void OnMouseDown() {
		if(orbitTile) {
			transform.parent.GetComponent<OrbitTile>().ButtonPressed(buttonName);
		} else {
			transform.parent.GetComponent<Tile>().ButtonPressed(buttonName);
		}
	}

	void OnMouseOver() {
		if(orbitTile) {
			// Forwarding the hover refreshes the parent's countdowns, so the menu stays open while
			// the pointer is on a button.
			transform.parent.GetComponent<OrbitTile>().OnMouseOver();
		} else {
			transform.parent.GetComponent<Tile>().OnMouseOver();
		}
	}
}
