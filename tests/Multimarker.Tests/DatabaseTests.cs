/*
 * Runs SQL through mm40Database and kdb保険者一覧 and checks what comes back: column types and NULLs
 * after a round trip, rollback of a TransactionScope that is never completed, the SqlException
 * raised by a bad statement, table and view lookup, and insurer lookup and update. Each test
 * creates its own tables under distinct test_ names, and the Database collection keeps these tests
 * from running in parallel with other classes in that collection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Transactions;
using kdbsimple;
using mm50simple;
using Xunit;

namespace Multimarker.Tests
{
    /// <summary>mm40Database と kdb保険者一覧 が SQL Server の代わりを相手に動くこと</summary>
    [Collection("Database")]
    public class DatabaseTests
    {
        [Fact]
        public void Table_values_round_trip_with_their_dotnet_types()
        {
            // One column per SQL type to check (int, nvarchar, bigint, float, decimal, datetime,
            // bit), with the table named under the dbo schema.
            mm40Database.doSqlExec(@"create table [dbo].[test_型] ([番号] int not null primary key, [名前] nvarchar(40) null, [大きい] bigint null,
                [実数] float null, [値] decimal(4,1) null, [日時] datetime null, [有無] bit null)");
            // Two inserts in one call; the second row is all NULL except the key, and the count at
            // the end shows both statements ran.
            mm40Database.doSqlExec(@"insert into [test_型] values (1, N'山田太郎', 12345678901, 1.25, 170.5, '2024/04/01 13:14:15', 1);
                insert into [test_型] values (2, null, null, null, null, null, null)");

            DataTable dt = mm40Database.doSqlQuery("select * from [test_型] order by [番号]");

            DataRow r = dt.Rows[0];
            // Direct casts rather than Convert, so each assertion also fails if the column comes
            // back as a different .NET type.
            Assert.Equal(1, (int)r["番号"]);
            Assert.Equal("山田太郎", (string)r["名前"]);
            Assert.Equal(12345678901L, (long)r["大きい"]);
            Assert.Equal(1.25, (double)r["実数"]);
            // decimal(4,1) must give back 170.5 exactly as a decimal, not a rounded double.
            Assert.Equal(170.5m, (decimal)r["値"]);
            Assert.Equal(new DateTime(2024, 4, 1, 13, 14, 15), (DateTime)r["日時"]);
            Assert.True((bool)r["有無"]);
            // NULL columns must read as DBNull, not as null or a default value.
            foreach (string c in new[] { "名前", "大きい", "実数", "値", "日時", "有無" }) Assert.IsType<DBNull>(dt.Rows[1][c]);
            Assert.Equal(2, Convert.ToInt32(mm40Database.doSqlQuery("select count(*) from [test_型]").Rows[0][0]));
        }

        [Fact]
        public void TransactionScope_not_completed_leaves_nothing_behind()
        {
            mm40Database.doSqlExec("create table [test_トランザクション] ([名前] nvarchar(20) null)");

            // The connection is opened inside the scope, so its insert joins the scope's
            // transaction; leaving the using block without Complete rolls it back.
            using (SqlConnection cn = mm40Database.zzzSqlConnection())
            using (new TransactionScope(TransactionScopeOption.RequiresNew, TimeSpan.Zero))
            {
                cn.Open();
                new SqlCommand("insert into [test_トランザクション] values (N'取り消す')", cn).ExecuteNonQuery();
            }

            // Zero rows proves the insert was undone.
            Assert.Equal(0, Convert.ToInt32(mm40Database.doSqlQuery("select count(*) from [test_トランザクション]").Rows[0][0]));
        }

        [Fact]
        public void Bad_statement_raises_SqlException_with_the_SQLite_message()
        {
            // A failing statement must surface as SqlException, with the engine's message and the
            // table name carried in Message.
            var e = Assert.Throws<SqlException>(() => mm40Database.doSqlExec("select * from [無いテーブル]"));

            Assert.Contains("no such table", e.Message);
            Assert.Contains("無いテーブル", e.Message);
        }

        [Fact]
        public void ExistTable_finds_tables_and_views_and_not_a_missing_name()
        {
            mm40Database.doSqlExec("create table [test_表] ([番号] int)");
            // The view is created with the dbo prefix, but ExistTable is asked with the bare name
            // for both tables and views.
            mm40Database.doSqlExec("create view [dbo].[test_表_v] as select [番号] from [dbo].[test_表]");

            Assert.True(mm40Database.ExistTable("test_表"));
            Assert.True(mm40Database.ExistTable("test_表_v"));
            Assert.False(mm40Database.ExistTable("test_無い表"));
        }

        [Fact]
        public void get保険者_of_an_unknown_number_gives_an_empty_name_and_Update保険者_stores_it()
        {
            kdb保険者一覧.sqlCreatekdb_保険者();

            // An unknown number still yields exactly one row, whose name reads as an empty string
            // through sqlCString.
            DataTable dt = kdb保険者一覧.get保険者("39999999", null);
            Assert.Equal(1, dt.Rows.Count);
            Assert.Equal("", dt.Rows[0]["保険者名"].sqlCString());

            // The updated name must be returned by the next lookup of the same number.
            kdb保険者一覧.Update保険者("39999999", "テスト町", null);
            Assert.Equal("テスト町", kdb保険者一覧.get保険者("39999999", null).Rows[0]["保険者名"].sqlCString());
        }
    }
}
