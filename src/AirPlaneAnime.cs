/*
 * Animates one aircraft's moving parts from the state and inputs of the AirPlane component on the
 * same object: control surfaces, engine nozzle paddles, afterburner flames and their sounds, the
 * nozzle mesh rim, air brakes, landing gear, trails and vapour. LoadParts can fill the part
 * references by searching the hierarchy for sided and numbered child names. Start then records
 * each part's rest rotation and scale, builds engine sound sources and measures each nozzle mesh.
 * After that, Update moves every part each frame as an offset from those recorded rests. Angles
 * persist in the part data objects and are eased toward a clamped target every frame rather than
 * set outright.
 */
using System;
using System.Linq;
using UnityEngine;

public class AirPlaneAnime : Common
{
    /// <summary>
    /// Assigned in Start and read by every per-frame method for inputs, speed, stall and flight
    /// state; Unity runs Start before the first Update, so it is set by the time Update needs it.
    /// </summary>
    private AirPlane airPlane;

    /// <summary>
    /// Either clip may be assigned in the inspector; Start loads a fallback from Resources only
    /// when the field is still null, so an assigned clip is kept.
    /// </summary>
    public AudioClip engineTurbineSE;
    public AudioClip engineBurnerSE;

    /// <summary>
    /// Filled by LoadParts from children named trail1, trail2, … and vaper1, vaper2, …; Trail skips
    /// null entries while Vaper touches every entry's ParticleSystem directly.
    /// </summary>
    public GameObject[] trail;
    public GameObject[] vaper;

    /// <summary>
    /// Each surface set holds a left and right child, their rest rotations captured in Start, the
    /// current eased angles and the gain and limit settings; the move methods write the eased angle
    /// onto local X on top of the rest rotation.
    /// </summary>
    public CanardDeta canard;
    public AileronDeta aileron;
    public ElevatorDeta elevator;
    public FrontFlapDeta frontFlap;
    public FlapDeta flap;
    public RudderDeta rudder;

    /// <summary>
    /// Holds any number of panels, each with its own eased angle and rest rotation; their
    /// deflection target is built from rudder.brakeAngleDown, not from a setting of their own.
    /// </summary>
    public AirBrakeDeta airBrake;

    /// <summary>
    /// Left, right and centre engine groups each hold an array of engines; the matching movePaddle
    /// method drives paddles, flame, sounds and nozzle rim for every entry of its group.
    /// </summary>
    public EngineData engineLeft;
    public EngineData engineRight;
    public EngineData engineCenter;

    /// <summary>
    /// Put fully up or down at once in Start according to the flight state, then moved with Up or
    /// Down by MoveGear whenever the state and the gear's IsOpen flag disagree.
    /// </summary>
    public GearData gearData;

    /// <summary>
    /// When false, Update still runs Trail, MoveGear and one elevator pass, but skips vapour, all
    /// other surfaces, the air brakes and every engine update, so flames, sounds and nozzle rims
    /// stay as last set.
    /// </summary>
    public bool isAcitiveAll = true;

    /// <summary>
    /// Created on the first RandLocal call rather than in Awake, so the replay data and
    /// AltInstanceID it is seeded from only need to exist by the first flame update.
    /// </summary>
    System.Random random;
    /// <summary>
    /// Multiplied by Time.deltaTime to form most per-frame Lerp fractions. At 60 fps, 5 × 0.0167 ≈
    /// 0.083, so each frame closes about 8% of the gap to the target, which settles in roughly half
    /// a second. Mathf.Lerp clamps its fraction to 1, so a frame longer than 0.2 s snaps a part
    /// straight onto its target.
    /// </summary>
    float wingResponse = 5.0f;
    /// <summary>
    /// A single alpha shared by every trail. Trail steps it once per trail inside its loop, so with
    /// three trails it rises by 0.03 and falls by 0.06 per frame.
    /// </summary>
    private float trailColorAlpha;
    /// <summary>
    /// Seconds the rudder-brake input has been held, grown and shrunk by Time.deltaTime in
    /// moveWingsRudder. Its ceiling depends on throttle and speed, and the brake angle only appears
    /// once it passes 0.2.
    /// </summary>
    private float rudderBrakeDeltaTimeFactor;
    /// <summary>
    /// Same kind of held-time counter as the rudder one, for the air-brake panels; the deflection
    /// starts once it passes 0.5 and its ceiling depends on throttle alone.
    /// </summary>
    private float airBrakeDeltaTimeFactor;

    /// <summary>
    /// Returns a value in [0, 0.999] from an instance-local stream, used to flicker flame lengths.
    /// Seeding from the replay seed plus this instance's id gives each aircraft its own stream that
    /// repeats for the same seed, as long as the calls happen in the same order.
    /// </summary>
    public float RandLocal()
    {
        // The seed is an int sum, so two aircraft whose seed and id sums match share a stream.
        if (random == null) random = new System.Random(replayManager.replayData.seed + AltInstanceID);
        // Next(1000) yields 0 to 999, so the result runs from 0.000 to 0.999 in steps of 0.001;
        // for example, 437 becomes 0.437.
        return (float)random.Next(1000) / 1000f;
    }

    void Awake()
    {
        // Both calls happen in Awake, ahead of Start and of any RandLocal call, which reads
        // AltInstanceID when it builds the seed.
        CommonSetting();
        GetAltInstanceID();
    }

