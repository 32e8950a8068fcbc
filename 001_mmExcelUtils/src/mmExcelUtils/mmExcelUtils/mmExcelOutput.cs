/*
 * Fills Excel worksheets from a DataTable. Column captions and cell values are each sent as one 2D
 * object array in a single Value2 assignment instead of cell by cell. doCopyDataTable opens a new
 * workbook, writes captions in row 1 and data from row 2, deletes the listed columns, then shows
 * Excel. doCopyToWorksheet does the same on a given sheet and position, setting per-cell number
 * formats from each column's type. Captions and data always fill adjacent ranges whose width
 * equals the table's column count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;

using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;

namespace Norrevo.Multimarker.mmExcelUtils
{
    public class mmExcelOutput
    {
        /// <summary>
        /// Shared timer read by stopWatch; the ?. calls in doCopyDataTable do nothing while it is
        /// null.
        /// </summary>
        private static System.Diagnostics.Stopwatch mmStopWatch = null;    // ストップウォッチ

        // ストップウォッチを表示する。デバッグ時
        internal static void stopWatch(string msg)
        {
            // Prints only when a timer exists and is running, so calls outside a timed run have no
            // effect.
            if (mmStopWatch != null)
            {
                if (mmStopWatch.IsRunning)
                {
                    System.Diagnostics.Debug.Print($"stopwatch {msg}: {mmStopWatch.Elapsed}");
                }
            }
        }

        /// <summary>
        /// データテーブルのコピー
        /// </summary>
        /// <param name="dt">コピーするデータテーブル</param>
        /// <param name="lst非表示列">コピー後に削除する列のリスト</param>
        public static void doCopyDataTable(DataTable dt, List<string> lst非表示列)
        {
            mmStopWatch?.Restart();

            var xlApp = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
            var wbo = xlApp.Workbooks.Add(System.Type.Missing);
            Worksheet ws = (Worksheet)wbo.Worksheets[1];
            stopWatch("1");

            // Data starts at row 2 so that the caption row 1 sits directly above it.
            xCopyToSheet(ws, dt, 2, 1);
            stopWatch("2");

            // Must run after the copy, since it deletes sheet columns by the DataTable's column
            // positions.
            xDeleteColumns(ws, dt, lst非表示列);
            stopWatch("3");

            ws.Select(System.Type.Missing);
            Range r = (Range)ws.Range["A1", "A1"];
            r.Select();

            xlApp.Visible = true;
            xlApp.ActiveWorkbook.Activate();
            stopWatch("9");

            mmStopWatch?.Stop();
        }

        private static void xCopyToSheet(Worksheet ws, DataTable dt, int startRow, int titleRow)
        {
            var diColCount = new Dictionary<int, int>();

            foreach (DataColumn col in dt.Columns)
            {
                // Number of non-DBNull values per column; a column with none gets no type-based
                // format below.
                int iCount = dt.Rows.Cast<DataRow>().Count(ro => ro[col.Ordinal] != DBNull.Value);
                diColCount[col.Ordinal] = iCount;
            }

            // Last caption column letter, e.g. 4 columns give "D" and captions go to A1:D1 when
            // titleRow is 1.
            string lastcol = mmUtils.GetCellA1(dt.Columns.Count);

            #region 列名

            if (titleRow > 0)
            {
                object[,] sendData = new object[1, dt.Columns.Count];
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    sendData[0, j] = dt.Columns[j].Caption;
                }

                Range nm = ws.Range["A" + titleRow.ToString(), lastcol + titleRow.ToString()];
                nm.Value2 = sendData;
                stopWatch("11E");

                var diFormat = new Dictionary<Type, string>()
                    {
                        {typeof(string), "@"},
                        {typeof(DateTime), "yyyy/m/d"}
                    };

                foreach (var kv in diFormat)
                {
                    IEnumerable<int> ColsFl = from co in dt.Columns.Cast<DataColumn>()
                                              where co.DataType == kv.Key
                                              select co.Ordinal;

                    // Skips columns that are entirely DBNull.
                    ColsFl = ColsFl.Where(c => diColCount[c] > 0);

                    foreach (int i in ColsFl)
                    {
                        // Sheet columns are 1-based, so ordinal 0 is column A. Formats are set
                        // before the values are written, so a text-formatted column receives its
                        // strings as text.
                        ws.Columns[i + 1].NumberFormatLocal = kv.Value;
                    }
                    stopWatch("12E");
                }

                // 日付型で日時である列を取得
                IEnumerable<int> ColsDAN = from col in dt.Columns.Cast<DataColumn>()
                        where col.DataType == typeof(DateTime)
                           && (col.ColumnName.Contains("_作成日時") || col.ColumnName.Contains("_更新日時"))
                    select col.Ordinal;
                // ColsDAN = タイプが DateTimeで名称のなかに_作成日時 or _更新日時 を含む繰り返し 作成日時

                foreach (int i in ColsDAN)
                {
                    // Runs after the date format loop so it overrides "yyyy/m/d" for these
                    // columns; unlike that loop it does not skip all-null columns.
                    ws.Columns[i + 1].NumberFormatLocal = "yyyy/m/d h:mm:ss";
                }
                stopWatch("13E");

            }

            #endregion

            #region データ

            if (dt.Rows.Count > 0)
            {
                object[,] SendData = new object[dt.Rows.Count, dt.Columns.Count];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        SendData[i, j] = dt.Rows[i][j];
                    }
                }
                stopWatch("14B");

                string cell1 = "A" + startRow.ToString();
                // Bottom-right cell of the data, e.g. 3 rows, 4 columns, startRow 2 give A2:D4;
                // data always starts in column A.
                string cell2 = mmUtils.GetCellA1(dt.Columns.Count) + Convert.ToString(startRow + dt.Rows.Count - 1);
                Range range = ws.Range[cell1, cell2];
                stopWatch("14C");

                range.Value2 = SendData;
                stopWatch("14D");
            }
            #endregion
        }

        private static void xDeleteColumns(Worksheet ws, DataTable dt, List<string> lst非表示列)
        {
            // A null list means no columns are deleted.
            if (lst非表示列 == null) { return; }

            // Walks from the last column down so that deleting a sheet column does not shift the
            // columns still to be checked. Sheet column i+1 matches ordinal i only because the
            // data was written from column A.
            for (int i = dt.Columns.Count - 1; i >= 0; i--)
            {
                DataColumn col = dt.Columns[i];
                if (lst非表示列.Contains(col.ColumnName))
                {
                    var colA1 = mmUtils.GetCellA1(i + 1);
                    Range range = (Range)ws.Range[$"{colA1}:{colA1}"];
                    range.Delete(System.Type.Missing);
                }
            }
        }

        #region doCopyToWorksheet

        public static void doCopyToWorksheet(DataTable dt, Worksheet ws, int startRow, int startColumn, bool withTitleRow)
        {
            // 列名
            if (withTitleRow)
            {
                object[,] sendData = new object[1, dt.Columns.Count];
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    sendData[0, j] = dt.Columns[j].Caption;
                }

                string from = mmUtils.GetCellAddressA1Style(startRow, startColumn);
                string to = mmUtils.GetCellAddressA1Style(startRow, startColumn + dt.Columns.Count - 1);
                Range nm = ws.Range[from, to];
                nm.Value2 = sendData;

                // Data goes on the row under the captions, e.g. startRow 3, startColumn 2 with two
                // columns: captions B3:C3, data from B4.
                startRow++;
            }

            // データ
            if (dt.Rows.Count > 0)
            {
                object[,] sendData = new object[dt.Rows.Count, dt.Columns.Count];
                // Holds a format string per cell; columns that are neither string nor DateTime
                // keep null entries.
                object[,] formatData = new object[dt.Rows.Count, dt.Columns.Count];

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        sendData[i, j] = dt.Rows[i][j];
                    }
                }

                // 書式情報の作成
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    var col = dt.Columns[j];
                    string format = "";

                    // データ型による諸々
                    if (col.DataType == typeof(string))
                    {
                        format = "@";
                    }
                    else if (col.DataType == typeof(DateTime))
                    {
                        format = "yyyy/m/d";
                        if (col.ColumnName.Contains("_作成日時") || col.ColumnName.Contains("_更新日時"))
                        {
                            // A DateTime column whose name contains either substring gets a time
                            // part instead of the date-only format.
                            format = "yyyy/m/d h:mm:ss";
                        }
                    }

                    if (format != "")
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            formatData[i, j] = format;
                        }
                    }
                }

                // 値のセット
                string from = mmUtils.GetCellAddressA1Style(startRow, startColumn);
                string to = mmUtils.GetCellAddressA1Style(startRow + dt.Rows.Count - 1, startColumn + dt.Columns.Count - 1);
                Range range = ws.Range[from, to];
                // Formats are applied before the values so that text-formatted cells receive
                // strings as text.
                range.NumberFormatLocal = formatData;
                range.Value2 = sendData;
            }
        }

        /// <summary>
        /// Writes the strings across one row starting at the given cell, one cell per element.
        /// </summary>
        public static void doCopyToCells(string[] a, Worksheet ws, int startRow, int startColumn)
        {
            string from = mmUtils.GetCellAddressA1Style(startRow, startColumn);
            string to = mmUtils.GetCellAddressA1Style(startRow, startColumn + a.Length - 1);
            Range range = ws.Range[from, to];
            range.Value2 = a;
        }
        #endregion
    }
}
