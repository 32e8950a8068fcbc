/*
 * Opens the plugin's dialog for the current group and screening year, then reports whether a
 * per-group table was modified while the dialog was open. doShow stores the group and year where
 * FormMain can reach them through mmActivePlugin and then sets xStatus, which Status exposes.
 */
using System;
using System.Data;
using mm50simple;

namespace mm50PlgSvMyData
{
    public class mmPlugin : mmPluginBase
    {
        internal mm団体 xActive団体 = null;
        internal DateTime x健診年度 = default(DateTime);
        internal int xStatus = 0;

        public int Status { get { return xStatus; } }

        // バージョン情報
        public string Version { get { return Norrevo.Multimarker.Utils.mm50DllUtils.myAppVersion(); } }


        // 未使用。抽象メソッド。
        public override void doExec(mmPluginParameter pa, int nType) { }

        /// <summary>
        /// 初期化処理。プラグインロード後の最初の処理。
        /// (例）プラグインメニューの定義や、データベースIDの設定
        /// </summary>
        public override void doInit()
        {
        }

        public override void doShow(mmPluginParameter pa)
        {
            DateTime dt_親 = pa.健診年度;
            // The cast goes through object so it compiles whatever the declared type of 親フォーム is.
            // It throws InvalidCastException at run time if the value is not a Form.
            System.Windows.Forms.Form 親 = (System.Windows.Forms.Form)(object)pa.親フォーム;
            xActive団体 = pa.団体;
            x健診年度 = pa.健診年度;

            // 処理前の日時を取得
            DateTime dtDateStart = DateTime.Now;

            FormMain f = new FormMain();
            f.mmActivePlugin = this;
            f.ShowDialog(親);

            // 更新日付を確認する
            // テーブルの最終更新日付と 処理開始日付を比較して
            // 新しいなら更新されてることにする
            string sql = $"select modify_date from sys.tables where name = 'mm60_d{xActive団体.id:000}_マイデータ_001'";
            // The group id is padded to three digits, so id 12 gives mm60_d012_マイデータ_001. Rows[0]
            // requires that table to exist.
            DataTable dtTbl = mm40Database.doSqlQuery(sql);
            DateTime dt = Convert.ToDateTime(dtTbl.Rows[0][0]);
            // The status is 1 only when the modify date is strictly later than the time recorded
            // before the dialog opened.
            xStatus = dt > dtDateStart ? 1 : 0;
        }

        /// <summary>
        /// プラグインタイトル
        /// </summary>
        /// <example>")" という文字列が含まれている場合、文字列がその前後で切断されて正しく表示されません</example>
        public string タイトル { get { return Norrevo.Multimarker.Utils.mm50DllUtils.myAppTitle(); } }

        /// <summary>
        /// プラグイン説明
        /// </summary>
        public string 説明 { get { return Norrevo.Multimarker.Utils.mm50DllUtils.myAppDescription(); } }

        public bool Enabled { get { return true; } }
    }
}
