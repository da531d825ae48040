/*
 * Each physics step eases this camera toward a point length units behind parent on the side facing
 * away from target, raised by height. It also eases the look point from straight ahead toward
 * target. A sensitivity of 0 holds still and 1 snaps.
 */
using UnityEngine;

public class EventCameraMan : MonoBehaviour
{
    public Transform parent;
    public Transform target;
    [Range (0,1)]
    public float sensitivityPosition;
    [Range (0,1)]
    public float sensitivityLockPos;
    public float length = 5f;
    public float height = 2f;

    void Start ()
    {
    }

    void FixedUpdate ()
    {
        Vector3 pPos = parent.transform.position;
        Vector3 tPos = target.transform.position;

        transform.position = Vector3.Lerp (transform.position,
            pPos - (tPos - pPos).normalized * length + Vector3.up * height,
            sensitivityPosition
        );  

        transform.LookAt (
            Vector3.Lerp (pPos + transform.forward * Vector3.Distance (pPos, tPos),
            tPos,
            sensitivityLockPos
        )
        );
    }
}
