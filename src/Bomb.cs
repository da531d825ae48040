/*
 * Drives a dropped bomb. The Rigidbody stays kinematic until Discharge releases it with the stored
 * initial velocity. FixedUpdate then counts flight time and, after delayTime, calls Homing each
 * physics step. Homing samples a predicted ballistic path from GetParabolaCurve, finds the point
 * nearest TargetPos, pushes the body sideways and vertically toward it, and keeps the nose along
 * the velocity. Stop freezes the body and resets the flight clock, so a later Discharge waits out
 * delayTime again.
 */
using UnityEngine;

public class Bomb : Common
{
    [System.Serializable]
    public class Option {
        public Vector3 _initVelocity;
        public Vector3 _targetPos;
        public bool _isSeekerEnable = true;
    }
	//My Class
    public bool dischargeOnAwake = false;//自機時
    public Option option;
    public float delayTime = 0.5f;
    public float drag = 0.1f;
    public float mobility = 1.0f;//爆弾の制御性能
	private float flightTime = 0;
    private bool _isHoming = true;
    public bool IsHoming { get { return _isHoming; } }//ホーミングか否か
    private bool _isSleeping = true;
    public bool IsSleeping { get { return _isSleeping; } }

    public bool IsSeekerEnable {
        get {
            return option._isSeekerEnable;
        }
        set {
            option._isSeekerEnable = value;
        }
    }
    public Vector3 InitVelocity {
        get
        {
            return option._initVelocity;
        }
        set {
            option._initVelocity = value;
        }
    }
    public Vector3 TargetPos {
        get {
            return option._targetPos;
        }
        set {
            option._targetPos = value;
        }
    }
    /// <summary>
    /// Steering force carried between physics steps. Each Homing call eases it toward the new sign
    /// instead of resetting it, so a change of direction builds up over several steps.
    /// </summary>
    private Vector3 force = Vector3.zero;//ホーミング用
    /// <summary>
    /// The body starts kinematic so it rides with its parent until Discharge. Mass 0.5 is also
    /// passed into the path prediction in Homing.
    /// </summary>
    void Awake()
    {
        if (GetComponent<Rigidbody>() == null)
            gameObject.AddComponent<Rigidbody>();
        GetComponent<Rigidbody>().mass = 0.5f;
        GetComponent<Rigidbody>().useGravity = true;
        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<Rigidbody>().drag = drag;
        GetComponent<Rigidbody>().angularDrag = 2f;
        GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
    }
    void Start()
    {
        if (dischargeOnAwake)
            Discharge();
    }
    public void Discharge()
    {
        transform.parent = GetRootTransform();
        GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<Rigidbody>().velocity = option._initVelocity;
        _isSleeping = false;
        _isHoming = true;
    }
    public void Stop()
    {
        GetComponent<Rigidbody>().isKinematic = true;
		flightTime = 0;
        _isSleeping = true;
        _isHoming = false;
    }
    void FixedUpdate()
    {
        // Physics runs only when event-scene mode and layer agree: objects off EventLayerID
        // outside event scenes, objects on EventLayerID inside them.
        if ((!EventSceneMode && (gameObject.layer != EventLayerID)) || (EventSceneMode && (gameObject.layer == EventLayerID)))
        {
            if (!_isSleeping)
            {
                flightTime += Time.deltaTime;
                // A mobility of 0 turns steering off entirely, leaving a plain ballistic fall.
                if (flightTime > delayTime && mobility != 0f)
                {
                    Homing();
                }
            }
        }
    }
	void Homing () {
        Vector3 vecTmp = transform.position;
        Vector3 curVec = GetComponent<Rigidbody>().velocity;
        Vector3 vecResultPos = Vector3.zero;
        Vector3 preresultPos = Vector3.zero;

        float shortestDistance = float.PositiveInfinity;

        const float buferInterval = 5f;

		const float imaginaryMaxTime = 100f;

        if (!option._isSeekerEnable)
        {
            _isHoming = false;//シーカー解除
        }
        else
        {
            _isHoming = true;
        }
        // Prediction runs only while descending (vertical velocity zero or negative) and with the
        // seeker on. A climbing bomb only gets its nose realigned below.
        if (curVec.y <= 0f && option._isSeekerEnable)
        {
            // Samples t = 0, 5, ..., 95, which is twenty points. The first sample farther from the
            // target than the best so far means preresultPos holds the closest approach, so force
            // is applied once and the loop ends. If distances shrink through all twenty samples,
            // no force is added this step.
            for (float time = 0f; time < imaginaryMaxTime; time += buferInterval)
            {
                vecResultPos = GetParabolaCurve(time, vecTmp, curVec, GetComponent<Rigidbody>().mass, drag);//イマジナリーラインの座標
                float distance = Vector3.Distance(vecResultPos, option._targetPos);
                if (distance > shortestDistance)
                {
                    // diff is measured from the predicted closest point rather than from the bomb,
                    // in the bomb's local axes, so its signs show which side the miss lies on.
                    Vector3 diff = transform.InverseTransformDirection(option._targetPos - preresultPos);//モデル(actual)ローカル基準のVector3を求める
                    if (diff.x > 0) { force.x = Mathf.Lerp(force.x, mobility, FieldScale); } else { force.x = Mathf.Lerp(force.x, -mobility, FieldScale); }
                    // Upward correction is capped at 0.5 whatever mobility is, while downward
                    // correction uses the full -mobility.
                    if (diff.y > 0) { force.y = Mathf.Lerp(force.y, Mathf.Clamp(mobility, 0f, 0.5f), FieldScale); } else { force.y = Mathf.Lerp(force.y, -mobility, FieldScale); }
                    // Worked factor: scaled speed 10 gives 0, 30 gives 0.5, 50 or more gives 1.
                    GetComponent<Rigidbody>().AddRelativeForce(force * Mathf.Clamp01((GetComponent<Rigidbody>().velocity.magnitude * MPStoKPH - 10) / 40));//初速から時間経過で追尾性能を上げる
                    break;
                }
                else
                {
                    shortestDistance = distance;
                    preresultPos = vecResultPos;
                }
            }
        }
        // Skips reorienting while pitch is 80 to 100 degrees, nose nearly straight down, where the
        // look direction is close to the up hint. The up hint moves 1% toward world up each call.
        if (transform.eulerAngles.x < 80 || transform.eulerAngles.x > 100)
            transform.LookAt(vecTmp + curVec.normalized, Vector3.Lerp(transform.up, Vector3.up, 0.01f));
    }
}
