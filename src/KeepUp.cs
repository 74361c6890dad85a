using UnityEngine;

/// <summary>
/// Keeps this object's up axis on world up whatever its parent rotation.
/// </summary>
public class KeepUp : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		transform.up = Vector3.up;
	}
}
