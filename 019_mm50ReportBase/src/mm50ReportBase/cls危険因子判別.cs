/*
 * At construction, builds a map from each data item to its judgement column, taken from the
 * group's risk-factor view. Lookups then tell whether a column name is a risk-factor item and
 * which column holds its judgement, returning "" for unknown names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using mm50simple;

namespace mm50ReportBase {
    /// <summary>
    /// 団体の危険因子判定の対象になる検査項目と、その判定値の列
    /// </summary>
    public class cls危険因子判別 {
        private readonly Dictionary<string, string> p_判定列名 = new Dictionary<string, string>();

        public cls危険因子判別(string 団体ID) {
            DataTable dt = mm40Database.doSqlQuery(string.Format(
                "select distinct [データ項目], [判定列名] from [mm40_d{0:000}_危険因子判定項目_v]", Convert.ToInt32(団体ID)));
            foreach (DataRow dr in dt.Rows) {
                // Even with distinct, the same データ項目 can come back with different 判定列名 values; in
                // that case the last row read wins.
                p_判定列名[dr["データ項目"].sqlCString()] = dr["判定列名"].sqlCString();
            }
        }

        /// <summary>検査項目（列名）が危険因子判定の対象か</summary>
        public bool 危険因子項目判定(string code) {
            return p_判定列名.ContainsKey(code);
        }

        /// <summary>検査項目（列名）の判定値の列名</summary>
        public string 危険因子判定列名(string code) {
            string s;
            return p_判定列名.TryGetValue(code, out s) ? s : "";
        }
    }
}
