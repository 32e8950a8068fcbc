/*
 * Reads one worksheet of an Excel workbook through Office interop into a DataTable with four
 * string columns. The Excel application is created on first use of xlsApp and shut down by the
 * finalizer. Each getSheetData call opens its workbook read-only and closes it without saving in a
 * finally block. Cells are read through xCellString, so blank cells become empty strings.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace mm50PlgSvMyData
{
    class mm50Excel
    {
        /// <summary>
        /// Created on first access and then reused, so one Excel instance serves every read made
        /// through this object.
        /// </summary>
        Microsoft.Office.Interop.Excel.Application xlsApp
        {
            get
            {
                if (xExcelApp == null) { xExcelApp = new Microsoft.Office.Interop.Excel.Application(); }
                return xExcelApp;
            }
        }
        Microsoft.Office.Interop.Excel.Application xExcelApp = null;

        internal mm50Excel() { }

        ~mm50Excel()
        {
            if (xExcelApp != null)
            {
                if (xlsApp.Workbooks != null) { xExcelApp.Workbooks.Close(); }
                xExcelApp.Quit();
                xExcelApp = null;
            }
        }

        /// <summary>
        /// Excelシートから指定したシートの全データを、文字列型のDataTable型にして返す
        /// </summary>
        /// <param name="path">EXCEL ファイルパス</param>
        /// <param name="sheetNumber">要求データシート番号</param>
        /// <param name="AllowTitles">要求シートのタイトル内容名称リスト</param>
        internal DataTable getSheetData(string path, int sheetNumber, List<string> AllowTitles)
        {
            DataTable dt = new DataTable($"sheet{sheetNumber}");

            Microsoft.Office.Interop.Excel.Workbook xlsBook = null;
            try
            {
                // The third argument opens the workbook read-only, and sheetNumber is Excel's
                // 1-based sheet index, so 1 means the first sheet.
                xlsBook = xlsApp.Workbooks.Open(path, Type.Missing, true);

                var ws = (Microsoft.Office.Interop.Excel.Worksheet)xlsBook.Sheets[sheetNumber];

                var columns = new List<string>() { "キー項目", "個人_分類１", "個人_分類２", "個人_分類３" };
                foreach (var column in columns)
                {
                    dt.Columns.Add(column);
                }

                //一行目に列タイトルがあるものとする
                int maxrow = ws.Cells.SpecialCells(Microsoft.Office.Interop.Excel.XlCellType.xlCellTypeLastCell).Row;
                // Row 1 holds titles and is skipped. The end row is the row of the worksheet's
                // last used cell, so if that cell is on row 10, rows 2 to 10 are read as nine data
                // rows.
                for (int row = 2; row <= maxrow; row++)
                {
                    var values = new string[] {
                            xCellString(ws, row, 1),        // キー項目
                            xCellString(ws, row, 2),        // 個人_分類１
                            xCellString(ws, row, 3),        // 個人_分類２
                            xCellString(ws, row, 4)         // 個人_分類３
                        };
                    // A blank key aborts the whole read with the row number in the message, so no
                    // partial table is returned.
                    if (string.IsNullOrEmpty(values[0]))
                    {
                        throw new ApplicationException(string.Format("{0}行目１列目が空白です。", row));
                    }

                    dt.Rows.Add(values);
                }
            }
            catch (Exception)
            {

                throw;
            }
            finally
            {
                // Runs on both success and failure, and false discards any changes.
                if (xlsBook != null) { xlsBook.Close(false); }
            }

            return dt;
        }

        #region private 専用
        string xCellString(Microsoft.Office.Interop.Excel.Worksheet ws, int row, int column)
        {
            var obj = ws.Cells[row, column] as Microsoft.Office.Interop.Excel.Range;
            // Both null values and values whose text is empty map to "". Anything else, such as a
            // number, comes back through ToString.
            if ((obj.Value == null) || (obj.Value.ToString() == ""))
            {
                return "";
            }
            return obj.Value.ToString();
        }
        #endregion
    }
}
