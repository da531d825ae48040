// Stand-in for Unity's Camera, written from the scripts' calls: holds its values and projects points in perspective from its transform, field of view and the screen size.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float orthographicSize = 5f;
		public int cullingMask = -1;
		public float depth;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		// The first enabled camera tagged "MainCamera" among the active objects.
		public static Camera main
		{
			get
			{
				foreach (Camera camera in Object.FindObjectsOfType<Camera>()) {
					if (camera.enabled && camera.gameObject.tag == "MainCamera")
						return camera;
				}
				return null;
			}
		}

		// The camera that is rendering now; nothing renders here, so it stays null.
		public static Camera current { get; }

		// The camera's area on the screen in pixels.
		Rect PixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}

		// x, y in pixels from the bottom left of the screen, z the distance in front of the camera along its forward axis.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Rect pixels = PixelRect;
			float tanHalf = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float aspect = pixels.width / pixels.height;
			float ndcX = local.x / (local.z * tanHalf * aspect);
			float ndcY = local.y / (local.z * tanHalf);
			return new Vector3(pixels.x + (ndcX + 1f) * 0.5f * pixels.width, pixels.y + (ndcY + 1f) * 0.5f * pixels.height, local.z);
		}

		// The inverse of WorldToScreenPoint: the point at depth z in front of the camera under the screen point x, y.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect pixels = PixelRect;
			float tanHalf = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float aspect = pixels.width / pixels.height;
			float ndcX = (position.x - pixels.x) / pixels.width * 2f - 1f;
			float ndcY = (position.y - pixels.y) / pixels.height * 2f - 1f;
			Vector3 local = new Vector3(ndcX * tanHalf * aspect * position.z, ndcY * tanHalf * position.z, position.z);
			return transform.position + transform.rotation * local;
		}
	}
}
