using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// AIウェポイントの制御
/// </summary>
public class WayPointsManager : MonoBehaviour {
	/// <summary>
	/// 全ウェイポイントデータを格納するリスト
	/// </summary>
	public List<WayPointData> wayPointsDataList;
	

    /// <summary>
    /// スプライン曲線の表示モード
    /// </summary>
    public ViewModeEnum viewMode;
    public enum ViewModeEnum {
        ONEWAY,
        LOOP,
        DISABLE,
    }

	/// <summary>
	/// ウェイポイントの制御変数
	/// </summary>
	[System.Serializable]
	public class WayPointData {
		/// <summary>
		/// ウェイポイントオブジェクト
		/// </summary>
		public Transform wayPoint;
		/// <summary>
		/// 出力ベクトルの長さ
		/// </summary>
		public float vectorOutLength = 500f;
		/// <summary>
		/// ベクトルの入力の長さ
		/// </summary>
		public float vectorInLength = 500f;
	}

	/// <summary>
	/// ウェイポイントオブジェクトをシーン上に追加
	/// </summary>
	public void AddWayPoint(){
		// The new point copies the last point's position and rotation, or this object's when the
		// list is empty, so it starts on the path's end.
#if UNITY_EDITOR
		GameObject pointObject = Instantiate (UnityEditor.AssetDatabase.LoadAssetAtPath ("Assets/AssistWindow/WayPointsGizmos/point.prefab", typeof(GameObject))) as GameObject;
#else
		GameObject pointObject = Instantiate (Resources.Load ("Assets/AssistWindow/WayPointsGizmos/point.prefab", typeof(GameObject))) as GameObject;
#endif
		pointObject.transform.parent = this.transform;
		Transform fromPoint = wayPointsDataList.Count == 0 ? this.transform : wayPointsDataList [wayPointsDataList.Count - 1].wayPoint;
		pointObject.transform.position = fromPoint.position;
		pointObject.transform.eulerAngles = fromPoint.eulerAngles;
		WayPointData wayPointData= new WayPointData ();
		wayPointData.wayPoint = pointObject.transform;
		wayPointData.vectorOutLength = 500f;
		wayPointData.vectorInLength = 500f;
		wayPointsDataList.Add (wayPointData);
		// Named after its list index, so with two points already listed the new one is "point2".
		pointObject.name = "point"+(wayPointsDataList.Count - 1);
	}
	/// <summary>
	/// ウェイポイントオブジェクトをリストに登録する
	/// </summary>
	public void RegisterWayPoints(){
		// Entries are appended without clearing, so calling this twice lists each child twice.
		WayPoint[] wayPoints = GetComponentsInChildren<WayPoint>();
		foreach (WayPoint wayPoint in wayPoints) {
			WayPointData wayPointData= new WayPointData ();
			wayPointData.wayPoint = wayPoint.transform;
			wayPointData.vectorOutLength = 500f;
			wayPointData.vectorInLength = 500f;
			wayPointsDataList.Add (wayPointData);
			wayPoint.name = "point"+(wayPointsDataList.Count - 1);
		}
	}

    /// <summary>
    /// ウェイポイントからスプライン曲線のポイントを取得する
    /// </summary>
    /// <returns>スプライン曲線のポイント</returns>
    public Vector3[] GetSplineCurvePoints() {
        if (wayPointsDataList == null) {
            return new Vector3[0];
        } else if (wayPointsDataList.Count == 0) {
            return new Vector3[0];
        }
        // Returned unchanged when viewMode is DISABLE, so nothing is drawn.
        Vector3[] results = new Vector3[0];
        WayPointData[] newWayPointDataList = wayPointsDataList.ToArray();
        if (viewMode == ViewModeEnum.ONEWAY) {     //一方向
            // Twenty samples per segment between neighbours; four points give 3 * 20 = 60 samples,
            // and one point gives an empty array.
            results = new Vector3[(newWayPointDataList.Length - 1) * 20];
            for (int i = 0; i < newWayPointDataList.Length - 1; ++i) {
                for (int j = 0; j < 20; ++j) {
                    // Sampling t from 0 to 0.95 never reaches t = 1, so a segment's end point
                    // comes from the next segment's first sample.
                    results[i * 20 + j] = Common.GetPositionSplineCurve(j / 20.0f,
                        newWayPointDataList[i].wayPoint.position,
                        newWayPointDataList[i + 1].wayPoint.position,
                        newWayPointDataList[i].wayPoint.forward * newWayPointDataList[i].vectorOutLength,
                        newWayPointDataList[i+1].wayPoint.forward * newWayPointDataList[i+1].vectorInLength);
                }
            }
        }
        if (viewMode == ViewModeEnum.LOOP) {     //ループ
            // One more segment than ONEWAY, closing from the last point back to the first; four
            // points give 80 samples.
            results = new Vector3[(newWayPointDataList.Length) * 20];
            for (int i = 0; i < newWayPointDataList.Length - 1; ++i) {
                for (int j = 0; j < 20; ++j) {
                    results[i * 20 + j] = Common.GetPositionSplineCurve(j / 20.0f,
                        newWayPointDataList[i].wayPoint.position,
                        newWayPointDataList[i + 1].wayPoint.position,
                        newWayPointDataList[i].wayPoint.forward * newWayPointDataList[i].vectorOutLength,
                        newWayPointDataList[i + 1].wayPoint.forward * newWayPointDataList[i + 1].vectorInLength);
                }
            }
            // The closing segment fills the last 20 slots, leaving the last point with its out
            // length and the first with its in length.
            for (int j = 0; j < 20; ++j) {
                results[(newWayPointDataList.Length - 1) * 20 + j] = Common.GetPositionSplineCurve(j / 20.0f,
                        newWayPointDataList[newWayPointDataList.Length - 1].wayPoint.position,
                        newWayPointDataList[0].wayPoint.position,
                        newWayPointDataList[newWayPointDataList.Length - 1].wayPoint.forward * newWayPointDataList[newWayPointDataList.Length - 1].vectorOutLength,
                        newWayPointDataList[0].wayPoint.forward * newWayPointDataList[0].vectorInLength);
            }
        }
        return results;
    }

    private void OnDrawGizmos() {
        Vector3[] wayPointPos = GetSplineCurvePoints();
        if (wayPointPos == null) {
            return;
        }
        Gizmos.color = Color.red;
        // Consecutive samples are joined with straight lines, so fewer samples per segment make a
        // coarser curve.
        for (int i = 0; i < wayPointPos.Length - 1; ++i) {
            Gizmos.DrawLine(wayPointPos[i], wayPointPos[i + 1]);
        }
    }
}
