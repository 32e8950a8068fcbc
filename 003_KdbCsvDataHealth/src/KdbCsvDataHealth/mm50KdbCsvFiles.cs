/*
 * Scans the top level of a folder for CSV files and sorts each one into a holder. Each file's
 * extension-less name is tested as a regular expression against the worksheet names in three key
 * tables. The holder keeps one path per single-file key and a list of paths per monthly or mixed
 * key. Single-file patterns are tried first, and a file matched there is not tested against the
 * other two tables. Counts read back from the holder then become a status message. It lists single
 * and mixed keys with no file, and monthly keys with fewer than twelve files. Each doExec call
 * replaces mmファイル一覧, so it must run before the holder is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.IO;

namespace KdbCsvDataHealth {
    /// <summary>
    /// CSVファイルの読み込み処理
    /// </summary>
    internal class mm50KdbCsvFiles {
        /// <summary>
        /// CSVファイルの情報
        /// </summary>
        internal mmFiles mmファイル一覧 {
            get;
            set;
        }

        /// <summary>
        /// CSVファイルを抽出します。
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="statusMessage"></param>
        internal void doExec(string folderPath, out string statusMessage) {
            // A fresh holder on every call means paths found by an earlier run never mix with this
            // one.
            mmファイル一覧 = new mmFiles();
            
            // 対象ファイルはトップフォルダに格納
            string[] filePaths = Directory.GetFiles(folderPath,"*.csv"
                ,SearchOption.TopDirectoryOnly);

            // 月毎単一ファイル
            foreach (var path in filePaths) {
                bool 対象 = false;

                // Only the bare name is matched, so folder names and the .csv extension cannot
                // affect which pattern applies.
                string fileName = Path.GetFileNameWithoutExtension(path);

                // The dictionary value (the worksheet name) is used as the pattern, not the key. A
                // name only has to contain that text somewhere, and the full-width brackets in it
                // are ordinary characters to the regex engine. Matching stops at the first key
                // that hits.
                foreach (var index in diSingleCsvFileNames.Keys) {
                    if(Regex.IsMatch(fileName, diSingleCsvFileNames[index]) == true) {
                        // 取り込み対象にする
                        mmファイル一覧.doSetSingleFile(index, path);
                        // If two files match the same single key, doSetSingleFile overwrites the
                        // path, so only the last one is kept and the count stays 1.
                        対象 = true;
                        break;
                    }
                }

                if(対象) {
                    continue;
                }


                // Only the first matching key is used. A name that matches both this table and the
                // mixed table is added to the holder twice, once under each key.
                var lstFlgAkindKeys = diMultiCsvFileNames.Where(pa => Regex.IsMatch(fileName, pa.Value)).Select(pa => pa.Key).ToList();
                if (lstFlgAkindKeys.Count > 0) {
                    mmファイル一覧.doSetMultiFile(lstFlgAkindKeys[0], path);
                }

                // For key 49 every matching file is appended, so files of this kind accumulate in
                // a list like the monthly ones.
                var lstFlgMonthKeys = diSingleMultiCsvFileNames.Where(pa => Regex.IsMatch(fileName, pa.Value)).Select(pa => pa.Key).ToList();
                if (lstFlgMonthKeys.Count > 0) {
                    mmファイル一覧.doSetMultiFile(lstFlgMonthKeys[0], path);
                }
            }


            // 不足のファイルは次の帳票で使用されるため、
            // ファイルが無い場合はプレゼンにて問題と表示する
            ;
            {
                List<string> lstMsgs = new List<string>();

                Dictionary<string, int> diCount = new Dictionary<string, int>();
                
                foreach (var pa in diSingleCsvFileNames.Keys) {
                    // mmGetFileCount yields 1 for any stored single key, so a value of 0 here
                    // means no file name matched that key.
                    diCount[pa] = mmファイル一覧.mmGetFileCount(pa);
                }

                var lstFlgAkinds = diCount.Where(pa => pa.Value == 0).Select(pa => pa.Key).ToList();


                // The same dictionary is reused for the next table, so it is cleared first to keep
                // keys from the single table out of the mixed check.
                diCount.Clear();
                
                foreach (var pa in diSingleMultiCsvFileNames.Keys) {
                    diCount[pa] = mmファイル一覧.mmGetFileCount(pa);
                }

                var lstSingleMultis = diCount.Where(pa => pa.Value == 0).Select(pa => pa.Key).ToList();


                // The heading and the trailing blank line are added only when at least one single
                // or mixed key is missing, so the blank line separates this block from the monthly
                // block below.
                if(lstFlgAkinds.Count > 0 || lstSingleMultis.Count > 0) {
                    lstMsgs.Add("下記のCSVファイルが見つかりませんでした。");

                    if (lstFlgAkinds.Count > 0) {
                        // Each entry reads as key then worksheet name, e.g. "・1 地域の全体像の把握".
                        lstMsgs.AddRange(lstFlgAkinds.Select(s => string.Format("・{0} {1}"
                            ,s,diSingleCsvFileNames[s])).ToList());
                    }

                    if (lstSingleMultis.Count > 0) {
                        lstMsgs.AddRange(lstSingleMultis.Select(s => string.Format("・{0} {1}"
                            ,s,diSingleMultiCsvFileNames[s])).ToList());
                    }

                    lstMsgs.Add("");
                }


                diCount.Clear();
                foreach (var pa in diMultiCsvFileNames.Keys) {
                    diCount[pa] = mmファイル一覧.mmGetFileCount(pa);
                }

                // Any count below 12 is reported, including 0. For example, key "10" with 9 files
                // gives the line "・10 厚生労働省様式（様式１－１） 9ファイル". Counts above 12 are not reported.
                var lstNoMonths = diCount.Where(pa => pa.Value < 12).Select(pa => pa.Key).ToList();

                if (lstNoMonths.Count > 0) {
                    lstMsgs.Add("下記のCSVファイルは12ファイル（1年分）見つかりませんでした。");

                    lstMsgs.AddRange(lstNoMonths.Select(s => string.Format("・{0} {1} {2}ファイル"
                        , s, diMultiCsvFileNames[s], diCount[s])).ToArray());
                    lstMsgs.Add("");
                }

                // With nothing missing the list is empty and statusMessage becomes an empty
                // string.
                statusMessage = string.Join(Environment.NewLine, lstMsgs.ToArray());
            }
        }



        /// <summary>
        /// CSVファイル名パターン（ファイル毎に１つのCSV）
        /// とそれに対応するExcelワークシート名のセット
        /// </summary>
        private Dictionary<string, string> diSingleCsvFileNames = new Dictionary<string, string>() { 
            {"1","地域の全体像の把握"}
            ,{"3","健診・医療・介護データからみる地域の健康課題"}
            ,{"5-1","人口及び被保険者の状況_1" }
            ,{"5-2","人口及び被保険者の状況_2" }
            ,{"13","厚生労働省様式（様式３－１）"}
            ,{"14","厚生労働省様式（様式３－２）"}
            ,{"15","厚生労働省様式（様式３－３）"}
            ,{"16","厚生労働省様式（様式３－４）"}
            ,{"17","厚生労働省様式（様式３－５）"}
            ,{"18","厚生労働省様式（様式３－６）"}
            ,{"19","厚生労働省様式（様式３－７）"}
            ,{"23","厚生労働省様式（様式６－２～７）"}
            ,{"24","厚生労働省様式（様式６－８）"}
            ,{"26","厚生労働省様式（様式６－１０）"}
            ,{"47","要介護（支援）者認定状況"}
        };
        /// <summary>
        /// CSVファイル名パターン（月毎にファイルがある）
        /// とそれに対応するExcelワークシート名のセット
        /// </summary>
        private Dictionary<string, string> diMultiCsvFileNames = new Dictionary<string, string>() { 
            {"10","厚生労働省様式（様式１－１）"}
            ,{"11","厚生労働省様式（様式２－１）"}
            ,{"12","厚生労働省様式（様式２－２）"}
        };
        /// <summary>
        /// CSVファイル名パターン
        /// （ファイル毎に１つのCSV、被保険者番号を省いたファイルと
        /// あるファイルがある）
        /// とそれに対応するExcelワークシート名のセット
        /// </summary>
        private Dictionary<string, string> diSingleMultiCsvFileNames = new Dictionary<string, string>() { 
            {"49","要介護（支援）者突合状況"}
        };


        /// <summary>
        /// CSVファイルリスト保持クラス
        /// </summary>
        internal class mmFiles {
            /// <summary>
            /// 単一ファイル
            /// </summary>
            /// <param name="key">キー</param>
            /// <param name="path">パス</param>
            internal void doSetSingleFile(string key,string path) {
                // The indexer assignment replaces any earlier path for the key instead of throwing
                // on a duplicate.
                singleCsvFilePath[key] = path;
            }

            /// <summary>
            /// 複数ファイル
            /// </summary>
            /// <param name="key">キー</param>
            /// <param name="path">パス</param>
            internal void doSetMultiFile(string key, string path) {
                // The list for a key is created on its first path, so keys with no files never
                // appear in multiCsvFilePath.
                if(!multiCsvFilePath.ContainsKey(key)) {
                    multiCsvFilePath[key] = new List<string>();
                }

                multiCsvFilePath[key].Add(path);
            }

            /// <summary>
            /// Returns 1 for a single key, the list length for a monthly or mixed key, and 0 when
            /// the key was never stored. The single table is checked first, so a key present in
            /// both returns 1.
            /// </summary>
            internal int mmGetFileCount(string key) {
                if(singleCsvFilePath.ContainsKey(key)) {
                    return 1;
                }

                else if(multiCsvFilePath.ContainsKey(key)) {
                    return multiCsvFilePath[key].Count;
                }

                return 0;
            }

            /// <summary>
            /// 単一ファイル取得
            /// </summary>
            /// <param name="key">キー</param>
            /// <returns>パス</returns>
            internal string mmGetSingleFilePath(string key) {
                if(singleCsvFilePath.ContainsKey(key)) {
                    return singleCsvFilePath[key];
                }
                // An empty string signals "no file", and mm50KdbExcel.doCopyCsvToSheet checks for
                // exactly that value.
                return "";
            }

            /// <summary>
            /// 複数ファイル取得
            /// </summary>
            /// <param name="key">キー</param>
            /// <returns>パス</returns>
            internal List<string> mmGetMultiFilePaths(string key) {
                if(multiCsvFilePath.ContainsKey(key)) {
                    return multiCsvFilePath[key];
                }

                // Null signals "no files"; mm50KdbExcel.doAddCsvCellsToSheet checks for it before
                // looping. The returned list is the stored one, so changes to it affect the
                // holder.
                return null;
            }


            #region 内部保持データ


            /// <summary>
            /// 単一ファイル保持値
            /// </summary>
            private Dictionary<string, string> singleCsvFilePath = new Dictionary<string, string>();
            /// <summary>
            /// 複数ファイル保持値
            /// </summary>
            private Dictionary<string, List<string>> multiCsvFilePath = new Dictionary<string, List<string>>();
            #endregion
        }
    }
}
