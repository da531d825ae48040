/*
 * Passes each render of this water tile, with the camera drawing it, to a PlanarReflection and a
 * WaterBase; unassigned ones are looked up on the parent object if there is one, otherwise on this
 * object.
 */
using UnityEngine;

/// <summary>
/// Start and the render callback also run in the editor.
/// </summary>
[ExecuteInEditMode]
public class WaterTile : MonoBehaviour {
		public PlanarReflection reflection;
		public WaterBase waterBase;
		
		public void Start () {
				AcquireComponents();
		}
		
		void AcquireComponents () {
				if (!reflection) {
						if (transform.parent) {
								reflection = transform.parent.GetComponent<PlanarReflection>();
						}
						else {
								reflection = transform.GetComponent<PlanarReflection>();
						}
				}
		
				if (!waterBase) {
						if (transform.parent) {
								waterBase = transform.parent.GetComponent(typeof(WaterBase)) as WaterBase;
						}
						else {
								waterBase = transform.GetComponent(typeof(WaterBase)) as WaterBase;
						}
				}
		}
		
		public void OnWillRenderObject () {
				// Either component may be missing, so each is checked before use.
				if (reflection) {
						reflection.WaterTileBeingRendered (transform, Camera.current);
				}
				if (waterBase) {
						waterBase.WaterTileBeingRendered (transform, Camera.current);
				}
		}
}
