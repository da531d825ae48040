using System.Linq;
using UnityEngine;
using Xunit;
using static MissionScene;

// Mission play through the frame loop, in small scenes built with the game's own classes (MissionScene).
public class MissionPlayTests : GameTest
{
	const Common.UnitTeamEnum Enemy = Common.UnitTeamEnum.ENEMY;
	const Common.UnitTeamEnum Friend = Common.UnitTeamEnum.FRIEND;

	[Fact]
	public void AAGunFindsAFriendlyUnitAndItsBulletsDamageIt()
	{
		FortGunScript gun = null;
		TankScript tank = null;
		Load(() =>
		{
			Root<TempRoot>();
			gun = Gun(Enemy, Vector3.zero, Bullet());
			gun.antiGround = true;
			tank = Tank("Tank", Friend, new Vector3(0, 15, 60));
		});
		FrameLoop.RunSeconds(4.5f);

		Assert.Same(tank, gun.target);
		Assert.InRange(tank.hp, 1f, 99f);
		FrameLoop.RunSeconds(2.5f);
		Assert.True(tank.IsDestroyed);
		Assert.DoesNotContain(tank, Common.objectList.unitList);
	}

	[Theory]
	[InlineData(typeof(NormalMissileScript))]
	[InlineData(typeof(RandamMissileScript))]
	[InlineData(typeof(SeaSkimmerMissileScript))]
	[InlineData(typeof(HeadClusherMissileScript))]
	public void SamSiteLocksOnAndItsMissileGuidesAndBlastsTheTarget(System.Type guidance)
	{
		FortSAMScript sam = null;
		TankScript tank = null;
		Load(() =>
		{
			Root<TempRoot>();
			sam = Sam(Enemy, Vector3.zero, Missile(guidance));
			sam.antiGround = true;
			tank = Tank("Tank", Friend, new Vector3(20, 30, 150));
		});
		// Behind the site at its own height, outside its 120° arcs: not in range.
		Assert.False(sam.IsInRange(new Vector3(0, 0, -150)));
		for (int i = 0; i < 40 && tank.hp == 100f; i++) FrameLoop.RunSeconds(0.5f);
		// One blast of the missile's ground damage.
		Assert.Equal(50f, tank.hp);
	}

	[Fact]
	public void CubeDamageAreaSearchesNoFurtherThanItsSmallestSide()
	{
		TankScript inside = null, below = null;
		Load(() =>
		{
			Root<TempRoot>();
			inside = Tank("Inside", Friend, Vector3.zero);
			below = Tank("Below", Friend, new Vector3(0, -6, 0));
		});
		FrameLoop.RunSeconds(0.5f);
		DamageAreaScript area = Common.damageAreaData.GetComponent<DamageAreaScript>().InstantiateInPool(Vector3.zero, Quaternion.identity).GetComponent<DamageAreaScript>();
		area.areaShape = Common.AreaShapeEnum.CUBE;
		area.damageGround = 10f;
		// 10 x 2 x 10 once scaled: its search sphere's radius is 2, so the unit 6 below is not reached.
		area.damageAreaWidth = 100f;
		area.damageAreaHeight = 20f;
		area.damageAreaDepth = 100f;
		area.unitTeam = Enemy;
		area.AwakeDamageArea();
		Assert.True(inside.hp < 100f);
		Assert.Equal(100f, below.hp);
	}

	static void Hold(KeyCode key, float seconds)
	{
		Input.SetKey(key, true);
		FrameLoop.RunSeconds(seconds);
		Input.SetKey(key, false);
	}

	// Takes the player's flare dispenser off before it wakes: its parts draw instance ids (Common.GetAltInstanceID) that
	// seed every later unit's random rolls, and the tests that call this follow the rolls as they fall without it.
	static void NoFlareDispenser()
	{
		Object.DestroyImmediate(GameObject.FindWithTag("Player").transform.Find("flareDispenser").gameObject);
	}

	static float Pitch(Transform t) { float x = t.eulerAngles.x; return x > 180f ? 360f - x : -x; }

