/*
 * Small Excel interop helpers. They convert column numbers to A1 letters and addresses, and look
 * up a workbook's sheets and defined names by exact name. One routine starts its own Excel
 * instance from a fixed CLSID, sets Connect on each COM add-in whose description contains a fixed
 * text, and then quits that instance.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;

namespace Norrevo.Multimarker.ExcelLib
{
    public static class Util
    {
        /// <summary>
        /// Builds the letters as bijective base 26, putting one letter in front per pass. For 28,
        /// (28-1)%26=1 gives B and (28-1)/26 leaves 1, which gives A, so the result is AB. For 26
        /// the result is Z alone. Zero or a negative column gives an empty string.
        /// </summary>
        public static string GetCellA1(int column)
        {
            string letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            string result = "";
            for (; column > 0; column = (column - 1) / 26)
            {
                int index = (column - 1) % 26;
                result = letters.Substring(index, 1) + result;
            }
            return result;
        }

        /// <summary>
        /// Joins the letters and the row with no range check, so (3, 28) gives AB3.
        /// </summary>
        public static string GetCellAddressA1Style(int row, int column)
        {
            string address = string.Format("{0}{1}", GetCellA1(column), row);
            return address;
        }

        public static bool ExistWorkSheet(Excel.Workbook wb, string name)
        {
            foreach (Excel.Worksheet sheet in wb.Worksheets)
            {
                if (sheet.Name == name)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool ExistName(Excel.Workbook wb, string name)
        {
            foreach (Excel.Name item in wb.Names)
            {
                if (item.Name == name)
                {
                    return true;
                }
            }
            return false;
        }

        public static void doEnableAddin(bool enable)
        {
            Excel.Application app = (Excel.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
            Office.COMAddIns addins = app.COMAddIns;
            for (int i = 0; i < addins.Count; i++)
            {
                // COMAddIns is 1-based and Item takes its index by ref as an object, so the loop
                // counter is shifted by one and boxed.
                object index = i + 1;
                Office.COMAddIn addin = addins.Item(ref index);
                if (addin.Description.Contains("マルチマーカー５アドイン"))
                {
                    Debug.WriteLine("# comAddin = " + addin.Description + " " + addin.Connect.ToString());
                    addin.Connect = enable;
                }
            }
            app.Quit();
            app = null;
        }
    }
}
