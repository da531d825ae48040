using UnityEngine;
using Xunit;
using static MissionScene;

public class AchievementDebugTests : GameTest
{
	static ShipScript Ship(string name, Vector3 position)
	{
		ShipScript ship = Unit<ShipScript>(name, Common.UnitTeamEnum.ENEMY, position, 3f);
		ship.maxSpeed = 0f;
		ship.hp = 10f;
		ship.sideSplashL = Place("SplashL", position, ship.transform).AddComponent<ParticleEmitter>();
		ship.sideSplashR = Place("SplashR", position, ship.transform).AddComponent<ParticleEmitter>();
		ship.surfaceSplash = Place("Surface", position, ship.transform).AddComponent<ParticleSystem>();
		ship.sinkSplash = Place("Sink", position, ship.transform).AddComponent<ParticleSystem>();
		return ship;
	}

	[Fact]
	public void Dbg()
	{
		Start("Title");
		ShipScript a = null, b = null;
		Load(() =>
		{
			PlayerMission(new Vector3(0, 100, 0));
			a = Ship("ShipA", new Vector3(0.3f, 100f, 70f));
			b = Ship("ShipB", new Vector3(0.3f, 100f, 72f));
		});
		Input.SetKey(KeyCode.X, true);
		FrameLoop.RunSeconds(1.5f);
		Input.SetKey(KeyCode.X, false);
		System.Console.WriteLine("A destroyed " + a.IsDestroyed + " 3min " + Common.achievementManager.GetAchievementState("3Min2Ship"));
		Input.SetKey(KeyCode.X, true);
		FrameLoop.RunSeconds(1.5f);
		Input.SetKey(KeyCode.X, false);
		System.Console.WriteLine("B destroyed " + b.IsDestroyed + " 3min " + Common.achievementManager.GetAchievementState("3Min2Ship"));
		int n = 0; Common.achievementManager.StatusGetInt("T_KillShipCnt", ref n);
		System.Console.WriteLine("ships " + n);
	}
}