    /// <summary>
    /// Start reads whatever part references are set on this component, whether assigned in the
    /// inspector or by LoadParts, and captures their current transforms as rests. Calling LoadParts
    /// after Start replaces the data arrays with new objects whose rest values are unset.
    /// </summary>
    void Start()
    {
        airPlane = GetComponent<AirPlane>();

        // The cast with as leaves the field null if the resource is missing or isn't an AudioClip.
        if (engineBurnerSE == null) engineBurnerSE = Resources.Load("System/SystemSound/Jet_Burner") as AudioClip;
        if (engineTurbineSE == null) engineTurbineSE = Resources.Load("System/SystemSound/Jet_Turbine") as AudioClip;


        // Gear is set immediately rather than animated, so an aircraft spawned in the air doesn't
        // visibly retract its gear. Every state other than Flight, Approaching included, starts
        // with the gear down.
        if (airPlane.flightStates == Common.FlightStatesEnum.Flight)
        {
            gearData.UpImmediate();
        }

        if (airPlane.flightStates != Common.FlightStatesEnum.Flight)
        {
            gearData.DownImmediate();
        }

        // Rest rotations are recorded once. Every move method writes the eased angle plus this
        // rest, so if a surface had already been deflected when this ran, that deflection would be
        // baked into its rest. A side that has no child keeps a zero rest and is skipped by the
        // move methods.
        if (canard.childs.wingLeft != null) canard.defaultRotL = canard.childs.wingLeft.transform.localEulerAngles;
        if (canard.childs.wingRight != null) canard.defaultRotR = canard.childs.wingRight.transform.localEulerAngles;

        if (aileron.childs.wingLeft != null) aileron.defaultRotL = aileron.childs.wingLeft.transform.localEulerAngles;
        if (aileron.childs.wingRight != null) aileron.defaultRotR = aileron.childs.wingRight.transform.localEulerAngles;

        if (elevator.childs.wingLeft != null) elevator.defaultRotL = elevator.childs.wingLeft.transform.localEulerAngles;
        if (elevator.childs.wingRight != null) elevator.defaultRotR = elevator.childs.wingRight.transform.localEulerAngles;

        if (frontFlap.childs.wingLeft != null) frontFlap.defaultRotL = frontFlap.childs.wingLeft.transform.localEulerAngles;
        if (frontFlap.childs.wingRight != null) frontFlap.defaultRotR = frontFlap.childs.wingRight.transform.localEulerAngles;

        if (flap.childs.wingLeft != null) flap.defaultRotL = flap.childs.wingLeft.transform.localEulerAngles;
        if (flap.childs.wingRight != null) flap.defaultRotR = flap.childs.wingRight.transform.localEulerAngles;

        if (rudder.childs.wingLeft != null) rudder.defaultRotL = rudder.childs.wingLeft.transform.localEulerAngles;
        if (rudder.childs.wingRight != null) rudder.defaultRotR = rudder.childs.wingRight.transform.localEulerAngles;


        // Every air-brake entry needs its wing child, since the rest rotation is read from it
        // without a null check here and moveWingsAirBrake writes to it every frame.
        if (airBrake.data.Length != 0)
        {
            for (int i = 0; i < airBrake.data.Length; i++)
            {
                airBrake.data[i].defaultRot = airBrake.data[i].childs.wing.transform.localEulerAngles;
            }
        }

        // Each engine entry needs both burner and burnerInner children, because both are read or
        // scaled below without null checks. The sound, nozzle and paddle parts vary by entry.
        if (engineLeft.data.Length != 0)
        {
            for (int i = 0; i < engineLeft.data.Length; i++)
            {
                // Engine sounds exist only for the player's plane or in event scenes. Later code
                // that touches turbineSEMaker or burnerSEMaker on the Parking branch does so only
                // if they were created.
                if (GetComponent<PlayerController>() ||  EventSceneMode)
                {
                    // Left-engine sources are parented to each burner, with maxDistance 0 and
                    // Doppler off. Both sources begin playing at volume 0, so the per-frame lerp
                    // in movePaddleLeft fades them up from silence instead of starting at full
                    // level.
                    engineLeft.data[i].burnerSEMaker = CreateSEMaker3D(engineBurnerSE, engineLeft.data[i].childs.burner.transform, SoundType.NORMAL, true);
                    engineLeft.data[i].turbineSEMaker = CreateSEMaker3D(engineTurbineSE, engineLeft.data[i].childs.burner.transform, SoundType.NORMAL, true);
                    engineLeft.data[i].burnerSEMaker.GetComponent<AudioSource>().volume = 0;
                    engineLeft.data[i].turbineSEMaker.GetComponent<AudioSource>().volume = 0;
                    engineLeft.data[i].burnerSEMaker.GetComponent<AudioSource>().maxDistance = 0;
                    engineLeft.data[i].turbineSEMaker.GetComponent<AudioSource>().maxDistance = 0;
                    engineLeft.data[i].burnerSEMaker.GetComponent<AudioSource>().dopplerLevel = 0;
                    engineLeft.data[i].turbineSEMaker.GetComponent<AudioSource>().dopplerLevel = 0;
                    engineLeft.data[i].burnerSEMaker.GetComponent<AudioSource>().Play();
                    engineLeft.data[i].turbineSEMaker.GetComponent<AudioSource>().Play();
                }


                // Nozzle geometry is measured once from the unmodified mesh. movePaddleLeft later
                // rebuilds the rim each frame from these three values, so they must come from the
                // rest shape.
                if (engineLeft.data[i].childs.nozzle != null)
                {
                    // MeshFilter.mesh hands this renderer its own mesh instance, so the rim
                    // reshaping done each frame affects only this nozzle, not the shared asset.
                    Mesh mesh = engineLeft.data[i].childs.nozzle.GetComponent<MeshFilter>().mesh;
                    Vector3[] vert = mesh.vertices;
                    Vector3 centerPoint = Vector3.zero;
                    Vector3 centerEndPoint = Vector3.zero;

                    int num = 0;
                    // nozzleCenterPos is the mean of every vertex. For example, a ring of four
                    // vertices at y = 1 and four at y = -1 gives a centre at y = 0, which then
                    // splits the mesh into an upper and a lower half.
                    for (int j = 0; j < vert.Length; j++) centerPoint += vert[j];
                    centerPoint /= vert.Length;

                    engineLeft.data[i].nozzleCenterPos = centerPoint;

                    // The lower half is every vertex strictly below the centre's Y. Its mean,
                    // nozzleCenterEndPos, is the point the rim vertices are pushed away from or
                    // pulled toward each frame.
                    for (int j = 0; j < vert.Length; j++)
                    {
                        if (vert[j].y < centerPoint.y)
                        {
                            num++;
                            centerEndPoint += vert[j];
                        }
                    }
                    // num counts the lower vertices, so this divides their sum by their count. For
                    // example, four vertices at (±1, -1, 0) and (0, -1, ±1) give an end centre of
                    // (0, -1, 0).
                    centerEndPoint /= num;
                    engineLeft.data[i].nozzleCenterEndPos = centerEndPoint;

                    // The radius comes from the first lower vertex alone, so the rim is treated as
                    // a circle around the end centre. In the example above, any of the four
                    // vertices gives a radius of 1.
                    for (int j = 0; j < vert.Length; j++)
                    {
                        if (vert[j].y < centerPoint.y)
                        {
                            engineLeft.data[i].nozzleRadius = Vector3.Distance(vert[j],centerEndPoint);
                            break;
                        }
                    }
                }


                // The rest scale is read before the burner is shrunk to zero on the next line;
                // reading it afterwards would record zero, and the flame, which is scaled from
                // this value every frame, would never grow.
                engineLeft.data[i].defaultRotBurner = engineLeft.data[i].childs.burner.transform.localEulerAngles;
                engineLeft.data[i].defaultScaleBurner = engineLeft.data[i].childs.burner.transform.localScale;
                // Both flames start invisible. They stay at zero while the aircraft is Parking and
                // grow from the recorded rest once any other state is reached.
                engineLeft.data[i].childs.burner.transform.localScale = Vector3.zero;
                engineLeft.data[i].childs.burnerInner.transform.localScale = Vector3.zero;
                // Each paddle is optional; a missing one keeps a zero rest and is skipped by the
                // paddle update, matching the null checks there.
                if (engineLeft.data[i].childs.paddleOver != null) engineLeft.data[i].defaultRotPaddleO = engineLeft.data[i].childs.paddleOver.transform.localEulerAngles;
                if (engineLeft.data[i].childs.paddleUnder != null) engineLeft.data[i].defaultRotPaddleU = engineLeft.data[i].childs.paddleUnder.transform.localEulerAngles;
                if (engineLeft.data[i].childs.paddleLeft != null) engineLeft.data[i].defaultRotPaddleL = engineLeft.data[i].childs.paddleLeft.transform.localEulerAngles;
                if (engineLeft.data[i].childs.paddleRight != null) engineLeft.data[i].defaultRotPaddleR = engineLeft.data[i].childs.paddleRight.transform.localEulerAngles;
                if (engineLeft.data[i].childs.paddleOverLeft != null) engineLeft.data[i].defaultRotPaddleOL = engineLeft.data[i].childs.paddleOverLeft.transform.localEulerAngles;
                if (engineLeft.data[i].childs.paddleOverRight != null) engineLeft.data[i].defaultRotPaddleOR = engineLeft.data[i].childs.paddleOverRight.transform.localEulerAngles;
                if (engineLeft.data[i].childs.paddleUnderLeft != null) engineLeft.data[i].defaultRotPaddleUL = engineLeft.data[i].childs.paddleUnderLeft.transform.localEulerAngles;
                if (engineLeft.data[i].childs.paddleUnderRight != null) engineLeft.data[i].defaultRotPaddleUR = engineLeft.data[i].childs.paddleUnderRight.transform.localEulerAngles;
            }
        }

        // Same setup as the left group; only the sound sources differ.
        if (engineRight.data.Length != 0)
        {
            for (int i = 0; i < engineRight.data.Length; i++)
            {
                if (GetComponent<PlayerController>() || EventSceneMode)
                {
                    // Right-engine sources are parented to the aircraft root instead of the
                    // burner, with maxDistance 350 for the burner clip and 150 for the turbine
                    // clip. Like the left sources they start playing at volume 0.
                    engineRight.data[i].burnerSEMaker = CreateSEMaker3D(engineBurnerSE, transform, SoundType.NORMAL, true);
                    engineRight.data[i].turbineSEMaker = CreateSEMaker3D(engineTurbineSE, transform, SoundType.NORMAL, true);
                    engineRight.data[i].burnerSEMaker.GetComponent<AudioSource>().volume = 0;
                    engineRight.data[i].turbineSEMaker.GetComponent<AudioSource>().volume = 0;
                    engineRight.data[i].burnerSEMaker.GetComponent<AudioSource>().maxDistance = 350;
                    engineRight.data[i].turbineSEMaker.GetComponent<AudioSource>().maxDistance = 150;
                    engineRight.data[i].burnerSEMaker.GetComponent<AudioSource>().dopplerLevel = 0;
                    engineRight.data[i].turbineSEMaker.GetComponent<AudioSource>().dopplerLevel = 0;
                    engineRight.data[i].burnerSEMaker.GetComponent<AudioSource>().Play();
                    engineRight.data[i].turbineSEMaker.GetComponent<AudioSource>().Play();
                }

                // Same mean-based centre, lower centre and first-vertex radius measurement as the
                // left engines, taken from this engine's own mesh instance.
                if (engineRight.data[i].childs.nozzle != null)
                {
                    Mesh mesh = engineRight.data[i].childs.nozzle.GetComponent<MeshFilter>().mesh;
                    Vector3[] vert = mesh.vertices;
                    Vector3 centerPoint = Vector3.zero;
                    Vector3 centerEndPoint = Vector3.zero;

                    int num = 0;
                    for (int j = 0; j < vert.Length; j++) centerPoint += vert[j];
                    centerPoint /= vert.Length;

                    engineRight.data[i].nozzleCenterPos = centerPoint;

                    for (int j = 0; j < vert.Length; j++)
                    {
                        if (vert[j].y < centerPoint.y)
                        {
                            num++;
                            centerEndPoint += vert[j];
                        }
                    }
                    centerEndPoint /= num;
                    engineRight.data[i].nozzleCenterEndPos = centerEndPoint;

                    for (int j = 0; j < vert.Length; j++)
                    {
                        if (vert[j].y < centerPoint.y)
                        {
                            engineRight.data[i].nozzleRadius = Vector3.Distance(vert[j], centerEndPoint);
                            break;
                        }
                    }
                }


                // As on the left, the rest scale must be captured before zeroing, since the flame
                // is later scaled from it.
                engineRight.data[i].defaultRotBurner = engineRight.data[i].childs.burner.transform.localEulerAngles;
                engineRight.data[i].defaultScaleBurner = engineRight.data[i].childs.burner.transform.localScale;
                engineRight.data[i].childs.burner.transform.localScale = Vector3.zero;
                engineRight.data[i].childs.burnerInner.transform.localScale = Vector3.zero;
                if (engineRight.data[i].childs.paddleOver != null) engineRight.data[i].defaultRotPaddleO = engineRight.data[i].childs.paddleOver.transform.localEulerAngles;
                if (engineRight.data[i].childs.paddleUnder != null) engineRight.data[i].defaultRotPaddleU = engineRight.data[i].childs.paddleUnder.transform.localEulerAngles;
                if (engineRight.data[i].childs.paddleLeft != null) engineRight.data[i].defaultRotPaddleL = engineRight.data[i].childs.paddleLeft.transform.localEulerAngles;
                if (engineRight.data[i].childs.paddleRight != null) engineRight.data[i].defaultRotPaddleR = engineRight.data[i].childs.paddleRight.transform.localEulerAngles;
                if (engineRight.data[i].childs.paddleOverLeft != null) engineRight.data[i].defaultRotPaddleOL = engineRight.data[i].childs.paddleOverLeft.transform.localEulerAngles;
                if (engineRight.data[i].childs.paddleOverRight != null) engineRight.data[i].defaultRotPaddleOR = engineRight.data[i].childs.paddleOverRight.transform.localEulerAngles;
                if (engineRight.data[i].childs.paddleUnderLeft != null) engineRight.data[i].defaultRotPaddleUL = engineRight.data[i].childs.paddleUnderLeft.transform.localEulerAngles;
                if (engineRight.data[i].childs.paddleUnderRight != null) engineRight.data[i].defaultRotPaddleUR = engineRight.data[i].childs.paddleUnderRight.transform.localEulerAngles;
            }
        }

        // Centre engines repeat the same setup, using the LINER sound type for both sources.
        if (engineCenter.data.Length != 0)
        {
            for (int i = 0; i < engineCenter.data.Length; i++)
            {
                if (GetComponent<PlayerController>() || EventSceneMode)
                {
                    // Centre sources are parented to each burner, with the same 350 and 150
                    // maxDistance values as the right group.
                    engineCenter.data[i].burnerSEMaker = CreateSEMaker3D(engineBurnerSE, engineCenter.data[i].childs.burner.transform, SoundType.LINER, true);
                    engineCenter.data[i].turbineSEMaker = CreateSEMaker3D(engineTurbineSE, engineCenter.data[i].childs.burner.transform, SoundType.LINER, true);
                    engineCenter.data[i].burnerSEMaker.GetComponent<AudioSource>().volume = 0;
                    engineCenter.data[i].turbineSEMaker.GetComponent<AudioSource>().volume = 0;
                    engineCenter.data[i].burnerSEMaker.GetComponent<AudioSource>().maxDistance = 350;
                    engineCenter.data[i].turbineSEMaker.GetComponent<AudioSource>().maxDistance = 150;
                    engineCenter.data[i].burnerSEMaker.GetComponent<AudioSource>().dopplerLevel = 0;
                    engineCenter.data[i].turbineSEMaker.GetComponent<AudioSource>().dopplerLevel = 0;
                    engineCenter.data[i].burnerSEMaker.GetComponent<AudioSource>().Play();
                    engineCenter.data[i].turbineSEMaker.GetComponent<AudioSource>().Play();
                }

                if (engineCenter.data[i].childs.nozzle != null)
                {
                    Mesh mesh = engineCenter.data[i].childs.nozzle.GetComponent<MeshFilter>().mesh;
                    Vector3[] vert = mesh.vertices;
                    Vector3 centerPoint = Vector3.zero;
                    Vector3 centerEndPoint = Vector3.zero;

                    int num = 0;
                    for (int j = 0; j < vert.Length; j++) centerPoint += vert[j];
                    centerPoint /= vert.Length;

                    engineCenter.data[i].nozzleCenterPos = centerPoint;

                    for (int j = 0; j < vert.Length; j++)
                    {
                        if (vert[j].y < centerPoint.y)
                        {
                            num++;
                            centerEndPoint += vert[j];
                        }
                    }
                    centerEndPoint /= num;
                    engineCenter.data[i].nozzleCenterEndPos = centerEndPoint;

                    for (int j = 0; j < vert.Length; j++)
                    {
                        if (vert[j].y < centerPoint.y)
                        {
                            engineCenter.data[i].nozzleRadius = Vector3.Distance(vert[j], centerEndPoint);
                            break;
                        }
                    }
                }


                // Rest scale, then zero scale, in the same order and for the same reason as the
                // other groups.
                engineCenter.data[i].defaultRotBurner = engineCenter.data[i].childs.burner.transform.localEulerAngles;
                engineCenter.data[i].defaultScaleBurner = engineCenter.data[i].childs.burner.transform.localScale;
                engineCenter.data[i].childs.burner.transform.localScale = Vector3.zero;
                engineCenter.data[i].childs.burnerInner.transform.localScale = Vector3.zero;
                if (engineCenter.data[i].childs.paddleOver != null) engineCenter.data[i].defaultRotPaddleO = engineCenter.data[i].childs.paddleOver.transform.localEulerAngles;
                if (engineCenter.data[i].childs.paddleUnder != null) engineCenter.data[i].defaultRotPaddleU = engineCenter.data[i].childs.paddleUnder.transform.localEulerAngles;
                if (engineCenter.data[i].childs.paddleLeft != null) engineCenter.data[i].defaultRotPaddleL = engineCenter.data[i].childs.paddleLeft.transform.localEulerAngles;
                if (engineCenter.data[i].childs.paddleRight != null) engineCenter.data[i].defaultRotPaddleR = engineCenter.data[i].childs.paddleRight.transform.localEulerAngles;
                if (engineCenter.data[i].childs.paddleOverLeft != null) engineCenter.data[i].defaultRotPaddleOL = engineCenter.data[i].childs.paddleOverLeft.transform.localEulerAngles;
                if (engineCenter.data[i].childs.paddleOverRight != null) engineCenter.data[i].defaultRotPaddleOR = engineCenter.data[i].childs.paddleOverRight.transform.localEulerAngles;
                if (engineCenter.data[i].childs.paddleUnderLeft != null) engineCenter.data[i].defaultRotPaddleUL = engineCenter.data[i].childs.paddleUnderLeft.transform.localEulerAngles;
                if (engineCenter.data[i].childs.paddleUnderRight != null) engineCenter.data[i].defaultRotPaddleUR = engineCenter.data[i].childs.paddleUnderRight.transform.localEulerAngles;
            }
        }
    }

