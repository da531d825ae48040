/*
 * Holds corner transforms and sets a translucent green gizmo color when selected in the editor.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomBuilder : MonoBehaviour {
    public List<Transform> cornerList = new List<Transform>();



    private void OnDrawGizmosSelected() {
        Gizmos.color = new Color(0, 1, 0, 0.5f);
        for (int i= 0;i< cornerList.Count;i++) {
        }
    }
}