	[Fact]
	public void ThrottlePitchRollLimiterAndStallFlyThePlayerUnit()
	{
		Load(() => PlayerMission(new Vector3(0, 100, 0)));
		Transform player = ScriptFunction.PlayerUnitTrans;
		// The unit's elevator and ailerons, which AirPlaneAnime moves.
		Transform elevator = player.Find("elevator_left"), aileronLeft = player.Find("aileron_left"), aileronRight = player.Find("aileron_right");
		AirPlane plane = player.GetComponent<AirPlane>();
		float cruise = plane.Speed;

		Hold(KeyCode.C, 2f);
		float fast = plane.Speed;
		Assert.True(fast > cruise + 150f, cruise + " -> " + fast);
		Hold(KeyCode.V, 2f);
		Assert.True(plane.Speed < fast - 200f);

		// Pitch up for half a second, then as long again with the limiter off: it turns faster.
		float before = Pitch(player);
		Hold(KeyCode.DownArrow, 0.5f);
		float limited = Pitch(player) - before;
		Assert.InRange(elevator.localEulerAngles.x, 300f, 355f);
		Input.SetKey(KeyCode.LeftAlt, true);
		before = Pitch(player);
		Hold(KeyCode.DownArrow, 0.5f);
		Input.SetKey(KeyCode.LeftAlt, false);
		Assert.True(limited > 5f && Pitch(player) - before > limited * 1.2f, limited + " / " + (Pitch(player) - before));

		Input.SetKey(KeyCode.RightArrow, true);
		FrameLoop.RunSeconds(0.5f);
		// The ailerons deflect against each other.
		Assert.InRange(aileronLeft.localEulerAngles.x, 300f, 355f);
		Assert.InRange(aileronRight.localEulerAngles.x, 5f, 60f);
		Input.SetKey(KeyCode.RightArrow, false);
		Assert.InRange(player.eulerAngles.z, 180f, 350f);

		// Throttle off in the climb: the speed falls under the stall speed.
		Input.SetKey(KeyCode.V, true);
		FrameLoop.RunSeconds(3f);
		Assert.True(plane.IsStall);
	}

	[Fact]
	public void HudShowsSpeedAltitudeTargetAndTheStallWarning()
	{
		// Saved at a wide 80° field of view: the gauges are drawn larger by tan 40° / tan 22.5°, to keep
		// their size on screen.
		Start("Title");
		Common.MyAccount.playerCameraFovAngle = 80f;
		Load(() => PlayerMission(new Vector3(0, 100, 0)));
		FrameLoop.RunSeconds(0.5f);
		Assert.InRange(HUDScript.hudCompassTransform.localScale.x / Object.FindObjectOfType<HUDScript>().defaultHUDCompassScaleX, 2f, 2.05f);
		Transform player = ScriptFunction.PlayerUnitTrans;
		string[] lines = GUIRecorder.Lines.Select(l => l.Trim()).ToArray();
		Assert.Equal(((int)player.GetComponent<AirPlane>().Speed).ToString(), lines[System.Array.IndexOf(lines, "SPD") + 1]);
		Assert.Equal(((int)(player.position.y / Common.FieldScale)).ToString(), lines[System.Array.IndexOf(lines, "ALT") + 1]);
		// The target's name and its distance.
		int tgt = System.Array.IndexOf(lines, "TGT");
		Assert.Equal("Target", lines[tgt + 1]);
		Assert.Equal(((int)(Vector3.Distance(player.position, new Vector3(0, 0, 900)) / Common.FieldScale)).ToString(), lines[tgt + 2]);
		Assert.DoesNotContain("STALL !!", lines);

		Input.SetKey(KeyCode.V, true);
		Input.SetKey(KeyCode.DownArrow, true);
		FrameLoop.RunSeconds(4f);
		Assert.Contains("STALL !!", GUIRecorder.Lines.Select(l => l.Trim()));
	}

	[Fact]
	public void PlayerGunKillsAnEnemyForScore()
	{
		TankScript enemy = null;
		Load(() =>
		{
			PlayerMission(new Vector3(0, 100, 0));
			enemy = Tank("Enemy", Enemy, new Vector3(0.3f, 100f, 70f));
			enemy.hp = 10f;
		});
		Assert.Equal(2, Common.objectList.enemyList.Count);
		Hold(KeyCode.X, 1.5f);

		// The kill: off the unit list, the explosion, fire and smoke out, a tenth of its cost as score (halved twice
		// by the beginner divisor 4, then doubled), the rounds fired charged as cost.
		Assert.True(enemy.IsDestroyed);
		Assert.Single(Common.objectList.enemyList);
		Assert.NotNull(Object.FindObjectOfType<ExplosionObject>());
		Assert.NotNull(Object.FindObjectOfType<FireObject>());
		Assert.NotNull(Object.FindObjectOfType<SmokeObject>());
		Assert.Equal(1, ScriptFunction.GetKillCount());
		Assert.Equal(500, ScriptFunction.score);
		Assert.True(ScriptFunction.cost > 0);
		Assert.Contains("   DESTROYED !! ", GUIRecorder.Lines);
		Assert.Contains("  0000500", GUIRecorder.Lines);
	}