    /// <summary>
    /// Rebuilds the part references by searching the whole child hierarchy by name. Part sets are
    /// numbered from 1 and found by counting upward until the first missing index. Engine and
    /// air-brake arrays are replaced with fresh data objects, which drops any rest values or eased
    /// angles they held, so Start has to run afterwards to record rests again.
    /// </summary>
    public void LoadParts()
    {
        int num;
        Transform transform;

        // The count stops at the first gap. With vaper1, vaper2 and vaper4 present, the loop finds
        // vaper3 missing and stops at 2, so vaper4 is ignored.
        num = 0;
        while (true)
        {
            if (TransformFindAllChild(base.transform, "vaper" + System.Convert.ToString(num + 1)) == null) break;
            num++;
        }
        // If not even the first name exists, the existing array is left as it was instead of being
        // emptied.
        if (num != 0)
        {
            vaper = new GameObject[num];
            for (int i = 0; i < num; i++) vaper[i] = TransformFindAllChild(base.transform, "vaper" + System.Convert.ToString(i + 1)).gameObject;
        }

        num = 0;
        while (true)
        {
            if (TransformFindAllChild(base.transform, "trail" + System.Convert.ToString(num + 1)) == null) break;
            num++;
        }
        if (num != 0)
        {
            trail = new GameObject[num];
            for (int i = 0; i < num; i++) trail[i] = TransformFindAllChild(base.transform, "trail" + System.Convert.ToString(i + 1)).gameObject;
        }


        // A left surface found by name always replaces the current reference, while a missing one
        // leaves it unchanged.
        transform = TransformFindAllChild(base.transform, "canard_left");
        if (transform != null) canard.childs.wingLeft = transform.gameObject;

        transform = TransformFindAllChild(base.transform, "canard_right");
        // The right side is only filled in when no reference is set yet, so an inspector-assigned
        // right surface survives a reload even if a matching name exists.
        if (canard.childs.wingRight == null)
        {
            if (transform != null) canard.childs.wingRight = transform.gameObject;
        }

        transform = TransformFindAllChild(base.transform, "aileron_left");
        if (transform != null) aileron.childs.wingLeft = transform.gameObject;

        transform = TransformFindAllChild(base.transform, "aileron_right");
        if (aileron.childs.wingRight == null)
        {
            if (transform != null) aileron.childs.wingRight = transform.gameObject;
        }

        transform = TransformFindAllChild(base.transform, "elevator_left");
        if (transform != null) elevator.childs.wingLeft = transform.gameObject;

        transform = TransformFindAllChild(base.transform, "elevator_right");
        if (elevator.childs.wingRight == null)
        {
            if (transform != null) elevator.childs.wingRight = transform.gameObject;
        }

        transform = TransformFindAllChild(base.transform, "front_flap_left");
        if (transform != null) frontFlap.childs.wingLeft = transform.gameObject;

        transform = TransformFindAllChild(base.transform, "front_flap_right");
        if (frontFlap.childs.wingRight == null)
        {
            if (transform != null) frontFlap.childs.wingRight = transform.gameObject;
        }

        transform = TransformFindAllChild(base.transform, "flap_left");
        if (transform != null) flap.childs.wingLeft = transform.gameObject;

        transform = TransformFindAllChild(base.transform, "flap_right");
        if (flap.childs.wingRight == null)
        {
            if (transform != null) flap.childs.wingRight = transform.gameObject;
        }

        transform = TransformFindAllChild(base.transform, "rudder_left");
        if (transform != null) rudder.childs.wingLeft = transform.gameObject;

        transform = TransformFindAllChild(base.transform, "rudder_right");
        if (rudder.childs.wingRight == null)
        {
            if (transform != null) rudder.childs.wingRight = transform.gameObject;
        }


        // Air-brake panels use the same counting scheme, with names airBrake1, airBrake2, and so
        // on.
        num = 0;
        while (true)
        {
            if (TransformFindAllChild(base.transform, "airBrake" + System.Convert.ToString(num + 1)) == null) break;
            num++;
        }
        if (num != 0)
        {
            // Each panel gets a fresh Data, Reverse and Childs object, so previous angles and rest
            // rotations are discarded.
            airBrake.data = new AirBrakeDeta.Data[num];
            for (int i = 0; i < num; i++)
            {
                airBrake.data[i] = new AirBrakeDeta.Data();
                airBrake.data[i].reverse = new AirBrakeDeta.Data.Reverse();
                airBrake.data[i].childs = new AirBrakeDeta.Data.Childs();
                airBrake.data[i].childs.wing = TransformFindAllChild(base.transform, "airBrake" + System.Convert.ToString(i + 1)).gameObject;
            }
        }


        // The count of burner_leftN children fixes how many left engines exist; every other part
        // name for engine N uses the same index.
        num = 0;
        while (true)
        {
            if (TransformFindAllChild(base.transform, "burner_left" + System.Convert.ToString(num + 1)) == null) break;
            num++;
        }
        if (num != 0)
        {
            engineLeft.data = new EngineData.Data[num];
            for (int i = 0; i < num; i++)
            {
                engineLeft.data[i] = new EngineData.Data();
                engineLeft.data[i].reverse = new EngineData.Data.Reverse();
                engineLeft.data[i].childs = new EngineData.Data.Childs();

                // burner_inner_leftN has to exist as well, because the innerBlue and innerRed
                // lookups below go through it without a null check.
                transform = TransformFindAllChild(base.transform, "burner_inner_left" + System.Convert.ToString(i + 1));
                if (transform != null) engineLeft.data[i].childs.burnerInner = transform.gameObject;

                transform = TransformFindAllChild(base.transform, "burner_left" + System.Convert.ToString(i + 1));
                if (transform != null) engineLeft.data[i].childs.burner = transform.gameObject;

                // FindChild looks only among direct children of the flame objects, not through the
                // whole hierarchy as TransformFindAllChild does, so these four parts must sit
                // directly under their flame.
                transform = engineLeft.data[i].childs.burnerInner.transform.FindChild("innerBlue");
                if (transform != null) engineLeft.data[i].childs.innerBlue = transform.gameObject;

                transform = engineLeft.data[i].childs.burnerInner.transform.FindChild("innerRed");
                if (transform != null) engineLeft.data[i].childs.innerRed = transform.gameObject;

                transform = engineLeft.data[i].childs.burner.transform.FindChild("outsideBlue");
                if (transform != null) engineLeft.data[i].childs.outsideBlue = transform.gameObject;

                transform = engineLeft.data[i].childs.burner.transform.FindChild("outsideRed");
                if (transform != null) engineLeft.data[i].childs.outsideRed = transform.gameObject;

                // The nozzle is optional; without it, Start skips the geometry measurement and the
                // per-frame rim reshaping is skipped too.
                transform = TransformFindAllChild(base.transform, "nozzle_left" + System.Convert.ToString(i + 1));
                if (transform != null) engineLeft.data[i].childs.nozzle = transform.gameObject;

                // Up to eight paddles per engine; each one that is missing stays null and is
                // skipped in Start and in movePaddleLeft.
                transform = TransformFindAllChild(base.transform, "engine_left_paddle_over" + System.Convert.ToString(i + 1));
                if (transform != null) engineLeft.data[i].childs.paddleOver = transform.gameObject;

                transform = TransformFindAllChild(base.transform, "engine_left_paddle_under" + System.Convert.ToString(i + 1));
                if (transform != null) engineLeft.data[i].childs.paddleUnder = transform.gameObject;

                transform = TransformFindAllChild(base.transform, "engine_left_paddle_left" + System.Convert.ToString(i + 1));
                if (transform != null) engineLeft.data[i].childs.paddleLeft = transform.gameObject;

                transform = TransformFindAllChild(base.transform, "engine_left_paddle_right" + System.Convert.ToString(i + 1));
                if (transform != null) engineLeft.data[i].childs.paddleRight = transform.gameObject;

                transform = TransformFindAllChild(base.transform, "engine_left_paddle_over_left" + System.Convert.ToString(i + 1));
                if (transform != null) engineLeft.data[i].childs.paddleOverLeft = transform.gameObject;

                transform = TransformFindAllChild(base.transform, "engine_left_paddle_over_right" + System.Convert.ToString(i + 1));
                if (transform != null) engineLeft.data[i].childs.paddleOverRight = transform.gameObject;

                transform = TransformFindAllChild(base.transform, "engine_left_paddle_under_left" + System.Convert.ToString(i + 1));
                if (transform != null) engineLeft.data[i].childs.paddleUnderLeft = transform.gameObject;

                transform = TransformFindAllChild(base.transform, "engine_left_paddle_under_right" + System.Convert.ToString(i + 1));
                if (transform != null) engineLeft.data[i].childs.paddleUnderRight = transform.gameObject;

            }
        }

        // The right group follows the left group's scheme, with names ending in _right plus the
        // index.
        num = 0;
        while (true)
        {
            if (TransformFindAllChild(base.transform, "burner_right" + System.Convert.ToString(num + 1)) == null) break;
            num++;
        }
        if (num != 0)
        {
            engineRight.data = new EngineData.Data[num];
            for (int i = 0; i < num; i++)
            {
                engineRight.data[i] = new EngineData.Data();
                engineRight.data[i].reverse = new EngineData.Data.Reverse();
                engineRight.data[i].childs = new EngineData.Data.Childs();


                transform = TransformFindAllChild(base.transform, "burner_inner_right" + System.Convert.ToString(i + 1));
                if (transform != null) engineRight.data[i].childs.burnerInner = transform.gameObject;

                transform = TransformFindAllChild(base.transform, "burner_right" + System.Convert.ToString(i + 1));
                if (transform != null) engineRight.data[i].childs.burner = transform.gameObject;

                transform = engineRight.data[i].childs.burnerInner.transform.FindChild("innerBlue");
                if (transform != null) engineRight.data[i].childs.innerBlue = transform.gameObject;

                transform = engineRight.data[i].childs.burnerInner.transform.FindChild("innerRed");
                if (transform != null) engineRight.data[i].childs.innerRed = transform.gameObject;

                transform = engineRight.data[i].childs.burner.transform.FindChild("outsideBlue");
                if (transform != null) engineRight.data[i].childs.outsideBlue = transform.gameObject;

                transform = engineRight.data[i].childs.burner.transform.FindChild("outsideRed");
                if (transform != null) engineRight.data[i].childs.outsideRed = transform.gameObject;

                transform = TransformFindAllChild(base.transform, "nozzle_right" + System.Convert.ToString(i + 1));
                if (transform != null) engineRight.data[i].childs.nozzle = transform.gameObject;

                transform = TransformFindAllChild(base.transform, "engine_right_paddle_over" + System.Convert.ToString(i + 1));
                if (transform != null) engineRight.data[i].childs.paddleOver = transform.gameObject;

                transform = TransformFindAllChild(base.transform, "engine_right_paddle_under" + System.Convert.ToString(i + 1));
                if (transform != null) engineRight.data[i].childs.paddleUnder = transform.gameObject;

                transform = TransformFindAllChild(base.transform, "engine_right_paddle_left" + System.Convert.ToString(i + 1));
                if (transform != null) engineRight.data[i].childs.paddleLeft = transform.gameObject;

                transform = TransformFindAllChild(base.transform, "engine_right_paddle_right" + System.Convert.ToString(i + 1));
                if (transform != null) engineRight.data[i].childs.paddleRight = transform.gameObject;

                transform = TransformFindAllChild(base.transform, "engine_right_paddle_over_left" + System.Convert.ToString(i + 1));
                if (transform != null) engineRight.data[i].childs.paddleOverLeft = transform.gameObject;

                transform = TransformFindAllChild(base.transform, "engine_right_paddle_over_right" + System.Convert.ToString(i + 1));
                if (transform != null) engineRight.data[i].childs.paddleOverRight = transform.gameObject;

                transform = TransformFindAllChild(base.transform, "engine_right_paddle_under_left" + System.Convert.ToString(i + 1));
                if (transform != null) engineRight.data[i].childs.paddleUnderLeft = transform.gameObject;

                transform = TransformFindAllChild(base.transform, "engine_right_paddle_under_right" + System.Convert.ToString(i + 1));
                if (transform != null) engineRight.data[i].childs.paddleUnderRight = transform.gameObject;

            }
        }

        // The centre group follows the same scheme, with names ending in _center plus the index.
        num = 0;
        while (true)
        {
            if (TransformFindAllChild(base.transform, "burner_center" + System.Convert.ToString(num + 1)) == null) break;
            num++;
        }
        if (num != 0)
        {
            engineCenter.data = new EngineData.Data[num];
            for (int i = 0; i < num; i++)
            {
                engineCenter.data[i] = new EngineData.Data();
                engineCenter.data[i].reverse = new EngineData.Data.Reverse();
                engineCenter.data[i].childs = new EngineData.Data.Childs();

                transform = TransformFindAllChild(base.transform, "burner_inner_center" + System.Convert.ToString(i + 1));
                if (transform != null) engineCenter.data[i].childs.burnerInner = transform.gameObject;

                transform = TransformFindAllChild(base.transform, "burner_center" + System.Convert.ToString(i + 1));
                if (transform != null) engineCenter.data[i].childs.burner = transform.gameObject;

                transform = engineCenter.data[i].childs.burnerInner.transform.FindChild("innerBlue");
                if (transform != null) engineCenter.data[i].childs.innerBlue = transform.gameObject;

                transform = engineCenter.data[i].childs.burnerInner.transform.FindChild("innerRed");
                if (transform != null) engineCenter.data[i].childs.innerRed = transform.gameObject;

                transform = engineCenter.data[i].childs.burner.transform.FindChild("outsideBlue");
                if (transform != null) engineCenter.data[i].childs.outsideBlue = transform.gameObject;

                transform = engineCenter.data[i].childs.burner.transform.FindChild("outsideRed");
                if (transform != null) engineCenter.data[i].childs.outsideRed = transform.gameObject;

                transform = TransformFindAllChild(base.transform, "nozzle_center" + System.Convert.ToString(i + 1));
                if (transform != null) engineCenter.data[i].childs.nozzle = transform.gameObject;

                transform = TransformFindAllChild(base.transform, "engine_center_paddle_over" + System.Convert.ToString(i + 1));
                if (transform != null) engineCenter.data[i].childs.paddleOver = transform.gameObject;

                transform = TransformFindAllChild(base.transform, "engine_center_paddle_under" + System.Convert.ToString(i + 1));
                if (transform != null) engineCenter.data[i].childs.paddleUnder = transform.gameObject;

                transform = TransformFindAllChild(base.transform, "engine_center_paddle_left" + System.Convert.ToString(i + 1));
                if (transform != null) engineCenter.data[i].childs.paddleLeft = transform.gameObject;

                transform = TransformFindAllChild(base.transform, "engine_center_paddle_right" + System.Convert.ToString(i + 1));
                if (transform != null) engineCenter.data[i].childs.paddleRight = transform.gameObject;

                transform = TransformFindAllChild(base.transform, "engine_center_paddle_over_left" + System.Convert.ToString(i + 1));
                if (transform != null) engineCenter.data[i].childs.paddleOverLeft = transform.gameObject;

                transform = TransformFindAllChild(base.transform, "engine_center_paddle_over_right" + System.Convert.ToString(i + 1));
                if (transform != null) engineCenter.data[i].childs.paddleOverRight = transform.gameObject;

                transform = TransformFindAllChild(base.transform, "engine_center_paddle_under_left" + System.Convert.ToString(i + 1));
                if (transform != null) engineCenter.data[i].childs.paddleUnderLeft = transform.gameObject;

                transform = TransformFindAllChild(base.transform, "engine_center_paddle_under_right" + System.Convert.ToString(i + 1));
                if (transform != null) engineCenter.data[i].childs.paddleUnderRight = transform.gameObject;
            }
        }
        print("Register Parts");
    }


