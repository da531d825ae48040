/*
 * Flies an aircraft each physics step by pushing forces and torques into its Rigidbody. Awake
 * derives drag gradients and base thrust levels from the speed and power fields. Start sets up the
 * body, the fly-pass sound and the landing gear. FixedUpdate then picks a routine by flightStates:
 * ModeFlight for the airborne states, ModeTaxing before ModeFlight on the ground, and ModeParking
 * when stopped. ModeTaxing and ModeParking switch flightStates between Taxiing and Parking
 * themselves. _stallDeltaTimeEffect holds stall severity from 0 to 1; it cuts control authority
 * and adds nose-drop torque. AutoHeading and ModeTaxing overwrite the input fields that ModeFlight
 * reads.
 */
using UnityEngine;
using System;


public class AirPlane : Common {

    /// <summary>
    /// Throttle above 0.9 starts the afterburner timer, and military power peaks at this throttle.
    /// The same 0.9 is reused as a factor in the stall-recovery speed test and in the
    /// altitude-limit control scale.
    /// </summary>
    private const float inputAfterBurnerThreshold = 0.9f;
    private const float inputAirBreakThreshold = -0.5f;
    private const float machSpeed = 1224f;
    /// <summary>
    /// Stall recovery needs the cosine between nose and velocity above 0.2, which is about 78
    /// degrees or less. The value is also reused as a weight in the height drag factor, the taxi
    /// gear drag and the velocity slerp.
    /// </summary>
    private const float maxCosAoA = 0.2f;
    /// <summary>
    /// The stall build-up reaches full rate at 0.8 × stallSpeed, and the value also scales nozzle
    /// help and recovery rate.
    /// </summary>
    private const float cmpStallFactor = 0.8f;
    /// <summary>
    /// Every engine and drag result is multiplied by this, so the speed fields set balance points,
    /// not force sizes.
    /// </summary>
    private const float accelFactor = 40f;
    private const float turnDragFactor = 1f;
    private const float gravityFactor = 3f;

    /// <summary>
    /// Chooses the routine FixedUpdate runs. Taxiing and Parking can change it on their own.
    /// </summary>
    public FlightStatesEnum flightStates;

    //---InputValue
    [NonSerialized]
    public float inputThrottle = 0f;
    [NonSerialized]
    public float inputPitch = 0f;
    [NonSerialized]
    public float inputRoll = 0f;
    [NonSerialized]
    public float inputYaw = 0f;
    [NonSerialized]
    public bool inputLimiterOff = false;
    /// <summary>
    /// FixedUpdate rewrites this from the throttle timer each step, so a value set from outside
    /// does not persist.
    /// </summary>
    [NonSerialized]
    public bool inputAfterBurner = false;
    //---
    
    //---ThrustAndDrag
    public float _speed = 600f;// < BaseSpeed 巡航速度 600.0 Km/h
    /// <summary>
    /// This is the divisor for speed ratios in the parameter math and the mobility curve. A zero
    /// makes both parameter methods log an error and return false.
    /// </summary>
    public float topSpeed = 2000f;// > MilMaxSpeed、BaseSpeedAB
    public float milMaxSpeed = 1000f;
    public float baseSpeed = 600f;
    public float baseSpeedAB = 600f;
    public float stallSpeed = 300f;
    public float milMaxPower = 25f;
    /// <summary>
    /// At full afterburner throttle this is the thrust level. dragGradAB = -acceleration / topSpeed
    /// makes that thrust balance drag exactly at topSpeed.
    /// </summary>
    public float acceleration = 30f;
    /// <summary>
    /// A flat curve of 1 by default, sampled at speed / topSpeed ratios when the base powers are
    /// derived.
    /// </summary>
    [NonSerialized]
    public AnimationCurve enginePowerCurve = new AnimationCurve( new Keyframe[2] {new Keyframe(0f, 1f), new Keyframe(1f, 1f)} );
    public float deceleration = 35f;
    public float limitAltitude = 10000f;
    /// <summary>
    /// Drag per km/h, negative, set in Awake. dragGradAB is the afterburner counterpart.
    /// </summary>
    private float dragGrad;
    private float dragGradAB;
    private float basePower;
    private float basePowerAB;

    //VectorNozzleBegin
    public VectorNozzleTypeEnum vectorNozzleType;
    /// <summary>
    /// Vectored thrust keeps part of the pitch, roll and yaw authority during a stall and damps the
    /// velocity slerp.
    /// </summary>
    [Range(0f, 1f)]
    public float vectorNozzleEffect = 0f;
    //VectorNozzleEnd

    public SphereCollider[] frontGearCollider;
    /// <summary>
    /// Their positions are averaged into rearGearLocalPos, the center of mass used while on the
    /// ground.
    /// </summary>
    public SphereCollider[] rearGearCollider;
    public AudioClip flyPassSE;
    private GameObject flyPassSEMaker;

    private bool _isStall = false;
    /// <summary>
    /// Angle between the nose and the velocity. It is positive when the velocity points to the
    /// local right.
    /// </summary>
    private float _angleAoA = 0f;
    //---

