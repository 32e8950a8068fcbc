/*
 * Reads the database's change level: the largest 変更レベル in mm60_DB変更レベル, or 0 when the table is
 * missing or empty.
 */
using mm50simple;

namespace mm60dbConvert
{
    /// <summary>
    /// データベースの変更（スキーマ）レベル
    /// </summary>
    public static class mmUtils
    {
        /// <summary>データベースの変更レベル（mm60_DB変更レベル、なければ 0）</summary>
        public static int mmGetDb変更レベル()
        {
            if (!mm40Database.ExistTable("mm60_DB変更レベル"))
            {
                return 0;
            }
            // An empty table gives a NULL max, which sqlCInt turns into 0.
            return mm40Database.sqlCInt(mm40Database.doSqlQuery("select max([変更レベル]) from [mm60_DB変更レベル]").Rows[0][0]);
        }
    }
}
