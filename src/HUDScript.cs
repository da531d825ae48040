/*
 * Drives the player aircraft's head-up display and cameras. Awake binds the aircraft components on
 * the parent object, and Start finds the camera and HUD child transforms, reparents the HUD pieces
 * and scales them to the saved field of view. FixedUpdate moves the 3D HUD planes (attitude
 * ladder, compass, side gauge, range markers, velocity marker), chases the player camera, and
 * picks the active cameras from the static cameraMode. Update places the radar cameras and checks
 * flight achievements. OnGUI draws the 2D overlay: speed and altitude, the off-axis target cursor,
 * clock and score, the pylon list and icons, unit markers and reticles. The camera and HUD
 * transforms live in public static fields shared by every instance, and each instance's Start
 * overwrites them.
 */
using System;
using System.Linq;
using UnityEngine;
using Gettext.VS;

public class HUDScript : Common {
    /// <summary>
    /// Read on every FixedUpdate by UpdateCameraModeSelect and by OnGUI. Because it is static, one
    /// value steers every HUD instance, and assigning it switches cameras on the next physics step.
    /// </summary>
    public static CameraMode cameraMode = CameraMode.Main;

    /// <summary>
    /// Offset from the camera's default local position to the preset pose for the saved field of
    /// view. InitializeAccountStatusBySavedData sets it, and third-person camera and HUD placement
    /// add it.
    /// </summary>
    public static Vector3 playerCameraErrorPos = Vector3.zero;
    private GameObject player;
    private PlayerController controller;
    private AirObject airObject;
    private AirPlane airPlane;
    private FCS fcs;
    /// <summary>
    /// Reference field of view in degrees for zoomRetio. At this angle the ratio is 1, so the base
    /// HUD scales below are used unchanged.
    /// </summary>
    public float defaultPlayerCameraFovAngle = 45f;
    /// <summary>
    /// Base local scales and compass position that InitializeAccountStatusBySavedData multiplies by
    /// zoomRetio. Of the compass position, only Y is scaled; X and Z are copied as they are.
    /// </summary>
    public float defaultHUDADIScaleX = 0.6567618f;
    public float defaultHUDADIScaleY = 0.7961068f;
    public float defaultHUDADIScaleZ = 0.7961068f;
    public float defaultHUDCompassPositionY = 5.299997f;
    public float defaultHUDCompassPositionZ = 18.24f;
    public float defaultHUDCompassScaleX = 3.034076f;
    public float defaultHUDCompassScaleY = 0.08765518f;
    public float defaultHUDCompassScaleZ = 2.737507f;
    public float defaultHUDSideScaleX = 3.034076f;
    public float defaultHUDSideScaleY = 2.737507f;
    public float defaultHUDSideScaleZ = 2.737507f;
    public float defaultHUDVelocityVectorScaleX = 0.3f;
    public float defaultHUDVelocityVectorScaleY = 0.3f;
    public float defaultHUDVelocityVectorScaleZ = 0.3f;
    /// <summary>
    /// Preset camera poses. They are read only when the saved field of view is exactly 35, 45, 55
    /// or 80 degrees, and their localPosition becomes the offset that playerCameraErrorPos is
    /// derived from.
    /// </summary>
    public Transform camZoomPos;
    public Transform camNormalPos;
    public Transform camWidePos;
    public Transform camSuperWidePos;
    /// <summary>
    /// Filled by InitilizeTransforms. Every instance's Start overwrites them, so with several HUDs
    /// these point at the children of the last one started.
    /// </summary>
    public static Transform playerCameraTransform;
    public static Transform hudCameraTransform;
    public static Transform missileCameraTransform;
    public static Transform missileCameraParentTransform;
    public static Transform radarCameraTransform;
    public static Transform longRadarCameraTransform;
    public static Transform hudADITransform;
    public static Transform hudCompassTransform;
    public static Transform hudSideTransform;
    public static Transform hudRangeTargetTransform;
    public static Transform hudRangeWeaponTransform;
    public static Transform hudVelocityVectorTransform;
    /// <summary>
    /// Quad children whose materials carry the HUD graphics through tint colour and texture offset.
    /// The parent transforms above are the ones that get moved and scaled.
    /// </summary>
    private Transform hudADIPlane;
    private Transform hudCompassPlane;
    private Transform hudSidePlane;
    private Transform hudRangeTargetPlane;
    private Transform hudRangeWeaponPlane;
    private Transform hudVelocityVectorPlane;
    /// <summary>
    /// Local positions captured once in InitilizeTransforms, after reparenting. Every FixedUpdate
    /// adds the camera offsets to these bases.
    /// </summary>
    private Vector3 playerCameraDefaultPos;
    private Vector3 hudADIDefaultPos;
    private Vector3 hudCompassDefaultPos;
    private Vector3 hudSideDefaultPos;
    private Vector3 hudRangeTargetDefaultPos;
    private Vector3 hudRangeWeaponDefaultPos;
    private Vector3 hudVelocityVectorDefaultPos;
    public Vector2 hudSpeedMeterPoint;
    public Vector2 hudAltMeterPoint;
    public GUISkin skinHUD;
    public GUISkin skinWeapon;
    public Texture targetCursor;
    public float defaultPlayerCameraErrorPosX;
    public float defaultPlayerCameraErrorPosY;
    public float defaultPlayerCameraErrorPosZ;
    public float defaultHUDCompassPositionX;
    /// <summary>
    /// Smoothed unit direction from the look point back toward the camera. UpdateCamera places the
    /// third-person camera at the player minus this vector times the camera distance.
    /// </summary>
    private Vector3 spherePolar;
    /// <summary>
    /// Smoothed copies of the controller's camera pitch and yaw input, plus a throttle and speed
    /// term. The third-person camera distance is multiplied by 1 + 0.2 × throttleFactor.
    /// </summary>
    private float CamPitchFactor;
    private float CamYawFactor;
    private float throttleFactor;
    /// <summary>
    /// Set while target chase is running. It is cleared only once spherePolar is back within 2
    /// degrees of the aircraft's rear, so free-look input has no effect during that return.
    /// </summary>
    private bool cameraResetMargine;
    private Texture textureWideRadar;
    private Texture textureRadarNear;
    private Texture textureRadarMiddle;
    private Texture textureRadarLong;
    /// <summary>
    /// Found by name on first use in UpdateLongRangeRadar and then cached. While it stays null, the
    /// long radar simply follows the player without clamping.
    /// </summary>
    private Transform missionArea;
    /// <summary>
    /// Height in HUD units of the whole range scale. A distance at the 10000 cap raises a range
    /// marker 2.7 above its default position.
    /// </summary>
    private float rangeMetarLength = 2.7f;
    /// <summary>
    /// Height above the player, before FieldScale, at which both radar cameras hover and look down.
    /// </summary>
    private float radarheight = 10000f;
    /// <summary>
    /// Icon and font sizes in pixels for a 1080-pixel-tall screen. UpdateHUDIcon scales both by
    /// Screen.height / 1080.
    /// </summary>
    private float hudIconSize = 100f;
    private float hudFontSize = 20f;
    /// <summary>
    /// Seconds held continuously above Mach 2, and the stall flag from the previous Update.
    /// UpdateHUDAchievements uses both to detect events that span several frames.
    /// </summary>
    private float superCruiseTime;
    private bool isStallOld;
    private Font meterFont;

    /// <summary>
    /// Loads a GUISkin from Resources. If the asset is missing or is not a GUISkin, it logs the
    /// path and still returns null.
    /// </summary>
    private GUISkin GUISkinLoadWithErrorLog(string path) {
        var skin = Resources.Load(path) as GUISkin;
        if (skin == null) {
            Debug.LogError(path + " is not found.");
        }
        return skin;
    }

    /// <summary>
    /// Needs a PlayerController on the parent object; without one it returns false and sets no
    /// field. Otherwise the parent becomes player, and AirObject, PlayerController and AirPlane are
    /// fetched with one error log for each that is absent. FCS is optional and gets no log. Every
    /// path past the first check returns true, even when components are missing.
    /// </summary>
    private bool FindPlayerInScene() {
        if (!this.transform.parent.GetComponent<PlayerController>()) {
            Debug.LogError("Not find tag [Player]");
            return false;
        }
        this.player = this.transform.parent.gameObject;
        if (this.player.GetComponent<AirObject>()) {
            this.airObject = this.player.GetComponent<AirObject>();
        }
        else {
            Debug.LogError("Not find Component<AirObject> ");
        }
        if (this.player.GetComponent<PlayerController>()) {
            this.controller = this.player.GetComponent<PlayerController>();
        }
        else {
            Debug.LogError("Not find Component<PlayerController>");
        }
        if (this.player.GetComponent<AirPlane>()) {
            this.airPlane = this.player.GetComponent<AirPlane>();
        }
        else {
            Debug.LogError("Not find Component<AirPlane>");
        }
        if (this.player.GetComponent<FCS>()) {
            this.fcs = this.player.GetComponent<FCS>();
        }
        return true;
    }

    #region HUD Functions

    /// <summary>
    /// Overwrites whatever the inspector assigned to skinHUD, skinWeapon and targetCursor with
    /// assets from Resources, then binds the aircraft. Running this in Awake sets player,
    /// controller and fcs before Start reads them.
    /// </summary>
    private void Awake() {
        this.skinHUD = Resources.Load("System/HUDSystem/hud") as GUISkin;
        this.skinWeapon = Resources.Load("System/HUDSystem/weaponConsole") as GUISkin;
        this.textureRadarLong = Resources.Load("System/HUDSystem/Data/Materials/hudRadarLong") as Texture;
        this.textureRadarMiddle = Resources.Load("System/HUDSystem/Data/Materials/hudRadarMiddle") as Texture;
        this.textureRadarNear = Resources.Load("System/HUDSystem/Data/Materials/hudRadarNear") as Texture;
        this.textureWideRadar = Resources.Load("System/HUDSystem/Data/Materials/hudWideRadar") as Texture;
        this.targetCursor = Resources.Load("System/HUDSystem/Data/Materials/TargetCursor") as Texture;
        this.FindPlayerInScene();
    }

    /// <summary>
    /// Looks up a child by name under the given parent and logs the name when nothing matches.
    /// Callers chain these results, so one missing child leaves later lookups with a null parent.
    /// </summary>
    private Transform TransFindChildWithErrorLog(Transform parent, string str) {
        var obj = null as Transform;
        obj = parent.FindChild(str);
        if (obj == null) {
            Debug.LogError(str + " is not found.");
        }
        return obj;
    }

