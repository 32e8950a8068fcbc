/*
 * Opens an HTML table in a hidden Excel instance and copies it into a new workbook. Hyperlinks are
 * removed, each linked cell keeps its fill colour and gets a thin border, and the used range is
 * pasted at the same cell position. The source book closes unsaved, gridlines are hidden, and
 * Excel is shown without saving the new book.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace mm40simple
{
    /// <summary>
    /// 保存したHTMLの表をエクセルで開く
    /// </summary>
    public static class mmExcel
    {
        /// <summary>
        /// HTMLファイルを開いて新規ブックにコピーし、ハイパーリンクを外し、枠線を消してエクセルを表示する（保存はしない）
        /// </summary>
        /// <param name="path">呼び出し側が書いたHTMLファイル</param>
        /// <param name="title">呼び出し側の画面・帳票の題名</param>
        public static void doOpen(string path, string title)
        {
            Excel.Application objExcel = new Excel.Application();
            objExcel.DisplayAlerts = false;
            objExcel.Visible = false;

            // The new book is added before the HTML opens, so after Open the active sheet is the
            // HTML sheet.
            Excel.Workbook newBk = objExcel.Workbooks.Add(string.Empty);    //新規ブックで開始

            //---HTMLファイルを開く----
            Excel.Workbook sourceBk = objExcel.Workbooks.Open(path);
            Excel.Worksheet srcWs = (Excel.Worksheet)objExcel.ActiveSheet;

            //----ハイパーリンク削除、ハイパーリンク個所の地の色を保持、ボーダー作成----
            for (int i = srcWs.Hyperlinks.Count; i >= 1; i--)
            {
                // Counting down from Count keeps the remaining indexes valid as each Delete
                // shrinks the collection.
                Excel.Hyperlink lnk = srcWs.Hyperlinks[i];
                Excel.Range rng = (Excel.Range)lnk.Range;
                // The fill index is read before Delete and written back after the border, so the
                // cell keeps its colour.
                object color = rng.Interior.ColorIndex;
                lnk.Delete();
                rng.BorderAround(Excel.XlLineStyle.xlContinuous, Excel.XlBorderWeight.xlThin, Excel.XlColorIndex.xlColorIndexAutomatic);
                rng.Interior.ColorIndex = color;
            }

            //----コピー元の使用範囲を新規ブックの同じ位置へコピー----
            Excel.Range sourceRng = (Excel.Range)srcWs.UsedRange;
            Excel.Worksheet tmpWs = (Excel.Worksheet)newBk.Worksheets[newBk.Worksheets.Count];
            // Excel sheet names are limited to 31 characters, so a 40-character title keeps its
            // first 31.
            tmpWs.Name = title.Length > 31 ? title.Substring(0, 31) : title;
            // The target is the top-left of the used range; a range starting at B3 is pasted at
            // B3.
            Excel.Range tmpRng = (Excel.Range)tmpWs.Cells[sourceRng.Row, sourceRng.Column];
            sourceRng.Copy();
            // Column widths are pasted from the clipboard first, then the second Copy brings the
            // values and formats.
            tmpRng.PasteSpecial(Excel.XlPasteType.xlPasteColumnWidths, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
            sourceRng.Copy(tmpRng);

            sourceBk.Close(false, false);

            Excel.Worksheet rptWs = (Excel.Worksheet)newBk.ActiveSheet;
            ((Excel.Range)rptWs.Range["A1"]).Select();
            // This applies to the new book's window, because the source book is already closed.
            objExcel.ActiveWindow.DisplayGridlines = false;

            objExcel.Visible = true;
        }
    }
}
