using UnityEngine;

/// <summary>
/// A tower; while powered, each pulse plays its PulseEmittor, which pushes meteors.
/// </summary>
public class TileTowerBase : TileBuildingBase {
	public bool powered;
	public float pulsePower;

	public void Power() {
		powered = true;
		GameObject.FindGameObjectWithTag("ResourceManager").GetComponent<ResourceManager>().availablePower -= powerCost;
	}

	/// <summary>
	/// Gives powerCost back to availablePower.
	/// </summary>
	public void DePower() {
		powered = false;
		GameObject.FindGameObjectWithTag("ResourceManager").GetComponent<ResourceManager>().availablePower += powerCost;
	}

	/// <summary>
	/// An unpowered tower takes no part in the pulse.
	/// </summary>
	public override void ReceivePulse() {
		if(powered) {
			base.ReceivePulse();
			GetComponentInChildren<PulseEmittor>().GetComponent<ParticleSystem>().Play();
		}
	}

	public override void EndPulse() {
		GetComponentInChildren<PulseEmittor>().GetComponent<ParticleSystem>().Stop();
	}
}
