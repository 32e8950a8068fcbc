/*
 * Before printing, removes any saved extra print item that is no longer a column of the group's
 * report view, and tells the user which ones were removed.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using mm50simple;

namespace mm60report列名選択
{
    /// <summary>
    /// 帳票の印字項目（団体ごとの追加印字項目 mm40_帳票追加印字項目）の印刷前のチェック
    /// </summary>
    public static class mm60印字項目チェック
    {
        /// <summary>
        /// 追加印字項目のうち、団体の帳票のデータ（mm40_dNNN_帳票_v）にない列を設定から外し、そのことを知らせる。
        /// </summary>
        public static void doCheck(mm団体 dn, string 帳票キー)
        {
            HashSet<string> 列 = get帳票列名(dn);
            DataTable dt = mm40Database.doSqlQuery("select [データ項目] from [mm40_帳票追加印字項目] where [団体番号] = " + dn.id + " order by [順番]");
            // Saved items are read in 順番 order, and only those missing from the view's column set
            // are kept.
            List<string> ない項目 = dt.Rows.Cast<DataRow>().Select(r => r["データ項目"].sqlCString()).Where(s => !列.Contains(s)).ToList();
            if (ない項目.Count == 0)
            {
                return;
            }
            foreach (string s in ない項目)
            {
                // Removes every row of the group with that item name; quotes are doubled in the
                // literal.
                mm40Database.doSqlExec(string.Format("delete from [mm40_帳票追加印字項目] where [団体番号] = {0} and [データ項目] = N'{1}'", dn.id, s.Replace("'", "''")));
            }
            // The message names the 帳票キー and lists the removed items one per line.
            MessageBox.Show("次の印字項目は帳票のデータにないので、印字項目の設定から外しました。（" + 帳票キー + "）" + System.Environment.NewLine + System.Environment.NewLine
                + string.Join(System.Environment.NewLine, ない項目), "帳票印刷", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>団体の帳票のデータの列名</summary>
        public static HashSet<string> get帳票列名(mm団体 dn)
        {
            // "where 1 = 0" returns no rows but full column metadata; group 7 reads
            // mm40_d007_帳票_v.
            DataTable dt = mm40Database.doSqlQuery(string.Format("select * from [mm40_d{0:000}_帳票_v] where 1 = 0", dn.id));
            return new HashSet<string>(dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        }
    }
}