    //---FlightControl
    public float tMass = 20f;
    /// <summary>
    /// This serves as the angular drag and sets the strength of the roll-levelling torque. It also
    /// divides the drag caused by pitch input.
    /// </summary>
    public float stability = 2f;
    public float mobilityPitch = 2f;
    public float mobilityRoll = 10f;
    public float mobilityYaw = 0.5f;
    /// <summary>
    /// Sampled at speed / topSpeed. The default keeps full authority at rest and drops to half at
    /// topSpeed.
    /// </summary>
    [RangeCurve]
    public AnimationCurve mobilityCurve = new AnimationCurve( new Keyframe[3] {new Keyframe(0f, 1f), new Keyframe(0.5f, 0.8f, -1.2f, -1.2f), new Keyframe(1f, 0.5f, -0.3f, -0.3f)} );
    public float gearDrag = 0.3f;
    /// <summary>
    /// flyPassSEFactor eases toward this each flight step and scales the fly-pass volume.
    /// </summary>
    public float targetFlyPassSEFactor = 1f;
    private float flyPassSEFactor = 1f;
    public Option option;
    //---

    //---VirtualBooleans
    private float _stallDeltaTimeEffect = 0f;
    /// <summary>
    /// Runs from 0 to 1. ModeFlight lowers the nose direction it slerps velocity toward by this
    /// amount times FieldScale.
    /// </summary>
    private float flapEffect = 0f;
    private float taxingTurnRate = 0f;
    /// <summary>
    /// Each holds the previous step's angle in AutoHeading, which subtracts it to get a
    /// rate-of-change term.
    /// </summary>
    private float deviationAngleP = 0f;
    private float deviationAngleV = 0f;
    private float deviationAngleB = 0f;
    private float slerpFactor = 0f;
    //---

    //---AutoHeading
    private float boundaryAnglePitch = 10f;
    private float boundaryAngleRoll = 60f;
    private float boundaryAngleYaw = 1f;
    /// <summary>
    /// Lerp rates for the autopilot inputs. Smaller values make the inputs follow their targets
    /// more slowly.
    /// </summary>
    private float responsePitch = 0.2f;
    private float responseRoll = 0.04f;
    private float responseYaw = 0.2f;
    /// <summary>
    /// Gains on the step-to-step angle change. They damp the autopilot's commands while the angle
    /// is closing.
    /// </summary>
    private float correctionPitch = 30f;
    private float correctionRoll = 80f;
    private float correctionYaw = 30f;
    private float rollfactor = 0.5f;
    //---

    private float limiterFactore = 1f;

    /// <summary>
    /// The setter keeps the current direction of motion and rescales the velocity to the new km/h
    /// value. If the body is at rest, the normalized direction is zero, so it stays at rest.
    /// </summary>
    public float Speed
    {
        get
        {
            return _speed;
        }
        set
        {
            _speed = value;
            if (GetComponent<Rigidbody>())
            {
                GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity.normalized * _speed * FieldScale * KPHtoMPS;
            }
        }
    }
    public bool IsStall
    {
        get
        {
            return _isStall;
        }
    }
    public float AngleAoA
    {
        get
        {
            return _angleAoA;
        }
    }
    public bool IsAutoHeading
    {
        get
        {
            return option._isAutoHeading;
        }
        set
        {
            option._isAutoHeading = value;
        }
    }
    public Vector3 TargetPos
    {
        get
        {
            return option._targetPos;
        }
        set
        {
            option._targetPos = value;
        }
    }
    public float Limiter
    {
        get
        {
            return option._limiter;
        }
        set
        {
            option._limiter = value;
        }
    }
    /// <summary>
    /// Stall severity from 0 to 1. Writing it from outside affects the next ModeFlight step
    /// directly.
    /// </summary>
    public float StallDeltaTimeEffect
    {
        get
        {
            return _stallDeltaTimeEffect;
        }
        set
        {
            _stallDeltaTimeEffect = value;
        }
    }

    /// <summary>
    /// Sets drag so that thrust equals drag at fixed speeds. Defaults traced: dragGrad = -25/1000 =
    /// -0.025 and dragGradAB = -30/2000 = -0.015. Then basePower = 0.025 × 600 = 15 and basePowerAB
    /// = 0.015 × 600 = 9. So idle thrust 15 cancels drag -15 at baseSpeed 600, and 25 cancels -25
    /// at milMaxSpeed 1000.
    /// </summary>
    bool ParametersCalc_MekaModel()
    {
        //No TopSpeed then False
        if (topSpeed == 0)
        {
            Debug.LogError("topSpeed is 0.Parameter calc error.");
            return false;
        }
        dragGrad = (-milMaxPower / milMaxSpeed) * enginePowerCurve.Evaluate(1);
        dragGradAB = -acceleration / topSpeed;
        basePower = (-dragGrad * baseSpeed) / enginePowerCurve.Evaluate(baseSpeed / topSpeed);
        basePowerAB = -dragGradAB * baseSpeedAB;
        return true;
    }
    /// <summary>
    /// Differs from the other model by deriving milMaxPower from milMaxSpeed, which overwrites the
    /// serialized field. Its dragGrad also comes from acceleration rather than milMaxPower.
    /// </summary>
    bool ParametersCalc_FrostModel()
    {
        //No TopSpeed then False
        if (topSpeed == 0)
        {
            Debug.LogError("topSpeed is 0.Parameter calc error.");
            return false;
        }
        
            dragGrad = (-acceleration * enginePowerCurve.Evaluate(1)) / topSpeed;
            dragGradAB = -acceleration / topSpeed;
            milMaxPower = (-dragGrad * milMaxSpeed) / enginePowerCurve.Evaluate(milMaxSpeed / topSpeed);
            basePower = (-dragGrad * baseSpeed) / enginePowerCurve.Evaluate(baseSpeed / topSpeed);
            basePowerAB = -dragGradAB * baseSpeedAB;
            return true;
        
    }