    /// <summary>
    /// Runs the whole animation each frame, but only for aircraft whose layer matches the current
    /// mode.
    /// </summary>
    void Update()
    {
        // && binds tighter than ||, so this reads (not event mode and layer isn't EventLayerID) or
        // (event mode and layer is EventLayerID). An aircraft on the event layer animates only in
        // event mode, and any other aircraft only outside it.
        if(!EventSceneMode && gameObject.layer != EventLayerID || EventSceneMode && gameObject.layer == EventLayerID)
        {
        // Trail and gear run regardless of isAcitiveAll.
        Trail();
        MoveGear();

        // Control authority fades with speed. With topSpeed 300 and Speed 150, this gives (300 −
        // 120) / 300 + 0.2 = 0.8; at rest it is 1.2, at top speed 0.4. Most surface and paddle
        // deflections are multiplied by this value.
        float responseT = (airPlane.topSpeed - airPlane.Speed * 0.8f) / airPlane.topSpeed + 0.2f;

        // This elevator pass runs even when isAcitiveAll is false. When it is true, the call
        // inside the block below runs it again, so the elevator's lerp steps twice in that frame.
        moveWingsElevator(airPlane.inputPitch, airPlane.inputRoll, responseT);

        if (isAcitiveAll)
        {
            Vaper();

            moveWingsCanard(airPlane.inputPitch, airPlane.inputRoll, responseT);
            moveWingsAileron(airPlane.inputPitch, airPlane.inputRoll, responseT);
            moveWingsElevator(airPlane.inputPitch, airPlane.inputRoll, responseT);
            // The front flaps take raw speed instead of responseT, since they deploy over a speed
            // band rather than scale with control authority.
            moveWingsFrontFlap(airPlane.Speed);
            moveWingsFlap(airPlane.inputPitch, airPlane.inputRoll, airPlane.Speed,responseT);
            moveWingsRudder(airPlane.inputPitch, airPlane.inputRoll, airPlane.inputYaw, airPlane.inputThrottle, responseT);
            // Only throttle drives the air brakes: a throttle below −0.5 deploys them after a
            // short hold.
            moveWingsAirBrake(airPlane.inputThrottle, responseT);

            // With afterburner on, the throttle is negated before it reaches the paddle methods.
            // Inside them, the afterburner branch negates it again for the flame length, so both
            // branches aim the flame at throttle + 1.5 when the engine responds to throttle.
            if (airPlane.inputAfterBurner)
            {
                movePaddleLeft(airPlane.inputPitch, airPlane.inputRoll, airPlane.inputYaw, -airPlane.inputThrottle, responseT);
                movePaddleRight(airPlane.inputPitch, airPlane.inputRoll, airPlane.inputYaw, -airPlane.inputThrottle, responseT);
                movePaddleCenter(airPlane.inputPitch, airPlane.inputRoll, airPlane.inputYaw, -airPlane.inputThrottle, responseT);
            }
            else
            {
                movePaddleLeft(airPlane.inputPitch, airPlane.inputRoll, airPlane.inputYaw, airPlane.inputThrottle, responseT);
                movePaddleRight(airPlane.inputPitch, airPlane.inputRoll, airPlane.inputYaw, airPlane.inputThrottle, responseT);
                movePaddleCenter(airPlane.inputPitch, airPlane.inputRoll, airPlane.inputYaw, airPlane.inputThrottle, responseT);
            }

        }
        }
    }

    /// <summary>
    /// Fades the shared trail alpha in while the aircraft pulls hard, rolls hard or is stalling,
    /// and fades it out otherwise. Steps are fixed per frame, not scaled by Time.deltaTime.
    /// </summary>
    void Trail()
    {
        for (int i = 0; i < trail.Length; i++)
        {
            if (trail[i] != null)
            {
                // Trails can only build up in the Flight and Approaching states; every other state
                // fades them.
                if (airPlane.flightStates == Common.FlightStatesEnum.Flight || airPlane.flightStates == Common.FlightStatesEnum.Approaching)
                {
                    // The thresholds are nose-up pitch input below −0.7, roll input beyond ±0.7,
                    // or a stall effect above 0.5.
                    if (airPlane.inputPitch < -0.7 || Mathf.Abs(airPlane.inputRoll) > 0.7 || airPlane.StallDeltaTimeEffect > 0.5f)
                    {
                        // Fading in takes 100 steps from 0 to 1 and fading out takes 50, each
                        // clamped to [0, 1].
                        trailColorAlpha = Mathf.Clamp01(trailColorAlpha + 0.01f);
                    }
                    else
                    {
                        trailColorAlpha = Mathf.Clamp01(trailColorAlpha - 0.02f);
                    }
                }
                else
                {
                    trailColorAlpha = Mathf.Clamp01(trailColorAlpha - 0.02f);
                }

                // The renderer's material is read, changed and written back through the _TintColor
                // property; only its alpha changes, and the RGB channels come back as they were
                // read.
                Color trailColor = trail[i].GetComponent<Renderer>().material.GetColor("_TintColor");
                // The trail never exceeds half opacity: an alpha of 1 becomes 0.5 here.
                trailColor.a = trailColorAlpha * 0.5f;
                trail[i].GetComponent<Renderer>().material.SetColor("_TintColor", trailColor);
            }
        }
    }

    /// <summary>
    /// Sets each vapour emitter's rate from angle of attack, stall and speed.
    /// </summary>
    void Vaper()
    {
        // Outside the Flight state, vapour emission is left at whatever it was last set to.
        if (airPlane.flightStates == Common.FlightStatesEnum.Flight)
        {
            // Vapour starts above 5 degrees of angle of attack or at any measurable stall effect;
            // otherwise the rate is zeroed but the systems keep playing.
            if (airPlane.AngleAoA > 5.0f || airPlane.StallDeltaTimeEffect > 0.001)
            {
                for (int i = 0; i < vaper.Length; i++)
                {
                    // The rate is 1000 × clamp01(clamp01((AoA − 5) / 50) × 0.5 + stall) ×
                    // clamp01(Speed / stallSpeed). For example, AoA 30, no stall and Speed at or
                    // above stallSpeed gives 1000 × 0.25 = 250. AoA alone can reach at most 500,
                    // the stall term can push the rate to 1000, and flying at half stall speed
                    // halves it.
                    vaper[i].GetComponent<ParticleSystem>().emissionRate = 1000f * Mathf.Clamp01(Mathf.Clamp01((airPlane.AngleAoA - 5.0f) / 50.0f) * 0.5f + airPlane.StallDeltaTimeEffect) * Mathf.Clamp01(airPlane.Speed / airPlane.stallSpeed);
                    vaper[i].GetComponent<ParticleSystem>().Play();
                }
            }
            else
            {
                for (int i = 0; i < vaper.Length; i++)
                {
                    vaper[i].GetComponent<ParticleSystem>().emissionRate = 0;
                    vaper[i].GetComponent<ParticleSystem>().Play();
                }
            }
        }
    }

    /// <summary>
    /// Acts only when the gear disagrees with the state, so Up or Down is not called again while
    /// the gear is already in the matching position.
    /// </summary>
    void MoveGear()
    {
        if (airPlane.flightStates == Common.FlightStatesEnum.Flight && gearData.IsOpen == true) gearData.Up();
        if (airPlane.flightStates != Common.FlightStatesEnum.Flight && gearData.IsOpen == false) gearData.Down();
    }

    /// <summary>
    /// Canard target angles combine pitch, roll and, optionally, angle of attack, then ease toward
    /// the target like the other surfaces. The left side subtracts pitch and the right side
    /// subtracts it identically, while roll enters with opposite signs on the two sides.
    /// </summary>
    void moveWingsCanard(float inputPitch, float inputRoll, float speedFactor)
    {
        float addUp = 0.0f;
        float addDown = 0.0f;
        float addLeft = 0.0f;
        float addRight = 0.0f;
        float limitAoA = 0.0f;

        // addUp and addDown are identical here. Positive pitch input is scaled by pitchAngleDown
        // and negative input by pitchAngleUp, so each direction can have its own travel.
        if (inputPitch >= 0) addUp = canard.pitchAngleDown * inputPitch;
        if (inputPitch < 0) addUp = canard.pitchAngleUp * inputPitch;
        if (inputPitch >= 0) addDown = canard.pitchAngleDown * inputPitch;
        if (inputPitch < 0) addDown = canard.pitchAngleUp * inputPitch;


        // Roll deflects the two canards oppositely. With roll 1, roolAngleDown 10 and roolAngleUp
        // 6, left gets +10 and right gets −6.
        if (inputRoll >= 0) addLeft = canard.roolAngleDown * inputRoll;
        if (inputRoll < 0) addLeft = canard.roolAngleUp * inputRoll;
        if (inputRoll >= 0) addRight = -canard.roolAngleUp * inputRoll;
        if (inputRoll < 0) addRight = -canard.roolAngleDown * inputRoll;

        // When enabled, the current angle of attack, clamped to the canard limits, is subtracted
        // from both sides, so the canards counter the airflow angle.
        if (canard.AoAResponse)
        {
            limitAoA = Mathf.Clamp(GetAoA(), -canard.limitAngleUp, canard.limitAngleDown);
        }

        // For example, pitch 1, pitchAngleDown 20, no roll, speedFactor 0.8 and no AoA term give
        // −16. That is clamped to [−limitAngleDown, limitAngleUp], and the stored angle then moves
        // about 8% of the way there per frame at 60 fps.
        canard.angleL = Mathf.Lerp(canard.angleL, Mathf.Clamp((-addUp + addLeft) * speedFactor - limitAoA, -canard.limitAngleDown, canard.limitAngleUp), wingResponse * Time.deltaTime);
        canard.angleR = Mathf.Lerp(canard.angleR, Mathf.Clamp((-addDown + addRight) * speedFactor - limitAoA, -canard.limitAngleDown, canard.limitAngleUp), wingResponse * Time.deltaTime);

        // Only local X is driven; Reverse of the side's reverse setting scales the angle before it
        // is added to the rest rotation captured in Start.
        if (canard.childs.wingLeft != null) canard.childs.wingLeft.transform.localEulerAngles = new Vector3(Reverse(canard.reverse.wingLeft) * canard.angleL, 0, 0) + canard.defaultRotL;
        if (canard.childs.wingRight != null) canard.childs.wingRight.transform.localEulerAngles = new Vector3(Reverse(canard.reverse.wingRight) * canard.angleR, 0, 0) + canard.defaultRotR;

    }

    /// <summary>
    /// Same pitch and roll mixing scheme as the canards, with every term's sign flipped and no
    /// angle-of-attack term.
    /// </summary>
    void moveWingsAileron(float inputPitch, float inputRoll, float speedFactor)
    {
        float addUp = 0.0f;
        float addDown = 0.0f;
        float addLeft = 0.0f;
        float addRight = 0.0f;

        // Negated gains mean positive pitch moves both ailerons by −pitchAngleDown × pitch.
        if (inputPitch >= 0) addUp = -aileron.pitchAngleDown * inputPitch;
        if (inputPitch < 0) addUp = -aileron.pitchAngleUp * inputPitch;
        if (inputPitch >= 0) addDown = -aileron.pitchAngleDown * inputPitch;
        if (inputPitch < 0) addDown = -aileron.pitchAngleUp * inputPitch;


        // Roll splits the sides: with roll 1, roolAngleDown 15 and roolAngleUp 10, left gets −15
        // and right gets +10 before speedFactor.
        if (inputRoll >= 0) addLeft = -aileron.roolAngleDown * inputRoll;
        if (inputRoll < 0) addLeft = -aileron.roolAngleUp * inputRoll;
        if (inputRoll >= 0) addRight = aileron.roolAngleUp * inputRoll;
        if (inputRoll < 0) addRight = aileron.roolAngleDown * inputRoll;

        // Both sides clamp to [−limitAngleUp, limitAngleDown]; the canards use the reverse order
        // of limits.
        aileron.angleL = Mathf.Lerp(aileron.angleL, Mathf.Clamp((addUp + addLeft) * speedFactor, -aileron.limitAngleUp, aileron.limitAngleDown), wingResponse * Time.deltaTime);
        aileron.angleR = Mathf.Lerp(aileron.angleR, Mathf.Clamp((addDown + addRight) * speedFactor, -aileron.limitAngleUp, aileron.limitAngleDown), wingResponse * Time.deltaTime);

        if (aileron.childs.wingLeft != null) aileron.childs.wingLeft.transform.localEulerAngles = new Vector3(Reverse(aileron.reverse.wingLeft) * aileron.angleL, 0, 0) + aileron.defaultRotL;
        if (aileron.childs.wingRight != null) aileron.childs.wingRight.transform.localEulerAngles = new Vector3(Reverse(aileron.reverse.wingRight) * aileron.angleR, 0, 0) + aileron.defaultRotR;

    }

    /// <summary>
    /// Same mixing as the canards but with pitch added instead of subtracted, clamped to
    /// [−limitAngleUp, limitAngleDown] on both sides.
    /// </summary>
    void moveWingsElevator(float inputPitch, float inputRoll, float speedFactor)
    {
        float addUp = 0.0f;
        float addDown = 0.0f;
        float addLeft = 0.0f;
        float addRight = 0.0f;
        float limitAoA = 0.0f;

        if (inputPitch >= 0) addUp = elevator.pitchAngleDown * inputPitch;
        if (inputPitch < 0) addUp = elevator.pitchAngleUp * inputPitch;
        if (inputPitch >= 0) addDown = elevator.pitchAngleDown * inputPitch;
        if (inputPitch < 0) addDown = elevator.pitchAngleUp * inputPitch;


        if (inputRoll >= 0) addLeft = elevator.roolAngleDown * inputRoll;
        if (inputRoll < 0) addLeft = elevator.roolAngleUp * inputRoll;
        if (inputRoll >= 0) addRight = -elevator.roolAngleUp * inputRoll;
        if (inputRoll < 0) addRight = -elevator.roolAngleDown * inputRoll;

        // With AoAResponse on, the clamped angle of attack is subtracted on both sides. For
        // example, an AoA of 8 inside the limits shifts both targets by −8.
        if (elevator.AoAResponse)
        {
            limitAoA = Mathf.Clamp(GetAoA(), -elevator.limitAngleUp, elevator.limitAngleDown);
        }

        elevator.angleL = Mathf.Lerp(elevator.angleL, Mathf.Clamp((addUp + addLeft) * speedFactor - limitAoA, -elevator.limitAngleUp, elevator.limitAngleDown), wingResponse * Time.deltaTime);
        elevator.angleR = Mathf.Lerp(elevator.angleR, Mathf.Clamp((addDown + addRight) * speedFactor - limitAoA, -elevator.limitAngleUp, elevator.limitAngleDown), wingResponse * Time.deltaTime);

        if (elevator.childs.wingLeft != null) elevator.childs.wingLeft.transform.localEulerAngles = new Vector3(Reverse(elevator.reverse.wingLeft) * elevator.angleL, 0, 0) + elevator.defaultRotL;
        if (elevator.childs.wingRight != null) elevator.childs.wingRight.transform.localEulerAngles = new Vector3(Reverse(elevator.reverse.wingRight) * elevator.angleR, 0, 0) + elevator.defaultRotR;


    }

