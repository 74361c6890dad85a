using UnityEngine;

/// <summary>
/// A building bought for moneyCost; at each pulse it draws its powerCost.
/// </summary>
public class TileBuildingBase : TileEntityBase {
	public int moneyCost;

	/// <summary>
	/// Takes powerCost from availablePower; a powerplant's cost is below zero, so it supplies power,
	/// which counts into totalPower too.
	/// </summary>
	public override void ReceivePulse() {
		ResourceManager res = GameObject.FindGameObjectWithTag("ResourceManager").GetComponent<ResourceManager>();
		res.availablePower -= powerCost;
		if(powerCost < 0)
			res.totalPower -= powerCost;
	}
}