	// A wave: a Group holding enemy tanks (none for an empty wave), active or held inactive until its turn.
	static Group Wave(string name, bool active, int tanks)
	{
		GameObject go = Place(name, Vector3.zero);
		Group group = go.AddComponent<Group>();
		for (int i = 0; i < tanks; i++) Tank(name + "Tank" + i, Enemy, new Vector3(10f * i, 50f, 300f), go.transform);
		go.SetActive(active);
		return group;
	}

	// A sea wave: a Group holding one enemy ship.
	static Group SeaWave(string name, bool active)
	{
		GameObject go = Place(name, Vector3.zero);
		Group group = go.AddComponent<Group>();
		Ship(name + "Ship", Enemy, new Vector3(0f, 0f, 300f)).transform.parent = go.transform;
		go.SetActive(active);
		return group;
	}

	[Fact]
	public void ClearedWaveBringsTheNextAndEveryFifthWaveSupplies()
	{
		Group[] waves = null;
		Load(() =>
		{
			GameObject root = Root<ArcadeMissionScript>();
			root.AddComponent<ArcadeUI>();
			Area(new Vector3(2000f, 2000f, 2000f));
			Player(new Vector3(0, 100, 0));
			waves = new[] { Wave("Wave1", true, 1), Wave("Wave2", false, 1), Wave("Wave3", false, 0), Wave("Wave4", false, 0), Wave("Wave5", false, 0), Wave("Wave6", false, 2) };
			ArcadeMissionScript script = root.GetComponent<ArcadeMissionScript>();
			script.waves = waves;
			script.wavesLoop = new Group[0];
		});
		ArcadeMissionScript mission = Object.FindObjectOfType<ArcadeMissionScript>();
		DynamicObject player = ScriptFunction.PlayerUnitTrans.GetComponent<DynamicObject>();
		FCS fcs = player.GetComponent<FCS>();
		FrameLoop.RunSeconds(3f);
		Assert.Single(Common.objectList.enemyList);
		Assert.False(waves[1].gameObject.activeSelf);

		waves[0].transform.GetChild(0).GetComponent<TankScript>().Damage(1000f, new GameObject("Hit"));
		FrameLoop.RunSeconds(1f);
		Assert.Equal(1, mission.waveCount);
		Assert.True(waves[1].gameObject.activeSelf);
		Assert.Single(Common.objectList.enemyList);
		Assert.Contains("  WAVE 2 !!", GUIRecorder.Lines);

		// Hurt and some rounds fired before the supply wave; the empty waves pass one after another.
		player.Damage(200f, new GameObject("Hit"));
		float hurt = player.hp;
		Hold(KeyCode.X, 1f);
		Assert.True(fcs.gunPyload < 800);
		waves[1].transform.GetChild(0).GetComponent<TankScript>().Damage(1000f, new GameObject("Hit"));
		FrameLoop.RunSeconds(12.5f);
		Assert.Equal(5, mission.waveCount);
		Assert.Equal(2, Common.objectList.enemyList.Count);
		Assert.Equal(hurt + 25f, player.hp);
		Assert.Equal(2000, fcs.gunPyload);
	}