    private void Start() {
        // Puts this object and each transform GetAllChildren returns onto HUDLayerID.
        this.gameObject.layer = HUDLayerID;
        foreach (Transform child in GetAllChildren(this.transform)) {
            child.gameObject.layer = HUDLayerID;
        }
        // The order matters. InitilizeTransforms fills the static transforms and
        // playerCameraDefaultPos, and InitializeAccountStatusBySavedData then reads them to scale
        // the HUD and compute playerCameraErrorPos.
        this.InitilizeTransforms();
        this.InitializeAccountStatusBySavedData();
        // Entered when testPlayerUnit equals Common.testMode; the missile camera is then detached
        // and hidden. The inner test also needs testMode to be false, so the cameras are kept
        // across scene loads only when both flags are false.
        if (this.controller.testPlayerUnit == Common.testMode) {
            missileCameraTransform.parent = null;
            if (missileCameraTransform.gameObject.activeSelf) {
                missileCameraTransform.gameObject.SetActive(false);
            }
            if (!Common.testMode) {
                DontDestroyOnLoad(playerCameraTransform.gameObject);
                DontDestroyOnLoad(missileCameraTransform.gameObject);
                Common.DontDestroyObjectList.Add(playerCameraTransform.gameObject);
                Common.DontDestroyObjectList.Add(missileCameraTransform.gameObject);
            }
        }
        // Both listeners are switched on here. The ChangeCameraMode methods keep at most one of
        // the two cameras active at a time.
        playerCameraTransform.GetComponent<AudioListener>().enabled = true;
        missileCameraTransform.GetComponent<AudioListener>().enabled = true;
        this.UpdateWeaponAchievementStart();
    }

    /// <summary>
    /// Finds the camera and HUD children by name, stores them in the static fields and captures
    /// their default local positions. The HUD pieces found under MainCamera are reparented to this
    /// object. The parent setter keeps world position, so the positions read afterwards are in
    /// HUD-root space, and the pieces no longer rotate with the camera.
    /// </summary>
    private bool InitilizeTransforms() {
        playerCameraTransform = TransFindChildWithErrorLog(this.transform, "MainCamera");
        hudCameraTransform = TransFindChildWithErrorLog(playerCameraTransform, "HUDCamera");
        radarCameraTransform = TransFindChildWithErrorLog(this.transform, "RadarCamera");
        longRadarCameraTransform = TransFindChildWithErrorLog(this.transform, "LongRadarCamera");
        hudADITransform = TransFindChildWithErrorLog(playerCameraTransform, "HUDADI");
        hudCompassTransform = TransFindChildWithErrorLog(playerCameraTransform, "HUDCompass");
        hudSideTransform = TransFindChildWithErrorLog(playerCameraTransform, "HUDSide");
        hudRangeTargetTransform = TransFindChildWithErrorLog(hudSideTransform, "HUDRangeTarget");
        hudRangeWeaponTransform = TransFindChildWithErrorLog(hudSideTransform, "HUDRangeWepon");
        hudVelocityVectorTransform = TransFindChildWithErrorLog(playerCameraTransform, "HUDVelocityVector");
        hudADIPlane = TransFindChildWithErrorLog(hudADITransform, "Plane");
        missileCameraTransform = TransFindChildWithErrorLog(this.transform, "MissileCamera");
        hudCompassPlane = TransFindChildWithErrorLog(hudCompassTransform, "Plane");
        hudSidePlane = TransFindChildWithErrorLog(hudSideTransform, "Plane");
        hudRangeTargetPlane = TransFindChildWithErrorLog(hudRangeTargetTransform, "Plane");
        hudRangeWeaponPlane = TransFindChildWithErrorLog(hudRangeWeaponTransform, "Plane");
        hudVelocityVectorPlane = TransFindChildWithErrorLog(hudVelocityVectorTransform, "Plane");

        // The range target and range weapon markers stay children of hudSideTransform and move
        // with it.
        hudADITransform.parent = this.transform;
        hudCompassTransform.parent = this.transform;
        hudSideTransform.parent = this.transform;
        hudVelocityVectorTransform.parent = this.transform;

        this.playerCameraDefaultPos = new Vector3();
        playerCameraDefaultPos.Set(playerCameraTransform.localPosition.x, playerCameraTransform.localPosition.y, playerCameraTransform.localPosition.z);
        hudADIDefaultPos = hudADITransform.localPosition;
        hudCompassDefaultPos = hudCompassTransform.localPosition;
        hudSideDefaultPos = hudSideTransform.localPosition;
        hudRangeTargetDefaultPos = hudRangeTargetTransform.localPosition;
        hudRangeWeaponDefaultPos = hudRangeWeaponTransform.localPosition;
        hudVelocityVectorDefaultPos = hudVelocityVectorTransform.localPosition;

        // The defaults are centred on X and lifted to the camera's height. The compass keeps its Y
        // here, but InitializeAccountStatusBySavedData later replaces it with a scaled value.
        hudADIDefaultPos.x = 0;
        hudADIDefaultPos.y = playerCameraDefaultPos.y;

        hudCompassDefaultPos.x = 0;

        hudSideDefaultPos.x = 0;
        hudSideDefaultPos.y = playerCameraDefaultPos.y;

        hudVelocityVectorDefaultPos.x = 0;
        hudVelocityVectorDefaultPos.y = playerCameraDefaultPos.y;

        hudADITransform.localPosition = hudADIDefaultPos;
        hudSideTransform.localPosition = hudSideDefaultPos;
        hudVelocityVectorTransform.localPosition = hudVelocityVectorDefaultPos;

        return true;
    }

    /// <summary>
    /// Checks the loadout once at mission start. It returns false during replay or when the
    /// aircraft has no FighterScript. isNoSubWeapon turns true as soon as any pylon has a weapon ID
    /// of 0 or more, so NoSubWeapon unlocks only when every pylon is empty. That check is skipped
    /// when fcs is null.
    /// </summary>
    private bool UpdateWeaponAchievementStart() {
        if (replayManager.IsPlaying) {
            return false;
        }

        var targetFighterScript = player.GetComponent<FighterScript>();
        if (targetFighterScript == null) {
            return false;
        }

        var achieveName = "NoSubWeapon";
        var isNoSubWeapon = false;
        if (fcs != null) {
            if (fcs.weapon != null) {
                for (var i = 0; i < fcs.weapon.Length; i++) {
                    if (fcs.weapon[i].usingWeaponID >= 0) {
                        isNoSubWeapon = true;
                    }
                }
            }
            if (!isNoSubWeapon) {
                Debug.Log("--------player has No SubWeapon") ;
                achievementManager.UnlockAchievement(achieveName);
            }
        }
        

        var isOnlyMissile = false;
        var isOnlyGun = false;
        var isOnlyBomb = false;
        var isOnlyRocketBomb = false;
        var targetWeaponObj = null as WeaponObject;
        // Loops over selectWeapon but indexes fcs.weapon with the same i. Each isOnly flag latches
        // true once any pylon carries that type, so in effect the flags mean "has at least one".
        for (int i = 0; i < targetFighterScript.selectWeapon.Length; i++) {
            if (fcs.weapon[i].usingWeaponID >= 0) {
                targetWeaponObj = targetFighterScript.selectWeapon[i].GetComponent<WeaponObject>();
            }
            if (targetWeaponObj != null) {
                if (!isOnlyMissile) {
                    isOnlyMissile = (targetWeaponObj.weaponType == WeaponObject.WeaponType.Missile);
                }
                if (!isOnlyBomb) {
                    isOnlyBomb = (targetWeaponObj.weaponType == WeaponObject.WeaponType.Bomb || targetWeaponObj.weaponType == WeaponObject.WeaponType.BombDispenser);
                }
                if (!isOnlyGun) {
                    isOnlyGun = (targetWeaponObj.weaponType == WeaponObject.WeaponType.GunBullet);
                }
                if (!isOnlyRocketBomb) {
                    isOnlyRocketBomb = (targetWeaponObj.weaponType == WeaponObject.WeaponType.RocketBomb);
                }
            }
        }

        // Example: pylons with missiles and a gun set both isOnlyMissile and isOnlyGun. No "only"
        // achievement unlocks, and NoMissile doesn't either because a missile is present.
        achieveName = "MissileOnly";
        if (isOnlyMissile && !isOnlyRocketBomb && !isOnlyGun && !isOnlyBomb) {
            achievementManager.UnlockAchievement(achieveName);
        }
        achieveName = "BombOnly";
        if (!isOnlyMissile && !isOnlyRocketBomb && !isOnlyGun && isOnlyBomb) {
            achievementManager.UnlockAchievement(achieveName);
        }
        achieveName = "RocketOnly";
        if (!isOnlyMissile && isOnlyRocketBomb && !isOnlyGun && !isOnlyBomb) {
            achievementManager.UnlockAchievement(achieveName);
        }
        achieveName = "GunOnly";
        if (!isOnlyMissile && !isOnlyRocketBomb && isOnlyGun && !isOnlyBomb) {
            achievementManager.UnlockAchievement(achieveName);
        }
        achieveName = "NoMissile";
        if (!isOnlyMissile) {
            achievementManager.UnlockAchievement(achieveName);
        }

        return true;
    }

