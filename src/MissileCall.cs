/*
 * Plays a radio voice call on the object's AudioSource when its FCS fires a gun or launches a
 * weapon. Start subscribes two coroutine handlers to the FCS events. A handler picks a random clip
 * from the guns list or from the list for the weapon's fox type and plays it at voice volume. It
 * holds the shared IsCalling flag true for the clip length plus Interval. Setting CallActive to
 * false silences calls on every instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent (typeof(AudioSource))]
public class MissileCall:Common
{
    #region public lists
    public List<AudioClip> voiceCallFox1;//ｱﾌｵ、ﾐｻｲﾙ ﾘﾖﾀ、ﾐｻｲﾙ ｽｳﾊｼ
    public List<AudioClip> voiceCallFox2;//ｱﾌｵ、ﾐｻｲﾙ ｹｭ、ﾐｻｲﾙ ﾎﾞﾑｻﾋ
    public List<AudioClip> voiceCallFox3;//ｱﾌｵ、ﾐｻｲﾙ ﾌﾚﾝ、ﾐｻｲﾙ ﾛｹﾂﾄ
    public List<AudioClip> voiceCallRifle;//ｱﾌｵ、ﾐｻｲﾙ ﾗｲﾌﾙ｡
    public List<AudioClip> voiceCallBombsAway;//ｱﾌｵ、ｺｳｶﾞｷ ﾎﾞﾑｻﾞｳﾁｭｳ｡
    public List<AudioClip> voiceCallBruiser;//ｱﾌｵ、ｺｳｶﾞｷ ｺｳｹｷ
    public List<AudioClip> voiceCallGuns;//ｱﾌｵ、ﾌﾄﾞｳｶｼﾞｭｳﾎｳ
    public List<AudioClip> voiceCallHit;
    #endregion

    private FCS fcs;
    private const float Interval = 1.5f;//ｺｳﾏｰｼﾞｮｲﾝのききとり易さを調整｡

    /// <summary>
    /// Static, so one switch covers all instances.
    /// </summary>
    public static bool CallActive = true;//呼びかけ機能OFFの時に使用

    /// <summary>
    /// Static, so it is shared across all instances.
    /// </summary>
    static bool IsCalling = false;

    void Start()
    {
        fcs = GetComponent<FCS>();
        // Without an FCS on the same object, no calls are ever made.
        if(fcs)
        {
            fcs.onFireGun += OnFireGun;
            fcs.onDischarge += OnDischarge;
        }
    }

    IEnumerator OnFireGun(WeaponObject wapon, int pyload)
    {

        if (CallActive)
        {
            IsCalling = true;

            if (voiceCallGuns.Count > 0)
            {
                // Random.value scaled by the count picks the index; with 4 clips, 0.6 gives index
                // 2.
                AudioClip clip = voiceCallGuns[((int)(Random.value * voiceCallGuns.Count))];
                GetComponent<AudioSource>().PlayOneShot(clip, MyAccount.volumeVoice * MasterVolumeVoice);
                yield return new WaitForSeconds(clip.length + Interval);
                if (this == null)
                    yield break;
            }

            IsCalling = false;
        }

        yield return 0;
        if (this == null)
            yield break;
    }

    IEnumerator OnDischarge(WeaponObject wapon, int pyload)
    {
        if (CallActive)
        {
            IsCalling = true;

            // The same index risk holds as for guns, and an empty list for a shown fox type
            // gives null.
            AudioClip clip = GetClip(wapon.fox);

            if (clip)
            {
                GetComponent<AudioSource>().PlayOneShot(clip, MyAccount.volumeVoice * MasterVolumeVoice);
            }

            // The wait runs even without a clip, so IsCalling stays true for Interval alone.
            yield return new WaitForSeconds((clip ? clip.length : 0f) + Interval);
            if (this == null)
                yield break;

            IsCalling = false;
        }

        yield return 0;
    }

    /// <summary>
    /// Only the six listed fox types map to lists; any other value gets null, and no sound plays.
    /// </summary>
    AudioClip GetClip(Foxrot fox)
    {
        float random = Random.value;

        switch (fox)
        {
            case Foxrot.Fox1: return Pick(voiceCallFox1, random);
            case Foxrot.Fox2: return Pick(voiceCallFox2, random);
            case Foxrot.Fox3: return Pick(voiceCallFox3, random);
            case Foxrot.Rifle: return Pick(voiceCallRifle, random);
            case Foxrot.Bruiser: return Pick(voiceCallBruiser, random);
            case Foxrot.BombsAway: return Pick(voiceCallBombsAway, random);
        }
        return null;
    }

    // An empty list gives null.
    static AudioClip Pick(List<AudioClip> clips, float random)
    {
        // Three clips and random 0.6 give index 1.
        return clips.Count > 0 ? clips[(int)(random * clips.Count)] : null;
    }
}
