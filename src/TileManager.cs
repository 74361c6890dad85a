using UnityEngine;

/// <summary>
/// Holds a list of building types; it has no behaviour.
/// </summary>
public class TileManager : MonoBehaviour {

	public TileBuildingBase[] buildings;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
