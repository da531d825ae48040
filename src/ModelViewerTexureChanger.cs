/*
 * Lets a user tune shader properties of configured materials at runtime through an immediate-mode
 * GUI, reload their textures from the streaming assets folder, and export the current values to a
 * CSV file. Awake copies each MaterialInfo's listed color and float properties from its material
 * into two dictionaries. OnGUI draws controls from those dictionaries for the entry chosen by
 * mInfoIndex, and when a value moves, ChangePropParm pushes that entry's values onto matching
 * child renderer materials. Materials are matched by name once the " (Instance)" suffix is
 * removed, and ExportMatData writes out the same dictionaries, so it saves whatever was last
 * edited.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;

public class ModelViewerTexureChanger : MonoBehaviour {

	public List<MaterialInfo> materialInfoList;
	public int mInfoIndex;

	void Awake()
	{

		// A property name must not appear in both propSliderList and propFloatList, or twice in
		// one list, because both lists add into propParmTable and Dictionary.Add throws on a
		// duplicate key.
		foreach (var info in materialInfoList) {
			info.propColorTable = new Dictionary<string, Color>();
			info.propParmTable = new Dictionary<string, float>();
			for (int i = 0; i < info.propColorList.Count; i++) {
				info.propColorTable.Add(info.propColorList[i],info.material.GetColor(info.propColorList[i]));
			}
			for (int i = 0; i < info.propSliderList.Count; i++) {
				info.propParmTable.Add(info.propSliderList[i],info.material.GetFloat(info.propSliderList[i]));
			}
			for (int i = 0; i < info.propFloatList.Count; i++) {
				info.propParmTable.Add(info.propFloatList[i],info.material.GetFloat(info.propFloatList[i]));
			}
		}

	}

	/// <summary>
	/// For each child renderer material whose name matches a MaterialInfo, this takes the name of
	/// the texture currently set on each listed property and searches StreamingAssets/Texture for a
	/// file with that base name. It loads the file with WWW, waiting on one download at a time. A
	/// successful load is set on both the instance and the shared material in the same slot, and
	/// properties with no texture or no matching file are skipped.
	/// </summary>
	IEnumerator ChangeTexure()
	{
		string directory = Application.streamingAssetsPath + "/Texture";
		foreach (var renderer in GetComponentsInChildren<Renderer>()) {
			for ( int i = 0; i < renderer.materials.Length; i++) {
				foreach (var mInfo in materialInfoList) {
					// Renderer.materials returns clones named with a " (Instance)" suffix, so the
					// suffix is stripped before comparing with the configured material's name.
					if (mInfo.material.name != renderer.materials[i].name.Replace(" (Instance)" , string.Empty)) {
						continue;
					}
					foreach (var propTexNmae in mInfo.proptextureList) {
						Texture tex = renderer.materials[i].GetTexture(propTexNmae);
						if (tex == null) {
							continue;
						}
	
						string texNmae = tex.name;
						string path = GetTexturePathInStreemingAsset(directory, texNmae);
						if (path == string.Empty) {
							continue;
						}
						WWW www = new WWW("file:///" + path);
						yield return www;
						if (string.IsNullOrEmpty(www.error) && www.texture != null) {
							renderer.materials[i].SetTexture(propTexNmae,www.texture);
							renderer.sharedMaterials[i].SetTexture(propTexNmae,www.texture);
						}
						www.Dispose();
					}
				}
			}

		}

	}

	/// <summary>
	/// This is a depth-first search: it checks the files in a directory first, then recurses into
	/// subdirectories, and returns the first full path whose name without extension equals texName
	/// exactly, or string.Empty if none matches. For example, "Body" matches Body.png but not
	/// Body.psd or body.png.
	/// </summary>
	string  GetTexturePathInStreemingAsset(string directory, string texName)
	{
		string path = string.Empty;
	
		DirectoryInfo Dir = new DirectoryInfo(directory);
		
		foreach ( FileInfo Files in Dir.GetFiles()) {
			// The extension test uses ToUpper, so .psd files are skipped in any letter case.
			if (Path.GetExtension(Files.FullName).ToUpper() == ".PSD") {
				continue;
			}
			if (Path.GetFileNameWithoutExtension(Files.FullName) == texName) {
				return Files.FullName;
			}
		}
		
		foreach (DirectoryInfo SubDir in Dir.GetDirectories()) {
			path = GetTexturePathInStreemingAsset(SubDir.FullName, texName);
			if (path != string.Empty) {
				return path;
			}
		}
		return string.Empty;
		
	}

	void OnGUI()
	{
		bool isChanged = false;
		float sliderParm = 0;
		Color sliderColor = Color.clear;

		int fontSize = 15;
		int mBarWidth = 150;
		GUI.skin.label.fontSize = fontSize;
		GUI.skin.button.fontSize = fontSize;
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		GUI.skin.button.alignment = TextAnchor.MiddleCenter;
		GUILayout.BeginHorizontal();
		// Pushes the panel against the right edge, leaving room for two bar widths plus a 50 pixel
		// margin.
		GUILayout.Space(Screen.width - mBarWidth*2 - 50);
		// materialInfoList must be non-empty and mInfoIndex must be a valid index. Because info is
		// read before the toolbar can change the index, a tab switch shows the new entry's
		// controls on the next OnGUI call.
		MaterialInfo info = materialInfoList[mInfoIndex];
		GUILayout.BeginVertical();
		mInfoIndex = GUILayout.Toolbar(mInfoIndex, materialInfoList.Select(i=>i.material.name).ToArray(),GUILayout.Width(mBarWidth*2));
		GUILayout.BeginHorizontal();
		if (GUILayout.Button("ChangeTexure",GUILayout.Width(mBarWidth))) {
			StartCoroutine(ChangeTexure());
		}
		if (GUILayout.Button("Export MatData",GUILayout.Width(mBarWidth))) {
			ExportMatData();
		}
		GUILayout.EndHorizontal();
		GUILayout.Space(10);
		// The background box is 24 pixels tall per property row plus one extra row, so 2 colors
		// and 3 floats give 24 * 6 = 144.
		GUI.Box(new Rect(Screen.width - mBarWidth * 2 - 90, 60, mBarWidth*2+80,24 * (info.propColorTable.Keys.Count + info.propParmTable.Keys.Count + 1)),string.Empty);
		foreach (var name in info.propColorList) {
			GUILayout.BeginHorizontal();
			GUILayout.Label(name,GUILayout.Width(mBarWidth));
			// Only the red channel is read from the slider.
			sliderColor.r = GUILayout.HorizontalSlider(info.propColorTable[name].r, 0, 1, GUILayout.Width(mBarWidth));
			GUILayout.EndHorizontal();
			if (sliderColor.r != info.propColorTable[name].r) {
				// The single slider value becomes r, g and b, with alpha set to 1, so colors are
				// edited as grays; a slider value of 0.4 gives (0.4, 0.4, 0.4, 1).
				info.propColorTable[name] = new Color(sliderColor.r,sliderColor.r,sliderColor.r,1);
				isChanged = true;
			}
		}
		foreach (var name in info.propSliderList) {
			GUILayout.BeginHorizontal();
			GUILayout.Label(name,GUILayout.Width(mBarWidth));
			sliderParm = GUILayout.HorizontalSlider(info.propParmTable[name], 0, 1, GUILayout.Width(mBarWidth));
			GUILayout.EndHorizontal();
			if (sliderParm != info.propParmTable[name]) {
				info.propParmTable[name] = sliderParm;
				isChanged = true;
			}
		}
		foreach (var name in info.propFloatList) {
			GUILayout.BeginHorizontal();
			GUILayout.Label(name,GUILayout.Width(mBarWidth));
			string input = GUILayout.TextField(info.propParmTable[name].ToString(), GUILayout.Width(mBarWidth));
			// An empty field counts as 0, and text that fails to parse keeps the stored value, so
			// the property is left unchanged.
			if (!float.TryParse(string.IsNullOrEmpty(input) ? "0":input, out sliderParm)) {
				sliderParm = info.propParmTable[name];
			}
			GUILayout.EndHorizontal();
			if (sliderParm != info.propParmTable[name]) {
				info.propParmTable[name] = sliderParm;
				isChanged = true;
			}
		}
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();

		// Materials are only rewritten on calls where some control actually changed.
		if (isChanged) {
			ChangePropParm();
		}
	}

	/// <summary>
	/// Writes every color and float in the current entry's tables, not just the one that changed,
	/// to the configured material itself and to the instance and shared materials of matching child
	/// renderer slots.
	/// </summary>
	void ChangePropParm()
	{
		MaterialInfo info = materialInfoList[mInfoIndex];
		foreach (var renderer in GetComponentsInChildren<Renderer>()) {
			for ( int i = 0; i < renderer.materials.Length; i++) {
				if (info.material.name != renderer.materials[i].name.Replace(" (Instance)" , string.Empty)) {
					continue;
				}
				for (int j = 0; j < info.propColorList.Count; j++) {
					info.material.SetColor(info.propColorList[j],info.propColorTable[info.propColorList[j]]);
					renderer.materials[i].SetColor(info.propColorList[j],info.propColorTable[info.propColorList[j]]);
					renderer.sharedMaterials[i].SetColor(info.propColorList[j],info.propColorTable[info.propColorList[j]]);
				}
				for (int j = 0; j < info.propSliderList.Count; j++) {
					info.material.SetFloat(info.propSliderList[j],info.propParmTable[info.propSliderList[j]]);
					renderer.materials[i].SetFloat(info.propSliderList[j],info.propParmTable[info.propSliderList[j]]);
					renderer.sharedMaterials[i].SetFloat(info.propSliderList[j],info.propParmTable[info.propSliderList[j]]);
				}
				for (int j = 0; j < info.propFloatList.Count; j++) {
					info.material.SetFloat(info.propFloatList[j],info.propParmTable[info.propFloatList[j]]);
					renderer.materials[i].SetFloat(info.propFloatList[j],info.propParmTable[info.propFloatList[j]]);
					renderer.sharedMaterials[i].SetFloat(info.propFloatList[j],info.propParmTable[info.propFloatList[j]]);
				}

			}
			
		}
	}
	
	/// <summary>
	/// Writes one CSV line per table entry, as name,r,g,b,a for colors and name,value for floats,
	/// to StreamingAssets/MatData/&lt;material name&gt;_matdata.csv. It creates the folder if
	/// needed and overwrites any existing file.
	/// </summary>
	void ExportMatData()
	{
		MaterialInfo info = materialInfoList[mInfoIndex];
		string path = Application.streamingAssetsPath + "/MatData";
		if (!Directory.Exists(path)) {
			Directory.CreateDirectory(path);
		}
		StreamWriter sw = new StreamWriter(path+"/"+info.material.name + "_matdata.csv");
		foreach (var propColor in info.propColorTable) {
			sw.WriteLine(propColor.Key + "," + propColor.Value.r + "," + propColor.Value.g + "," + propColor.Value.b
			             +"," +propColor.Value.a);
		}
		foreach (var propParm in info.propParmTable) {
			sw.WriteLine(propParm.Key + "," + propParm.Value.ToString());
		}
		sw.Close();
	}

	/// <summary>
	/// Unity serializes the lists from the inspector but not the dictionaries, which stay empty
	/// until Awake fills them.
	/// </summary>
	[System.Serializable]
	public class MaterialInfo
	{
		public Material material;
		public List<string> proptextureList;
		public List<string> propColorList;
		public List<string> propSliderList;
		public List<string> propFloatList;

		public Dictionary<string, Color> propColorTable;
		/// <summary>
		/// Keyed by property name, this table holds both the slider properties and the text-field
		/// float properties.
		/// </summary>
		public Dictionary<string, float> propParmTable;
	}

}