    /// <summary>
    /// Applies the saved field of view and scales the HUD to match. zoomRetio is tan(fov/2) divided
    /// by tan(default/2). For 80 degrees against 45 that is 0.839 / 0.414 ≈ 2.03, so the ADI X
    /// scale becomes about 1.33. OnGUI also calls this on every GUI event while paused.
    /// </summary>
    private void InitializeAccountStatusBySavedData() {
        playerCameraTransform.GetComponent<Camera>().fieldOfView = Common.MyAccount.playerCameraFovAngle;
        float setRetio = 0.0f;
        float zoomRetio = 1.0f;
        // setRetio is 0, so both bases start at -2. The rescale uses the inverse tangent ratio,
        // giving about -0.99 at 80 degrees and a Z error of about 1.01.
        float playerCameraTransformZIndependentPos = -2f + setRetio;
        float playerCameraTransformZRetioBasePos = -2f + setRetio;
        float playerCameraTransformZError = 0.0f;

        zoomRetio = Mathf.Tan(Common.MyAccount.playerCameraFovAngle / 2.0f * Mathf.PI / 180.0f) / Mathf.Tan(defaultPlayerCameraFovAngle / 2.0f * Mathf.PI / 180.0f);
        playerCameraTransformZRetioBasePos = playerCameraTransformZIndependentPos * Mathf.Tan(defaultPlayerCameraFovAngle / 2.0f * Mathf.PI / 180.0f) / Mathf.Tan(Common.MyAccount.playerCameraFovAngle / 2.0f * Mathf.PI / 180.0f);
        playerCameraTransformZError = playerCameraTransformZRetioBasePos - playerCameraTransformZIndependentPos;

        float hudADITransformScaleX = zoomRetio * defaultHUDADIScaleX;
        float hudADITransformScaleY = zoomRetio * defaultHUDADIScaleY;
        float hudADITransformScaleZ = zoomRetio * defaultHUDADIScaleZ;
        float hudCompassTransformPositionX = defaultHUDCompassPositionX;
        float hudCompassTransformPositionY = zoomRetio * defaultHUDCompassPositionY;
        float hudCompassTransformPositionZ = defaultHUDCompassPositionZ;
        float hudCompassTransformScaleX = zoomRetio * defaultHUDCompassScaleX;
        float hudCompassTransformScaleY = zoomRetio * defaultHUDCompassScaleY;
        float hudCompassTransformScaleZ = zoomRetio * defaultHUDCompassScaleZ;
        float hudSideTransformScaleX = zoomRetio * defaultHUDSideScaleX;
        float hudSideTransformScaleY = zoomRetio * defaultHUDSideScaleY;
        float hudSideTransformScaleZ = zoomRetio * defaultHUDSideScaleZ;
        float hudVelocityVectorTransformScaleX = zoomRetio * defaultHUDVelocityVectorScaleX;
        float hudVelocityVectorTransformScaleY = zoomRetio * defaultHUDVelocityVectorScaleY;
        float hudVelocityVectorTransformScaleZ = zoomRetio * defaultHUDVelocityVectorScaleZ;

        Vector3 playerCameraTransformVectorOffSet = Vector3.zero;
        // These are exact float comparisons. Any other saved angle, such as 60, leaves the offset
        // at zero, so playerCameraErrorPos becomes minus playerCameraDefaultPos. The third-person
        // camera's height and distance terms then both sum to zero, and the camera sits at the
        // player's position.
        if (Common.MyAccount.playerCameraFovAngle == 35.0f) {
            playerCameraTransformVectorOffSet = camZoomPos.localPosition;
        }
        if (Common.MyAccount.playerCameraFovAngle == 45.0f) {
            playerCameraTransformVectorOffSet = camNormalPos.localPosition;
        }
        if (Common.MyAccount.playerCameraFovAngle == 55.0f) {
            playerCameraTransformVectorOffSet = camWidePos.localPosition;
        }
        if (Common.MyAccount.playerCameraFovAngle == 80.0f) {
            playerCameraTransformVectorOffSet = camSuperWidePos.localPosition;
        }

        playerCameraErrorPos = playerCameraTransformVectorOffSet - playerCameraDefaultPos;

        hudADITransform.localScale = new Vector3(hudADITransformScaleX, hudADITransformScaleY, hudADITransformScaleZ);
        hudCompassTransform.localPosition = new Vector3(hudCompassTransformPositionX, hudCompassTransformPositionY, hudCompassTransformPositionZ);
        hudCompassTransform.localScale = new Vector3(hudCompassTransformScaleX, hudCompassTransformScaleY, hudCompassTransformScaleZ);
        hudSideTransform.localScale = new Vector3(hudSideTransformScaleX, hudSideTransformScaleY, hudSideTransformScaleZ);
        hudVelocityVectorTransform.localScale = new Vector3(hudVelocityVectorTransformScaleX, hudVelocityVectorTransformScaleY, hudVelocityVectorTransformScaleZ);
    }

    /// <summary>
    /// Per-frame work. In PV mode it hides the HUD by zeroing the alpha of HUDColor. It updates the
    /// radar only when the layer matches the event mode, detaches the camera from a destroyed
    /// aircraft, and checks flight achievements.
    /// </summary>
    private void Update() {
        if (IsPVMode) {
            HUDColor.a = 0;
        }

        // && binds before ||. The test is true outside event scenes when the HUD is not on
        // EventLayerID, or inside event scenes when it is.
        if (!EventSceneMode && this.gameObject.layer != EventLayerID || EventSceneMode && this.gameObject.layer == EventLayerID) {
            if (this.controller != null) {
                this.UpdateRadar();
            }
        }
        // Once the camera is unparented, it no longer moves with the destroyed aircraft's
        // transform.
        if (airObject.IsDestroyed && playerCameraTransform.parent != null) {
            playerCameraTransform.parent = null;
        }
        this.UpdateHUDAchievements();
    }

    /// <summary>
    /// Physics-rate work. The HUD planes and the camera move only when a controller is bound.
    /// Camera mode, view mode and the saved HUD mode are then applied on every step.
    /// </summary>
    private void FixedUpdate() {
        if (IsPVMode) {
            HUDColor.a = 0;
        }
        if (!EventSceneMode && this.gameObject.layer != EventLayerID || EventSceneMode && this.gameObject.layer == EventLayerID) {
            if (this.controller != null) {
                this.UpdateADI();
                this.UpdateCompass();
                this.UpdateSideGauge();
                this.UpdateVelocityVector();
                this.UpdateRangeWeapon();
                this.UpdateCamera();
            }
            this.UpdateCameraModeSelect();
            this.UpdateViewMode();
            // Copies the saved HUD mode to the controller, where the drawing methods read it.
            // Meter keeps the velocity marker and the OnGUI overlay but blanks the ADI, compass
            // and side gauge. Non hides all of these and turns off the radar cameras.
            if (Common.MyAccount.hudMode == SaveData.Account.HUDMode.All) {
                this.controller.hudMode = HUDModeEnum.ALL;
            }
            else if (Common.MyAccount.hudMode == SaveData.Account.HUDMode.Meter) {
                this.controller.hudMode = HUDModeEnum.METER;
            }
            else if (Common.MyAccount.hudMode == SaveData.Account.HUDMode.Non) {
                this.controller.hudMode = HUDModeEnum.NON;
            }
            else {
                Debug.LogError("hudMode is wrong.");
            }
        }
    }

    /// <summary>
    /// Dispatches on the static cameraMode every FixedUpdate. Each branch reapplies its active
    /// states, so a mode change takes effect on the next physics step.
    /// </summary>
    private bool UpdateCameraModeSelect() {
        switch (HUDScript.cameraMode) {
            case CameraMode.Main:
            this.ChangeCameraModeMain();
            break;
            case CameraMode.Failed:
            this.ChangeCameraModeFailed();
            break;
            case CameraMode.Replay:
            this.ChangeCameraModeReplay();
            break;
            case CameraMode.Missile:
            this.ChangeCameraModeMissile();
            break;
            default:
            Debug.LogError("CameraMode is wrong.");
            break;
        }
        return true;
    }

    private bool ChangeCameraModeMain() {
        if (!playerCameraTransform.gameObject.activeSelf) {
            playerCameraTransform.gameObject.SetActive(true);
        }
        if (!radarCameraTransform.gameObject.activeSelf) {
            radarCameraTransform.gameObject.SetActive(true);
        }
        if (!longRadarCameraTransform.gameObject.activeSelf) {
            longRadarCameraTransform.gameObject.SetActive(true);
        }
        if (missileCameraTransform.gameObject.activeSelf) {
            missileCameraTransform.gameObject.SetActive(false);
        }

        return true;
    }

    /// <summary>
    /// Hides the player and radar cameras and parks the missile camera at a fixed world offset,
    /// looking back at the HUD root. (up × 0.2 + right) × 300 gives (300, 60, 0) times FieldScale
    /// from this.transform.
    /// </summary>
    private bool ChangeCameraModeFailed() {
        if (playerCameraTransform.gameObject.activeSelf) {
            playerCameraTransform.gameObject.SetActive(false);
        }
        if (radarCameraTransform.gameObject.activeSelf) {
            radarCameraTransform.gameObject.SetActive(false);
        }
        if (longRadarCameraTransform.gameObject.activeSelf) {
            longRadarCameraTransform.gameObject.SetActive(false);
        }
        if (!missileCameraTransform.gameObject.activeSelf) {
            missileCameraTransform.gameObject.SetActive(true);
        }

        missileCameraTransform.position = this.transform.position + (Vector3.up * 0.2f + Vector3.right) * 300f * FieldScale;
        missileCameraTransform.LookAt(this.transform.position);
        return true;
    }

    /// <summary>
    /// Disables all four cameras held here.
    /// </summary>
    private bool ChangeCameraModeReplay() {
        if (playerCameraTransform.gameObject.activeSelf) {
            playerCameraTransform.gameObject.SetActive(false);
        }
        if (radarCameraTransform.gameObject.activeSelf) {
            radarCameraTransform.gameObject.SetActive(false);
        }
        if (longRadarCameraTransform.gameObject.activeSelf) {
            longRadarCameraTransform.gameObject.SetActive(false);
        }
        if (missileCameraTransform.gameObject.activeSelf) {
            missileCameraTransform.gameObject.SetActive(false);
        }

        return true;
    }

    /// <summary>
    /// The missile camera is switched on before the null check, so with no current missile it keeps
    /// its last pose. Otherwise it moves halfway to its goal every step. The goal is 50 ×
    /// FieldScale away from the missile, along the target-to-missile line (or along -forward
    /// without a target), raised on the up axis.
    /// </summary>
    private bool ChangeCameraModeMissile() {
        if (playerCameraTransform.gameObject.activeSelf) {
            playerCameraTransform.gameObject.SetActive(false);
        }
        if (radarCameraTransform.gameObject.activeSelf) {
            radarCameraTransform.gameObject.SetActive(false);
        }
        if (longRadarCameraTransform.gameObject.activeSelf) {
            longRadarCameraTransform.gameObject.SetActive(false);
        }
        if (!missileCameraTransform.gameObject.activeSelf) {
            missileCameraTransform.gameObject.SetActive(true);
        }
        if (this.fcs.currentMissile == null) {
            return false;
        }

        var missileTransform = this.fcs.currentMissile.transform;
        GameObject target = missileTransform.GetComponent<WeaponObject>().target;
        if (target) {
            missileCameraTransform.position = Vector3.Lerp(
                missileCameraTransform.position,
                missileTransform.position + ((missileTransform.position - target.transform.position).normalized + Vector3.up * FieldScale) * 50f * FieldScale,
                0.5f);
            missileCameraTransform.LookAt(target.transform.position);
        }
        else {
            missileCameraTransform.position = Vector3.Lerp(
                missileCameraTransform.position,
                missileTransform.position + (-missileTransform.forward + missileTransform.up * FieldScale) * 50f * FieldScale,
                0.5f);
            missileCameraTransform.LookAt(missileTransform.position);
        }

        return true;
    }

    /// <summary>
    /// Sets the Player layer bit in the culling mask for third-person view so the aircraft renders,
    /// and clears it for cockpit view.
    /// </summary>
    private bool UpdateViewMode() {
        if (Common.MyAccount.viewMode == SaveData.Account.ViewMode.ThirdPersonView) {
            playerCameraTransform.GetComponent<Camera>().cullingMask |= 1 << LayerMask.NameToLayer("Player");
        }
        else if (Common.MyAccount.viewMode == SaveData.Account.ViewMode.CockpitView) {
            playerCameraTransform.GetComponent<Camera>().cullingMask &= ~(1 << LayerMask.NameToLayer("Player"));
        }
        else {
            Debug.LogWarning("viewMode is wrong.");
        }

        return true;
    }

