/*
 * Copies a DataTable into a new Excel workbook through COM interop and leaves Excel visible with
 * the workbook unsaved. The first sheet gets the kept column names in row 1 and one sheet row per
 * table row below.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;

namespace mm50simple.mmExcel
{
    /// <summary>
    /// 表をエクセルに出力する
    /// </summary>
    public static class mmEngエクセル出力
    {
        /// <summary>新しいブックの 1 行目に列名、2 行目からデータを書いてエクセルを表示する。除外列の列は出さない</summary>
        public static void doCreateWorkbook(DataTable dt, List<string> 除外列)
        {
            // A null 除外列 keeps every column, and names are matched exactly.
            List<DataColumn> cols = dt.Columns.Cast<DataColumn>()
                .Where(c => 除外列 == null || !除外列.Contains(c.ColumnName)).ToList();

            var xlApp = new Excel.Application();
            Excel.Workbook wb = xlApp.Workbooks.Add();
            var ws = (Excel.Worksheet)wb.Worksheets[1];
            for (int j = 0; j < cols.Count; j++)
            {
                // Excel cells are 1-based, so table column j lands in sheet column j + 1.
                ws.Cells[1, j + 1].Value = cols[j].ColumnName;
            }
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                for (int j = 0; j < cols.Count; j++)
                {
                    object v = dt.Rows[i][cols[j]];
                    // Table row i goes to sheet row i + 2 because row 1 holds the headers. DBNull
                    // is written as null so that the cell stays empty.
                    ws.Cells[i + 2, j + 1].Value = (v is System.DBNull) ? null : v;
                }
            }
            xlApp.Visible = true;
        }
    }
}