	[Fact]
	public void PlayerDeathFailsTheMission()
	{
		Load(() => PlayerMission(new Vector3(0, 100, 0)));
		FrameLoop.RunSeconds(0.5f);
		ScriptFunction.PlayerUnitTrans.GetComponent<DynamicObject>().Damage(1000f, new GameObject("Hit"));
		FrameLoop.RunSeconds(0.5f);
		Assert.Equal(MissionMode.Standby, ScriptFunction.missionMode);
		Assert.Contains("  Mission Failed", GUIRecorder.Lines);
		FrameLoop.RunSeconds(8f);
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void TenSecondsOutsideTheMissionAreaFailTheMission()
	{
		Load(() =>
		{
			PlayerMission(new Vector3(0, 100, 0));
			GameObject.Find("MissionArea").transform.localScale = new Vector3(300f, 300f, 300f);
		});
		// Flying on at about 16 units a second, the unit leaves the box (150 ahead) after some 9 s.
		FrameLoop.RunSeconds(15f);
		Assert.Equal(MissionMode.Mission, ScriptFunction.missionMode);
		FrameLoop.RunSeconds(5f);
		Assert.Equal(MissionMode.Standby, ScriptFunction.missionMode);
		Assert.Contains("  Mission Failed", GUIRecorder.Lines);
	}

	[Fact]
	public void ShipUnderWayFiresItsVlsAtThePlayer()
	{
		ShipScript ship = null;
		VLSScript vls = null;
		Load(() =>
		{
			PlayerMission(new Vector3(0, 100, 0));
			NoFlareDispenser();
			ship = Ship("Ship", Enemy, new Vector3(0, 0, 330));
			vls = Vls(Enemy, ship.transform, Missile(typeof(NormalMissileScript)));
			// The launcher faces aft, where the player comes from: its arc is 120° to each side.
			vls.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		});
		// Behind-left of it, outside that arc, above or below it and inside its range ring: not in range.
		Assert.False(vls.IsInRange(vls.transform.position + new Vector3(100f, 100f, 200f)));
		Assert.False(vls.IsInRange(vls.transform.position + new Vector3(100f, -1f, 200f)));
		DynamicObject player = ScriptFunction.PlayerUnitTrans.GetComponent<DynamicObject>();
		// The player flies at the ship; the HUD warns of the lock and of the missile, then shows the hit.
		var seen = new System.Collections.Generic.HashSet<string>();
		for (int i = 0; i < 28; i++)
		{
			FrameLoop.RunSeconds(0.5f);
			seen.UnionWith(GUIRecorder.Lines.Select(l => l.Trim()));
		}
		Assert.True(ship.transform.position.z > 335f);
		Assert.Equal(100f - 50f / 4, player.hp);
		Assert.Contains("CAUTION !!", seen);
		Assert.Contains("WARNING !!", seen);
		Assert.Contains("DAMAGE!!", seen);
	}

	[Fact]
	public void FlarePullsTheMissileAwayFromItsTarget()
	{
		TankScript tank = null;
		DispenserScript dispenser = null;
		Load(() =>
		{
			Root<TempRoot>();
			Sam(Enemy, Vector3.zero, Missile(typeof(NormalMissileScript))).antiGround = true;
			tank = Tank("Tank", Friend, new Vector3(20, 30, 230));
			dispenser = Dispenser(tank.transform, Flare());
		});
		MissileObject missile = null;
		for (int i = 0; i < 30 && missile == null; i++)
		{
			FrameLoop.RunSeconds(0.5f);
			missile = Object.FindObjectOfType<MissileObject>();
		}
		// Flares out as the missile leaves its rail, as a unit under fire does (FCS.DischargeCounterMeasure).
		CoroutineManager.Start(dispenser.Discharge(tank.gameObject, null, null));
		bool pulled = false;
		for (int i = 0; i < 28; i++)
		{
			FrameLoop.RunSeconds(0.25f);
			pulled |= missile.target != null && missile.target.GetComponent<FlareScript>() != null;
		}
		Assert.True(pulled);
		Assert.True(missile.IsExploded);
		Assert.Equal(100f, tank.hp);
	}

	[Fact]
	public void FlareKeyDispensesTheUnitsFlares()
	{
		Load(() => PlayerMission(new Vector3(0, 100, 0)));
		FrameLoop.RunSeconds(0.5f);
		Transform player = ScriptFunction.PlayerUnitTrans;
		string[] lines = GUIRecorder.Lines.Select(l => l.Trim()).ToArray();
		Assert.Equal("Ready", lines[System.Array.IndexOf(lines, "FLARE :") + 1]);

		Press(KeyCode.LeftShift);
		FrameLoop.RunSeconds(0.5f);
		// A burst of four from the unit's dispenser, falling free behind it; the dispenser then waits out its interval.
		FlareScript[] flares = Object.FindObjectsOfType<FlareScript>();
		Assert.Equal(4, flares.Length);
		Assert.All(flares, f => Assert.True(!f.GetComponent<Rigidbody>().isKinematic && player.InverseTransformPoint(f.transform.position).z < 0f));
		Assert.True(player.GetComponent<FCS>().achievementFlagsInOneMission.counterMeasureUsed);
		lines = GUIRecorder.Lines.Select(l => l.Trim()).ToArray();
		Assert.Equal("Wait", lines[System.Array.IndexOf(lines, "FLARE :") + 1]);
	}

	[Fact]
	public void BombDroppedOverATargetFallsAndItsBlastDamagesIt()
	{
		TankScript tank = null;
		DispenserScript bay = null;
		Load(() =>
		{
			Root<TempRoot>();
			tank = Tank("Tank", Friend, new Vector3(0, 0, 0));
			TankScript carrier = Tank("Carrier", Enemy, new Vector3(0, 40, 0));
			bay = Dispenser(carrier.transform, GuidedBomb());
			bay.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
			bay.burst = 1;
		});
		FrameLoop.RunSeconds(0.5f);
		// The bay drops its bomb on the tank below (as a unit's FCS discharges a pod); it falls onto it.
		CoroutineManager.Start(bay.Discharge(bay.transform.parent.gameObject, tank.gameObject, null));
		FrameLoop.RunSeconds(2f);
		BombObject bomb = Object.FindObjectOfType<BombObject>();
		Assert.True(bomb.transform.position.y < 30f && !bomb.IsExploded);
		FrameLoop.RunSeconds(1.5f);
		Assert.True(bomb.IsExploded);
		Assert.Equal(50f, tank.hp);
	}


	[Fact]
	public void AIFighterChasesAndFiresAtThePlayer()
	{
		FighterScript fighter = null;
		Load(() =>
		{
			PlayerMission(new Vector3(0, 300, 0));
			NoFlareDispenser();
			fighter = Fighter(Enemy, new Vector3(5, 300, -100), Quaternion.identity);
		});
		DynamicObject player = ScriptFunction.PlayerUnitTrans.GetComponent<DynamicObject>();
		// It starts 100 behind the player: it closes in, takes the chase and opens fire with gun and missile.
		bool chased = false, gunFired = false;
		for (int i = 0; i < 40; i++)
		{
			FrameLoop.RunSeconds(0.5f);
			chased |= fighter.settingAI.state == FighterScript.SettingAI.State.CHASE;
			gunFired |= Object.FindObjectsOfType<BulletScript>().Any(b => b.shooter == fighter.gameObject);
		}
		Assert.Same(player.gameObject, fighter.targets[0]);
		Assert.True(chased);
		Assert.True(gunFired);
		Assert.True(Vector3.Distance(fighter.transform.position, player.transform.position) < 30f);
		Assert.Equal(100f - 50f / 4, player.hp);
	}

	[Fact]
	public void AIFighterThatStartsInThePlayersRadarKeepsItsAIRunning()
	{
		FighterScript fighter = null;
		Load(() =>
		{
			PlayerMission(new Vector3(0, 300, 0));
			NoFlareDispenser();
			fighter = Fighter(Enemy, new Vector3(30, 300, 450), Quaternion.Euler(0, 180, 0));
		});
		// Seen by the player's radar from the start, it may take to defence before it has looked for open directions.
		FrameLoop.RunSeconds(2f);
		Assert.Equal(FighterScript.SettingAI.State.DEFENSE, fighter.settingAI.state);
		Assert.NotEmpty(fighter.settingAI.openDirections);
		Assert.True(fighter.transform.forward.y > 0.2f);
	}

	[Fact]
	public void AntiShipWavesComeByNameAtSeaLevelThenAsCopiesOfTheLoopGroups()
	{
		Group wave2 = null, loop = null;
		Load(() =>
		{
			GameObject root = Root<ArcadeAllMissionScript>();
			root.AddComponent<ArcadeUI>();
			Area(new Vector3(2000f, 2000f, 2000f));
			Player(new Vector3(50, 100, 50));
			SeaWave("Wave1", true);
			wave2 = SeaWave("Wave2", false);
			loop = SeaWave("Loop", false);
			ArcadeAllMissionScript script = root.GetComponent<ArcadeAllMissionScript>();
			script.waves = new Group[0];
			script.groupLoop5 = new[] { loop };
			script.groupLoop6 = new Group[0];
			script.groupLoop7 = new Group[0];
		});
		FrameLoop.RunSeconds(3f);
		GameObject.Find("Wave1Ship").GetComponent<ShipScript>().Damage(1000f, new GameObject("Hit"));
		FrameLoop.RunSeconds(1f);
		// The second wave by its name, under the player at sea level.
		Assert.True(wave2.gameObject.activeSelf);
		Transform player = ScriptFunction.PlayerUnitTrans;
		Assert.Equal(0f, wave2.transform.position.y);
		Assert.True(Mathf.Abs(wave2.transform.position.x - player.position.x) < 20f && Mathf.Abs(wave2.transform.position.z - player.position.z) < 20f);

		// Past the named waves: a copy of a loop group, the loop group itself left as it was.
		GameObject.Find("Wave2Ship").GetComponent<ShipScript>().Damage(1000f, new GameObject("Hit"));
		FrameLoop.RunSeconds(4f);
		Assert.False(loop.gameObject.activeSelf);
		Group copy = Object.FindObjectsOfType<Group>().Single(g => g.name == "Loop(Clone)");
		Assert.Equal(copy.transform, Common.objectList.enemyList.Single().transform.parent);
		Assert.Equal(2, Object.FindObjectOfType<ArcadeAllMissionScript>().waveCount);
	}
}
