/*
 * Copies the used range of the active sheet of an existing workbook into a new workbook inside a
 * hidden Excel instance, then shows that instance to the user. First, every hyperlink on the
 * source sheet is removed, and each linked cell keeps its fill and gains a thin border. The copy
 * lands at the same top-left cell it had in the source: column widths go first, then content and
 * formats. Leftover default sheets are then deleted and the source workbook is closed without
 * saving. Each COM object taken along the way is released in a nested finally block.
 */
using System;
using Microsoft.Office.Interop;
using Excel = Microsoft.Office.Interop.Excel;

namespace mm70Plg糖尿病管理台帳
{
    public class mmExcel
    {
        /// <summary>
        /// The sheet used is whichever sheet is active when the workbook opens, not a fixed one.
        /// Excel is never quit here: it ends visible, holding the new unsaved workbook, and from
        /// then on the user owns it.
        /// </summary>
        public void doOpen(string path)
        {
            Excel.Application objExcel = null;
            try {
                objExcel = new Excel.Application();
                objExcel.DisplayAlerts = false;
                objExcel.Visible = false;
                Excel.Workbook newBk = null;
                try {
                    newBk = objExcel.Workbooks.Add(string.Empty);	//新規ブックで開始
                    Excel.Worksheet srcWs = null;
                    Excel.Workbook sourceBk = null;
                    Excel.Range sourceRng = null;
                    try {
                        //---excelファイルを開く----
                        string targetXlsFile = path;
                        sourceBk = objExcel.Workbooks.Open(targetXlsFile);
                        srcWs = (Excel.Worksheet)objExcel.ActiveSheet;

                        //----ハイパーリンク削除、ハイパーリンク個所の地の色を保持、ボーダー作成----
                        for (int i = srcWs.Hyperlinks.Count; i >= 1; i--) {
                            // The loop runs from Count down to 1 because Hyperlinks is 1-based and
                            // deleting an entry shifts later entries down, so a forward loop would
                            // skip links.
                            Excel.Hyperlink lnk = srcWs.Hyperlinks[i];
                            Excel.Range rng = (Excel.Range)lnk.Range;
                            // The fill colour index is read before Delete and written back after
                            // the border is drawn, so the cell's background survives removal of
                            // the link.
                            int color = (int)rng.Interior.ColorIndex;
                            lnk.Delete();
                            rng.BorderAround(Excel.XlLineStyle.xlContinuous, Excel.XlBorderWeight.xlThin, Excel.XlColorIndex.xlColorIndexAutomatic);
                            rng.Interior.ColorIndex = color;
                            if (System.Runtime.InteropServices.Marshal.IsComObject(rng)) System.Runtime.InteropServices.Marshal.ReleaseComObject(rng);
                            if (System.Runtime.InteropServices.Marshal.IsComObject(lnk)) System.Runtime.InteropServices.Marshal.ReleaseComObject(lnk);
                        }

                        //----コピー元の使用範囲を取得----
                        sourceRng = (Excel.Range)srcWs.UsedRange;
                        // Row and Column give the top-left cell of the used range, not its end.
                        // For a used range starting at B3 they are 3 and 2, so the paste target
                        // below is B3 and the layout keeps its original position.
                        int maxCol = sourceRng.Column;
                        int maxRow = sourceRng.Row;

                        Excel.Worksheet tmpWs = null;
                        Excel.Range tmpRng = null;

                        try {
                            //----コピー先に新規シートを設定----
                            int shtNum = newBk.Worksheets.Count;
                            tmpWs = (Excel.Worksheet)newBk.Worksheets[shtNum];

                            //NumberFormatLocalを"@"指定しないと、文字列に設定した数値が自動でdecimalに書き変わって、Convert.ToIntが使えなくなる（527916663→527916700）
                            tmpWs.Cells[1000, 20].NumberFormatLocal = "@";

                            //----貼り付け先セルを取得----
                            tmpRng = (Excel.Range)tmpWs.Cells[maxRow, maxCol];

                            //----コピーして結合、罫線処理、行列サイズ調整----
                            sourceRng.Copy();
                            // A plain Copy to a destination does not carry column widths. The
                            // widths are therefore pasted first from the clipboard, and
                            // Copy(tmpRng) then brings the content and formats.
                            tmpRng.PasteSpecial(Excel.XlPasteType.xlPasteColumnWidths, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                            sourceRng.Copy(tmpRng);

                        } finally {
                            if (tmpWs != null) {
                                if (System.Runtime.InteropServices.Marshal.IsComObject(tmpWs)) System.Runtime.InteropServices.Marshal.ReleaseComObject(tmpWs);
                            }
                            if (tmpRng != null) {
                                if (System.Runtime.InteropServices.Marshal.IsComObject(tmpRng)) System.Runtime.InteropServices.Marshal.ReleaseComObject(tmpRng);
                            }
                        }

                        //----コピー先のいらないシートを削除----
                        if (newBk.Worksheets.Count >= 2) {
                            // Walks from the second-to-last sheet down to the first, leaving the
                            // last (destination) sheet alone. A sheet is deleted only when its
                            // name is "Sheet" plus its own index, for example index 1 named
                            // Sheet1. Going downward keeps the lower indexes valid after each
                            // deletion.
                            for (int i = newBk.Worksheets.Count - 1; i > 0; i--) {
                                Excel.Worksheet ws = (Excel.Worksheet)newBk.Worksheets[i];
                                try {
                                    if (ws.Name.Equals("Sheet" + i.ToString())) {
                                        objExcel.DisplayAlerts = false;
                                        ws.Delete();
                                        objExcel.DisplayAlerts = true;

                                    }
                                }
                                finally {
                                    if (System.Runtime.InteropServices.Marshal.IsComObject(ws)) System.Runtime.InteropServices.Marshal.ReleaseComObject(ws);
                                }
                            }
                        }
                        // Closes the source without saving, so the file on disk keeps its
                        // hyperlinks and only the copy shows their removal.
                        sourceBk.Close(false, false);
                        Excel.Worksheet rptWs = null;
                        Excel.Range rptRng = null;

                        try {
                            rptWs = (Excel.Worksheet)newBk.ActiveSheet;
                            rptRng = (Excel.Range)rptWs.Range["A1"];
                            rptRng.Select();
                            objExcel.ActiveWindow.DisplayGridlines = false;
                        } finally {
                            if (System.Runtime.InteropServices.Marshal.IsComObject(rptWs)) System.Runtime.InteropServices.Marshal.ReleaseComObject(rptWs);
                            if (System.Runtime.InteropServices.Marshal.IsComObject(rptRng)) System.Runtime.InteropServices.Marshal.ReleaseComObject(rptRng);
                        }

                        objExcel.Visible = true;

                    } finally {
                        // Releasing each wrapper here drops .NET's reference to the COM object at
                        // once instead of at garbage collection. The null checks cover a failure
                        // that happens before the variable is assigned.
                        if (srcWs != null) {
                            if (System.Runtime.InteropServices.Marshal.IsComObject(srcWs)) System.Runtime.InteropServices.Marshal.ReleaseComObject(srcWs);
                        }
                        if (sourceRng != null) {
                            if (System.Runtime.InteropServices.Marshal.IsComObject(sourceRng)) System.Runtime.InteropServices.Marshal.ReleaseComObject(sourceRng);
                        }
                        if (sourceBk != null) {
                            if (System.Runtime.InteropServices.Marshal.IsComObject(sourceBk)) System.Runtime.InteropServices.Marshal.ReleaseComObject(sourceBk);
                        }
                    }
                } finally {
                    if (newBk != null) {
                        if (System.Runtime.InteropServices.Marshal.IsComObject(newBk)) System.Runtime.InteropServices.Marshal.ReleaseComObject(newBk);
                    }
                }

            } finally {
            }
        }

    }
}
