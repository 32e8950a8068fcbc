/*
 * Converts between 1-based column numbers and A1-style column letters, and builds cell addresses
 * from a row and a column number.
 */
using System;

namespace Norrevo.Multimarker.mmExcelUtils
{
    public class mmUtils
    {
        /// <summary>
        /// メソッドGetCellA1
        /// 1 から始まる列イントから A1 形式の列名を求める。
        /// 1 ⇒ A  2 ⇒ B  ... 26 ⇒ Z  27 ⇒ AA 
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static string GetCellA1(int c)
        {
            string sColTable = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            string strCell = "";

            // Bijective base 26 with no zero digit, hence the c-1. For 28: (27 % 26) = 1 gives B,
            // c becomes 1; (0 % 26) = 0 gives A, so "AB". Zero or negative input returns an empty
            // string.
            while (c > 0)
            {
                int i = (c - 1) % 26;
                strCell = sColTable.Substring(i, 1) + strCell;
                c = (c - 1) / 26;
            }
            return strCell;
        }

        /// <summary>
        /// メソッドgetCell列番号
        /// A1 形式の列名から 1 から始まる列イントを求める。
        /// A ⇒ 1  B ⇒ 2  ... Z ⇒ 26   AA ⇒ 27 
        /// </summary>
        /// <param name="col">セル指定文字列 例： A</param>
        /// <returns> 1オリジンの列番号</returns>
        public static int getCell列番号(string col)
        {
            const string iSERIALCHAR = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            int sum = 0;
            for (int i = 0; i < col.Length; i++)
            {
                string c2 = col.Substring(i, 1);

                int num = iSERIALCHAR.IndexOf(c2) + 1;
                // Each letter's value is weighted by its place, e.g. "AB" gives 1*26 + 2 = 28. A
                // character outside A to Z adds 0, and an empty string returns 0.
                sum += num * (int)Math.Pow(26, (col.Length - i - 1));
            }
            return sum;
        }

        public static string GetCellAddressA1Style(int row, int column)
        {
            // Column letters followed by the row number, e.g. (5, 28) gives "AB5".
            string strCellAddress = string.Format("{0}{1}", GetCellA1(column), row);

            return strCellAddress;
        }


    }
}
