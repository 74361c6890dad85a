using UnityEngine;

/// <summary>
/// Click target for a planet; it is only clickable while that planet is not centred.
/// </summary>
public class PlanetClickSphere : MonoBehaviour {
	Planet planet;

	// Use this for initialization
	void Start () {
		// Must be a direct child of a Planet.
		planet = transform.parent.GetComponent<Planet>();
	}
	
	// Update is called once per frame
	void Update () {
		if(planet.mainPlanet) {
			collider.enabled = false;
		} else {
			collider.enabled = true;
		}
	}

	void OnMouseDown() {
		if(planet.mainPlanet == false) {
			CameraControls controls = Camera.mainCamera.GetComponent<CameraControls>();
			controls.SetCenterTarget(planet.gameObject);
		}
	}
}
