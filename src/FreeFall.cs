/*
 * Holds an unguided falling object. Awake sets up a kinematic Rigidbody, and Discharge reparents
 * it through GetRootTransform and hands it to physics with the stored initial velocity. Stop
 * freezes it again. FixedUpdate is empty, so after release the motion comes only from gravity,
 * drag and collisions.
 */
using UnityEngine;

public class FreeFall : Common
{
    [System.Serializable]
    public class Option {
        public Vector3 _initVelocity;
    }
    //My Class
    public bool dischargeOnAwake = false;//自機時
    public Option option;
    public float mass = 0.5f;
    public float drag = 0.1f;
    private bool _isSleeping = true;
    public bool IsSleeping { get { return _isSleeping; } }
    public Vector3 InitVelocity {
        get {
            return option._initVelocity;
        }
        set {
            option._initVelocity = value;
        }
    }


    void Awake()
    {
        if (GetComponent<Rigidbody>() == null)
            gameObject.AddComponent<Rigidbody>();
        // Mass is read from the field once in Awake, so later changes to the field do not reach
        // the body.
        GetComponent<Rigidbody>().mass = mass;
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

    }
    public void Stop()
    {
        GetComponent<Rigidbody>().isKinematic = true;
        _isSleeping = true;
    }
    void FixedUpdate()
    {
    }
}