    /// <summary>
    /// Drops the front flaps as speed falls below frontFlap.startOpenSpeed; control inputs play no
    /// part.
    /// </summary>
    void moveWingsFrontFlap(float speed)
    {
        float addUp = 0.0f;
        float addDown = 0.0f;

        // The flaps open over the lowest 30% of the band. With startOpenSpeed 100, speed 100 or
        // more gives 0, speed 85 gives 15 / 30 = 0.5, and speed 70 or less gives 1.
        float speedFactor = Mathf.Clamp01((frontFlap.startOpenSpeed - speed) / (frontFlap.startOpenSpeed * 0.3f));

        addUp = frontFlap.flapAngleDown * speedFactor;
        addDown = frontFlap.flapAngleDown * speedFactor;


        // Targets are clamped to [0, limitAngleDown], so front flaps only deflect one way. The
        // fixed 0.2 fraction moves the angle 20% of the gap each frame, so its pace depends on
        // frame rate.
        frontFlap.angleL = Mathf.Lerp(frontFlap.angleL, Mathf.Clamp(addUp, 0f, frontFlap.limitAngleDown), 0.2f);
        frontFlap.angleR = Mathf.Lerp(frontFlap.angleR, Mathf.Clamp(addDown, 0f, frontFlap.limitAngleDown), 0.2f);


        if (frontFlap.childs.wingLeft != null) frontFlap.childs.wingLeft.transform.localEulerAngles = new Vector3(Reverse(frontFlap.reverse.wingLeft) * frontFlap.angleL, 0, 0) + frontFlap.defaultRotL;
        if (frontFlap.childs.wingRight != null) frontFlap.childs.wingRight.transform.localEulerAngles = new Vector3(Reverse(frontFlap.reverse.wingRight) * frontFlap.angleR, 0, 0) + frontFlap.defaultRotR;
    }

    /// <summary>
    /// Trailing-edge flaps mix pitch and roll like the other surfaces, plus a speed-scheduled drop
    /// borrowed from the front flap settings.
    /// </summary>
    void moveWingsFlap(float inputPitch, float inputRoll, float speed, float speedFactor)
    {
        float addUp = 0.0f;
        float addDown = 0.0f;
        float addLeft = 0.0f;
        float addRight = 0.0f;

        // The drop schedule uses frontFlap.startOpenSpeed, so both flap sets open over the same
        // speed band; for example, speed 85 against a start of 100 gives 0.5.
        float response = Mathf.Clamp01((frontFlap.startOpenSpeed - speed) / (frontFlap.startOpenSpeed * 0.3f));

        if (inputPitch >= 0) addUp = flap.pitchAngleDown * inputPitch;
        if (inputPitch < 0) addUp = flap.pitchAngleUp * inputPitch;
        if (inputPitch >= 0) addDown = flap.pitchAngleDown * inputPitch;
        if (inputPitch < 0) addDown = flap.pitchAngleUp * inputPitch;

        // Roll enters with the gains swapped relative to the canards: positive roll uses
        // roolAngleUp on the left and −roolAngleDown on the right.
        if (inputRoll >= 0) addLeft = flap.roolAngleUp * inputRoll;
        if (inputRoll < 0) addLeft = flap.roolAngleDown * inputRoll;
        if (inputRoll >= 0) addRight = -flap.roolAngleDown * inputRoll;
        if (inputRoll < 0) addRight = -flap.roolAngleUp * inputRoll;

        // The drop adds flapAngleDown × response after the speedFactor scaling. For example, with
        // response 1, flapAngleDown 30 and no stick input, the target is 30, clamped to
        // [−limitAngleDown, limitAngleUp].
        flap.angleL = Mathf.Lerp(flap.angleL, Mathf.Clamp((addUp + addLeft) * speedFactor + flap.flapAngleDown * response, -flap.limitAngleDown, flap.limitAngleUp), wingResponse * Time.deltaTime);
        flap.angleR = Mathf.Lerp(flap.angleR, Mathf.Clamp((addDown + addRight) * speedFactor + flap.flapAngleDown * response, -flap.limitAngleDown, flap.limitAngleUp), wingResponse * Time.deltaTime);

        // Unlike the other surfaces, the reverse factor is negated here before it is applied to
        // the flap angle.
        if (flap.childs.wingLeft != null) flap.childs.wingLeft.transform.localEulerAngles = new Vector3(-Reverse(flap.reverse.wingLeft) * flap.angleL, 0, 0) + flap.defaultRotL;
        if (flap.childs.wingRight != null) flap.childs.wingRight.transform.localEulerAngles = new Vector3(-Reverse(flap.reverse.wingRight) * flap.angleR, 0, 0) + flap.defaultRotR;

    }

    /// <summary>
    /// Rudders combine yaw, pitch, roll and a rudder-brake splay that appears when the throttle is
    /// held well below zero.
    /// </summary>
    void moveWingsRudder(float inputPitch, float inputRoll, float inputYaw, float throttle, float speedFactor)
    {
        float addUp = 0.0f;
        float addDown = 0.0f;
        float addLeft = 0.0f;
        float addRight = 0.0f;

        float addUpYaw = 0.0f;
        float addDownYaw = 0.0f;
        float addUpRudderBrake = 0.0f;
        float addDownRudderBrake = 0.0f;

        // Yaw deflects both rudders the same way: positive yaw uses −yawAngleUp on the left and
        // −yawAngleDown on the right.
        if (inputYaw >= 0) addUpYaw = -rudder.yawAngleUp * inputYaw;
        if (inputYaw < 0) addUpYaw = -rudder.yawAngleDown * inputYaw;
        if (inputYaw >= 0) addDownYaw = -rudder.yawAngleDown * inputYaw;
        if (inputYaw < 0) addDownYaw = -rudder.yawAngleUp * inputYaw;

        // Pitch moves the two rudders oppositely: positive pitch adds on the left and subtracts on
        // the right.
        if (inputPitch >= 0) addUp = rudder.pitchAngleDown * inputPitch;
        if (inputPitch < 0) addUp = rudder.pitchAngleUp * inputPitch;
        if (inputPitch >= 0) addDown = -rudder.pitchAngleDown * inputPitch;
        if (inputPitch < 0) addDown = -rudder.pitchAngleUp * inputPitch;


        // Roll moves both rudders the same way, with roolAngleDown on the left and roolAngleUp on
        // the right for positive roll.
        if (inputRoll >= 0) addLeft = rudder.roolAngleDown * inputRoll;
        if (inputRoll < 0) addLeft = rudder.roolAngleUp * inputRoll;
        if (inputRoll >= 0) addRight = rudder.roolAngleUp * inputRoll;
        if (inputRoll < 0) addRight = rudder.roolAngleDown * inputRoll;

        // The brake needs throttle below −0.5. Its counter grows by Time.deltaTime up to
        // −(throttle + 0.5) × 2 × speedFactor; with throttle −1 and speedFactor 0.8, that ceiling
        // is 0.8.
        if (throttle < -0.5f)
        {
            // Mathf.Clamp also pulls the counter down at once if the ceiling drops. With throttle
            // −0.6 and speedFactor 0.4, the ceiling is 0.08, below the 0.2 threshold, so no splay
            // appears.
            rudderBrakeDeltaTimeFactor = Mathf.Clamp(rudderBrakeDeltaTimeFactor + Time.deltaTime,0,-(throttle + 0.5f) * 2f * speedFactor);
            // Splay starts once the counter passes 0.2 and grows with it: left gets
            // +brakeAngleDown × counter and right gets the negative.
            if(rudderBrakeDeltaTimeFactor > 0.2f)
            {
                addUpRudderBrake = rudder.brakeAngleDown * rudderBrakeDeltaTimeFactor;
                addDownRudderBrake = -rudder.brakeAngleDown * rudderBrakeDeltaTimeFactor;
            }
        }
        else
        {
            // Releasing the input drains the counter at one unit per second down to 0; Clamp01
            // also caps it at 1.
            rudderBrakeDeltaTimeFactor = Mathf.Clamp01(rudderBrakeDeltaTimeFactor - Time.deltaTime);
        }

        // The two sides use mirrored limits: the left clamps to [−limitAngleUp, limitAngleDown]
        // and the right to [−limitAngleDown, limitAngleUp]. The brake splay is scaled by
        // speedFactor again here along with every other term.
        rudder.angleL = Mathf.Lerp(rudder.angleL, Mathf.Clamp((addUp + addLeft + addUpYaw + addUpRudderBrake) * speedFactor, -rudder.limitAngleUp, rudder.limitAngleDown), wingResponse * Time.deltaTime);
        rudder.angleR = Mathf.Lerp(rudder.angleR, Mathf.Clamp((addDown + addRight + addDownYaw + addDownRudderBrake) * speedFactor, -rudder.limitAngleDown, rudder.limitAngleUp), wingResponse * Time.deltaTime);

        if (rudder.childs.wingLeft != null) rudder.childs.wingLeft.transform.localEulerAngles = new Vector3(Reverse(rudder.reverse.wingLeft) * rudder.angleL, 0, 0) + rudder.defaultRotL;
        if (rudder.childs.wingRight != null) rudder.childs.wingRight.transform.localEulerAngles = new Vector3(Reverse(rudder.reverse.wingRight) * rudder.angleR, 0, 0) + rudder.defaultRotR;

    }

    /// <summary>
    /// Deploys every air-brake panel to one shared target once the throttle has been held below
    /// −0.5 long enough.
    /// </summary>
    void moveWingsAirBrake(float throttle, float speedFactor)
    {
        float addAngle = 0;

        if (throttle < -0.5f)
        {
            // The counter's ceiling is (−throttle − 0.5) × 2: throttle −1 gives 1 and throttle
            // −0.75 gives 0.5. speedFactor plays no part in it.
            airBrakeDeltaTimeFactor = Mathf.Clamp(airBrakeDeltaTimeFactor + Time.deltaTime, 0, (-throttle - 0.5f) * 2f);
            // Deflection starts only once the counter passes 0.5 s. With throttle −0.75, the
            // ceiling is exactly 0.5, so the panels stay shut.
            if (airBrakeDeltaTimeFactor > 0.5f)
            {
                // The angle comes from the rudder's brakeAngleDown, so tuning that value changes
                // both the rudder splay and the air brakes.
                addAngle = rudder.brakeAngleDown * airBrakeDeltaTimeFactor;
            }
        }
        else
        {
            airBrakeDeltaTimeFactor = Mathf.Clamp01(airBrakeDeltaTimeFactor - Time.deltaTime);
        }

        for (int i = 0; i < airBrake.data.Length; i++)
        {
            // The target is clamped to [−limitAngleUp, 0], so panels deflect only when
            // brakeAngleDown × counter × speedFactor is negative; otherwise the target is 0.
            airBrake.data[i].angle = Mathf.Lerp(airBrake.data[i].angle, Mathf.Clamp(addAngle * speedFactor, -airBrake.limitAngleUp, 0), wingResponse * Time.deltaTime);
            airBrake.data[i].childs.wing.transform.localEulerAngles = new Vector3(airBrake.data[i].angle, 0, 0) + airBrake.data[i].defaultRot;
        }

    }

