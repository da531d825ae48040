using System;
using UnityEngine;

// Builds the small mission scenes the mission tests need, with the game's own classes as a scene holds them: a mission
// root with its script, units with their colliders and parts, and prefabs kept under an inactive holder (so they do not
// wake) and handed to the fields that spawn them.
public static class MissionScene
{
	static GameObject prefabs;

	// Registers the builder as a scene and loads it; the builder runs with Awake held until the whole scene exists.
	public static void Load(Action build)
	{
		FrameLoop.Scenes["MissionTest"] = () =>
		{
			prefabs = new GameObject("Prefabs");
			prefabs.SetActive(false);
			build();
		};
		FrameLoop.Start("MissionTest");
	}

	public static GameObject Root<T>() where T : Component
	{
		GameObject root = new GameObject("MissionRoot");
		root.AddComponent<T>();
		return root;
	}

	public static GameObject Place(string name, Vector3 position, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	// A prefab: made active below the inactive holder, so a copy of it is active and wakes.
	public static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = prefabs.transform;
		return go;
	}

	public static T Unit<T>(string name, Common.UnitTeamEnum team, Vector3 position, float radius = 2f, Transform parent = null) where T : DynamicObject
	{
		GameObject go = Place(name, position, parent);
		go.AddComponent<SphereCollider>().radius = radius;
		T unit = go.AddComponent<T>();
		// A scene's unit with no name of its own holds an empty one (it then takes the object's name).
		unit.unitName = "";
		unit.unitTeam = team;
		return unit;
	}

	// A friendly or hostile ground unit that just stands there: a tank with its Car and body.
	public static TankScript Tank(string name, Common.UnitTeamEnum team, Vector3 position, Transform parent = null)
	{
		TankScript tank = Unit<TankScript>(name, team, position, 2f, parent);
		// No terrain to stand on in these scenes: the body (Car requires one) is held still.
		tank.GetComponent<Rigidbody>().isKinematic = true;
		tank.CarStates = TankScript.CarStatesEnum.STOP;
		Car car = tank.GetComponent<Car>();
		car.frontWheels = new WheelCollider[0];
		car.rearWheels = new WheelCollider[0];
		return tank;
	}

	// A gun bullet prefab: BulletScript with its trigger collider.
	public static GameObject Bullet()
	{
		GameObject bullet = Prefab("Bullet");
		bullet.AddComponent<SphereCollider>().radius = 0.5f;
		bullet.AddComponent<Rigidbody>();
		bullet.AddComponent<BulletScript>().unitName = "Bullet";
		return bullet;
	}

	// An AA gun: FortGunScript with its Barrel, a turning body, a barrel and a muzzle.
	public static FortGunScript Gun(Common.UnitTeamEnum team, Vector3 position, GameObject bullet)
	{
		GameObject go = Place("FortGun", position);
		go.AddComponent<SphereCollider>().radius = 2f;
		Barrel barrel = go.AddComponent<Barrel>();
		FortGunScript gun = go.AddComponent<FortGunScript>();
		gun.unitTeam = team;
		gun.option = new FortGunScript.Option();
		gun.body = Place("Body", position, go.transform);
		gun.barrel = Place("Barrel", position + Vector3.up, gun.body.transform);
		GameObject muzzle = Place("Muzzle", position + Vector3.up + Vector3.forward * 2f, gun.barrel.transform);
		barrel.bullet = new[] { bullet };
		barrel.muzzle = new[] { muzzle };
		return gun;
	}

	// A missile prefab: the guidance script (it brings its Missile). It has no collider, so only its proximity fuse
	// detonates it.
	public static GameObject Missile(System.Type guidance)
	{
		GameObject missile = Prefab(guidance.Name);
		((MissileObject)missile.AddComponent(guidance)).unitName = guidance.Name;
		missile.GetComponent<Missile>().option = new Missile.Option();
		return missile;
	}

	// A SAM site: FortSAMScript with its Launcher, a turning body and a barrel.
	public static FortSAMScript Sam(Common.UnitTeamEnum team, Vector3 position, GameObject missile)
	{
		GameObject go = Place("FortSAM", position);
		go.AddComponent<SphereCollider>().radius = 2f;
		Launcher launcher = go.AddComponent<Launcher>();
		FortSAMScript sam = go.AddComponent<FortSAMScript>();
		sam.unitTeam = team;
		sam.option = new FortSAMScript.Option();
		sam.fcsPower = 10f;
		sam.body = Place("Body", position, go.transform);
		sam.barrel = Place("Barrel", position + Vector3.up, sam.body.transform);
		launcher.weapon = missile;
		launcher.launchPos = new[] { Place("LaunchPos", position + Vector3.up * 2f, sam.barrel.transform) };
		return sam;
	}

	// The player unit placed in the scene (the placeholder the mission takes in test mode), from the player-unit prefab.
	public static GameObject Player(Vector3 position)
	{
		return (GameObject)UnityEngine.Object.Instantiate(Resources.Load("PlayerUnit/SAF-22"), position, Quaternion.identity);
	}

	// The mission area: its scale is the box the player must stay in.
	public static GameObject Area(Vector3 size)
	{
		GameObject area = new GameObject("MissionArea");
		area.transform.localScale = size;
		return area;
	}