    /// <summary>
    /// Draws a line from 2 units ahead of the primary target's nose to a lead point along its
    /// velocity. The lead distance is range/10 clamped to 10..200: 200 at a range of 3000, and 50
    /// at 500. It returns early unless the HUD mode is All, the target is moving and the HUD camera
    /// is active.
    /// </summary>
    private void UpdateTargetVector() {
        if (this.controller.hudMode != HUDModeEnum.ALL) {
            return;
        }
        if (this.airObject.targets[0] == null) {
            return;
        }
        if (hudCameraTransform == null) {
            return;
        }
        var targetVelocity = Common.GetWorldVelocity(this.airObject.targets[0].transform);
        if (!hudCameraTransform.gameObject.activeInHierarchy) {
            return;
        }
        if (targetVelocity == Vector3.zero) {
            return;
        }
        var range = Vector3.Distance(playerCameraTransform.position, this.airObject.targets[0].transform.position);
        var targetPosNow = Camera.main.WorldToScreenPoint(this.airObject.targets[0].transform.position + (this.airObject.targets[0].transform.forward) * 2f);
        var targetPosFuture = Camera.main.WorldToScreenPoint(this.airObject.targets[0].transform.position + (targetVelocity.normalized) * Mathf.Clamp(range / 10f, 10, 200));
        // z > 0 means the target is in front of Camera.main. Screen Y is flipped because GUI space
        // counts from the top.
        if (targetPosNow.z > 0) {
            FastGraphics.DrawLine2D(new Vector2(targetPosNow.x, Screen.height - targetPosNow.y),
                                                new Vector2(targetPosFuture.x, Screen.height - targetPosFuture.y),
                                                2, HUDColor * 0.5f, hudCameraTransform.GetComponent<Camera>(), HUDLayerID);
        }
    }

    /// <summary>
    /// Scrolls the ADI texture vertically by pitch; an eulerAngles.x of 10 gives 0.35 - 10/180 ≈
    /// 0.294. The plane rolls with the aircraft's Z angle. Outside All mode it is tinted clear
    /// rather than disabled.
    /// </summary>
    private void UpdateADI() {
        if (this.controller.hudMode == HUDModeEnum.ALL) {
            this.hudADIPlane.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", Vector2.up * (0.35f - player.transform.eulerAngles.x / 180f));
            if (Common.MyAccount.viewMode == SaveData.Account.ViewMode.ThirdPersonView) {
                // Third-person view adds the camera preset offset. Cockpit view instead subtracts
                // the camera's default Z from the piece's local Z.
                hudADITransform.localPosition = this.hudADIDefaultPos + playerCameraErrorPos;
            }
            else if (Common.MyAccount.viewMode == SaveData.Account.ViewMode.CockpitView) {
                hudADITransform.localPosition = this.hudADIDefaultPos - Vector3.forward * playerCameraDefaultPos.z;
            }
            hudADITransform.localEulerAngles = new Vector3(0, 180, player.transform.localEulerAngles.z);
            this.hudADIPlane.GetComponent<Renderer>().material.SetColor("_TintColor", HUDColor * 0.6f);
        }
        else {
            this.hudADIPlane.GetComponent<Renderer>().material.SetColor("_TintColor", Color.clear);
        }
    }

    /// <summary>
    /// Scrolls the compass horizontally by heading. A yaw of 90 degrees gives an X offset of 0.31 +
    /// 0.25 = 0.56.
    /// </summary>
    private void UpdateCompass() {
        if (this.controller.hudMode == HUDModeEnum.ALL) {
            this.hudCompassPlane.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", -Vector2.right * (-0.31f - player.transform.eulerAngles.y / 360f));
            if (Common.MyAccount.viewMode == SaveData.Account.ViewMode.ThirdPersonView) {
                hudCompassTransform.localPosition = this.hudCompassDefaultPos + playerCameraErrorPos;
            }
            else if (Common.MyAccount.viewMode == SaveData.Account.ViewMode.CockpitView) {
                hudCompassTransform.localPosition = this.hudCompassDefaultPos - Vector3.forward * playerCameraDefaultPos.z;
            }
            this.hudCompassPlane.GetComponent<Renderer>().material.SetColor("_TintColor", HUDColor * 0.6f);
        }
        else {
            this.hudCompassPlane.GetComponent<Renderer>().material.SetColor("_TintColor", Color.clear);
        }
    }

    /// <summary>
    /// Places the side gauge the same way as the ADI and compass, and tints it together with the
    /// two range markers that hang under it.
    /// </summary>
    private void UpdateSideGauge() {
        if (this.controller.hudMode == HUDModeEnum.ALL) {
            if (Common.MyAccount.viewMode == SaveData.Account.ViewMode.ThirdPersonView) {
                hudSideTransform.localPosition = this.hudSideDefaultPos + playerCameraErrorPos;
            }
            else if (Common.MyAccount.viewMode == SaveData.Account.ViewMode.CockpitView) {
                hudSideTransform.localPosition = this.hudSideDefaultPos - Vector3.forward * playerCameraDefaultPos.z;
            }
            this.hudSidePlane.GetComponent<Renderer>().material.SetColor("_TintColor", HUDColor * 0.6f);
            this.hudRangeWeaponPlane.GetComponent<Renderer>().material.SetColor("_TintColor", HUDColor * 0.6f);
            this.hudRangeTargetPlane.GetComponent<Renderer>().material.SetColor("_TintColor", HUDColor * 0.6f);
        }
        else {
            this.hudSidePlane.GetComponent<Renderer>().material.SetColor("_TintColor", Color.clear);
            this.hudRangeWeaponPlane.GetComponent<Renderer>().material.SetColor("_TintColor", Color.clear);
            this.hudRangeTargetPlane.GetComponent<Renderer>().material.SetColor("_TintColor", Color.clear);
        }
    }

    /// <summary>
    /// Places the velocity marker 500 × FieldScale along the flight path, raised to camera height
    /// and turned to face the camera. In cockpit view it also shifts back along the aircraft's
    /// forward axis by the camera's total Z. At zero velocity it uses the nose direction with no
    /// cockpit shift. Only Non mode hides it.
    /// </summary>
    private void UpdateVelocityVector() {
        if (this.controller.hudMode == HUDModeEnum.NON) {
            this.hudVelocityVectorPlane.GetComponent<Renderer>().material.SetColor("_TintColor", Color.clear);
        }
        else {
            if (airPlane.GetComponent<Rigidbody>().velocity != Vector3.zero) {
                if (Common.MyAccount.viewMode == SaveData.Account.ViewMode.ThirdPersonView) {
                    hudVelocityVectorTransform.position = player.transform.position + player.GetComponent<Rigidbody>().velocity.normalized * 500f * FieldScale + player.transform.up * playerCameraDefaultPos.y;
                }
                else if (Common.MyAccount.viewMode == SaveData.Account.ViewMode.CockpitView) {
                    hudVelocityVectorTransform.position = player.transform.position + player.GetComponent<Rigidbody>().velocity.normalized * 500f * FieldScale + player.transform.up * playerCameraDefaultPos.y - player.transform.forward * (playerCameraDefaultPos.z + playerCameraErrorPos.z);
                }
            }
            else {
                hudVelocityVectorTransform.position = player.transform.position + player.transform.forward.normalized * 500f * FieldScale + player.transform.up * playerCameraDefaultPos.y;
            }

            hudVelocityVectorTransform.transform.LookAt(playerCameraTransform.position, player.transform.up);
            this.hudVelocityVectorPlane.GetComponent<Renderer>().material.SetColor("_TintColor", HUDColor * 0.6f);
        }
    }

    /// <summary>
    /// Raises the side-gauge markers in proportion to distance. The weapon marker uses the selected
    /// weapon's lock range for the target's unit type, and the target marker uses the distance to
    /// the primary target; both are capped at 10000. With no target, both return to their defaults.
    /// </summary>
    private void UpdateRangeWeapon() {
        float maxAirToAirLockOnRange = 0;
        float rangeInnerFox = 0;
        var targetDynamicObject = null as DynamicObject;
        if (this.airObject.targets[0] == null) {
            hudRangeWeaponTransform.localPosition = hudRangeWeaponDefaultPos;
            hudRangeWeaponTransform.LookAt(playerCameraTransform.position, player.transform.up);
            hudRangeTargetTransform.localPosition = hudRangeTargetDefaultPos;
            hudRangeTargetTransform.LookAt(playerCameraTransform.position, player.transform.up);
        }
        else {
            targetDynamicObject = this.airObject.targets[0].GetComponent<DynamicObject>();
            rangeInnerFox = Vector3.Distance(this.transform.position, targetDynamicObject.transform.position) / FieldScale;

            GameObject selectedWeapon = null;
            // Takes the last non-null instance on the selected pylon. With none, the lock range
            // stays 0 and the weapon marker stays at its default.
            for (int i = 0; i < fcs.weapon[controller.selectPylon].usingWeaponInst.Length; ++i) {
                if (fcs.weapon[controller.selectPylon].usingWeaponInst[i]) {
                    selectedWeapon = fcs.weapon[controller.selectPylon].usingWeaponInst[i];
                }
            }
            if (selectedWeapon != null) {
                // Targets of unit type WEAPON use the air lock range.
                if (targetDynamicObject.unitType == Common.UnitTypeEnum.AIR) {
                    maxAirToAirLockOnRange = selectedWeapon.GetComponent<WeaponObject>().LockonRangeAir;//Air
                }
                if (targetDynamicObject.unitType == Common.UnitTypeEnum.GROUND) {
                    maxAirToAirLockOnRange = selectedWeapon.GetComponent<WeaponObject>().LockonRangeGround;//Ground
                }
                if (targetDynamicObject.unitType == Common.UnitTypeEnum.SEA) {
                    maxAirToAirLockOnRange = selectedWeapon.GetComponent<WeaponObject>().LockonRangeSea;//Sea
                }
                if (targetDynamicObject.unitType == Common.UnitTypeEnum.WEAPON) {
                    maxAirToAirLockOnRange = selectedWeapon.GetComponent<WeaponObject>().LockonRangeAir;//Air
                }
            }

            if (maxAirToAirLockOnRange > 10000) {
                maxAirToAirLockOnRange = 10000;
            }
            // Distances are divided by FieldScale first, so the cap applies in unscaled units. A
            // lock range of 5000 lifts the marker 0.5 × 2.7 = 1.35, and a target 12000 away pins
            // it at 2.7.
            if (rangeInnerFox > 10000) {
                rangeInnerFox = 10000;
            }
            hudRangeWeaponTransform.localPosition = hudRangeWeaponDefaultPos + Vector3.up * maxAirToAirLockOnRange / 10000f * rangeMetarLength;
            hudRangeWeaponTransform.LookAt(playerCameraTransform.position, player.transform.up);
            hudRangeTargetTransform.localPosition = hudRangeTargetDefaultPos + Vector3.up * rangeInnerFox / 10000f * rangeMetarLength;
            hudRangeTargetTransform.LookAt(playerCameraTransform.position, player.transform.up);
        }
    }

