// The start's scene table, arcade side: the arcade briefing, the hangar, the two arcade mission scenes, their result
// overlays and the no-briefing scenes that lead back to the hangar. Only the roots with their scripts and inspector
// values are written; the waves' enemy groups, terrain and art are not.
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterArcade()
	{
		FrameLoop.Scenes["Arcade_briefing"] = () => ArcadeScene("Arcade_briefing", root =>
		{
			root.AddComponent<ArcadeBriefingMenu>();
			root.AddComponent<ArcadeBriefingScript>().nextSceneName = "Arcade";
		});
		FrameLoop.Scenes["Hanger"] = () =>
		{
			// HangerScript looks the camera up by name in its Awake and moves the camera's parent.
			GameObject cameraParent = new GameObject("HangerCameraParent");
			GameObject camera = new GameObject("HangerCamera");
			camera.AddComponent<Camera>();
			camera.transform.parent = cameraParent.transform;
			Root("Hanger", typeof(HangerScript));
		};
		// The loop groups are empty and inactive: the random picks take wavesLoop[0..4], the ace waves wavesLoop[5];
		// the anti-ship run draws four different groups a cycle from groupLoop5/6/7.
		FrameLoop.Scenes["Arcade"] = () =>
		{
			ArcadeMissionArea();
			ArcadeScene("Arcade", root =>
			{
				ArcadeMissionScript script = root.AddComponent<ArcadeMissionScript>();
				script.waves = new Group[0];
				script.wavesLoop = Groups(root.transform, "Loop", 6);
				root.AddComponent<ArcadeUI>();
			});
		};
		FrameLoop.Scenes["ArcadeAll"] = () =>
		{
			ArcadeMissionArea();
			ArcadeScene("ArcadeAll", root =>
			{
				ArcadeAllMissionScript script = root.AddComponent<ArcadeAllMissionScript>();
				script.waves = new Group[0];
				script.groupLoop5 = Groups(root.transform, "Loop5", 4);
				script.groupLoop6 = Groups(root.transform, "Loop6", 4);
				script.groupLoop7 = Groups(root.transform, "Loop7", 4);
				script.groupLoopAir = Groups(root.transform, "LoopAir", 1)[0];
				script.groupLoopShipL = Groups(root.transform, "LoopShipL", 1)[0];
				script.groupLoopShipS = Groups(root.transform, "LoopShipS", 1)[0];
				script.groupFriendAdd = Groups(root.transform, "FriendAdd", 1)[0];
				root.AddComponent<ArcadeUI>();
			});
		};
		FrameLoop.Scenes["ArcadeResult"] = () => ArcadeResultScene("ArcadeResult", "Arcade", "ArcadeNoBriefing");
		FrameLoop.Scenes["ArcadeAllResult"] = () => ArcadeResultScene("ArcadeAllResult", "ArcadeAll", "ArcadeAllNoBriefing");
		FrameLoop.Scenes["ArcadeNoBriefing"] = () => ArcadeScene("ArcadeNoBriefing", root => root.AddComponent<NoBriefing>().nextSceneName = "Arcade");
		FrameLoop.Scenes["ArcadeAllNoBriefing"] = () => ArcadeScene("ArcadeAllNoBriefing", root => root.AddComponent<NoBriefing>().nextSceneName = "ArcadeAll");
	}

	static GameObject ArcadeScene(string name, System.Action<GameObject> build)
	{
		GameObject root = new GameObject(name);
		build(root);
		return root;
	}

	static void ArcadeResultScene(string name, string retryScene, string noBriefingRetryScene)
	{
		ArcadeScene(name, root =>
		{
			ArcadeResultScript script = root.AddComponent<ArcadeResultScript>();
			script.retryScene = retryScene;
			script.noBriefingRetryScene = noBriefingRetryScene;
		});
	}

	// The arcade area: a box of 200 km by 200 km (field scale 0.1) from the sea up to 9.5 km, around the player's
	// placeholder at 9 km, which the spawned unit takes the place of (as in the mission scenes). The SAF-22 cannot
	// stay above its 10 km ceiling (AirPlane.limitAltitude), so the top lies under it, where a climb can leave the area.
	static void ArcadeMissionArea()
	{
		GameObject area = new GameObject("MissionArea");
		area.transform.position = new Vector3(0f, 475f, 0f);
		area.transform.localScale = new Vector3(20000f, 950f, 20000f);
		Unit("Player", null, new Vector3(0, 900, 0), Common.UnitTeamEnum.FRIEND, true);
	}
}
