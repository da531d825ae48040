/*
 * Records a mission as per-frame input logs plus the random seed and the player's settings. It
 * saves the replay as a binary file: a hand-written header followed by a BinaryFormatter body.
 * Playback re-seeds the random generator and feeds the logs back one frame at a time through
 * GetLog. GetReplayBasicData parses only the header and notes where the body starts, so LoadReplay
 * can seek there and deserialize the full ReplayData. During playback, Update drives a separate
 * replay camera: allReplayCameraMode holds one ReplayCameraModeSelecter per ReplayCameraModeEnum
 * value, group modes pick a concrete mode at random, and each concrete mode's Setup fills shared
 * scratch state that its per-frame Update reads until ReplayCameraRandomWait runs out. When the
 * recorded clear time passes, a coroutine fades out and reloads the start scene so the replay
 * loops; the CallLoad methods tear down the replay menus and leave for another scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Awake keeps this component alive across scene loads. The camera selectors and several methods
/// reach it through Common.replayManager rather than through this, so that static must refer to
/// this instance before Start builds the selector list.
/// </summary>
public class ReplayManager : Common
{
    /// <summary>
    /// Folder, relative to the process working directory, that holds replay files. Every path in
    /// this class is built as currentDirectory + "/" + file name, and Awake creates the folder when
    /// it is missing.
    /// </summary>
    public static string currentDirectory = "Replay";
    private bool isCreated;

    /// <summary>
    /// Set by StartRecording and cleared by StopRecording. RecordLog stores frames only while it is
    /// true. RetryMission starts a new recording only when both this flag and _isPlaying are false.
    /// </summary>
    private bool _isRecording = false;
    /// <summary>
    /// True between StartReplay and StopReplay. GetLog, FixedUpdate and Update do their playback
    /// work only while it is set.
    /// </summary>
    private bool _isPlaying = false;
    /// <summary>
    /// Set by SaveReplay and cleared by StartRecording, so it tells whether the recording in
    /// replayData has been written to disk since it began.
    /// </summary>
    private bool _isSaved = false;

    public bool IsRecording
    {
        get
        {
            return _isRecording;
        }
    }

    public bool IsPlaying
    {
        get
        {
            return _isPlaying;
        }
    }
    public bool IsSaved
    {
        get
        {
            return _isSaved;
        }
    }

    /// <summary>
    /// Returns a new 16-slot array; nothing fills it here, so every entry is null.
    /// </summary>
    public string[] GetReplatDataList()
    {
        string[] list = new string[16];
        return list;
    }

    /// <summary>
    /// Index into replayData.log. While recording it is the next slot to write; while playing it is
    /// the next frame to hand out. StartRecording, StopRecording, StartReplay and StopReplay all
    /// reset it to 0.
    /// </summary>
    public int currentFrame = 0;
    /// <summary>
    /// Seconds of playback, advanced in fixed-time steps by FixedUpdate and reset by StartReplay.
    /// Update compares it with replayData.clearTime to decide when the replay has ended.
    /// </summary>
    public float currentTime = 0;
    /// <summary>
    /// File name, without the folder, of the replay last saved by SaveReplay or loaded by
    /// LoadReplay.
    /// </summary>
    public string currentReplayData;

    /// <summary>
    /// The whole replay as BinaryFormatter writes it after the header: start conditions, the
    /// per-frame input log and the result. Every type reachable from this class must also appear in
    /// ReplayDataBinder.allowedTypes, otherwise LoadReplay throws while reading it back.
    /// </summary>
    [Serializable]
    public class ReplayData
    {
        /// <summary>
        /// The fields missionID through ciwsMode capture the mission and account settings at
        /// StartRecording, and StartReplay pushes them back into ScriptFunction so the replayed
        /// mission runs under the same conditions.
        /// </summary>
        public int missionID = 0;
        public int difficulty = 0;
        /// <summary>
        /// Scene name given to StartRecording. It is stored only in the serialized body, not in the
        /// header, and ReLoadReplayScene and CallLoadRestartMission load it to start the mission
        /// over.
        /// </summary>
        public string startScene;
        /// <summary>
        /// Value of UnityEngine.Random.seed taken at StartRecording. StartReplay assigns it back
        /// before playback so the random draws made during the mission come out the same.
        /// </summary>
        public int seed;
        public string unitName;
        /// <summary>
        /// Twelve weapon slots. SaveReplay and GetReplayBasicData loop over exactly 12 entries, so
        /// the array needs at least that many.
        /// </summary>
        public string[] weaponName = new string[12];
        public bool autoFlare = true;
        public bool autoRecovery = true;
        public SaveData.Account.ReticleMode reticleMode;
        public bool aimAssist = true;
        public SaveData.Account.TargetSelectMode targetSelectMode;
        public bool ciwsMode = true;

        /// <summary>
        /// Declared with no fields; attitudeLog below only holds 60 slots of this type.
        /// </summary>
        [Serializable]
        public class AttitudeLog
        {
        }

        /// <summary>
        /// Input state for one frame. RecordLog stores these in frame order and GetLog returns them
        /// in that same order during playback.
        /// </summary>
        [Serializable]
        public class OperationLog
        {
            public Common.ControllerModeEnum logMode;
            /// <summary>
            /// Mouse vector kept as Vector3Serializer, a [Serializable] struct, so the frame can go
            /// through BinaryFormatter.
            /// </summary>
            public Vector3Serializer logMouse;
            public float logThrottle;
            public float logPitch;
            public float logRoll;
            public float logYaw;

            public bool logMissile;
            public bool logMissileDown;
            public bool logGun;

            public bool logTarget;
            public bool logTargetReverse;
            public bool logTargetUp;
            public bool logTargetReverseUp;

            public bool logWeapon;
            public bool logRadar;

            public bool logPause;
            public bool logFlare;

            public bool logLimiterOff;
        }

        /// <summary>
        /// Sixty slots of AttitudeLog; nothing in this class fills them.
        /// </summary>
        public AttitudeLog[] attitudeLog = new AttitudeLog[60];
        /// <summary>
        /// Per-frame input log. It starts with 600 slots, and RecordLog doubles it before the write
        /// index gets within 100 slots of the end. Slots after the last recorded frame stay null,
        /// which is how GetLog detects the end of the recording.
        /// </summary>
        public OperationLog[] log = new OperationLog[600];
        /// <summary>
        /// clearTime through clearStatus are copied from ScriptFunction by StopRecording. Update
        /// ends playback once currentTime reaches clearTime and uses clearStatus to choose the
        /// clear or the failure ending.
        /// </summary>
        public float clearTime;
        public int score;
        public int rank;
        public bool allDestroyed;
        public bool clearStatus;

        /// <summary>
        /// Set by SaveReplay to the time of saving; its year, month, day, hour, minute and second
        /// are also written one by one into the header.
        /// </summary>
        public DateTime date;
    }

    /// <summary>
    /// Float triple that stands in for a Vector3 inside serialized data. Fill copies the three
    /// components in, and V3 builds a new Vector3 from them on each read.
    /// </summary>
    [Serializable]
    public struct Vector3Serializer
    {
        public void Fill(Vector3 v3)
        {
            this.x = v3.x;
            this.y = v3.y;
            this.z = v3.z;
        }
        public Vector3 V3
        {
            get
            {
                return new Vector3(x, y, z);
            }
        }
        public float x;
        public float y;
        public float z;
    }

    /// <summary>
    /// Limits what BinaryFormatter may create in LoadReplay. BindToType ignores the assembly name
    /// and compares only the full type name against a fixed list.
    /// </summary>
    sealed class ReplayDataBinder : SerializationBinder
    {
        /// <summary>
        /// Every type that can appear in a serialized ReplayData: the nested classes, arrays of
        /// them, and the struct, enums and system types the fields use. Nested types match by names
        /// such as ReplayManager+Vector3Serializer. A new field whose type is not in this list
        /// makes every load that meets it fail.
        /// </summary>
        static readonly Type[] allowedTypes = new Type[] {
            typeof(ReplayData),
            typeof(ReplayData.AttitudeLog),
            typeof(ReplayData.OperationLog),
            typeof(ReplayData.AttitudeLog[]),
            typeof(ReplayData.OperationLog[]),
            typeof(Vector3Serializer),
            typeof(SaveData.Account.ReticleMode),
            typeof(SaveData.Account.TargetSelectMode),
            typeof(Common.ControllerModeEnum),
            typeof(DateTime),
            typeof(string),
            typeof(string[])
        };

        /// <summary>
        /// Linear search over allowedTypes that returns the first type whose FullName equals
        /// typeName. Any other name throws SerializationException; it propagates out of
        /// Deserialize, so LoadReplay fails instead of building an unexpected object.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            foreach (Type type in allowedTypes) {
                if (type.FullName == typeName) {
                    return type;
                }
            }
            throw new SerializationException("Unexpected type in replay data: " + typeName);
        }
    }

    public int replaySelectIndex = 1;
    /// <summary>
    /// The replay being recorded or played. StartRecording fills its settings in place,
    /// StopRecording its results, SaveReplay writes it out, and LoadReplay replaces the whole
    /// object with the deserialized one.
    /// </summary>
    public ReplayData replayData = new ReplayData();
    FileInfo fi;
    StreamWriter sw;
    StreamReader sr;
    /// <summary>
    /// Reset to 1, together with Time.timeScale, by each coroutine that leaves or reloads the
    /// replay.
    /// </summary>
    public float replayTimeScale = 1;
    /// <summary>
    /// Marker written with a length prefix at the very start of every file SaveReplay creates.
    /// GetReplayBasicData treats files that begin with it as format 1 and any other file as format
    /// 0.
    /// </summary>
    public static string vsaReplayHeaderStringType1 = "_vsalternative_ex_";
    /// <summary>
    /// Header-only summary of a replay file, built by GetReplayBasicData so files can be listed and
    /// validated without deserializing the log. The two enum settings are kept here as the raw ints
    /// read from the file.
    /// </summary>
    public class ReplayBasicData
    {
        public int missionID = 0;
        public int difficulty = 0;
        public string startScene;
        public int seed;
        public string unitName;
        public string[] weaponName = new string[12];
        public bool autoFlare = true;
        public bool autoRecovery = true;
        public int reticleMode = 0;
        public bool aimAssist = true;
        public int targetSelectMode = 0;
        public bool ciwsMode = true;
        public float clearTime;
        public int score;
        public int rank;
        public bool allDestroyed;
        public bool clearStatus;
        public DateTime date;
        /// <summary>
        /// File name inside currentDirectory; LoadReplay opens the file again by this name.
        /// </summary>
        public string fileName;
        /// <summary>
        /// 1 when the file starts with the header marker and so also carries unitName and
        /// weaponName. 0 when it does not; reading then starts at byte 0 and the names are not
        /// read.
        /// </summary>
        public int dataFormat;
        /// <summary>
        /// Byte offset just after the header. LoadReplay seeks here before deserializing the body,
        /// so the value must come from parsing the same file.
        /// </summary>
        public long headerSize;
    }
    public enum ViewerModeEnum
    {
        CLEAR,
        FAILD,
        VIEWER
    }
    /// <summary>
    /// Copied from the account's targetViewMode each time StartReplay runs.
    /// </summary>
    public static bool CameraChaseUseCampaignLog = false;
    /// <summary>
    /// Seconds left before Update runs the selected camera mode's Setup again. Concrete modes set
    /// it to 6, or to 4 for FLYPTOP1 and FLYPTOP2. Update counts it down with a floor of 0, and any
    /// code that sets it to 0 forces a new choice on the next frame.
    /// </summary>
    public float ReplayCameraRandomWait = 0.0f;
    /// <summary>
    /// Object the TARGET and FROMTARGET views follow. It is taken from the player's targets[0], or
    /// set to the current missile by UpdateMISSILE.
    /// </summary>
    GameObject replayCameraTarget;
    /// <summary>
    /// Enemy or missile chosen by the chaser modes. It is kept from one of their setups to the next
    /// unless it has become null, a different mode ran in between, or forceChange is set.
    /// </summary>
    GameObject replayCameraChaser;
    GameObject replayCameraMissile;
    GameObject playerCamera;
    GameObject missileCamera;
    /// <summary>
    /// Camera that StartReplay creates from a prefab and keeps across loads. The free camera modes
    /// move this object, and Update turns it on or off according to the selection.
    /// </summary>
    public GameObject replayCamera;
    /// <summary>
    /// Entry of allReplayCameraMode in use. A group mode overwrites this entry's name, explanation
    /// and Update with those of the concrete mode it picked but leaves its Setup alone, so each
    /// time the wait runs out the same group draws again.
    /// </summary>
    public ReplayCameraModeSelecter selectedReplayCameraMode;
    public MenuReplay menuReplay;
    public MenuReplayInfo menuReplayInfo;
    /// <summary>
    /// Set once Update has started the ending coroutine, so the ending starts only once per
    /// playback; StartReplay clears it for the next pass.
    /// </summary>
    public bool preparedForTerminate;
    public enum CameraMode
    {
        HUD,
        Select,
        Random
    }
    /// <summary>
    /// Only HUD is treated specially in Update: it forces the HUD entry and stops the timed
    /// re-selection. The other values let selection run on the wait timer.
    /// </summary>
    public CameraMode cameraMode = CameraMode.Select;
    /// <summary>
    /// Thirty values from UnityEngine.Random.value in [0,1], refilled by
    /// InitializeCameraRandomFactor. Slots 0 and 1 set the fly-past orbit and the target and chaser
    /// angles, slot 2 the phase of the orbit, oval and missile-chaser views, and slots 5 to 12 the
    /// roll tilt of the near views.
    /// </summary>
    List<float> randomFactor = new List<float> { };
    /// <summary>
    /// Per-mode flags. The target and chaser views keep in slot 0 which of two bases they use to
    /// place the camera; the fly-past setups also reset it.
    /// </summary>
    List<bool> statusList = new List<bool> { };

    /// <summary>
    /// Scratch vectors owned by whichever concrete mode last ran its Setup. Each Setup writes its
    /// own layout and its Update indexes that layout, so a mode's Update must run only after its
    /// own Setup; otherwise it reads another mode's data or runs past the end of the list.
    /// </summary>
    List<Vector3> temporalPosition = new List<Vector3> { };

    /// <summary>
    /// Number of the concrete mode last set up; it starts at 1 and SetupHUD sets it to 0. Setups
    /// compare against it to limit which variant comes next and to keep their scratch state when
    /// they are chosen again.
    /// </summary>
    int prevReplayCamearaModeNumber = 1;

    /// <summary>
    /// The values serve directly as indices into allReplayCameraMode, which Start builds in this
    /// order. Reordering or inserting values therefore changes every mapping, including those in
    /// the Setup choosers. NUM also gets an entry, which behaves like HUD.
    /// </summary>
    public enum ReplayCameraModeEnum
    {
        HUD,
        ALL,
        NEAR,
        NEARFORWARD, NEARLEFT, NEARRIGHT, NEARBACK, NEARPYLON,
        NEARFORWARD1, NEARLEFT1, NEARRIGHT1, NEARBACK1,
        NEARFORWARD2, NEARLEFT2, NEARRIGHT2, NEARBACK2, NEARPYLON1, NEARPYLON2,
        NEARPTOP,
        AROUND,
        AROUND1P, AROUND2P, AROUND3P,
        AROUND1N, AROUND2N, AROUND3N,
        OVAL1P, OVAL1N,
        OVAL2P, OVAL2N,
        LISSAJOUS1P,
        FLYPASS,
        FORWARDtoBACK,
        BACKtoFORWARD,
        FLYPTOP1,
        FLYPTOP2,
        TARGETFIRST,
        TARGET,
        FROMTARGET,
        CHASERFIRST,
        CHASER,
        MISSILECHASER,
        FROMCHASER,
        FROMMISSILECHASER,
        MISSILE,
        NUM
    };

    /// <summary>
    /// When true, the target and chaser setups pick a fresh object and basis even if the same mode
    /// ran before. Each concrete Setup delegate runs resetForceChange after its own body, so the
    /// setup sees the flag once and then it is cleared.
    /// </summary>
    public bool forceChange = false;
    public void resetForceChange()
    {
        forceChange = false;
    }

    public List<ReplayCameraModeSelecter> allReplayCameraMode = new List<ReplayCameraModeSelecter> { };
    /// <summary>
    /// Pairs a camera mode number with its display name, explanation, and the Setup and Update
    /// delegates that implement it. The delegates are bound to methods of Common.replayManager
    /// during construction, so that reference must be set first.
    /// </summary>
    public class ReplayCameraModeSelecter
    {
        public int mode;
        public string name;
        public string explanation;
        public Action Setup;
        public Action Update;
        public ReplayCameraModeSelecter()
        {
            // With no argument the selector uses mode 6, which is NEARBACK in
            // ReplayCameraModeEnum.
            Initialize(6);
        }
        public ReplayCameraModeSelecter(int _mode)
        {
            Initialize(_mode);
        }
        /// <summary>
        /// Looks up the name and explanation, then chooses delegates. Group modes get their chooser
        /// as Setup and NullMethod as Update. Concrete modes get their own setup followed by
        /// resetForceChange, and UpdateReplayBasic followed by their own update; the multicast
        /// delegates call the parts in that order. HUD, MISSILE and unknown values do not chain
        /// UpdateReplayBasic.
        /// </summary>
        void Initialize(int _mode)
        {
            mode = _mode;
            name = GetCameraName(mode);
            explanation = GetCameraSelectExplanation(mode);

            switch (mode)
            {
                case (int)ReplayCameraModeEnum.ALL:
                    Setup = Common.replayManager.SetupALL;
                    Update = Common.NullMethod;
                    break;

                case (int)ReplayCameraModeEnum.NEAR:
                    Setup = Common.replayManager.SetupNEAR;
                    Update = Common.NullMethod;
                    break;
                case (int)ReplayCameraModeEnum.NEARFORWARD:
                    Setup = Common.replayManager.SetupNEARFORWARD;
                    Update = Common.NullMethod;
                    break;
                case (int)ReplayCameraModeEnum.NEARLEFT:
                    Setup = Common.replayManager.SetupNEARLEFT;
                    Update = Common.NullMethod;
                    break;
                case (int)ReplayCameraModeEnum.NEARRIGHT:
                    Setup = Common.replayManager.SetupNEARRIGHT;
                    Update = Common.NullMethod;
                    break;
                case (int)ReplayCameraModeEnum.NEARBACK:
                    Setup = Common.replayManager.SetupNEARBACK;
                    Update = Common.NullMethod;
                    break;
                case (int)ReplayCameraModeEnum.NEARPYLON:
                    Setup = Common.replayManager.SetupNEARPYLON;
                    Update = Common.NullMethod;
                    break;
                case (int)ReplayCameraModeEnum.NEARFORWARD1:
                    Setup = Common.replayManager.SetupNEARFORWARD1;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateNEARFORWARD1;
                    break;
                case (int)ReplayCameraModeEnum.NEARLEFT1:
                    Setup = Common.replayManager.SetupNEARLEFT1;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateNEARLEFT1;
                    break;
                case (int)ReplayCameraModeEnum.NEARRIGHT1:
                    Setup = Common.replayManager.SetupNEARRIGHT1;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateNEARRIGHT1;
                    break;
                case (int)ReplayCameraModeEnum.NEARBACK1:
                    Setup = Common.replayManager.SetupNEARBACK1;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateNEARBACK1;
                    break;
                case (int)ReplayCameraModeEnum.NEARFORWARD2:
                    Setup = Common.replayManager.SetupNEARFORWARD2;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateNEARFORWARD2;
                    break;
                case (int)ReplayCameraModeEnum.NEARLEFT2:
                    Setup = Common.replayManager.SetupNEARLEFT2;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateNEARLEFT2;
                    break;
                case (int)ReplayCameraModeEnum.NEARRIGHT2:
                    Setup = Common.replayManager.SetupNEARRIGHT2;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateNEARRIGHT2;
                    break;
                case (int)ReplayCameraModeEnum.NEARBACK2:
                    Setup = Common.replayManager.SetupNEARBACK2;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateNEARBACK2;
                    break;
                case (int)ReplayCameraModeEnum.NEARPYLON1:
                    Setup = Common.replayManager.SetupNEARPYLON1;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateNEARPYLON1;
                    break;
                case (int)ReplayCameraModeEnum.NEARPYLON2:
                    Setup = Common.replayManager.SetupNEARPYLON2;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateNEARPYLON2;
                    break;
                case (int)ReplayCameraModeEnum.NEARPTOP:
                    Setup = Common.replayManager.SetupNEARPTOP;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateNEARPTOP;
                    break;

                case (int)ReplayCameraModeEnum.AROUND:
                    Setup = Common.replayManager.SetupAROUND;
                    Update = Common.NullMethod;
                    break;

                case (int)ReplayCameraModeEnum.AROUND1P:
                    Setup = Common.replayManager.SetupAROUND1P;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateAROUND1P;
                    break;
                case (int)ReplayCameraModeEnum.AROUND2P:
                    Setup = Common.replayManager.SetupAROUND2P;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateAROUND2P;
                    break;
                case (int)ReplayCameraModeEnum.AROUND3P:
                    Setup = Common.replayManager.SetupAROUND3P;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateAROUND3P;
                    break;
                case (int)ReplayCameraModeEnum.AROUND1N:
                    Setup = Common.replayManager.SetupAROUND1N;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateAROUND1N;
                    break;
                case (int)ReplayCameraModeEnum.AROUND2N:
                    Setup = Common.replayManager.SetupAROUND2N;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateAROUND2N;
                    break;
                case (int)ReplayCameraModeEnum.AROUND3N:
                    Setup = Common.replayManager.SetupAROUND3N;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateAROUND3N;
                    break;
                case (int)ReplayCameraModeEnum.OVAL1P:
                    Setup = Common.replayManager.SetupOVAL1P;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateOVAL1P;
                    break;
                case (int)ReplayCameraModeEnum.OVAL1N:
                    Setup = Common.replayManager.SetupOVAL1N;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateOVAL1N;
                    break;
                case (int)ReplayCameraModeEnum.OVAL2P:
                    Setup = Common.replayManager.SetupOVAL2P;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateOVAL2P;
                    break;
                case (int)ReplayCameraModeEnum.OVAL2N:
                    Setup = Common.replayManager.SetupOVAL2N;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateOVAL2N;
                    break;
                case (int)ReplayCameraModeEnum.LISSAJOUS1P:
                    Setup = Common.replayManager.SetupLISSAJOUS1P;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateLISSAJOUS1P;
                    break;

                case (int)ReplayCameraModeEnum.FLYPASS:
                    Setup = Common.replayManager.SetupFLYPASS;
                    Update = Common.NullMethod;
                    break;
                case (int)ReplayCameraModeEnum.FORWARDtoBACK:
                    Setup = Common.replayManager.SetupFORWARDtoBACK;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateFORWARDtoBACK;
                    break;
                case (int)ReplayCameraModeEnum.BACKtoFORWARD:
                    Setup = Common.replayManager.SetupBACKtoFORWARD;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateBACKtoFORWARD;
                    break;
                case (int)ReplayCameraModeEnum.FLYPTOP1:
                    Setup = Common.replayManager.SetupFLYPTOP1;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateFLYPTOP1;
                    break;
                case (int)ReplayCameraModeEnum.FLYPTOP2:
                    Setup = Common.replayManager.SetupFLYPTOP2;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateFLYPTOP2;
                    break;

                case (int)ReplayCameraModeEnum.TARGETFIRST:
                    Setup = Common.replayManager.SetupTARGETFIRST;
                    Update = Common.NullMethod;
                    break;
                case (int)ReplayCameraModeEnum.TARGET:
                    Setup = Common.replayManager.SetupTARGET;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateTARGET;
                    break;
                case (int)ReplayCameraModeEnum.FROMTARGET:
                    Setup = Common.replayManager.SetupFROMTARGET;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateFROMTARGET;
                    break;

                case (int)ReplayCameraModeEnum.CHASERFIRST:
                    Setup = Common.replayManager.SetupCHASERFIRST;
                    Update = Common.NullMethod;
                    break;
                case (int)ReplayCameraModeEnum.CHASER:
                    Setup = Common.replayManager.SetupCHASER;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateCHASER;
                    break;
                case (int)ReplayCameraModeEnum.MISSILECHASER:
                    Setup = Common.replayManager.SetupMISSILECHASER;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateMISSILECHASER;
                    break;
                case (int)ReplayCameraModeEnum.FROMCHASER:
                    Setup = Common.replayManager.SetupFROMCHASER;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateFROMCHASER;
                    break;
                case (int)ReplayCameraModeEnum.FROMMISSILECHASER:
                    Setup = Common.replayManager.SetupFROMMISSILECHASER;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateReplayBasic;
                    Update += Common.replayManager.UpdateFROMMISSILECHASER;
                    break;
                case (int)ReplayCameraModeEnum.MISSILE:
                    Setup = Common.replayManager.SetupMISSILE;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateMISSILE;
                    break;

                // HUD and every unmatched value, NUM included, get the HUD setup and update.
                case (int)ReplayCameraModeEnum.HUD:
                    Setup = Common.replayManager.SetupHUD;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateHUD;
                    break;

                default:
                    Setup = Common.replayManager.SetupHUD;
                    Setup += Common.replayManager.resetForceChange;
                    Update = Common.replayManager.UpdateHUD;
                    break;
            }
        }
    }

    /// <summary>
    /// Returns the translated display name for a mode number by passing each source string through
    /// the Strings.T lookup; numbers with no case fall back to the HUD name.
    /// </summary>
    public static string GetCameraName(int value)
    {
        switch (value)
        {
            case (int)ReplayCameraModeEnum.HUD:
                return Gettext.VS.Strings.T("操縦者視点");
            case (int)ReplayCameraModeEnum.NEAR:
                return Gettext.VS.Strings.T("近接");
            case (int)ReplayCameraModeEnum.NEARFORWARD:
                return Gettext.VS.Strings.T("近接・前");
            case (int)ReplayCameraModeEnum.NEARLEFT:
                return Gettext.VS.Strings.T("近接・左");
            case (int)ReplayCameraModeEnum.NEARRIGHT:
                return Gettext.VS.Strings.T("近接・右");
            case (int)ReplayCameraModeEnum.NEARBACK:
                return Gettext.VS.Strings.T("近接・後");
            case (int)ReplayCameraModeEnum.NEARPYLON:
                return Gettext.VS.Strings.T("近接・翼下");
            case (int)ReplayCameraModeEnum.NEARFORWARD1:
                return Gettext.VS.Strings.T("近接・前1");
            case (int)ReplayCameraModeEnum.NEARLEFT1:
                return Gettext.VS.Strings.T("近接・左1");
            case (int)ReplayCameraModeEnum.NEARRIGHT1:
                return Gettext.VS.Strings.T("近接・右1");
            case (int)ReplayCameraModeEnum.NEARBACK1:
                return Gettext.VS.Strings.T("近接・後1");
            case (int)ReplayCameraModeEnum.NEARFORWARD2:
                return Gettext.VS.Strings.T("近接・前2");
            case (int)ReplayCameraModeEnum.NEARLEFT2:
                return Gettext.VS.Strings.T("近接・左2");
            case (int)ReplayCameraModeEnum.NEARRIGHT2:
                return Gettext.VS.Strings.T("近接・右2");
            case (int)ReplayCameraModeEnum.NEARBACK2:
                return Gettext.VS.Strings.T("近接・後2");
            case (int)ReplayCameraModeEnum.NEARPYLON1:
                return Gettext.VS.Strings.T("近接・翼下1");
            case (int)ReplayCameraModeEnum.NEARPYLON2:
                return Gettext.VS.Strings.T("近接・翼下2");
            case (int)ReplayCameraModeEnum.NEARPTOP:
                return Gettext.VS.Strings.T("近接・平行移動");
            case (int)ReplayCameraModeEnum.AROUND:
                return Gettext.VS.Strings.T("周回");
            case (int)ReplayCameraModeEnum.AROUND1P:
                return Gettext.VS.Strings.T("周回1＋");
            case (int)ReplayCameraModeEnum.AROUND2P:
                return Gettext.VS.Strings.T("周回2＋");
            case (int)ReplayCameraModeEnum.AROUND3P:
                return Gettext.VS.Strings.T("周回3＋");
            case (int)ReplayCameraModeEnum.AROUND1N:
                return Gettext.VS.Strings.T("周回1－");
            case (int)ReplayCameraModeEnum.AROUND2N:
                return Gettext.VS.Strings.T("周回2ー");
            case (int)ReplayCameraModeEnum.AROUND3N:
                return Gettext.VS.Strings.T("周回3ー");
            case (int)ReplayCameraModeEnum.OVAL1P:
                return Gettext.VS.Strings.T("楕円1＋");
            case (int)ReplayCameraModeEnum.OVAL1N:
                return Gettext.VS.Strings.T("楕円1ー");
            case (int)ReplayCameraModeEnum.OVAL2P:
                return Gettext.VS.Strings.T("楕円2＋");
            case (int)ReplayCameraModeEnum.OVAL2N:
                return Gettext.VS.Strings.T("楕円2ー");
            case (int)ReplayCameraModeEnum.LISSAJOUS1P:
                return Gettext.VS.Strings.T("リサージュ");
            case (int)ReplayCameraModeEnum.FLYPASS:
                return Gettext.VS.Strings.T("通過");
            case (int)ReplayCameraModeEnum.FORWARDtoBACK:
                return Gettext.VS.Strings.T("すれ違い");
            case (int)ReplayCameraModeEnum.BACKtoFORWARD:
                return Gettext.VS.Strings.T("追い越し");
            case (int)ReplayCameraModeEnum.FLYPTOP1:
                return Gettext.VS.Strings.T("通過1");
            case (int)ReplayCameraModeEnum.FLYPTOP2:
                return Gettext.VS.Strings.T("通過2");
            case (int)ReplayCameraModeEnum.TARGETFIRST:
                return Gettext.VS.Strings.T("ターゲット機優先");
            case (int)ReplayCameraModeEnum.TARGET:
                return Gettext.VS.Strings.T("標的機");
            case (int)ReplayCameraModeEnum.FROMTARGET:
                return Gettext.VS.Strings.T("標的機から");
            case (int)ReplayCameraModeEnum.CHASERFIRST:
                return Gettext.VS.Strings.T("追跡機優先");
            case (int)ReplayCameraModeEnum.CHASER:
                return Gettext.VS.Strings.T("追跡機");
            case (int)ReplayCameraModeEnum.FROMCHASER:
                return Gettext.VS.Strings.T("追跡機から");
            case (int)ReplayCameraModeEnum.MISSILECHASER:
                return Gettext.VS.Strings.T("追跡ミサイル");
            case (int)ReplayCameraModeEnum.FROMMISSILECHASER:
                return Gettext.VS.Strings.T("追跡ミサイルから");
            case (int)ReplayCameraModeEnum.MISSILE:
                return Gettext.VS.Strings.T("ミサイル");
            default:
                return Gettext.VS.Strings.T("操縦者視点");
        }
    }
    /// <summary>
    /// Returns one shared explanation per family of modes rather than one per mode. Values with no
    /// case, such as CHASERFIRST and NUM, get the default text, which is also HUD's.
    /// </summary>
    public static string GetCameraSelectExplanation(int value)
    {
        switch (value)
        {
            case (int)ReplayCameraModeEnum.HUD:
            default:
                return Gettext.VS.Strings.T("ゲームプレイ中と同じ操縦画面の表示で再生します");
            case (int)ReplayCameraModeEnum.NEAR:
            case (int)ReplayCameraModeEnum.NEARFORWARD:
            case (int)ReplayCameraModeEnum.NEARLEFT:
            case (int)ReplayCameraModeEnum.NEARRIGHT:
            case (int)ReplayCameraModeEnum.NEARBACK:
            case (int)ReplayCameraModeEnum.NEARPYLON:
            case (int)ReplayCameraModeEnum.NEARFORWARD1:
            case (int)ReplayCameraModeEnum.NEARLEFT1:
            case (int)ReplayCameraModeEnum.NEARRIGHT1:
            case (int)ReplayCameraModeEnum.NEARBACK1:
            case (int)ReplayCameraModeEnum.NEARFORWARD2:
            case (int)ReplayCameraModeEnum.NEARLEFT2:
            case (int)ReplayCameraModeEnum.NEARRIGHT2:
            case (int)ReplayCameraModeEnum.NEARBACK2:
            case (int)ReplayCameraModeEnum.NEARPYLON1:
            case (int)ReplayCameraModeEnum.NEARPYLON2:
            case (int)ReplayCameraModeEnum.NEARPTOP:
                return Gettext.VS.Strings.T("プレイヤー機に近いカメラを使用します");
            case (int)ReplayCameraModeEnum.AROUND:
            case (int)ReplayCameraModeEnum.AROUND1P:
            case (int)ReplayCameraModeEnum.AROUND2P:
            case (int)ReplayCameraModeEnum.AROUND3P:
            case (int)ReplayCameraModeEnum.AROUND1N:
            case (int)ReplayCameraModeEnum.AROUND2N:
            case (int)ReplayCameraModeEnum.AROUND3N:
            case (int)ReplayCameraModeEnum.OVAL1P:
            case (int)ReplayCameraModeEnum.OVAL1N:
            case (int)ReplayCameraModeEnum.OVAL2P:
            case (int)ReplayCameraModeEnum.OVAL2N:
                return Gettext.VS.Strings.T("プレイヤー機の周りを周回するカメラを使用します");
            case (int)ReplayCameraModeEnum.FLYPASS:
            case (int)ReplayCameraModeEnum.FORWARDtoBACK:
            case (int)ReplayCameraModeEnum.BACKtoFORWARD:
            case (int)ReplayCameraModeEnum.FLYPTOP1:
            case (int)ReplayCameraModeEnum.FLYPTOP2:
                return Gettext.VS.Strings.T("プレイヤー機とすれ違うカメラを使用します");
            case (int)ReplayCameraModeEnum.TARGETFIRST:
            case (int)ReplayCameraModeEnum.TARGET:
            case (int)ReplayCameraModeEnum.FROMTARGET:
                return Gettext.VS.Strings.T("プレイヤー機が狙う標的機を見るカメラを使用します");
            case (int)ReplayCameraModeEnum.CHASER:
            case (int)ReplayCameraModeEnum.MISSILECHASER:
            case (int)ReplayCameraModeEnum.FROMCHASER:
            case (int)ReplayCameraModeEnum.FROMMISSILECHASER:
                return Gettext.VS.Strings.T("プレイヤー機を狙う追跡機を見るカメラを使用します");
            case (int)ReplayCameraModeEnum.MISSILE:
                return Gettext.VS.Strings.T("ミサイルから標的機を見るカメラを使用します");
        }
    }

    /// <summary>
    /// Replaces randomFactor with 30 new values. Every angle, phase and tilt in the camera modes
    /// comes from these slots, so a refresh changes the framing of the next shot, while skipping it
    /// keeps the previous framing.
    /// </summary>
    public void InitializeCameraRandomFactor()
    {
        randomFactor = new List<float> { };
        for (int i = 0; i < 30; i++)
        {
            randomFactor.Add(UnityEngine.Random.value);
        }
    }

    /// <summary>
    /// Adds fixed byte counts for a list of header fields: fourteen 4-byte values and five 1-byte
    /// flags, 61 bytes in total. isValidReplayFile accepts only files longer than this.
    /// </summary>
    static public Int64 SizeOfReplayData()
    {
        int sum = 0;
        sum += sizeof(Int32); /* missionID */
        sum += sizeof(Int32); /* difficulty */
        sum += sizeof(Int32); /* seed */
        sum += sizeof(Int32); /* reticleMode */
        sum += sizeof(Int32); /* targetSelectMode */
        sum += sizeof(Int32); /* rank */
        sum += sizeof(Int32); /* year */
        sum += sizeof(Int32); /* month */
        sum += sizeof(Int32); /* day */
        sum ++; /* autoFlare */
        sum ++; /* autoRecovery */
        sum += sizeof(Int32); /* startScene's len */
        sum ++; /* aimAssist */
        sum += sizeof(Int32); /* clearTime */
        sum += sizeof(Int32); /* score */
        sum += sizeof(Int32); /* rank */
        sum += sizeof(Int32); /* hour */
        sum ++; /* allDestroyed */
        sum ++; /* clearStatus */

        return sum;
    }

    /// <summary>
    /// The BitConv overloads return BitConverter bytes in the machine's byte order: 4 bytes for int
    /// and float, 8 for Int64 and 1 for bool. The WriteBitData and ReadBitData pairs write and read
    /// these same sizes.
    /// </summary>
    static public byte[] BitConv(int value)
    {
        return BitConverter.GetBytes(value);
    }

    static public byte[] BitConv(bool value)
    {
        return BitConverter.GetBytes(value);
    }

    static public byte[] BitConv(Int64 value)
    {
        return BitConverter.GetBytes(value);
    }

    static public byte[] BitConv(float value)
    {
        return BitConverter.GetBytes(value);
    }

    /// <summary>
    /// Writes a string as a 4-byte length followed by its UTF-8 bytes. Null and empty both write
    /// only a zero length, so both read back as the fallback value. For example, "ab" writes length
    /// 2 and then two bytes, six bytes in all.
    /// </summary>
    static public void WriteBitData(FileStream fs, string value)
    {
        int size = 0;

        if (value != null && value != "") {
            Byte[] strH = Encoding.UTF8.GetBytes(value);
            size = strH.Length;
            fs.Write(BitConv(size), 0, sizeof(Int32));
            if (size > 0) fs.Write(strH, 0, size);
        } else {
            fs.Write(BitConv(size), 0, sizeof(Int32));
        }
    }

    /// <summary>
    /// UTF-8 byte count of a string, or 0 for null or empty. Non-ASCII characters count 2 to 4
    /// bytes each, so the result can exceed the character count.
    /// </summary>
    static public int SizeOfString(string value)
    {
        if (value != null && value != "") {
            Byte[] strH = Encoding.UTF8.GetBytes(value);
            int size = strH.Length;
            return size;
        } else {
            return 0;
        }
    }

    /// <summary>
    /// Fixed-size writers: each writes exactly sizeof of its type with no length or type tag, so
    /// only the field order tells the reader what each value is.
    /// </summary>
    static public void WriteBitData(FileStream fs, int value)
    {
        fs.Write(BitConv(value), 0, sizeof(Int32));
    }

    static public void WriteBitData(FileStream fs, bool value)
    {
        fs.Write(BitConv(value), 0, sizeof(bool));
    }

    static public void WriteBitData(FileStream fs, Int64 value)
    {
        fs.Write(BitConv(value), 0, sizeof(Int64));
    }

    static public void WriteBitData(FileStream fs, float value)
    {
        fs.Write(BitConv(value), 0, sizeof(float));
    }

    /// <summary>
    /// Reads a 4-byte length. Only if it equals the UTF-8 byte length of value does it read that
    /// many bytes and compare them as text. Whether or not it matches, the stream is left after
    /// whatever was read, so a caller that gets false must seek back itself.
    /// </summary>
    static public bool isStringMatch(FileStream fs, string value)
    {
        int size = (int)fs.Length;
        byte[] intHeader = new Byte[size];

        Byte[] strH = Encoding.UTF8.GetBytes(value);
        int s = strH.Length;
        // A failed length check skips reading the string bytes entirely, so a foreign first field
        // costs only four bytes of position.
        if (fs.Read(intHeader, 0, sizeof(Int32)) > 0 && s == BitConverter.ToInt32(intHeader, 0))
        {
            Byte[] getValue = new Byte[s];
            fs.Read(getValue, 0, s);
            string str = Encoding.UTF8.GetString(getValue);
            if (str == value) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Reads a length-prefixed UTF-8 string. The value argument is the fallback: it comes back
    /// unchanged when no bytes are left or the stored length is zero or negative.
    /// </summary>
    static public string ReadBitData(FileStream fs, string value)
    {
        int size = (int)fs.Length;
        byte[] intHeader = new Byte[size];

        int stringSize = 0;
        if (fs.Read(intHeader, 0, sizeof(Int32)) > 0)
        {
            stringSize = BitConverter.ToInt32(intHeader, 0);
        }
        if (stringSize > 0) {
            Byte[] getValue = new Byte[stringSize];
            fs.Read(getValue, 0, stringSize);
            value = Encoding.UTF8.GetString(getValue);
        }
        return value;
    }

    /// <summary>
    /// Int reader. The value passed in is returned as is when Read finds nothing left, so callers
    /// pass the field's current value as its default.
    /// </summary>
    static public int ReadBitData(FileStream fs, int value)
    {
        int size = (int)fs.Length;
        byte[] intHeader = new Byte[size];

        if (fs.Read(intHeader, 0, sizeof(Int32)) > 0)
        {
            value = BitConverter.ToInt32(intHeader, 0);
        }
        return value;
    }

    /// <summary>
    /// Reads one byte; BitConverter.ToBoolean treats any nonzero byte as true. The passed value is
    /// the fallback at end of stream.
    /// </summary>
    static public bool ReadBitData(FileStream fs, bool value)
    {
        int size = (int)fs.Length;
        byte[] intHeader = new Byte[size];

        if (fs.Read(intHeader, 0, sizeof(bool)) > 0)
        {
            value = BitConverter.ToBoolean(intHeader, 0);
        }
        return value;
    }

    /// <summary>
    /// 8-byte reader with the same fallback rule as the int overload.
    /// </summary>
    static public Int64 ReadBitData(FileStream fs, Int64 value)
    {
        int size = (int)fs.Length;
        byte[] intHeader = new Byte[size];

        if (fs.Read(intHeader, 0, sizeof(Int64)) > 0)
        {
            value = BitConverter.ToInt64(intHeader, 0);
        }
        return value;
    }

    /// <summary>
    /// 4-byte float reader with the same fallback rule; SaveReplay writes clearTime through the
    /// matching writer.
    /// </summary>
    static public float ReadBitData(FileStream fs, float value)
    {
        int size = (int)fs.Length;
        byte[] intHeader = new Byte[size];

        if (fs.Read(intHeader, 0, sizeof(float)) > 0)
        {
            value = BitConverter.ToSingle(intHeader, 0);
        }
        return value;
    }

    /// <summary>
    /// Writes the header fields one at a time, then the BinaryFormatter body of replayData, into a
    /// new file named from the current time. The order of the writes here is the file format:
    /// GetReplayBasicData reads the same fields in the same order, so a change here needs the same
    /// change there or headerSize will point into the wrong bytes.
    /// </summary>
    public void SaveReplay()
    {
        _isSaved = true;
        replayData.date = System.DateTime.Now;
        print(
            replayData.date.Year + "/" +
            replayData.date.Month + "/" +
            replayData.date.Day + " " +
            replayData.date.Hour + "/" +
            replayData.date.Minute + "/" +
            replayData.date.Second + "|"
            + replayData.clearTime);

        // The name is the two-digit year, month, day, hour, minute and second followed by
        // _replay.dat; FileMode.Create replaces a file that already has that name.
        currentReplayData = System.DateTime.Now.ToString("yyMMddHHmmss") + "_replay.dat";

        FileStream fs = new FileStream(currentDirectory + "/" + currentReplayData, FileMode.Create, FileAccess.Write);

        // The marker goes first so GetReplayBasicData can tell this layout (format 1) from files
        // without it.
        WriteBitData(fs, vsaReplayHeaderStringType1);
        WriteBitData(fs, replayData.date.Year);
        WriteBitData(fs, replayData.date.Month);
        WriteBitData(fs, replayData.date.Day);
        WriteBitData(fs, replayData.date.Hour);
        WriteBitData(fs, replayData.date.Minute);
        WriteBitData(fs, replayData.date.Second);

        // missionID and difficulty follow the six date parts, each as 4 bytes.
        WriteBitData(fs, replayData.missionID);
        WriteBitData(fs, replayData.difficulty);

        WriteBitData(fs, replayData.seed);
        // Booleans take one byte each, so the header is not 4-byte aligned from here on.
        WriteBitData(fs, replayData.autoFlare);
        WriteBitData(fs, replayData.autoRecovery);
        // Enums are written as 4-byte ints; the reader keeps them as ints in ReplayBasicData.
        WriteBitData(fs, (int)replayData.reticleMode);
        WriteBitData(fs, replayData.aimAssist);
        WriteBitData(fs, (int)replayData.targetSelectMode);
        WriteBitData(fs, replayData.ciwsMode);

        // clearTime is written as a 4-byte float, followed by score and rank as ints and the two
        // result flags as single bytes.
        WriteBitData(fs, replayData.clearTime);
        WriteBitData(fs, replayData.score);
        WriteBitData(fs, replayData.rank);
        WriteBitData(fs, replayData.allDestroyed);
        WriteBitData(fs, replayData.clearStatus);
        // unitName and the 12 weapon names come last in the header, and only format 1 reads them
        // back.
        WriteBitData(fs, replayData.unitName);
        print("unitName: " + replayData.unitName);
        for (int i = 0; i < 12; i++) {
            WriteBitData(fs, replayData.weaponName[i]);
            if (replayData.weaponName[i] != null && replayData.weaponName[i] != "") {
                print("weaponName[" + i + "]: " + replayData.weaponName[i]);
            }
        }

        // The body repeats the header values and adds startScene and the log; LoadReplay reads
        // only this part, starting at headerSize.
        BinaryFormatter bf = new BinaryFormatter();
        bf.Serialize(fs, replayData);
        fs.Close();
    }

    /// <summary>
    /// Accepts a file only if it exists, is longer than the 61 bytes SizeOfReplayData returns,
    /// parses without throwing, and has header values within range. The body is not deserialized
    /// here.
    /// </summary>
    public static bool isValidReplayFile(string fileName)
    {
        if (File.Exists(currentDirectory + "/" + fileName)) {
            FileStream fs = new FileStream(currentDirectory + "/" + fileName, FileMode.Open, FileAccess.Read);
            long fileLength = fs.Length;
            fs.Close();
            // Files of 61 bytes or fewer are rejected before any parsing.
            if (fileLength > SizeOfReplayData()) {
                ReplayBasicData basicData;
                try {
                    // Any exception while parsing marks the file invalid, for example DateTime
                    // rejecting a month of 13 or a day of 0.
                    basicData = GetReplayBasicData(fileName);
                } catch {
                    return false;
                }

                // Range checks on the parsed date parts, then non-negative clearTime, missionID
                // and difficulty; the first failing check rejects the file.
                if (basicData.date.Month > 12 || basicData.date.Month < 0) {
                    return false;
                } else if (basicData.date.Day > 31 || basicData.date.Day < 0) {
                    return false;
                } else if (basicData.date.Hour > 24 || basicData.date.Hour < 0) {
                    return false;
                } else if (basicData.date.Minute > 60 || basicData.date.Minute < 0) {
                    return false;
                } else if (basicData.date.Second > 60 || basicData.date.Second < 0) {
                    return false;
                } else if (basicData.clearTime < 0) {
                    return false;
                } else if (basicData.missionID < 0) {
                    return false;
                } else if (basicData.difficulty < 0) {
                    return false;
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Parses only the header of a replay file into ReplayBasicData, noting the format and the byte
    /// offset where the body begins. If the file does not exist, it returns a fresh object whose
    /// fileName is unset and whose headerSize is 0.
    /// </summary>
    public static ReplayBasicData GetReplayBasicData(string fileName)
    {
        ReplayBasicData ret = new ReplayBasicData();
        if (File.Exists(currentDirectory + "/" + fileName)) {
            FileStream fs = new FileStream(currentDirectory + "/" + fileName, FileMode.Open, FileAccess.Read);
            // On a marker match the stream is already past the marker. Otherwise it is rewound to
            // 0 and the file is parsed as format 0, whose first field is the year.
            if (isStringMatch(fs, vsaReplayHeaderStringType1))
            {
                ret.dataFormat = 1;
            } else {
                ret.dataFormat = 0;
                fs.Seek(0, SeekOrigin.Begin);
            }

            // ret.date is still default(DateTime) here, so the fallbacks used when the stream is
            // exhausted are year 1, month 1, day 1 and zero time.
            int year = ReadBitData(fs, ret.date.Year);
            int month = ReadBitData(fs, ret.date.Month);
            int day = ReadBitData(fs, ret.date.Day);
            int hour = ReadBitData(fs, ret.date.Hour);
            int minute = ReadBitData(fs, ret.date.Minute);
            int second = ReadBitData(fs, ret.date.Second);
            // The DateTime constructor throws for impossible combinations such as day 31 in a
            // 30-day month; isValidReplayFile relies on that to reject damaged headers.
            ret.date = new DateTime(year, month, day, hour, minute, second);
            // Each call passes the field's initial value as the fallback, so fields past the end
            // of a short file keep their defaults.
            ret.missionID = ReadBitData(fs, ret.missionID);
            ret.difficulty = ReadBitData(fs, ret.difficulty);
            ret.seed = ReadBitData(fs, ret.seed);
            ret.autoFlare = ReadBitData(fs, ret.autoFlare);
            ret.autoRecovery = ReadBitData(fs, ret.autoRecovery);
            ret.reticleMode = ReadBitData(fs, ret.reticleMode);
            ret.aimAssist = ReadBitData(fs, ret.aimAssist);
            ret.targetSelectMode = ReadBitData(fs, ret.targetSelectMode);
            ret.ciwsMode = ReadBitData(fs, ret.ciwsMode);
            ret.clearTime = ReadBitData(fs, ret.clearTime);
            ret.score = ReadBitData(fs, ret.score);
            ret.rank = ReadBitData(fs, ret.rank);
            ret.allDestroyed = ReadBitData(fs, ret.allDestroyed);
            ret.clearStatus = ReadBitData(fs, ret.clearStatus);
            // Only format 1 files carry the unit and weapon names after the result fields.
            if (ret.dataFormat == 1) {
                ret.unitName = ReadBitData(fs, ret.unitName);
                print("unitName: " + ret.unitName);
                for (int i = 0; i < 12; i++) {
                    ret.weaponName[i] = ReadBitData(fs, ret.weaponName[i]);
                    if (ret.weaponName[i] != null && ret.weaponName[i] != "") {
                        print("weaponName[" + i + "]: " + ret.weaponName[i]);
                    }
                }
            }

            // The stream position after the last header field is where SaveReplay started the
            // BinaryFormatter body.
            ret.headerSize = fs.Position;

            print(
                year + "/" +
                month + "/" +
                day + " " +
                hour + "/" +
                minute + "/" +
                second + "|"
                + ret.clearTime);

            fs.Close();
            ret.fileName = fileName;
        }

        return ret;
    }

    /// <summary>
    /// Loads the full replay named in replayBasicData. That object must come from
    /// GetReplayBasicData on the same file, so that headerSize points at the body. The binder
    /// limits deserialization to the types ReplayData uses. A missing file only logs an error and
    /// leaves replayData as it was.
    /// </summary>
    public void LoadReplay(ReplayBasicData replayBasicData)
    {
        string fileName = replayBasicData.fileName;
        Debug.Log("LoadReplay" + fileName);
        if (File.Exists(currentDirectory + "/" + fileName)) {
            currentReplayData = fileName;
            FileStream fs = new FileStream(currentDirectory + "/" + fileName, FileMode.Open, FileAccess.Read);
            fs.Seek(replayBasicData.headerSize, SeekOrigin.Begin);
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new ReplayDataBinder();
            // Replaces replayData entirely, so settings, log and results all come from the file;
            // the header values are not used here.
            replayData = (ReplayData)bf.Deserialize(fs);
            print(
                replayData.date.Year + "/" +
                replayData.date.Month + "/" +
                replayData.date.Day + " " +
                replayData.date.Hour + "/" +
                replayData.date.Minute + "/" +
                replayData.date.Second + "|"
                + replayData.clearTime);
            fs.Close();
        } else {
            Debug.LogError("File not Exists");
        }
    }

    /**
     * リプレーの記録を開始します
     * startSceneでretryなどの際の初期状態を設定します
     */
    public void StartRecording(string startScene)
    {
        // StartReplay also calls this first, so recording and playback begin from the same state
        // of that counter.
        Common.ResetAltInstanceCount();
        _isSaved = false;
        // Reading the seed and assigning it straight back restarts the generator from a known
        // value. StartReplay assigns the same value, so the random draws after this point repeat
        // in playback.
        replayData.seed = UnityEngine.Random.seed;
        UnityEngine.Random.seed = replayData.seed;
        Debug.Log("StartRecording " + UnityEngine.Random.seed);
        replayData.missionID = ScriptFunction.CurrentMissionID;
        replayData.difficulty = ScriptFunction.CurrentDifficulty;
        replayData.startScene = startScene;
        replayData.unitName = ScriptFunction.PlayerUnitName;
        replayData.weaponName = ScriptFunction.PlayerWeaponName;
        replayData.autoFlare = Common.MyAccount.autoFlare;
        replayData.autoRecovery = Common.MyAccount.autoRecovery;
        replayData.reticleMode = Common.MyAccount.reticleMode;
        replayData.aimAssist = Common.MyAccount.aimAssist;
        replayData.targetSelectMode = Common.MyAccount.targetSelectMode;
        replayData.ciwsMode = Common.MyAccount.ciwsMode;
        // The settings are pushed into ScriptFunction from replayData, the same path StartReplay
        // uses, so recording and playback read them from one place.
        ScriptFunction.autoFlare = replayData.autoFlare;
        ScriptFunction.autoRecovery = replayData.autoRecovery;
        ScriptFunction.reticleMode = replayData.reticleMode;
        ScriptFunction.aimAssist = replayData.aimAssist;
        ScriptFunction.targetSelectMode = replayData.targetSelectMode;
        ScriptFunction.ciwsMode = replayData.ciwsMode;
        _isRecording = true;
        currentFrame = 0;
    }

    /// <summary>
    /// Stores one frame's input at currentFrame and advances. The index advances, and the array may
    /// grow, even when recording has not started; only the store is skipped.
    /// </summary>
    public void RecordLog(ReplayData.OperationLog log)
    {
        if (_isRecording)
        {
            replayData.log[currentFrame] = log;
        }
        else
        {
            Debug.LogWarning("Did not start recording");
        }
        ++currentFrame;

        // Grows the array before the index can reach the end. With the initial 600 slots, writing
        // frame 499 moves the index to 500, which meets 600 − 100, so the array doubles to 1200;
        // the next growth comes at 1100. The spare null slots also mark the end for GetLog.
        if (currentFrame >= replayData.log.Length - 100) {
            Array.Resize(ref replayData.log, replayData.log.Length * 2);
        };
    }

    /// <summary>
    /// Ends recording and copies the mission result from ScriptFunction. Until this runs, clearTime
    /// and the other result fields still hold their previous values, so SaveReplay belongs after
    /// it.
    /// </summary>
    public void StopRecording()
    {
        _isRecording = false;
        currentFrame = 0;
        replayData.clearTime = ScriptFunction.clearTime;
        replayData.score = ScriptFunction.score;
        replayData.rank = ScriptFunction.rank;
        replayData.allDestroyed = ScriptFunction.allDestroyed;
        replayData.clearStatus = ScriptFunction.clearStatus;
    }

    /// <summary>
    /// Ratio of 16:9 to the screen's aspect ratio. 1920×1080 gives 1.0, and 2560×1080, whose aspect
    /// is about 2.37, gives 0.75.
    /// </summary>
    public float AdjustWidthFactor()
    {
        float aspectRatio = (float)Screen.width / (float)Screen.height;
        float baseAspectRatio = 16.0f / 9.0f;
        return baseAspectRatio / aspectRatio;
    }
    
    /**
     * リプレーを開始します
     */
    public void StartReplay(string nextSceneName)
    {
        Common.ResetAltInstanceCount();
        preparedForTerminate = false;
        // Same seed that StartRecording stored, so random-driven events repeat in the order they
        // were recorded.
        UnityEngine.Random.seed = replayData.seed;
        Debug.Log(UnityEngine.Random.seed + " ");
        // Mission, difficulty and loadout are pushed back into ScriptFunction before any scene
        // loads, so the replayed mission starts with the recorded player setup.
        ScriptFunction.CurrentMissionID = replayData.missionID;
        ScriptFunction.SetDifficulty(replayData.difficulty);
        ScriptFunction.PlayerUnitName = replayData.unitName;
        ScriptFunction.PlayerWeaponName = replayData.weaponName;

        // Kept so ReLoadReplayScene can pass it back in each time the replay loops, and so
        // LoadNextScene knows where to go.
        this.nextSceneName = nextSceneName;

        ScriptFunction.autoFlare = replayData.autoFlare;
        ScriptFunction.autoRecovery = replayData.autoRecovery;
        ScriptFunction.reticleMode = replayData.reticleMode;
        ScriptFunction.aimAssist = replayData.aimAssist;
        ScriptFunction.targetSelectMode = replayData.targetSelectMode;
        ScriptFunction.ciwsMode = replayData.ciwsMode;

        CameraChaseUseCampaignLog = Common.MyAccount.targetViewMode;
        _isPlaying = true;
        currentFrame = 0;
        currentTime = 0;

        // The replay menu component is added once, inactive and hidden. On later starts the
        // existing one is reactivated only if it is showing.
        if (menuReplay == null) {
            menuReplay = gameObject.AddComponent<MenuReplay>();
            menuReplay.Deactivate();
            menuReplay.Hide();
            menuReplay.isTemporalHide = true;
        } else {
            if (menuReplay.is_shown) {
                menuReplay.Activate();
            }
        }
        menuReplay.timeScaleSliderValue = 10;

        HUDScript.cameraMode = HUDScript.CameraMode.Replay;
        // A new replay camera is created on every start. Its AudioListener starts off, and Update
        // decides which listener is on for the selected view.
        replayCamera = Instantiate(Resources.Load("System/HUDSystem/ReplayCamera"), Vector3.zero,
                                   Quaternion.identity) as GameObject;
        replayCamera.GetComponent<AudioListener>().enabled = false;

        // Kept across scene loads and registered in Common.DontDestroyObjectList, the list that
        // RemoveDontDestroyObject is called on when leaving or looping.
        DontDestroyOnLoad(replayCamera);
        Common.DontDestroyObjectList.Add(replayCamera);

        // A zero wait makes Update run the selected mode's Setup on the first playing frame with
        // the player present.
        Common.replayManager.ReplayCameraRandomWait = 0.0f;
    }

    /**
     * ログ情報を取得します
     * 1フレーム取得すると次のフレームに移動します
     * @return ReplayData.OperationLog 現在の操作ログ
     */
    public ReplayData.OperationLog GetLog()
    {
        // Returns the frame at currentFrame and advances the index. When the following slot is
        // null, playback stops after this frame, so the last recorded frame is the last one
        // returned. When not playing, it warns and returns null.
        if (_isPlaying)
        {
            ReplayData.OperationLog value;
            try {
                // An index past the array stops playback at once and returns null instead of a
                // frame.
                value = replayData.log[currentFrame];
            } catch {
                StopReplay();
                return null;
            }
            ++currentFrame;
            // ここからリプレー後に発火したものはエラーとする
            try {
                if (replayData.log[currentFrame] == null) {
                    StopReplay();
                }
            } catch {
                // If the following index is past the array, playback stops and null is returned in
                // place of the frame just read.
                StopReplay();
                return null;
            }
            return value;
        }
        else
        {
            Debug.LogWarning("Did not start playing replay");
            return null;
        }
    }

    /**
     * リプレーを終了します
     */
    public void StopReplay()
    {
        // Clears only the playing flag and the index; the replay camera and menus are handled by
        // the coroutines that leave or reload the replay.
        _isPlaying = false;
        currentFrame = 0;
    }

    /// <summary>
    /// After a group mode has run, this is the name of the concrete mode it picked, because the
    /// group overwrites the selected entry's name.
    /// </summary>
    public string GetCameraName()
    {
        return Common.replayManager.selectedReplayCameraMode.name;
    }

    /// <summary>
    /// Marks HUD as the previous mode, so the next near, oval or sweep setup captures fresh scratch
    /// state instead of reusing the old state.
    /// </summary>
    public void SetupHUD()
    {
        prevReplayCamearaModeNumber = 0;
    }

    public void UpdateHUD()
    {
    }

    /// <summary>
    /// Chooses a family by weighted draw. The base list gives NEAR 3, AROUND 4 and FLYPASS 2
    /// chances out of 9. A first target within 300 adds TARGET twice and FROMTARGET once, and each
    /// enemy within 300 adds CHASER once and FROMCHASER twice, so a crowded fight tilts the draw
    /// toward chaser views.
    /// </summary>
    public void SetupALL()
    {
        List<int> ReplayCameraModeList = new List<int> { };
        ReplayCameraModeList.Add((int)ReplayCameraModeEnum.NEAR);
        ReplayCameraModeList.Add((int)ReplayCameraModeEnum.NEAR);
        ReplayCameraModeList.Add((int)ReplayCameraModeEnum.NEAR);
        ReplayCameraModeList.Add((int)ReplayCameraModeEnum.AROUND);
        ReplayCameraModeList.Add((int)ReplayCameraModeEnum.AROUND);
        ReplayCameraModeList.Add((int)ReplayCameraModeEnum.AROUND);
        ReplayCameraModeList.Add((int)ReplayCameraModeEnum.AROUND);
        ReplayCameraModeList.Add((int)ReplayCameraModeEnum.FLYPASS);
        ReplayCameraModeList.Add((int)ReplayCameraModeEnum.FLYPASS);

        // Extra entries are added only when the player unit exists; otherwise the draw uses the
        // base nine.
        if (ScriptFunction.PlayerUnitTrans != null) {
            DynamicObject pla = ScriptFunction.PlayerUnitTrans.GetComponent<DynamicObject>();
            Transform pt = ScriptFunction.PlayerUnitTrans.transform;
            if (pt != null)
            {
                if (pla.targets[0] != null && Vector3.Distance(pla.targets[0].transform.position, pt.position) < 300.0f)
                {
                    ReplayCameraModeList.Add((int)ReplayCameraModeEnum.TARGET);
                    ReplayCameraModeList.Add((int)ReplayCameraModeEnum.TARGET);
                    ReplayCameraModeList.Add((int)ReplayCameraModeEnum.FROMTARGET);
                }

                if (pla.missileList.Count > 0)
                {
                    foreach (GameObject missileObject in pla.missileList.Keys)
                    {
                        if (Vector3.Distance(missileObject.transform.position, pt.position) < 300.0f)
                        {
                        }
                    }
                }

                if (pla.enemyList.Count > 0)
                {
                    foreach (GameObject enemyObject in pla.enemyList.Keys)
                    {
                        if (Vector3.Distance(enemyObject.transform.position, pt.position) < 300.0f)
                        {
                            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.CHASER);
                            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.FROMCHASER);
                            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.FROMCHASER);
                        }
                    }
                }
            }
        }

        // The draw is floor(Random.value × count); with 9 entries, 0.5 gives 4.5, floored to index
        // 4, an AROUND entry. The entry is a mode number and also serves as the index into
        // allReplayCameraMode.
        int index = ReplayCameraModeList[Mathf.FloorToInt(UnityEngine.Random.value * ReplayCameraModeList.Count)];
        ReplayCameraModeSelecter selecter = Common.replayManager.allReplayCameraMode[index];
        // Copies the picked mode's name, explanation and Update into the selected entry but keeps
        // the selected entry's Setup, then runs the picked Setup. When that Setup belongs to
        // another group, it repeats this step one level down until a concrete mode is reached.
        selectedReplayCameraMode.name = selecter.name;
        selectedReplayCameraMode.explanation = selecter.explanation;
        selectedReplayCameraMode.Update = selecter.Update;
        selecter.Setup();
    }

    /// <summary>
    /// Empty. It is chained before the update of every concrete mode except HUD and MISSILE, so a
    /// per-frame step shared by all free camera views would go here.
    /// </summary>
    public void UpdateReplayBasic()
    {
    }

    /// <summary>
    /// Picks one of six near views at equal chance and hands off in the same way as SetupALL. Four
    /// of the six are groups themselves that choose a numbered variant.
    /// </summary>
    public void SetupNEAR()
    {
        List<int> ReplayCameraModeList = new List<int> { };
        ReplayCameraModeList.Add((int)ReplayCameraModeEnum.NEARFORWARD);
        ReplayCameraModeList.Add((int)ReplayCameraModeEnum.NEARBACK);
        ReplayCameraModeList.Add((int)ReplayCameraModeEnum.NEARLEFT);
        ReplayCameraModeList.Add((int)ReplayCameraModeEnum.NEARRIGHT);
        ReplayCameraModeList.Add((int)ReplayCameraModeEnum.NEARPYLON);
        ReplayCameraModeList.Add((int)ReplayCameraModeEnum.NEARPTOP);
        int index = ReplayCameraModeList[Mathf.FloorToInt(UnityEngine.Random.value * ReplayCameraModeList.Count)];
        ReplayCameraModeSelecter selecter = Common.replayManager.allReplayCameraMode[index];
        selectedReplayCameraMode.name = selecter.name;
        selectedReplayCameraMode.explanation = selecter.explanation;
        selectedReplayCameraMode.Update = selecter.Update;
        selecter.Setup();
    }

    /// <summary>
    /// Chooses between NEARFORWARD1 and NEARFORWARD2. When the previous shot was one of them, only
    /// that one is offered again, so a repeat keeps the same side and its smoothed state. Otherwise
    /// both are offered at equal chance. prevReplayCamearaModeNumber can match only one test, so
    /// the list is never empty.
    /// </summary>
    public void SetupNEARFORWARD()
    {
        List<int> ReplayCameraModeList = new List<int> { };
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.NEARFORWARD2)
        {
            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.NEARFORWARD1);
        }
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.NEARFORWARD1)
        {
            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.NEARFORWARD2);
        }

        int index = ReplayCameraModeList[Mathf.FloorToInt(UnityEngine.Random.value * ReplayCameraModeList.Count)];
        ReplayCameraModeSelecter selecter = Common.replayManager.allReplayCameraMode[index];
        selectedReplayCameraMode.name = selecter.name;
        selectedReplayCameraMode.explanation = selecter.explanation;
        selectedReplayCameraMode.Update = selecter.Update;
        selecter.Setup();
    }

    /// <summary>
    /// After NEARRIGHT2 only NEARLEFT2 is offered, and after NEARRIGHT1 only NEARLEFT1; after any
    /// other mode both are offered at equal chance.
    /// </summary>
    public void SetupNEARLEFT()
    {
        List<int> ReplayCameraModeList = new List<int> { };
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.NEARRIGHT2)
        {
            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.NEARLEFT1);
        }
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.NEARRIGHT1)
        {
            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.NEARLEFT2);
        }

        int index = ReplayCameraModeList[Mathf.FloorToInt(UnityEngine.Random.value * ReplayCameraModeList.Count)];
        ReplayCameraModeSelecter selecter = Common.replayManager.allReplayCameraMode[index];
        selectedReplayCameraMode.name = selecter.name;
        selectedReplayCameraMode.explanation = selecter.explanation;
        selectedReplayCameraMode.Update = selecter.Update;
        selecter.Setup();
    }

    /// <summary>
    /// Mirror of SetupNEARLEFT: after NEARLEFT2 only NEARRIGHT2 is offered, after NEARLEFT1 only
    /// NEARRIGHT1, and otherwise both.
    /// </summary>
    public void SetupNEARRIGHT()
    {
        List<int> ReplayCameraModeList = new List<int> { };
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.NEARLEFT2)
        {
            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.NEARRIGHT1);
        }
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.NEARLEFT1)
        {
            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.NEARRIGHT2);
        }

        int index = ReplayCameraModeList[Mathf.FloorToInt(UnityEngine.Random.value * ReplayCameraModeList.Count)];
        ReplayCameraModeSelecter selecter = Common.replayManager.allReplayCameraMode[index];
        selectedReplayCameraMode.name = selecter.name;
        selectedReplayCameraMode.explanation = selecter.explanation;
        selectedReplayCameraMode.Update = selecter.Update;
        selecter.Setup();
    }

    /// <summary>
    /// Same rule as SetupNEARFORWARD for the two rear variants: a repeat keeps the variant that
    /// just ran.
    /// </summary>
    public void SetupNEARBACK()
    {
        List<int> ReplayCameraModeList = new List<int> { };
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.NEARBACK2)
        {
            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.NEARBACK1);
        }
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.NEARBACK1)
        {
            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.NEARBACK2);
        }

        int index = ReplayCameraModeList[Mathf.FloorToInt(UnityEngine.Random.value * ReplayCameraModeList.Count)];
        ReplayCameraModeSelecter selecter = Common.replayManager.allReplayCameraMode[index];
        selectedReplayCameraMode.name = selecter.name;
        selectedReplayCameraMode.explanation = selecter.explanation;
        selectedReplayCameraMode.Update = selecter.Update;
        selecter.Setup();
    }

    /// <summary>
    /// Same rule for the two under-wing variants: a repeat keeps the variant that just ran, and
    /// otherwise either is picked.
    /// </summary>
    public void SetupNEARPYLON()
    {
        List<int> ReplayCameraModeList = new List<int> { };
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.NEARPYLON2)
        {
            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.NEARPYLON1);
        }
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.NEARPYLON1)
        {
            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.NEARPYLON2);
        }

        int index = ReplayCameraModeList[Mathf.FloorToInt(UnityEngine.Random.value * ReplayCameraModeList.Count)];
        ReplayCameraModeSelecter selecter = Common.replayManager.allReplayCameraMode[index];
        selectedReplayCameraMode.name = selecter.name;
        selectedReplayCameraMode.explanation = selecter.explanation;
        selectedReplayCameraMode.Update = selecter.Update;
        selecter.Setup();
    }

    /// <summary>
    /// Captures the aircraft's forward, right, up and position into temporalPosition[0..3], but
    /// only when coming from a different mode, so choosing it again keeps the stored axes. Unlike
    /// the other near setups it does not refresh randomFactor, so its tilt comes from slot 5 as
    /// last filled.
    /// </summary>
    public void SetupNEARFORWARD1()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.NEARFORWARD1)
        {
            temporalPosition.Clear();
            temporalPosition.Add(aircraftTranform.forward);
            temporalPosition.Add(aircraftTranform.right);
            temporalPosition.Add(aircraftTranform.up);
            temporalPosition.Add(aircraftTranform.position);
        }
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.NEARFORWARD1;
        ReplayCameraRandomWait = 6.0f;
    }

    /// <summary>
    /// Places the camera at 15·FieldScale × (forward − right·FieldScale + 0.2·up) from the
    /// aircraft; at FieldScale 1 that is 15 ahead, 15 left and 3 up. The LookAt up vector is tilted
    /// sideways by π/3·(randomFactor[5] − 0.5), within ±30°; a factor of 0.75 gives 15°, or cos
    /// 0.966 and sin 0.259.
    /// </summary>
    public void UpdateNEARFORWARD1()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;

        // The stored axes change only on frames where the position changed, so a paused aircraft
        // keeps a steady camera frame.
        if (temporalPosition[3] != aircraftTranform.position)
        {
            // Lerp with t = 1 returns the current axis, so here the stored axes simply take the
            // aircraft's axes whenever it has moved.
            temporalPosition[0] = Vector3.Lerp(temporalPosition[0], aircraftTranform.forward, 1.0f);
            temporalPosition[1] = Vector3.Lerp(temporalPosition[1], aircraftTranform.right, 1.0f);
            temporalPosition[2] = Vector3.Lerp(temporalPosition[2], aircraftTranform.up, 1.0f);
            temporalPosition[3] = aircraftTranform.position;
        }

        replayCamera.transform.position = aircraftTranform.position +
            (temporalPosition[0] - temporalPosition[1] * FieldScale + temporalPosition[2] * 0.2f) * 15.0f * FieldScale;
        cameraTranform.LookAt(aircraftTranform.position,
                              aircraftTranform.up * Mathf.Cos(Mathf.PI / 3.0f * (randomFactor[5] - 0.5f)) +
                              aircraftTranform.right * Mathf.Sin(Mathf.PI / 3.0f * (randomFactor[5] - 0.5f)));
    }


    /// <summary>
    /// Same capture on entry as SetupNEARFORWARD1, plus a fresh randomFactor, so each new left shot
    /// gets a new tilt.
    /// </summary>
    public void SetupNEARLEFT1()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.NEARLEFT1)
        {
            temporalPosition.Clear();
            temporalPosition.Add(aircraftTranform.forward);
            temporalPosition.Add(aircraftTranform.right);
            temporalPosition.Add(aircraftTranform.up);
            temporalPosition.Add(aircraftTranform.position);
            InitializeCameraRandomFactor();
        }
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.NEARLEFT1;
        ReplayCameraRandomWait = 6.0f;
    }

    /// <summary>
    /// t = 0.5 moves each stored axis halfway to the current one on every moving frame, so the
    /// camera lags behind turns and then catches up. The offset (−0.36·forward − 1.2·right +
    /// 0.6·up)·16·FieldScale puts it about 5.8 behind, 19.2 left and 9.6 above at FieldScale 1.
    /// </summary>
    public void UpdateNEARLEFT1()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;

        if (temporalPosition[3] != aircraftTranform.position)
        {
            temporalPosition[0] = Vector3.Lerp(temporalPosition[0], aircraftTranform.forward, 0.5f);
            temporalPosition[1] = Vector3.Lerp(temporalPosition[1], aircraftTranform.right, 0.5f);
            temporalPosition[2] = Vector3.Lerp(temporalPosition[2], aircraftTranform.up, 0.5f);
            temporalPosition[3] = aircraftTranform.position;
        }

        replayCamera.transform.position = aircraftTranform.position +
            (-temporalPosition[0] * 0.36f - temporalPosition[1] * 1.20f + temporalPosition[2] * 0.6f) * 16.0f * FieldScale;
        // Aims 0.05 units behind the aircraft centre, with the up vector leaning toward the nose
        // or tail by the randomFactor[6] angle.
        cameraTranform.LookAt(aircraftTranform.position - aircraftTranform.forward * 0.05f,
                              aircraftTranform.up * Mathf.Cos(Mathf.PI / 3.0f * (randomFactor[6] - 0.5f)) +
                              aircraftTranform.forward * Mathf.Sin(Mathf.PI / 3.0f * (randomFactor[6] - 0.5f)));
    }

    /// <summary>
    /// Same entry capture and randomFactor refresh as SetupNEARLEFT1, for the right-hand view; the
    /// shot lasts 6 s.
    /// </summary>
    public void SetupNEARRIGHT1()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.NEARRIGHT1)
        {
            temporalPosition.Clear();
            temporalPosition.Add(aircraftTranform.forward);
            temporalPosition.Add(aircraftTranform.right);
            temporalPosition.Add(aircraftTranform.up);
            temporalPosition.Add(aircraftTranform.position);
            InitializeCameraRandomFactor();
        }
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.NEARRIGHT1;
        ReplayCameraRandomWait = 6.0f;
    }

    /// <summary>
    /// Half-step smoothing as in UpdateNEARLEFT1, with (0.36·forward + 1.2·right −
    /// 0.6·up)·17·FieldScale: about 6.1 ahead, 20.4 right and 10.2 below at FieldScale 1. It aims
    /// 0.08 + FieldScale above the centre along up, with the tilt from randomFactor[7].
    /// </summary>
    public void UpdateNEARRIGHT1()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;

        if (temporalPosition[3] != aircraftTranform.position)
        {
            temporalPosition[0] = Vector3.Lerp(temporalPosition[0], aircraftTranform.forward, 0.5f);
            temporalPosition[1] = Vector3.Lerp(temporalPosition[1], aircraftTranform.right, 0.5f);
            temporalPosition[2] = Vector3.Lerp(temporalPosition[2], aircraftTranform.up, 0.5f);
            temporalPosition[3] = aircraftTranform.position;
        }

        replayCamera.transform.position = aircraftTranform.position +
            (temporalPosition[0] * 0.36f + temporalPosition[1] * 1.20f - temporalPosition[2] * 0.6f) * 17.0f * FieldScale;
        cameraTranform.LookAt(aircraftTranform.position + aircraftTranform.up * 0.08f + aircraftTranform.up * FieldScale,
                              aircraftTranform.up * Mathf.Cos(Mathf.PI / 3.0f * (randomFactor[7] - 0.5f)) +
                              aircraftTranform.forward * Mathf.Sin(Mathf.PI / 3.0f * (randomFactor[7] - 0.5f)));
    }

    /// <summary>
    /// Rear view setup: captures the axes on entry from another mode, refreshes randomFactor and
    /// starts a 6 s wait.
    /// </summary>
    public void SetupNEARBACK1()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.NEARBACK1)
        {
            temporalPosition.Clear();
            temporalPosition.Add(aircraftTranform.forward);
            temporalPosition.Add(aircraftTranform.right);
            temporalPosition.Add(aircraftTranform.up);
            temporalPosition.Add(aircraftTranform.position);
            InitializeCameraRandomFactor();
        }
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.NEARBACK1;
        ReplayCameraRandomWait = 6.0f;
    }

    /// <summary>
    /// Stored axes follow at once (t = 1). The offset (−forward + right·FieldScale +
    /// up·FieldScale)·15·FieldScale puts the camera 15 behind, 15 right and 15 above at FieldScale
    /// 1, with the tilt from randomFactor[8].
    /// </summary>
    public void UpdateNEARBACK1()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;

        if (temporalPosition[3] != aircraftTranform.position)
        {
            temporalPosition[0] = Vector3.Lerp(temporalPosition[0], aircraftTranform.forward, 1.0f);
            temporalPosition[1] = Vector3.Lerp(temporalPosition[1], aircraftTranform.right, 1.0f);
            temporalPosition[2] = Vector3.Lerp(temporalPosition[2], aircraftTranform.up, 1.0f);
            temporalPosition[3] = aircraftTranform.position;
        }

        replayCamera.transform.position = aircraftTranform.position +
            (-temporalPosition[0] + temporalPosition[1] * FieldScale + temporalPosition[2] * FieldScale) * 15.0f * FieldScale;
        cameraTranform.LookAt(aircraftTranform.position,
                              aircraftTranform.up * Mathf.Cos(Mathf.PI / 3.0f * (randomFactor[8] - 0.5f)) +
                              aircraftTranform.right * Mathf.Sin(Mathf.PI / 3.0f * (randomFactor[8] - 0.5f)));
    }

    /// <summary>
    /// Second front variant; same entry rule as the other near setups, with a fresh randomFactor on
    /// entry.
    /// </summary>
    public void SetupNEARFORWARD2()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.NEARFORWARD2)
        {
            temporalPosition.Clear();
            temporalPosition.Add(aircraftTranform.forward);
            temporalPosition.Add(aircraftTranform.right);
            temporalPosition.Add(aircraftTranform.up);
            temporalPosition.Add(aircraftTranform.position);
            InitializeCameraRandomFactor();
        }
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.NEARFORWARD2;
        ReplayCameraRandomWait = 6.0f;
    }

    /// <summary>
    /// Mirror of NEARFORWARD1 to the right: (forward + right·FieldScale + 0.2·up)·15·FieldScale
    /// gives 15 ahead, 15 right and 3 up at FieldScale 1. The tilt comes from randomFactor[9].
    /// </summary>
    public void UpdateNEARFORWARD2()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;

        if (temporalPosition[3] != aircraftTranform.position)
        {
            temporalPosition[0] = Vector3.Lerp(temporalPosition[0], aircraftTranform.forward, 1.0f);
            temporalPosition[1] = Vector3.Lerp(temporalPosition[1], aircraftTranform.right, 1.0f);
            temporalPosition[2] = Vector3.Lerp(temporalPosition[2], aircraftTranform.up, 1.0f);
            temporalPosition[3] = aircraftTranform.position;
        }

        replayCamera.transform.position = aircraftTranform.position +
            (temporalPosition[0] + temporalPosition[1] * FieldScale + temporalPosition[2] * 0.2f) * 15.0f * FieldScale;
        cameraTranform.LookAt(aircraftTranform.position,
                              aircraftTranform.up * Mathf.Cos(Mathf.PI / 3.0f * (randomFactor[9] - 0.5f)) +
                              aircraftTranform.right * Mathf.Sin(Mathf.PI / 3.0f * (randomFactor[9] - 0.5f)));
    }

    /// <summary>
    /// Second left variant; it captures the axes only when entering from another mode and then runs
    /// for 6 s.
    /// </summary>
    public void SetupNEARLEFT2()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.NEARLEFT2)
        {
            temporalPosition.Clear();
            temporalPosition.Add(aircraftTranform.forward);
            temporalPosition.Add(aircraftTranform.right);
            temporalPosition.Add(aircraftTranform.up);
            temporalPosition.Add(aircraftTranform.position);
            InitializeCameraRandomFactor();
        }
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.NEARLEFT2;
        ReplayCameraRandomWait = 6.0f;
    }

    /// <summary>
    /// Half-step smoothing with (0.36·forward − 1.2·right − 0.6·up)·17·FieldScale: ahead, to the
    /// left and below, aiming above the centre as NEARRIGHT1 does. The tilt comes from
    /// randomFactor[10].
    /// </summary>
    public void UpdateNEARLEFT2()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;

        if (temporalPosition[3] != aircraftTranform.position)
        {
            temporalPosition[0] = Vector3.Lerp(temporalPosition[0], aircraftTranform.forward, 0.5f);
            temporalPosition[1] = Vector3.Lerp(temporalPosition[1], aircraftTranform.right, 0.5f);
            temporalPosition[2] = Vector3.Lerp(temporalPosition[2], aircraftTranform.up, 0.5f);
            temporalPosition[3] = aircraftTranform.position;
        }

        replayCamera.transform.position = aircraftTranform.position +
            (temporalPosition[0] * 0.36f - temporalPosition[1] * 1.20f - temporalPosition[2] * 0.6f) * 17.0f * FieldScale;
        cameraTranform.LookAt(aircraftTranform.position + aircraftTranform.up * 0.08f + aircraftTranform.up * FieldScale,
                              aircraftTranform.up * Mathf.Cos(Mathf.PI / 3.0f * (randomFactor[10] - 0.5f)) +
                              aircraftTranform.forward * Mathf.Sin(Mathf.PI / 3.0f * (randomFactor[10] - 0.5f)));
    }

    /// <summary>
    /// Second right variant; same entry capture and 6 s wait as the others.
    /// </summary>
    public void SetupNEARRIGHT2()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.NEARRIGHT2)
        {
            temporalPosition.Clear();
            temporalPosition.Add(aircraftTranform.forward);
            temporalPosition.Add(aircraftTranform.right);
            temporalPosition.Add(aircraftTranform.up);
            temporalPosition.Add(aircraftTranform.position);
            InitializeCameraRandomFactor();
        }
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.NEARRIGHT2;
        ReplayCameraRandomWait = 6.0f;
    }

    /// <summary>
    /// Half-step smoothing with (−0.36·forward + 1.2·right + 0.6·up)·16·FieldScale: behind, to the
    /// right and above, aiming 0.05 behind the centre. The tilt comes from randomFactor[11].
    /// </summary>
    public void UpdateNEARRIGHT2()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;

        if (temporalPosition[3] != aircraftTranform.position)
        {
            temporalPosition[0] = Vector3.Lerp(temporalPosition[0], aircraftTranform.forward, 0.5f);
            temporalPosition[1] = Vector3.Lerp(temporalPosition[1], aircraftTranform.right, 0.5f);
            temporalPosition[2] = Vector3.Lerp(temporalPosition[2], aircraftTranform.up, 0.5f);
            temporalPosition[3] = aircraftTranform.position;
        }

        replayCamera.transform.position = aircraftTranform.position +
            (-temporalPosition[0] * 0.36f + temporalPosition[1] * 1.20f + temporalPosition[2] * 0.6f) * 16.0f * FieldScale;
        cameraTranform.LookAt(aircraftTranform.position - aircraftTranform.forward * 0.05f,
                              aircraftTranform.up * Mathf.Cos(Mathf.PI / 3.0f * (randomFactor[11] - 0.5f)) +
                              aircraftTranform.forward * Mathf.Sin(Mathf.PI / 3.0f * (randomFactor[11] - 0.5f)));
    }

    /// <summary>
    /// Second rear variant; same entry capture and 6 s wait.
    /// </summary>
    public void SetupNEARBACK2()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.NEARBACK2)
        {
            temporalPosition.Clear();
            temporalPosition.Add(aircraftTranform.forward);
            temporalPosition.Add(aircraftTranform.right);
            temporalPosition.Add(aircraftTranform.up);
            temporalPosition.Add(aircraftTranform.position);
            InitializeCameraRandomFactor();
        }
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.NEARBACK2;
        ReplayCameraRandomWait = 6.0f;
    }

    /// <summary>
    /// Axes follow at once. The offset (−forward − right·FieldScale + up·FieldScale)·15·FieldScale
    /// gives 15 behind, 15 left and 15 above at FieldScale 1, with the tilt from randomFactor[12].
    /// </summary>
    public void UpdateNEARBACK2()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;

        if (temporalPosition[3] != aircraftTranform.position)
        {
            temporalPosition[0] = Vector3.Lerp(temporalPosition[0], aircraftTranform.forward, 1.0f);
            temporalPosition[1] = Vector3.Lerp(temporalPosition[1], aircraftTranform.right, 1.0f);
            temporalPosition[2] = Vector3.Lerp(temporalPosition[2], aircraftTranform.up, 1.0f);
            temporalPosition[3] = aircraftTranform.position;
        }

        replayCamera.transform.position = aircraftTranform.position +
            (-temporalPosition[0] - temporalPosition[1] * FieldScale + temporalPosition[2] * FieldScale) * 15.0f * FieldScale;
        cameraTranform.LookAt(aircraftTranform.position,
                              aircraftTranform.up * Mathf.Cos(Mathf.PI / 3.0f * (randomFactor[12] - 0.5f)) +
                              aircraftTranform.right * Mathf.Sin(Mathf.PI / 3.0f * (randomFactor[12] - 0.5f)));
    }

    /// <summary>
    /// Under-wing view on the right side; same entry capture and 6 s wait.
    /// </summary>
    public void SetupNEARPYLON1()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.NEARPYLON1)
        {
            temporalPosition.Clear();
            temporalPosition.Add(aircraftTranform.forward);
            temporalPosition.Add(aircraftTranform.right);
            temporalPosition.Add(aircraftTranform.up);
            temporalPosition.Add(aircraftTranform.position);
            InitializeCameraRandomFactor();
        }
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.NEARPYLON1;
        ReplayCameraRandomWait = 6.0f;
    }

    /// <summary>
    /// The camera sits at (−10·forward + 4·right − 2·up)·FieldScale, behind and under the right
    /// side. It looks at the point 4·FieldScale to the right with the stored up as its up vector,
    /// so this view has no random tilt.
    /// </summary>
    public void UpdateNEARPYLON1()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;

        if (temporalPosition[3] != aircraftTranform.position)
        {
            temporalPosition[0] = Vector3.Lerp(temporalPosition[0], aircraftTranform.forward, 1.0f);
            temporalPosition[1] = Vector3.Lerp(temporalPosition[1], aircraftTranform.right, 1.0f);
            temporalPosition[2] = Vector3.Lerp(temporalPosition[2], aircraftTranform.up, 1.0f);
            temporalPosition[3] = aircraftTranform.position;
        }

        replayCamera.transform.position = aircraftTranform.position +
            (-temporalPosition[0] * 10.0f + temporalPosition[1] * 4.0f - temporalPosition[2] * 2.0f) * FieldScale;
        cameraTranform.LookAt(aircraftTranform.position +
                              (temporalPosition[1] * 4.0f + temporalPosition[2] * 0.0f) * FieldScale,
                              temporalPosition[2]);
    }

    /// <summary>
    /// Under-wing view on the left side; same entry capture and 6 s wait.
    /// </summary>
    public void SetupNEARPYLON2()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.NEARPYLON2)
        {
            temporalPosition.Clear();
            temporalPosition.Add(aircraftTranform.forward);
            temporalPosition.Add(aircraftTranform.right);
            temporalPosition.Add(aircraftTranform.up);
            temporalPosition.Add(aircraftTranform.position);
            InitializeCameraRandomFactor();
        }
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.NEARPYLON2;
        ReplayCameraRandomWait = 6.0f;
    }

    /// <summary>
    /// Mirror of UpdateNEARPYLON1: (−10·forward − 4·right − 2·up)·FieldScale, looking at the point
    /// 4·FieldScale to the left.
    /// </summary>
    public void UpdateNEARPYLON2()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;

        if (temporalPosition[3] != aircraftTranform.position)
        {
            temporalPosition[0] = Vector3.Lerp(temporalPosition[0], aircraftTranform.forward, 1.0f);
            temporalPosition[1] = Vector3.Lerp(temporalPosition[1], aircraftTranform.right, 1.0f);
            temporalPosition[2] = Vector3.Lerp(temporalPosition[2], aircraftTranform.up, 1.0f);
            temporalPosition[3] = aircraftTranform.position;
        }

        replayCamera.transform.position = aircraftTranform.position +
            (-temporalPosition[0] * 10.0f - temporalPosition[1] * 4.0f - temporalPosition[2] * 2.0f) * FieldScale;
        cameraTranform.LookAt(aircraftTranform.position +
                              (-temporalPosition[1] * 4.0f + temporalPosition[2] * 0.0f) * FieldScale,
                              temporalPosition[2]);
    }

    /// <summary>
    /// Chooses two cube corners (±1,±1,±1) for a camera sweep. factorList lists the eight corners,
    /// and reverseDictionary maps each index to its exact opposite; for example, 2, which is
    /// (1,1,1), maps to 4, which is (−1,−1,−1).
    /// </summary>
    public void SetupNEARPTOP()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        List<Vector3> factorList = new List<Vector3> { };
        factorList.Add(new Vector3(-1.0f, -1.0f, 1.0f));
        factorList.Add(new Vector3(1.0f, -1.0f, 1.0f));
        factorList.Add(new Vector3(1.0f, 1.0f, 1.0f));
        factorList.Add(new Vector3(-1.0f, 1.0f, 1.0f));
        factorList.Add(new Vector3(-1.0f, -1.0f, -1.0f));
        factorList.Add(new Vector3(1.0f, -1.0f, -1.0f));
        factorList.Add(new Vector3(1.0f, 1.0f, -1.0f));
        factorList.Add(new Vector3(-1.0f, 1.0f, -1.0f));
        Dictionary<int, int> reverseDictionary = new Dictionary<int, int> { };
        reverseDictionary.Add(0, 6);
        reverseDictionary.Add(1, 7);
        reverseDictionary.Add(2, 4);
        reverseDictionary.Add(3, 5);
        reverseDictionary.Add(4, 2);
        reverseDictionary.Add(5, 3);
        reverseDictionary.Add(6, 0);
        reverseDictionary.Add(7, 1);
        List<Vector3> posList = new List<Vector3> { };
        for (int i = 0; i < factorList.Count; i++)
        {
            posList.Add(factorList[i]);
        }
        // When this mode is chosen again right after itself, the last shot's two corners are
        // removed so the new sweep starts from somewhere else.
        if (prevReplayCamearaModeNumber == (int)ReplayCameraModeEnum.NEARPTOP)
        {
            for (int i = 0; i < posList.Count; i++)
            {
                if (posList[i] == temporalPosition[0])
                {
                    posList.RemoveAt(i);
                    break;
                }
            }
            for (int i = 0; i < posList.Count; i++)
            {
                if (posList[i] == temporalPosition[1])
                {
                    posList.RemoveAt(i);
                    break;
                }
            }
        }
        // Same floor(Random.value × count) draw as the choosers, over the six to eight corners
        // left.
        Vector3 firstPos = posList[Mathf.FloorToInt(UnityEngine.Random.value * posList.Count)];
        int firstIndex = -1;
        for (int i = 0; i < factorList.Count; i++)
        {
            if (factorList[i] == firstPos)
            {
                firstIndex = i;
                break;
            }
        }
        for (int i = 0; i < posList.Count; i++)
        {
            if (posList[i] == firstPos)
            {
                posList.RemoveAt(i);
                break;
            }
        }
        // The second corner can be neither the first nor its opposite, so the two end points in
        // UpdateNEARPTOP are never exact opposites. At least four candidates remain for the second
        // draw.
        if (firstIndex >= 0)
        {
            for (int i = 0; i < posList.Count; i++)
            {
                if (posList[i] == factorList[reverseDictionary[firstIndex]])
                {
                    posList.RemoveAt(i);
                    break;
                }
            }
        }
        Vector3 secondPos = posList[Mathf.FloorToInt(UnityEngine.Random.value * posList.Count)];

        // Layout: [0] first corner, [1] second corner, [2..4] the aircraft's axes at setup.
        temporalPosition.Clear();
        temporalPosition.Add(firstPos);
        temporalPosition.Add(secondPos);
        temporalPosition.Add(aircraftTranform.forward);
        temporalPosition.Add(aircraftTranform.right);
        temporalPosition.Add(aircraftTranform.up);

        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.NEARPTOP;
        ReplayCameraRandomWait = 6.0f;
    }

    /// <summary>
    /// Sweeps the camera from a point beyond the first corner to one beyond the second over the 6 s
    /// shot, with t = (6 − wait)/6 running from 0 to 1. For corners (1,1,1) and (−1,1,1), the ends
    /// are (3,1,1) and (−3,1,1), and at t = 0.5 Slerp gives about (0, 2.35, 2.35). The y part
    /// scales the aircraft's current forward by 16, x its right by 10 and z its up by 6.
    /// </summary>
    public void UpdateNEARPTOP()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;

        Vector3 startPoint = temporalPosition[0] + (temporalPosition[0] - temporalPosition[1]);
        Vector3 endPoint = temporalPosition[1] + (temporalPosition[1] - temporalPosition[0]);
        Vector3 coefficient = Vector3.Slerp(startPoint, endPoint,
                                            (6.0f - ReplayCameraRandomWait) / 6.0f);

        cameraTranform.position = aircraftTranform.position + (16.0f * aircraftTranform.forward * coefficient.y +
                                                              10.0f * aircraftTranform.right * coefficient.x +
                                                              6.0f * aircraftTranform.up * coefficient.z) * FieldScale;
        cameraTranform.LookAt(aircraftTranform.position, aircraftTranform.up);
    }

    /// <summary>
    /// Offers the ten orbit and oval modes, leaving out only the counterpart of the previous shot,
    /// plus LISSAJOUS1P twice. At most one entry is dropped, so 11 or 12 remain and the Lissajous
    /// view has a double share.
    /// </summary>
    public void SetupAROUND()
    {
        List<int> ReplayCameraModeList = new List<int> { };

        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.AROUND1P)
        {
            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.AROUND1N);
        }
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.AROUND2P)
        {
            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.AROUND2N);
        }
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.AROUND3P)
        {
            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.AROUND3N);
        }
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.AROUND1N)
        {
            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.AROUND1P);
        }
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.AROUND2N)
        {
            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.AROUND2P);
        }
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.AROUND3N)
        {
            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.AROUND3P);
        }
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.OVAL1N)
        {
            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.OVAL1P);
        }
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.OVAL1P)
        {
            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.OVAL1N);
        }
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.OVAL2N)
        {
            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.OVAL2P);
        }
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.OVAL2P)
        {
            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.OVAL2N);
        }
        ReplayCameraModeList.Add((int)ReplayCameraModeEnum.LISSAJOUS1P);
        ReplayCameraModeList.Add((int)ReplayCameraModeEnum.LISSAJOUS1P);
        int index = ReplayCameraModeList[Mathf.FloorToInt(UnityEngine.Random.value * ReplayCameraModeList.Count)];
        ReplayCameraModeSelecter selecter = Common.replayManager.allReplayCameraMode[index];
        selectedReplayCameraMode.name = selecter.name;
        selectedReplayCameraMode.explanation = selecter.explanation;
        selectedReplayCameraMode.Update = selecter.Update;
        selecter.Setup();
    }

    /// <summary>
    /// Only records the mode and starts the 6 s wait; the orbit phase comes from randomFactor[2] as
    /// last filled.
    /// </summary>
    public void SetupAROUND1P()
    {
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.AROUND1P;
        ReplayCameraRandomWait = 6.0f;
    }

    /// <summary>
    /// Circles in the world's horizontal plane, not the aircraft's, at angle Time.time +
    /// 2π·randomFactor[2], so one turn takes 2π ≈ 6.3 s. The radius is 1.1·20 = 22·FieldScale and
    /// the height 22·FieldScale², since the up term carries FieldScale twice. It aims FieldScale
    /// above the aircraft along the aircraft's up.
    /// </summary>
    public void UpdateAROUND1P()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;

        replayCamera.transform.position = aircraftTranform.position +
            (Vector3.forward * Mathf.Sin(Time.time + 2.0f * Mathf.PI * randomFactor[2]) * 1.1f +
             Vector3.right * Mathf.Cos(Time.time +
                                       2.0f * Mathf.PI * randomFactor[2]) * 1.1f +
             Vector3.up * 1.0f * FieldScale * 1.1f) * 20.0f * FieldScale;
        cameraTranform.LookAt(aircraftTranform.position + aircraftTranform.up * FieldScale);
    }

    /// <summary>
    /// Same as SetupAROUND1P for the middle-height orbit.
    /// </summary>
    public void SetupAROUND2P()
    {
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.AROUND2P;
        ReplayCameraRandomWait = 6.0f;
    }

    /// <summary>
    /// Same circle and phase as AROUND1P, at a height of 0.5·1.1·20 = 11·FieldScale.
    /// </summary>
    public void UpdateAROUND2P()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;

        replayCamera.transform.position = aircraftTranform.position +
            (Vector3.forward * Mathf.Sin(Time.time + 2.0f * Mathf.PI * randomFactor[2]) * 1.1f +
             Vector3.right * Mathf.Cos(Time.time +
                                       2.0f * Mathf.PI * randomFactor[2]) * 1.1f +
             Vector3.up * 0.5f * 1.1f) * 20.0f * FieldScale;
        cameraTranform.LookAt(aircraftTranform.position + aircraftTranform.up * FieldScale);
    }

    /// <summary>
    /// Same as SetupAROUND1P for the low orbit.
    /// </summary>
    public void SetupAROUND3P()
    {
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.AROUND3P;
        ReplayCameraRandomWait = 6.0f;
    }

    /// <summary>
    /// Same circle and phase, but the height −0.3·1.1·20 = −6.6·FieldScale puts the camera below
    /// the aircraft.
    /// </summary>
    public void UpdateAROUND3P()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;

        replayCamera.transform.position = aircraftTranform.position +
            (Vector3.forward * Mathf.Sin(Time.time + 2.0f * Mathf.PI * randomFactor[2]) * 1.1f +
             Vector3.right * Mathf.Cos(Time.time +
                                       2.0f * Mathf.PI * randomFactor[2]) * 1.1f +
             Vector3.up * -0.3f * 1.1f) * 20.0f * FieldScale;
        cameraTranform.LookAt(aircraftTranform.position + aircraftTranform.up * FieldScale);
    }

    /// <summary>
    /// Records the reversed high orbit and starts a 6 s wait.
    /// </summary>
    public void SetupAROUND1N()
    {
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.AROUND1N;
        ReplayCameraRandomWait = 6.0f;
    }

    /// <summary>
    /// The forward term is negated, so with the same radius and height the camera turns in the
    /// opposite direction to AROUND1P.
    /// </summary>
    public void UpdateAROUND1N()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;

        replayCamera.transform.position = aircraftTranform.position +
            (-1.0f * Vector3.forward * Mathf.Sin(Time.time + 2.0f * Mathf.PI * randomFactor[2]) * 1.1f +
             Vector3.right * Mathf.Cos(Time.time +
                                       2.0f * Mathf.PI * randomFactor[2]) * 1.1f +
             Vector3.up * 1.0f * FieldScale * 1.1f) * 20.0f * FieldScale;
        cameraTranform.LookAt(aircraftTranform.position + aircraftTranform.up * FieldScale);
    }

    /// <summary>
    /// Records the reversed middle orbit and starts a 6 s wait.
    /// </summary>
    public void SetupAROUND2N()
    {
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.AROUND2N;
        ReplayCameraRandomWait = 6.0f;
    }

    /// <summary>
    /// Reversed turn at 11·FieldScale height.
    /// </summary>
    public void UpdateAROUND2N()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;

        replayCamera.transform.position = aircraftTranform.position +
            (-1.0f * Vector3.forward * Mathf.Sin(Time.time + 2.0f * Mathf.PI * randomFactor[2]) * 1.1f +
             Vector3.right * Mathf.Cos(Time.time +
                                       2.0f * Mathf.PI * randomFactor[2]) * 1.1f +
             Vector3.up * 0.5f * 1.1f) * 20.0f * FieldScale;
        cameraTranform.LookAt(aircraftTranform.position + aircraftTranform.up * FieldScale);
    }

    /// <summary>
    /// Records the reversed low orbit and starts a 6 s wait.
    /// </summary>
    public void SetupAROUND3N()
    {
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.AROUND3N;
        ReplayCameraRandomWait = 6.0f;
    }

    /// <summary>
    /// Reversed turn at −6.6·FieldScale, below the aircraft.
    /// </summary>
    public void UpdateAROUND3N()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;

        replayCamera.transform.position = aircraftTranform.position +
            (-1.0f * Vector3.forward * Mathf.Sin(Time.time + 2.0f * Mathf.PI * randomFactor[2]) * 1.1f +
             Vector3.right * Mathf.Cos(Time.time +
                                       2.0f * Mathf.PI * randomFactor[2]) * 1.1f +
             Vector3.up * -0.3f * 1.1f) * 20.0f * FieldScale;
        cameraTranform.LookAt(aircraftTranform.position + aircraftTranform.up * FieldScale);
    }

    /// <summary>
    /// On entry from another mode, freezes the aircraft's forward and right in
    /// temporalPosition[0..1], or the world axes if the transform is null, so the ellipse keeps the
    /// heading the aircraft had at entry.
    /// </summary>
    public void SetupOVAL1P()
    {
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.OVAL1P)
        {
            temporalPosition.Clear();
            Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
            if (aircraftTranform != null)
            {
                temporalPosition.Add(aircraftTranform.forward);
                temporalPosition.Add(aircraftTranform.right);
            }
            else
            {
                temporalPosition.Add(Vector3.forward);
                temporalPosition.Add(Vector3.right);
            }
        }
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.OVAL1P;
        ReplayCameraRandomWait = 6.0f;
    }

    /// <summary>
    /// The angle is 0.4·Time.time + 2π·randomFactor[2], about 15.7 s per turn. The ellipse reaches
    /// 30·FieldScale along the stored forward and 18·FieldScale along the stored right, while the
    /// height swings ±15·FieldScale against the forward term, so the camera is lowest when furthest
    /// ahead.
    /// </summary>
    public void UpdateOVAL1P()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;

        replayCamera.transform.position = aircraftTranform.position +
            (temporalPosition[0] * Mathf.Sin(0.4f * Time.time + 2.0f * Mathf.PI * randomFactor[2]) * 1.5f +
             temporalPosition[1] * Mathf.Cos(0.4f * Time.time +
                                             2.0f * Mathf.PI * randomFactor[2]) * 0.9f -
             Vector3.up * Mathf.Sin(0.4f * Time.time + 2.0f * Mathf.PI * randomFactor[2]) * 0.75f) * 20.0f * FieldScale;
            cameraTranform.LookAt(aircraftTranform.position + aircraftTranform.up * FieldScale);
    }

    /// <summary>
    /// Same entry capture as SetupOVAL1P for its counterpart.
    /// </summary>
    public void SetupOVAL1N()
    {
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.OVAL1N)
        {
            temporalPosition.Clear();
            Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
            if (aircraftTranform != null)
            {
                temporalPosition.Add(aircraftTranform.forward);
                temporalPosition.Add(aircraftTranform.right);
            }
            else
            {
                temporalPosition.Add(Vector3.forward);
                temporalPosition.Add(Vector3.right);
            }
        }
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.OVAL1N;
        ReplayCameraRandomWait = 6.0f;
    }

    /// <summary>
    /// Every term of OVAL1P is negated, which puts the camera on the opposite side of the same
    /// tilted ellipse at any given moment.
    /// </summary>
    public void UpdateOVAL1N()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;

        replayCamera.transform.position = aircraftTranform.position +
            (-1.0f * temporalPosition[0] * Mathf.Sin(0.4f * Time.time + 2.0f * Mathf.PI * randomFactor[2]) * 1.5f -
             temporalPosition[1] * Mathf.Cos(0.4f * Time.time +
                                             2.0f * Mathf.PI * randomFactor[2]) * 0.9f +
             Vector3.up * Mathf.Sin(0.4f * Time.time + 2.0f * Mathf.PI * randomFactor[2]) * 0.75f) * 20.0f * FieldScale;
            cameraTranform.LookAt(aircraftTranform.position + aircraftTranform.up * FieldScale);
    }

    /// <summary>
    /// Same entry capture as SetupOVAL1P.
    /// </summary>
    public void SetupOVAL2P()
    {
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.OVAL2P)
        {
            temporalPosition.Clear();
            Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
            if (aircraftTranform != null)
            {
                temporalPosition.Add(aircraftTranform.forward);
                temporalPosition.Add(aircraftTranform.right);
            }
            else
            {
                temporalPosition.Add(Vector3.forward);
                temporalPosition.Add(Vector3.right);
            }
        }
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.OVAL2P;
        ReplayCameraRandomWait = 6.0f;
    }

    /// <summary>
    /// Same ellipse as OVAL1P but with the height term added instead of subtracted, so the camera
    /// is highest when furthest ahead.
    /// </summary>
    public void UpdateOVAL2P()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;

        replayCamera.transform.position = aircraftTranform.position +
            (temporalPosition[0] * Mathf.Sin(0.4f * Time.time + 2.0f * Mathf.PI * randomFactor[2]) * 1.5f +
             temporalPosition[1] * Mathf.Cos(0.4f * Time.time +
                                             2.0f * Mathf.PI * randomFactor[2]) * 0.9f +
             Vector3.up * Mathf.Sin(0.4f * Time.time + 2.0f * Mathf.PI * randomFactor[2]) * 0.75f) * 20.0f * FieldScale;
        cameraTranform.LookAt(aircraftTranform.position + aircraftTranform.up * FieldScale);
    }

    /// <summary>
    /// Same entry capture as SetupOVAL1P.
    /// </summary>
    public void SetupOVAL2N()
    {
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.OVAL2N)
        {
            temporalPosition.Clear();
            Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
            if (aircraftTranform != null)
            {
                temporalPosition.Add(aircraftTranform.forward);
                temporalPosition.Add(aircraftTranform.right);
            }
            else
            {
                temporalPosition.Add(Vector3.forward);
                temporalPosition.Add(Vector3.right);
            }
        }
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.OVAL2N;
        ReplayCameraRandomWait = 6.0f;
    }

    /// <summary>
    /// Every term of OVAL2P is negated, placing the camera on the opposite side of that ellipse at
    /// each moment.
    /// </summary>
    public void UpdateOVAL2N()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;

        replayCamera.transform.position = aircraftTranform.position +
            (-1.0f * temporalPosition[0] * Mathf.Sin(0.4f * Time.time + 2.0f * Mathf.PI * randomFactor[2]) * 1.5f -
             temporalPosition[1] * Mathf.Cos(0.4f * Time.time +
                                             2.0f * Mathf.PI * randomFactor[2]) * 0.9f -
             Vector3.up * Mathf.Sin(0.4f * Time.time + 2.0f * Mathf.PI * randomFactor[2]) * 0.75f) * 20.0f * FieldScale;
        cameraTranform.LookAt(aircraftTranform.position + aircraftTranform.up * FieldScale);
    }

    /// <summary>
    /// On entry from another mode, freezes the aircraft's forward, right and up, or the world axes
    /// if the transform is null.
    /// </summary>
    public void SetupLISSAJOUS1P()
    {
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.LISSAJOUS1P)
        {
            temporalPosition.Clear();
            Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
            if (aircraftTranform != null)
            {
                temporalPosition.Add(aircraftTranform.forward);
                temporalPosition.Add(aircraftTranform.right);
                temporalPosition.Add(aircraftTranform.up);
            }
            else
            {
                temporalPosition.Add(Vector3.forward);
                temporalPosition.Add(Vector3.right);
                temporalPosition.Add(Vector3.up);
            }
        }
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.LISSAJOUS1P;
        ReplayCameraRandomWait = 6.0f;
    }

    /// <summary>
    /// The terms along the stored forward and right run at 0.6 rad/s, with the forward term a
    /// quarter turn plus 0.01 ahead, and each is scaled by 4·0.65 = 2.6. The height along the
    /// stored up is (1.5 + sin(0.84·t + phase))/2.5·6.5·FieldScale, which ranges from 1.3 to 6.5
    /// times FieldScale at 1.4 times the horizontal rate.
    /// </summary>
    public void UpdateLISSAJOUS1P()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;

        replayCamera.transform.position = aircraftTranform.position +
            (1.0f * temporalPosition[0] * Mathf.Sin(Time.time * 0.2f * 3.0f +
                                                    Mathf.PI * 0.25f + 0.01f +
                                                    2.0f * Mathf.PI * randomFactor[2]) +
             temporalPosition[1] * Mathf.Cos(Time.time * 0.2f * 3.0f +
                                             2.0f * Mathf.PI * randomFactor[2])) * 4.0f * 0.65f +
             temporalPosition[2] * 1.0f *
             (1.5f + Mathf.Sin(Time.time * 0.2f * 3.0f * 1.4f +
                               2.0f * Mathf.PI * randomFactor[2])) / 2.5f * 1.3f * 5.0f * FieldScale;
        cameraTranform.LookAt(aircraftTranform.position + aircraftTranform.up * FieldScale);
    }

    /// <summary>
    /// Picks FORWARDtoBACK and BACKtoFORWARD twice as often as each FLYPTOP variant, giving shares
    /// of 2, 2, 1 and 1 out of 6.
    /// </summary>
    public void SetupFLYPASS()
    {
        List<int> ReplayCameraModeList = new List<int> { };
        ReplayCameraModeList.Add((int)ReplayCameraModeEnum.FORWARDtoBACK);
        ReplayCameraModeList.Add((int)ReplayCameraModeEnum.FORWARDtoBACK);
        ReplayCameraModeList.Add((int)ReplayCameraModeEnum.BACKtoFORWARD);
        ReplayCameraModeList.Add((int)ReplayCameraModeEnum.BACKtoFORWARD);
        ReplayCameraModeList.Add((int)ReplayCameraModeEnum.FLYPTOP1);
        ReplayCameraModeList.Add((int)ReplayCameraModeEnum.FLYPTOP2);
        int index = ReplayCameraModeList[Mathf.FloorToInt(UnityEngine.Random.value * ReplayCameraModeList.Count)];
        ReplayCameraModeSelecter selecter = Common.replayManager.allReplayCameraMode[index];
        selectedReplayCameraMode.name = selecter.name;
        selectedReplayCameraMode.explanation = selecter.explanation;
        selectedReplayCameraMode.Update = selecter.Update;
        selecter.Setup();
    }

    /// <summary>
    /// Starts a pass from in front of the aircraft to behind it. It always refreshes randomFactor
    /// and rebuilds temporalPosition: [0] holds the orbit start angle 2π·randomFactor[0], the
    /// angular speed π·(randomFactor[1] − 0.5) rad/s (within ±π/2) and the start time; [1] the
    /// aircraft forward at setup; [2] the aircraft position; [3] the first target point; [4] the
    /// camera position; [5] the time in x.
    /// </summary>
    public void SetupFORWARDtoBACK()
    {
        Transform aircraftTransform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTransform = replayCamera.transform;

        InitializeCameraRandomFactor();
        temporalPosition.Clear();
        float time = Time.time;
        temporalPosition.Add(new Vector3(2.0f * Mathf.PI * randomFactor[0], 3.0f *
                                         2.0f * Mathf.PI * (randomFactor[1] - 0.5f) / 6.0f , time));
        temporalPosition.Add(new Vector3(aircraftTransform.forward.x,
                                         aircraftTransform.forward.y,
                                         aircraftTransform.forward.z));
        // The camera begins on a 5-unit circle around the flight line, 3·1.5·90 = 405·FieldScale
        // ahead, since two minus signs cancel.
        Vector3 offsetCenter = new Vector3(5.0f * Mathf.Cos(temporalPosition[0].x),
                                  5.0f * Mathf.Sin(temporalPosition[0].x), 0.0f);
        cameraTransform.position = aircraftTransform.position +
            (-aircraftTransform.forward * -3.0f * 1.5f * 90.0f +
             aircraftTransform.right * offsetCenter.x +
             aircraftTransform.up * offsetCenter.y) * FieldScale;
        temporalPosition.Add(aircraftTransform.position);
        // First target point: 1.6·2·1.5·90 = 432·FieldScale behind, nudged along right and up by
        // the x and y of the stored forward vector.
        temporalPosition.Add(aircraftTransform.position +
           (-aircraftTransform.forward * 1.6f * 2.0f * 1.5f * 90.0f +
             aircraftTransform.right * temporalPosition[1].x +
             aircraftTransform.up * temporalPosition[1].y) * FieldScale);
        temporalPosition.Add(cameraTransform.position);
        temporalPosition.Add(new Vector3(Time.time, 0.0f, 0.0f));
        // statusList is reset to one false flag, leaving no basis flag from a previous target or
        // chaser view.
        statusList.Clear();
        statusList.Add(false);
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.FORWARDtoBACK;
        ReplayCameraRandomWait = 6.0f;
    }

    /// <summary>
    /// Slots 2 to 5 hold the previous frame's aircraft position, target point, camera position and
    /// time. They are read, removed from the end down and added again at the end, so the list stays
    /// six long with [0] and [1] unchanged.
    /// </summary>
    public void UpdateFORWARDtoBACK()
    {
        Transform aircraftTransform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTransform = replayCamera.transform;

        Vector3 timePosition = new Vector3(temporalPosition[2].x,
                                                temporalPosition[2].y,
                                                temporalPosition[2].z);
        Vector3 startPoint = new Vector3(temporalPosition[3].x,
                                         temporalPosition[3].y,
                                         temporalPosition[3].z);
        Vector3 endPoint = new Vector3(temporalPosition[4].x,
                                       temporalPosition[4].y,
                                       temporalPosition[4].z);
        float startTime = temporalPosition[5].x;
        temporalPosition.RemoveAt(5);
        temporalPosition.RemoveAt(4);
        temporalPosition.RemoveAt(3);
        temporalPosition.RemoveAt(2);
        // The 5-unit offset turns around the flight line from the stored start angle at the stored
        // angular speed.
        Vector3 offsetCenter = new Vector3(5.0f * Mathf.Cos(temporalPosition[0].y *
                                           (Time.time - temporalPosition[0].z) + temporalPosition[0].x),
                                  5.0f * Mathf.Sin(temporalPosition[0].y *
                                           (Time.time - temporalPosition[0].z) + temporalPosition[0].x), 0.0f);
        // orientation is the dot product of the current heading with the heading at setup. It is 1
        // when the heading is unchanged, which puts the target (3 + 0.2)·135 = 432 behind; a
        // reversed heading moves it ahead.
        float orientation = Vector3.Dot(aircraftTransform.forward, temporalPosition[1].normalized);
        Vector3 nowPoint;
        if ((ReplayCameraRandomWait - 3.0f) > 0.0f)
        {
            nowPoint = aircraftTransform.position +
                (-aircraftTransform.forward * (orientation * 3.0f + Mathf.Sign(orientation) * 0.2f) * 1.5f * 90.0f +
                 aircraftTransform.right * offsetCenter.x +
                 aircraftTransform.up * offsetCenter.y) * FieldScale;
            // Velocity that closes the gap from the camera to the last target in the remaining
            // wait plus 0.2 s. For example, 405 ahead to 432 behind is 837·FieldScale, and over
            // 6.2 s that is 135·FieldScale per second. Each step adds the aircraft's own movement
            // since the last frame and is clamped to a length of 10.
            Vector3 direction = (startPoint - endPoint) / (ReplayCameraRandomWait + 0.2f);
            cameraTransform.position = endPoint +
                Vector3.ClampMagnitude(direction * (Time.time - startTime) + (aircraftTransform.position - timePosition), 10.0f);
        }
        else
        {
            // Same computation while 3 s or less remain.
            nowPoint = aircraftTransform.position +
                (-aircraftTransform.forward * (orientation * 3.0f + Mathf.Sign(orientation) * 0.2f) * 1.5f * 90.0f +
                 aircraftTransform.right * offsetCenter.x +
                 aircraftTransform.up * offsetCenter.y) * FieldScale;
            Vector3 direction = (startPoint - endPoint) / (ReplayCameraRandomWait + 0.2f);
            cameraTransform.position = endPoint +
                Vector3.ClampMagnitude(direction * (Time.time - startTime) + (aircraftTransform.position - timePosition), 10.0f);
        }
        // Re-adds this frame's aircraft position, target point, camera position and time in the
        // slot order the next update expects.
        temporalPosition.Add(aircraftTransform.position);
        temporalPosition.Add(nowPoint);
        temporalPosition.Add(cameraTransform.position);
        temporalPosition.Add(new Vector3(Time.time, 0.0f, 0.0f));

        cameraTransform.LookAt(aircraftTransform.position);
    }


    /// <summary>
    /// Mirror of SetupFORWARDtoBACK: the camera starts 405·FieldScale behind the aircraft and the
    /// first target point lies 432·FieldScale ahead, so the aircraft is overtaken from behind.
    /// </summary>
    public void SetupBACKtoFORWARD()
    {
        Transform aircraftTransform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTransform = replayCamera.transform;

        InitializeCameraRandomFactor();
        temporalPosition.Clear();
        float time = Time.time;
        temporalPosition.Add(new Vector3(2.0f * Mathf.PI * randomFactor[0], 3.0f *
                                         2.0f * Mathf.PI * (randomFactor[1] - 0.5f) / 6.0f , time));
        temporalPosition.Add(new Vector3(aircraftTransform.forward.x,
                                         aircraftTransform.forward.y,
                                         aircraftTransform.forward.z));
        Vector3 offsetCenter = new Vector3(5.0f * Mathf.Cos(temporalPosition[0].x),
                                  5.0f * Mathf.Sin(temporalPosition[0].x), 0.0f);
        cameraTransform.position = aircraftTransform.position +
            (aircraftTransform.forward * -3.0f * 1.5f * 90.0f +
             aircraftTransform.right * offsetCenter.x +
             aircraftTransform.up * offsetCenter.y) * FieldScale;
        temporalPosition.Add(aircraftTransform.position);
        temporalPosition.Add(aircraftTransform.position +
            (aircraftTransform.forward * 1.6f * 2.0f * 1.5f * 90.0f +
             aircraftTransform.right * temporalPosition[1].x +
             aircraftTransform.up * temporalPosition[1].y) * FieldScale);
        temporalPosition.Add(cameraTransform.position);
        temporalPosition.Add(new Vector3(Time.time, 0.0f, 0.0f));
        statusList.Clear();
        statusList.Add(false);
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.BACKtoFORWARD;
        ReplayCameraRandomWait = 6.0f;
    }

    /// <summary>
    /// Same frame-to-frame stepping as UpdateFORWARDtoBACK with the forward sign flipped, so with
    /// an unchanged heading the target stays 432·FieldScale ahead.
    /// </summary>
    public void UpdateBACKtoFORWARD()
    {
        Transform aircraftTransform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTransform = replayCamera.transform;

        Vector3 timePosition = new Vector3(temporalPosition[2].x,
                                                temporalPosition[2].y,
                                                temporalPosition[2].z);
        Vector3 startPoint = new Vector3(temporalPosition[3].x,
                                         temporalPosition[3].y,
                                         temporalPosition[3].z);
        Vector3 endPoint = new Vector3(temporalPosition[4].x,
                                       temporalPosition[4].y,
                                       temporalPosition[4].z);
        float startTime = temporalPosition[5].x;
        temporalPosition.RemoveAt(5);
        temporalPosition.RemoveAt(4);
        temporalPosition.RemoveAt(3);
        temporalPosition.RemoveAt(2);
        Vector3 offsetCenter = new Vector3(5.0f * Mathf.Cos(temporalPosition[0].y *
                                           (Time.time - temporalPosition[0].z) + temporalPosition[0].x),
                                  5.0f * Mathf.Sin(temporalPosition[0].y *
                                           (Time.time - temporalPosition[0].z) + temporalPosition[0].x), 0.0f);
        float orientation = Vector3.Dot(aircraftTransform.forward, temporalPosition[1].normalized);
        Vector3 nowPoint;
        if ((ReplayCameraRandomWait - 3.0f) > 0.0f)
        {
            nowPoint = aircraftTransform.position +
                (aircraftTransform.forward * (orientation * 3.0f + Mathf.Sign(orientation) * 0.2f) * 1.5f * 90.0f +
                 aircraftTransform.right * offsetCenter.x +
                 aircraftTransform.up * offsetCenter.y) * FieldScale;
            Vector3 direction = (startPoint - endPoint) / (ReplayCameraRandomWait + 0.2f);
            cameraTransform.position = endPoint +
                Vector3.ClampMagnitude(direction * (Time.time - startTime) + (aircraftTransform.position - timePosition), 10.0f);
        }
        else
        {
            nowPoint = aircraftTransform.position +
                (aircraftTransform.forward * (orientation * 3.0f + Mathf.Sign(orientation) * 0.2f) * 1.5f * 90.0f +
                 aircraftTransform.right * offsetCenter.x +
                 aircraftTransform.up * offsetCenter.y) * FieldScale;
            Vector3 direction = (startPoint - endPoint) / (ReplayCameraRandomWait + 0.2f);
            cameraTransform.position = endPoint +
                Vector3.ClampMagnitude(direction * (Time.time - startTime) + (aircraftTransform.position - timePosition), 10.0f);
        }
        temporalPosition.Add(aircraftTransform.position);
        temporalPosition.Add(nowPoint);
        temporalPosition.Add(cameraTransform.position);
        temporalPosition.Add(new Vector3(Time.time, 0.0f, 0.0f));

        cameraTransform.LookAt(aircraftTransform.position);
    }

    /// <summary>
    /// Prefers the target views when the player's first target is within 300. Otherwise it falls
    /// back to an equal choice of NEAR, AROUND and FLYPASS, so the list is never empty.
    /// </summary>
    public void SetupTARGETFIRST()
    {
        List<int> ReplayCameraModeList = new List<int> { };

        if (ScriptFunction.PlayerUnitTrans != null)
        {
            DynamicObject pla = ScriptFunction.PlayerUnitTrans.GetComponent<DynamicObject>();
            Transform aircraftTransform = ScriptFunction.PlayerUnitTrans.transform;
            if (aircraftTransform != null)
            {
                if (pla.targets[0] != null && Vector3.Distance(pla.targets[0].transform.position, aircraftTransform.position) < 300.0f)
                {
                    ReplayCameraModeList.Add((int)ReplayCameraModeEnum.TARGET);
                    ReplayCameraModeList.Add((int)ReplayCameraModeEnum.FROMTARGET);
                }
            }
        }
        if (ReplayCameraModeList.Count <= 0)
        {
            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.NEAR);
            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.AROUND);
            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.FLYPASS);
        }
        int index = ReplayCameraModeList[Mathf.FloorToInt(UnityEngine.Random.value * ReplayCameraModeList.Count)];
        ReplayCameraModeSelecter selecter = Common.replayManager.allReplayCameraMode[index];
        selectedReplayCameraMode.name = selecter.name;
        selectedReplayCameraMode.explanation = selecter.explanation;
        selectedReplayCameraMode.Update = selecter.Update;
        selecter.Setup();
    }

    /// <summary>
    /// Picks two cube corners exactly as SetupNEARPTOP does, checked against this mode's own
    /// previous corners, but sets a 4 s shot.
    /// </summary>
    public void SetupFLYPTOP1()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        List<Vector3> factorList = new List<Vector3> { };
        factorList.Add(new Vector3(-1.0f, -1.0f, 1.0f));
        factorList.Add(new Vector3(1.0f, -1.0f, 1.0f));
        factorList.Add(new Vector3(1.0f, 1.0f, 1.0f));
        factorList.Add(new Vector3(-1.0f, 1.0f, 1.0f));
        factorList.Add(new Vector3(-1.0f, -1.0f, -1.0f));
        factorList.Add(new Vector3(1.0f, -1.0f, -1.0f));
        factorList.Add(new Vector3(1.0f, 1.0f, -1.0f));
        factorList.Add(new Vector3(-1.0f, 1.0f, -1.0f));
        Dictionary<int, int> reverseDictionary = new Dictionary<int, int> { };
        reverseDictionary.Add(0, 6);
        reverseDictionary.Add(1, 7);
        reverseDictionary.Add(2, 4);
        reverseDictionary.Add(3, 5);
        reverseDictionary.Add(4, 2);
        reverseDictionary.Add(5, 3);
        reverseDictionary.Add(6, 0);
        reverseDictionary.Add(7, 1);
        List<Vector3> posList = new List<Vector3> { };
        for (int i = 0; i < factorList.Count; i++)
        {
            posList.Add(factorList[i]);
        }
        if (prevReplayCamearaModeNumber == (int)ReplayCameraModeEnum.FLYPTOP1)
        {
            for (int i = 0; i < posList.Count; i++)
            {
                if (posList[i] == temporalPosition[0])
                {
                    posList.RemoveAt(i);
                    break;
                }
            }
            for (int i = 0; i < posList.Count; i++)
            {
                if (posList[i] == temporalPosition[1])
                {
                    posList.RemoveAt(i);
                    break;
                }
            }
        }
        Vector3 firstPos = posList[Mathf.FloorToInt(UnityEngine.Random.value * posList.Count)];
        int firstIndex = -1;
        for (int i = 0; i < factorList.Count; i++)
        {
            if (factorList[i] == firstPos)
            {
                firstIndex = i;
                break;
            }
        }
        for (int i = 0; i < posList.Count; i++)
        {
            if (posList[i] == firstPos)
            {
                posList.RemoveAt(i);
                break;
            }
        }
        if (firstIndex >= 0)
        {
            for (int i = 0; i < posList.Count; i++)
            {
                if (posList[i] == factorList[reverseDictionary[firstIndex]])
                {
                    posList.RemoveAt(i);
                    break;
                }
            }
        }
        Vector3 secondPos = posList[Mathf.FloorToInt(UnityEngine.Random.value * posList.Count)];

        temporalPosition.Clear();
        temporalPosition.Add(firstPos);
        temporalPosition.Add(secondPos);
        temporalPosition.Add(aircraftTranform.forward);
        temporalPosition.Add(aircraftTranform.right);
        temporalPosition.Add(aircraftTranform.up);

        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.FLYPTOP1;
        ReplayCameraRandomWait = 4.0f;
    }

    /// <summary>
    /// Same sweep as UpdateNEARPTOP over 4 s, but on the aircraft axes stored at setup. The path
    /// keeps the orientation the aircraft had then while still following its position, with scales
    /// of 20 forward, 20 right and 15 up.
    /// </summary>
    public void UpdateFLYPTOP1()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;

        Vector3 startPoint = temporalPosition[0] + (temporalPosition[0] - temporalPosition[1]);
        Vector3 endPoint = temporalPosition[1] + (temporalPosition[1] - temporalPosition[0]);
        Vector3 coefficient = Vector3.Slerp(startPoint, endPoint,
                                            (4.0f - ReplayCameraRandomWait) / 4.0f);

        cameraTranform.position = aircraftTranform.position +
            (20.0f * temporalPosition[2] * coefficient.y +
             20.0f * temporalPosition[3] * coefficient.x +
             15.0f * temporalPosition[4] * coefficient.z) * FieldScale;
        cameraTranform.LookAt(aircraftTranform.position);
    }

    /// <summary>
    /// Same corner choice as SetupFLYPTOP1, tracked separately through its own mode number, with a
    /// 4 s shot.
    /// </summary>
    public void SetupFLYPTOP2()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        List<Vector3> factorList = new List<Vector3> { };
        factorList.Add(new Vector3(-1.0f, -1.0f, 1.0f));
        factorList.Add(new Vector3(1.0f, -1.0f, 1.0f));
        factorList.Add(new Vector3(1.0f, 1.0f, 1.0f));
        factorList.Add(new Vector3(-1.0f, 1.0f, 1.0f));
        factorList.Add(new Vector3(-1.0f, -1.0f, -1.0f));
        factorList.Add(new Vector3(1.0f, -1.0f, -1.0f));
        factorList.Add(new Vector3(1.0f, 1.0f, -1.0f));
        factorList.Add(new Vector3(-1.0f, 1.0f, -1.0f));
        Dictionary<int, int> reverseDictionary = new Dictionary<int, int> { };
        reverseDictionary.Add(0, 6);
        reverseDictionary.Add(1, 7);
        reverseDictionary.Add(2, 4);
        reverseDictionary.Add(3, 5);
        reverseDictionary.Add(4, 2);
        reverseDictionary.Add(5, 3);
        reverseDictionary.Add(6, 0);
        reverseDictionary.Add(7, 1);
        List<Vector3> posList = new List<Vector3> { };
        for (int i = 0; i < factorList.Count; i++)
        {
            posList.Add(factorList[i]);
        }
        if (prevReplayCamearaModeNumber == (int)ReplayCameraModeEnum.FLYPTOP2)
        {
            for (int i = 0; i < posList.Count; i++)
            {
                if (posList[i] == temporalPosition[0])
                {
                    posList.RemoveAt(i);
                    break;
                }
            }
            for (int i = 0; i < posList.Count; i++)
            {
                if (posList[i] == temporalPosition[1])
                {
                    posList.RemoveAt(i);
                    break;
                }
            }
        }
        Vector3 firstPos = posList[Mathf.FloorToInt(UnityEngine.Random.value * posList.Count)];
        int firstIndex = -1;
        for (int i = 0; i < factorList.Count; i++)
        {
            if (factorList[i] == firstPos)
            {
                firstIndex = i;
                break;
            }
        }
        for (int i = 0; i < posList.Count; i++)
        {
            if (posList[i] == firstPos)
            {
                posList.RemoveAt(i);
                break;
            }
        }
        if (firstIndex >= 0)
        {
            for (int i = 0; i < posList.Count; i++)
            {
                if (posList[i] == factorList[reverseDictionary[firstIndex]])
                {
                    posList.RemoveAt(i);
                    break;
                }
            }
        }
        Vector3 secondPos = posList[Mathf.FloorToInt(UnityEngine.Random.value * posList.Count)];

        temporalPosition.Clear();
        temporalPosition.Add(firstPos);
        temporalPosition.Add(secondPos);
        temporalPosition.Add(aircraftTranform.forward);
        temporalPosition.Add(aircraftTranform.right);
        temporalPosition.Add(aircraftTranform.up);

        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.FLYPTOP2;
        ReplayCameraRandomWait = 4.0f;
    }

    /// <summary>
    /// The end points are pushed twice as far past the corners: (1,1,1) and (−1,1,1) give (5,1,1)
    /// and (−5,1,1). All three axis scales are 30.
    /// </summary>
    public void UpdateFLYPTOP2()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;

        Vector3 startPoint = temporalPosition[0] + (temporalPosition[0] - temporalPosition[1]) * 2.0f;
        Vector3 endPoint = temporalPosition[1] + (temporalPosition[1] - temporalPosition[0]) * 2.0f;
        Vector3 coefficient = Vector3.Slerp(startPoint, endPoint,
                                            (4.0f - ReplayCameraRandomWait) / 4.0f);

        cameraTranform.position = aircraftTranform.position +
            (30.0f * temporalPosition[2] * coefficient.y +
             30.0f * temporalPosition[3] * coefficient.x +
             30.0f * temporalPosition[4] * coefficient.z) * FieldScale;
        cameraTranform.LookAt(aircraftTranform.position);
    }


    /// <summary>
    /// Follows the player's first target. On entry from another mode, or with forceChange set, it
    /// resets the basis flag. randomFactor is kept when coming straight from CHASER on the same
    /// object, because UpdateCHASER and UpdateTARGET place the camera with the same formula and
    /// randomFactor[0], so the view does not jump.
    /// </summary>
    public void SetupTARGET()
    {
        DynamicObject pla = ScriptFunction.PlayerUnitTrans.GetComponent<DynamicObject>();
        replayCameraTarget = pla.targets[0];
        ReplayCameraRandomWait = 6.0f;
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.TARGET || forceChange)
        {
            if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.CHASER || replayCameraChaser != replayCameraTarget)
            {
                InitializeCameraRandomFactor();
            }
            statusList.Clear();
            statusList.Add(false);
            Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
            Vector3 front = replayCameraTarget.transform.position - aircraftTranform.position;
            // phi is the angle between the line of sight and world up. Between 45° and 135° the
            // up-based basis is used; otherwise the forward-based one is used.
            float phi = Mathf.Acos(Vector3.Dot(front.normalized, Vector3.up));
            if (phi >= 0.25f * Mathf.PI && phi <= 0.75f * Mathf.PI)
            {
                statusList[0] = true;
            }
            else
            {
                statusList[0] = false;
            }
        }
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.TARGET;
        print("TARGET");
    }

    /// <summary>
    /// Hysteresis: the update switches to the up-based basis only once phi is within 81° to 99°,
    /// and back only when phi is within 9° of straight up or down, so the basis does not flip back
    /// and forth near a boundary. The up-based cross product breaks down when the sight line is
    /// vertical, and the forward-based one when the line lies along world forward.
    /// </summary>
    public void UpdateTARGET()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;
        if (replayCameraTarget != null)
        {
            Vector3 front = replayCameraTarget.transform.position - aircraftTranform.position;
            float phi = Mathf.Acos(Vector3.Dot(front.normalized, Vector3.up));
            if (0.45f * Mathf.PI <= phi && phi <= 0.55f * Mathf.PI && statusList[0] == false)
            {
                statusList[0] = true;
            }
            else if ((phi <= 0.05f * Mathf.PI || phi >= 0.95f * Mathf.PI) && statusList[0] == true)
            {
                statusList[0] = false;
            }
            Vector3 down, around;
            if (statusList[0] == true)
            {
                down = Vector3.Cross(Vector3.up, front.normalized).normalized;
                around = Vector3.Cross(front.normalized, down).normalized;
            }
            else
            {
                around = Vector3.Cross(front.normalized, Vector3.forward).normalized;
                down = Vector3.Cross(around, front.normalized).normalized;
            }
            // The camera sits 45·FieldScale behind the player on the sight line, moved
            // 12·FieldScale around a circle at angle 2π·randomFactor[0].
            Vector3 center = aircraftTranform.position - front.normalized * 45.0f * FieldScale;
            Vector3 position = center + down * 12.0f * FieldScale * Mathf.Sin(2.0f * Mathf.PI * randomFactor[0]) +
                around * 12.0f * FieldScale * Mathf.Cos(2.0f * Mathf.PI * randomFactor[0]);
            replayCamera.transform.position = position;
            Vector3 diff1 = (aircraftTranform.position - center);
            Vector3 diff2 = (replayCameraTarget.transform.position - center);
            // Aims along the sight line at a fraction diff1/(diff1 + diff2) past the player. With
            // a target 90 away at FieldScale 1, 45/(45 + 135) = 0.25, so the aim point is 22.5
            // beyond the player.
            cameraTranform.LookAt(aircraftTranform.position + front * diff1.magnitude / (diff1.magnitude + diff2.magnitude));
        }
        else
        {
            // Target gone: the zero wait forces a new choice on the next frame. If TARGET was
            // chosen directly, TARGETFIRST takes over and may fall back to the other families.
            // Under a group the group simply draws again.
            ReplayCameraRandomWait = 0.0f;
            if (selectedReplayCameraMode.mode == (int)ReplayCameraModeEnum.TARGET)
            {
                selectedReplayCameraMode = allReplayCameraMode[(int)ReplayCameraModeEnum.TARGETFIRST];
            }
        }
    }

    /// <summary>
    /// Reverse view from behind the target toward the player. It always refreshes randomFactor on
    /// entry and uses slot 1 for the angle.
    /// </summary>
    public void SetupFROMTARGET()
    {
        DynamicObject pla = ScriptFunction.PlayerUnitTrans.GetComponent<DynamicObject>();
        replayCameraTarget = pla.targets[0];
        ReplayCameraRandomWait = 6.0f;
        if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.FROMTARGET || forceChange)
        {
            InitializeCameraRandomFactor();
            statusList.Clear();
            statusList.Add(false);
            Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
            Vector3 front = aircraftTranform.position - replayCameraTarget.transform.position;
            float phi = Mathf.Acos(Vector3.Dot(front.normalized, Vector3.up));
            if (phi >= 0.25f * Mathf.PI && phi <= 0.75f * Mathf.PI)
            {
                statusList[0] = true;
            }
            else
            {
                statusList[0] = false;
            }
        }
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.FROMTARGET;
        print("TARGET");
    }

    /// <summary>
    /// Same placement as UpdateTARGET with the two objects swapped: the camera is 45·FieldScale
    /// behind the target, and it aims a fraction of the way from the target toward the player.
    /// </summary>
    public void UpdateFROMTARGET()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;
        if (replayCameraTarget != null)
        {
            Vector3 front = aircraftTranform.position - replayCameraTarget.transform.position;
            float phi = Mathf.Acos(Vector3.Dot(front.normalized, Vector3.up));
            if (0.45f * Mathf.PI <= phi && phi <= 0.55f * Mathf.PI && statusList[0] == false)
            {
                statusList[0] = true;
            }
            else if ((phi <= 0.05f * Mathf.PI || phi >= 0.95f * Mathf.PI) && statusList[0] == true)
            {
                statusList[0] = false;
            }
            Vector3 down, around;
            if (statusList[0] == true)
            {
                down = Vector3.Cross(Vector3.up, front.normalized).normalized;
                around = Vector3.Cross(front.normalized, down).normalized;
            }
            else
            {
                around = Vector3.Cross(front.normalized, Vector3.forward).normalized;
                down = Vector3.Cross(around, front.normalized).normalized;
            }
            Vector3 center = replayCameraTarget.transform.position - front.normalized * 45.0f * FieldScale;
            Vector3 position = center + down * 12.0f * FieldScale * Mathf.Sin(2.0f * Mathf.PI * randomFactor[1]) +
                around * 12.0f * FieldScale * Mathf.Cos(2.0f * Mathf.PI * randomFactor[1]);
            replayCamera.transform.position = position;
            Vector3 diff1 = (replayCameraTarget.transform.position - center);
            Vector3 diff2 = (aircraftTranform.position - center);
            cameraTranform.LookAt(replayCameraTarget.transform.position + front * diff1.magnitude / (diff1.magnitude + diff2.magnitude));
        }
        else
        {
            ReplayCameraRandomWait = 0.0f;
            if (selectedReplayCameraMode.mode == (int)ReplayCameraModeEnum.FROMTARGET)
            {
                selectedReplayCameraMode = allReplayCameraMode[(int)ReplayCameraModeEnum.TARGETFIRST];
            }
        }
    }

    /// <summary>
    /// Offers CHASER and FROMCHASER once any enemy is within 300, and otherwise NEAR, AROUND and
    /// FLYPASS.
    /// </summary>
    public void SetupCHASERFIRST()
    {
        List<int> ReplayCameraModeList = new List<int> { };

        if (ScriptFunction.PlayerUnitTrans != null)
        {
            DynamicObject pla = ScriptFunction.PlayerUnitTrans.GetComponent<DynamicObject>();
            Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
            if (aircraftTranform != null)
            {
                if (pla.missileList.Count > 0)
                {
                    foreach (GameObject missileObject in pla.missileList.Keys)
                    {
                        if (Vector3.Distance(missileObject.transform.position, aircraftTranform.position) < 300.0f)
                        {
                            break;
                        }
                    }
                }

                if (pla.enemyList.Count > 0)
                {
                    foreach (GameObject enemyObject in pla.enemyList.Keys)
                    {
                        if (Vector3.Distance(enemyObject.transform.position, aircraftTranform.position) < 300.0f)
                        {
                            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.CHASER);
                            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.FROMCHASER);
                            break;
                        }
                    }
                }
            }
        }
        if (ReplayCameraModeList.Count <= 0)
        {
            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.NEAR);
            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.AROUND);
            ReplayCameraModeList.Add((int)ReplayCameraModeEnum.FLYPASS);
        }
        int index = ReplayCameraModeList[Mathf.FloorToInt(UnityEngine.Random.value * ReplayCameraModeList.Count)];
        ReplayCameraModeSelecter selecter = Common.replayManager.allReplayCameraMode[index];
        selectedReplayCameraMode.name = selecter.name;
        selectedReplayCameraMode.explanation = selecter.explanation;
        selectedReplayCameraMode.Update = selecter.Update;
        selecter.Setup();
    }
    
    /// <summary>
    /// Picks the nearest enemyList key within 300 of the player when no chaser is held, a different
    /// mode ran before, or forceChange is set; otherwise it keeps the current chaser. randomFactor
    /// is kept when coming from TARGET on the same object, so the framing carries over.
    /// </summary>
    public void SetupCHASER()
    {
        DynamicObject pla = ScriptFunction.PlayerUnitTrans.GetComponent<DynamicObject>();
        Transform aircraftTransform = ScriptFunction.PlayerUnitTrans.transform;
        if (replayCameraChaser == null || prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.CHASER || forceChange)
        {
            replayCameraChaser = null;
            if (pla.enemyList.Count > 0)
            {
                GameObject nearestEnemyObject = null;
                float nearestDiffValue = 0.0f;
                float diffValue = 0.0f;
                foreach (GameObject enemyObject in pla.enemyList.Keys)
                {
                    if (Vector3.Distance(enemyObject.transform.position, aircraftTransform.position) < 300.0f)
                    {
                        diffValue = Vector3.Distance(enemyObject.transform.position, aircraftTransform.position);
                        if (nearestEnemyObject == null || diffValue < nearestDiffValue)
                        {
                            nearestEnemyObject = enemyObject;
                            nearestDiffValue = diffValue;
                        }
                    }
                }
                replayCameraChaser = nearestEnemyObject;
            }
            if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.TARGET || replayCameraTarget != replayCameraChaser)
            {
                InitializeCameraRandomFactor();
            }
            statusList.Clear();
            statusList.Add(false);
            Vector3 front = replayCameraChaser.transform.position - aircraftTransform.position;
            float phi = Mathf.Acos(Vector3.Dot(front.normalized, Vector3.up));
            if (phi >= 0.25f * Mathf.PI && phi <= 0.75f * Mathf.PI)
            {
                statusList[0] = true;
            }
            else
            {
                statusList[0] = false;
            }
        }
        ReplayCameraRandomWait = 6.0f;
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.CHASER;
    }

    /// <summary>
    /// Same placement as UpdateTARGET with the chaser in place of the target, including the same
    /// basis hysteresis and randomFactor[0] angle.
    /// </summary>
    public void UpdateCHASER()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;
        if (replayCameraChaser != null)
        {
            Vector3 front = replayCameraChaser.transform.position - aircraftTranform.position;
            float phi = Mathf.Acos(Vector3.Dot(front.normalized, Vector3.up));
            if (0.45f * Mathf.PI <= phi && phi <= 0.55f * Mathf.PI && statusList[0] == false)
            {
                statusList[0] = true;
            }
            else if ((phi <= 0.05f * Mathf.PI || phi >= 0.95f * Mathf.PI) && statusList[0] == true)
            {
                statusList[0] = false;
            }
            Vector3 down, around;
            if (statusList[0] == true)
            {
                down = Vector3.Cross(Vector3.up, front.normalized).normalized;
                around = Vector3.Cross(front.normalized, down).normalized;
            }
            else
            {
                around = Vector3.Cross(front.normalized, Vector3.forward).normalized;
                down = Vector3.Cross(around, front.normalized).normalized;
            }
            Vector3 center = aircraftTranform.position - front.normalized * 45.0f * FieldScale;
            Vector3 position = center + down * 12.0f * FieldScale * Mathf.Sin(2.0f * Mathf.PI * randomFactor[0]) +
                around * 12.0f * FieldScale * Mathf.Cos(2.0f * Mathf.PI * randomFactor[0]);
            replayCamera.transform.position = position;
            Vector3 diff1 = (aircraftTranform.position - center);
            Vector3 diff2 = (replayCameraChaser.transform.position - center);
            cameraTranform.LookAt(aircraftTranform.position + front * diff1.magnitude / (diff1.magnitude + diff2.magnitude));
        }
        else
        {
            // Chaser gone: force a new choice, and hand a directly chosen CHASER back to
            // CHASERFIRST.
            ReplayCameraRandomWait = 0.0f;
            if (selectedReplayCameraMode.mode == (int)ReplayCameraModeEnum.CHASER)
            {
                selectedReplayCameraMode = allReplayCameraMode[(int)ReplayCameraModeEnum.CHASERFIRST];
            }
        }
    }

    /// <summary>
    /// Same nearest-enemy choice as SetupCHASER for the reverse view.
    /// </summary>
    public void SetupFROMCHASER()
    {
        DynamicObject pla = ScriptFunction.PlayerUnitTrans.GetComponent<DynamicObject>();
        Transform aircraftTransform = ScriptFunction.PlayerUnitTrans.transform;
        if (replayCameraChaser == null || prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.FROMCHASER || forceChange)
        {
            replayCameraChaser = null;
            if (pla.enemyList.Count > 0)
            {
                GameObject nearestEnemyObject = null;
                float nearestDiffValue = 0.0f;
                float diffValue = 0.0f;
                foreach (GameObject enemyObject in pla.enemyList.Keys)
                {
                    if (Vector3.Distance(enemyObject.transform.position, aircraftTransform.position) < 300.0f)
                    {
                        diffValue = Vector3.Distance(enemyObject.transform.position, aircraftTransform.position);
                        if (nearestEnemyObject == null || diffValue < nearestDiffValue)
                        {
                            nearestEnemyObject = enemyObject;
                            nearestDiffValue = diffValue;
                        }
                    }
                }
                replayCameraChaser = nearestEnemyObject;
            }
            if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.TARGET || replayCameraTarget != replayCameraChaser)
            {
                InitializeCameraRandomFactor();
            }
            statusList.Clear();
            statusList.Add(false);
            Vector3 front = aircraftTransform.position - replayCameraChaser.transform.position;
            float phi = Mathf.Acos(Vector3.Dot(front.normalized, Vector3.up));
            if (phi >= 0.25f * Mathf.PI && phi <= 0.75f * Mathf.PI)
            {
                statusList[0] = true;
            }
            else
            {
                statusList[0] = false;
            }
        }
        ReplayCameraRandomWait = 6.0f;
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.FROMCHASER;
    }

    /// <summary>
    /// Camera 45·FieldScale behind the chaser, aiming a fraction of the way from the chaser toward
    /// the player.
    /// </summary>
    public void UpdateFROMCHASER()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;
        if (replayCameraChaser != null)
        {
            Vector3 front = aircraftTranform.position - replayCameraChaser.transform.position;
            float phi = Mathf.Acos(Vector3.Dot(front.normalized, Vector3.up));
            if (0.45f * Mathf.PI <= phi && phi <= 0.55f * Mathf.PI && statusList[0] == false)
            {
                statusList[0] = true;
            }
            else if ((phi <= 0.05f * Mathf.PI || phi >= 0.95f * Mathf.PI) && statusList[0] == true)
            {
                statusList[0] = false;
            }
            Vector3 down, around;
            if (statusList[0] == true)
            {
                down = Vector3.Cross(Vector3.up, front.normalized).normalized;
                around = Vector3.Cross(front.normalized, down).normalized;
            }
            else
            {
                around = Vector3.Cross(front.normalized, Vector3.forward).normalized;
                down = Vector3.Cross(around, front.normalized).normalized;
            }
            Vector3 center = replayCameraChaser.transform.position - front.normalized * 45.0f * FieldScale;
            Vector3 position = center + down * 12.0f * FieldScale * Mathf.Sin(2.0f * Mathf.PI * randomFactor[0]) +
                around * 12.0f * FieldScale * Mathf.Cos(2.0f * Mathf.PI * randomFactor[0]);
            replayCamera.transform.position = position;
            Vector3 diff1 = (replayCameraChaser.transform.position - center);
            Vector3 diff2 = (aircraftTranform.position - center);
            cameraTranform.LookAt(replayCameraChaser.transform.position + front * diff1.magnitude / (diff1.magnitude + diff2.magnitude));
        }
        else
        {
            ReplayCameraRandomWait = 0.0f;
            if (selectedReplayCameraMode.mode == (int)ReplayCameraModeEnum.FROMCHASER)
            {
                selectedReplayCameraMode = allReplayCameraMode[(int)ReplayCameraModeEnum.CHASERFIRST];
            }
        }
    }

    /// <summary>
    /// Like SetupCHASER, but it chooses the nearest missileList key within 300 of the player.
    /// </summary>
    public void SetupMISSILECHASER()
    {
        DynamicObject pla = ScriptFunction.PlayerUnitTrans.GetComponent<DynamicObject>();
        Transform aircraftTransform = ScriptFunction.PlayerUnitTrans.transform;
        if (replayCameraChaser == null || prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.MISSILECHASER || forceChange)
        {
            replayCameraChaser = null;
            if (pla.missileList.Count > 0)
            {
                GameObject nearestMissileObject = null;
                float nearestDiffValue = 0.0f;
                float diffValue = 0.0f;
                foreach (GameObject missileObject in pla.missileList.Keys)
                {
                    if (Vector3.Distance(missileObject.transform.position, aircraftTransform.position) < 300.0f)
                    {
                        diffValue = Vector3.Distance(missileObject.transform.position, aircraftTransform.position);
                        if (nearestMissileObject == null || diffValue < nearestDiffValue)
                        {
                            nearestMissileObject = missileObject;
                            nearestDiffValue = diffValue;
                        }
                    }
                }
                replayCameraChaser = nearestMissileObject;
            }
            if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.TARGET || replayCameraTarget != replayCameraChaser)
            {
                InitializeCameraRandomFactor();
            }
            statusList.Clear();
            statusList.Add(false);
            Vector3 front = replayCameraChaser.transform.position - aircraftTransform.position;
            float phi = Mathf.Acos(Vector3.Dot(front.normalized, Vector3.up));
            if (phi >= 0.25f * Mathf.PI && phi <= 0.75f * Mathf.PI)
            {
                statusList[0] = true;
            }
            else
            {
                statusList[0] = false;
            }
        }
        ReplayCameraRandomWait = 6.0f;
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.MISSILECHASER;
    }

    /// <summary>
    /// Placement as in the chaser view, with randomFactor[2] setting the angle on the circle.
    /// </summary>
    public void UpdateMISSILECHASER()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;
        if (replayCameraChaser != null)
        {
            Vector3 front = replayCameraChaser.transform.position - aircraftTranform.position;
            float phi = Mathf.Acos(Vector3.Dot(front.normalized, Vector3.up));
            if (0.45f * Mathf.PI <= phi && phi <= 0.55f * Mathf.PI && statusList[0] == false)
            {
                statusList[0] = true;
            }
            else if ((phi <= 0.05f * Mathf.PI || phi >= 0.95f * Mathf.PI) && statusList[0] == true)
            {
                statusList[0] = false;
            }
            Vector3 down, around;
            if (statusList[0] == true)
            {
                down = Vector3.Cross(Vector3.up, front.normalized).normalized;
                around = Vector3.Cross(front.normalized, down).normalized;
            }
            else
            {
                around = Vector3.Cross(front.normalized, Vector3.forward).normalized;
                down = Vector3.Cross(around, front.normalized).normalized;
            }
            Vector3 center = aircraftTranform.position - front.normalized * 45.0f * FieldScale;
            Vector3 position = center + down * 12.0f * FieldScale * Mathf.Sin(2.0f * Mathf.PI * randomFactor[2]) +
                around * 12.0f * FieldScale * Mathf.Cos(2.0f * Mathf.PI * randomFactor[2]);
            replayCamera.transform.position = position;
            Vector3 diff1 = (aircraftTranform.position - center);
            Vector3 diff2 = (replayCameraChaser.transform.position - center);
            cameraTranform.LookAt(aircraftTranform.position + front * diff1.magnitude / (diff1.magnitude + diff2.magnitude));
        }
        else
        {
            ReplayCameraRandomWait = 0.0f;
            if (selectedReplayCameraMode.mode == (int)ReplayCameraModeEnum.MISSILECHASER)
            {
                selectedReplayCameraMode = allReplayCameraMode[(int)ReplayCameraModeEnum.CHASERFIRST];
            }
        }
    }

    /// <summary>
    /// Chooses the nearest enemyList key within 300, as SetupFROMCHASER does, whenever a new pick
    /// is needed.
    /// </summary>
    public void SetupFROMMISSILECHASER()
    {
        DynamicObject pla = ScriptFunction.PlayerUnitTrans.GetComponent<DynamicObject>();
        Transform aircraftTransform = ScriptFunction.PlayerUnitTrans.transform;
        if (replayCameraChaser == null || prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.FROMMISSILECHASER || forceChange)
        {
            replayCameraChaser = null;
            if (pla.enemyList.Count > 0)
            {
                GameObject nearestEnemyObject = null;
                float nearestDiffValue = 0.0f;
                float diffValue = 0.0f;
                foreach (GameObject enemyObject in pla.enemyList.Keys)
                {
                    if (Vector3.Distance(enemyObject.transform.position, aircraftTransform.position) < 300.0f)
                    {
                        diffValue = Vector3.Distance(enemyObject.transform.position, aircraftTransform.position);
                        if (nearestEnemyObject == null || diffValue < nearestDiffValue)
                        {
                            nearestEnemyObject = enemyObject;
                            nearestDiffValue = diffValue;
                        }
                    }
                }
                replayCameraChaser = nearestEnemyObject;
            }
            if (prevReplayCamearaModeNumber != (int)ReplayCameraModeEnum.TARGET || replayCameraTarget != replayCameraChaser)
            {
                InitializeCameraRandomFactor();
            }
            statusList.Clear();
            statusList.Add(false);
            Vector3 front = aircraftTransform.position - replayCameraChaser.transform.position;
            float phi = Mathf.Acos(Vector3.Dot(front.normalized, Vector3.up));
            if (phi >= 0.25f * Mathf.PI && phi <= 0.75f * Mathf.PI)
            {
                statusList[0] = true;
            }
            else
            {
                statusList[0] = false;
            }
        }
        ReplayCameraRandomWait = 6.0f;
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.FROMCHASER;
    }

    /// <summary>
    /// A closer version of FROMCHASER: 20·FieldScale behind the chaser on the sight line, on a
    /// 5·FieldScale circle at angle 2π·randomFactor[0].
    /// </summary>
    public void UpdateFROMMISSILECHASER()
    {
        Transform aircraftTranform = ScriptFunction.PlayerUnitTrans.transform;
        Transform cameraTranform = replayCamera.transform;
        if (replayCameraChaser != null)
        {
            Vector3 front = aircraftTranform.position - replayCameraChaser.transform.position;
            float phi = Mathf.Acos(Vector3.Dot(front.normalized, Vector3.up));
            if (0.45f * Mathf.PI <= phi
                && phi <= 0.55f * Mathf.PI && statusList[0] == false)
            {
                statusList[0] = true;
            }
            else if ((phi <= 0.05f * Mathf.PI || phi >= 0.95f * Mathf.PI)
                     && statusList[0] == true)
            {
                statusList[0] = false;
            }
            Vector3 down, around;
            if (statusList[0] == true)
            {
                down = Vector3.Cross(Vector3.up, front.normalized).normalized;
                around = Vector3.Cross(front.normalized, down).normalized;
            }
            else
            {
                around = Vector3.Cross(front.normalized, Vector3.forward).normalized;
                down = Vector3.Cross(around, front.normalized).normalized;
            }
            Vector3 center = replayCameraChaser.transform.position - front.normalized * 20.0f * FieldScale;
            Vector3 position = center + down * 5.0f * FieldScale * Mathf.Sin(2.0f * Mathf.PI * randomFactor[0]) +
                around * 5.0f * FieldScale * Mathf.Cos(2.0f * Mathf.PI * randomFactor[0]);
            replayCamera.transform.position = position;
            Vector3 diff1 = (replayCameraChaser.transform.position - center);
            Vector3 diff2 = (aircraftTranform.position - center);
            cameraTranform.LookAt(replayCameraChaser.transform.position + front * diff1.magnitude / (diff1.magnitude + diff2.magnitude));
        }
        else
        {
            ReplayCameraRandomWait = 0.0f;
            if (selectedReplayCameraMode.mode == (int)ReplayCameraModeEnum.FROMMISSILECHASER)
            {
                selectedReplayCameraMode = allReplayCameraMode[(int)ReplayCameraModeEnum.CHASERFIRST];
            }
        }
    }

    /// <summary>
    /// Only records the mode. It sets no wait, so while MISSILE is selected outside HUD camera
    /// mode, Update calls it again each frame.
    /// </summary>
    public void SetupMISSILE()
    {
        prevReplayCamearaModeNumber = (int)ReplayCameraModeEnum.MISSILE;
    }

    /// <summary>
    /// When no target is held and the player's fire control has a current missile, this switches
    /// the HUD camera to missile mode and keeps that missile in replayCameraTarget.
    /// </summary>
    public void UpdateMISSILE()
    {
        DynamicObject pla = ScriptFunction.PlayerUnitTrans.GetComponent<DynamicObject>();
        if (replayCameraTarget == null && pla.GetComponent<FCS>().currentMissile != null)
        {
            HUDScript.cameraMode = HUDScript.CameraMode.Missile;
            replayCameraTarget = pla.GetComponent<FCS>().currentMissile;
        }
    }

    /// <summary>
    /// Keeps this object across loads, creates the replay folder when missing, and resets the
    /// camera lists, randomFactor and forceChange.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        if (isCreated)
        {
            Debug.LogError("This script has been created");
            Destroy(this);
        }
        else
        {
            isCreated = true;
            if (!Directory.Exists(currentDirectory))
            {
                Debug.Log("Create Replay Directory");
                Directory.CreateDirectory(currentDirectory);
            }
        }

        this.allReplayCameraMode = new List<ReplayCameraModeSelecter> { };
        this.temporalPosition = new List<Vector3> { };
        this.statusList = new List<bool> { };

        InitializeCameraRandomFactor();
        resetForceChange();
    }

    /// <summary>
    /// Builds one selector per enum name, 46 including NUM, so each list index equals its mode
    /// value, then starts with ALL selected.
    /// </summary>
    void Start()
    {
        allReplayCameraMode.Clear();
        for (int i = 0; i < System.Enum.GetNames(typeof(ReplayCameraModeEnum)).Length; i++) {
            allReplayCameraMode.Add(new ReplayCameraModeSelecter(i));
        }
        selectedReplayCameraMode = allReplayCameraMode[1];
    }

    /// <summary>
    /// Advancing by fixedDeltaTime ties currentTime to the physics steps rather than to rendered
    /// frames.
    /// </summary>
    void FixedUpdate()
    {
        if (IsPlaying) {
            currentTime += Time.fixedDeltaTime;
        }
    }

    /// <summary>
    /// On each playing frame, this chooses which camera and AudioListener are live, runs the camera
    /// mode, and starts the ending once clearTime is reached.
    /// </summary>
    void Update()
    {
        if (IsPlaying) {
            // Event scenes and the HUD selection use the normal player camera: the replay camera
            // is hidden and only the player camera's listener stays on.
            if (Common.EventSceneMode ||
                selectedReplayCameraMode == allReplayCameraMode[(int)ReplayCameraModeEnum.HUD]) {
                if (replayCamera.activeSelf) {
                    replayCamera.SetActive(false);
                }
                HUDScript.cameraMode = HUDScript.CameraMode.Main;
                if (replayCamera != null) {
                    replayCamera.GetComponent<AudioListener>().enabled = false;
                }
                if (HUDScript.playerCameraTransform != null) {
                    HUDScript.playerCameraTransform.GetComponent<AudioListener>().enabled = true;
                }
                if (HUDScript.missileCameraParentTransform != null) {
                    HUDScript.missileCameraParentTransform.GetComponent<AudioListener>().enabled = false;
                }
            } else if (selectedReplayCameraMode == allReplayCameraMode[(int)ReplayCameraModeEnum.MISSILE]) {
                if (replayCamera.activeSelf) {
                    replayCamera.SetActive(false);
                }
                HUDScript.cameraMode = HUDScript.CameraMode.Missile;
                if (replayCamera != null) {
                    replayCamera.GetComponent<AudioListener>().enabled = false;
                }
                if (HUDScript.playerCameraTransform != null) {
                    HUDScript.playerCameraTransform.GetComponent<AudioListener>().enabled = false;
                }
                if (HUDScript.missileCameraParentTransform != null) {
                    HUDScript.missileCameraParentTransform.GetComponent<AudioListener>().enabled = true;
                }
            } else if (Common.EventSceneMode == false &&
                       selectedReplayCameraMode != allReplayCameraMode[(int)ReplayCameraModeEnum.HUD]) {
                if (replayCamera.activeSelf==false) {
                    replayCamera.SetActive(true);
                }
                HUDScript.cameraMode = HUDScript.CameraMode.Replay;
                if (replayCamera != null) {
                    replayCamera.GetComponent<AudioListener>().enabled = true;
                }
                if (HUDScript.playerCameraTransform != null) {
                    HUDScript.playerCameraTransform.GetComponent<AudioListener>().enabled = false;
                }
                if (HUDScript.missileCameraParentTransform != null) {
                    HUDScript.missileCameraParentTransform.GetComponent<AudioListener>().enabled = false;
                }
            }
            // Camera modes run only with a player unit present and outside event scenes, since
            // every mode update reads PlayerUnitTrans.
            if (Common.EventSceneMode == false && ScriptFunction.PlayerUnitTrans != null)
            {
                selectedReplayCameraMode.Update();
                ReplayCameraRandomWait = Mathf.Clamp(ReplayCameraRandomWait - Time.deltaTime, 0.0f, Mathf.Infinity);
                // At zero wait the selected entry's Setup runs again; for a group entry this draws
                // a fresh concrete mode.
                if (ReplayCameraRandomWait == 0.0f && cameraMode != CameraMode.HUD)
                {
                    selectedReplayCameraMode.Setup();
                }
                // HUD camera mode forces the HUD entry. The check on the current selection means
                // its Setup runs only at the moment of switching.
                if (cameraMode == CameraMode.HUD &&
                    selectedReplayCameraMode != allReplayCameraMode[(int)ReplayCameraModeEnum.HUD])
                {
                    selectedReplayCameraMode = allReplayCameraMode[(int)ReplayCameraModeEnum.HUD];
                    selectedReplayCameraMode.Setup();
                }
            }
            // currentTime counts from StartReplay. clearStatus chooses between the 2 s clear delay
            // and the 6 s failure delay before the replay restarts, and preparedForTerminate keeps
            // this from firing twice.
            if (currentTime >= replayData.clearTime && preparedForTerminate == false) {
                if (replayData.clearStatus) {
                    ReplaySceneClearForReplay();
                } else {
                    ReplaySceneFailureForReplay();
                }
                preparedForTerminate = true;
            }
        }
    }

    /// <summary>
    /// Starts the clear ending: wait 2 s, then loop the replay.
    /// </summary>
    public void ReplaySceneClearForReplay()
    {
        StartCoroutine(StartReplaySceneClearForReplay());
    }

    IEnumerator StartReplaySceneClearForReplay()
    {
        yield return StartCoroutine(WaitTime(2.0f));

        ReloadReplay();
    }

    /// <summary>
    /// Starts the failure ending: wait 6 s, then loop the replay.
    /// </summary>
    public void ReplaySceneFailureForReplay()
    {
        StartCoroutine(StartReplaySceneFaildForReplay());
    }

    IEnumerator StartReplaySceneFaildForReplay()
    {
        yield return new WaitForSeconds(6.0f);

        ReloadReplay();
    }

    public ViewerModeEnum replayViewerMode;
    /// <summary>
    /// Scene to load when playback is left. It is set by StartReplay and the CallLoad methods, and
    /// LoadNextScene uses MissionSelecter when it is empty.
    /// </summary>
    public string nextSceneName;

    /// <summary>
    /// Each CallLoad method sets the destination and then runs LoadNextScene, which reads
    /// nextSceneName after its fade.
    /// </summary>
    public void CallLoadReplaySelect()
    {
        nextSceneName = "ReplayViewer";

        StartCoroutine(LoadNextScene());
    }

    public void CallLoadNextMission()
    {
        nextSceneName = "MissionSelecter";

        StartCoroutine(LoadNextScene());
    }

    public void CallLoadFreeMission()
    {
        nextSceneName = "FreeMission";

        StartCoroutine(LoadNextScene());
    }

    /// <summary>
    /// Retry goes to ScriptFunction.ContinuePointSceneName, while restart uses the replay's own
    /// start scene.
    /// </summary>
    public void CallLoadRetryMission()
    {
        StartCoroutine(RetryMission(ScriptFunction.ContinuePointSceneName));
    }

    public void CallLoadRestartMission()
    {
        StartCoroutine(RetryMission(replayData.startScene));
    }

    public void CallLoadTitle()
    {
        nextSceneName = "Title";

        StartCoroutine(LoadNextScene());
    }

    /// <summary>
    /// Restores normal time, fades for 1 s, and waits 1.1 s so the fade finishes. It then stops
    /// playback, tears down the replay menu and its sub-menus, removes the kept-alive objects, and
    /// loads the next scene.
    /// </summary>
    IEnumerator LoadNextScene()
    {
        replayTimeScale = 1;
        Time.timeScale = 1;

        // リプレー終了→フェードアウト→リプレー解放→次シーンロード
        FadeOut(1.0f);
        SystemManager.FadeOutBGM();
        yield return StartCoroutine(WaitTime(1.1f));

        StopReplay();

        // Sub-menus are hidden and destroyed before the menu component itself.
        if (menuReplay != null) {
            menuReplay.Hide();
            if (menuReplay.optionScript != null) {
               menuReplay.exitMethod();
            }
            if(menuReplay.menuReplayInfo != null)
            {
                menuReplay.menuReplayInfo.Hide();
                Destroy(menuReplay.menuReplayInfo);
            }
            if (menuReplay.menuReplayClose != null) {
                menuReplay.menuReplayClose.Hide();
                Destroy(menuReplay.menuReplayClose);
            }
            if (menuReplay.cameraSelection != null) {
                if (menuReplay.cameraSelection.cameraSelectionSub != null) {
                    menuReplay.cameraSelection.cameraSelectionSub.Hide();
                    Destroy(menuReplay.cameraSelection.cameraSelectionSub);
                }
                menuReplay.cameraSelection.Hide();
                Destroy(menuReplay.cameraSelection);
            }
            Destroy(menuReplay);
        }
        if (menuReplay != null) {
            menuReplay.Deactivate();
            menuReplay.Hide();
            Destroy(menuReplay);
        }

        RemoveDontDestroyObject();

        print(nextSceneName);
        // An empty or null destination falls back to MissionSelecter.
        if (nextSceneName != "" && nextSceneName != null) {
            Application.LoadLevel(nextSceneName);
        } else {
            Application.LoadLevel("MissionSelecter");
        }
    }

    /// <summary>
    /// Same teardown as LoadNextScene, then loads the given scene. StopReplay has just run, so
    /// unless a recording is already going, a new recording starts from that scene.
    /// </summary>
    IEnumerator RetryMission(string nextSceneName)
    {
        replayTimeScale = 1;
        Time.timeScale = 1;

        // リプレー終了→フェードアウト→リプレー解放→次シーンロード
        FadeOut(1.0f);
        SystemManager.FadeOutBGM();
        yield return new WaitForSeconds(1.1f);

        StopReplay();

        if (menuReplay != null) {
            menuReplay.Hide();
            if (menuReplay.optionScript != null) {
               menuReplay.exitMethod();
            }
            if(menuReplay.menuReplayInfo != null)
            {
                menuReplay.menuReplayInfo.Hide();
                Destroy(menuReplay.menuReplayInfo);
            }
            if (menuReplay.menuReplayClose != null) {
                menuReplay.menuReplayClose.Hide();
                Destroy(menuReplay.menuReplayClose);
            }
            if (menuReplay.cameraSelection != null) {
                if (menuReplay.cameraSelection.cameraSelectionSub != null) {
                    menuReplay.cameraSelection.cameraSelectionSub.Hide();
                    Destroy(menuReplay.cameraSelection.cameraSelectionSub);
                }
                menuReplay.cameraSelection.Hide();
                Destroy(menuReplay.cameraSelection);
            }
            Destroy(menuReplay);
        }

        RemoveDontDestroyObject();

        if (!IsRecording && !IsPlaying) {
            StartRecording(nextSceneName);
        }
        Application.LoadLevel(nextSceneName);
    }

    /// <summary>
    /// Starts the loop back to the beginning of the current replay.
    /// </summary>
    public void ReloadReplay()
    {
        StartCoroutine(ReLoadReplayScene());
    }

    /// <summary>
    /// Loops the replay: fade, stop, drop the camera selection menus, call
    /// menuReplay.setAllExecuteMethod, remove kept-alive objects, then StartReplay with the stored
    /// next scene and load the start scene. Unlike LoadNextScene it keeps menuReplay itself, and
    /// StartReplay reactivates it if it is showing.
    /// </summary>
    IEnumerator ReLoadReplayScene()
    {
        replayTimeScale = 1;
        Time.timeScale = 1;

        FadeOut(1.0f);
        SystemManager.FadeOutBGM();
        yield return StartCoroutine(WaitTime(1.1f));

        StopReplay();

        if (menuReplay.cameraSelection != null) {
            if (menuReplay.cameraSelection.cameraSelectionSub != null) {
                menuReplay.cameraSelection.cameraSelectionSub.Deactivate();
                menuReplay.cameraSelection.cameraSelectionSub.Hide();
                Destroy(menuReplay.cameraSelection.cameraSelectionSub);
            }
            menuReplay.cameraSelection.Deactivate();
            menuReplay.cameraSelection.Hide();
            Destroy(menuReplay.cameraSelection);
        }

        menuReplay.setAllExecuteMethod();
        
        RemoveDontDestroyObject();

        // StartReplay resets the frame, time and seed before the start scene loads, so the next
        // pass replays the same inputs from frame 0.
        StartReplay(nextSceneName);
        Application.LoadLevel(replayData.startScene);
    }
}