	// A mission with the player: the anti-ground mission script, its area, the player and one enemy target far off (so
	// the mission is not cleared at once).
	public static TankScript PlayerMission(Vector3 playerPosition)
	{
		Root<AntiGroundScript>();
		Area(new Vector3(2000f, 2000f, 2000f));
		Player(playerPosition);
		TankScript target = Tank("Target", Common.UnitTeamEnum.ENEMY, new Vector3(0f, 0f, 900f));
		target.targetFlag = true;
		return target;
	}

	// A ship: ShipScript with its splash effects, under way at maxSpeed.
	public static ShipScript Ship(string name, Common.UnitTeamEnum team, Vector3 position)
	{
		ShipScript ship = Unit<ShipScript>(name, team, position, 5f);
		ship.isLargeUnit = true;
		ship.maxSpeed = 0.02f;
		ship.sideSplashL = Place("SideSplashL", position, ship.transform).AddComponent<ParticleEmitter>();
		ship.sideSplashR = Place("SideSplashR", position, ship.transform).AddComponent<ParticleEmitter>();
		ship.surfaceSplash = Place("SurfaceSplash", position, ship.transform).AddComponent<ParticleSystem>();
		ship.sinkSplash = Place("SinkSplash", position, ship.transform).AddComponent<ParticleSystem>();
		return ship;
	}

	// A VLS: VLSScript with its Launcher, pointing up, on the unit it is mounted on.
	public static VLSScript Vls(Common.UnitTeamEnum team, Transform mount, GameObject missile)
	{
		VLSScript vls = Unit<VLSScript>("VLS", team, mount.position + Vector3.up, 1f, mount);
		vls.option = new VLSScript.Option();
		vls.fcsPower = 10f;
		vls.GetComponent<Launcher>().weapon = missile;
		vls.GetComponent<Launcher>().launchPos = new[] { Place("LaunchPos", mount.position + Vector3.up * 2f, vls.transform) };
		vls.GetComponent<Launcher>().launchPos[0].transform.rotation = Quaternion.Euler(-90f, 0f, 0f);
		return vls;
	}

	// A flare prefab: FlareScript (it brings its ECMMaker, a decoy, and its FreeFall).
	public static GameObject Flare()
	{
		GameObject flare = Prefab("Flare");
		flare.AddComponent<SphereCollider>().radius = 0.2f;
		FlareScript script = flare.AddComponent<FlareScript>();
		script.unitName = "Flare";
		flare.GetComponent<FreeFall>().option = new FreeFall.Option();
		ECMMaker ecm = flare.GetComponent<ECMMaker>();
		ecm.option = new ECMMaker.Option();
		ecm.isDecoy = true;
		ecm.jammingRange = 2000f;
		ecm.jammingLevel = 10f;
		return flare;
	}

	// A flare dispenser mounted on a unit: DispenserScript with its Launcher, throwing flares up and back.
	public static DispenserScript Dispenser(Transform mount, GameObject flare)
	{
		GameObject go = Place("Dispenser", mount.position, mount);
		go.transform.rotation = Quaternion.Euler(-60f, 180f, 0f);
		Launcher launcher = go.AddComponent<Launcher>();
		launcher.weapon = flare;
		launcher.launchPos = new GameObject[0];
		DispenserScript dispenser = go.AddComponent<DispenserScript>();
		dispenser.unitName = "Dispenser";
		dispenser.burst = 4;
		dispenser.interval = 10;
		dispenser.unitTeam = mount.GetComponent<DynamicObject>().unitTeam;
		return dispenser;
	}

	// A guided bomb prefab: BombScript (it brings its Bomb) with a trigger collider.
	public static GameObject GuidedBomb()
	{
		GameObject bomb = Prefab("Bomb");
		bomb.AddComponent<SphereCollider>().radius = 0.3f;
		bomb.AddComponent<BombScript>().unitName = "Bomb";
		bomb.GetComponent<Bomb>().option = new Bomb.Option();
		return bomb;
	}

	// An AI fighter: the same airframe as the player's (its AirPlane, AirPlaneAnime, FCS with gun and pylons, and
	// FighterScript) without the player's controller and HUD, on the enemy side, with its AI settings and its main
	// weapon selected.
	public static FighterScript Fighter(Common.UnitTeamEnum team, Vector3 position, Quaternion rotation)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("PlayerUnit/SAF-22"), position, rotation);
		go.name = "Fighter";
		go.tag = "Untagged";
		go.layer = 0;
		UnityEngine.Object.DestroyImmediate(go.GetComponent<PlayerController>());
		UnityEngine.Object.DestroyImmediate(go.transform.Find("hudPrefab").gameObject);
		FighterScript fighter = go.GetComponent<FighterScript>();
		fighter.unitTeam = team;
		go.transform.Find("gun").GetComponent<GunPodScript>().unitTeam = team;
		fighter.selectWeapon = new[] { (GameObject)Resources.Load("Weapon/AAM-120") };
		fighter.settingAI.routeSetting = new FighterScript.SettingAI.RouteSetting();
		fighter.settingAI.option = new FighterScript.SettingAI.Option
		{
			attackManeuver = new FighterScript.SettingAI.Option.AttackManeuver(),
			defenseManeuver = new FighterScript.SettingAI.Option.DefenseManeuver(),
		};
		return fighter;
	}
}