    /// <summary>
    /// For each left engine, eases the eight nozzle paddles, sizes and aims the flame, switches the
    /// afterburner glow, sets the player's engine volumes and reshapes the nozzle rim. Throttle
    /// arrives negated while the afterburner is on.
    /// </summary>
    void movePaddleLeft(float inputPitch, float inputRoll, float inputYaw, float throttleFactor, float speedFactor)
    {

        // With throttleResponse off, every throttle term below vanishes: paddles follow stick
        // input only, and the flame length target settles at 1.5.
        if (!engineLeft.throttleResponse) throttleFactor = 0;

        if (engineLeft.data.Length != 0)
        {
            for (int i = 0; i < engineLeft.data.Length; i++)
            {
                // The upper paddle follows pitch plus roll and half the throttle. For example,
                // limitAngleVertical 10, pitch 1, no roll, speedFactor 0.8 and no throttle give 8,
                // clamped to ±10. The lower paddle uses the opposite stick sum.
                engineLeft.data[i].anglePaddleO = Mathf.Lerp(engineLeft.data[i].anglePaddleO, Mathf.Clamp(engineLeft.limitAngleVertical * ((inputPitch + inputRoll) * speedFactor + throttleFactor * 0.5f), -engineLeft.limitAngleVertical, engineLeft.limitAngleVertical), wingResponse * Time.deltaTime);
                engineLeft.data[i].anglePaddleU = Mathf.Lerp(engineLeft.data[i].anglePaddleU, Mathf.Clamp(engineLeft.limitAngleVertical * ((-inputPitch - inputRoll) * speedFactor + throttleFactor * 0.5f), -engineLeft.limitAngleVertical, engineLeft.limitAngleVertical), wingResponse * Time.deltaTime);
                // Side paddles follow yaw only, not scaled by speedFactor, and the throttle term
                // opens them in opposite senses: left gets +0.5 × throttle and right −0.5 ×
                // throttle before the outer negation.
                engineLeft.data[i].anglePaddleL = Mathf.Lerp(engineLeft.data[i].anglePaddleL, Mathf.Clamp(engineLeft.limitAngleHorizontal * (inputYaw + throttleFactor * 0.5f), -engineLeft.limitAngleHorizontal, engineLeft.limitAngleHorizontal), wingResponse * Time.deltaTime);
                engineLeft.data[i].anglePaddleR = Mathf.Lerp(engineLeft.data[i].anglePaddleR, Mathf.Clamp(-engineLeft.limitAngleHorizontal * (inputYaw - throttleFactor * 0.5f), -engineLeft.limitAngleHorizontal, engineLeft.limitAngleHorizontal), wingResponse * Time.deltaTime);
                // Diagonal paddles use the average of the vertical and horizontal limits and
                // weight yaw by 1.5. With limits 10 and 20, the range is ±15.
                engineLeft.data[i].anglePaddleOL = Mathf.Lerp(engineLeft.data[i].anglePaddleOL, Mathf.Clamp((engineLeft.limitAngleVertical + engineLeft.limitAngleHorizontal) * 0.5f * ((inputPitch + inputRoll + inputYaw * 1.5f) * speedFactor + throttleFactor * 0.5f), -(engineLeft.limitAngleVertical + engineLeft.limitAngleHorizontal) * 0.5f, (engineLeft.limitAngleVertical + engineLeft.limitAngleHorizontal) * 0.5f), wingResponse * Time.deltaTime);
                engineLeft.data[i].anglePaddleOR = Mathf.Lerp(engineLeft.data[i].anglePaddleOR, Mathf.Clamp((engineLeft.limitAngleVertical + engineLeft.limitAngleHorizontal) * 0.5f * ((inputPitch + inputRoll - inputYaw * 1.5f) * speedFactor + throttleFactor * 0.5f), -(engineLeft.limitAngleVertical + engineLeft.limitAngleHorizontal) * 0.5f, (engineLeft.limitAngleVertical + engineLeft.limitAngleHorizontal) * 0.5f), wingResponse * Time.deltaTime);
                // The lower diagonals negate the whole product, so their throttle term enters as
                // −throttle × 0.5 inside and ends up with the same sign as the upper diagonals.
                engineLeft.data[i].anglePaddleUL = Mathf.Lerp(engineLeft.data[i].anglePaddleUL, Mathf.Clamp(-(engineLeft.limitAngleVertical + engineLeft.limitAngleHorizontal) * 0.5f * ((inputPitch + inputRoll - inputYaw * 1.5f) * speedFactor - throttleFactor * 0.5f), -(engineLeft.limitAngleVertical + engineLeft.limitAngleHorizontal) * 0.5f, (engineLeft.limitAngleVertical + engineLeft.limitAngleHorizontal) * 0.5f), wingResponse * Time.deltaTime);
                engineLeft.data[i].anglePaddleUR = Mathf.Lerp(engineLeft.data[i].anglePaddleUR, Mathf.Clamp(-(engineLeft.limitAngleVertical + engineLeft.limitAngleHorizontal) * 0.5f * ((inputPitch + inputRoll + inputYaw * 1.5f) * speedFactor - throttleFactor * 0.5f), -(engineLeft.limitAngleVertical + engineLeft.limitAngleHorizontal) * 0.5f, (engineLeft.limitAngleVertical + engineLeft.limitAngleHorizontal) * 0.5f), wingResponse * Time.deltaTime);

                // Each paddle turns on local X only, scaled by its own reverse factor and added to
                // the rest rotation from Start; missing paddles are skipped.
                if (engineLeft.data[i].childs.paddleOver != null) engineLeft.data[i].childs.paddleOver.transform.localEulerAngles = new Vector3(Reverse(engineLeft.data[i].reverse.wingOver) * engineLeft.data[i].anglePaddleO, 0, 0) + engineLeft.data[i].defaultRotPaddleO;
                if (engineLeft.data[i].childs.paddleUnder != null) engineLeft.data[i].childs.paddleUnder.transform.localEulerAngles = new Vector3(Reverse(engineLeft.data[i].reverse.wingUnder) * engineLeft.data[i].anglePaddleU, 0, 0) + engineLeft.data[i].defaultRotPaddleU;
                if (engineLeft.data[i].childs.paddleLeft != null) engineLeft.data[i].childs.paddleLeft.transform.localEulerAngles = new Vector3(Reverse(engineLeft.data[i].reverse.wingLeft) * engineLeft.data[i].anglePaddleL, 0, 0) + engineLeft.data[i].defaultRotPaddleL;
                if (engineLeft.data[i].childs.paddleRight != null) engineLeft.data[i].childs.paddleRight.transform.localEulerAngles = new Vector3(Reverse(engineLeft.data[i].reverse.wingRight) * engineLeft.data[i].anglePaddleR, 0, 0) + engineLeft.data[i].defaultRotPaddleR;
                if (engineLeft.data[i].childs.paddleOverLeft != null) engineLeft.data[i].childs.paddleOverLeft.transform.localEulerAngles = new Vector3(Reverse(engineLeft.data[i].reverse.wingOverLeft) * engineLeft.data[i].anglePaddleOL, 0, 0) + engineLeft.data[i].defaultRotPaddleOL;
                if (engineLeft.data[i].childs.paddleOverRight != null) engineLeft.data[i].childs.paddleOverRight.transform.localEulerAngles = new Vector3(Reverse(engineLeft.data[i].reverse.wingOverRight) * engineLeft.data[i].anglePaddleOR, 0, 0) + engineLeft.data[i].defaultRotPaddleOR;
                if (engineLeft.data[i].childs.paddleUnderLeft != null) engineLeft.data[i].childs.paddleUnderLeft.transform.localEulerAngles = new Vector3(Reverse(engineLeft.data[i].reverse.wingUnderLeft) * engineLeft.data[i].anglePaddleUL, 0, 0) + engineLeft.data[i].defaultRotPaddleUL;
                if (engineLeft.data[i].childs.paddleUnderRight != null) engineLeft.data[i].childs.paddleUnderRight.transform.localEulerAngles = new Vector3(Reverse(engineLeft.data[i].reverse.wingUnderRight) * engineLeft.data[i].anglePaddleUR, 0, 0) + engineLeft.data[i].defaultRotPaddleUR;


                // While Parking, flames and sounds are silenced in the else branch, but the
                // paddles above and the nozzle rim below still update.
                if (airPlane.flightStates != Common.FlightStatesEnum.Parking)
                {
                    if (airPlane.inputAfterBurner)
                    {
                        // Here throttleFactor is −inputThrottle, so −throttleFactor + 1.5 equals
                        // the throttle + 1.5 target used in the else branch. Throttle 1 gives 2.5
                        // times the rest length and throttle −1 gives 0.5. The fixed 0.05 fraction
                        // makes the pace frame-rate dependent.
                        engineLeft.data[i].burnerLengthScale = Mathf.Lerp(engineLeft.data[i].burnerLengthScale, -throttleFactor + 1f + 0.5f, 0.05f);
                        engineLeft.data[i].burnerScale = Mathf.Lerp(engineLeft.data[i].burnerScale, engineLeft.limitNozzleScale, wingResponse * Time.deltaTime);
                    }
                    else
                    {
                        engineLeft.data[i].burnerLengthScale = Mathf.Lerp(engineLeft.data[i].burnerLengthScale, throttleFactor + 1f + 0.5f, 0.05f);
                        // Without afterburner, the width target rises as throttle falls. With
                        // limitNozzleScale 1.4, throttle 1 gives 1.0, throttle 0 gives 1.2 and
                        // throttle −1 gives 1.4. Afterburner drives it straight to the limit.
                        engineLeft.data[i].burnerScale = Mathf.Lerp(engineLeft.data[i].burnerScale, (1f - throttleFactor) * 0.5f * (engineLeft.limitNozzleScale - 1f) + 1f, wingResponse * Time.deltaTime);
                    }

                    // Two RandLocal calls per engine each frame add up to FieldScale of random
                    // length to the flame, which makes it flicker. The inner flame keeps its rest
                    // length plus that jitter and only takes the width scaling.
                    engineLeft.data[i].childs.burner.transform.localScale = new Vector3(engineLeft.data[i].defaultScaleBurner.x * engineLeft.data[i].burnerScale, engineLeft.data[i].defaultScaleBurner.y * engineLeft.data[i].burnerScale, engineLeft.data[i].defaultScaleBurner.z * engineLeft.data[i].burnerLengthScale + FieldScale * RandLocal());
                    engineLeft.data[i].childs.burnerInner.transform.localScale = new Vector3(engineLeft.data[i].defaultScaleBurner.x * engineLeft.data[i].burnerScale, engineLeft.data[i].defaultScaleBurner.y * engineLeft.data[i].burnerScale, engineLeft.data[i].defaultScaleBurner.z + FieldScale * RandLocal());
                    // The flame tilts with the lower-paddle stick mix on X and opposite to yaw on
                    // Y, each clamped to the engine limits; throttle plays no part.
                    engineLeft.data[i].angleBurnerX = Mathf.Lerp(engineLeft.data[i].angleBurnerX, Mathf.Clamp(engineLeft.limitAngleVertical * ((-inputPitch - inputRoll) * speedFactor), -engineLeft.limitAngleVertical, engineLeft.limitAngleVertical), wingResponse * Time.deltaTime);
                    engineLeft.data[i].angleBurnerY = Mathf.Lerp(engineLeft.data[i].angleBurnerY, Mathf.Clamp(-engineLeft.limitAngleHorizontal * inputYaw * speedFactor, -engineLeft.limitAngleHorizontal, engineLeft.limitAngleHorizontal), wingResponse * Time.deltaTime);


                    if (engineLeft.data[i].childs.burner != null) engineLeft.data[i].childs.burner.transform.localEulerAngles = new Vector3(engineLeft.data[i].angleBurnerX, engineLeft.data[i].angleBurnerY, 0) + engineLeft.data[i].defaultRotBurner;
                    if (engineLeft.data[i].childs.burnerInner != null)
                    {
                        // The red glows follow the afterburner input. The activeSelf checks make
                        // SetActive run only on a change, not every frame.
                        if (airPlane.inputAfterBurner && !engineLeft.data[i].childs.innerRed.activeSelf) engineLeft.data[i].childs.innerRed.SetActive(true);
                        if (!airPlane.inputAfterBurner && engineLeft.data[i].childs.innerRed.activeSelf) engineLeft.data[i].childs.innerRed.SetActive(false);
                    }
                    if (engineLeft.data[i].childs.burner != null)
                    {
                        if (airPlane.inputAfterBurner && !engineLeft.data[i].childs.outsideRed.activeSelf) engineLeft.data[i].childs.outsideRed.SetActive(true);
                        if (!airPlane.inputAfterBurner && engineLeft.data[i].childs.outsideRed.activeSelf) engineLeft.data[i].childs.outsideRed.SetActive(false);
                    }
                    
                    // Only the player's aircraft sets volumes here. Its sources are created in
                    // Start whenever a PlayerController is present, so these references are set.
                    if (GetComponent<PlayerController>())
                    {
                        if(airPlane.inputAfterBurner)
                        {
                        // The target is (throttle × 0.45 + 0.55) × gain × volumeSE ×
                        // MasterVolumeSE, which spans 0.1 to 1 before the gain. For example,
                        // throttle 0 with the afterburner turbine gain of 0.2 gives 0.11 times the
                        // volume settings.
                        engineLeft.data[i].turbineSEMaker.GetComponent<AudioSource>().volume = Mathf.Lerp(engineLeft.data[i].turbineSEMaker.GetComponent<AudioSource>().volume, ((float)airPlane.inputThrottle * 0.45f + 0.55f) * 0.2f * MyAccount.volumeSE * Common.MasterVolumeSE, 0.2f);
                        engineLeft.data[i].burnerSEMaker.GetComponent<AudioSource>().volume = Mathf.Lerp(engineLeft.data[i].burnerSEMaker.GetComponent<AudioSource>().volume, ((float)airPlane.inputThrottle * 0.45f + 0.55f) * 1.0f * MyAccount.volumeSE * Common.MasterVolumeSE, 0.2f);
                        }
                        else
                        {
                        // Without afterburner the turbine's gain rises to 0.4, while the burner
                        // fades to silence at the deltaTime-scaled rate instead of the fixed 0.2
                        // fraction.
                        engineLeft.data[i].turbineSEMaker.GetComponent<AudioSource>().volume = Mathf.Lerp(engineLeft.data[i].turbineSEMaker.GetComponent<AudioSource>().volume, ((float)airPlane.inputThrottle * 0.45f + 0.55f) * 0.4f * MyAccount.volumeSE * Common.MasterVolumeSE, 0.2f);
                        engineLeft.data[i].burnerSEMaker.GetComponent<AudioSource>().volume = Mathf.Lerp(engineLeft.data[i].burnerSEMaker.GetComponent<AudioSource>().volume, 0, wingResponse * Time.deltaTime);
                        }
                    }

                }
                else
                {
                    // Parking hides both flames. The null checks are needed because non-player
                    // aircraft outside event scenes get no sound sources.
                    engineLeft.data[i].childs.burner.transform.localScale = Vector3.zero;
                    engineLeft.data[i].childs.burnerInner.transform.localScale = Vector3.zero;
                    if (engineLeft.data[i].turbineSEMaker != null) engineLeft.data[i].turbineSEMaker.GetComponent<AudioSource>().volume = 0;
                    if (engineLeft.data[i].burnerSEMaker != null) engineLeft.data[i].burnerSEMaker.GetComponent<AudioSource>().volume = 0;
                }

                // The rim is rebuilt from the current flame width every frame. A limitNozzleScale
                // of 0 or less turns this off.
                if (engineLeft.data[i].childs.nozzle != null && engineLeft.limitNozzleScale > 0)
                {
                    Mesh mesh = engineLeft.data[i].childs.nozzle.GetComponent<MeshFilter>().mesh;
                    Vector3[] vert = mesh.vertices;
                    Vector3 endCenterPoint = engineLeft.data[i].nozzleCenterEndPos;

                    for (int j = 0; j < vert.Length; j++)
                    {
                        if (vert[j].y < engineLeft.data[i].nozzleCenterPos.y)
                        {
                            // Each lower vertex keeps its direction from the end centre but is set
                            // to nozzleRadius × burnerScale away. With radius 0.5 and burnerScale
                            // 1.2, it lands 0.6 away. Only the direction of the current position
                            // is used, so repeating this each frame doesn't compound.
                            vert[j] = (vert[j] - endCenterPoint).normalized * (engineLeft.data[i].nozzleRadius * engineLeft.data[i].burnerScale) + endCenterPoint;
                        }
                    }
                    // Writing the array back is what changes the mesh; the vertices array taken
                    // above is a separate copy.
                    mesh.vertices = vert;

                }
            }
        }
    }

