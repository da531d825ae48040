/*
 * Runs an electronic-countermeasures emitter. While active, it periodically scans guided weapons
 * in Common.objectList and, with a 50% chance for each eligible weapon, clears the weapon's target
 * or, as a decoy, redirects it to this object. Activate starts the cycle after a random delay,
 * FixedUpdate repeats Jamming at an interval that jammingLevel shortens, and Stop halts it. A
 * separate countdown alternates waiting and weak periods, which Update shows by fading the
 * optional radar icon. RandLocal supplies all randomness, seeded from the replay seed and instance
 * ID.
 */
using UnityEngine;

public class ECMMaker : Common
{
    [System.Serializable]
    public class Option {
        public bool anitSeeker = false;//シーカー解除
        public bool jammingFriend = false;//味方もジャミングに掛けるか
        public bool jammingThirdForce = false;//他勢力もジャミングにかけるか
        public bool jammingEnemy = true;//敵もジャミングに掛けるか
    }

    //My Class
    public bool jammingAll = false;
    [Range(1f, 10f)]
    public float jammingLevel = 1f;
    public bool jammingIR = true;//赤外線をジャミング
    public bool jammingOpticS = true;//光学をジャミング
    public bool jammingRadar = true;//レーダーをジャミング
    public bool jammingGPS = true;//無線誘導をジャミング
    public float jammingRange = 500f;
    public bool isDecoy = false;//囮
    public bool useRadarIcon = false;
    public GameObject jammingRadarIcon;
    public bool isActiveOnAwake;//始まってすぐかく乱を始めるか否か
    private Material iconMaterial;
    /// <summary>
    /// Seconds until the next Jamming call.
    /// </summary>
    private float jammingIntarval = 0;
    /// <summary>
    /// weakJammingIntarval and weakJammingTime form a small state machine with -1 as the
    /// not-counting marker: (-1, 0) is idle, (n, -1) is waiting, and (-1, n) is a weak period.
    /// </summary>
    private float weakJammingIntarval = -1f;
    private float weakJammingTime = 0;
    public Option option;
    private bool _isActive = false;
    /// <summary>
    /// Creates the generator lazily on first use so that AltInstanceID, set in Awake, is part of
    /// the seed. Returns k/1000 for k in 0..999, that is 0 to 0.999. Every call advances the
    /// sequence, so adding or reordering calls changes every later draw.
    /// </summary>
    public float RandLocal ()
    { 
        if (random == null)
            random = new System.Random(replayManager.replayData.seed + AltInstanceID);
        return (float)random.Next(1000) / 1000;
    }
    private System.Random random;

    /// <summary>
    /// CommonSetting and GetAltInstanceID run here, before Start, where Activate may make the first
    /// random draw.
    /// </summary>
    void Awake ()
    {
        CommonSetting();
        GetAltInstanceID();
    }
    void Start()
    {
        // Loads the icon prefab only when none is assigned, tints the material of its Plane child
        // with the jammer colour and texture, and parents the icon to this object.
        if (useRadarIcon)
        {
            if (jammingRadarIcon == null)
            {
               jammingRadarIcon = Instantiate(Resources.Load("System/Icon/Radar/RadarIconPrefab") as GameObject, transform.position, Quaternion.identity) as GameObject;
            }
            iconMaterial = jammingRadarIcon.transform.FindChild("Plane").GetComponent<Renderer>().material;
            iconMaterial.SetColor("_TintColor", RadarJammerColor);
            iconMaterial.SetTexture("_MainTex", RadarIconJammer);
            jammingRadarIcon.transform.parent = transform;
        }
        if (isActiveOnAwake)
        {
            Activate();
        }
    }

