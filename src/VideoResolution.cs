/*
 * Builds a working list of screen resolutions and picks the entry nearest to a requested width and
 * height. The list comes either from Screen.resolutions or from a fixed test set, and entries that
 * differ only in refresh rate are then dropped. The list and the match target live in static
 * fields: ChooseNearestResolution writes the target into matchReso, and the one-argument
 * predicates read it, because List.Find and FindAll pass them only the element. CopyAllResolutions
 * (directly or through PrepareList) or CreateDummyResolutions must run before any choice is made.
 * Selection falls back from exact size, to same aspect band, to the largest entry not larger by
 * diagonal, to the smallest entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class VideoResolution : Common
{
    // 候補解像度リスト格納用クラス
    public class ExtendResolution
    {
        /// <summary>
        /// Starts as the position in Screen.resolutions, but thinAllResolutions renumbers every
        /// entry to its position in resolutionsList, so after any removal it is a list position;
        /// thinning's RemoveAt depends on the two being equal.
        /// </summary>
        public int index;                       //!< UnityEngine.Screen.resolutions に設定した値
        public Resolution reso;                 //!< UnityEngine.Screen.resolutions がとる値

        public ExtendResolution() { }

        /// <summary>
        /// Copies width, height and refresh rate field by field into reso; Resolution is a struct,
        /// so this entry keeps its own values.
        /// </summary>
        public void SetData(int id, Resolution resolution)
        {
            index = id;
            reso.width = resolution.width;
            reso.height = resolution.height;
            reso.refreshRate = resolution.refreshRate;
        }

        //! @brief 解像度情報を文字列にする
        //! @return "widthxheight format" 解像度情報を文字列にしたものを返却
        public string CreateString()
        {
            return GetResolutionString(reso);
        }

        //! @brief 対角線の二乗算出
        public int DiagonalSquare()
        {
            return CalcDiagonalSquare(reso);
        }

        //! @brief アスペクト比算出
        public float CalcAspectValue()
        {
            // Qualified with the class name because the parameterless instance method of the same
            // name hides the outer static one, and an unqualified call would not compile.
            return VideoResolution.CalcAspectValue(reso);
        }
    }
    /// <summary>
    /// Target shared with the Predicate* methods; ChooseNearestResolution sets it, and thinning
    /// overwrites it with each entry in turn.
    /// </summary>
    public static Resolution matchReso;
    /// <summary>
    /// Null until a list-building method runs, which then reuses and clears it;
    /// ChooseNearestResolution may leave it sorted by diagonal rather than by index.
    /// </summary>
    public static List<ExtendResolution> resolutionsList;

    //! @brief 解像度構造体を文字列化する
    //! @return "widthxheight format"
    //! @param (resolution) Unity解像度構造体
    public static string GetResolutionString(Resolution resolution)
    {
        // Refresh rate is left out, so entries that differ only in rate give the same text, e.g.
        // "1920x1080".
        return resolution.width + "x" + resolution.height;
    }

    //! @brief 対角線を２乗したものを算出
    //! @param (resolution) Unity解像度構造体
    public static int CalcDiagonalSquare(Resolution resolution)
    {
        // Squared diagonal, which orders the same as the diagonal without a square root: 1280x720
        // gives 1,638,400 + 518,400 = 2,156,800. It stays within int while both sides are at most
        // 32767.
        int diagonalSquare = resolution.width * resolution.width + resolution.height * resolution.height;
        return diagonalSquare;
    }

    //! @brief アスペクト比を算出
    //! @param (resolution) Unity解像度構造体
    public static float CalcAspectValue(Resolution resolution)
    {
        // Gives x in 16:x: 1920x1080 gives 1080 / 120 = 9.0, 1280x800 gives 10.0 and 640x480 gives
        // 12.0. A zero width divides by zero in float, giving infinity or NaN instead of throwing.
        float calcAspectValue = (float)resolution.height / ((float)resolution.width / 16f);
        return calcAspectValue;
    }

    //! @brief 対角線の二乗で比較する
    //! @brief 小さい順→横幅順→縦幅順→リフレッシュレート順
    public static int CompareDiagonalSquare(ExtendResolution x, ExtendResolution y)
    {
        // 対角線の二乗を比較
        if (CalcDiagonalSquare(x.reso) > CalcDiagonalSquare(y.reso))
        {
            // Ascending order for List.Sort, with smaller diagonals first, e.g. 1366x768
            // (2,455,780) before 1280x1024 (2,686,976) although it is wider; ties fall through to
            // width, height, then refresh rate.
            return 1;
        }
        if (CalcDiagonalSquare(x.reso) < CalcDiagonalSquare(y.reso))
        {
            return -1;
        }
        //  横幅を比較
        if (x.reso.width > y.reso.width)
        {
            return 1;
        }
        if (x.reso.width < y.reso.width)
        {
            return -1;
        }
        //  縦幅を比較
        if (x.reso.height > y.reso.height)
        {
            return 1;
        }
        if (x.reso.height < y.reso.height)
        {
            return -1;
        }
        //  リフレッシュレートを比較
        if (x.reso.refreshRate > y.reso.refreshRate)
        {
            return 1;
        }
        if (x.reso.refreshRate < y.reso.refreshRate)
        {
            return -1;
        }
        // Reached only when all four keys are equal.
        return 0;
    }

    //! @brief Screen.resolutions のインデックスで比較する
    //! @brief UnityEngine.Screen.resolutions のインデックスと同じ並び順にする
    public static int CompareIndex(ExtendResolution x, ExtendResolution y)
    {
        // Ascending by index, so after this sort Find returns the lowest-index match.
        if (x.index > y.index)
        {
            return 1;
        }
        if (x.index < y.index)
        {
            return -1;
        }
        return 0;
    }

    //! @brief ピクセル数で判定する
    public static bool PredicateAll(ExtendResolution x)
    {
        if (x.reso.width == matchReso.width && x.reso.height == matchReso.height)
        {
            return true;
        }
        return false;
    }

    //! @brief ピクセル数で判定する
    public static bool PredicatePixels(ExtendResolution x)
    {
        // Refresh rate is not compared, so every rate of one size matches; thinning groups entries
        // this way, and PredicateAll applies the same test.
        if (x.reso.width == matchReso.width && x.reso.height == matchReso.height)
        {
            return true;
        }
        return false;
    }

    //! @brief アスペクト比で判定する
    public static bool PredicateAspectValue(ExtendResolution x)
    {
        // True only when target and candidate fall in the same band of 16:x: (8.5, 10.5) holds
        // 16:9 and 16:10 together, [10.5, 10.7] holds 720x480 at about 10.67, and (10.7, 13.0)
        // holds 4:3 at 12.0 and 720x576 or 1280x1024 at 12.8. A target outside every band, such as
        // 13 or more, never matches.
        float matchAspectVal = CalcAspectValue(matchReso);

        if (matchAspectVal < 10.5f && matchAspectVal > 8.5f &&
            CalcAspectValue(x.reso) < 10.5f && CalcAspectValue(x.reso) > 8.5f)
        {
            return true;
        }
        if (matchAspectVal <= 10.7f && matchAspectVal >= 10.5f &&
            CalcAspectValue(x.reso) <= 10.7f && CalcAspectValue(x.reso) >= 10.5f)
        {
            return true;
        }
        if (matchAspectVal < 13.0f && matchAspectVal > 10.7f &&
            CalcAspectValue(x.reso) < 13.0f && CalcAspectValue(x.reso) >= 10.7)
        {
            return true;
        }
        return false;
    }

    //! @brief 対角線の二乗で判定する
    public static bool PredicateLowerDiagonalSquare(ExtendResolution x)
    {
        // Keeps entries whose diagonal does not exceed the target's.
        if (CalcDiagonalSquare(x.reso) <= CalcDiagonalSquare(matchReso))
        {
            return true;
        }
        return false;
    }

    //! @brief 動的解像度変更テスト用
    //! @brief 解像度リストの作成
    public static void PrepareList()
    {
        CopyAllResolutions();
    }

    //! @brief 指定された解像度を自前のリストから選択する
    //! @param (width)
    //! @param (height)
    //! @return リスト内の検索結果が最も該当する解像度
    public static ExtendResolution ChooseNearestResolution(int width, int height)
    {
        // The predicates read only width and height; refresh rate is zeroed so the target holds no
        // leftover value.
        matchReso.width = width;
        matchReso.height = height;
        matchReso.refreshRate = 0;

        // Screen.resolutions のインデックスで並べ直す
        resolutionsList.Sort(CompareIndex);

        // 一致するものが見つかったら返す
        if (resolutionsList.Exists(PredicatePixels))
        {
            // The list was just sorted by index, so this is the lowest-index entry of the exact
            // size; after thinning there is at most one.
            return resolutionsList.Find(PredicatePixels);
        }

        //  縦幅、横幅が一致するものがなかったら、一致するアスペクト比の候補を探す
        if (resolutionsList.Exists(PredicateAspectValue))
        {
            List<ExtendResolution> list;
            // Candidates in the target's aspect band; if none of them is also no larger by
            // diagonal, control drops to the next step instead of returning.
            list = resolutionsList.FindAll(PredicateAspectValue);
            //  さらに縦幅以下の候補があったら絞る

            if (list.Exists(PredicateLowerDiagonalSquare))
            {
                list = list.FindAll(PredicateLowerDiagonalSquare);
                // The list is still in index order, so this is the highest-index candidate, which
                // need not be the largest. Example on the dummy set, request 1440x900 (16:10.0,
                // squared diagonal 2,883,600): the filters keep 1280x720, 1280x768, 1280x800,
                // 1360x768 and 1366x768, and 1366x768 is returned.
                return list[list.Count - 1];
            }
        }

        //  アスペクト比が一致するものがなかったら、縦幅以下の候補を探す
        if (resolutionsList.Exists(PredicateLowerDiagonalSquare))
        {
            // Sorting by diagonal first makes the last filtered entry the largest one not
            // exceeding the request; the sort stays on resolutionsList until the next call
            // re-sorts by index.
            resolutionsList.Sort(CompareDiagonalSquare);
            List<ExtendResolution> list;
            list = resolutionsList.FindAll(PredicateLowerDiagonalSquare);
            return list[list.Count - 1];
        }

        //  縦幅以下の候補がなかったら、リスト内で一番小さい値を返す
        resolutionsList.Sort(CompareDiagonalSquare);

        // Every entry is larger than the request here; an empty list makes this index throw
        // ArgumentOutOfRangeException.
        return resolutionsList[0];
    }

    //! 現実世界の解像度を全部自前のリストにコピーする
    public static void CopyAllResolutions()
    {
        // Keeps the same list object, so other holders of the reference see it cleared and
        // refilled.
        if (resolutionsList != null)
        {
            resolutionsList.Clear();
        }
        else
        {
            resolutionsList = new List<ExtendResolution>();
        }

        // UnityEngine.Screen.resolutions をコピー
        for (int i = 0; i < Screen.resolutions.Length; i++)
        {
            ExtendResolution tempRes = new ExtendResolution();
            tempRes.index = i;
            tempRes.reso.width = Screen.resolutions[i].width;
            tempRes.reso.height = Screen.resolutions[i].height;
            tempRes.reso.refreshRate = Screen.resolutions[i].refreshRate;
            resolutionsList.Add(tempRes);
        }

        // Runs while index still equals list position, keeping the first entry of each size.
        thinAllResolutions();
    }

    /// <summary>
    /// For each position, gathers every entry of the same size in index order and removes the
    /// second by using its index as a list position, then renumbers all entries and retries that
    /// position. This keeps the lowest-index entry of each size, but needs index to equal position
    /// on entry; on a list sorted otherwise, RemoveAt would drop a different entry. Example: dummy
    /// 640x480 at 60 (0) and at 75 (1) leave only the 60 Hz entry.
    /// </summary>
    public static void thinAllResolutions()
    {
        // リストを全探索して、リフレッシュレートでのみ異なるものを取り除く
        for (int i = 0; i < resolutionsList.Count; i++)
        {
            matchReso = resolutionsList[i].reso;
            List<ExtendResolution> list;
            list = resolutionsList.FindAll(PredicatePixels);
            list.Sort(CompareIndex);

            if (list.Count > 1)
            {
                resolutionsList.RemoveAt(list[1].index);
                for (int j = 0; j < resolutionsList.Count; j++)
                {
                    resolutionsList[j].index = j;
                }
                // Retries the same position, because more duplicates of that size may remain; at i
                // = 0 it becomes -1 and the loop's i++ brings it back to 0.
                i--;
            }
        }
    }

        //! 実機とは別の解像度を追加した自前リストを作成する
    public static void CreateDummyResolutions()
    {
        // Replaces the list with a fixed set of 29 modes and does not read Screen.resolutions.
        if (resolutionsList != null)
        {
            resolutionsList.Clear();
        }
        else
        {
            resolutionsList = new List<ExtendResolution>();
        }

        // ダミーの解像度追加
        ExtendResolution tempRes = new ExtendResolution();
        // index is set from Count before Add, so it equals the entry's position as thinning
        // requires; the set is not in diagonal order, since 1366x768 comes before 1280x960.
        tempRes.index = resolutionsList.Count; tempRes.reso.width = 640; tempRes.reso.height = 480; tempRes.reso.refreshRate = 60;
        resolutionsList.Add(tempRes);

        tempRes = new ExtendResolution();
        tempRes.index = resolutionsList.Count; tempRes.reso.width = 640; tempRes.reso.height = 480; tempRes.reso.refreshRate = 75;
        resolutionsList.Add(tempRes);

        tempRes = new ExtendResolution();
        tempRes.index = resolutionsList.Count; tempRes.reso.width = 720; tempRes.reso.height = 480; tempRes.reso.refreshRate = 29;
        resolutionsList.Add(tempRes);

        tempRes = new ExtendResolution();
        tempRes.index = resolutionsList.Count; tempRes.reso.width = 720; tempRes.reso.height = 480; tempRes.reso.refreshRate = 59;
        resolutionsList.Add(tempRes);

        tempRes = new ExtendResolution();
        tempRes.index = resolutionsList.Count; tempRes.reso.width = 720; tempRes.reso.height = 480; tempRes.reso.refreshRate = 60;
        resolutionsList.Add(tempRes);

        tempRes = new ExtendResolution();
        tempRes.index = resolutionsList.Count; tempRes.reso.width = 720; tempRes.reso.height = 480; tempRes.reso.refreshRate = 75;
        resolutionsList.Add(tempRes);

        tempRes = new ExtendResolution();
        tempRes.index = resolutionsList.Count; tempRes.reso.width = 720; tempRes.reso.height = 576; tempRes.reso.refreshRate = 25;
        resolutionsList.Add(tempRes);

        tempRes = new ExtendResolution();
        tempRes.index = resolutionsList.Count; tempRes.reso.width = 720; tempRes.reso.height = 576; tempRes.reso.refreshRate = 50;
        resolutionsList.Add(tempRes);

        tempRes = new ExtendResolution();
        tempRes.index = resolutionsList.Count; tempRes.reso.width = 720; tempRes.reso.height = 576; tempRes.reso.refreshRate = 60;
        resolutionsList.Add(tempRes);

        tempRes = new ExtendResolution();
        tempRes.index = resolutionsList.Count; tempRes.reso.width = 720; tempRes.reso.height = 576; tempRes.reso.refreshRate = 75;
        resolutionsList.Add(tempRes);

        tempRes = new ExtendResolution();
        tempRes.index = resolutionsList.Count; tempRes.reso.width = 800; tempRes.reso.height = 600; tempRes.reso.refreshRate = 75;
        resolutionsList.Add(tempRes);

        tempRes = new ExtendResolution();
        tempRes.index = resolutionsList.Count; tempRes.reso.width = 1024; tempRes.reso.height = 768; tempRes.reso.refreshRate = 75;
        resolutionsList.Add(tempRes);

        tempRes = new ExtendResolution();
        tempRes.index = resolutionsList.Count; tempRes.reso.width = 1152; tempRes.reso.height = 864; tempRes.reso.refreshRate = 75;
        resolutionsList.Add(tempRes);

        tempRes = new ExtendResolution();
        tempRes.index = resolutionsList.Count; tempRes.reso.width = 1280; tempRes.reso.height = 720; tempRes.reso.refreshRate = 50;
        resolutionsList.Add(tempRes);

        tempRes = new ExtendResolution();
        tempRes.index = resolutionsList.Count; tempRes.reso.width = 1280; tempRes.reso.height = 720; tempRes.reso.refreshRate = 59;
        resolutionsList.Add(tempRes);

        tempRes = new ExtendResolution();
        tempRes.index = resolutionsList.Count; tempRes.reso.width = 1280; tempRes.reso.height = 720; tempRes.reso.refreshRate = 60;
        resolutionsList.Add(tempRes);

        tempRes = new ExtendResolution();
        tempRes.index = resolutionsList.Count; tempRes.reso.width = 1280; tempRes.reso.height = 768; tempRes.reso.refreshRate = 60;
        resolutionsList.Add(tempRes);

        tempRes = new ExtendResolution();
        tempRes.index = resolutionsList.Count; tempRes.reso.width = 1280; tempRes.reso.height = 800; tempRes.reso.refreshRate = 60;
        resolutionsList.Add(tempRes);

        tempRes = new ExtendResolution();
        tempRes.index = resolutionsList.Count; tempRes.reso.width = 1360; tempRes.reso.height = 768; tempRes.reso.refreshRate = 60;
        resolutionsList.Add(tempRes);

        tempRes = new ExtendResolution();
        tempRes.index = resolutionsList.Count; tempRes.reso.width = 1366; tempRes.reso.height = 768; tempRes.reso.refreshRate = 60;
        resolutionsList.Add(tempRes);

        tempRes = new ExtendResolution();
        tempRes.index = resolutionsList.Count; tempRes.reso.width = 1280; tempRes.reso.height = 960; tempRes.reso.refreshRate = 60;
        resolutionsList.Add(tempRes);

        tempRes = new ExtendResolution();
        tempRes.index = resolutionsList.Count; tempRes.reso.width = 1280; tempRes.reso.height = 1024; tempRes.reso.refreshRate = 60;
        resolutionsList.Add(tempRes);

        tempRes = new ExtendResolution();
        tempRes.index = resolutionsList.Count; tempRes.reso.width = 1600; tempRes.reso.height = 900; tempRes.reso.refreshRate = 60;
        resolutionsList.Add(tempRes);

        tempRes = new ExtendResolution();
        tempRes.index = resolutionsList.Count; tempRes.reso.width = 1600; tempRes.reso.height = 1024; tempRes.reso.refreshRate = 60;
        resolutionsList.Add(tempRes);

        tempRes = new ExtendResolution();
        tempRes.index = resolutionsList.Count; tempRes.reso.width = 1600; tempRes.reso.height = 1200; tempRes.reso.refreshRate = 60;
        resolutionsList.Add(tempRes);

        tempRes = new ExtendResolution();
        tempRes.index = resolutionsList.Count; tempRes.reso.width = 1920; tempRes.reso.height = 1080; tempRes.reso.refreshRate = 25;
        resolutionsList.Add(tempRes);

        tempRes = new ExtendResolution();
        tempRes.index = resolutionsList.Count; tempRes.reso.width = 1920; tempRes.reso.height = 1080; tempRes.reso.refreshRate = 29;
        resolutionsList.Add(tempRes);

        tempRes = new ExtendResolution();
        tempRes.index = resolutionsList.Count; tempRes.reso.width = 1920; tempRes.reso.height = 1080; tempRes.reso.refreshRate = 50;
        resolutionsList.Add(tempRes);

        tempRes = new ExtendResolution();
        tempRes.index = resolutionsList.Count; tempRes.reso.width = 1920; tempRes.reso.height = 1080; tempRes.reso.refreshRate = 59;
        resolutionsList.Add(tempRes);

        // Thinning leaves 17 sizes, each with its first-listed rate, e.g. 720x480 at 29 and
        // 1920x1080 at 25.
        thinAllResolutions();
    }
}