    /// <summary>
    /// Mirrors movePaddleLeft for the right engines, with roll subtracted instead of added in every
    /// vertical and diagonal paddle term and in the flame's X tilt.
    /// </summary>
    void movePaddleRight(float inputPitch, float inputRoll, float inputYaw, float throttleFactor, float speedFactor)
    {

        if (!engineRight.throttleResponse) throttleFactor = 0;

        if (engineRight.data.Length != 0)
        {
            for (int i = 0; i < engineRight.data.Length; i++)
            {
                // With roll 1, no pitch, limit 10 and speedFactor 1, the upper paddle's target is
                // −10 here, against +10 on a left engine, so the two sides move oppositely in a
                // roll.
                engineRight.data[i].anglePaddleO = Mathf.Lerp(engineRight.data[i].anglePaddleO, Mathf.Clamp(engineRight.limitAngleVertical * ((inputPitch - inputRoll) * speedFactor + throttleFactor * 0.5f), -engineRight.limitAngleVertical, engineRight.limitAngleVertical), wingResponse * Time.deltaTime);
                engineRight.data[i].anglePaddleU = Mathf.Lerp(engineRight.data[i].anglePaddleU, Mathf.Clamp(engineRight.limitAngleVertical * ((-inputPitch + inputRoll) * speedFactor + throttleFactor * 0.5f), -engineRight.limitAngleVertical, engineRight.limitAngleVertical), wingResponse * Time.deltaTime);
                engineRight.data[i].anglePaddleL = Mathf.Lerp(engineRight.data[i].anglePaddleL, Mathf.Clamp(engineRight.limitAngleHorizontal * (inputYaw + throttleFactor * 0.5f), -engineRight.limitAngleHorizontal, engineRight.limitAngleHorizontal), wingResponse * Time.deltaTime);
                engineRight.data[i].anglePaddleR = Mathf.Lerp(engineRight.data[i].anglePaddleR, Mathf.Clamp(-engineRight.limitAngleHorizontal * (inputYaw - throttleFactor * 0.5f), -engineRight.limitAngleHorizontal, engineRight.limitAngleHorizontal), wingResponse * Time.deltaTime);
                engineRight.data[i].anglePaddleOL = Mathf.Lerp(engineRight.data[i].anglePaddleOL, Mathf.Clamp((engineRight.limitAngleVertical + engineRight.limitAngleHorizontal) * 0.5f * ((inputPitch - inputRoll + inputYaw * 1.5f) * speedFactor + throttleFactor * 0.5f), -(engineRight.limitAngleVertical + engineRight.limitAngleHorizontal) * 0.5f, (engineRight.limitAngleVertical + engineRight.limitAngleHorizontal) * 0.5f), wingResponse * Time.deltaTime);
                engineRight.data[i].anglePaddleOR = Mathf.Lerp(engineRight.data[i].anglePaddleOR, Mathf.Clamp((engineRight.limitAngleVertical + engineRight.limitAngleHorizontal) * 0.5f * ((inputPitch - inputRoll - inputYaw * 1.5f) * speedFactor + throttleFactor * 0.5f), -(engineRight.limitAngleVertical + engineRight.limitAngleHorizontal) * 0.5f, (engineRight.limitAngleVertical + engineRight.limitAngleHorizontal) * 0.5f), wingResponse * Time.deltaTime);
                engineRight.data[i].anglePaddleUL = Mathf.Lerp(engineRight.data[i].anglePaddleUL, Mathf.Clamp(-(engineRight.limitAngleVertical + engineRight.limitAngleHorizontal) * 0.5f * ((inputPitch - inputRoll - inputYaw * 1.5f) * speedFactor - throttleFactor * 0.5f), -(engineRight.limitAngleVertical + engineRight.limitAngleHorizontal) * 0.5f, (engineRight.limitAngleVertical + engineRight.limitAngleHorizontal) * 0.5f), wingResponse * Time.deltaTime);
                engineRight.data[i].anglePaddleUR = Mathf.Lerp(engineRight.data[i].anglePaddleUR, Mathf.Clamp(-(engineRight.limitAngleVertical + engineRight.limitAngleHorizontal) * 0.5f * ((inputPitch - inputRoll + inputYaw * 1.5f) * speedFactor - throttleFactor * 0.5f), -(engineRight.limitAngleVertical + engineRight.limitAngleHorizontal) * 0.5f, (engineRight.limitAngleVertical + engineRight.limitAngleHorizontal) * 0.5f), wingResponse * Time.deltaTime);

                if (engineRight.data[i].childs.paddleOver != null) engineRight.data[i].childs.paddleOver.transform.localEulerAngles = new Vector3(Reverse(engineRight.data[i].reverse.wingOver) * engineRight.data[i].anglePaddleO, 0, 0) + engineRight.data[i].defaultRotPaddleO;
                if (engineRight.data[i].childs.paddleUnder != null) engineRight.data[i].childs.paddleUnder.transform.localEulerAngles = new Vector3(Reverse(engineRight.data[i].reverse.wingUnder) * engineRight.data[i].anglePaddleU, 0, 0) + engineRight.data[i].defaultRotPaddleU;
                if (engineRight.data[i].childs.paddleLeft != null) engineRight.data[i].childs.paddleLeft.transform.localEulerAngles = new Vector3(Reverse(engineRight.data[i].reverse.wingLeft) * engineRight.data[i].anglePaddleL, 0, 0) + engineRight.data[i].defaultRotPaddleL;
                if (engineRight.data[i].childs.paddleRight != null) engineRight.data[i].childs.paddleRight.transform.localEulerAngles = new Vector3(Reverse(engineRight.data[i].reverse.wingRight) * engineRight.data[i].anglePaddleR, 0, 0) + engineRight.data[i].defaultRotPaddleR;
                if (engineRight.data[i].childs.paddleOverLeft != null) engineRight.data[i].childs.paddleOverLeft.transform.localEulerAngles = new Vector3(Reverse(engineRight.data[i].reverse.wingOverLeft) * engineRight.data[i].anglePaddleOL, 0, 0) + engineRight.data[i].defaultRotPaddleOL;
                if (engineRight.data[i].childs.paddleOverRight != null) engineRight.data[i].childs.paddleOverRight.transform.localEulerAngles = new Vector3(Reverse(engineRight.data[i].reverse.wingOverRight) * engineRight.data[i].anglePaddleOR, 0, 0) + engineRight.data[i].defaultRotPaddleOR;
                if (engineRight.data[i].childs.paddleUnderLeft != null) engineRight.data[i].childs.paddleUnderLeft.transform.localEulerAngles = new Vector3(Reverse(engineRight.data[i].reverse.wingUnderLeft) * engineRight.data[i].anglePaddleUL, 0, 0) + engineRight.data[i].defaultRotPaddleUL;
                if (engineRight.data[i].childs.paddleUnderRight != null) engineRight.data[i].childs.paddleUnderRight.transform.localEulerAngles = new Vector3(Reverse(engineRight.data[i].reverse.wingUnderRight) * engineRight.data[i].anglePaddleUR, 0, 0) + engineRight.data[i].defaultRotPaddleUR;


                if (airPlane.flightStates != Common.FlightStatesEnum.Parking)
                {
                    if (airPlane.inputAfterBurner)
                    {
                        engineRight.data[i].burnerLengthScale = Mathf.Lerp(engineRight.data[i].burnerLengthScale, -throttleFactor + 1f + 0.5f, 0.05f);
                        engineRight.data[i].burnerScale = Mathf.Lerp(engineRight.data[i].burnerScale, engineRight.limitNozzleScale, wingResponse * Time.deltaTime);
                    }
                    else
                    {
                        engineRight.data[i].burnerLengthScale = Mathf.Lerp(engineRight.data[i].burnerLengthScale, throttleFactor + 1f + 0.5f, 0.05f);
                        engineRight.data[i].burnerScale = Mathf.Lerp(engineRight.data[i].burnerScale, (1f - throttleFactor) * 0.5f * (engineRight.limitNozzleScale - 1f) + 1f, wingResponse * Time.deltaTime);
                    }

                    engineRight.data[i].childs.burner.transform.localScale = new Vector3(engineRight.data[i].defaultScaleBurner.x * engineRight.data[i].burnerScale, engineRight.data[i].defaultScaleBurner.y * engineRight.data[i].burnerScale, engineRight.data[i].defaultScaleBurner.z * engineRight.data[i].burnerLengthScale + FieldScale * RandLocal());
                    engineRight.data[i].childs.burnerInner.transform.localScale = new Vector3(engineRight.data[i].defaultScaleBurner.x * engineRight.data[i].burnerScale, engineRight.data[i].defaultScaleBurner.y * engineRight.data[i].burnerScale, engineRight.data[i].defaultScaleBurner.z + FieldScale * RandLocal());
                    // Flame X tilt follows −pitch + roll, mirroring the left group's −pitch −
                    // roll.
                    engineRight.data[i].angleBurnerX = Mathf.Lerp(engineRight.data[i].angleBurnerX, Mathf.Clamp(engineRight.limitAngleVertical * ((-inputPitch + inputRoll) * speedFactor), -engineRight.limitAngleVertical, engineRight.limitAngleVertical), wingResponse * Time.deltaTime);
                    engineRight.data[i].angleBurnerY = Mathf.Lerp(engineRight.data[i].angleBurnerY, Mathf.Clamp(-engineRight.limitAngleHorizontal * inputYaw * speedFactor, -engineRight.limitAngleHorizontal, engineRight.limitAngleHorizontal), wingResponse * Time.deltaTime);


                    if (engineRight.data[i].childs.burner != null) engineRight.data[i].childs.burner.transform.localEulerAngles = new Vector3(engineRight.data[i].angleBurnerX, engineRight.data[i].angleBurnerY, 0) + engineRight.data[i].defaultRotBurner;
                    if (engineRight.data[i].childs.burnerInner != null)
                    {
                        if (airPlane.inputAfterBurner && !engineRight.data[i].childs.innerRed.activeSelf) engineRight.data[i].childs.innerRed.SetActive(true);
                        if (!airPlane.inputAfterBurner && engineRight.data[i].childs.innerRed.activeSelf) engineRight.data[i].childs.innerRed.SetActive(false);
                    }
                    if (engineRight.data[i].childs.burner != null)
                    {
                        if (airPlane.inputAfterBurner && !engineRight.data[i].childs.outsideRed.activeSelf) engineRight.data[i].childs.outsideRed.SetActive(true);
                        if (!airPlane.inputAfterBurner && engineRight.data[i].childs.outsideRed.activeSelf) engineRight.data[i].childs.outsideRed.SetActive(false);
                    }

                    // Same volume targets and fade rates as the left group; the right group's
                    // sources were created under the same PlayerController or event-mode
                    // condition.
                    if (GetComponent<PlayerController>())
                    {
                        if (airPlane.inputAfterBurner)
                        {
                            engineRight.data[i].turbineSEMaker.GetComponent<AudioSource>().volume = Mathf.Lerp(engineRight.data[i].turbineSEMaker.GetComponent<AudioSource>().volume, ((float)airPlane.inputThrottle * 0.45f + 0.55f) * 0.2f * MyAccount.volumeSE * Common.MasterVolumeSE, 0.2f);
                            engineRight.data[i].burnerSEMaker.GetComponent<AudioSource>().volume = Mathf.Lerp(engineRight.data[i].burnerSEMaker.GetComponent<AudioSource>().volume, ((float)airPlane.inputThrottle * 0.45f + 0.55f) * 1.0f * MyAccount.volumeSE * Common.MasterVolumeSE, 0.2f);
                        }
                        else
                        {
                            engineRight.data[i].turbineSEMaker.GetComponent<AudioSource>().volume = Mathf.Lerp(engineRight.data[i].turbineSEMaker.GetComponent<AudioSource>().volume, ((float)airPlane.inputThrottle * 0.45f + 0.55f) * 0.4f * MyAccount.volumeSE * Common.MasterVolumeSE, 0.2f);
                            engineRight.data[i].burnerSEMaker.GetComponent<AudioSource>().volume = Mathf.Lerp(engineRight.data[i].burnerSEMaker.GetComponent<AudioSource>().volume, 0, wingResponse * Time.deltaTime);
                        }
                    }

                }
                else
                {
                    engineRight.data[i].childs.burner.transform.localScale = Vector3.zero;
                    engineRight.data[i].childs.burnerInner.transform.localScale = Vector3.zero;
                    if (engineRight.data[i].turbineSEMaker != null) engineRight.data[i].turbineSEMaker.GetComponent<AudioSource>().volume = 0;
                    if (engineRight.data[i].burnerSEMaker != null) engineRight.data[i].burnerSEMaker.GetComponent<AudioSource>().volume = 0;
                }

                // The rim is reshaped exactly as on the left, from this engine's own measured
                // centres and radius.
                if (engineRight.data[i].childs.nozzle != null && engineRight.limitNozzleScale > 0)
                {
                    Mesh mesh = engineRight.data[i].childs.nozzle.GetComponent<MeshFilter>().mesh;
                    Vector3[] vert = mesh.vertices;
                    Vector3 endCenterPoint = engineRight.data[i].nozzleCenterEndPos;

                    for (int j = 0; j < vert.Length; j++)
                    {
                        if (vert[j].y < engineRight.data[i].nozzleCenterPos.y)
                        {
                            vert[j] = (vert[j] - endCenterPoint).normalized * (engineRight.data[i].nozzleRadius * engineRight.data[i].burnerScale) + endCenterPoint;
                        }
                    }
                    mesh.vertices = vert;

                }

            }
        }
    }