    /// <summary>
    /// Smooths the inputs, takes spherePolar from one of three sources, then places the camera.
    /// Pitch and yaw use FieldScale as the Lerp weight. The throttle term moves 3% per step toward
    /// 0.3 × throttle + 0.3 + speed/200 × 3, with speed as velocity × MPStoKPH. At full throttle
    /// and a speed of 400 it aims at 6.6, which stretches the distance 2.32 times.
    /// </summary>
    private void UpdateCamera() {
        CamPitchFactor = Mathf.Lerp(CamPitchFactor, controller.inputCamPitch, FieldScale);
        CamYawFactor = Mathf.Lerp(CamYawFactor, controller.inputCamYaw, FieldScale);
        throttleFactor = Mathf.Lerp(throttleFactor, controller.inputThrottle * 0.3f + 0.3f + airPlane.GetComponent<Rigidbody>().velocity.magnitude * MPStoKPH / 200 * 3f, 0.03f);

        // Target chase runs when chase is on in live play (or in replays that use the campaign
        // log), or when instant chase is on during replay. spherePolar slews 5% per step toward
        // the direction from the target to the camera.
        if (controller.viewModeTargetChase && (ReplayManager.CameraChaseUseCampaignLog || !replayManager.IsPlaying) || replayManager.IsPlaying && controller.instantViewModeTargetChase) {
            if (this.airObject.targets[0] != null) {
                this.cameraResetMargine = true;
                this.spherePolar = Vector3.Slerp(this.spherePolar, -(airObject.targets[0].transform.position - playerCameraTransform.position).normalized, 0.05f);
            }
        }
        else if (cameraResetMargine) {
            this.spherePolar = Vector3.Slerp(this.spherePolar, -this.player.transform.forward, 0.2f);
            if (Vector3.Angle(this.spherePolar, -player.transform.forward) < 2)
                cameraResetMargine = false;
        }
        else {
            // Slerp between nearly opposite vectors has no clear path, and the ±0.01 right nudge
            // picks the side. A yaw of 0.5 gives a sideways view. Pitch is scaled by 0.99, so the
            // view stops just short of straight up or down.
            if (CamYawFactor > 0) {
                this.spherePolar = Vector3.Slerp(-player.transform.forward, player.transform.forward + player.transform.right * 0.01f, CamYawFactor);
            }
            else {
                this.spherePolar = Vector3.Slerp(-player.transform.forward, player.transform.forward - player.transform.right * 0.01f, -CamYawFactor);
            }
            if (CamPitchFactor > 0) {
                this.spherePolar = Vector3.Slerp(this.spherePolar, player.transform.up, CamPitchFactor * 0.99f);
            }
            else {
                this.spherePolar = Vector3.Slerp(this.spherePolar, -player.transform.up, -CamPitchFactor * 0.99f);
            }
        }
        // Third-person view puts the camera at height y and distance z along spherePolar, looking
        // 4 × FieldScale ahead. Cockpit view keeps the eye at the default height over the HUD root
        // and aims along spherePolar, so free look turns the view without moving the eye.
        if (this.controller.controllerMode == PlayerController.ControllerModeEnum.DEFAULT) {//通常フライト
            if (Common.MyAccount.viewMode == SaveData.Account.ViewMode.ThirdPersonView) {
                //三人称視点
                playerCameraTransform.position = player.transform.position + player.transform.up * (playerCameraDefaultPos.y + playerCameraErrorPos.y) - this.spherePolar * (playerCameraDefaultPos.z + playerCameraErrorPos.z) * (1 + 0.2f * throttleFactor);
                playerCameraTransform.LookAt(player.transform.position + player.transform.up * (playerCameraDefaultPos.y + playerCameraErrorPos.y) + this.transform.forward * 4.0f * FieldScale, player.transform.up);
            }
            else if (Common.MyAccount.viewMode == SaveData.Account.ViewMode.CockpitView) {
                playerCameraTransform.position = this.transform.position + player.transform.up * playerCameraDefaultPos.y;
                playerCameraTransform.LookAt(this.transform.position + player.transform.up * (playerCameraDefaultPos.y + playerCameraErrorPos.y) + this.spherePolar * (playerCameraDefaultPos.z + playerCameraErrorPos.z) * (1 + 0.2f * throttleFactor), this.transform.up);
            }
        }
        else if (Vector3.Angle(player.transform.forward, playerCameraTransform.forward) > -1f) {//ハイパーフライト
            playerCameraTransform.LookAt(Vector3.Lerp(playerCameraTransform.position + playerCameraTransform.forward * 100,
                player.transform.position + player.transform.up * playerCameraDefaultPos.y,
                0.7f * Mathf.Clamp01(Vector3.Angle(player.transform.forward, playerCameraTransform.forward) / 10)),
                Vector3.Lerp(playerCameraTransform.transform.up, Vector3.up, 0.2f));
        }
    }

    /// <summary>
    /// Enables one radar camera or none. Both are off in PV mode or in Non HUD mode; otherwise
    /// RadarModeLongRange picks one. The chosen camera's pose is updated even while it is disabled.
    /// </summary>
    private void UpdateRadar() {
        if (IsPVMode || controller.hudMode == Common.HUDModeEnum.NON) {
            radarCameraTransform.GetComponent<Camera>().enabled = false;
            longRadarCameraTransform.GetComponent<Camera>().enabled = false;
        } else if (Common.RadarModeLongRange) {
            radarCameraTransform.GetComponent<Camera>().enabled = false;
            longRadarCameraTransform.GetComponent<Camera>().enabled = true;
        } else {
            radarCameraTransform.GetComponent<Camera>().enabled = true;
            longRadarCameraTransform.GetComponent<Camera>().enabled = false;
        }

        if (Common.RadarModeLongRange) {
            UpdateLongRangeRadar();
        } else {
            UpdateShortRangeRadar();
        }
    }

    /// <summary>
    /// Hovers the camera radarheight above the player, looking down with the aircraft's forward as
    /// screen-up, so the map turns with heading. The X and width terms are pixels for a 1080-tall
    /// screen, scaled by height and divided by width. This keeps the inset's pixel width tied to
    /// screen height across aspect ratios.
    /// </summary>
    private void UpdateShortRangeRadar() {
        radarCameraTransform.position = player.transform.position + Vector3.up * radarheight * FieldScale;
        radarCameraTransform.LookAt(player.transform.position, player.transform.forward);
        radarCameraTransform.GetComponent<Camera>().orthographicSize = Common.RadarRange * FieldScale;
        radarCameraTransform.GetComponent<Camera>().rect = new Rect(
            (17f * Screen.height) / (1080f * Screen.width),
            0.015740741f,
            (347f * Screen.height) / (1080f * Screen.width),
            0.3212963f);
    }

    /// <summary>
    /// Centres the long radar on the player but clamps it inside the mission area, shrunk by the
    /// radar range. With FieldScale 1, an area X scale of 20000 and a LongRadarRange of 8000, the
    /// limit is 10000 - 3000 = 7000. A player at local X 9000 then holds the camera at 7000. A
    /// limit of 0 or less centres that axis at 0.
    /// </summary>
    private void UpdateLongRangeRadar() {
        if (missionArea == null) {
            if (GameObject.Find("MissionArea")) {
                missionArea = GameObject.Find("MissionArea").transform;
            } else {
                Debug.LogWarning("MissionArea isn't here!");
            }
        }
        Vector3 radarCameraWorldPos = player.transform.position + Vector3.up * radarheight * FieldScale;
        Vector3 radarCameraWorldPosLookPoint = player.transform.position;
        if (missionArea) {
            // InverseTransformPoint divides out the area's scale, and multiplying by localScale
            // brings the offsets back to world units so they compare with the world-unit limits.
            var radarCameraLocalPosInMissionAreaSpace = missionArea.InverseTransformPoint(this.transform.position);//スケール伸縮を反映させた座標
            radarCameraLocalPosInMissionAreaSpace = new Vector3(radarCameraLocalPosInMissionAreaSpace.x * missionArea.localScale.x,
                                              radarCameraLocalPosInMissionAreaSpace.y * missionArea.localScale.y,
                                              radarCameraLocalPosInMissionAreaSpace.z * missionArea.localScale.z);//スケール伸縮で正規化(Unit)されていた値を戻す。

            //X
            if (missionArea.localScale.x * 0.5f + (5000 - Common.LongRadarRange) * FieldScale > 0) {
                if (radarCameraLocalPosInMissionAreaSpace.x > missionArea.localScale.x * 0.5f + (5000 - Common.LongRadarRange) * FieldScale) {
                    radarCameraWorldPos = new Vector3(missionArea.localScale.x * 0.5f + (5000 - Common.LongRadarRange) * FieldScale, radarCameraWorldPos.y, radarCameraWorldPos.z);
                    radarCameraWorldPosLookPoint = new Vector3(radarCameraWorldPos.x,
                                                                                                   radarCameraWorldPos.y - radarheight * FieldScale,
                                                                                                   radarCameraWorldPos.z);
                }
                if (radarCameraLocalPosInMissionAreaSpace.x < -(missionArea.localScale.x * 0.5f + (5000 - Common.LongRadarRange) * FieldScale)) {
                    radarCameraWorldPos = new Vector3(-(missionArea.localScale.x * 0.5f + (5000 - Common.LongRadarRange) * FieldScale), radarCameraWorldPos.y, radarCameraWorldPos.z);
                    radarCameraWorldPosLookPoint = new Vector3(radarCameraWorldPos.x,
                                                                                                   radarCameraWorldPos.y - radarheight * FieldScale,
                                                                                                   radarCameraWorldPos.z);
                }
            } else {
                radarCameraWorldPos = new Vector3(0, radarCameraWorldPos.y, radarCameraWorldPos.z);
                radarCameraWorldPosLookPoint = new Vector3(radarCameraWorldPos.x,
                                                                                               radarCameraWorldPos.y - radarheight * FieldScale,
                                                                                               radarCameraWorldPos.z);
            }
            //Z
            if (missionArea.localScale.z * 0.5f + (5000 - Common.LongRadarRange) * FieldScale > 0) {
                if (radarCameraLocalPosInMissionAreaSpace.z > missionArea.localScale.z * 0.5f + (5000 - Common.LongRadarRange) * FieldScale) {
                    radarCameraWorldPos = new Vector3(radarCameraWorldPos.x, radarCameraWorldPos.y, missionArea.localScale.z * 0.5f + (5000 - Common.LongRadarRange) * FieldScale);
                    radarCameraWorldPosLookPoint = new Vector3(radarCameraWorldPos.x,
                                                                                               radarCameraWorldPos.y - radarheight * FieldScale,
                                                                                               radarCameraWorldPos.z);
                }
                if (radarCameraLocalPosInMissionAreaSpace.z < -(missionArea.localScale.z * 0.5f + (5000 - Common.LongRadarRange) * FieldScale)) {
                    radarCameraWorldPos = new Vector3(radarCameraWorldPos.x, radarCameraWorldPos.y, -(missionArea.localScale.z * 0.5f + (5000 - Common.LongRadarRange) * FieldScale));
                    radarCameraWorldPosLookPoint = new Vector3(radarCameraWorldPos.x,
                                                                                           radarCameraWorldPos.y - radarheight * FieldScale,
                                                                                           radarCameraWorldPos.z);
                }
            } else {
                radarCameraWorldPos = new Vector3(radarCameraWorldPos.x, radarCameraWorldPos.y, 0);
                radarCameraWorldPosLookPoint = new Vector3(radarCameraWorldPos.x,
                                                                                               radarCameraWorldPos.y - radarheight * FieldScale,
                                                                                               radarCameraWorldPos.z);
            }
        }
        longRadarCameraTransform.transform.position = radarCameraWorldPos;
        // Vector3.forward as the up hint keeps world forward at the top of the long radar view,
        // whatever the heading.
        longRadarCameraTransform.transform.LookAt(radarCameraWorldPosLookPoint, Vector3.forward);
        longRadarCameraTransform.GetComponent<Camera>().rect = new Rect(
            (17f * Screen.height) / (1080f * Screen.width),
            0.015740741f,
            (500f * Screen.height) / (1080f * Screen.width),
            0.46296296f);
        longRadarCameraTransform.GetComponent<Camera>().orthographicSize = Common.LongRadarRange * FieldScale;
    }

