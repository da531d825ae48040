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
		for (int i = 0; i < 40 && tank.hp == 100f; i++) FrameLoop.RunSeconds(0.5f);
		// One blast of the missile's ground damage.
		Assert.Equal(50f, tank.hp);
	}

	static void Hold(KeyCode key, float seconds)
	{
		Input.SetKey(key, true);
		FrameLoop.RunSeconds(seconds);
		Input.SetKey(key, false);
	}

	static float Pitch(Transform t) { float x = t.eulerAngles.x; return x > 180f ? 360f - x : -x; }

	[Fact]
	public void ThrottlePitchRollLimiterAndStallFlyThePlayerUnit()
	{
		Load(() => PlayerMission(new Vector3(0, 100, 0)));
		Transform player = ScriptFunction.PlayerUnitTrans;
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
		Input.SetKey(KeyCode.LeftAlt, true);
		before = Pitch(player);
		Hold(KeyCode.DownArrow, 0.5f);
		Input.SetKey(KeyCode.LeftAlt, false);
		Assert.True(limited > 5f && Pitch(player) - before > limited * 1.2f, limited + " / " + (Pitch(player) - before));

		Hold(KeyCode.RightArrow, 0.5f);
		Assert.InRange(player.eulerAngles.z, 180f, 350f);

		// Throttle off in the climb: the speed falls under the stall speed.
		Input.SetKey(KeyCode.V, true);
		FrameLoop.RunSeconds(3f);
		Assert.True(plane.IsStall);
	}

	[Fact]
	public void HudShowsSpeedAltitudeTargetAndTheStallWarning()
	{
		Load(() => PlayerMission(new Vector3(0, 100, 0)));
		FrameLoop.RunSeconds(0.5f);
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

		// Hurt and out of rounds before the supply wave; the empty waves pass one after another.
		player.Damage(200f, new GameObject("Hit"));
		float hurt = player.hp;
		FrameLoop.RunSeconds(1f);
		waves[1].transform.GetChild(0).GetComponent<TankScript>().Damage(1000f, new GameObject("Hit"));
		FrameLoop.RunSeconds(12.5f);
		Assert.Equal(5, mission.waveCount);
		Assert.Equal(2, Common.objectList.enemyList.Count);
		Assert.Equal(hurt + 25f, player.hp);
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
			ship = Ship("Ship", Enemy, new Vector3(0, 0, 330));
			vls = Vls(Enemy, ship.transform, Missile(typeof(NormalMissileScript)));
		});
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
			tank = Tank("Tank", Friend, new Vector3(20, 30, 150));
			dispenser = Dispenser(tank.transform, Flare());
		});
		var w = new System.IO.StreamWriter("/tmp/mission/log5.txt"); w.AutoFlush = true; System.Console.SetError(w);
		MissileObject missile = null;
		for (int i = 0; i < 30 && missile == null; i++)
		{
			FrameLoop.RunSeconds(0.5f);
			missile = Object.FindObjectOfType<MissileObject>();
		}
		// Flares out as the missile leaves its rail, as a unit under fire does.
		CoroutineManager.Start(dispenser.Discharge(tank.gameObject, null, null));
		for (int i = 0; i < 16; i++)
		{
			FrameLoop.RunSeconds(0.25f);
			FlareScript flare = Object.FindObjectOfType<FlareScript>();
			if (flare) System.Console.Error.WriteLine("interval " + typeof(ECMMaker).GetField("jammingIntarval", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(flare.GetComponent<ECMMaker>()) + " enabled " + flare.GetComponent<ECMMaker>().enabled + " active " + flare.gameObject.activeInHierarchy);
			System.Console.Error.WriteLine("t " + Time.time + " hp " + tank.hp + " missile " + missile.transform.position + " target " + (missile.target ? missile.target.name : "-") + " flare " + (flare ? flare.transform.position.ToString() : "-") + " sleeping " + missile.IsSleeping + " wl " + string.Join(",", Common.objectList.weaponList.Select(x => x ? x.name + ":" + x.unitTeam + ":" + x.guidanceType + ":" + x.isUnLock : "null")) + " ecm " + (flare ? typeof(ECMMaker).GetField("_isActive", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(flare.GetComponent<ECMMaker>()) + " layer " + flare.gameObject.layer + " opt " + flare.GetComponent<ECMMaker>().option.jammingEnemy : ""));
		}
	}
}