    /// <summary>
    /// A Rigidbody is added first so that Start, the Speed setter and every mode find one. A failed
    /// parameter calculation is only logged, and the object keeps running.
    /// </summary>
    void Awake()
    {
        if (GetComponent<Rigidbody>() == null)
        {
            gameObject.AddComponent<Rigidbody>();
        }
        if (ParametersCalc_MekaModel() == false)
        {
            Debug.LogError("Airplaneのパラメータが不正です.");
        }
        if (gameObject.tag == "Player")
            Debug.Log(" dragGradA/B:" + dragGradAB + " dragGrad:" + dragGrad + " milMaxPower:" + milMaxPower + " BasePower:" + basePower);
    }


    void Start()
    {
		// Built-in gravity and drag are off because ModeFlight applies its own downward force and
		// drag each step.
		GetComponent<Rigidbody>().useGravity = false;
		GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<Rigidbody>().mass = tMass;
		GetComponent<Rigidbody>().drag = 0.0f;
        GetComponent<Rigidbody>().angularDrag = stability;
		GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.Continuous;
		GetComponent<Rigidbody>().velocity = transform.forward * _speed * FieldScale * KPHtoMPS;
        // Only a player-controlled plane or an event scene gets the fly-pass sound. It starts
        // silent, and ModeFlight raises its volume with speed.
        if (GetComponent<PlayerController>() || EventSceneMode)
        {

            if(flyPassSE == null)flyPassSE = Resources.Load("System/SystemSound/FlyPass") as AudioClip;
            flyPassSEMaker = CreateSEMaker3D(flyPassSE, transform, Common.SoundType.LOWDAMP, true);
            flyPassSEMaker.GetComponent<AudioSource>().volume = 0f;
            flyPassSEMaker.GetComponent<AudioSource>().maxDistance = 400f;
            flyPassSEMaker.GetComponent<AudioSource>().Play();
        }
        foreach (SphereCollider sc in frontGearCollider)
        {
            if (sc == null) continue;
            if(sc.material == null)continue;

			// Frictionless, lightly bouncy gear lets ModeTaxing steer by rotating the transform
			// without the wheels resisting.
			sc.material.bounciness = 0.3f;
			sc.material.dynamicFriction = 0.0f;
			sc.material.staticFriction = 0.0f;
			sc.material.frictionCombine = PhysicMaterialCombine.Minimum;
			sc.material.bounceCombine = PhysicMaterialCombine.Average;
		}
        foreach (SphereCollider sc in rearGearCollider)
        {
            if (sc == null) continue;
            if (sc.material != null)
            {
                sc.material.bounciness = 0.3f;
                sc.material.dynamicFriction = 0.0f;
                sc.material.staticFriction = 0.0f;
                sc.material.frictionCombine = PhysicMaterialCombine.Minimum;
                sc.material.bounceCombine = PhysicMaterialCombine.Average;
            }
            // Local positions are summed here and divided after the loop. Gears at (-1,0,-2) and
            // (1,0,-2) give (0,0,-2).
            rearGearLocalPos += transform.InverseTransformPoint(sc.transform.position);
        }
        rearGearLocalPos /= rearGearCollider.Length;
	}
    Vector3 rearGearLocalPos = Vector3.zero;