    /// <summary>
    /// Draws targetCursor, rotated about the screen centre toward the primary target, when the
    /// target is more than 30 degrees off the camera axis. The target is projected onto the
    /// camera's X-Y plane, and its angle from up takes its sign from X; a target straight right
    /// gives 90. The GUI matrix is rotated by that angle for the draw and then restored.
    /// </summary>
    private void UpdateTargetCursor()
    {
        var cam = playerCameraTransform;
        var targetPos = Vector2.zero;
        {
            targetPos.Set(Screen.width * 0.5f, Screen.height * 0.5f);
        }
        if (this.airObject.targets[0] == null) {
            return;
        }
        if (this.airObject.targets[0].GetComponent<DynamicObject>().hp <= 0) {
            return;
        }
        var target = this.airObject.targets[0].transform;
        if (Vector3.Angle(target.position - cam.position, cam.forward) > 30) {
            var pos = cam.InverseTransformPoint(target.position).normalized;
            pos.z = 0;
            var angle = 0f;
            if (pos.x < 0) {
                angle = -Vector3.Angle(pos, Vector3.up);
            }
            else {
                angle = Vector3.Angle(pos, Vector3.up);
            }
            GUI.color = Common.TargetCursorColor - Color.black * 0.4f;
            GUIUtility.RotateAroundPivot(angle, targetPos);
            GUI.Label(RectCenter(-50, -500, 90f, 90f), this.targetCursor);
            GUIUtility.RotateAroundPivot(-angle, targetPos);
        }
    }

    /// <summary>
    /// Checks flight achievements every frame outside replay, using the same altitude formula as
    /// the OnGUI altimeter. StallRecovery fires on the frame IsStall flips from true to false below
    /// 200, if the airframe is not destroyed. isStallOld must be stored after that test to keep the
    /// edge.
    /// </summary>
    private void UpdateHUDAchievements() {
        if (replayManager.IsPlaying) {
            return;
        }

        var achieveName = string.Empty;
        //10000m SKY
        var flightAlt = 10000f;
        var playerAlt = ((this.player.transform.position.y + Common.AltitudeOffSet) * Common.AltitudeScale) / FieldScale;
        achieveName = "10000mSky";//10000m SKY
        if (playerAlt >= flightAlt) {
            achievementManager.UnlockAchievement(achieveName);
        }
        //StallRecovery
        achieveName = "StallRecovery";//StallRecovery
        if (playerAlt < 200 && !airPlane.IsStall && isStallOld != airPlane.IsStall && airPlane.GetComponent<DynamicObject>() != null && !airPlane.GetComponent<DynamicObject>().IsDestroyed) {
            achievementManager.UnlockAchievement(achieveName);
        }
        isStallOld = airPlane.IsStall;
        //Mach 1
        achieveName = "OverMACH1";//MACH1
        var machSpeed = 1f;
        if (airPlane.Speed > Common.MACHTokmhAltitude(machSpeed, playerAlt)) {
            achievementManager.UnlockAchievement(achieveName);
        }
        //Mach 2
        achieveName = "OverMACH2_10SEC";//MACH2 10SEC
        // Mach 2 must be held. Time accumulates while above it and resets to 0 on any drop, so a
        // dip at 9 seconds restarts the count.
        machSpeed = 2f;
        if (airPlane.Speed > Common.MACHTokmhAltitude(machSpeed, playerAlt)) {//超音速巡航MACH2中
            superCruiseTime += Time.deltaTime;
        }
        else {
            superCruiseTime = 0;//超音速巡航外で0セット
        }
        if (superCruiseTime > 10.0f) {//10秒以上で解除
            achievementManager.UnlockAchievement(achieveName);
        }
    }

    #endregion HUD Functions

    /// <summary>
    /// While missionMode is Pause, reapplies the saved settings and calls FixedUpdate directly on
    /// every GUI event, so settings changed during the pause reach the HUD. Drawing then stops for
    /// PV mode, replay, Non HUD mode or event scenes and layers. The rest of the overlay draws only
    /// in Main camera mode.
    /// </summary>
    private void OnGUI() {
        if (ScriptFunction.missionMode == MissionMode.Pause) {
            this.InitializeAccountStatusBySavedData();
            this.FixedUpdate();
        }

        if (IsPVMode) {
            return;
        }
        if (cameraMode == CameraMode.Replay) {
            return;
        }
        if (controller.hudMode == HUDModeEnum.NON) {
            return;
        }
        // Returns whenever EventSceneMode is on or the HUD is on EventLayerID. The third clause is
        // already covered by the first two.
        if (EventSceneMode || this.gameObject.layer == EventLayerID || (EventSceneMode && this.gameObject.layer == EventLayerID)) {
            return;
        }

        GUI.color = HUDColor;
        GUI.skin = skinHUD;
        // Font size scales with screen height: 35 px at 1080 becomes 23 px at 720.
        GUI.skin.label.fontSize = (int)(35f * (Screen.height / 1080f));
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        GUI.skin.label.fontStyle = FontStyle.Bold;

        if (cameraMode == CameraMode.Main) {
            string sp = string.Empty;
            string al = string.Empty;
            // Meter shows Speed as is and altitude in metres. MileFoot scales speed by 0.54 and
            // altitude by 3.2808 feet per metre. Any other unit setting leaves both strings empty.
            if (Common.MyAccount.systemOfUnits == SaveData.Account.SystemOfUnits.Meter) {
                sp = string.Empty + (int)(this.airPlane.Speed);
                al = string.Empty + (int)(((player.transform.position.y + Common.AltitudeOffSet) * Common.AltitudeScale) / FieldScale);
            }
            if (Common.MyAccount.systemOfUnits == SaveData.Account.SystemOfUnits.MileFoot) {
                sp = string.Empty + (int)(this.airPlane.Speed * 0.54);
                al = string.Empty + (int)(((player.transform.position.y + Common.AltitudeOffSet) * 3.2808f * Common.AltitudeScale) / FieldScale);
            }

            GUI.Label(RectCenter(hudSpeedMeterPoint.x, hudSpeedMeterPoint.y - 75f, 100f, 50f), Strings.T("SPD"));
            GUI.Label(RectCenter(hudSpeedMeterPoint.x, hudSpeedMeterPoint.y - 25f, 100f, 50f), string.Empty + sp);
            GUI.Label(RectCenter(hudAltMeterPoint.x, hudAltMeterPoint.y - 75f, 140f, 50f), Strings.T("ALT"));
            GUI.Label(RectCenter(hudAltMeterPoint.x, hudAltMeterPoint.y - 25f, 140f, 50f), string.Empty + al);

            GUI.color = HUDColor;
            this.UpdateTargetCursor();
            this.UpdateWeaponIcon();
            this.UpdateHUDIcon();
            this.UpdateReticle();
        }
    }

    /// <summary>
    /// Draws the mission clock, the score panel, the damage icon and percentage, and the gun and
    /// flare status, then hands off to the pylon list and the selected-weapon icons.
    /// </summary>
    void UpdateWeaponIcon() {
        GUI.skin = skinWeapon;
        GUI.color = HUDColor;
        GUI.skin.label.alignment = TextAnchor.MiddleLeft;
        GUI.skin.label.fontSize = (int)(74f * (Screen.height / 1080f));
        TimeSpan ts = new TimeSpan();

        // Shows time left (TimeUp - clearTime) unless progress mode is on, which shows elapsed
        // clearTime. 3725 seconds prints 01:02:05, and 125 prints 02:05.
        if (!ScriptFunction.IsTimeModeProgress) {
            ts = new TimeSpan(0, 0, (int)(ScriptFunction.TimeUp - ScriptFunction.clearTime));
        } else {
            ts = new TimeSpan(0, 0, (int)(ScriptFunction.clearTime));
        }
        if (ts.Hours != 0) {
            GUI.Label(RectLeftUp(10, 10, 500, 80), ts.Hours.ToString("D2") + ":" + ts.Minutes.ToString("D2") + ":" + ts.Seconds.ToString("D2"));
        }
        if (ts.Hours == 0) {
            GUI.Label(RectLeftUp(10, 10, 500, 80), ts.Minutes.ToString("D2") + ":" + ts.Seconds.ToString("D2"));
        }
        float yoffset = 0;
        // With the long radar, its taller inset moves the score block up by 150.
        if (Common.RadarModeLongRange) {
            yoffset = -150f;
        }
        GUI.skin.label.fontSize = (int)(30f * (Screen.height / 1080f));
        GUI.skin.label.alignment = TextAnchor.MiddleLeft;
        GUI.Label(RectLeftUp(12, 560 + yoffset, 150f, 40), Strings.T("SCORE"));
        GUI.Label(RectLeftUp(12, 600 + yoffset, 130f, 40), Strings.T("COST"));
        GUI.Label(RectLeftUp(12, 640 + yoffset, 150f, 40), Strings.T("TARGET"));
        GUI.skin.label.alignment = TextAnchor.MiddleRight;
        GUI.Label(RectLeftUp(40, 560 + yoffset, 230f, 40), ScriptFunction.score.ToString("D7"));
        GUI.Label(RectLeftUp(40, 600 + yoffset, 230f, 40), "-" + ScriptFunction.cost.ToString("D7"));
        GUI.Label(RectLeftUp(40, 640 + yoffset, 230f, 40), Common.objectList.targetList.Count.ToString("D3"));
        // hpBar measures damage taken, not health left. hp 30 of 100 gives 0.7, shown in the
        // seriously damaged colour as 70%; values below 0.4 keep the normal HUD colour.
        float hpBar = 0.0f;
        if (this.airObject.maxHp != 0) {
            hpBar = 1 - (this.airObject.hp / this.airObject.maxHp);
        }
        if (hpBar < 0.4) {
            GUI.color = HUDColor;
        } else if (hpBar < 0.7) {
            GUI.color = SlightlyDamagedGaugeColor;
        } else if (hpBar >= 0.7) {
            GUI.color = SeriouslyDamagedGaugeColor;
        }

        GUI.Label(RectRightDown(365, 300, 240, 240), this.airObject.hudDamageIcon);
        GUI.skin.label.fontSize = (int)(35f * (Screen.height / 1080f));
        GUI.Label(RectRightDown(310, 55, 100, 50), string.Empty + (int)(hpBar * 100) + Strings.T("%"));
        GUI.color = HUDColor;
        GUI.Label(RectRightDown(300, 400, 180, 40), Strings.T("GUN :"));

        GUI.Label(RectRightDown(120, 400, 100, 40), string.Empty + fcs.gunPyload);
        GUI.Label(RectRightDown(300, 360, 180, 40), Strings.T("FLARE :"));
        // Wait is drawn with the HUD colour's alpha reduced by 0.5.
        if (fcs.isReadyCounterMeasure) {
            GUI.Label(RectRightDown(120, 360, 100, 40), Strings.T("Ready"));
        } else {
            GUI.color = HUDColor - Color.black * 0.5f;
            GUI.Label(RectRightDown(120, 360, 100, 40), Strings.T("Wait"));
        }
        GUI.color = Common.HUDColor;

        this.UpdateDisplayWeapons();
        // The selected pylon's weapon ID decides which icons UpdateDisplayUsingWeapon draws; -1
        // draws none.
        var usingWeaponID = fcs.weapon[controller.selectPylon].usingWeaponID;
        this.UpdateDisplayUsingWeapon(usingWeaponID);

    }

