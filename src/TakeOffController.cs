/*
 * Launches a group of planes once the player has been nearby late enough: when more than
 * detectionTime seconds have passed and the player is within a tenth of detectionDistance, Update
 * starts one staggered TakeOff coroutine per plane and sets a flag so this happens only once. Each
 * coroutine pushes its plane forward briefly, then steers and flies it through targetPosList in
 * order, and finally sets its AirPlane state to taxiing. Start needs a PlayerController in the
 * scene.
 */
using UnityEngine;
using System.Collections;

public class TakeOffController : MonoBehaviour {
	
	public FighterScript[] planes;
	public Transform[] targetPosList;
	public float detectionTime = 120f;
	public float detectionDistance = 8000f;
	public float takeOffInterval = 1f;
	float progressTime;
	bool isLTakeOff;
	Transform player;
	Transform myTransform;
	
	// Use this for initialization
	void Start () {
	
		myTransform = transform;
		player = FindObjectOfType<PlayerController>().transform;
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (player == null || isLTakeOff) {
			return;
		}
		progressTime += Time.deltaTime;
		float dis = Vector3.Distance(player.position, myTransform.position);
		// progressTime counts from the start regardless of distance, so with the defaults more
		// than 120 seconds must pass and the player must be within 800 units.
		if (dis < detectionDistance * 0.1f && progressTime > detectionTime) {
			float waitTime = 0;
			foreach(var plane in planes) {
				// The delays accumulate, so with an interval of 1 the planes wait 1, 2, 3 seconds
				// and so on.
				waitTime += takeOffInterval;
				StartCoroutine(TakeOff(plane, waitTime));
			}
			isLTakeOff = true;
		}
		
	}
	
	IEnumerator TakeOff(FighterScript plane, float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		float loopTime = 0;
		while(loopTime < 1) {
			// For about one second the plane moves 2 units per second along this controller's
			// forward vector, interpreted in the plane's local space.
			plane.transform.Translate(transform.forward * Time.deltaTime * 2f,Space.Self);
			yield return new WaitForFixedUpdate();
			loopTime += Time.deltaTime;
		}
		for(int i=0; i<targetPosList.Length; i++) {
			// The sign of the target's local x chooses the turn direction about the plane's y
			// axis.
			float direction = Mathf.Sign(plane.transform.InverseTransformPoint(targetPosList[i].position).x);
			float rotSpeed = 60f;
			float newAngle = Mathf.Abs(Vector3.Angle(plane.transform.forward, targetPosList[i].position - plane.transform.position));
			float angle;
			// Turning stops on the first step where the angle to the target no longer shrinks,
			// leaving the plane roughly facing it, possibly one step past.
			do{
				angle = newAngle;
				plane.transform.Rotate(0,rotSpeed * direction * Time.deltaTime, 0, Space.Self);
				yield return new WaitForFixedUpdate();
				loopTime += Time.deltaTime;
				newAngle = Mathf.Abs(Vector3.Angle(plane.transform.forward, targetPosList[i].position - plane.transform.position));
			} while(angle > newAngle);
			float moveSpeed = 8f;
			// The heading is fixed at the start of each leg, and the plane moves at 8 units per
			// second until its distance stops decreasing, just past the target.
			var moveVec = (targetPosList[i].position - plane.transform.position).normalized;
			var newDistance = Vector3.Distance(plane.transform.position,targetPosList[i].position);
			float oldDistance;
			do{
				oldDistance = newDistance;
				plane.transform.Translate(moveVec * moveSpeed * Time.deltaTime, Space.World);
				yield return new WaitForFixedUpdate();
				loopTime += Time.deltaTime;
				newDistance = Vector3.Distance(plane.transform.position,targetPosList[i].position);
			}while(oldDistance > newDistance);
		}
		// Each plane must carry an AirPlane component.
		plane.GetComponent<AirPlane>().flightStates = Common.FlightStatesEnum.Taxiing;
	}
}