    /// <summary>
    /// Runs from 1 (released) to 0 (engaged). It counts down while the throttle is above 0.9.
    /// </summary>
    float waitTimeAB = 1.0f;
	void FixedUpdate()
    {
        // The plane runs only when its layer matches the mode. In normal play it must be off the
        // event layer, and in an event scene it must be on it.
        if (!(!EventSceneMode && (gameObject.layer != EventLayerID) || EventSceneMode && (gameObject.layer == EventLayerID))) return;
        //Stateごとにフライトロジックをチェンジ
        switch (flightStates)
        {
            case FlightStatesEnum.Approaching:
                if (GetComponent<Rigidbody>().centerOfMass != Vector3.zero)
                {
                    GetComponent<Rigidbody>().centerOfMass = Vector3.zero;
                }
                // Easing at 0.001 per step means the flaps take thousands of steps to get close to
                // full.
                if (flapEffect != 1f)
                {
                    flapEffect = Mathf.Lerp(flapEffect, 1f, 0.001f);
                }
                if (IsAutoHeading)
                {
                    AutoHeading();
                }
                ModeFlight();
                break;
            //飛行中
            case FlightStatesEnum.Flight:
                if (GetComponent<Rigidbody>().centerOfMass != Vector3.zero)
                {
                    GetComponent<Rigidbody>().centerOfMass = Vector3.zero;
                }
                if (flapEffect != 0f)
                {
                    flapEffect = Mathf.Lerp(flapEffect, 0f, 0.001f);
                }
                if (IsAutoHeading)
                {
                    AutoHeading();
                }
                ModeFlight();
                break;
            //着陸から停止
            case FlightStatesEnum.Taxiing:
                // On the ground the center of mass moves to the rear gear, so pitch torques pivot
                // the body about the wheels.
                if (GetComponent<Rigidbody>().centerOfMass != rearGearLocalPos)
                {
                    GetComponent<Rigidbody>().centerOfMass = rearGearLocalPos;
                }
                // The flap target grows as speed falls below stallSpeed + 100. With stallSpeed 300
                // and speed 250 it is (400 - 250) / 300 = 0.5. At 400 or above it is 0.
                flapEffect = Mathf.Lerp(flapEffect, Mathf.Clamp01((stallSpeed + 100f - _speed) / stallSpeed), 0.001f);
                taxingTurnRate = Mathf.Lerp(taxingTurnRate, inputYaw * 0.5f, FieldScale);
                // Ground constraints run first, then ModeFlight adds thrust, drag and its own
                // velocity changes on top.
                ModeTaxing();
                ModeFlight();
                break;
            //停止中
            case FlightStatesEnum.Parking:
                if (GetComponent<Rigidbody>().centerOfMass != rearGearLocalPos)
                {
                    GetComponent<Rigidbody>().centerOfMass = rearGearLocalPos;
                }
                if (flapEffect != 0f)
                {
                    flapEffect = Mathf.Lerp(flapEffect, 0f, 0.005f);
                }
                ModeParking();
                break;
            // ModeFlight skips its velocity slerp in this state, so the wreck follows the forces
            // only.
            case FlightStatesEnum.Destoryed:
                if (flapEffect != 1f)
                {
                    flapEffect = Mathf.Lerp(flapEffect, 1f, 0.005f);
                }
                ModeFlight();
                break;
            
            default:
                break;
        }
        // The stall flag can be set only in the airborne states, at severity 0.05 or more. Every
        // other state clears it, and so does any severity below 0.05.
        if ((this.flightStates == FlightStatesEnum.Approaching | this.flightStates == FlightStatesEnum.Flight))
        {
            if (_stallDeltaTimeEffect >= 0.05)
            {
                _isStall = true;
            }
        }
        else
        {
            _isStall = false;
        }
        if (_stallDeltaTimeEffect < 0.05)
        {
            _isStall = false;
        }
        //Afterburner釈放遅延
        if (inputThrottle > inputAfterBurnerThreshold)
        {
            // Engaging needs about 1 s of throttle above 0.9. Releasing refills the timer at
            // double rate, so it takes about 0.5 s below the threshold.
            waitTimeAB = Mathf.Clamp(waitTimeAB - Time.deltaTime, 0f, 1f);
            if (waitTimeAB == 0f)
            {
                inputAfterBurner = true;
            }
        }
        else
        {
            waitTimeAB = Mathf.Clamp(waitTimeAB + Time.deltaTime * 2f, 0f, 1f);
            if (waitTimeAB >= 1f)
            {
                inputAfterBurner = false;
            }
        }
    }

