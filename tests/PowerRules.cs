/*
 * Tests the power bookkeeping between towers, buildings and one ResourceManager: the constructor
 * clears the static scene and adds a fresh manager, each test builds its own objects, calls Power,
 * DePower and the pulse methods, then checks the manager's totals and the particle playback.
 * Parallel runs are disabled because every test clears and reuses that one scene.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The power rules of towers and buildings, through the game's own classes.
/// </summary>
public class PowerRules {
	readonly ResourceManager res;

	public PowerRules() {
		GameObject.scene.Clear();
		res = new GameObject("ResourceManager") { tag = "ResourceManager" }.AddComponent<ResourceManager>();
	}

	/// <summary>
	/// The child object carries the PulseEmittor and ParticleSystem, so GetComponentInChildren can
	/// find the particles in the pulse test.
	/// </summary>
	static TileTowerBase Tower(int powerCost) {
		TileTowerBase tower = new GameObject("Tower") { tag = "Tower" }.AddComponent<TileTowerBase>();
		tower.powerCost = powerCost;
		GameObject pulse = new GameObject("Pulse");
		pulse.transform.parent = tower.transform;
		pulse.AddComponent<PulseEmittor>();
		pulse.AddComponent<ParticleSystem>();
		return tower;
	}

	[Fact]
	public void PowerTakesAndDePowerGivesBackThePowerCost() {
		res.availablePower = 25;
		TileTowerBase tower = Tower(10);
		tower.Power();
		Assert.True(tower.powered);
		// Powering takes the cost (25 - 10 = 15), and DePower restores 25.
		Assert.Equal(15, res.availablePower);
		tower.DePower();
		Assert.False(tower.powered);
		Assert.Equal(25, res.availablePower);
	}

	[Fact]
	public void APulseRebuildsThePowerTotalsFromPoweredBuildings() {
		TileBuildingBase powerplant = new GameObject("Powerplant").AddComponent<TileBuildingBase>();
		powerplant.powerCost = -25;
		TileTowerBase powered = Tower(10), unpowered = Tower(20);
		res.availablePower = 40;
		powered.Power();
		res.ReceivePulse();
		foreach(TileBuildingBase building in new TileBuildingBase[] { powerplant, powered, unpowered }) {
			building.ReceivePulse();
		}
		// The plant's cost of -25 gives totalPower 25, and only the powered tower's 10 is taken
		// from it, leaving 15; the earlier 40 is not kept.
		Assert.Equal(15, res.availablePower);
		Assert.Equal(25, res.totalPower);
		Assert.True(powered.GetComponentInChildren<ParticleSystem>().isPlaying);
		Assert.False(unpowered.GetComponentInChildren<ParticleSystem>().isPlaying);
		powered.EndPulse();
		Assert.False(powered.GetComponentInChildren<ParticleSystem>().isPlaying);
	}
}
