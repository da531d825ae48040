using UnityEngine;

/// <summary>
/// Runs in edit mode too, so the object is pinned while editing the scene, not only in play.
/// </summary>
[ExecuteInEditMode]
public class StayPosition : MonoBehaviour 
{
	[HideInInspector]
	Vector3 localPos; // the initial local position of the object

    void Start() 
	{
		// save our initial local position
		localPos = transform.localPosition;
    }


    /// <summary>
    /// Any change made to localPosition before this runs in a frame is undone here.
    /// </summary>
    void Update() 
	{
        // reset our local position to our initial position
        transform.localPosition = localPos;
    }
}
