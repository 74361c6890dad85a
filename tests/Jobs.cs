using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's jobs, run as a user runs them: through the host's scene, frames and commands.
/// A pulse starts at frame 50 and about every 100 frames after it, and lasts 50 frames.
/// </summary>
public class Jobs {
	public Jobs() {
		Host.BuildScene();
	}

	static void Run(params string[] commands) {
		foreach(string command in commands) {
			Host.Execute(command);
		}
	}

	static T Get<T>(string path) {
		return Host.Find(path).GetComponent<T>();
	}

	static bool Shown(string path) {
		return Get<Collider>(path).enabled;
	}

	static ResourceManager Resources() {
		return Get<ResourceManager>("ResourceManager");
	}

	/// <summary>
	/// Hovers the tile, clicks its buttons in turn, then takes the mouse away until the menu hides.
	/// </summary>
	static void Buy(string tile, params string[] buttons) {
		Run("hover " + tile, "frames 1");
		foreach(string button in buttons) {
			Run("click " + tile + "/" + button);
		}
		Run("hover", "frames 6");
	}

	/// <summary>
	/// A powerplant on Tile1, the first pulse, then Tower1 on Tile2, powered by it; ends at frame 64.
	/// </summary>
	static void PoweredTower() {
		Buy("Tile1", "PowerplantButton");
		Run("frames 50");
		Buy("Tile2", "TowerButton", "Tower1Button");
	}

	[Fact]
	public void BuildingOnATileChargesMoneyAndPowersATowerWithSparePower() {
		Run("hover Tile1", "frames 1");
		Assert.True(Shown("Tile1/TowerButton") && Shown("Tile1/CityButton") && Shown("Tile1/PowerplantButton"));
		Assert.False(Shown("Tile1/Tower1Button"));
		Assert.Equal("100", Get<TextMesh>("Tile1/Tower1Button/Label").text);
		Assert.Equal("200", Get<TextMesh>("Tile1/PowerplantButton/Label").text);
		Run("click Tile1/TowerButton");
		Assert.True(Shown("Tile1/Tower3Button") && Shown("Tile1/BackButton"));
		Assert.False(Shown("Tile1/CityButton"));
		Run("click Tile1/BackButton");
		Assert.True(Shown("Tile1/CityButton"));
		Run("hover", "frames 6");
		Assert.False(Shown("Tile1/CityButton"));

		PoweredTower();
		Assert.Equal(700, Resources().money);
		Assert.True(Get<TileTowerBase>("Tile2/Tower1(Clone)").powered);
		Assert.Equal(15, Resources().availablePower);
	}

	[Fact]
	public void ThePowerButtonSwitchesATowerAndAPulseShortOfPowerSwitchesItOff() {
		PoweredTower();
		TileTowerBase tower = Get<TileTowerBase>("Tile2/Tower1(Clone)");
		Run("hover Tile2", "frames 1", "click Tile2/PowerButton");
		Assert.False(tower.powered);
		Assert.Equal(25, Resources().availablePower);
		Run("click Tile2/PowerButton");
		Assert.True(tower.powered);
		Assert.Equal(15, Resources().availablePower);

		Run("hover", "collide Meteor1 Tile1/Powerplant(Clone)", "frames 100");
		Assert.False(tower.powered);
		Assert.Equal(0, Resources().availablePower);
	}

	[Fact]
	public void ThePowerButtonWithoutSparePowerLeavesATowerOff() {
		Buy("Tile1", "TowerButton", "Tower1Button");
		Run("hover Tile1", "frames 1", "click Tile1/PowerButton");
		Assert.False(Get<TileTowerBase>("Tile1/Tower1(Clone)").powered);
		Assert.Equal(0, Resources().availablePower);
	}

	[Fact]
	public void APulseLightsTilesRebuildsPowerAndSwitchesEffectsUntilItEnds() {
		PoweredTower();
		Buy("Orbit1", "Satellite1Button");
		Run("frames 90");
		Assert.Equal("TileLit", Get<Renderer>("Tile3").material.name);
		Assert.Equal("BackgroundLit", Get<Renderer>("Tile2/Background").material.name);
		Assert.Equal("OrbitLit", Get<Renderer>("Orbit1").material.name);
		Assert.True(Get<ParticleSystem>("Tower1(Clone)/Pulse").isPlaying);
		Assert.True(Get<ParticleSystem>("Satellite1(Clone)/Effect").isPlaying);
		Assert.True(Get<AudioSource>("Earth").isPlaying);
		Assert.Equal("Money: $650", Get<TextMesh>("MoneyText").text);
		Assert.Equal("Power: 15/25", Get<TextMesh>("PowerText").text);

		Run("frames 50");
		Assert.Equal("Tile", Get<Renderer>("Tile3").material.name);
		Assert.Equal("Background", Get<Renderer>("Tile2/Background").material.name);
		Assert.Equal("Orbit", Get<Renderer>("Orbit1").material.name);
		Assert.False(Get<ParticleSystem>("Tower1(Clone)/Pulse").isPlaying);
		Assert.False(Get<ParticleSystem>("Satellite1(Clone)/Effect").isPlaying);
	}

