/*
 * Models a group and the group master table. get団体 reads one master row into an mm団体, and the
 * Tables and Tables保健指導 properties then build that group's table and view names from its id.
 * sqlCreate団体マスタ creates the master table and runs the shared schema scripts, but only when the
 * master table does not yet exist.
 */
using System;
using System.Data;

namespace mm50simple
{
    /// <summary>
    /// 団体（健診データを管理する単位）
    /// </summary>
    public class mm団体
    {
        public int id { get; set; }
        public string 名称 { get; set; }
        public string 説明 { get; set; }
        public string 保険者番号 { get; set; }
        public string 出力先フォルダ { get; set; }
        public string 個人識別キー { get; set; }

        /// <summary>
        /// A new name holder is built on every read from the current id, so changing id changes the
        /// names returned.
        /// </summary>
        public mmTables Tables { get { return new mmTables(this.id); } }
        public mmTables保健指導 Tables保健指導 { get { return new mmTables保健指導(this.id); } }

        /// <summary>団体ごとのテーブル・ビューの名前（括弧・スキーマなし）</summary>
        public class mmTables
        {
            private readonly string prefix;
            /// <summary>
            /// The id is zero-padded to at least three digits. Id 7 gives "mm40_d007_", so sql共通 is
            /// "mm40_d007_共通_v", while id 1234 gives "mm40_d1234_".
            /// </summary>
            internal mmTables(int id) { prefix = string.Format("mm40_d{0:000}_", id); }

            public string sql共通 { get { return prefix + "共通_v"; } }
            public string sql健診データ { get { return prefix + "健診データ"; } }
            public string sql判定結果 { get { return prefix + "判定結果"; } }
            public string sql保健指導連携データ { get { return prefix + "保健指導連携データ"; } }
            public string sql栞 { get { return prefix + "栞"; } }
            public string sql危険因子判定_基準値 { get { return prefix + "危険因子判定_基準値"; } }
        }

        /// <summary>団体ごとの保健指導のテーブルの名前</summary>
        public class mmTables保健指導
        {
            private readonly string prefix;
            /// <summary>
            /// Uses the same prefix rule as mmTables.
            /// </summary>
            internal mmTables保健指導(int id) { prefix = string.Format("mm40_d{0:000}_", id); }

            public string sql保健指導 { get { return prefix + "保健指導C"; } }
            public string sql保健指導明細 { get { return prefix + "保健指導明細"; } }
            public string sql保健指導途中終了 { get { return prefix + "保健指導途中終了"; } }
        }
    }

    /// <summary>
    /// 団体マスタ（mm40_団体）
    /// </summary>
    public static class 団体一覧
    {
        public static mm団体 get団体(int 団体ID)
        {
            DataTable dt = mm40Database.doSqlQuery("select * from [mm40_団体] where [団体番号] = " + 団体ID);
            // An unknown id throws instead of returning null.
            if (dt.Rows.Count == 0)
            {
                throw new ApplicationException(string.Format("団体が見つかりません。（団体番号 {0}）", 団体ID));
            }
            DataRow dr = dt.Rows[0];
            return new mm団体
            {
                id = Convert.ToInt32(dr["団体番号"]),
                名称 = dr["団体_名称"].sqlCString(),
                説明 = dr["団体_説明"].sqlCString(),
                保険者番号 = dr["団体_保険者番号"].sqlCString(),
                出力先フォルダ = dr["団体_出力先フォルダ"].sqlCString(),
                個人識別キー = dr["団体_個人識別キー"].sqlCString(),
            };
        }

        /// <summary>
        /// 団体番号 comes back renamed as 団体_ID, and rows are sorted by that number.
        /// </summary>
        public static DataTable get団体一覧()
        {
            return mm40Database.doSqlQuery(
                "select [団体番号] as [団体_ID], [団体_名称], [団体_説明], [団体_保険者番号] from [mm40_団体] order by [団体番号]");
        }

        /// <summary>団体マスタがなければ、それと共通のテーブルを作る</summary>
        internal static void sqlCreate団体マスタ()
        {
            // The master's existence is the only guard. The 共通.sql scripts therefore run only in
            // the call that creates the master, and nothing here runs them again later.
            if (mm40Database.ExistTable("mm40_団体")) return;
            mm40Database.doSqlExec(@"
create table [dbo].[mm40_団体] (
    [団体番号] int not null primary key,
    [団体_名称] nvarchar(100) not null,
    [団体_説明] nvarchar(400) null,
    [団体_保険者番号] nvarchar(8) null,
    [団体_出力先フォルダ] nvarchar(260) null,
    [団体_個人識別キー] nvarchar(400) not null
)");
            // The scripts run one at a time, in the order getSchema returns them, after the master
            // table exists.
            foreach (string sql in mm50団体管理.getSchema("共通.sql"))
            {
                mm40Database.doSqlExec(sql);
            }
        }
    }
}