    /// <summary>
    /// Steers toward TargetPos by writing the pitch, yaw and roll inputs. The target direction is
    /// taken into local space and split into a vertical-plane angle and a horizontal-plane angle.
    /// Each command is the angle minus a gain times its change since last step, divided by a
    /// boundary angle. For example, going from 12 to 10 degrees in pitch gives (10 - 2 × 30) / 10,
    /// which is clamped to 0, so the input eases off while closing fast.
    /// </summary>
    void AutoHeading()
    {
        Vector3 centerToTarget;
        Vector3 centerToTargetInEC;
        Vector3 centerToTargetInECYZAxis;
        Vector3 centerToTargetInECXZAxis;
        Vector3 centerPos = transform.position;
        float angleWai = 0f;
        float angleW = 0f;
        float angleBai = 0f;
        float centerToTargetPos = Vector3.Distance(centerPos, TargetPos);

        centerToTarget = ((-centerPos + TargetPos)).normalized * 10f;
        centerToTargetInEC = transform.InverseTransformDirection(centerToTarget).normalized * 10f;
        centerToTargetInECYZAxis = centerToTargetInEC;
        centerToTargetInECYZAxis.x = 0f;
        centerToTargetInECXZAxis = centerToTargetInEC;
        centerToTargetInECXZAxis.y = 0f;
        
        angleWai = Vector3.Angle(Vector3.forward * 10f, centerToTargetInECYZAxis.normalized * 10f);
        angleW = Vector3.Angle(Vector3.forward * 10f, centerToTargetInECXZAxis.normalized * 10f);
        deviationAngleP -= angleWai;
        deviationAngleV -= angleW;
        // A target above gives negative pitch input. ModeFlight turns this into negative torque
        // about local x, which raises the nose.
        if (centerToTargetInEC.y >= 0f)
        {
            inputPitch = Mathf.Lerp(inputPitch, -Mathf.Clamp01((angleWai - deviationAngleP * correctionPitch) / boundaryAnglePitch) * Limiter, responsePitch);

        }
        if (centerToTargetInEC.y < 0f)
        {
            inputPitch = Mathf.Lerp(inputPitch, Mathf.Clamp01((angleWai - deviationAngleP * correctionPitch) / boundaryAnglePitch) * Limiter, responsePitch);
        }
        if (centerToTargetInEC.x >= 0f)
        {
            inputYaw = Mathf.Lerp(inputYaw, Mathf.Clamp01((angleW - deviationAngleV * correctionYaw) / boundaryAngleYaw), responseYaw);

        }
        if (centerToTargetInEC.x < 0f)
        {
            inputYaw = Mathf.Lerp(inputYaw, -Mathf.Clamp01((angleW - deviationAngleV * correctionYaw) / boundaryAngleYaw), responseYaw);
        }
        deviationAngleP = angleWai;
        deviationAngleV = angleW;
        // For roll, the target direction is first lifted by rollfactor. Then the local up is
        // compared with the direction's projection onto the local XY plane.
        centerToTargetInEC = transform.InverseTransformDirection(centerToTarget + Vector3.up * rollfactor).normalized * 10f;
        centerToTargetInECYZAxis = centerToTargetInEC;
        centerToTargetInECYZAxis.z = 0;
        angleBai = Vector3.Angle(Vector3.up * 10f, centerToTargetInECYZAxis.normalized * 10f);
        deviationAngleB -= angleBai;

        if (centerToTargetInEC.x >= 0f)
        {
            // The roll command is scaled by distance / 60, clamped to 1, so it fades within 60
            // units of the target.
            inputRoll = Mathf.Lerp(inputRoll, Mathf.Clamp01((angleBai - deviationAngleB * deviationAngleB * correctionRoll) / boundaryAngleRoll * Mathf.Clamp01(centerToTargetPos / 60.0f)) * Limiter, responseYaw);
        }
        if (centerToTargetInEC.x < 0f)
        {
            inputRoll = Mathf.Lerp(inputRoll, -Mathf.Clamp01((angleBai - deviationAngleB * deviationAngleB * correctionRoll) / boundaryAngleRoll * Mathf.Clamp01(centerToTargetPos / 60.0f)) * Limiter, responseRoll);
        }
        deviationAngleB = angleBai;
    }
    /// <summary>
    /// Applies one step of flight physics. Inputs are scaled by limiter, stall and speed, and the
    /// stall torques are applied. Control torque, drag, thrust and gravity follow, and the velocity
    /// is bent toward the nose. Finally _speed and the sound volume are updated.
    /// </summary>
    void ModeFlight()
    {
        Vector3 transformforwardInWC = transform.forward;
        Vector3 tPos = transform.position;
        Vector3 rBodyVel = GetComponent<Rigidbody>().velocity;
        Vector3 tEuler = transform.eulerAngles;
        float dragRot = GetComponent<Rigidbody>().angularDrag;
        
        float magVelocity = Vector3.Magnitude(rBodyVel);
        // Equals 1 when moving along the nose and 0 at 90 degrees of angle of attack.
        float cosVelocity = Vector3.Dot(transformforwardInWC, rBodyVel.normalized);
        // Torque about this axis turns the nose toward the direction of motion.
        Vector3 Neo_RigidBodyAxisOfMotion = Vector3.Cross(transformforwardInWC, rBodyVel.normalized);
        float iPit = inputPitch;
        float iRol = inputRoll;
        float iYaw = inputYaw;
        float iThr = inputThrottle;
        //傾き補正用の制御
        float iPitAdd = 1f;
        if (transform.InverseTransformDirection(rBodyVel.normalized).x > 0)
        {
            _angleAoA = Vector3.Angle(transformforwardInWC, rBodyVel.normalized);
        }
        else
        {
            _angleAoA = -Vector3.Angle(transformforwardInWC, rBodyVel.normalized);
        }

        // With the limiter off, pitch starts at triple and roll at 1.5 times. The boost decays as
        // the counter grows: after 1 s it is 2.25 for pitch and 1.25 for roll.
        if (inputLimiterOff)
        {
            limiterFactore += Time.deltaTime;
            iPit *= 1.5f + 1.5f * (1 / limiterFactore);
            iRol *= 1f + 0.5f * (1 / limiterFactore);
        }
        else
        {
            limiterFactore = Mathf.Clamp(limiterFactore - Time.deltaTime, 1f, 3f);
        }
        if (magVelocity * MPStoKPH < stallSpeed * FieldScale)
        {
            // The build-up rate is squared. With stallSpeed 300 and FieldScale 1, 270 km/h gives x
            // = 30 / 60 = 0.5, adding 0.01 per step.
            float x = Mathf.Clamp01((stallSpeed * FieldScale - (magVelocity * MPStoKPH)) / (stallSpeed * (1f - cmpStallFactor) * FieldScale));
            _stallDeltaTimeEffect = Mathf.Clamp01(_stallDeltaTimeEffect + 0.04f * x * x);

        }
        // Vectored thrust keeps some authority in a stall. With nozzle 1, throttle 1 and full
        // stall, eff = 1 - 0.2 = 0.8, while eff2 = 1 - stall = 0.
        float eff = Mathf.Clamp01(1f - ((1f - vectorNozzleEffect * cmpStallFactor * (iThr * 0.3f + 0.7f)) * _stallDeltaTimeEffect));
        float eff2 = Mathf.Clamp01(1f - _stallDeltaTimeEffect);
        
        // A Horizontal nozzle helps only yaw, a Vertical one only pitch and roll, and any other
        // type helps all three axes.
        if (vectorNozzleType != VectorNozzleTypeEnum.Horizontal)
        {
            iPit *= eff;
            iRol *= eff;
        }
        else
        {
            iPit *= eff2;
            iRol *= eff2;
        }
        if (vectorNozzleType != VectorNozzleTypeEnum.Vertical)
        {
            iYaw *= eff;
        }
        else
        {
            iYaw *= eff2;
        }
        
        // This weathervanes the nose into the airflow. The factor 1.5 - 1.2·cos is 0.3 when
        // aligned and 1.5 at 90 degrees, scaled by stall severity and weakened by strong pitch
        // input.
        GetComponent<Rigidbody>().AddTorque(Neo_RigidBodyAxisOfMotion * (1.5f - (cosVelocity * 1.2f)) * _stallDeltaTimeEffect * 2 * (1.1f - inputPitch * inputPitch), ForceMode.Acceleration);
        
        // Nose-drop torque, split between pitch and yaw by the bank angle, is skipped when the
        // nose is already within 10 degrees of straight down.
        if (tEuler.x < 80f || tEuler.x > 100f)
        {
            GetComponent<Rigidbody>().AddRelativeTorque(
                Mathf.Cos(-tEuler.z * Mathf.Deg2Rad) * (1.5f - (cosVelocity * 1.2f)) * _stallDeltaTimeEffect * 1.5f,
                Mathf.Sin(-tEuler.z * Mathf.Deg2Rad) * (1.5f - (cosVelocity * 1.2f)) * _stallDeltaTimeEffect * 1.5f,
                0f,
                ForceMode.Acceleration);
        }
        if (inputLimiterOff)
        {
            _stallDeltaTimeEffect = Mathf.Clamp01(_stallDeltaTimeEffect + 0.001f * Mathf.Abs(AngleAoA));
        }
        else if (cosVelocity > maxCosAoA && magVelocity * MPStoKPH > (stallSpeed) * FieldScale * inputAfterBurnerThreshold)
        {
            // Recovery scales with the current severity. With cos 1 and FieldScale 1, it removes
            // (1 - 0.2) / 0.8 = all of it in one step.
            _stallDeltaTimeEffect = Mathf.Clamp01(_stallDeltaTimeEffect - FieldScale * ((cosVelocity - maxCosAoA) / cmpStallFactor) * _stallDeltaTimeEffect);
        }
        //---

        iPitAdd = mobilityCurve.Evaluate(Mathf.Clamp01((magVelocity * MPStoKPH) / (topSpeed * FieldScale)));

        // Pitch ends up scaled by the square of the curve value, roll by the value once.
        iPit *= iPitAdd;
        iRol *= iPitAdd;
        iPit *= iPitAdd;
        if (tPos.y > limitAltitude * FieldScale)
        {
            _stallDeltaTimeEffect = Mathf.Clamp01(_stallDeltaTimeEffect + 0.005f);
            if (tEuler.x < 85f || tEuler.x > 95f)
            {
                GetComponent<Rigidbody>().AddRelativeTorque(
                    Mathf.Cos(-tEuler.z * Mathf.Deg2Rad) * (1.5f - (cosVelocity * 1.2f)) * 3f,
                    Mathf.Sin(-tEuler.z * Mathf.Deg2Rad) * (1.5f - (cosVelocity * 1.2f)) * 3f, 0f, ForceMode.Acceleration);
            }
            // With FieldScale 1 and limitAltitude 10000, the factor is 1.9 up to 10900. It falls
            // to 1 at 11000 and above.
            iPitAdd = Mathf.Clamp01((((limitAltitude) + 1000f) * FieldScale - tPos.y) / 100f) * inputAfterBurnerThreshold + FieldScale;
            iPit *= iPitAdd;
            iRol *= iPitAdd;
            iPit *= iPitAdd;
        }
        // Positive pitch input, which lowers the nose, gets half the authority of negative pitch
        // input.
        if (iPit <= 0)
        {
            GetComponent<Rigidbody>().AddRelativeTorque(iPit * mobilityPitch, iYaw * mobilityYaw, -iRol * mobilityRoll, ForceMode.Acceleration);
        }
        else
        {
            GetComponent<Rigidbody>().AddRelativeTorque(iPit * mobilityPitch * 0.5f, iYaw * mobilityYaw, -iRol * mobilityRoll, ForceMode.Acceleration);
        }
        // A force of (cos - 1) × mass along the velocity. It is zero when aligned and -mass at 90
        // degrees, so slipping bleeds speed.
        GetComponent<Rigidbody>().AddForce(rBodyVel.normalized * (cosVelocity - 1f) * GetComponent<Rigidbody>().mass * 1f);
        GetComponent<Rigidbody>().AddForce(-rBodyVel.normalized * Mathf.Abs(iPit) * (mobilityPitch / stability) * GetComponent<Rigidbody>().mass * 1f * (1 - _stallDeltaTimeEffect));
        GetComponent<Rigidbody>().AddRelativeForce(0, 0f, GetEnginePower(iThr));
        GetComponent<Rigidbody>().AddForce(rBodyVel.normalized * GetDragPower(iThr));

        if (flightStates != FlightStatesEnum.Destoryed)
        {
                if (!inputLimiterOff)
                {
                    slerpFactor = Mathf.Lerp(slerpFactor, FieldScale * (1 + Mathf.Clamp01((maxCosAoA - cosVelocity) * 3)) * (1 - Mathf.Sqrt(_stallDeltaTimeEffect)) * (1 - vectorNozzleEffect * 0.5f) * (1 - Mathf.Abs(inputPitch * vectorNozzleEffect * 0.5f)) * (iThr * maxCosAoA + cmpStallFactor), FieldScale);
                }
                else
                {
                    slerpFactor = Mathf.Lerp(slerpFactor, FieldScale * (1.05f - Mathf.Clamp01(inputPitch * inputPitch)) * (1 - Mathf.Sqrt(_stallDeltaTimeEffect)) * (1 - vectorNozzleEffect * 0.5f) * (1 - Mathf.Abs(inputPitch * vectorNozzleEffect * 0.5f)) * (iThr * maxCosAoA + cmpStallFactor), FieldScale);
                }
            // Velocity keeps its magnitude but turns toward the nose, lowered by flapEffect.
            // slerpFactor rises when the angle exceeds the 0.2 cosine, falls with stall, nozzle
            // effect and pitch input, and goes from 0.8 to 1.0 across the throttle range.
            GetComponent<Rigidbody>().velocity = Vector3.Slerp(
                    rBodyVel,
                    (transform.forward - Vector3.up * flapEffect * FieldScale).normalized * magVelocity,
                    slerpFactor);
        }
        // This replaces built-in gravity with a fixed downward acceleration of 3, whatever the
        // mass.
        GetComponent<Rigidbody>().AddForce(0, -1 * GetComponent<Rigidbody>().mass * 3f, 0);

        // Both terms are zero when wings are level, giving a torque that pulls the bank back
        // toward zero.
        GetComponent<Rigidbody>().AddRelativeTorque((Mathf.Cos(tEuler.z * Mathf.Deg2Rad) - 1) * (stability * FieldScale), -Mathf.Sin(tEuler.z * Mathf.Deg2Rad) * (stability * FieldScale), 0, ForceMode.Acceleration);

        // This must come after all velocity changes, because the Speed getter and the drag math
        // read _speed next step.
        _speed = (Vector3.Magnitude(GetComponent<Rigidbody>().velocity) * MPStoKPH) / FieldScale;
        if (flyPassSEMaker != null)
        {
            flyPassSEFactor = Mathf.Lerp(flyPassSEFactor, targetFlyPassSEFactor, FieldScale);
            flyPassSEMaker.GetComponent<AudioSource>().volume = Mathf.Clamp01(Speed / 1000f) * (MyAccount.volumeSE * MasterVolumeSE) * flyPassSEFactor;
        }
    }

