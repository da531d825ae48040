// Stand-in for Unity Standard Assets' water class PlanarReflection, written from the calls in src/WaterTile.cs and WaterScript.cs.
using UnityEngine;

public class PlanarReflection : MonoBehaviour
{
	// Called for each camera about to draw a water tile; nothing is drawn here, so there is no reflection to render.
	public void WaterTileBeingRendered(Transform tr, Camera currentCam)
	{
	}
}
