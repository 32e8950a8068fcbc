/*
 * Gives the zero-based column positions of the common-part row in a KDB CSV file, starting with
 * the row head.
 */
namespace KdbCsvDataHealth
{
    /// <summary>
    /// KDBのCSVファイルの「共通部」行の列
    /// </summary>
    internal enum enumCsvCol
    {
        行頭 = 0,
        共通部_保険者番号 = 1,
        共通部_保険者名 = 2,
        共通部_地区名 = 3,
        共通部_作成年月 = 4,
    }
}
