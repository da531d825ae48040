/*
 * Parses a text asset into an array of mission entries in two passes over its lines. The first
 * pass takes the number after the last line containing MISSION as the array length. The second
 * pass fills the entries, using the current MISSION number minus 1 as the index. An EXPLANATION
 * line switches into a mode that copies raw lines into the explanation until the next MISSION
 * line.
 */
using UnityEngine;

public class MissionListScript : MonoBehaviour {

	//スクリプトは各ミッション情報を保持してます
	public TextAsset MissionData;

	[System.Serializable]
	public class List
	{
		public string missionName;
		public string sceneName;
		[HideInInspector]
		public string explanation;
		public Texture image;
	}

	public List[] missionList;
	
	MissionDataType dataType;

	int missionNumber = 0;

	enum MissionDataType {Normal, Explanation};

	public void LoadMissionData(){
		
		dataType = MissionDataType.Normal;

		string[] textLine = MissionData.text.Split("\n"[0]);
		
		//取り込みテキストを一旦走査してミッション数をカウント
		foreach(string s in textLine) {
			string s2 = s.Replace("\t",string.Empty);
			if(s2.IndexOf("MISSION") != -1){
				s2 = s2.Replace("MISSION",string.Empty);
				s2 = s2.Trim(new char[]{' '});
				// Only the last MISSION number survives this pass. For example, MISSION 1 through
				// MISSION 3 gives three entries at indices 0 to 2.
				missionNumber = System.Convert.ToInt32(s2);
			}
		}

		missionList = new List[missionNumber];

		for(int i=0 ; i<missionList.Length ; i++){
			missionList[i] = new List();
		}

		//ミッション数がわかったので再度取り込み、ミッションデータに書き出し
		foreach(string s in textLine) {
			
			string s2 = s;
			s2 = s2.Replace ("\t",string.Empty);

			//データタイプによって状態遷移
			if(dataType == MissionDataType.Explanation){
				if(s2.IndexOf("MISSION") != -1){	//exollanation末尾に到達
					dataType = MissionDataType.Normal;
				}else{
					// Appends the original line with its tabs, not the tab-stripped copy.
					missionList[missionNumber-1].explanation += s;
					missionList[missionNumber-1].explanation += "\n";
				}
			}
			if(dataType == MissionDataType.Normal){
				
				if(s2.IndexOf("MISSION") != -1){
					s2 = s2.Replace("MISSION",string.Empty);
					s2 = s2.Trim(new char[]{' '});
					missionNumber = System.Convert.ToInt32(s2);
				}
				
				if(s2.IndexOf("TITLE") != -1){
					// The value is everything after the first comma, with spaces trimmed.
					s2 = s2.Substring(s2.IndexOf(",")+1);
					s2 = s2.Trim(new char[]{' '});
					missionList[missionNumber-1].missionName = s2;
				}
				
				if(s2.IndexOf("SCENE") != -1){
					s2 = s2.Substring(s2.IndexOf(",")+1);
					s2 = s2.Trim(new char[]{' '});
					missionList[missionNumber-1].sceneName = s2;
				}
				if(s2.IndexOf("IMAGE") != -1){
					s2 = s2.Substring(s2.IndexOf(",")+1);
					// Every space and double quote is removed from the path before it is loaded
					// from Resources as a Texture.
					s2 = s2.Replace (" ",string.Empty);
					s2 = s2.Replace ("\"",string.Empty);
					missionList[missionNumber-1].image =  Resources.Load(s2,typeof(Texture)) as Texture;
				}
				if(s2.IndexOf("EXPLANATION") != -1){
					dataType = MissionDataType.Explanation;
					missionList[missionNumber-1].explanation = string.Empty;
				}
			}
		}
	}
}