    public void Activate()
    {
        _isActive = true;
        // The first jamming comes after 0 to 0.999 s, which staggers jammers activated together.
        jammingIntarval = RandLocal();
    }
    public void Stop ()
    {
        _isActive = false;
    }
    void Update () {
        if((!EventSceneMode && (gameObject.layer != EventLayerID)) && !(EventSceneMode && (gameObject.layer == EventLayerID)))
        {
            if (_isActive)
            {
                if (useRadarIcon)
                {
                    // The icon sits 20000 × FieldScale above the jammer and is scaled to twice
                    // jammingRange, the diameter of the jamming area.
                    Transform mark = jammingRadarIcon.transform;
                    mark.position = transform.position + Vector3.up * 20000f * FieldScale;
                    mark.up = Vector3.up;
                    mark.localScale = Vector3.one * jammingRange * FieldScale * 2f;

                    Color markColor = iconMaterial.GetColor("_TintColor");
                    // During a weak period, alpha drops at 0.2 per second down to 0.4. Otherwise,
                    // including the waiting state where weakJammingTime is -1, it climbs back to
                    // 1. A full fade from 1 to 0.4 takes 3 seconds.
                    if (weakJammingTime > 0)
                    {
                        if (markColor.a > 0.4)
                        {
                            markColor.a = Mathf.Clamp(markColor.a - Time.deltaTime * 0.2f, 0.4f, 1.0f);
                            iconMaterial.SetColor("_TintColor", markColor);
                        }
                    }
                    else if (weakJammingTime <= 0)
                    {
                        if (markColor.a != 1)
                        {
                            markColor.a = Mathf.Clamp(markColor.a + Time.deltaTime * 0.2f, 0.4f, 1.0f);
                            iconMaterial.SetColor("_TintColor", markColor);
                        }
                    }
                }
            }
        }
    }
    void FixedUpdate()
    {
        if ((!EventSceneMode && (gameObject.layer != EventLayerID)) || (EventSceneMode && (gameObject.layer == EventLayerID)))
        {
            if (_isActive)
            {
                if (jammingIntarval <= 0)
                {
                    Jamming();
                    // Interval is 2 / level plus a random part: level 1 gives 2 to 3 s, and level
                    // 10 gives 0.2 to 1.2 s.
                    jammingIntarval = (2f / jammingLevel) + RandLocal();
                }
                jammingIntarval -= Time.deltaTime;
                if (useRadarIcon)
                {
                    // At level 10 the weak cycle is never entered.
                    if (jammingLevel != 10)
                    {
                        // From idle, schedule the wait of 5 + 2 × level + 0 to 5 s, for example 7
                        // to 12 s at level 1.
                        if (weakJammingIntarval == -1 && weakJammingTime == 0)
                        {
                            weakJammingIntarval = 5 + jammingLevel * 2 + RandLocal() * 5;
                            weakJammingTime = -1;
                        }

                        // The wait has reached exactly 0 through the clamp below. Start a weak
                        // period of 10 − 0.5 × level + 0 to 5 s, for example 9.5 to 14.5 s at
                        // level 1. When that clamps to 0, the pair is back at (-1, 0) and the
                        // cycle starts over.
                        if (weakJammingIntarval == 0 && weakJammingTime == -1)
                        {
                            weakJammingTime = 10 - jammingLevel * 0.5f + RandLocal() * 5;
                            weakJammingIntarval = -1;
                        }
                        // Clamping at 0 is what lets the exact == 0 tests above match.
                        if (weakJammingTime != -1)
                            weakJammingTime = Mathf.Clamp(weakJammingTime - Time.deltaTime, 0, Mathf.Infinity);
                        if (weakJammingIntarval != -1)
                            weakJammingIntarval = Mathf.Clamp(weakJammingIntarval - Time.deltaTime, 0, Mathf.Infinity);
                    }
                }
            }
        }
    }
    public void Jamming()
    {
        if (Common.objectList != null) {
            Vector3 markTransform = transform.position;
            foreach(DynamicObject mark in Common.objectList.weaponList)
            {
                if (mark != null)
                {
                    Vector3 hostTransform = mark.transform.position;
                    WeaponObject guided = mark.GetComponent<WeaponObject>();
                    // Only weapons whose guidance type is enabled on this jammer are considered.
                    if ((jammingIR && guided.guidanceType == GuidanceTypeEnum.IR) ||
                        (jammingRadar && guided.guidanceType == GuidanceTypeEnum.RADAR) ||
                        (jammingOpticS && guided.guidanceType == GuidanceTypeEnum.OPTICS) ||
                        (jammingGPS && guided.guidanceType == GuidanceTypeEnum.GPS))
                    {
                        if (!mark.isUnLock && !guided.IsSleeping)
                        {
                            if (option.anitSeeker) {
                                // With anitSeeker, weapons whose forward is more than 80° from the
                                // direction toward the jammer are skipped, so only weapons heading
                                // roughly at it are affected.
                                if (Vector3.Angle(markTransform - hostTransform, mark.transform.forward) > 80f) {
                                    continue;
                                }
                            }
                            // Comparing squared distances avoids a square root. Both sides use
                            // jammingRange × FieldScale.
                            if (Vector3.SqrMagnitude(hostTransform - markTransform) < jammingRange * FieldScale * jammingRange * FieldScale)
                            {
                                // jammingAll bypasses the team filter.
                                if (!jammingAll)
                                {
                                    if (!option.jammingFriend && mark.unitTeam == UnitTeamEnum.FRIEND)
                                    {
                                        continue;
                                    }
                                    else if (!option.jammingEnemy && mark.unitTeam == UnitTeamEnum.ENEMY)
                                    {
                                        continue;
                                    }
                                    else if (!option.jammingThirdForce && mark.unitTeam == UnitTeamEnum.THERDFORCE)
                                    {
                                        continue;
                                    }
                                }
                                //ジャミング判定
                                if (Mathf.FloorToInt(RandLocal() * 2) == 0)
                                {
                                    if (isDecoy) {
                                        guided.target = gameObject;
                                    }else {
                                        guided.target = null;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
