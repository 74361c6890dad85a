using UnityEngine;

/// <summary>
/// Anything that stands on a Tile; a meteor that hits it destroys it and frees the tile.
/// </summary>
public class TileEntityBase : MonoBehaviour {
	public Tile tile;
	public int powerCost;

	public virtual void ReceivePulse() {
	}

	public virtual void EndPulse() {
	}

	void OnCollisionEnter(Collision c) {
		if(c.gameObject.GetComponent<Meteor>() != null) {
			tile.TileEntityDestroyed();
		}
	}
}