    /// <summary>
    /// Ground handling: yaw input steers by direct rotation, roll is zeroed and the limiter forced
    /// on. Pitch input is dropped below stallSpeed - 150. Above that, pulling back (input below
    /// -0.1) raises the nose toward a speed-dependent limit.
    /// </summary>
    void ModeTaxing()
    {
        transform.Rotate(0, taxingTurnRate, 0);
        inputRoll = 0;
        inputLimiterOff = false;
        if (_speed < 50)
        {
            inputPitch = 0;
        }
        else if (_speed > 50 && _speed < (stallSpeed - 150))
        {
            inputPitch = 0;
        }
        else if (inputPitch < -0.1f)
        {
            // The nose-up limit is 8 × speed / stallSpeed degrees. At 225 of 300 that is 6
            // degrees, an euler x of 354. Torque lifts the nose until it passes that limit and
            // pushes back beyond it.
            if ((transform.eulerAngles.x > (-(Mathf.Clamp01(_speed / stallSpeed)) * 8f + 360f)) || transform.eulerAngles.x < 20f)
            {
                GetComponent<Rigidbody>().AddRelativeTorque(-Vector3.right * 0.5f, ForceMode.Acceleration);
            }
            if ((transform.eulerAngles.x < (-(Mathf.Clamp01(_speed / stallSpeed)) * 8f + 360f)))
            {
                if (transform.eulerAngles.x > 180f)
                {
                    GetComponent<Rigidbody>().AddRelativeTorque(Vector3.right * FieldScale, ForceMode.Acceleration);
                }
            }
            inputPitch = 0;
        }
        // Gear drag is clamp01(0.2 - throttle) × 0.3. That gives 0.06 at idle, 0 at throttle 0.2
        // or more, and 0.21 at -0.5.
        GetComponent<Rigidbody>().AddRelativeForce(0, 0, -Mathf.Clamp01(-inputThrottle + maxCosAoA) * gearDrag * FieldScale, ForceMode.Acceleration);
        Vector3 rBodyVel = transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity);
        if (inputThrottle > -0.05f)
        {
            // Removing local sideways velocity makes the wheels track the nose. At throttle above
            // -0.05 a small 0.003 creep is added each step.
            GetComponent<Rigidbody>().velocity = transform.TransformDirection(rBodyVel - Vector3.right * rBodyVel.x).normalized * (Vector3.Magnitude(GetComponent<Rigidbody>().velocity) + 0.003f);

        }
        else
        {
            GetComponent<Rigidbody>().velocity = transform.TransformDirection(rBodyVel - Vector3.right * rBodyVel.x).normalized * Vector3.Magnitude(GetComponent<Rigidbody>().velocity);
            if (_speed < 2)
            {
                // Only braking input, below -0.05, can bring the plane to Parking, once under 2
                // km/h.
                flightStates = FlightStatesEnum.Parking;
            }
        }
    }

    /// <summary>
    /// Holds the plane still each step. Any positive throttle returns it to Taxiing with a small
    /// forward velocity.
    /// </summary>
    void ModeParking()
    {
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        if (inputThrottle > 0)
        {
            flightStates = FlightStatesEnum.Taxiing;
            GetComponent<Rigidbody>().velocity = transform.forward * 2 * 0.28f * FieldScale;
        }

    }

    /// <summary>
    /// Throttle is floored at -0.5. Positive input interpolates from basePower to acceleration or
    /// milMaxPower. Negative input scales basePower by 1 + 2·input, so -0.5 gives zero. Every
    /// result is weighted by the power curve at Speed / topSpeed.
    /// </summary>
    float GetBasicEnginePower_FrostModel(float inPut)
    {
        if (inPut < -0.5f)
        {
            inPut = -0.5f;
        }
        float fEnginePower = 0f;
        if (inPut >= 0.0f)
        {
            if (inputAfterBurner)
            {
                fEnginePower = (((acceleration - basePower) * inPut) + basePower) * FieldScale * enginePowerCurve.Evaluate(Speed / topSpeed);
            }
            else
            {
                fEnginePower = (((milMaxPower - basePower) * inPut) + basePower) * FieldScale * enginePowerCurve.Evaluate(Speed / topSpeed);
            }
        }
        else
        {
            fEnginePower = basePower * FieldScale * (1 + (inPut * 2)) * enginePowerCurve.Evaluate(Speed / topSpeed);
        }
        return fEnginePower;
    }

   /// <summary>
   /// Without afterburner, throttle is divided by 0.9, so military power peaks at 0.9. With
   /// defaults, 0.45 gives x = 0.5 and (25 - 15) × 0.5 + 15 = 20. Reverse input fades basePower to
   /// zero: -0.25 gives 7.5 and -0.5 gives 0.
   /// </summary>
   float GetBasicEnginePower_MekaModel(float inPut)//Equals Thrust
    {
        float fEnginePower = 0f;
        if (inPut >= 0.0f)
        {
            if (inputAfterBurner)
            {
					fEnginePower = (((acceleration - basePowerAB) * inPut) + basePowerAB) * FieldScale;
            }
            else
            {
                float x = inPut;
                if (x > inputAfterBurnerThreshold)
                {
                    x = inputAfterBurnerThreshold;
                }
                x /= inputAfterBurnerThreshold;
                fEnginePower = (((milMaxPower - basePower) * x) + basePower) * FieldScale;
            }
        }
        else//Reverse
        {
            if (inPut < -0.5f)
            {
                inPut = -0.5f;
            }
            fEnginePower = basePower * ((1 - (inPut / -0.5f))) * FieldScale;
        }
        
        return fEnginePower;
    }

    /// <summary>
    /// The thrust used by ModeFlight along the nose: the Meka result times accelFactor.
    /// </summary>
    float GetEnginePower(float inPut)
    {
        float fEnginePower = 0f;

        fEnginePower = GetBasicEnginePower_MekaModel(inPut);
        fEnginePower *= accelFactor;
        return fEnginePower;
    }

	/// <summary>
	/// Base drag is negative and grows with Speed. With defaults at 600 it is -15, which cancels
	/// idle thrust. Input below -0.5 adds braking. At -1 and Speed 600 that is (35 - 15) × (-0.5) ×
	/// 2 × √0.3 ≈ -11. The extra term is added only while drag at topSpeed or at Speed is weaker
	/// than -deceleration.
	/// </summary>
	float GetBasicDragPower(float inPut, float dragGrad_in)
	{
	    float fDrag = 0f;
		fDrag = dragGrad_in * Speed * FieldScale;

		if (inPut <= -0.5f)
		{
            if (dragGrad_in * topSpeed > -deceleration)
			{
				fDrag += (deceleration + dragGrad_in * Speed) * (inPut + 0.5f) * 2f * Mathf.Sqrt(Speed / topSpeed) * FieldScale;
			}
            else if (dragGrad_in * Speed > -deceleration)
			{
                fDrag += (deceleration + dragGrad_in * Speed) * (inPut + 0.5f) * 2f * Mathf.Sqrt(Speed / topSpeed) * FieldScale;
			}
		}
		return fDrag;
	}

	/// <summary>
	/// heightFactor is 1.2 at ground level, 1.0 at limitAltitude, and below 1 higher up. Above the
	/// limit, any input over -0.5 is forced to -0.5 for drag only.
	/// </summary>
	float GetDragPower(float inPut)
	{
		Vector3 pos = transform.position;
		Vector3 velocity = GetComponent<Rigidbody>().velocity;
		float fDrag = 0f;
		float heightFactor = 1f + maxCosAoA * ((limitAltitude * FieldScale - pos.y) / (limitAltitude * FieldScale));
		if (pos.y > limitAltitude * FieldScale && inPut > -0.5f)
		{
			inPut = -0.5f;
		}
		float dragGrad_in = 0f;
		if (inputAfterBurner)//if Afterburner thrust dragGrad set AB
		{
			dragGrad_in = dragGradAB;
		}
		else
		{
			dragGrad_in = dragGrad;
		}
		fDrag = GetBasicDragPower(inPut, dragGrad_in);
		fDrag *= heightFactor;
		float dotFactor = Vector3.Dot(transform.forward, velocity.normalized);
		// The slip factor is 1.0 when moving along the nose and 1.25 at 90 degrees.
		fDrag *= accelFactor * (1.25f - dotFactor * 0.25f);

		return fDrag;
	}

    /// <summary>
    /// Serialized autopilot settings behind IsAutoHeading, TargetPos and Limiter. _limiter scales
    /// the automatic pitch and roll commands.
    /// </summary>
    [Serializable]
    public class Option
    {
        public bool _isAutoHeading = true;
        public Vector3 _targetPos = Vector3.zero;
        [Range(0f, 1f)]
        public float _limiter = 0.5f;
    }

}
