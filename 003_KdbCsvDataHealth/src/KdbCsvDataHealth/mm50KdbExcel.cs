/*
 * Opens an Excel template workbook and fills its sheets from the CSV paths collected by
 * mm50KdbCsvFiles, moving data between workbooks through the clipboard. Monthly and mixed keys are
 * handled first. For each of them, rows from row 8 down of every file are stacked one below
 * another starting at row 8 of the target sheet. Single keys are then copied whole into their
 * sheet starting at A1. Keys with no file are skipped. The Excel instance is created once and
 * reused. At the end, 計算シート is selected and Excel is made visible with the template open, which
 * this code does not save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Norrevo.Multimarker.ExcelLib;

namespace KdbCsvDataHealth {
    class mm50KdbExcel {
        /// <summary>
        /// Controls whether Excel is visible while sheets are being filled; doInit sets it to true.
        /// </summary>
        internal bool debugExcelVisible = false;
        internal bool debugSaveDataSheet = false;
        internal bool debugNotDeleteExcelBooks = false;
        internal bool debugBundleMoveWorksheet = false;

        /// <summary>
        /// Created on the first doExec and kept afterwards, so later calls reuse the same Excel
        /// process.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Application xlsApp {
            get;
            set;
        }


        internal void doInit() {
            debugExcelVisible = true;
		}

        /// <summary>
        /// エクセル帳票作成
        /// </summary>
        /// <param name="templateFilePath"></param>
        /// <param name="engCsv"></param>
        public void doExec(string templateFilePath, mm50KdbCsvFiles engCsv) {
            try {
                if (xlsApp == null) {
                    xlsApp = new Microsoft.Office.Interop.Excel.Application();
                    // Visibility during processing follows the debug flag; it is forced on only
                    // after all copying is done.
                    xlsApp.Visible = debugExcelVisible;
                }

                Workbook wbTemplate = xlsApp.Workbooks.Open(templateFilePath);


                // 複数ファイル版から処理 
                foreach (var akikey in diSheetNamesMultiFile.Keys) {
                    // The key is passed separately from the sheet name so the holder can be asked
                    // for that key's list of paths.
                    doAddCsvCellsToSheet(wbTemplate, akikey, diSheetNamesMultiFile[akikey], engCsv.mmファイル一覧.mmGetMultiFilePaths(akikey));
                }

                // 単一手動取り込みフォルムファイル版処理
                foreach (var akikey in diSheetNames.Keys) {
                    // An empty path from the holder makes doCopyCsvToSheet return without opening
                    // anything.
                    doCopyCsvToSheet(wbTemplate, diSheetNames[akikey], engCsv.mmファイル一覧.mmGetSingleFilePath(akikey));
                }


                // テンプレート計算用シートを選択状態にしておく
                Worksheet wsTemplate = (Worksheet)wbTemplate.Worksheets["計算シート"];
                wsTemplate.Select(Type.Missing);

                // Leaves Excel on screen with the filled template open for the user.
                xlsApp.Visible = true;
            }
			catch (Exception) {
                throw;
			}
		}


        /// <summary>
        /// CSVファイルから値を転送。
        /// 転送先シートの転送先　A1セルから
        /// 転送元シートのUsedRangeで参照して取り込みます。
        /// </summary>
        /// <param name="wbTemplate">転送先ブック</param>
        /// <param name="sheetName">転送先シート</param>
        /// <param name="csvFilePath">転送元プック</param>
        private void doCopyCsvToSheet(Workbook wbTemplate, string sheetName, string csvFilePath) {
            // The empty string is the holder's marker for a key with no file.
            if (csvFilePath == "") {
                return;
            }

            Workbook wbCsv = null;

            try {
                wbCsv = xlsApp.Workbooks.Open(
                    csvFilePath
                    , ReadOnly: true
                    );
                // ※警告が発生するので賛否は要検討 -> 手動取り込みフォームのためつけておく

                Worksheet wsCsv = (Worksheet)wbCsv.Worksheets[1];
                // Selecting all cells and copying the selection puts the whole first sheet of the
                // CSV on the clipboard.
                wsCsv.Cells.Select();
                Microsoft.Office.Interop.Excel.Range selCsv = (Microsoft.Office.Interop.Excel.Range)xlsApp.Selection;
                selCsv.Copy();
                // The template book is activated first because a sheet can only be selected, and
                // pasted into, in the active workbook.
                wbTemplate.Activate();
                Worksheet wsTemplate = (Worksheet)wbTemplate.Worksheets[sheetName];
                wsTemplate.Select(Type.Missing);

                wsTemplate.Cells[1, 1].Select();
                wsTemplate.Paste(Type.Missing, Type.Missing);

                wsTemplate.Cells[1, 1].Select();
                // Copying one cell replaces the large range on the clipboard before the CSV book
                // is closed in the finally block.
                wsCsv.Cells[1, 1].Copy();
            }
			catch (Exception) { 
                throw;
			}
			finally {
                if (wbCsv != null) {
                    // Closing with false discards changes, so the read-only CSV is never written
                    // back.
                    wbCsv.Close(false, Type.Missing, Type.Missing);
                }
            }
        }


        /// <summary>
        /// CSVファイルから値を転送。
        /// 転送先シートの　A8セルから
        /// 転送元シートのUsedRangeで参照して取り込みます。
        /// </summary>
        /// <param name="wbTemplate">転送先ブック</param>
        /// <param name="sheetName">転送先シート</param>
        /// <param name="csvFilePath">転送元プック</param>
        private void doAddCsvCellsToSheet(Workbook wbTemplate
            , string key, string sheetName, List<string> lstCsvFilePath) {
            if(lstCsvFilePath == null) {
                return;
            }

            Workbook wbCsv = null;

            try {
                // Destination row for the next paste; it starts at 8, matching the source row
                // where copying begins.
                int intRow = 8;
                foreach (var csvFilePath in lstCsvFilePath) {
                    wbCsv = xlsApp.Workbooks.Open(
                    csvFilePath
                    , ReadOnly: true // ※警告が発生するので賛否は要検討
                    );
                    Worksheet wsCsv = (Worksheet)wbCsv.Worksheets[1];
                    String csvRange = "";
                    Microsoft.Office.Interop.Excel.Range range = wsCsv.UsedRange;
                    int csvRows = range.Rows.Count;
                    int csvColumns = range.Columns.Count;

                    // Files whose used range has fewer than 8 rows leave csvRange empty and
                    // contribute nothing. The end corner is built by Util.GetCellAddressA1Style
                    // from the row and column counts of UsedRange.
                    if(!(csvRows < 8)) {
                        csvRange = Util.GetCellAddressA1Style(csvRows, csvColumns);
                    }

                    if(csvRange != "") {
                        // Copying from A8 drops the first seven rows of every file, so only data
                        // rows are stacked.
                        wsCsv.Range["A8", csvRange].Select();
                        Microsoft.Office.Interop.Excel.Range selCsv = (Microsoft.Office.Interop.Excel.Range)xlsApp.Selection;
                        selCsv.Copy();
                        wbTemplate.Activate();
                        Worksheet wsTemplate = (Worksheet)wbTemplate.Worksheets[sheetName];
                        wsTemplate.Select(Type.Missing);

                        wsTemplate.Cells[intRow, 1].Select();
                        wsTemplate.Paste(Type.Missing, Type.Missing);
                        // For example, a first file with 20 used rows pastes rows 8 to 20 (13
                        // rows) at row 8, so the next file lands at row 21.
                        intRow = intRow + selCsv.Rows.Count;

                        selCsv = (Microsoft.Office.Interop.Excel.Range)wsCsv.Cells[1, 1];
                        selCsv.Copy();
                    }

                    wbCsv.Close(false, Type.Missing, Type.Missing);
                    // Clearing the reference after a normal close keeps the finally block from
                    // closing the same workbook a second time.
                    wbCsv = null;
                }
            }
            catch (Exception) {
                throw;
            }
            finally {
                if (wbCsv != null) {
                    // Reached with a non-null reference only when an exception left the current
                    // CSV open.
                    wbCsv.Close(false, Type.Missing, Type.Missing);
                }
            }
        }

        
        /// <summary>
        /// ファイル１つに対応するワークシート名
        /// </summary>
        private Dictionary<string, string> diSheetNames = new Dictionary<string, string>() { 
            {"1","1 地域の全体像の把握"}
            ,{"3","3 健・医・介データからみる健康課題"}
            ,{"5-1","5 人口及び被保険者の状況_1（人口）" }
            ,{"5-2","5 人口及び被保険者の状況_2（被保数）" }
            ,{"13","13 様式3-1"}
            ,{"14","14 様式3-2"}
            ,{"15","15 様式3-3"}
            ,{"16","16 様式3-4"}
            ,{"17","17 様式3-5"}
            ,{"18","18 様式3-6"}
            ,{"19","19 様式3-7"}
            ,{"23","23 様式6-2～7"}
            ,{"24","24 様式6-8"}
            ,{"26","26 様式6-10"}
            ,{"47","47 要介護（支援）者認定状況"}
        };
        /// <summary>
        /// ファイル多数対応するワークシート名（ファイル単一にはシート名を合わせる）
        /// </summary>
        private Dictionary<string, string> diSheetNamesMultiFile = new Dictionary<string, string>() { 
            {"49","49_要介護（支援）者突合状況"}
            ,{"10","10 様式1-1"}
            ,{"11","11 様式2-1"}
            ,{"12","12 様式2-2"}
        };

    }
}
