/*
 * Drives Excel through COM to build a report worksheet from DataTables. doOpen must run first to
 * fill xlsApp. doAddSheet then adds a named sheet, which doCopyDataTable, doMergeCells and
 * doAutoFit look up by name in the active workbook, and doShow finally makes Excel visible.
 * xCopyToSheet writes each table as a single array, using xGetCellA1 for column letters.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace kdbPlg疾病管理 {
    public class mmEngAdoExcel {

        /// <summary>
        /// Null until doOpen runs; every method except doClose uses it without a check.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Application xlsApp = null;

        /// <summary>
        /// Excelアプリケーションを起動状態にする。すでに起動していればアクティブにする。new直後に実行する必要がある。
        /// </summary>
        public void doOpen() {
            try {

                // Creates a new COM object from the fixed class ID and casts it to the Excel
                // Application interface; any failure is rethrown with the original message.
                xlsApp = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));

            } catch (System.Exception e) {
                throw new Exception("エクセルを起動することができませんでした。（" + e.Message + "）");
            }
        }

        /// <summary>
        /// エクセルアプリケーションを終了する
        /// </summary>
        public void doClose() {

            // Quit is skipped when Excel was never opened, and clearing the field makes a second
            // call do nothing.
            if (xlsApp != null) {
                xlsApp.Quit();
            }

            xlsApp = null;
        }

        /// <summary>
        /// エクセルを表示する
        /// </summary>
        public void doShow() {

            Worksheet ws = null;
            // Selecting the first sheet before setting Visible makes Excel open on that sheet
            // rather than on the sheet added last.
            ws = (Microsoft.Office.Interop.Excel.Worksheet)xlsApp.ActiveWorkbook.Worksheets[1];
            ws.Select(Type.Missing);

            xlsApp.Visible = true;
        }

        public void doAddSheet(string title) {

            Workbook book = null;
            Worksheet sheet = null;

            // With no workbook yet, one is created and its first sheet takes the title; otherwise
            // a new sheet is added after the last sheet of the first workbook.
            if (xlsApp.Workbooks.Count == 0) {

                // ワークシートがない場合は新規に作って先頭のワークブックを指定する（2017/9/26 新規作成時には、ワークブックが１記載されていない！！）
                book = xlsApp.Workbooks.Add();

                // 新規作成時にはSheet1,2,3の３枚が作られているので不要なシートを削除する
                if (book.Worksheets.Count == 3) {

                    // Runs from index 3 down to 2 so that a deletion does not shift the next index
                    // checked; only sheets that still carry their default name are deleted, with
                    // alerts off so Excel does not ask for confirmation.
                    for (int i = 3; i > 1; i--) {
                        sheet = (Microsoft.Office.Interop.Excel.Worksheet)book.Worksheets[i];
                        if (sheet.Name == "Sheet" + i.ToString()) {

                            xlsApp.DisplayAlerts = false;//中断メッセージを表示しない
                            sheet.Delete();
                            xlsApp.DisplayAlerts = true; //中断メッセージを表示する                         

                        }
                    }

                }

                // 先頭のワークシートを取る
                sheet = (Microsoft.Office.Interop.Excel.Worksheet)book.Worksheets[1];

            } else {

                // ブックを開く
                book = (Microsoft.Office.Interop.Excel.Workbook)xlsApp.Workbooks[1];

                // ワークシートを一旦新規作成してから、指定したシートを取得する
                sheet = (Microsoft.Office.Interop.Excel.Worksheet)book.Worksheets.Add(Type.Missing, book.Worksheets[book.Worksheets.Count], Type.Missing, Type.Missing);

            }

            // タブ名をつける
            sheet.Name = title;

        }

        /// <summary>
        /// 指定したシートに指定したセルからデータテーブルの中身をコピーする
        /// </summary>
        /// <param name="sheetName"></param>
        /// <param name="startCell"></param>
        /// <param name="dt"></param>
        /// <param name="isWithTitle"></param>
        public void doCopyDataTable(string sheetName, string startCell, DataTable dt, bool isWithTitle) {

            Worksheet ws = null;
            Range targetCell = null;

            // シートを開く
            ws = (Microsoft.Office.Interop.Excel.Worksheet)xlsApp.ActiveWorkbook.Worksheets[sheetName];

            // コピーサイトを取得する
            targetCell = (Range)ws.Range[startCell];
            // For "A2" with isWithTitle true, captions go to row 2 and data starts at row 3; with
            // false, data starts at row 2 and a title row of -1 tells xCopyToSheet to skip
            // captions.
            int startRow = targetCell.Row;

            // ワークシートへ書くデータの作成
            xCopyToSheet(ws, dt, targetCell.Column, startRow + (isWithTitle ? 1 : 0), (isWithTitle ? startRow : -1));

        }

        /// <summary>
        /// 指定したシートで列幅を調整する
        /// </summary>
        /// <param name="sheetName"></param>
        public void doAutoFit(string sheetName) {
            Worksheet ws = null;

            // シートを開く
            ws = (Microsoft.Office.Interop.Excel.Worksheet)xlsApp.ActiveWorkbook.Worksheets[sheetName];

            // 自動調整
            ws.Cells.EntireColumn.AutoFit();

        }

        /// <summary>
        /// Captions are written as a bold row only when titleRow is positive, and the body only
        /// when dt has rows.
        /// </summary>
        private static void xCopyToSheet(Worksheet ws, DataTable dt, int startColumn, int startRow, int titleRow) {
            // ワークシートへ書くデータの作成
            string endCell = xGetCellA1(startColumn + dt.Columns.Count - 1);
            if (titleRow > 0) {

                object[,] titles = new object[1, dt.Columns.Count];
                for (int col = 0; col < dt.Columns.Count; col++) {
                    titles[0, col] = dt.Columns[col].Caption;
                }

                Range targetTitleArea = (Range)ws.Range[xGetCellA1(startColumn) + titleRow, endCell + titleRow];
                targetTitleArea.Value2 = titles;
                targetTitleArea.Font.Bold = true;

            }

            if (dt.Rows.Count > 0) {

                object[,] dtData = new object[dt.Rows.Count, dt.Columns.Count];
                for (int row = 0; row < dt.Rows.Count; row++) {
                    for (int col = 0; col < dt.Columns.Count; col++) {
                        string r = "";

                        // string.Concat turns DBNull into "", so empty cells stay empty and a
                        // DateTime value is cast only when present, then written as a short date
                        // in the current culture.
                        string v = string.Concat(dt.Rows[row][col]);
                        if (dt.Columns[col].DataType == typeof(DateTime)) {
                            if (v != "") {
                                v = ((DateTime)dt.Rows[row][col]).ToShortDateString();
                            }
                        }

                        dtData[row, col] = r + v;
                    }
                }

                string targetBodyAreaStart = xGetCellA1(startColumn) + startRow;
                string targetBodyAreaEnd = endCell + (startRow + dt.Rows.Count - 1);
                Range targetBodyArea = (Range)ws.Range[targetBodyAreaStart, targetBodyAreaEnd];

                for (int col = 0; col < dt.Columns.Count; col++) {


                    // Text format "@" is set before the values are written, so Excel keeps string
                    // columns as text instead of converting them to numbers or dates.
                    if (dt.Columns[col].DataType == typeof(string)) {
                        Range targetColumnArea = targetBodyArea.Columns[col + 1];
                        targetColumnArea.NumberFormat = "@";
                    }
                }

                targetBodyArea.Value2 = dtData;

            }

        }

        /// <summary>
        /// 26 -> Z, 27 -> AA
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private static string xGetCellA1(int c) {

            string ret = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

            // 26 gives s 25 and f 0, so "Z"; 28 gives s 1 and f 1, so "AB". Input must lie between
            // 1 and 702, which gives "ZZ".
            int s = (c - 1) % 26;
            int f = (c - 1) / 26;

            return (f == 0 ? ret.Substring(s, 1) : ret.Substring(f - 1, 1) + ret.Substring(s, 1));

        }

        /// <summary>
        /// Merges row 1 from column A across as many columns as dt has, so the title at A1 spans
        /// the table below it.
        /// </summary>
        public void doMergeCells(string sheetName, DataTable dt) {
            Worksheet ws = null;

            // シートを開く
            ws = (Microsoft.Office.Interop.Excel.Worksheet)xlsApp.ActiveWorkbook.Worksheets[sheetName];

            // セルの結合
            ws.Range["A1:" + xGetCellA1(dt.Columns.Count) + "1"].MergeCells = true;
        }
    }
}
