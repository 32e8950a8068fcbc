/*
 * Starts a new Excel instance and opens the HTML file in it. The active sheet of that file is
 * copied, with its column widths and formats, onto a new sheet in a fresh workbook. Hyperlinks are
 * removed and their cells boxed with thin borders. Every shape on the copy is deleted, and the
 * image files are inserted left to right from the first linked picture's position. Default
 * "SheetN" sheets are removed and Excel is made visible and left running for the user.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using mm50simple;
namespace mm70Plg個人経年表
{
    public class libExcel
	{
        public void DoAddHTmlFiles(mmHtmlPath htmlPh)
        {
            Excel.Workbook xlWB = null;
            Excel.Range al, xlCell;        // Selection
            Excel.Worksheet wsNew;
            Excel.Workbook xlHtml;
            int xStartColmun = 0;
            int xStartRow = 0;

            //-------------------------
            //　Excel
            //-------------------------
            Excel.Application xlApp = new Excel.Application();
            Excel.Workbooks xlSheets = xlApp.Workbooks;
            xlWB = xlApp.Workbooks.Add();

            //-------------------------
            //　Excel 　list操作
            //-------------------------
            string xPath = htmlPh.mmHtmlPt;
            xlHtml = xlSheets.Open(xPath);
            Excel.Worksheet wksPrames =
                xlApp.ActiveSheet as Excel.Worksheet;

            // Walks backwards, because each Delete shrinks the Hyperlinks collection and a forward
            // index would skip entries.
            for (int i = wksPrames.Hyperlinks.Count; i >= 1; i--)
            {
                Excel.Hyperlink hl = wksPrames.Hyperlinks[i];
                al = hl.Range;
                hl.Delete();
                al.BorderAround(
                    Excel.XlLineStyle.xlContinuous,
                    Excel.XlBorderWeight.xlThin,
                    Excel.XlColorIndex.xlColorIndexAutomatic);
            }
            // With more than three shapes, the range runs from A1 to 20 rows and 20 columns past
            // the last shape's top-left cell. For example, a last shape at row 10, column 5 gives
            // A1 to row 30, column 25. Otherwise the used range is taken.
            if (wksPrames.Shapes.Count > 3)
            {
                xlCell = wksPrames.Shapes.Item(wksPrames.Shapes.Count).TopLeftCell;
                al = wksPrames.Range["A1", wksPrames.Cells[(xlCell.Row + 20), (xlCell.Column + 20)]];
            }
            else
            {
                al = wksPrames.UsedRange;
            }
            // The paste target uses the same start cell as the source, so the layout keeps its
            // position; in the A1 branch both values are 1.
            xStartRow = al.Row;
            xStartColmun = al.Column;

            string xSheetName = xlWB.Worksheets[xlWB.Worksheets.Count].Name;
            object afterObj = xlWB.Worksheets[xSheetName];
            wsNew = xlWB.Worksheets.Add(After: afterObj);

            Excel.Range wsCell = wsNew.Cells[xStartRow, xStartColmun];
            al.Copy(System.Type.Missing);

            // Column widths are pasted first, because the plain Copy on the next line does not
            // carry them; that copy then brings the values and formats.
            wsCell.PasteSpecial(Excel.XlPasteType.xlPasteColumnWidths, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
            al.Copy(wsCell);

            wsNew.Name = wksPrames.Name;
            wsNew.Activate();
            float top = 0;
            float left = 0;
            // Only the first linked picture sets the anchor; if there is none, images start at
            // 0,0. All shapes are deleted whatever their type.
            foreach (Excel.Shape shape in wsNew.Shapes)
            {
                if (shape.Type == Microsoft.Office.Core.MsoShapeType.msoLinkedPicture)
                {
                    if (top == 0)
                    {
                        top = shape.Top;
                        left = shape.Left;
                    }
                }
                shape.Delete();

            }
            //============　Copy Images
            foreach (string sFileName in htmlPh.mmImagePath)
            {
                // Width and height of -1 keep each image's own size, and adding its width places
                // the next image to its right.
                Excel.Shape x = wsNew.Shapes.AddPicture(sFileName,
                     Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoCTrue,
                    Left: left,
                    Top: top,
                    Width: -1,
                    Height: -1);
                left = left + x.Width;
            }
            ((Excel._Workbook)xlHtml).Close(false, false);
            xlHtml = null;
            wsNew.Range["A1"].Select();

            // Goes from last to first, so deleting a sheet does not shift the indexes still to
            // visit. A sheet is removed only if its name matches its current position, for example
            // "Sheet1" at index 1. Alerts are turned off so the delete does not ask for
            // confirmation.
            if (xlWB.Worksheets.Count >= 1)
                for (int i = xlWB.Worksheets.Count; i >= 1; --i)
                {
                    Excel.Worksheet wsk = xlWB.Worksheets[i];
                    if (wsk.Name.Equals("Sheet" + i.ToString()))
                    {
                        xlApp.DisplayAlerts = false;
                        wsk.Delete();
                        xlApp.DisplayAlerts = true;
                    }
                }
            xlApp.ActiveWindow.DisplayGridlines = false;
            xlApp.Visible = true;
        }

    }
}
