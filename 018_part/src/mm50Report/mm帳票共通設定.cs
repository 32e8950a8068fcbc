/*
 * Reads and writes per-group integer settings in mm40_帳票共通設定, which has one column per setting and
 * one row per 団体番号. The instance properties pass mmActive団体 to the static x読む and x保存, so it must
 * be set before any property is used. Every read comes back as 1 or 2, which is then cast to the
 * matching enum.
 */
using System.Data;
using mm50ReportBase;
using mm50simple;

namespace mm50Report
{
    /// <summary>
    /// 帳票の印字の設定（団体ごと、mm40_帳票共通設定）
    /// </summary>
    internal class mm帳票共通設定
    {
        public mm団体 mmActive団体 { private get; set; }

        public mmPlugin帳票Base.HbA1c経年印字形式_e HbA1c印字形式
        {
            get { return (mmPlugin帳票Base.HbA1c経年印字形式_e)x読む(mmActive団体, "HbA1c印字形式"); }
            set { x保存(mmActive団体, "HbA1c印字形式", (int)value); }
        }

        public mmPlugin帳票Base.年齢印字形式_e 年齢印字形式
        {
            get { return (mmPlugin帳票Base.年齢印字形式_e)x読む(mmActive団体, "年齢設定"); }
        }

        public mmPlugin帳票Base.並び順形式_e 並び順形式
        {
            get { return (mmPlugin帳票Base.並び順形式_e)x読む(mmActive団体, "並び順形式"); }
            set { x保存(mmActive団体, "並び順形式", (int)value); }
        }

        /// <summary>団体の設定（1 か 2）。なければ 1</summary>
        internal static int x読む(mm団体 dn, string 列)
        {
            DataTable dt = mm40Database.doSqlQuery("select [" + 列 + "] from [mm40_帳票共通設定] where [団体番号] = " + dn.id);
            // A missing row, or any stored value other than 2 (for example 0 or 3), reads as 1.
            int n = dt.Rows.Count == 0 ? 0 : mm40Database.sqlCInt(dt.Rows[0][0]);
            return n == 2 ? 2 : 1;
        }

        internal static void x保存(mm団体 dn, string 列, int 値)
        {
            // Inserts a row when the group has none; otherwise it updates only the named column in
            // the existing row.
            DataTable dt = mm40Database.doSqlQuery("select count(*) from [mm40_帳票共通設定] where [団体番号] = " + dn.id);
            if (mm40Database.sqlCInt(dt.Rows[0][0]) == 0)
            {
                mm40Database.doSqlExec(string.Format("insert into [mm40_帳票共通設定] ([団体番号], [{0}]) values ({1}, {2})", 列, dn.id, 値));
            }
            else
            {
                mm40Database.doSqlExec(string.Format("update [mm40_帳票共通設定] set [{0}] = {2} where [団体番号] = {1}", 列, dn.id, 値));
            }
        }
    }
}
