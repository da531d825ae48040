/*
 * Marker component that RegisterWayPoints finds among children to list waypoints.
 */
using UnityEngine;

public class WayPoint : MonoBehaviour {
	
}
