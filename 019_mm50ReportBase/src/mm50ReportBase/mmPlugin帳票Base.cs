/*
 * Base for report plugins: the host sets the print target database, group ID, search target,
 * search condition, sort order and output row range through write-only properties. It reads the
 * report name and SectionReport object back from subclasses. The age, sort-order and HbA1c
 * print-format options are overridable settings. The HbA1c helpers work in two places: sqlHbA1c対策
 * rewrites the SQL column list before querying, and HbA1c対策マーク付け tags printed text boxes
 * afterwards.
 */
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.SectionReportModel;
using mm50simple;
using System;
using System.IO;
using System.Reflection;

namespace mm50ReportBase {
    public abstract partial class mmPlugin帳票Base: mmPluginBase {
        public enum 年齢印字形式_e {
            年度末年齢 = 1,
            健診日年齢 = 2
        }

        public enum 並び順形式_e {
            年齢に対して昇順 = 1,
            年齢に対して降順 = 2
        }

        public enum HbA1c経年印字形式_e {
            NGSPのみ = 1,
            NGSPとJDSの混在 = 2
        }

        /// <summary>
        /// 印刷対象のデータベースを指定する
        /// </summary>
        public abstract string 印刷対象 { set; }

        /// <summary>
        /// 団体ＩＤを指定する
        /// </summary>
        public abstract string 団体ID { set; }

        /// <summary>
        /// 検索対象の印刷対象データベースに対して、さらに対象を限定する場合に指定する。
        /// </summary>
        public abstract string 検索対象 { set; }

        /// <summary>
        /// 検索対象の絞り込み条件を指定する。
        /// </summary>
        public abstract string 検索条件 { set; }

        /// <summary>
        /// 検索結果の並び順を指定する。
        /// </summary>
        public abstract string 検索結果並び順 { set; }
        public abstract string 出力開始行 { set; }
        public abstract string 出力終了行 { set; }

        public virtual 年齢印字形式_e 年齢印字形式 { get; set; }
        public virtual 並び順形式_e 並び順形式 { get; set; }
        public virtual HbA1c経年印字形式_e HbA1c経年印字形式 { get; set; }

        /// <summary>
        /// デザイン画面で編集する帳票の名称。
        /// </summary>
        public abstract string 帳票名称 { get; }

        /// <summary>
        /// 帳票オブジェクト本体への参照。
        /// </summary>
        public abstract SectionReport ReportObject { get; }

        public virtual void doShowSetting() {}
        public virtual bool isExist設定画面() { return false; }
        public void doTest() {}

        /// <summary>
        /// dllがあるフォルダを示す文字列を返す
        /// </summary>
        /// <returns></returns>
        public static string getDllFolder() {
            // GetCallingAssembly gives the assembly of the method that called getDllFolder, so the
            // folder returned is the caller's dll folder.
            return Path.GetDirectoryName(Assembly.GetCallingAssembly().Location);
        }

        /// <summary>
        /// NGSPのみで印字するとき、Sql中の[ＨｂＡ１ｃ]を[ＨｂＡ１ｃ_ＮＧＳＰ]に置き換える。
        /// [ＨｂＡ１ｃ_ＮＧＳＰ]がすでに記載されているときは置換えを行わない。
        /// </summary>
        /// <param name="sqlCols">Sqlの項目</param>
        /// <param name="HbA1c形式">HbA1c経年印字形式</param>
        /// <returns></returns>
        public static string sqlHbA1c対策(string sqlCols, HbA1c経年印字形式_e HbA1c形式) {
            // The column is aliased back to [ＨｂＡ１ｃ], so report fields bound to that name keep
            // working. For example, "[ＨｂＡ１ｃ], [氏名]" becomes "[ＨｂＡ１ｃ_ＮＧＳＰ] as [ＨｂＡ１ｃ], [氏名]". If
            // the NGSP column already appears, the list is left as is.
            if (
                HbA1c形式 == HbA1c経年印字形式_e.NGSPのみ
                && !sqlCols.Contains("[ＨｂＡ１ｃ_ＮＧＳＰ]")
            ) {
                sqlCols = sqlCols.Replace("[ＨｂＡ１ｃ]", "[ＨｂＡ１ｃ_ＮＧＳＰ] as [ＨｂＡ１ｃ]");
            }
            return sqlCols;
        }

        private static bool isBefore2012(string date) {
            DateTime dt;
            // 3か月戻した日付の年が2012以下、つまり2013年3月末以前かどうか
            if (DateTime.TryParse(date, out dt)) {
                // Moving back three months maps the April–March fiscal year onto a calendar year.
                // For example, 2013-03-31 becomes 2012-12-31 and returns true, while 2013-04-01
                // becomes 2013-01-01 and returns false. An unparseable date returns false.
                if (dt.AddMonths(-3).Year <= 2012) {
                    return true;
                }
            }

            return false;
        }

        private string HbA1c対策文字 { get { return "(J)"; } }

        /// <summary>
        /// ＮＧＳＰ／ＪＤＳ混在表記で印字する場合
        /// 2012年度以前の受診日のＨｂＡ１ｃにはマーク(J)をつける
        /// </summary>
        /// <param name="fld">印字項目</param>
        /// <param name="表示部品名"></param>
        /// <param name="date">印字した項目に対応する受診日</param>
        public void HbA1c対策マーク付け(TextBox fld, String 表示部品名, String date) {
            // All four conditions must hold, so blank or whitespace-only fields and fields whose
            // part name lacks "HbA1c" get no mark.
            if (HbA1c経年印字形式 == HbA1c経年印字形式_e.NGSPとJDSの混在
                && 表示部品名.Contains("HbA1c")
                && fld.Text.Trim() != ""
                && isBefore2012(date)
            ) {
                // The mark is appended to the current text, so calling this twice on the same box
                // adds it twice.
                fld.Text += HbA1c対策文字;
            }
        }

        /// <summary>
        /// mmコメント
        /// </summary>
        public virtual string mmコメント { get; set; }
    }
}
