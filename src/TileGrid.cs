/*
 * Collects the Tile and OrbitTile components below it once at Start. Each pulse phase from the
 * Planet is then passed on to them, surface tiles first and orbit tiles after.
 */
using UnityEngine;
using System.Collections.Generic;

public class TileGrid : MonoBehaviour {
	public Planet planet;

	protected List<Tile> tiles = new List<Tile>();
	protected List<OrbitTile> orbitTiles = new List<OrbitTile>();

	// Use this for initialization
	void Start () {
		planet = transform.parent.GetComponent<Planet>();
		// Only tiles present at Start are collected. Tiles added later receive no pulse calls.
		foreach(Tile t in GetComponentsInChildren<Tile>()) {
			tiles.Add(t);
		}

		foreach(OrbitTile t in GetComponentsInChildren<OrbitTile>()) {
			orbitTiles.Add(t);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void ReceivePulse() {
		foreach(Tile tile in tiles) {
			tile.ReceivePulse();
		}
		foreach(OrbitTile tile in orbitTiles) {
			tile.ReceivePulse();
		}
	}

	public void Pulse() {
		foreach(Tile tile in tiles) {
			tile.Pulse();
		}
		foreach(OrbitTile tile in orbitTiles) {
			tile.Pulse();
		}
	}

	public void EndPulse() {
		foreach(Tile tile in tiles) {
			tile.EndPulse();
		}
		foreach(OrbitTile tile in orbitTiles) {
			tile.EndPulse();
		}
	}
}
