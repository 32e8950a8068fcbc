/*
 * Parses args[0] as a health-check record number and queries the group's common view for that row.
 * It then shows the row in a uc心血管リスク層別化 control, hosted in a fixed-size window owned by the
 * parent form.
 */
using System;
using System.Data;
using System.Windows.Forms;
using mm50simple;

namespace mm70Plg個人詳細
{
    /// <summary>
    /// 個人詳細：1 件の健診データ（args[0] = 健診データ番号）の心血管リスク層別化を表示する
    /// </summary>
    public class mmPlugin : mmPluginBase
    {
        public override void doInit()
        {
        }

        public override void doShow(mmPluginParameter pa)
        {
            mm団体 dn = pa.団体;
            // int.Parse throws on text that is not a number, so only an integer is formatted into
            // the SQL below.
            int id = int.Parse(pa.args[0]);

            DataTable rs = mm40Database.doSqlQuery(string.Format(
                "select * from [{0}] where [健診_健診データ番号] = {1}", dn.Tables.sql共通, id));
            if (rs.Rows.Count == 0)
            {
                // No matching row means no window is opened; the exception goes to the caller.
                throw new ApplicationException(string.Format("健診データが見つかりません。（健診データ番号 {0}）", id));
            }

            uc心血管リスク層別化 uc = new uc心血管リスク層別化();
            Form frm = new Form();
            frm.Text = "個人詳細 - " + mm40Database.sqlCString(rs.Rows[0]["個人_名前漢字"]);
            frm.Icon = 実行環境.AppIcon;
            frm.StartPosition = FormStartPosition.CenterParent;
            // Taken from the control's designed size before docking, so the window fits the
            // control exactly.
            frm.ClientSize = uc.Size;
            frm.FormBorderStyle = FormBorderStyle.FixedSingle;
            frm.MaximizeBox = false;
            uc.Dock = DockStyle.Fill;
            frm.Controls.Add(uc);
            uc.doShow(rs);
            // Show with an owner is modeless; the window stays above the parent, and control
            // returns at once.
            frm.Show(pa.親フォーム);
        }
    }
}