    /// <summary>
    /// Centre engines follow pitch and yaw but ignore roll in every paddle term; only the flame's X
    /// tilt mixes in roll.
    /// </summary>
    void movePaddleCenter(float inputPitch, float inputRoll, float inputYaw, float throttleFactor, float speedFactor)
    {
        if (!engineCenter.throttleResponse) throttleFactor = 0;

        if (engineCenter.data.Length != 0)
        {
            for (int i = 0; i < engineCenter.data.Length; i++)
            {
                // Here the throttle term is subtracted for both the upper and lower paddles, where
                // the side groups add it. With limit 10, no pitch and throttle 1, both target −5.
                engineCenter.data[i].anglePaddleO = Mathf.Lerp(engineCenter.data[i].anglePaddleO, Mathf.Clamp(engineCenter.limitAngleVertical * (inputPitch * speedFactor - throttleFactor * 0.5f), -engineCenter.limitAngleVertical, engineCenter.limitAngleVertical), wingResponse * Time.deltaTime);
                engineCenter.data[i].anglePaddleU = Mathf.Lerp(engineCenter.data[i].anglePaddleU, Mathf.Clamp(engineCenter.limitAngleVertical * (-inputPitch * speedFactor - throttleFactor * 0.5f), -engineCenter.limitAngleVertical, engineCenter.limitAngleVertical), wingResponse * Time.deltaTime);
                engineCenter.data[i].anglePaddleL = Mathf.Lerp(engineCenter.data[i].anglePaddleL, Mathf.Clamp(engineCenter.limitAngleHorizontal * (inputYaw + throttleFactor * 0.5f), -engineCenter.limitAngleHorizontal, engineCenter.limitAngleHorizontal), wingResponse * Time.deltaTime);
                engineCenter.data[i].anglePaddleR = Mathf.Lerp(engineCenter.data[i].anglePaddleR, Mathf.Clamp(-engineCenter.limitAngleHorizontal * (inputYaw - throttleFactor * 0.5f), -engineCenter.limitAngleHorizontal, engineCenter.limitAngleHorizontal), wingResponse * Time.deltaTime);
                // The diagonals drop the roll term. With pitch 0.5, yaw 0, speedFactor 1 and no
                // throttle, an average limit of 15 gives 7.5 for the upper diagonals.
                engineCenter.data[i].anglePaddleOL = Mathf.Lerp(engineCenter.data[i].anglePaddleOL, Mathf.Clamp((engineCenter.limitAngleVertical + engineCenter.limitAngleHorizontal) * 0.5f * ((inputPitch + inputYaw * 1.5f) * speedFactor + throttleFactor * 0.5f), -(engineCenter.limitAngleVertical + engineCenter.limitAngleHorizontal) * 0.5f, (engineCenter.limitAngleVertical + engineCenter.limitAngleHorizontal) * 0.5f), wingResponse * Time.deltaTime);
                engineCenter.data[i].anglePaddleOR = Mathf.Lerp(engineCenter.data[i].anglePaddleOR, Mathf.Clamp((engineCenter.limitAngleVertical + engineCenter.limitAngleHorizontal) * 0.5f * ((inputPitch - inputYaw * 1.5f) * speedFactor + throttleFactor * 0.5f), -(engineCenter.limitAngleVertical + engineCenter.limitAngleHorizontal) * 0.5f, (engineCenter.limitAngleVertical + engineCenter.limitAngleHorizontal) * 0.5f), wingResponse * Time.deltaTime);
                engineCenter.data[i].anglePaddleUL = Mathf.Lerp(engineCenter.data[i].anglePaddleUL, Mathf.Clamp(-(engineCenter.limitAngleVertical + engineCenter.limitAngleHorizontal) * 0.5f * ((inputPitch - inputYaw * 1.5f) * speedFactor - throttleFactor * 0.5f), -(engineCenter.limitAngleVertical + engineCenter.limitAngleHorizontal) * 0.5f, (engineCenter.limitAngleVertical + engineCenter.limitAngleHorizontal) * 0.5f), wingResponse * Time.deltaTime);
                engineCenter.data[i].anglePaddleUR = Mathf.Lerp(engineCenter.data[i].anglePaddleUR, Mathf.Clamp(-(engineCenter.limitAngleVertical + engineCenter.limitAngleHorizontal) * 0.5f * ((inputPitch + inputYaw * 1.5f) * speedFactor - throttleFactor * 0.5f), -(engineCenter.limitAngleVertical + engineCenter.limitAngleHorizontal) * 0.5f, (engineCenter.limitAngleVertical + engineCenter.limitAngleHorizontal) * 0.5f), wingResponse * Time.deltaTime);



                if (engineCenter.data[i].childs.paddleOver != null) engineCenter.data[i].childs.paddleOver.transform.localEulerAngles = new Vector3(Reverse(engineCenter.data[i].reverse.wingOver) * engineCenter.data[i].anglePaddleO, 0, 0) + engineCenter.data[i].defaultRotPaddleO;
                if (engineCenter.data[i].childs.paddleUnder != null) engineCenter.data[i].childs.paddleUnder.transform.localEulerAngles = new Vector3(Reverse(engineCenter.data[i].reverse.wingUnder) * engineCenter.data[i].anglePaddleU, 0, 0) + engineCenter.data[i].defaultRotPaddleU;
                if (engineCenter.data[i].childs.paddleLeft != null) engineCenter.data[i].childs.paddleLeft.transform.localEulerAngles = new Vector3(Reverse(engineCenter.data[i].reverse.wingLeft) * engineCenter.data[i].anglePaddleL, 0, 0) + engineCenter.data[i].defaultRotPaddleL;
                if (engineCenter.data[i].childs.paddleRight != null) engineCenter.data[i].childs.paddleRight.transform.localEulerAngles = new Vector3(Reverse(engineCenter.data[i].reverse.wingRight) * engineCenter.data[i].anglePaddleR, 0, 0) + engineCenter.data[i].defaultRotPaddleR;
                if (engineCenter.data[i].childs.paddleOverLeft != null) engineCenter.data[i].childs.paddleOverLeft.transform.localEulerAngles = new Vector3(Reverse(engineCenter.data[i].reverse.wingOverLeft) * engineCenter.data[i].anglePaddleOL, 0, 0) + engineCenter.data[i].defaultRotPaddleOL;
                if (engineCenter.data[i].childs.paddleOverRight != null) engineCenter.data[i].childs.paddleOverRight.transform.localEulerAngles = new Vector3(Reverse(engineCenter.data[i].reverse.wingOverRight) * engineCenter.data[i].anglePaddleOR, 0, 0) + engineCenter.data[i].defaultRotPaddleOR;
                if (engineCenter.data[i].childs.paddleUnderLeft != null) engineCenter.data[i].childs.paddleUnderLeft.transform.localEulerAngles = new Vector3(Reverse(engineCenter.data[i].reverse.wingUnderLeft) * engineCenter.data[i].anglePaddleUL, 0, 0) + engineCenter.data[i].defaultRotPaddleUL;
                if (engineCenter.data[i].childs.paddleUnderRight != null) engineCenter.data[i].childs.paddleUnderRight.transform.localEulerAngles = new Vector3(Reverse(engineCenter.data[i].reverse.wingUnderRight) * engineCenter.data[i].anglePaddleUR, 0, 0) + engineCenter.data[i].defaultRotPaddleUR;


                if (airPlane.flightStates != Common.FlightStatesEnum.Parking)
                {
                    if (airPlane.inputAfterBurner)
                    {
                        engineCenter.data[i].burnerLengthScale = Mathf.Lerp(engineCenter.data[i].burnerLengthScale, -throttleFactor + 1f + 0.5f, 0.05f);
                        engineCenter.data[i].burnerScale = Mathf.Lerp(engineCenter.data[i].burnerScale, engineCenter.limitNozzleScale, wingResponse * Time.deltaTime);
                    }
                    else
                    {
                        engineCenter.data[i].burnerLengthScale = Mathf.Lerp(engineCenter.data[i].burnerLengthScale, throttleFactor + 1f + 0.5f, 0.05f);
                        engineCenter.data[i].burnerScale = Mathf.Lerp(engineCenter.data[i].burnerScale, (1f - throttleFactor) * 0.5f * (engineCenter.limitNozzleScale - 1f) + 1f, wingResponse * Time.deltaTime);
                    }

                    engineCenter.data[i].childs.burner.transform.localScale = new Vector3(engineCenter.data[i].defaultScaleBurner.x * engineCenter.data[i].burnerScale, engineCenter.data[i].defaultScaleBurner.y * engineCenter.data[i].burnerScale, engineCenter.data[i].defaultScaleBurner.z * engineCenter.data[i].burnerLengthScale + FieldScale * RandLocal());
                    engineCenter.data[i].childs.burnerInner.transform.localScale = new Vector3(engineCenter.data[i].defaultScaleBurner.x * engineCenter.data[i].burnerScale, engineCenter.data[i].defaultScaleBurner.y * engineCenter.data[i].burnerScale, engineCenter.data[i].defaultScaleBurner.z + FieldScale * RandLocal());
                    // Flame X tilt follows pitch − roll, unlike the side groups, which start from
                    // −pitch.
                    engineCenter.data[i].angleBurnerX = Mathf.Lerp(engineCenter.data[i].angleBurnerX, Mathf.Clamp(engineCenter.limitAngleVertical * ((inputPitch - inputRoll) * speedFactor), -engineCenter.limitAngleVertical, engineCenter.limitAngleVertical), wingResponse * Time.deltaTime);
                    engineCenter.data[i].angleBurnerY = Mathf.Lerp(engineCenter.data[i].angleBurnerY, Mathf.Clamp(-engineCenter.limitAngleHorizontal * inputYaw * speedFactor, -engineCenter.limitAngleHorizontal, engineCenter.limitAngleHorizontal), wingResponse * Time.deltaTime);

                    if (engineCenter.data[i].childs.burner != null) engineCenter.data[i].childs.burner.transform.localEulerAngles = new Vector3(engineCenter.data[i].angleBurnerX, engineCenter.data[i].angleBurnerY, 0) + engineCenter.data[i].defaultRotBurner;

                    if (engineCenter.data[i].childs.burnerInner != null)
                    {
                        if (airPlane.inputAfterBurner && !engineCenter.data[i].childs.innerRed.activeSelf) engineCenter.data[i].childs.innerRed.SetActive(true);
                        if (!airPlane.inputAfterBurner && engineCenter.data[i].childs.innerRed.activeSelf) engineCenter.data[i].childs.innerRed.SetActive(false);
                    }
                    if (engineCenter.data[i].childs.burner != null)
                    {
                        if (airPlane.inputAfterBurner && !engineCenter.data[i].childs.outsideRed.activeSelf) engineCenter.data[i].childs.outsideRed.SetActive(true);
                        if (!airPlane.inputAfterBurner && engineCenter.data[i].childs.outsideRed.activeSelf) engineCenter.data[i].childs.outsideRed.SetActive(false);
                    }
                   
                    if (GetComponent<PlayerController>())
                    {
                        if (airPlane.inputAfterBurner)
                        {
                            engineCenter.data[i].turbineSEMaker.GetComponent<AudioSource>().volume = Mathf.Lerp(engineCenter.data[i].turbineSEMaker.GetComponent<AudioSource>().volume, ((float)airPlane.inputThrottle * 0.45f + 0.55f) * 0.2f * MyAccount.volumeSE * Common.MasterVolumeSE, 0.2f);
                            engineCenter.data[i].burnerSEMaker.GetComponent<AudioSource>().volume = Mathf.Lerp(engineCenter.data[i].burnerSEMaker.GetComponent<AudioSource>().volume, ((float)airPlane.inputThrottle * 0.45f + 0.55f) * 1.0f * MyAccount.volumeSE * Common.MasterVolumeSE, 0.2f);
                        }
                        else
                        {
                            engineCenter.data[i].turbineSEMaker.GetComponent<AudioSource>().volume = Mathf.Lerp(engineCenter.data[i].turbineSEMaker.GetComponent<AudioSource>().volume, ((float)airPlane.inputThrottle * 0.45f + 0.55f) * 0.4f * MyAccount.volumeSE * Common.MasterVolumeSE, 0.2f);
                            engineCenter.data[i].burnerSEMaker.GetComponent<AudioSource>().volume = Mathf.Lerp(engineCenter.data[i].burnerSEMaker.GetComponent<AudioSource>().volume, 0, wingResponse * Time.deltaTime);
                        }
                    }

                }
                else
                {
                    engineCenter.data[i].childs.burner.transform.localScale = Vector3.zero;
                    engineCenter.data[i].childs.burnerInner.transform.localScale = Vector3.zero;
                    if (engineCenter.data[i].turbineSEMaker != null) engineCenter.data[i].turbineSEMaker.GetComponent<AudioSource>().volume = 0;
                    if (engineCenter.data[i].burnerSEMaker != null) engineCenter.data[i].burnerSEMaker.GetComponent<AudioSource>().volume = 0;
                }

                // The rim is reshaped as in the side groups, using the centre engine's measured
                // values.
                if (engineCenter.data[i].childs.nozzle != null && engineCenter.limitNozzleScale > 0)
                {
                    Mesh mesh = engineCenter.data[i].childs.nozzle.GetComponent<MeshFilter>().mesh;
                    Vector3[] vert = mesh.vertices;
                    Vector3 endCenterPoint = engineCenter.data[i].nozzleCenterEndPos;

                    for (int j = 0; j < vert.Length; j++)
                    {
                        if (vert[j].y < engineCenter.data[i].nozzleCenterPos.y)
                        {
                            vert[j] = (vert[j] - endCenterPoint).normalized * (engineCenter.data[i].nozzleRadius * engineCenter.data[i].burnerScale) + endCenterPoint;
                        }
                    }
                    mesh.vertices = vert;

                }

            }
        }
    }

    /// <summary>
    /// Returns the signed vertical angle between the nose and the velocity in degrees, ignoring
    /// sideslip. A velocity below the nose gives a positive value.
    /// </summary>
    float GetAoA()
    {
        float angleVertical;
        // Converting velocity into the aircraft's local frame makes forward the nose axis and Y
        // the aircraft's up axis.
        Vector3 localVelocity = transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity);


        // A zero velocity returns 0 instead of measuring an angle against a zero vector.
        if (localVelocity != Vector3.zero)
        {
            // Zeroing X drops sideways motion, so only the up-and-forward plane counts.
            localVelocity.x = 0.0f;

            // Vector3.Angle is unsigned, so the sign comes from Y. For example, a local velocity
            // of (0, −1, 10) gives about 5.7 degrees, and (0, 1, 10) gives about −5.7.
            if (localVelocity.y <= 0.0f)
            {
                angleVertical = Vector3.Angle(Vector3.forward, localVelocity);
            }
            else
            {
                angleVertical = -Vector3.Angle(Vector3.forward, localVelocity);
            }

        }
        else
        {
          angleVertical = 0f;
        }
        
        return angleVertical;
    }

}
