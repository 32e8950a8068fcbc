/*
 * Exposes the internal query builder as a public static method so that code outside the assembly
 * can call it with the same arguments.
 */
using System.Collections.Generic;
using mm50simple;

namespace mm70Plg糖尿病管理台帳 {
    public class mm40Sql個人経年一覧ForTest {
        public static string sql個人一覧ForTest(mm団体 dn, Dictionary<int, string> di経年条件, string sql過去条件, int y0, int y1) {
            return mm40Sql個人経年一覧.sql個人一覧(dn, di経年条件, sql過去条件, y0, y1);
        }
    }
}
