// The start's scene table, story side: Campaign, MissionSelecter, FreeMission, the M01 briefing, the story mission
// scenes with their cutscene. Only the roots with their scripts, the inspector values and the scene objects those
// values name are written; a mission root is filled while inactive and woken last, as a loaded scene would be.
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterMissions()
	{
		// The three campaign menus share one object; the slot list shows first, the other two wait hidden.
		FrameLoop.Scenes["Campaign"] = () =>
		{
			GameObject root = Root("Campaign", typeof(CampaignScript), typeof(IsContineScript), typeof(DifficulySelectScript));
			foreach (MenuButtonListScript menu in new MenuButtonListScript[] { root.GetComponent<IsContineScript>(), root.GetComponent<DifficulySelectScript>() })
			{
				menu.is_activated = false;
				menu.is_shown = false;
			}
		};
		FrameLoop.Scenes["MissionSelecter"] = () => Root("MissionSelecter", typeof(MissionSelecter));
		FrameLoop.Scenes["FreeMission"] = () => Root("FreeMission", typeof(FreeMissionScript));

		FrameLoop.Scenes["M01_briefing"] = () =>
		{
			NoBriefing briefing = Inactive<NoBriefing>("M01_briefing");
			briefing.nextSceneName = "M01";
			briefing.gameObject.SetActive(true);
		};
		FrameLoop.Scenes["M01"] = () =>
		{
			Unit("Player", null, new Vector3(0, 1000, 0), Common.UnitTeamEnum.FRIEND, true);
			M01_MissionScript mission = Inactive<M01_MissionScript>("M01");
			mission.voiceData = Resources.Load("Mission/M01/VoiceData") as VoiceMessagePool;
			mission.erissScript = Unit("Eriss", mission.transform, new Vector3(40, 1000, -40), Common.UnitTeamEnum.FRIEND, false).GetComponent<FighterScript>();
			mission.groupBeginer = Groups(mission.transform, "Beginer", 2);
			mission.groupEasy = Groups(mission.transform, "Easy", 2);
			mission.groupNoraml = Groups(mission.transform, "Normal", 2);
			mission.groupHard = Groups(mission.transform, "Hard", 2);
			mission.gameObject.SetActive(true);
		};
		// The cutscene root sits in the Event layer: three camera men (the first with its own parent), the enemies
		// it shows, and the lines it speaks (the M01 pool's first three).
		FrameLoop.Scenes["M01_event1"] = () =>
		{
			M01_EventScript cutscene = Inactive<M01_EventScript>("M01_event1", Common.EventLayerID);
			Transform root = cutscene.transform;
			cutscene.voiceData = Resources.Load("Mission/M01/VoiceData") as VoiceMessagePool;
			Transform leader = Child("Leader", root, true).transform;
			Transform target = Child("Target", root, true).transform;
			target.position = new Vector3(0, 0, 3000);
			cutscene.eventCamera1 = CameraMan("EventCamera1", Child("EventCamera1Parent", root, true).transform, target, true);
			cutscene.eventCamera2 = CameraMan("EventCamera2", leader, target, false);
			cutscene.eventCamera3 = CameraMan("EventCamera3", leader, target, false);
			cutscene.enemys = Child("Enemys", root, false);
			cutscene.gameObject.SetActive(true);
		};
		FrameLoop.Scenes["AntiAirScript"] = () => AntiAir().gameObject.SetActive(true);
		FrameLoop.Scenes["AntiGroundScript"] = () =>
		{
			Unit("Player", null, new Vector3(0, 1000, 0), Common.UnitTeamEnum.FRIEND, true);
			AntiGroundScript mission = Inactive<AntiGroundScript>("AntiGroundScript");
			mission.gameObject.SetActive(true);
		};
		FrameLoop.Scenes["AntiSeaScript"] = () =>
		{
			Unit("Player", null, new Vector3(0, 1000, 0), Common.UnitTeamEnum.FRIEND, true);
			AntiSeaScript mission = Inactive<AntiSeaScript>("AntiSeaScript");
			mission.gameObject.SetActive(true);
		};
	}

	// The anti-air mission root, filled but not yet awake: its four formations (empty here) and its reinforcements.
	public static AntiAirScript AntiAir()
	{
		Unit("Player", null, new Vector3(0, 1000, 0), Common.UnitTeamEnum.FRIEND, true);
		AntiAirScript mission = Inactive<AntiAirScript>("AntiAirScript");
		mission.voiceData = Resources.Load("Mission/AntiAir/VoiceData") as VoiceMessagePool;
		mission.waveCenter = Child("WaveCenter", mission.transform, true);
		mission.waveUp = Child("WaveUp", mission.transform, true);
		mission.waveLeft = Child("WaveLeft", mission.transform, true);
		mission.waveRight = Child("WaveRight", mission.transform, true);
		mission.groupBeginer = Groups(mission.transform, "Beginer", 4);
		mission.groupEasy = Groups(mission.transform, "Easy", 4);
		mission.groupNoraml = Groups(mission.transform, "Normal", 4);
		mission.groupHard = Groups(mission.transform, "Hard", 4);
		return mission;
	}

	// A scene root holding T, not yet awake, so its inspector values can be set first.
	public static T Inactive<T>(string name, int layer = 0) where T : Component
	{
		GameObject root = new GameObject(name);
		root.layer = layer;
		root.SetActive(false);
		return root.AddComponent<T>();
	}

	public static GameObject Child(string name, Transform parent, bool active)
	{
		GameObject child = new GameObject(name);
		child.SetActive(active);
		child.transform.parent = parent;
		return child;
	}

	// Reinforcement groups: Group objects that wait inactive until the mission calls Active().
	public static Group[] Groups(Transform parent, string name, int count)
	{
		Group[] groups = new Group[count];
		for (int i = 0; i < count; i++)
		{
			groups[i] = Child("Group" + name + i, parent, false).AddComponent<Group>();
		}
		return groups;
	}

	static EventCameraMan CameraMan(string name, Transform parent, Transform target, bool active)
	{
		EventCameraMan cameraMan = Child(name, parent, active).AddComponent<EventCameraMan>();
		cameraMan.parent = parent;
		cameraMan.target = target;
		cameraMan.sensitivityPosition = 0.1f;
		cameraMan.sensitivityLockPos = 0.5f;
		return cameraMan;
	}

	// A unit of the scene, made from the player-unit prefab (the only unit model written): the copy is taken before it
	// wakes; the player's placeholder keeps its PlayerController and Player tag, any other unit loses them and its HUD
	// and flies by its AI for its team (enemies are targets). Under an inactive parent it wakes with that parent.
	// The player's placeholder is a root of its own, made before the mission root (scene objects wake in the order
	// made), so the unit the mission spawns starts last and stays ScriptFunction.PlayerUnitTrans.
	public static GameObject Unit(string name, Transform parent, Vector3 position, Common.UnitTeamEnum team, bool player)
	{
		GameObject prefab = Resources.Load("PlayerUnit/SAF-22") as GameObject;
		prefab.SetActive(false);
		GameObject unit = Object.Instantiate(prefab, position, Quaternion.identity) as GameObject;
		prefab.SetActive(true);
		unit.name = name;
		if (!player)
		{
			Object.DestroyImmediate(unit.GetComponent<PlayerController>());
			Object.DestroyImmediate(unit.transform.Find("hudPrefab").gameObject);
			unit.tag = "Untagged";
			unit.layer = 0;
		}
		FighterScript fighter = unit.GetComponent<FighterScript>();
		// Each pylon carries its first weapon, as a unit placed in a scene has them chosen in the inspector.
		Weapon[] pylons = unit.GetComponent<FCS>().weapon;
		fighter.selectWeapon = new GameObject[pylons.Length];
		for (int i = 0; i < pylons.Length; i++) fighter.selectWeapon[i] = pylons[i].weaponData[0].name;
		fighter.unitTeam = team;
		fighter.targetFlag = team == Common.UnitTeamEnum.ENEMY;
		unit.transform.parent = parent;
		unit.SetActive(true);
		return unit;
	}
}
