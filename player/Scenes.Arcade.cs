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
		FrameLoop.Scenes["Arcade"] = () =>
		{
			ArcadeMissionArea();
			ArcadeScene("Arcade", root =>
			{
				ArcadeMissionScript script = root.AddComponent<ArcadeMissionScript>();
				script.waves = new Group[0];
				script.wavesLoop = new Group[0];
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
				script.groupLoop5 = new Group[0];
				script.groupLoop6 = new Group[0];
				script.groupLoop7 = new Group[0];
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

	// The arcade area: a box of 200 km by 20 km by 200 km (field scale 0.1) around the start.
	static void ArcadeMissionArea()
	{
		new GameObject("MissionArea").transform.localScale = new Vector3(20000f, 2000f, 20000f);
	}
}
