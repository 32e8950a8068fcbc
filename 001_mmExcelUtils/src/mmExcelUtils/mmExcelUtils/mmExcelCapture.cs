/*
 * Captures the screen area covered by a form into a bitmap, puts it on the clipboard, and pastes
 * it into the first sheet of a new Excel workbook. The page is set to print on one page, landscape
 * or portrait depending on the form's shape. Excel is made visible only at the end, after all
 * sheet changes are done.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;

namespace Norrevo.Multimarker.mmExcelUtils
{
    public class mmExcelCapture
    {
        public static void doCaptureForm(Form fm)
        {
            //--- Get the size of the form.
            Rectangle rc = fm.Bounds;

            // On OS versions 6.2 and later within major version 6, the border is trimmed from the
            // left, right and bottom only. For a Sizable 800x600 form at X=100 (border 7), the
            // capture starts at X=107 and is 786x593.
            if (Environment.OSVersion.Version.Major == 6
              && Environment.OSVersion.Version.Minor > 1)
            {
                // Hack for OS version 6.2 and above within 6.x. Compensate for the borders.
                int border = 7;
                if (fm.FormBorderStyle == FormBorderStyle.Fixed3D)
                    border = 9;
                if (fm.FormBorderStyle == FormBorderStyle.FixedToolWindow
                  || fm.FormBorderStyle == FormBorderStyle.SizableToolWindow)
                    border = 8;
                rc.X += border;
                rc.Width -= border * 2;
                rc.Height -= border;
            }



            //--- 取得した画面のサイズを持つImageのBitmapを作成する。
            Bitmap bmp = new Bitmap(rc.Width, rc.Height, PixelFormat.Format32bppRgb);

            //--- Bitmapの<< Graphics >>を取得する。
            using (Graphics g = Graphics.FromImage(bmp))
            {
                //--- Graphicsにフォームの範囲の画面をCopyさせる。
                g.CopyFromScreen(rc.X, rc.Y, 0, 0, rc.Size, CopyPixelOperation.SourceCopy);
            }

            Clipboard.SetImage(bmp);

            // Starts a new COM server from the given CLSID and casts it to the Excel Application
            // interface.
            var xlApp = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
            var wbo = xlApp.Workbooks.Add(System.Type.Missing);
            Worksheet wst = wbo.Worksheets[1];
            Range cell = (Range)wst.Cells[1, 1];
            // Pastes the clipboard image set above at A1, so the clipboard must still hold the
            // bitmap here.
            wst.Paste(cell, false);

            // On a fresh workbook the pasted picture is taken to be the first shape; it is moved 5
            // points right and down.
            var s = wst.Shapes.Item(1);
            s.Top = s.Top + 5f;
            s.Left = s.Left + 5f;

            wst.PageSetup.Orientation = fm.Width >= fm.Height ? XlPageOrientation.xlLandscape : XlPageOrientation.xlPortrait;
            // Zoom must be false for the FitToPages settings below to take effect.
            wst.PageSetup.Zoom = false;
            wst.PageSetup.FitToPagesTall = 1;
            wst.PageSetup.FitToPagesWide = 1;

            xlApp.Visible = true;
        }

    }
}
