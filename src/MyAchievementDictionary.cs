/*
 * Builds an in-memory achievement catalogue for Unity. The result is a table keyed by language.
 * Each language holds a table that maps an achievement id to an AchievementInfo object with a
 * title, a condition text and an ordering number. The parameterless CreateAchievementInfo creates
 * every entry from literals, once for each language. The two-argument overload calls that builder
 * afresh on every call and picks out one entry; when the language or id is not found, it logs and
 * returns an empty placeholder. Nothing is cached, so calls share no state and every result is a
 * new set of objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 実績辞書
/// 実績ID、実績名、実績条件、実績番号
/// ここで登録されているものが正式にゲーム内の実績になる 登録されてないものが獲得してもなんのイベントもない
/// 言語の追加も可能（英語版から日本語版への追加とかは今はやってない）
/// </summary>
static class MyAchievementDictionary
{
    /// <summary>
    /// Returns a fresh two-level table. The outer keys are the literal strings "japanese" and
    /// "english"; the inner keys are achievement ids. Every id is registered in both languages with
    /// the same number, so switching language only means changing the outer key. Insertion order
    /// follows neither number nor category, and Dictionary enumeration order is not something to
    /// rely on anyway, so any list built from this should be sorted by number. Each call creates
    /// two new ScriptableObject instances per achievement, so holding on to the result avoids
    /// rebuilding all of them.
    /// </summary>
    public static Dictionary<string, Dictionary<string, AchievementInfo>> CreateAchievementInfo()
    {
        // Outer table from language key to id table. It is filled only after both inner tables are
        // complete, so it never exposes a half-built language.
        Dictionary<string, Dictionary<string, AchievementInfo>> dictionary = new Dictionary<string, Dictionary<string, AchievementInfo>>();
        // Inner tables use the default Dictionary string comparer, which is ordinal and
        // case-sensitive. A lookup must therefore match the registered key exactly, character for
        // character and in the same casing.
        Dictionary<string, AchievementInfo> JapaneseAchievementDictionary = new Dictionary<string, AchievementInfo>();
        // The English table receives exactly the same keys as the Japanese one. Each Japanese
        // block below is immediately followed by its English twin with the same id and number,
        // which keeps the two tables in step when entries are added or removed.
        Dictionary<string, AchievementInfo> EnglishAchievementDictionary = new Dictionary<string, AchievementInfo>();

        // A new instance is created before each entry's fields are set, because the tables store
        // references. If a block reused the previous object instead of calling CreateInstance
        // again, assigning its fields would overwrite the entry just added. The Japanese and
        // English keys would then both point at one object holding whichever values were written
        // last.
        AchievementInfo achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        // In every block here the id field is identical to the key passed to Add below, so an
        // AchievementInfo taken out of the table still carries its own key.
        achievementInfo.id = "UseAAM9";
        // name holds the title for this language. The English twins are loose renderings rather
        // than word-for-word translations; this one becomes Heat-seeker.
        achievementInfo.name = "ヒートシーカー";
        // condition holds descriptive text only. Nothing in this class evaluates it or compares it
        // with anything.
        achievementInfo.condition = "特殊兵装AAM-9を使用した";
        // number is the ordering value shared by both language entries of one achievement. Values
        // run from 1 (CompleteAllAch) to 101 (StallRecovery), are not assigned in insertion order
        // and leave gaps: no entry uses 76, 97, 99 or 100. Sorting by number puts the
        // special-armament entries at 57 through 68 even though 65 and 66 are registered near the
        // end.
        achievementInfo.number = 57;
        // Add throws ArgumentException if the key is already present. The lookup overload calls
        // this builder outside its try block, so a duplicated id would make every call to either
        // overload throw instead of returning data.
        JapaneseAchievementDictionary.Add("UseAAM9", achievementInfo);

        // The English twin starts from its own new instance. Sharing the Japanese object here
        // would let the English assignments below replace the Japanese title and condition.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseAAM9";
        achievementInfo.name = "Heat-seeker";
        achievementInfo.condition = "Used special armament: AAM-9";
        achievementInfo.number = 57;
        EnglishAchievementDictionary.Add("UseAAM9", achievementInfo);

        // Special-armament usage keys are "Use" followed by the weapon designation with hyphens
        // and dots removed, so AAM-120 becomes UseAAM120. The condition text keeps the punctuated
        // designation.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseAAM120";
        achievementInfo.name = "撃ちっぱなし";
        achievementInfo.condition = "特殊兵装AAM-120を使用した";
        achievementInfo.number = 58;
        JapaneseAchievementDictionary.Add("UseAAM120", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseAAM120";
        achievementInfo.name = "Fire and Forget";
        achievementInfo.condition = "Used special armament: AAM-120";
        achievementInfo.number = 58;
        EnglishAchievementDictionary.Add("UseAAM120", achievementInfo);

        // The key drops the dot from Rb.163. The same undotted form recurs in Rb163Plane10, so
        // both keys for this weapon share it.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseRb163";
        achievementInfo.name = "誘導者";
        achievementInfo.condition = "特殊兵装Rb.163を使用した";
        achievementInfo.number = 59;
        JapaneseAchievementDictionary.Add("UseRb163", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseRb163";
        achievementInfo.name = "Missile Guider";
        achievementInfo.condition = "Used special armament: Rb. 163";
        achievementInfo.number = 59;
        EnglishAchievementDictionary.Add("UseRb163", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseATM65";
        achievementInfo.name = "ヘッドショット";
        achievementInfo.condition = "特殊兵装ATM-65を使用した";
        achievementInfo.number = 60;
        JapaneseAchievementDictionary.Add("UseATM65", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseATM65";
        achievementInfo.name = "Head Shot";
        achievementInfo.condition = "Used special armament: ATM-65";
        achievementInfo.number = 60;
        EnglishAchievementDictionary.Add("UseATM65", achievementInfo);

        // Each weapon-use pair differs from its neighbours only in key, title, designation and
        // number. The range 57 to 68 is fully taken, so a new weapon entry needs a number outside
        // it.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseARM88";
        achievementInfo.name = "マグナムの一撃";
        achievementInfo.condition = "特殊兵装ARM-88を使用した";
        achievementInfo.number = 61;
        JapaneseAchievementDictionary.Add("UseARM88", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseARM88";
        achievementInfo.name = "One-Shot Magnum";
        achievementInfo.condition = "Used special armament: ARM-88";
        achievementInfo.number = 61;
        EnglishAchievementDictionary.Add("UseARM88", achievementInfo);

        // Numbers 57 to 64 cover the eight weapon-use entries from AAM-9 to MK.181 in the same
        // order they are added. Within this run, insertion order and number order agree.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseASM2";
        achievementInfo.name = "船舶喰らい";
        achievementInfo.condition = "特殊兵装ASM-2を使用した";
        achievementInfo.number = 62;
        JapaneseAchievementDictionary.Add("UseASM2", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseASM2";
        achievementInfo.name = "Ship-eater";
        achievementInfo.condition = "Used special armament: ASM-2";
        achievementInfo.number = 62;
        EnglishAchievementDictionary.Add("UseASM2", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseDWS49";
        achievementInfo.name = "空からの死";
        achievementInfo.condition = "特殊兵装DWS-49を使用した";
        achievementInfo.number = 63;
        JapaneseAchievementDictionary.Add("UseDWS49", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseDWS49";
        achievementInfo.name = "Death from Above";
        achievementInfo.condition = "Used special armament: DWS-49";
        achievementInfo.number = 63;
        EnglishAchievementDictionary.Add("UseDWS49", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseMK181";
        achievementInfo.name = "炸薬100%";
        achievementInfo.condition = "特殊兵装MK.181を使用した";
        achievementInfo.number = 64;
        JapaneseAchievementDictionary.Add("UseMK181", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseMK181";
        achievementInfo.name = "100% Explosive";
        achievementInfo.condition = "Used special armament: MK. 181";
        achievementInfo.number = 64;
        EnglishAchievementDictionary.Add("UseMK181", achievementInfo);

        // GAU-22 and BK-372 jump to 67 and 68. NM-44 (65) and ARA-72 (66) belong to the same
        // weapon-use family but are registered near the end of the method, so a list sorted by
        // number places them between MK.181 and GAU-22.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseGAU22";
        achievementInfo.name = "20ミリの弾雨";
        achievementInfo.condition = "特殊兵装GAU-22を使用した";
        achievementInfo.number = 67;
        JapaneseAchievementDictionary.Add("UseGAU22", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseGAU22";
        achievementInfo.name = "20mm Bullets Rain";
        achievementInfo.condition = "Used special armament: GAU-22";
        achievementInfo.number = 67;
        EnglishAchievementDictionary.Add("UseGAU22", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseBK372";
        achievementInfo.name = "ビッグガン";
        achievementInfo.condition = "特殊兵装BK-372を使用した";
        achievementInfo.number = 68;
        JapaneseAchievementDictionary.Add("UseBK372", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseBK372";
        achievementInfo.name = "Big Gun";
        achievementInfo.condition = "Used special armament: BK-372";
        achievementInfo.number = 68;
        EnglishAchievementDictionary.Add("UseBK372", achievementInfo);

        // The three FOX-kill entries, 69 to 71, share one template; only the digit changes in key,
        // title and condition. The next number, 72, is already taken by GunPlane50.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "KillByFOX1";
        achievementInfo.name = "FOX1!";
        achievementInfo.condition = "FOX1で敵機を撃墜";
        achievementInfo.number = 69;
        JapaneseAchievementDictionary.Add("KillByFOX1", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "KillByFOX1";
        achievementInfo.name = "FOX 1!";
        achievementInfo.condition = "Shoot down an enemy air unit with Fox 1";
        achievementInfo.number = 69;
        EnglishAchievementDictionary.Add("KillByFOX1", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "KillByFOX2";
        achievementInfo.name = "FOX2!";
        achievementInfo.condition = "FOX2で敵機を撃墜";
        achievementInfo.number = 70;
        JapaneseAchievementDictionary.Add("KillByFOX2", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "KillByFOX2";
        achievementInfo.name = "FOX 2!";
        achievementInfo.condition = "Shoot down an enemy air unit with Fox 2";
        achievementInfo.number = 70;
        EnglishAchievementDictionary.Add("KillByFOX2", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "KillByFOX3";
        achievementInfo.name = "FOX3!";
        achievementInfo.condition = "FOX3で敵機を撃墜";
        achievementInfo.number = 71;
        JapaneseAchievementDictionary.Add("KillByFOX3", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "KillByFOX3";
        achievementInfo.name = "FOX 3!";
        achievementInfo.condition = "Shoot down an enemy air unit with Fox 3";
        achievementInfo.number = 71;
        EnglishAchievementDictionary.Add("KillByFOX3", achievementInfo);

        // UseGunSameTime is numbered 41 although it is registered after 71. The 40 to 56 range
        // holds the gun, sub-weapon and loadout entries spread across the method: 40 GunBullet0,
        // 42 UseALLSubWeapon, 43 UseALLMissile and onward.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseGunSameTime";
        achievementInfo.name = "トリガーハッピーの目覚め";
        achievementInfo.condition = "機銃を3門同時に使用した";
        achievementInfo.number = 41;
        JapaneseAchievementDictionary.Add("UseGunSameTime", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseGunSameTime";
        achievementInfo.name = "Trigger Happy Awakening";
        achievementInfo.condition = "Fired 3 machine-guns simultaneously.";
        achievementInfo.number = 41;
        EnglishAchievementDictionary.Add("UseGunSameTime", achievementInfo);

        // Digits in keys are plain text, nothing here parses them, and their units vary. In
        // T_FlightTime60 the 60 means minutes (the text says one hour), in T_LimitterOff152 it
        // means seconds, and in T_Kill100_Over it is a count. Matching must use the literal
        // string.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_FlightTime60";
        achievementInfo.name = "ベテランの仲間入り";
        achievementInfo.condition = "飛行時間が１時間を超えた";
        // Number 3 places this entry right after 10000mSky (2) and before the anti-air block that
        // starts at 4.
        achievementInfo.number = 3;
        JapaneseAchievementDictionary.Add("T_FlightTime60", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_FlightTime60";
        achievementInfo.name = "Not a Rookie Anymore.";
        achievementInfo.condition = "Flight time exceeds 1 hour";
        achievementInfo.number = 3;
        EnglishAchievementDictionary.Add("T_FlightTime60", achievementInfo);

        // This key begins with a digit. That is fine for a dictionary key, but the id cannot
        // become a C# identifier or enum member as it stands.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "1Min3Plane";
        achievementInfo.name = "電光石火";
        achievementInfo.condition = "1分間に敵機を3機以上撃破した";
        achievementInfo.number = 90;
        JapaneseAchievementDictionary.Add("1Min3Plane", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "1Min3Plane";
        achievementInfo.name = "Lightning Speed";
        achievementInfo.condition = "Shoot down 3 enemy air units within 1 minute";
        achievementInfo.number = 90;
        EnglishAchievementDictionary.Add("1Min3Plane", achievementInfo);

        // TODAY_ACE (77, five kills in one sortie) and KILL_10_OVER (78, ten in one sortie) form a
        // per-sortie pair. The T_Kill*_Over series at 79 to 84 counts totals instead. The two
        // families use different key styles: upper case with underscores here, mixed case with a
        // T_ prefix there.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "TODAY_ACE";
        achievementInfo.name = "今日のエース";
        achievementInfo.condition = "1出撃で敵機を5機撃墜した";
        achievementInfo.number = 77;
        JapaneseAchievementDictionary.Add("TODAY_ACE", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "TODAY_ACE";
        achievementInfo.name = "Today's Ace";
        achievementInfo.condition = "Shot down 5 enemy air units in 1 sortie";
        achievementInfo.number = 77;
        EnglishAchievementDictionary.Add("TODAY_ACE", achievementInfo);

        // T_Kill100_Over is added long before the rest of its series, but its number 82 puts it
        // between T_Kill50_Over (81) and T_Kill150_Over (83). Ordering by number therefore gives
        // the thresholds 15, 20, 50, 100, 150 and 200 in sequence.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_Kill100_Over";
        achievementInfo.name = "スーパーエース";
        achievementInfo.condition = "累計で敵機を100機撃墜した";
        achievementInfo.number = 82;
        JapaneseAchievementDictionary.Add("T_Kill100_Over", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_Kill100_Over";
        achievementInfo.name = "Super Ace";
        achievementInfo.condition = "Shot down 100 enemy air units in total";
        achievementInfo.number = 82;
        EnglishAchievementDictionary.Add("T_Kill100_Over", achievementInfo);

        // The single-run anti-air wave milestones take numbers 5 to 9 for waves 1, 5, 10, 15 and
        // 20. The anti-ship set below takes 21 to 25 for the same waves, so each mode's milestones
        // form a contiguous block.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "ANTI_AIR_WAVE1";
        achievementInfo.name = "初動が肝心";
        achievementInfo.condition = "対空でWave1を突破した";
        achievementInfo.number = 5;
        JapaneseAchievementDictionary.Add("ANTI_AIR_WAVE1", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "ANTI_AIR_WAVE1";
        achievementInfo.name = "The First Step";
        achievementInfo.condition = "Defeated Wave 1 in Anti-Aircraft combat";
        achievementInfo.number = 5;
        EnglishAchievementDictionary.Add("ANTI_AIR_WAVE1", achievementInfo);

        // The English titles in this series do not translate the Japanese ones. Here a Japanese
        // title meaning a fleeting peace becomes Temporary Calm, and the wave 20 entry becomes The
        // True Hell Begins. Only id and number tie the two language entries together.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "ANTI_AIR_WAVE5";
        achievementInfo.name = "つかの間の平穏";
        achievementInfo.condition = "対空でWave5を突破した";
        achievementInfo.number = 6;
        JapaneseAchievementDictionary.Add("ANTI_AIR_WAVE5", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "ANTI_AIR_WAVE5";
        achievementInfo.name = "Temporary Calm";
        achievementInfo.condition = "Defeated Wave 5 in Anti-Aircraft combat";
        achievementInfo.number = 6;
        EnglishAchievementDictionary.Add("ANTI_AIR_WAVE5", achievementInfo);

        // Waves 10, 15 and 20 take 7, 8 and 9. After 9, the anti-air numbering continues with the
        // cumulative wave totals at 10 to 13, which are registered much later.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "ANTI_AIR_WAVE10";
        achievementInfo.name = "試練の始まり";
        achievementInfo.condition = "対空でWave10を突破した";
        achievementInfo.number = 7;
        JapaneseAchievementDictionary.Add("ANTI_AIR_WAVE10", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "ANTI_AIR_WAVE10";
        achievementInfo.name = "The Trial Begins";
        achievementInfo.condition = "Defeated Wave 10 in Anti-Aircraft combat";
        achievementInfo.number = 7;
        EnglishAchievementDictionary.Add("ANTI_AIR_WAVE10", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "ANTI_AIR_WAVE15";
        achievementInfo.name = "困難の始まり";
        achievementInfo.condition = "対空でWave15を突破した";
        achievementInfo.number = 8;
        JapaneseAchievementDictionary.Add("ANTI_AIR_WAVE15", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "ANTI_AIR_WAVE15";
        achievementInfo.name = "The Hard Part Begins";
        achievementInfo.condition = "Defeated Wave 15 in Anti-Aircraft combat";
        achievementInfo.number = 8;
        EnglishAchievementDictionary.Add("ANTI_AIR_WAVE15", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "ANTI_AIR_WAVE20";
        achievementInfo.name = "受難は続く......";
        achievementInfo.condition = "対空でWave20を突破した";
        achievementInfo.number = 9;
        JapaneseAchievementDictionary.Add("ANTI_AIR_WAVE20", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "ANTI_AIR_WAVE20";
        achievementInfo.name = "The True Hell Begins";
        achievementInfo.condition = "Defeated Wave 20 in Anti-Aircraft combat";
        achievementInfo.number = 9;
        EnglishAchievementDictionary.Add("ANTI_AIR_WAVE20", achievementInfo);

        // Anti-ship wave milestones mirror the anti-air set key for key, with SEA in place of AIR
        // and every number 16 higher: wave 1 is 5 for air and 21 for sea.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "ANTI_SEA_WAVE1";
        achievementInfo.name = "波乗りホープ";
        achievementInfo.condition = "対艦でWave1を突破した";
        achievementInfo.number = 21;
        JapaneseAchievementDictionary.Add("ANTI_SEA_WAVE1", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "ANTI_SEA_WAVE1";
        achievementInfo.name = "Surf of Hope";
        achievementInfo.condition = "Defeated Wave 1 in Anti-Ship combat";
        achievementInfo.number = 21;
        EnglishAchievementDictionary.Add("ANTI_SEA_WAVE1", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "ANTI_SEA_WAVE5";
        achievementInfo.name = "戦艦キラー";
        achievementInfo.condition = "対艦でWave5を突破した";
        achievementInfo.number = 22;
        JapaneseAchievementDictionary.Add("ANTI_SEA_WAVE5", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "ANTI_SEA_WAVE5";
        achievementInfo.name = "Battleship Killer";
        achievementInfo.condition = "Defeated Wave 5 in Anti-Ship combat";
        achievementInfo.number = 22;
        EnglishAchievementDictionary.Add("ANTI_SEA_WAVE5", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "ANTI_SEA_WAVE10";
        achievementInfo.name = "艦隊の天敵";
        achievementInfo.condition = "対艦でWave10を突破した";
        achievementInfo.number = 23;
        JapaneseAchievementDictionary.Add("ANTI_SEA_WAVE10", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "ANTI_SEA_WAVE10";
        achievementInfo.name = "Fleet Devastator";
        achievementInfo.condition = "Defeated Wave 10 in Anti-Ship combat";
        achievementInfo.number = 23;
        EnglishAchievementDictionary.Add("ANTI_SEA_WAVE10", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "ANTI_SEA_WAVE15";
        achievementInfo.name = "航空優勢";
        achievementInfo.condition = "対艦でWave15を突破した";
        achievementInfo.number = 24;
        JapaneseAchievementDictionary.Add("ANTI_SEA_WAVE15", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "ANTI_SEA_WAVE15";
        achievementInfo.name = "Air Supremacy";
        achievementInfo.condition = "Defeated Wave 15 in Anti-Ship combat";
        achievementInfo.number = 24;
        EnglishAchievementDictionary.Add("ANTI_SEA_WAVE15", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "ANTI_SEA_WAVE20";
        achievementInfo.name = "制海権確保";
        achievementInfo.condition = "対艦でWave20を突破した";
        achievementInfo.number = 25;
        JapaneseAchievementDictionary.Add("ANTI_SEA_WAVE20", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "ANTI_SEA_WAVE20";
        achievementInfo.name = "Maritime Power";
        achievementInfo.condition = "Defeated Wave 20 in Anti-Ship combat";
        achievementInfo.number = 25;
        EnglishAchievementDictionary.Add("ANTI_SEA_WAVE20", achievementInfo);

        // ANTI_SEA_FIRST (20) and ANTI_AIR_FIRST (4) open their modes' number blocks. Anti-air
        // occupies 4 to 19 and anti-ship 20 to 35, laid out identically, so adding 16 to any
        // anti-air number gives its anti-ship counterpart: AntiAirAlive15 is 14 and AntiSeaAlive15
        // is 30.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "ANTI_SEA_FIRST";
        achievementInfo.name = "蒼海の番人";
        achievementInfo.condition = "エンドレスモード（対艦）を起動した";
        achievementInfo.number = 20;
        JapaneseAchievementDictionary.Add("ANTI_SEA_FIRST", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "ANTI_SEA_FIRST";
        achievementInfo.name = "Guardian of the Sea";
        achievementInfo.condition = "Engage Endless Mode (Anti-Ship)";
        achievementInfo.number = 20;
        EnglishAchievementDictionary.Add("ANTI_SEA_FIRST", achievementInfo);

        // Registered after its anti-ship counterpart, yet number 4 places it ahead of every
        // anti-ship entry in a sorted list.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "ANTI_AIR_FIRST";
        achievementInfo.name = "迫り来る敵";
        achievementInfo.condition = "エンドレスモード（対空）を起動した";
        achievementInfo.number = 4;
        JapaneseAchievementDictionary.Add("ANTI_AIR_FIRST", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "ANTI_AIR_FIRST";
        achievementInfo.name = "Enemies on Approach";
        achievementInfo.condition = "Engage Endless Mode (Anti-Aircraft)";
        achievementInfo.number = 4;
        EnglishAchievementDictionary.Add("ANTI_AIR_FIRST", achievementInfo);

        // Single-run survival entries at 15 and 30 minutes per mode take 14 and 15 here. The
        // cumulative survival entries registered later, T_AliveAir45 and T_AliveAir60, continue
        // this block at 16 and 17.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "AntiAirAlive15";
        achievementInfo.name = "生存者";
        achievementInfo.condition = "対空で15分生存した";
        achievementInfo.number = 14;
        JapaneseAchievementDictionary.Add("AntiAirAlive15", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "AntiAirAlive15";
        achievementInfo.name = "Survivor";
        achievementInfo.condition = "Survived 15 minutes in Anti-Aircraft combat";
        achievementInfo.number = 14;
        EnglishAchievementDictionary.Add("AntiAirAlive15", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "AntiAirAlive30";
        achievementInfo.name = "不死身";
        achievementInfo.condition = "対空で30分生存した";
        achievementInfo.number = 15;
        JapaneseAchievementDictionary.Add("AntiAirAlive30", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "AntiAirAlive30";
        achievementInfo.name = "Immortal";
        achievementInfo.condition = "Survived 30 minutes in Anti-Aircraft combat";
        achievementInfo.number = 15;
        EnglishAchievementDictionary.Add("AntiAirAlive30", achievementInfo);

        // The anti-ship survival pair is 30 and 31, exactly 16 above the anti-air pair 14 and 15,
        // matching the offset used throughout the two mode blocks.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "AntiSeaAlive15";
        achievementInfo.name = "トラ・トラ・トラ";
        achievementInfo.condition = "対艦で15分生存した";
        achievementInfo.number = 30;
        JapaneseAchievementDictionary.Add("AntiSeaAlive15", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "AntiSeaAlive15";
        achievementInfo.name = "We Succeed in Assault";
        achievementInfo.condition = "Survived 15 minutes in Anti-Ship combat";
        achievementInfo.number = 30;
        EnglishAchievementDictionary.Add("AntiSeaAlive15", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "AntiSeaAlive30";
        achievementInfo.name = "敵機ノ追跡ヲ受ケツツアリ";
        achievementInfo.condition = "対艦で30分生存した";
        achievementInfo.number = 31;
        JapaneseAchievementDictionary.Add("AntiSeaAlive30", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "AntiSeaAlive30";
        achievementInfo.name = "They're On My Tail!";
        achievementInfo.condition = "Survived 30 minutes in Anti-Ship combat";
        achievementInfo.number = 31;
        EnglishAchievementDictionary.Add("AntiSeaAlive30", achievementInfo);

        // GunBullet0 is 40, the first number of the weapon-handling range. The 0 in the key
        // matches the text about firing the fixed gun until it is empty; it is not a count to
        // reach.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "GunBullet0";
        achievementInfo.name = "トリガーハッピーの極み";
        achievementInfo.condition = "固定機銃を撃ち尽くした";
        achievementInfo.number = 40;
        JapaneseAchievementDictionary.Add("GunBullet0", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "GunBullet0";
        achievementInfo.name = "Trigger Happy Beast";
        achievementInfo.condition = "Fired a fixed machine-gun until it was empty";
        achievementInfo.number = 40;
        EnglishAchievementDictionary.Add("GunBullet0", achievementInfo);

        // UseLimitterOff (94), T_LimitterOff152 (95) and AvoidMissile (96) form the limiter run of
        // numbers. Callers must pass these keys with exactly the spelling registered here.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseLimitterOff";
        achievementInfo.name = "限界突破";
        achievementInfo.condition = "リミッターカットを使った";
        achievementInfo.number = 94;
        JapaneseAchievementDictionary.Add("UseLimitterOff", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseLimitterOff";
        achievementInfo.name = "No Limits";
        achievementInfo.condition = "Disabled angle of attack limiter.";
        achievementInfo.number = 94;
        EnglishAchievementDictionary.Add("UseLimitterOff", achievementInfo);

        // 10000mSky is number 2, after CompleteAllAch at 1 and before T_FlightTime60 at 3, so the
        // general flight entries head any number-sorted list.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "10000mSky";
        achievementInfo.name = "高く、高く";
        achievementInfo.condition = "高度10,000メートル以上に初めて達した";
        achievementInfo.number = 2;
        JapaneseAchievementDictionary.Add("10000mSky", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "10000mSky";
        achievementInfo.name = "Higher and Higher";
        achievementInfo.condition = "Fly over 10,000 meters for the first time";
        achievementInfo.number = 2;
        EnglishAchievementDictionary.Add("10000mSky", achievementInfo);

        // Timed wave entries put the wave count after Air and the minute limit after Wave.
        // Air5Wave5Min is wave 5 within 5 minutes, and Air10Wave15Min is wave 10 within 15
        // minutes, matching the condition texts.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "Air5Wave5Min";
        achievementInfo.name = "高速突破";
        achievementInfo.condition = "対空で5分以内にWave5を突破した";
        achievementInfo.number = 18;
        JapaneseAchievementDictionary.Add("Air5Wave5Min", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "Air5Wave5Min";
        achievementInfo.name = "Mach Speed";
        achievementInfo.condition = "Defeated 5 waves in Anti-Aircraft combat within 5 minutes";
        achievementInfo.number = 18;
        EnglishAchievementDictionary.Add("Air5Wave5Min", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "Air10Wave15Min";
        achievementInfo.name = "神速突破";
        achievementInfo.condition = "対空で15分以内にWave10を突破した";
        achievementInfo.number = 19;
        JapaneseAchievementDictionary.Add("Air10Wave15Min", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "Air10Wave15Min";
        achievementInfo.name = "Godlike Speed";
        achievementInfo.condition = "Defeated 10 waves in Anti-Aircraft combat within 15 minutes";
        achievementInfo.number = 19;
        EnglishAchievementDictionary.Add("Air10Wave15Min", achievementInfo);

        // Anti-ship timed entries 34 and 35 mirror the anti-air 18 and 19 with the same wave and
        // minute figures, again 16 apart.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "Sea5Wave5Min";
        achievementInfo.name = "高速雷撃隊";
        achievementInfo.condition = "対艦で5分以内にWave5を突破した";
        achievementInfo.number = 34;
        JapaneseAchievementDictionary.Add("Sea5Wave5Min", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "Sea5Wave5Min";
        achievementInfo.name = "High-speed Squadron";
        achievementInfo.condition = "Defeated 5 waves in Anti-Ship combat within 5 minutes";
        achievementInfo.number = 34;
        EnglishAchievementDictionary.Add("Sea5Wave5Min", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "Sea10Wave15Min";
        achievementInfo.name = "超音速雷撃隊";
        achievementInfo.condition = "対艦で15分以内にWave10を突破した";
        achievementInfo.number = 35;
        JapaneseAchievementDictionary.Add("Sea10Wave15Min", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "Sea10Wave15Min";
        achievementInfo.name = "Supersonic Squadron ";
        achievementInfo.condition = "Defeated 10 waves in Anti-Ship combat within 15 minutes";
        achievementInfo.number = 35;
        EnglishAchievementDictionary.Add("Sea10Wave15Min", achievementInfo);

        // OverMACH1 (92) and OverMACH2_10SEC (93) are a speed pair. The second also carries a
        // 10-second duration in both its key and its condition.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "OverMACH1";
        achievementInfo.name = "音速の壁を越えて";
        achievementInfo.condition = "マッハ1以上で飛行した";
        achievementInfo.number = 92;
        JapaneseAchievementDictionary.Add("OverMACH1", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "OverMACH1";
        achievementInfo.name = "Beyond the Sound Barrier";
        achievementInfo.condition = "Flew faster than Mach 1";
        achievementInfo.number = 92;
        EnglishAchievementDictionary.Add("OverMACH1", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "OverMACH2_10SEC";
        achievementInfo.name = "スーパークルーズ";
        achievementInfo.condition = "マッハ2以上で10秒以上飛行した";
        achievementInfo.number = 93;
        JapaneseAchievementDictionary.Add("OverMACH2_10SEC", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "OverMACH2_10SEC";
        achievementInfo.name = "Super Cruising";
        achievementInfo.condition = "Flew above Mach 2 for more than 10 seconds";
        achievementInfo.number = 93;
        EnglishAchievementDictionary.Add("OverMACH2_10SEC", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "KILL_10_OVER";
        achievementInfo.name = "明日もエース";
        achievementInfo.condition = "1出撃で敵機を10機撃墜した";
        achievementInfo.number = 78;
        JapaneseAchievementDictionary.Add("KILL_10_OVER", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "KILL_10_OVER";
        achievementInfo.name = "Tomorrow's Ace";
        achievementInfo.condition = "Shot down 10 enemy air units in 1 sortie";
        achievementInfo.number = 78;
        EnglishAchievementDictionary.Add("KILL_10_OVER", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_Kill15_Over";
        achievementInfo.name = "エースパイロットの称号";
        achievementInfo.condition = "累計で敵機を15機撃墜した";
        achievementInfo.number = 79;
        JapaneseAchievementDictionary.Add("T_Kill15_Over", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_Kill15_Over";
        achievementInfo.name = "Ace Pilot";
        achievementInfo.condition = "Shot down 15 enemy air units in total";
        achievementInfo.number = 79;
        EnglishAchievementDictionary.Add("T_Kill15_Over", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_Kill20_Over";
        achievementInfo.name = "エース・フォーエバー";
        achievementInfo.condition = "累計で敵機を20機撃墜した";
        achievementInfo.number = 80;
        JapaneseAchievementDictionary.Add("T_Kill20_Over", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_Kill20_Over";
        achievementInfo.name = "Eternal Ace";
        achievementInfo.condition = "Shot down 20 enemy air units in total";
        achievementInfo.number = 80;
        EnglishAchievementDictionary.Add("T_Kill20_Over", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_Kill50_Over";
        achievementInfo.name = "10人前のエース";
        achievementInfo.condition = "累計で敵機を50機撃墜した";
        achievementInfo.number = 81;
        JapaneseAchievementDictionary.Add("T_Kill50_Over", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_Kill50_Over";
        achievementInfo.name = "Ten-time Ace";
        achievementInfo.condition = "Shot down 50 enemy air units in total";
        achievementInfo.number = 81;
        EnglishAchievementDictionary.Add("T_Kill50_Over", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_Kill150_Over";
        achievementInfo.name = "空の騎士";
        achievementInfo.condition = "累計で敵機を150機撃墜した";
        achievementInfo.number = 83;
        JapaneseAchievementDictionary.Add("T_Kill150_Over", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_Kill150_Over";
        achievementInfo.name = "Sky Knight";
        achievementInfo.condition = "Shot down 150 enemy air units in total";
        achievementInfo.number = 83;
        EnglishAchievementDictionary.Add("T_Kill150_Over", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_Kill200_Over";
        achievementInfo.name = "空の王";
        achievementInfo.condition = "累計で敵機を200機撃墜した";
        achievementInfo.number = 84;
        JapaneseAchievementDictionary.Add("T_Kill200_Over", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_Kill200_Over";
        achievementInfo.name = "Sky King";
        achievementInfo.condition = "Shot down 200 enemy air units in total";
        achievementInfo.number = 84;
        EnglishAchievementDictionary.Add("T_Kill200_Over", achievementInfo);

        // The 152 in this key and in both condition texts is a number of seconds. The titles are
        // separate strings, so changing the threshold means editing key and conditions together by
        // hand.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_LimitterOff152";
        achievementInfo.name = "十八時四十七分三十二秒";
        achievementInfo.condition = "リミッターカットの累計使用時間が152秒を超えた";
        achievementInfo.number = 95;
        JapaneseAchievementDictionary.Add("T_LimitterOff152", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_LimitterOff152";
        achievementInfo.name = "The UFO leaves at 18:47:32";
        achievementInfo.condition = "Cut the limiter total 152 second";
        achievementInfo.number = 95;
        EnglishAchievementDictionary.Add("T_LimitterOff152", achievementInfo);

        // FlareManual is registered between the limiter entries and the wave totals, but number 98
        // puts it after everything except StallRecovery (101) in a sorted list.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "FlareManual";
        achievementInfo.name = "花火を上げるのも楽じゃない";
        achievementInfo.condition = "フレア手動制御で飛行した";
        achievementInfo.number = 98;
        JapaneseAchievementDictionary.Add("FlareManual", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "FlareManual";
        achievementInfo.name = "Launching Fireworks Isn't Easy";
        achievementInfo.condition = "Flew while using manual flares";
        achievementInfo.number = 98;
        EnglishAchievementDictionary.Add("FlareManual", achievementInfo);

        // Cumulative anti-air wave totals take 10 to 13 for thresholds 15, 20, 50 and 100. The
        // Japanese titles climb through a bird series (caged bird, poultry, pest bird, raptor),
        // which the English follows loosely as Caged Bird, Fowl, Raven and Raptor.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "WaveClearAir15";
        achievementInfo.name = "籠の鳥";
        achievementInfo.condition = "対空の累計Wave数が15を突破した";
        achievementInfo.number = 10;
        JapaneseAchievementDictionary.Add("WaveClearAir15", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "WaveClearAir15";
        achievementInfo.name = "Caged Bird";
        achievementInfo.condition = "Defeated 15 total waves in Anti-Aircraft combat";
        achievementInfo.number = 10;
        EnglishAchievementDictionary.Add("WaveClearAir15", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "WaveClearAir20";
        achievementInfo.name = "家禽";
        achievementInfo.condition = "対空の累計Wave数が20を突破した";
        achievementInfo.number = 11;
        JapaneseAchievementDictionary.Add("WaveClearAir20", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "WaveClearAir20";
        achievementInfo.name = "Fowl";
        achievementInfo.condition = "Defeated 20 total waves in Anti-Aircraft combat";
        achievementInfo.number = 11;
        EnglishAchievementDictionary.Add("WaveClearAir20", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "WaveClearAir50";
        achievementInfo.name = "害鳥";
        achievementInfo.condition = "対空の累計Wave数が50を突破した";
        achievementInfo.number = 12;
        JapaneseAchievementDictionary.Add("WaveClearAir50", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "WaveClearAir50";
        achievementInfo.name = "Raven";
        achievementInfo.condition = "Defeated 50 total waves in Anti-Aircraft combat";
        achievementInfo.number = 12;
        EnglishAchievementDictionary.Add("WaveClearAir50", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "WaveClearAir100";
        achievementInfo.name = "猛禽類";
        achievementInfo.condition = "対空の累計Wave数が100を突破した";
        achievementInfo.number = 13;
        JapaneseAchievementDictionary.Add("WaveClearAir100", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "WaveClearAir100";
        achievementInfo.name = "Raptor";
        achievementInfo.condition = "Defeated 100 total waves in Anti-Aircraft combat";
        achievementInfo.number = 13;
        EnglishAchievementDictionary.Add("WaveClearAir100", achievementInfo);

        // Anti-ship wave totals take 26 to 29 with the same thresholds, mirroring 10 to 13 by the
        // usual offset of 16.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "WaveClearSea15";
        achievementInfo.name = "鉄屑10万トン";
        achievementInfo.condition = "対艦の累計Wave数が15を突破した";
        achievementInfo.number = 26;
        JapaneseAchievementDictionary.Add("WaveClearSea15", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "WaveClearSea15";
        achievementInfo.name = "100,000 Tons of Scrap";
        achievementInfo.condition = "Defeated 15 total waves in Anti-Ship combat";
        achievementInfo.number = 26;
        EnglishAchievementDictionary.Add("WaveClearSea15", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "WaveClearSea20";
        achievementInfo.name = "スクラップアンドアタック";
        achievementInfo.condition = "対艦の累計Wave数が20を突破した";
        achievementInfo.number = 27;
        JapaneseAchievementDictionary.Add("WaveClearSea20", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "WaveClearSea20";
        achievementInfo.name = "Mountains of Scrap";
        achievementInfo.condition = "Defeated 20 total waves in Anti-Ship combat";
        achievementInfo.number = 27;
        EnglishAchievementDictionary.Add("WaveClearSea20", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "WaveClearSea50";
        achievementInfo.name = "撃沈コレクション";
        achievementInfo.condition = "対艦の累計Wave数が50を突破した";
        achievementInfo.number = 28;
        JapaneseAchievementDictionary.Add("WaveClearSea50", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "WaveClearSea50";
        achievementInfo.name = "Sunken Ship Collector";
        achievementInfo.condition = "Defeated 50 total waves in Anti-Ship combat";
        achievementInfo.number = 28;
        EnglishAchievementDictionary.Add("WaveClearSea50", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "WaveClearSea100";
        achievementInfo.name = "シップバスター";
        achievementInfo.condition = "対艦の累計Wave数が100を突破した";
        achievementInfo.number = 29;
        JapaneseAchievementDictionary.Add("WaveClearSea100", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "WaveClearSea100";
        achievementInfo.name = "Shipbuster";
        achievementInfo.condition = "Defeated 100 total waves in Anti-Ship combat";
        achievementInfo.number = 29;
        EnglishAchievementDictionary.Add("WaveClearSea100", achievementInfo);

        // Cumulative survival entries are added interleaved: air 45 (16), sea 45 (32), air 60
        // (17), sea 60 (33). The order of Add calls has no effect on lookups; only key and number
        // matter.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_AliveAir45";
        achievementInfo.name = "我に追いつく敵弾なし";
        achievementInfo.condition = "対空の累計生存時間が45分を超えた";
        achievementInfo.number = 16;
        JapaneseAchievementDictionary.Add("T_AliveAir45", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_AliveAir45";
        achievementInfo.name = "No One Can Catch Me!";
        achievementInfo.condition = "Survived more than 45 minutes in Anti-Aircraft combat";
        achievementInfo.number = 16;
        EnglishAchievementDictionary.Add("T_AliveAir45", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_AliveSea45";
        achievementInfo.name = "海鳥";
        achievementInfo.condition = "対艦の累計生存時間が45分を超えた";
        achievementInfo.number = 32;
        JapaneseAchievementDictionary.Add("T_AliveSea45", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_AliveSea45";
        achievementInfo.name = "Sea Bird";
        achievementInfo.condition = "Survived more than 45 cumulative minutes in Anti-Ship combat";
        achievementInfo.number = 32;
        EnglishAchievementDictionary.Add("T_AliveSea45", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_AliveAir60";
        achievementInfo.name = "遊覧飛行";
        achievementInfo.condition = "対空の累計生存時間が60分を超えた";
        achievementInfo.number = 17;
        JapaneseAchievementDictionary.Add("T_AliveAir60", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_AliveAir60";
        achievementInfo.name = "Scenic Route";
        achievementInfo.condition = "Survived more than 60 minutes in Anti-Aircraft combat";
        achievementInfo.number = 17;
        EnglishAchievementDictionary.Add("T_AliveAir60", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_AliveSea60";
        achievementInfo.name = "艦隊上空制圧！";
        achievementInfo.condition = "対艦の累計生存時間が60分を超えた";
        achievementInfo.number = 33;
        JapaneseAchievementDictionary.Add("T_AliveSea60", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_AliveSea60";
        achievementInfo.name = "Controlling the Skies Above";
        achievementInfo.condition = "Survived more than 60 cumulative minutes in Anti-Ship combat";
        achievementInfo.number = 33;
        EnglishAchievementDictionary.Add("T_AliveSea60", achievementInfo);

        // StallRecovery holds the highest number in the table, 101, so it comes last in a
        // number-sorted list.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "StallRecovery";
        achievementInfo.name = "墜落寸前";
        achievementInfo.condition = "高度200以下で失速から回復";
        achievementInfo.number = 101;
        JapaneseAchievementDictionary.Add("StallRecovery", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "StallRecovery";
        achievementInfo.name = "A Close Call";
        achievementInfo.condition = "Recover from stall at less than 200 meters high";
        achievementInfo.number = 101;
        EnglishAchievementDictionary.Add("StallRecovery", achievementInfo);

        // Combined-mode wave totals take 36 to 38 for 30, 50 and 128 waves counted across both
        // modes. T_AliveAirSea120 follows at 39, right after the anti-ship block ends at 35.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "WaveAirSea30";
        achievementInfo.name = "洋上阻止";
        achievementInfo.condition = "対空、対艦の累計Wave数が30を突破した";
        achievementInfo.number = 36;
        JapaneseAchievementDictionary.Add("WaveAirSea30", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "WaveAirSea30";
        achievementInfo.name = "Sea Blockade";
        achievementInfo.condition = "Defeated 30 total waves in Anti-Aircraft and Anti-Ship combat";
        achievementInfo.number = 36;
        EnglishAchievementDictionary.Add("WaveAirSea30", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "WaveAirSea50";
        achievementInfo.name = "航空支配";
        achievementInfo.condition = "対空、対艦の累計Wave数が50を突破した";
        achievementInfo.number = 37;
        JapaneseAchievementDictionary.Add("WaveAirSea50", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "WaveAirSea50";
        achievementInfo.name = "Air Dominance";
        achievementInfo.condition = "Defeated 50 total waves in Anti-Aircraft and Anti-Ship combat";
        achievementInfo.number = 37;
        EnglishAchievementDictionary.Add("WaveAirSea50", achievementInfo);

        // At 128, this is the largest wave threshold in the table, and it applies to the combined
        // count of both modes.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "WaveAirSea128";
        achievementInfo.name = "海と空の覇者";
        achievementInfo.condition = "対空、対艦の累計Wave数が128を突破した";
        achievementInfo.number = 38;
        JapaneseAchievementDictionary.Add("WaveAirSea128", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "WaveAirSea128";
        achievementInfo.name = "Ruler of Sea and Sky";
        achievementInfo.condition = "Defeated 128 total waves in Anti-Aircraft and Anti-Ship combat";
        achievementInfo.number = 38;
        EnglishAchievementDictionary.Add("WaveAirSea128", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_AliveAirSea120";
        achievementInfo.name = "生存者コール";
        achievementInfo.condition = "対空、対艦の累計生存時間が120分を超えた";
        achievementInfo.number = 39;
        JapaneseAchievementDictionary.Add("T_AliveAirSea120", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_AliveAirSea120";
        achievementInfo.name = "Survivor's Call";
        achievementInfo.condition = "Survived more than 120 minutes in Anti-Aircraft and/or Anti-Ship combat";
        achievementInfo.number = 39;
        EnglishAchievementDictionary.Add("T_AliveAirSea120", achievementInfo);

        // Loadout entries take 45 to 50: NoSubWeapon first, then one "only" entry per sub-weapon
        // category. RocketOnly is 48 and BombOnly 49 even though they are added in the opposite
        // order.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "NoSubWeapon";
        achievementInfo.name = "これで十分さ";
        achievementInfo.condition = "サブウェポンを搭載せずに出撃した";
        achievementInfo.number = 45;
        JapaneseAchievementDictionary.Add("NoSubWeapon", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "NoSubWeapon";
        achievementInfo.name = "Good Enough";
        achievementInfo.condition = "Took flight without a sub-weapon equipped";
        achievementInfo.number = 45;
        EnglishAchievementDictionary.Add("NoSubWeapon", achievementInfo);

        // MissileOnly (46) contrasts with NoMissile (50). By their texts, one requires
        // missile-type sub-weapons only and the other allows only gun, bomb and rocket types.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "MissileOnly";
        achievementInfo.name = "ミサイルキャリアー";
        achievementInfo.condition = "ミサイル系のサブウェポンだけを装備して出撃した";
        achievementInfo.number = 46;
        JapaneseAchievementDictionary.Add("MissileOnly", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "MissileOnly";
        achievementInfo.name = "Missile Carrier";
        achievementInfo.condition = "Took flight with only missile-related subweapons";
        achievementInfo.number = 46;
        EnglishAchievementDictionary.Add("MissileOnly", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "GunOnly";
        achievementInfo.name = "ガンファイター";
        achievementInfo.condition = "ガン系のサブウェポンだけを装備して出撃した";
        achievementInfo.number = 47;
        JapaneseAchievementDictionary.Add("GunOnly", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "GunOnly";
        achievementInfo.name = "Gunfighter";
        achievementInfo.condition = "Took flight with only gunner-type subweapons";
        achievementInfo.number = 47;
        EnglishAchievementDictionary.Add("GunOnly", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "BombOnly";
        achievementInfo.name = "音速爆撃隊";
        achievementInfo.condition = "爆弾系のサブウェポンだけを装備して出撃した";
        achievementInfo.number = 49;
        JapaneseAchievementDictionary.Add("BombOnly", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "BombOnly";
        achievementInfo.name = "Supersonic Bombers";
        achievementInfo.condition = "Took flight with only bomb-type subweapons";
        achievementInfo.number = 49;
        EnglishAchievementDictionary.Add("BombOnly", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "RocketOnly";
        achievementInfo.name = "ロケッティア";
        achievementInfo.condition = "ロケット弾系のサブウェポンだけを装備して出撃した";
        achievementInfo.number = 48;
        JapaneseAchievementDictionary.Add("RocketOnly", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "RocketOnly";
        achievementInfo.name = "Rocketeer";
        achievementInfo.condition = "Took flight with only rocket-related subweapons";
        achievementInfo.number = 48;
        EnglishAchievementDictionary.Add("RocketOnly", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "NoMissile";
        achievementInfo.name = "襲撃機";
        achievementInfo.condition = "ガン、爆弾、ロケット弾系のサブウェポンだけ装備して出撃した";
        achievementInfo.number = 50;
        JapaneseAchievementDictionary.Add("NoMissile", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "NoMissile";
        achievementInfo.name = "Assault Aircraft";
        achievementInfo.condition = "Took flight with only rocket, gunner, and bomb-type subweapons";
        achievementInfo.number = 50;
        EnglishAchievementDictionary.Add("NoMissile", achievementInfo);

        // UseFOX1All to UseFOX3All take 53 to 55 and are distinct from KillByFOX1 to KillByFOX3 at
        // 69 to 71. These are about using every weapon of a call type, those about a kill with it,
        // so UseFOXnAll and KillByFOXn keys are not interchangeable.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseFOX1All";
        achievementInfo.name = "FOX1";
        achievementInfo.condition = "ミサイルコールがFOX1となる全ての兵装を使用した";
        achievementInfo.number = 53;
        JapaneseAchievementDictionary.Add("UseFOX1All", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseFOX1All";
        achievementInfo.name = "FOX 1";
        achievementInfo.condition = "Used all type of missiles assigned to Fox 1 call";
        achievementInfo.number = 53;
        EnglishAchievementDictionary.Add("UseFOX1All", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseFOX2All";
        achievementInfo.name = "FOX2";
        achievementInfo.condition = "ミサイルコールがFOX2となる全ての兵装を使用した";
        achievementInfo.number = 54;
        JapaneseAchievementDictionary.Add("UseFOX2All", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseFOX2All";
        achievementInfo.name = "FOX 2";
        achievementInfo.condition = "Used all type of missiles assigned to Fox 2 call";
        achievementInfo.number = 54;
        EnglishAchievementDictionary.Add("UseFOX2All", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseFOX3All";
        achievementInfo.name = "FOX3";
        achievementInfo.condition = "ミサイルコールがFOX3となる全ての兵装を使用した";
        achievementInfo.number = 55;
        JapaneseAchievementDictionary.Add("UseFOX3All", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseFOX3All";
        achievementInfo.name = "FOX 3";
        achievementInfo.condition = "Used all type of missiles assigned to Fox 3 call";
        achievementInfo.number = 55;
        EnglishAchievementDictionary.Add("UseFOX3All", achievementInfo);

        // This key writes All in mixed case, unlike the UseALL keys further down (UseALLBomb,
        // UseALLGun and the rest). Because lookups are case-sensitive, "UseALLStation" would not
        // find this entry.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseAllStation";
        achievementInfo.name = "全兵装ステーション使用";
        achievementInfo.condition = "全兵装ステーションに武装を搭載し、１回ずつ以上使用した";
        achievementInfo.number = 56;
        JapaneseAchievementDictionary.Add("UseAllStation", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseAllStation";
        achievementInfo.name = "Full Payload";
        achievementInfo.condition = "Equip weapons to all weapons bays and use all at least once";
        achievementInfo.number = 56;
        EnglishAchievementDictionary.Add("UseAllStation", achievementInfo);

        // AvoidMissile is 96, closing the limiter run after UseLimitterOff (94) and
        // T_LimitterOff152 (95).
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "AvoidMissile";
        achievementInfo.name = "限界を超えた回避";
        achievementInfo.condition = "リミッターカット中にミサイルを振り切った";
        achievementInfo.number = 96;
        JapaneseAchievementDictionary.Add("AvoidMissile", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "AvoidMissile";
        achievementInfo.name = "An Impossible Escape";
        achievementInfo.condition = "Fling off a missile while cutting the limiter";
        achievementInfo.number = 96;
        EnglishAchievementDictionary.Add("AvoidMissile", achievementInfo);

        // Cumulative ship totals take 85 to 88 for 15, 20, 50 and 100 ships, the same thresholds
        // the wave totals use. 3Min2Ship, registered last, completes the run at 89.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_KillShip15";
        achievementInfo.name = "沈め！";
        achievementInfo.condition = "累計で船舶を15隻沈めた";
        achievementInfo.number = 85;
        JapaneseAchievementDictionary.Add("T_KillShip15", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_KillShip15";
        achievementInfo.name = "Sink Them All!";
        achievementInfo.condition = "Sunk 15 total ships";
        achievementInfo.number = 85;
        EnglishAchievementDictionary.Add("T_KillShip15", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_KillShip20";
        achievementInfo.name = "船の天敵";
        achievementInfo.condition = "累計で船舶を20隻沈めた";
        achievementInfo.number = 86;
        JapaneseAchievementDictionary.Add("T_KillShip20", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_KillShip20";
        achievementInfo.name = "A Ship's Worst Enemy";
        achievementInfo.condition = "Sunk 20 total ships";
        achievementInfo.number = 86;
        EnglishAchievementDictionary.Add("T_KillShip20", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_KillShip50";
        achievementInfo.name = "炎上する海";
        achievementInfo.condition = "累計で船舶を50隻沈めた";
        achievementInfo.number = 87;
        JapaneseAchievementDictionary.Add("T_KillShip50", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_KillShip50";
        achievementInfo.name = "Flames on the Water";
        achievementInfo.condition = "Sunk 50 total ships";
        achievementInfo.number = 87;
        EnglishAchievementDictionary.Add("T_KillShip50", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_KillShip100";
        achievementInfo.name = "鉄くず1000万トン";
        achievementInfo.condition = "累計で船舶を100隻沈めた";
        achievementInfo.number = 88;
        JapaneseAchievementDictionary.Add("T_KillShip100", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "T_KillShip100";
        achievementInfo.name = "10,000,000 Tons of Scrap";
        achievementInfo.condition = "Sunk 100 total ships";
        achievementInfo.number = 88;
        EnglishAchievementDictionary.Add("T_KillShip100", achievementInfo);

        // CompleteAllAch is number 1, so it heads a number-sorted list even though it is
        // registered late. Its text refers to all other achievements, but this table has no field
        // linking entries, so that relation exists only in the text.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "CompleteAllAch";
        achievementInfo.name = "完全制覇";
        achievementInfo.condition = "全ての実績を解除した。おめでとう！";
        achievementInfo.number = 1;
        JapaneseAchievementDictionary.Add("CompleteAllAch", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "CompleteAllAch";
        achievementInfo.name = "“All Clear”";
        achievementInfo.condition = "Congratulations! Obtained all other achievements!";
        achievementInfo.number = 1;
        EnglishAchievementDictionary.Add("CompleteAllAch", achievementInfo);

        // Kill-by-weapon totals take 72 to 75: GunPlane50 is 72, MissilePlane50 73, BK372Plane10
        // 74 and Rb163Plane10 75. The two 50-kill entries are added in the reverse of their number
        // order.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "MissilePlane50";
        achievementInfo.name = "ミサイルヒーロー";
        achievementInfo.condition = "ミサイルで敵機を累計50機撃墜した";
        achievementInfo.number = 73;
        JapaneseAchievementDictionary.Add("MissilePlane50", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "MissilePlane50";
        achievementInfo.name = "Missile Hero";
        achievementInfo.condition = "Shot down 50 enemy air units with missiles";
        achievementInfo.number = 73;
        EnglishAchievementDictionary.Add("MissilePlane50", achievementInfo);

        // This condition counts guns together with the GAU-22, which also has its own use entry,
        // UseGAU22, at 67.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "GunPlane50";
        achievementInfo.name = "ハイサイクル";
        achievementInfo.condition = "ガン及びGAU-22で累計50機撃墜した";
        achievementInfo.number = 72;
        JapaneseAchievementDictionary.Add("GunPlane50", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "GunPlane50";
        achievementInfo.name = "High Cycle";
        achievementInfo.condition = "Shot down 50 enemy air units with guns or the GAU-22";
        achievementInfo.number = 72;
        EnglishAchievementDictionary.Add("GunPlane50", achievementInfo);

        // The threshold here is 10 kills, against 50 for the gun and missile totals. BK-372 also
        // has its own use entry, UseBK372, at 68.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "BK372Plane10";
        achievementInfo.name = "巨砲主義";
        achievementInfo.condition = "BK-372で敵機を10機撃墜した";
        achievementInfo.number = 74;
        JapaneseAchievementDictionary.Add("BK372Plane10", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "BK372Plane10";
        achievementInfo.name = "Hunting with the Big Guns";
        achievementInfo.condition = "Shot down 10 enemy air units with the BK-372";
        achievementInfo.number = 74;
        EnglishAchievementDictionary.Add("BK372Plane10", achievementInfo);

        // The key names one weapon while both condition texts speak of semi-active missiles in
        // general. Key and text are independent strings, and changing one leaves the other as it
        // is.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "Rb163Plane10";
        achievementInfo.name = "乾坤一擲";
        achievementInfo.condition = "セミアクティブミサイルで10機撃墜した";
        achievementInfo.number = 75;
        JapaneseAchievementDictionary.Add("Rb163Plane10", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "Rb163Plane10";
        achievementInfo.name = "All or Nothing";
        achievementInfo.condition = "Shot down 10 enemies with semi-active missiles";
        achievementInfo.number = 75;
        EnglishAchievementDictionary.Add("Rb163Plane10", achievementInfo);




        // The UseALL family is spread through the 40s and 50s: UseALLSubWeapon 42, UseALLMissile
        // 43, UseALLRocket 44, UseALLGun 51 and UseALLBomb 52.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseALLBomb";
        achievementInfo.name = "爆弾教習修了";
        achievementInfo.condition = "爆弾兵装をそれぞれ一回以上全て使用した";
        achievementInfo.number = 52;
        JapaneseAchievementDictionary.Add("UseALLBomb", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseALLBomb";
        achievementInfo.name = "Bomber Training Complete";
        achievementInfo.condition = "Used all type of bombs at least once";
        achievementInfo.number = 52;
        EnglishAchievementDictionary.Add("UseALLBomb", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseALLMissile";
        achievementInfo.name = "ミサイル教習修了";
        // Both language versions add a lock-on requirement in parentheses. It is part of the text
        // only, and nothing here enforces it.
        achievementInfo.condition = "ミサイル系の全サブウェポンをそれぞれ一回以上使用した。 (要ロックオン）";
        achievementInfo.number = 43;
        JapaneseAchievementDictionary.Add("UseALLMissile", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseALLMissile";
        achievementInfo.name = "Missile Training Complete";
        achievementInfo.condition = "Used all missile-type sub-weapons at least once. (Lock-on required) ";
        achievementInfo.number = 43;
        EnglishAchievementDictionary.Add("UseALLMissile", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseALLRocket";
        achievementInfo.name = "ロケット教習修了";
        achievementInfo.condition = "ロケット弾系の全サブウェポンをそれぞれ一回以上使用した。";
        achievementInfo.number = 44;
        JapaneseAchievementDictionary.Add("UseALLRocket", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseALLRocket";
        achievementInfo.name = "Rocket Training Complete";
        achievementInfo.condition = "Used all rocket-type sub-weapons at least once.";
        achievementInfo.number = 44;
        EnglishAchievementDictionary.Add("UseALLRocket", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseALLGun";
        achievementInfo.name = "硝煙の香り";
        achievementInfo.condition = "機銃兵装をそれぞれ1回以上使用した";
        achievementInfo.number = 51;
        JapaneseAchievementDictionary.Add("UseALLGun", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseALLGun";
        achievementInfo.name = "The Smell of Gunpowder";
        achievementInfo.condition = "Used all type of machine-guns at least once";
        achievementInfo.number = 51;
        EnglishAchievementDictionary.Add("UseALLGun", achievementInfo);

        // UseALLSubWeapon (42) is phrased as earning the other weapon-use results. The table has
        // no field linking entries, so the relation exists only in the condition text.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseALLSubWeapon";
        achievementInfo.name = "サブウｪポン教習修了";
        achievementInfo.condition = "全ての種類のサブウェポンの使用実績を獲得した";
        achievementInfo.number = 42;
        JapaneseAchievementDictionary.Add("UseALLSubWeapon", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseALLSubWeapon";
        achievementInfo.name = "Sub-weapon Training Complete";
        achievementInfo.condition = "Obtained results from using all types of sub-weapons";
        achievementInfo.number = 42;
        EnglishAchievementDictionary.Add("UseALLSubWeapon", achievementInfo);

        // NM-44 fills number 65 inside the weapon-use range even though it is registered long
        // after MK.181 (64) and GAU-22 (67).
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseNM44";
        achievementInfo.name = "お守りミサイル";
        achievementInfo.condition = "特殊兵装NM-44を使用した";
        achievementInfo.number = 65;
        JapaneseAchievementDictionary.Add("UseNM44", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseNM44";
        achievementInfo.name = "Missile Charm";
        achievementInfo.condition = "Used special armament: NM-44";
        achievementInfo.number = 65;
        EnglishAchievementDictionary.Add("UseNM44", achievementInfo);

        // GunKillNOAssist (91) sits between 1Min3Plane (90) and OverMACH1 (92) in number order.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "GunKillNOAssist";
        achievementInfo.name = "人間の力";
        achievementInfo.condition = "自動照準補正を切ってガンで撃墜した";
        achievementInfo.number = 91;
        JapaneseAchievementDictionary.Add("GunKillNOAssist", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "GunKillNOAssist";
        achievementInfo.name = "The Power of Mankind";
        achievementInfo.condition = "Shot down an enemy without auto aim-assist";
        achievementInfo.number = 91;
        EnglishAchievementDictionary.Add("GunKillNOAssist", achievementInfo);

        // ARA-72 fills number 66, the last gap in the 57 to 68 weapon-use range.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseARA72";
        achievementInfo.name = "ロックオンなど不要！";
        achievementInfo.condition = "特殊兵装ARA-72を使用した";
        achievementInfo.number = 66;
        JapaneseAchievementDictionary.Add("UseARA72", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "UseARA72";
        achievementInfo.name = "Who Needs Lock-on?";
        achievementInfo.condition = "Used special armament: ARA-72";
        achievementInfo.number = 66;
        EnglishAchievementDictionary.Add("UseARA72", achievementInfo);

        // Like 1Min3Plane, this key starts with a digit. Number 89 closes the ship run that starts
        // at 85.
        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "3Min2Ship";
        achievementInfo.name = "スピードスター";
        achievementInfo.condition = "3分間で船舶を2隻沈めた";
        achievementInfo.number = 89;
        JapaneseAchievementDictionary.Add("3Min2Ship", achievementInfo);

        achievementInfo = ScriptableObject.CreateInstance<AchievementInfo>();
        achievementInfo.id = "3Min2Ship";
        achievementInfo.name = "Speed Star";
        achievementInfo.condition = "Sunk 2 ships within 3 minutes";
        achievementInfo.number = 89;
        EnglishAchievementDictionary.Add("3Min2Ship", achievementInfo);




        // The outer keys are all lower case. Passing "Japanese" or "English" to the lookup
        // overload finds nothing and yields the placeholder.
        dictionary.Add("japanese", JapaneseAchievementDictionary);
        // Adding a language means building another inner table with the same ids and numbers and
        // registering it here under a new key. The lookup overload needs no change, because it
        // indexes by whatever lang string it receives.
        dictionary.Add("english", EnglishAchievementDictionary);
        // The caller receives the only references to the objects created above. They are runtime
        // ScriptableObject instances, not saved assets.
        return dictionary;
    }

    /// <summary>
    /// Looks up one achievement for one language by rebuilding the full table, then indexing first
    /// by lang and then by steam_achievement_id. For example, ("UseAAM9", "english") returns the
    /// object titled Heat-seeker with number 57. ("UseAAM9", "English") fails on the outer key,
    /// logs, and returns the blank placeholder. A caller can tell a placeholder from a real entry
    /// only by inspecting its fields, such as id left at its default.
    /// </summary>
    public static AchievementInfo CreateAchievementInfo(string steam_achievement_id, string lang)
    {
        // This call sits outside the try block. An exception while building, such as a duplicate
        // key, therefore reaches the caller instead of being logged.
        Dictionary<string, Dictionary<string, AchievementInfo>> dictionary = CreateAchievementInfo();
        // Fallback object, returned unchanged when the lookup fails. Its fields keep whatever
        // defaults AchievementInfo gives them; on success it is replaced and not used again.
        AchievementInfo ai = ScriptableObject.CreateInstance<AchievementInfo>();
        try
        {
            // Either index can throw KeyNotFoundException, the first for an unknown lang and the
            // second for an unknown id. A null lang or id throws ArgumentNullException instead.
            // The broad catch handles all of these the same way.
            ai = dictionary[lang][steam_achievement_id];
        }
        catch (Exception)
        {
            // The message reads "<id> is invalid" and names only the id. A wrong language key is
            // therefore reported as an invalid id as well.
            Debug.LogError(steam_achievement_id + "は不正です");
        }
        // Returns the matching table entry or, on failure, the placeholder, so callers get an
        // object on both paths.
        return ai;
    }
}
