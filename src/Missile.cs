/*
 * Flies a powered guided missile. Discharge releases the kinematic Rigidbody with the initial
 * velocity. Each physics step, FixedUpdate then applies forward thrust until boostTime and, after
 * delayTime, calls Homing to turn toward TargetPos. Homing keeps a turn rate and axis between
 * steps, rotates the transform by them and bends the velocity onto the new nose direction. Turning
 * off the seeker freezes the axis and lets the rate decay.
 */
using UnityEngine;

public class Missile : Common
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
    public float acceleration = 10f;
    public float boostTime = 3f;
    public float mobility = 1.0f;//ミサイルの制御性能
    [Range(0f, 1f)]
    public float responsibility = 0.2f;//ミサイルの応答性
    private bool _isHoming = true;
    public bool IsHoming { get { return _isHoming; } }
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
    /// Stop resets flightTime but Discharge does not, so the delay and boost timing restart only
    /// after a Stop.
    /// </summary>
    private float flightTime = 0;
    private float anglerVelocity = 0;
    private Vector3 vectorTorque = Vector3.zero;  //回転の向き決定
    void Awake()
    {
        if (GetComponent<Rigidbody>() == null)
            gameObject.AddComponent<Rigidbody>();
        GetComponent<Rigidbody>().useGravity = true;
        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<Rigidbody>().drag = 0.02f;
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
        GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<Rigidbody>().velocity = option._initVelocity;
        vectorTorque = Vector3.zero;
        anglerVelocity = 0f;
        _isSleeping = false;
        _isHoming = true;
    }
    public void Stop()
    {
        GetComponent<Rigidbody>().isKinematic = true;
		flightTime = 0;
        vectorTorque = Vector3.zero;
        anglerVelocity = 0;
        _isSleeping = true;
        _isHoming = false;
    }
    void FixedUpdate()
    {
        if ((!EventSceneMode && (gameObject.layer != EventLayerID)) || (EventSceneMode && (gameObject.layer == EventLayerID)))
        {
            if (!_isSleeping)
            {
                flightTime += Time.deltaTime;
                // Boost and homing overlap whenever delayTime is below boostTime, as with the
                // defaults 0.5 and 3.
                if (flightTime < boostTime)
                {
                    Boost();
                }
                if (flightTime > delayTime)
                {
                    Homing();
                }
                if (!IsSeekerEnable)
                {
                    // With the seeker off, Homing keeps the last axis, so this 1% per step decay
                    // is what gradually ends the turn.
                    anglerVelocity = Mathf.Lerp(anglerVelocity, 0f, 0.01f);
                }
            }
        }
    }
    void Boost() {
        GetComponent<Rigidbody>().AddRelativeForce(0f, 0f, acceleration, ForceMode.Acceleration);
    }
	void Homing () {
        if (!option._isSeekerEnable)
        {
            _isHoming = false;//シーカー解除
        }
        else
        {
            _isHoming = true;
        }
        if (_isHoming)
        {
            Vector3 localPos = transform.InverseTransformPoint(option._targetPos);
            // The cross product of forward and the local target is the rotation axis. Its x part
            // pitches and its y part yaws toward the target.
            vectorTorque = Vector3.Cross(Vector3.forward, localPos);
            float angle = Vector3.Angle(Vector3.forward, localPos);
            // Vector3.Angle is in degrees, so errors of 2° or more ask for the full 2 × mobility
            // degrees per step and 1° asks for half. The rate eases toward that value by
            // responsibility × FieldScale.
            anglerVelocity = Mathf.Lerp(anglerVelocity, ((mobility * 2) * Mathf.Clamp(angle * 0.5f, -1f, 1f)), responsibility * FieldScale);
        }
        transform.Rotate(vectorTorque.normalized.x * anglerVelocity, 0, 0);
        transform.Rotate(0, vectorTorque.normalized.y * anglerVelocity, 0, Space.Self);
        // Speed is kept and only direction blends toward the nose. Scaled speed 30 or less gives
        // 0, 65 gives 0.5, and 100 or more aligns fully.
        GetComponent<Rigidbody>().velocity = Vector3.Slerp(GetComponent<Rigidbody>().velocity, transform.forward * Vector3.Magnitude(GetComponent<Rigidbody>().velocity), Mathf.Clamp01((GetComponent<Rigidbody>().velocity.magnitude * MPStoKPH - 30) / 70));//初速から時間経過で最高速度に変化させる
    }
}
