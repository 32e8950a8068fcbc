/*
 * Opens FormMain for the group passed in. It records the group and an optional list of selected
 * checkup numbers, then passes on the search condition args[0] and the sort order args[1] when
 * they are present. It counts the rows the condition selects in the group's report view to set the
 * page row count, and calls showWindow with 10 when a selection was passed, otherwise with 1.
 */
using System.Collections.Generic;
using mm50simple;

namespace mm50Report
{
    /// <summary>
    /// 帳票印刷のプラグイン：団体の健診データの帳票をプレビュー・印刷・PDF出力する画面を開く。
    /// pa.args[0] 検索条件、pa.args[1] 並び順、pa.obj 印刷する健診データ番号（List&lt;int&gt;）
    /// </summary>
    public class mmPlugin : mmPluginBase
    {
        internal mm団体 xActive団体;
        /// <summary>一覧で選んだ健診データ番号。なければ null</summary>
        internal List<int> mm健診データ番号;

        public override void doInit()
        {
        }

        public override void doShow(mmPluginParameter pa)
        {
            xActive団体 = pa.団体;
            // The as cast gives null when obj is missing or not a List<int>, and that null leads
            // to showWindow(1).
            mm健診データ番号 = pa.obj as List<int>;

            FormMain frm = new FormMain();
            frm.mmActivePlugin = this;
            frm.団体番号 = xActive団体.id.ToString();
            if (pa.args != null && pa.args.Length > 0)
            {
                frm.検索条件 = pa.args[0];
            }
            if (pa.args != null && pa.args.Length > 1)
            {
                frm.並び順 = pa.args[1];
            }
            // 選択している人は渡された先頭の健診、ページは渡された健診のすべて
            frm.ページ先頭行 = 1;
            // The group id is padded to three digits, so id 7 gives mm40_d007_帳票_v, and the
            // condition text is appended unchanged after where.
            string sql = string.Format("select count(*) from [mm40_d{0:000}_帳票_v]", xActive団体.id) + (string.IsNullOrEmpty(frm.検索条件) ? "" : " where " + frm.検索条件);
            frm.ページ行数 = mm40Database.sqlCInt(mm40Database.doSqlQuery(sql).Rows[0][0]);
            // 一覧で選んだ健診があるときは、そのすべてを印刷する
            frm.showWindow(mm健診データ番号 != null ? 10 : 1);
        }
    }
}