    /// <summary>
    /// Lists the pylons from the last index to the first, one 40-unit row each. With four pylons,
    /// index 3 sits at 440 and index 0 at 560. Empty pylons, and loaded pylons with 0 remaining,
    /// show dashes. The selected pylon gets a box behind its row.
    /// </summary>
    bool UpdateDisplayWeapons() {
        for (int i = fcs.weapon.Length - 1; i >= 0; --i) {
            if (fcs.weapon[i].usingWeaponID != -1) {
                // The label is the unitName of the WeaponObject on the weaponData entry selected
                // by usingWeaponID.
                GUI.Label(RectRightDown(400, 400 + 40 * (fcs.weapon.Length - i), 280, 40), fcs.weapon[i].weaponData[fcs.weapon[i].usingWeaponID].name.GetComponent<WeaponObject>().unitName + " :");
                if (fcs.weapon[i].usingRemaining != 0) {
                    GUI.Label(RectRightDown(120, 400 + 40 * (fcs.weapon.Length - i), 100, 40), string.Empty + fcs.weapon[i].usingRemaining);
                } else {
                    GUI.Label(RectRightDown(120, 400 + 40 * (fcs.weapon.Length - i), 100, 40), "----");
                }
            } else {
                GUI.Label(RectRightDown(400, 400 + 40 * (fcs.weapon.Length - i), 280, 40), "-------- :");
                GUI.Label(RectRightDown(120, 400 + 40 * (fcs.weapon.Length - i), 100, 40), "----");
            }

            if (i == controller.selectPylon) {
                GUI.Box(RectRightDown(380, 400 + 40 * (fcs.weapon.Length - i), 360, 40), string.Empty);

            }
        }
        return true;
    }

    /// <summary>
    /// Draws one icon per pylon of the selected weapon, split by which side of the airframe the
    /// pylon sits on and sorted by distance from the HUD root, farthest first. It returns false
    /// with no weapon, no pylons or a missing icon. A side with more than four pylons logs an error
    /// on each pass and draws nothing.
    /// </summary>
    private bool UpdateDisplayUsingWeapon(int usingWeaponID) {
        if (usingWeaponID == -1) {
            return false;
        }

        if (fcs.weapon.Length <= 0) {
            return false;
        }

        Weapon selectWeapon = fcs.weapon[controller.selectPylon];
        WeaponData weaponData = selectWeapon.weaponData[usingWeaponID];
        GUI.color = Common.HUDColor;
        if (weaponData.name.GetComponent<WeaponObject>().hudWeaponIcon == null) {
            return false;
        }
        if (weaponData.name.GetComponent<WeaponObject>().hudWeaponRoadingIcon == null) {
            return false;
        }
        // Slot i holds pylonList[spotNumber[i]] for the first spotNumber.Length slots. The
        // remaining slots stay null and are filtered out below.
        GameObject[] pylonPos = new GameObject[MaxLockOnTarget];
        for (int i = 0; i < fcs.pylonList.Length; i++) {
            if (i < weaponData.spotNumber.Length) {
                pylonPos[i] = fcs.pylonList[weaponData.spotNumber[i]];
            }
        }
        GameObject[] missileLaunchPos;

//機体右
        {
            missileLaunchPos = pylonPos
            .Where(t => t != null)
            .Where(t => t.transform.localPosition.x > 0)
            .OrderByDescending((t) => {
                return Vector3.SqrMagnitude(t.transform.position - transform.position);
            }).ToArray();
            // x = 120 + 32 per icon minus 15 per icon on this side, which centres the group. The Y
            // nudge uses integer division: three pylons give (3+1)/2 = 2, so the icons step -10,
            // -5 and 0.
            for (int i = 0; i < missileLaunchPos.Length; i++) { 
                if (missileLaunchPos.Length > 4) {
                    Debug.LogError(Strings.T("機体の片側に1武装で4つより多いパイロンをつけることはできません"));
                }
                else {
                    for (int j = 0; j < weaponData.spotNumber.Length; j++) {
                        if (missileLaunchPos[i] == fcs.pylonList[weaponData.spotNumber[j]]) {
                            {
                                // While a pylon reloads, the loading icon is clipped to 0.85 - 0.7
                                // × counter. A counter of 0.5 leaves 0.5 of the texture, 125 tall,
                                // at y 175 instead of 300. Graphics.DrawTexture is drawn only on
                                // Repaint, so the check is needed. A finished reload draws the
                                // full loading icon.
                                var retioFuel = selectWeapon.usingPylonReloadTimeDownCounter[j];
                                if (retioFuel > 0) {
                                    if (Event.current.type == EventType.Repaint) {
                                        Graphics.DrawTexture(RectRightDown(120 + i * 32 - missileLaunchPos.Length * 15, 50 + 250f * (0.85f - retioFuel * 0.7f) + (i - (missileLaunchPos.Length + 1) / 2) * 5, 30, 250 * (0.85f - retioFuel * 0.7f)),
                                         weaponData.name.GetComponent<WeaponObject>().hudWeaponRoadingIcon,
                                         new Rect(0, 0, 1, (0.85f - retioFuel * 0.7f)), 0, 0, 0, 0, new Color(0.8f, 0.5f, 0f, Common.HUDColor.a) * 0.5f);
                                    }
                                } else {
                                    GUI.DrawTexture(RectRightDown(120 + i * 32 - missileLaunchPos.Length * 15, 300 + (i - (missileLaunchPos.Length + 1) / 2) * 5, 30, 250), weaponData.name.GetComponent<WeaponObject>().hudWeaponRoadingIcon);
                                }
                            }
                            break;
                        }
                    }
                    // The weapon icon is drawn over the loading layer for every pylon on this
                    // side.
                    GUI.DrawTexture(RectRightDown(120 + i * 32 - missileLaunchPos.Length * 15, 300 + (i - (missileLaunchPos.Length + 1) / 2) * 5, 30, 250), weaponData.name.GetComponent<WeaponObject>().hudWeaponIcon);
                }
            }
        }
//機体左
        {
            missileLaunchPos = pylonPos
            .Where(t => t != null)
            .Select(go => go.gameObject)
            .Where(t => t.transform.localPosition.x <= 0)
            .OrderByDescending((t) => {
                return Vector3.SqrMagnitude(t.transform.position - transform.position);
            }).ToArray();
            // Mirrors the right side: icons step leftward from 400 instead of rightward from 120.
            for (int n = 0; n < missileLaunchPos.Length; n++) {
                if (missileLaunchPos.Length > 4) {
                    Debug.LogError(Strings.T("機体の片側に1武装で" + 4 + "以上のパイロンをつけることはできません"));
                } else {
                    for (int j = 0; j < weaponData.spotNumber.Length; j++) {
                        if (missileLaunchPos[n] == fcs.pylonList[weaponData.spotNumber[j]]) {
                            {
                                var retioFuel = selectWeapon.usingPylonReloadTimeDownCounter[j];
                                if (retioFuel > 0) {
                                    if (Event.current.type == EventType.Repaint) {
                                        Graphics.DrawTexture(RectRightDown(400 - n * 32 + missileLaunchPos.Length * 15, 50 + 250f * (0.85f - retioFuel * 0.7f) + (n - (missileLaunchPos.Length + 1) / 2) * 5, 30, 250 * (0.85f - retioFuel * 0.7f)),
                                         weaponData.name.GetComponent<WeaponObject>().hudWeaponRoadingIcon,
                                         new Rect(0, 0, 1, (0.85f - retioFuel * 0.7f)), 0, 0, 0, 0, new Color(0.8f, 0.5f, 0f, Common.HUDColor.a) * 0.5f);
                                    }
                                } else {
                                    GUI.DrawTexture(RectRightDown(400 - n * 32 + missileLaunchPos.Length * 15, 300 + (n - (missileLaunchPos.Length + 1) / 2) * 5, 30, 250), weaponData.name.GetComponent<WeaponObject>().hudWeaponRoadingIcon);
                                }
                            }
                            break;
                        }
                    }
                    GUI.DrawTexture(RectRightDown(400 - n * 32 + missileLaunchPos.Length * 15, 300 + (n - (missileLaunchPos.Length + 1) / 2) * 5, 30, 250), weaponData.name.GetComponent<WeaponObject>().hudWeaponIcon);
                }
            }
        }


        return true;
    }

