/*
 * Reads the group's 治療中表示設定 from mm40_帳票一覧設定HDR once, in the constructor, and gives 0 when there
 * is no row. 団体ID must be an integer string, or Convert.ToInt32 throws.
 */
using System;
using System.Data;
using mm50simple;

namespace mm50ReportBase {
    /// <summary>
    /// 団体ごとの帳票の印字設定（項目設定表示で保存したもの）
    /// </summary>
    public class cls一覧設定HDR {
        /// <summary>1:治療中（服薬あり）の検査値に印をつける</summary>
        public int 治療中表示設定 { get; private set; }

        public cls一覧設定HDR(string 団体ID) {
            DataTable dt = mm40Database.doSqlQuery(
                "select [治療中表示設定] from [mm40_帳票一覧設定HDR] where [団体番号] = " + Convert.ToInt32(団体ID));
            治療中表示設定 = dt.Rows.Count == 0 ? 0 : mm40Database.sqlCInt(dt.Rows[0][0]);
        }
    }
}
