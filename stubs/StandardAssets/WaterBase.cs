// Stand-in for Unity Standard Assets' water class WaterBase, written from the calls in src/WaterTile.cs and WaterScript.cs.
using UnityEngine;

public class WaterBase : MonoBehaviour
{
	// Called for each camera about to draw a water tile; nothing is drawn here, so there are no water settings to apply.
	public void WaterTileBeingRendered(Transform tr, Camera currentCam)
	{
	}
}