    /// <summary>
    /// Draws a marker for each live unit in objectList.unitList. It skips nulls, units flagged
    /// isUnLock, the player, units beyond MaxHUDIconRange unless they are important, and units
    /// behind the camera. Size and colour weight fade with distance. Labels mark targets, escorts
    /// and names, the primary target blinks with a distance readout, and lock state picks the icon.
    /// </summary>
    void UpdateHUDIcon() {
        float iconSize, distance;
        float colorMultiply = 1;
        float AirToGroundLockOnRange = 0;
        Vector3 hudPosition;
        Rect rect;
        Color containerColor = Color.clear;
        Texture icon = null;
        bool isLocked = false;
        WeaponObject weapon;
        Vector3 playerPosition = this.transform.position;
        GUI.skin = this.skinHUD;
        if (objectList == null) {
            return;
        }

        GUI.skin = this.skinHUD;

        foreach (DynamicObject dynamicObject in objectList.unitList) {
            if (dynamicObject == null) {
                continue;
            }
            if (dynamicObject.isUnLock) {
                continue;
            }
            if (dynamicObject.gameObject == player) {
                continue;
            }
            Transform transform = dynamicObject.transform;
            // Distance is in scaled world units; the range test and the readout divide it by
            // FieldScale.
            distance = Vector3.Distance(playerPosition, transform.position);
            if (distance > MaxHUDIconRange * FieldScale && !dynamicObject.isImportant)
                continue;
            if (dynamicObject.hp <= 0)
                continue;
            // The hudPos offset is rotated into world space by the unit's transform before
            // projecting; a negative z means the point is behind the camera.
            hudPosition = playerCameraTransform.GetComponent<Camera>().WorldToScreenPoint(transform.position + transform.TransformDirection(dynamicObject.hudPos));
            if (hudPosition.z < 0)
                continue;
            if (!dynamicObject.isImportant){
                // With a MaxHUDIconRange of 10000 and a unit 5000 away, the factor is 0.5 × 0.7 +
                // 0.3 = 0.65, giving a 65-pixel icon at 1080. Important units fade over 12000
                // instead, clamped to 0.3..1.
                colorMultiply = ((MaxHUDIconRange - distance / FieldScale) / MaxHUDIconRange) * 0.7f + 0.3f;
            }else{
                colorMultiply = Mathf.Clamp01((MaxHUDIconRange - distance / FieldScale) / 12000.0f) * 0.7f + 0.3f;
            }
            iconSize = this.hudIconSize * colorMultiply * Screen.height / 1080f;
            GUI.skin.label.fontSize = (int)(this.hudFontSize * (Screen.height / 1080f));
            isLocked = false;

            // Units carrying a WeaponObject are shown only when EnableAntiMissile is set and the
            // weapon is not sleeping. When no icon is assigned, they get HUDIconMissileInst.
            if (dynamicObject.GetComponent<WeaponObject>()) {
                if (!EnableAntiMissile) {
                    continue;
                }
                weapon = dynamicObject.GetComponent<WeaponObject>();
                if (weapon.IsSleeping) {
                    continue;
                }

                if (dynamicObject.hudIcon == null) {
                    dynamicObject.hudIcon = HUDIconMissileInst;
                }

                if (dynamicObject.unitTeam == UnitTeamEnum.FRIEND) {
                    containerColor = Common.WeaponFriendContainerColor;
                }
                else {
                    containerColor = Common.WeaponEnemyContainerColor;
                }
            } else {
                if (dynamicObject.unitTeam == UnitTeamEnum.ENEMY) {
                    if (dynamicObject.targetFlag) {
                        GUI.color = Common.TargetFontColor;
                        GUI.skin.label.alignment = TextAnchor.MiddleRight;
                        rect = new Rect(hudPosition.x - iconSize * 0.3f - GUI.skin.label.fontSize * 5,
                        Screen.height - hudPosition.y - iconSize * 0.3f - (GUI.skin.label.fontSize) + 5,
                        GUI.skin.label.fontSize * 5, GUI.skin.label.fontSize + 5);
                        GUI.Label(rect, Strings.T("TGT"));
                    }
                    containerColor = Common.EnemyContainerColor;
                }
                if (dynamicObject.unitTeam == UnitTeamEnum.THERDFORCE) {
                    containerColor = Common.TherdForceContainerColor;
                }
                if (dynamicObject.unitTeam == UnitTeamEnum.FRIEND) {
                    if (dynamicObject.targetFlag) {
                        GUI.color = Common.EscortFontColor;
                        GUI.skin.label.alignment = TextAnchor.MiddleRight;
                        rect = new Rect(hudPosition.x - iconSize * 0.3f - GUI.skin.label.fontSize * 5,
                        Screen.height - hudPosition.y - iconSize * 0.3f - (GUI.skin.label.fontSize) + 5,
                        GUI.skin.label.fontSize * 5, GUI.skin.label.fontSize + 5);
                        GUI.Label(rect, Strings.T("ECT"));
                    }
                    containerColor = Common.FriendContainerColor;
                }
                if (dynamicObject.unitTeam == UnitTeamEnum.NEUTRALITY) {
                    containerColor = Common.NeutralityContainerColor;
                }
            }
 
            // && binds before ||. A name is shown for any non-weapon unit that is not an enemy or
            // has isNameHUD, and always for the primary target.
            if ((dynamicObject.unitTeam != UnitTeamEnum.ENEMY || dynamicObject.isNameHUD) && dynamicObject.unitType != UnitTypeEnum.WEAPON || dynamicObject.gameObject == this.airObject.targets[0]) {
                GUI.color = containerColor;
                GUI.skin.label.alignment = TextAnchor.MiddleRight;
                rect = new Rect(hudPosition.x - iconSize * 0.3f - (GUI.skin.label.fontSize) * 7,
                    Screen.height - hudPosition.y + iconSize * 0.3f,
                    GUI.skin.label.fontSize * 7, GUI.skin.label.fontSize + 5);
                GUI.Label(rect, dynamicObject.unitName);
            }

            // Finds the first lock slot that holds this unit. LOCK marks it as locked, and ACTIVE
            // draws the lock marker at the controller's marker world position.
            for (int i = 0; i < MaxLockOnTarget; i++) {
                if (dynamicObject.gameObject == this.airObject.targets[i]) {

                    if (controller.lockOnStates[i] == LockOnState.LOCK) {
                        isLocked = true;
                    }
                    if (controller.lockOnStates[i] == LockOnState.ACTIVE) {
                        GUI.color = Common.LockOnMarkerColor;
                        var lockOnMarkerCameraPosition = playerCameraTransform.GetComponent<Camera>().WorldToScreenPoint(controller.lockOnMarkersWorldPos[i]);
                        rect = new Rect(lockOnMarkerCameraPosition.x - iconSize * 0.5f,
                                    Screen.height - lockOnMarkerCameraPosition.y - iconSize * 0.5f,
                                    iconSize * 0.45f,
                                    iconSize * 0.45f
                            );
                        GUI.Label(rect, LockOnMarkerInst);
                    }
                    break;
                }
            }

            // The selected weapon's lock range for this unit type decides the ignore icon below.
            // Single-lock weapons highlight only targets[0]; multilock weapons test every slot up
            // to spotNumber.Length.
            Weapon selectWeapon = fcs.weapon[controller.selectPylon];
            if (selectWeapon.usingWeaponID != -1) {
                WeaponData weaponData = selectWeapon.weaponData[selectWeapon.usingWeaponID];
                WeaponObject usingWeapon = weaponData.name.GetComponent<WeaponObject>();
                if (dynamicObject.unitType == UnitTypeEnum.AIR) {
                    AirToGroundLockOnRange = usingWeapon.LockonRangeAir;//Air
                } else if (dynamicObject.unitType == UnitTypeEnum.GROUND) {
                    AirToGroundLockOnRange = usingWeapon.LockonRangeGround;//Ground
                } else if (dynamicObject.unitType == UnitTypeEnum.SEA) {
                    AirToGroundLockOnRange = usingWeapon.LockonRangeSea;//Sea
                } else if (dynamicObject.unitType == UnitTypeEnum.WEAPON) {
                    AirToGroundLockOnRange = usingWeapon.LockonRangeAir;//Air
                }
                for (int j = 0; j < weaponData.spotNumber.Length; j++) {
                    if (j == 0 || weaponData.name.GetComponent<WeaponObject>().lockMode == WeaponObject.LockModeEnum.MULTILOCK) {
                        if (dynamicObject.gameObject == this.airObject.targets[j]) {//If hudIcon has a target.
                            GUI.color = Common.HudDistanceFontColor;
                            GUI.skin.label.alignment = TextAnchor.MiddleLeft;
                            rect = new Rect(hudPosition.x + iconSize * 0.3f,
                                Screen.height - hudPosition.y + iconSize * 0.3f,
                                GUI.skin.label.fontSize * 5, GUI.skin.label.fontSize + 5);
                            GUI.Label(rect, string.Empty + (int)(distance / FieldScale));
                            // The alpha drops by sin(time × 10), about 1.6 cycles per second,
                            // reaching zero for an opaque colour at the sine's peak.
                            GUI.color = containerColor - Color.black * Mathf.Sin(Time.timeSinceLevelLoad * 10);
                        }
                        else {
                            GUI.color = containerColor;
                        }
                    }
                }
            }
            else if (dynamicObject.gameObject == this.airObject.targets[0]) {
                GUI.color = Common.HudDistanceFontColor;
                GUI.skin.label.alignment = TextAnchor.MiddleLeft;
                rect = new Rect(hudPosition.x + iconSize * 0.3f,
                    Screen.height - hudPosition.y + iconSize * 0.3f,
                    GUI.skin.label.fontSize * 5, GUI.skin.label.fontSize + 5);
                GUI.Label(rect, string.Empty + (int)(distance / FieldScale));
                GUI.color = containerColor - Color.black * Mathf.Sin(Time.timeSinceLevelLoad * 10);
            } else {
                GUI.color = containerColor;
            }

            // A lock range of zero or less picks the ignore icon. Otherwise, locked units use
            // hudIconLocked in LockedOnColor, and other units use hudIcon.
            if (AirToGroundLockOnRange <= 0) {
                icon = HUDIconIgnoreInst;
            }
            if (icon != HUDIconIgnoreInst) {
                if (isLocked) {
                    GUI.color = Common.LockedOnColor;
                    icon = dynamicObject.hudIconLocked;
                }
                else {
                    icon = dynamicObject.hudIcon;
                }
            }
            rect = new Rect(hudPosition.x - iconSize * 0.5f,
                Screen.height - hudPosition.y - iconSize * 0.5f,
                iconSize,
                iconSize
                );

            if (icon != null) {
                // Weapon units are not drawn when they get the ignore icon or have no icon. Other
                // units with no icon fall back to the ignore icon.
                if (!(dynamicObject.unitType == UnitTypeEnum.WEAPON && icon == HUDIconIgnoreInst))//Roglonの中のミサイルの表示をしない
                    GUI.Label(rect, icon);                       
            }
            else {
                if (!(dynamicObject.unitType == UnitTypeEnum.WEAPON))//Roglonの中のミサイルの表示をしない
                    GUI.Label(rect, HUDIconIgnoreInst);                       
            }
            // icon is cleared so that the ignore-icon test starts fresh for the next unit.
            icon = null;
        }
    }

    /// <summary>
    /// Calls Reticle on the first gun barrel whose reticle is active. It then calls Reticle on the
    /// selected pylon's active weapon instances, stopping after the first unless that weapon
    /// reports IsMultiReticle.
    /// </summary>
    void UpdateReticle() {
        for (int gunBarrelIndex = 0; gunBarrelIndex < fcs.gunBarrel.Length; ++gunBarrelIndex) {
            if (fcs.gunBarrel[gunBarrelIndex] != null && fcs.gunReticleActive[gunBarrelIndex]) {
                fcs.gunBarrelScript[gunBarrelIndex].Reticle();
                break;
            }
        }

        Weapon selectWeapon = fcs.weapon[controller.selectPylon];
        for (int usingWeaponIndex = 0; usingWeaponIndex < selectWeapon.usingWeaponInst.Length; ++usingWeaponIndex) {
            GameObject weaponInst = selectWeapon.usingWeaponInst[usingWeaponIndex];
            if (weaponInst != null && selectWeapon.usingWeaponReticleActive[usingWeaponIndex]) {
                weaponInst.GetComponent<WeaponObject>().Reticle();
                if (!weaponInst.GetComponent<WeaponObject>().IsMultiReticle) {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Camera setups applied by UpdateCameraModeSelect: Main shows the player and radar cameras,
    /// Failed and Missile show the missile camera, and Replay shows none of them.
    /// </summary>
    public enum CameraMode {
        Main,
        Failed,
        Replay,
        Missile
    }
}