	[Fact]
	public void ASatelliteBoughtTakesItsSlotWhichTurns() {
		Run("hover Orbit1", "frames 1");
		Assert.True(Shown("Orbit1/Satellite3Button"));
		Assert.Equal("150", Get<TextMesh>("Orbit1/Satellite3Button/Label").text);
		Run("click Orbit1/Satellite3Button");
		Assert.Equal(850, Resources().money);
		Assert.Equal(Host.Find("Orbit1/Satellite2Button").transform.position, Host.Find("Orbit1/Satellite3(Clone)").transform.position);
		Assert.False(Shown("Orbit1/Satellite1Button"));

		Buy("Orbit2", "Satellite1Button");
		Run("hover Orbit1", "frames 10");
		Assert.False(Shown("Orbit1/Satellite1Button"));
		Assert.InRange(Host.Find("Orbit1").transform.rotation.eulerAngles.z, 1f, 10f);
		Assert.InRange(Host.Find("Orbit2").transform.rotation.eulerAngles.z, 350f, 359.9f);
	}

	[Fact]
	public void SatellitesPushOrDestroyMeteorsAndLeaveTheirSlotWhenHit() {
		Buy("Orbit1", "Satellite1Button");
		Buy("Orbit2", "Satellite3Button");
		Run("trigger Meteor1 Satellite1(Clone)/Effect");
		Assert.NotEqual(default(Vector3), Get<Rigidbody>("Meteor1").velocity);

		Run("trigger Meteor2 Satellite3(Clone)/Effect", "trigger Meteor3 Satellite3(Clone)/Effect", "trigger Meteor4 Satellite3(Clone)/Effect");
		Assert.Throws<ArgumentException>(() => Host.Find("Meteor3"));
		Assert.Equal(default(Vector3), Get<Rigidbody>("Meteor4").velocity);
		Run("frames 50", "trigger Meteor4 Satellite3(Clone)/Effect");
		Assert.Throws<ArgumentException>(() => Host.Find("Meteor4"));

		Run("collide Meteor1 Satellite1(Clone)");
		Assert.False(Get<OrbitTile>("Orbit1").IsEmpty());
		Run("collide Meteor1 Satellite1(Clone)");
		Assert.True(Get<OrbitTile>("Orbit1").IsEmpty());
		Assert.Throws<ArgumentException>(() => Host.Find("Satellite1(Clone)"));
	}

	[Fact]
	public void APoweredTowersPulsePushesMeteorsWhileItPlays() {
		PoweredTower();
		Run("trigger Meteor1 Tower1(Clone)/Pulse");
		Assert.Equal(0f, Get<Rigidbody>("Meteor1").velocity.z);
		Run("frames 90", "trigger Meteor1 Tower1(Clone)/Pulse");
		Assert.Equal(4f, Get<Rigidbody>("Meteor1").velocity.z, 3);
		Run("stay Meteor1 Tower1(Clone)/Pulse");
		Assert.True(Get<Rigidbody>("Meteor1").velocity.z > 4f);
	}

	[Fact]
	public void MeteorsDamagePlanetsAndDestroyBuildings() {
		Buy("Tile1", "CityButton");
		Run("collide Meteor1 Earth");
		Assert.Equal(2, Get<Planet>("Earth").health);
		Assert.Equal(4500, Get<Planet>("Earth").oreMoney);
		Assert.Throws<ArgumentException>(() => Host.Find("Meteor1"));

		Run("collide Meteor2 Tile1/City(Clone)");
		Assert.True(Get<Tile>("Tile1").IsEmpty());
		Assert.Throws<ArgumentException>(() => Host.Find("City(Clone)"));
		Run("hover Tile1", "frames 1");
		Assert.True(Shown("Tile1/CityButton"));
	}

	[Fact]
	public void TheCameraPansZoomsAndCentresOnAClickedPlanet() {
		Run("frames 1");
		Transform camera = Host.Find("Camera").transform;
		Assert.Equal(-10f, camera.localPosition.z);
		Run("axis Horizontal 1", "frames 11", "axis Horizontal 0");
		Assert.Equal(0.2f, camera.localPosition.x, 3);
		Run("axis Mouse ScrollWheel 1", "frames 20");
		Assert.Equal(-5f, camera.localPosition.z);

		Run("click Moon");
		Assert.Equal("Moon", camera.parent.name);
		Assert.True(Get<Planet>("Moon").mainPlanet);
		Assert.False(Get<Planet>("Earth").mainPlanet);
		Run("frames 1", "click Earth/ClickSphere");
		Assert.Equal("Earth", camera.parent.name);
	}

	[Fact]
	public void AZoomPastTheLastPresetStaysAtIt() {
		Run("axis Mouse ScrollWheel -1", "frames 40");
		Assert.Equal(-20f, Host.Find("Camera").transform.localPosition.z);
		Assert.Equal(2, Get<CameraControls>("Camera").distanceIndex);
	}

	[Fact]
	public void APurchaseThatMoneyDoesNotCoverBuysNothing() {
		Resources().money = 40;
		Buy("Tile1", "CityButton");
		Buy("Orbit1", "Satellite1Button");
		Assert.True(Get<Tile>("Tile1").IsEmpty());
		Assert.True(Get<OrbitTile>("Orbit1").IsEmpty());
		Assert.Equal(40, Resources().money);
	}

	[Fact]
	public void AHiddenButtonCannotBeClicked() {
		Run("frames 1", "click Tile1/CityButton");
		Assert.True(Get<Tile>("Tile1").IsEmpty());
		Assert.Equal(1000, Resources().money);
	}
}
