/*
 * Defines the kinds of search condition that can be stored with DataContract serialization. Each
 * one turns its own data members into a SQL where-clause fragment (getSql) and a display title
 * (getタイトル). The KnownType list on the base class lets a serializer read and write every listed
 * subclass through a base-typed reference, such as the list inside mmマイ条件. Composite kinds put
 * each child's SQL in parentheses and join the results. The マイ条件 reference can load a saved set by
 * name when its SQL or list is needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using mm70toolbox項目条件;

namespace mm70toolbox検索条件
{
    /// <summary>
    /// 検索条件（共通ビューの行を選ぶ where 句の式）の基底クラス
    /// 式には団体ごとの名前を %table_共通% などで書き、mm検索条件Utils.sqlReplace で置き換える
    /// </summary>
    [DataContract(Namespace = "multimarker")]
    [KnownType(typeof(mm50検索条件_標準条件参照))]
    [KnownType(typeof(mm50検索条件_項目))]
    [KnownType(typeof(mm50検索条件_フィルタ))]
    [KnownType(typeof(mm50検索条件_差分_昨年度))]
    [KnownType(typeof(mm50検索条件_範囲))]
    [KnownType(typeof(mm50検索条件_マイ条件参照))]
    [KnownType(typeof(mm50検索条件_旧条件))]
    public abstract class mm50検索条件Base
    {
        /// <summary>
        /// The fragment may contain placeholders such as %table_共通% that still have to be replaced
        /// for a given group.
        /// </summary>
        public abstract string getSql();

        public abstract string getタイトル();
    }

    /// <summary>標準条件</summary>
    [DataContract(Namespace = "multimarker")]
    public class mm50検索条件_標準条件参照 : mm50検索条件Base
    {
        [DataMember] public mmEng標準条件.mm標準条件_e 名前 { get; set; }

        public mm50検索条件_標準条件参照(mmEng標準条件.mm標準条件_e 名前)
        {
            this.名前 = 名前;
        }

        public override string getSql()
        {
            // The SQL comes from mmEng標準条件 for the stored enum value; the title uses the enum
            // member name.
            return mmEng標準条件.sql条件(名前);
        }

        public override string getタイトル()
        {
            return "標準条件：" + 名前.ToString();
        }
    }

    /// <summary>データ項目ひとつの条件</summary>
    [DataContract(Namespace = "multimarker")]
    public class mm50検索条件_項目 : mm50検索条件Base
    {
        [DataMember] public mm50項目条件 条件 { get; set; }

        public mm50検索条件_項目(mm50項目条件 条件)
        {
            this.条件 = 条件;
        }

        public override string getSql()
        {
            return 条件.getSql();
        }

        public override string getタイトル()
        {
            return 条件.getタイトル();
        }
    }

    /// <summary>フィルタ（年度以外の絞り込み）</summary>
    [DataContract(Namespace = "multimarker")]
    public class mm50検索条件_フィルタ : mm50検索条件Base
    {
        /// <summary>
        /// Holds only the SQL kind of item condition; its title gets the "フィルタ：" prefix.
        /// </summary>
        [DataMember] public mm50項目条件_SQL 条件 { get; set; }

        public mm50検索条件_フィルタ(mm50項目条件_SQL 条件)
        {
            this.条件 = 条件;
        }

        public override string getSql()
        {
            return 条件.getSql();
        }

        public override string getタイトル()
        {
            return "フィルタ：" + 条件.getタイトル();
        }
    }

    /// <summary>昨年度の健診からの、数値の項目の増減</summary>
    [DataContract(Namespace = "multimarker")]
    public class mm50検索条件_差分_昨年度 : mm50検索条件Base
    {
        [DataMember] public string 列名 { get; set; }
        [DataMember] public bool is増加 { get; set; }
        [DataMember] public decimal 差分 { get; set; }

        public mm50検索条件_差分_昨年度(string 列名, bool is増加, decimal 差分)
        {
            this.列名 = 列名;
            this.is増加 = is増加;
            this.差分 = 差分;
        }

        public override string getSql()
        {
            // The column name is bracketed with "]" doubled, so "a]b" becomes "[a]]b]".
            string c = "[" + 列名.Replace("]", "]]") + "]";
            // Pairs each record t with a record p of the same person from the previous 年度 and
            // keeps t when the change is at least 差分. For 増加 with 差分 2, t=62 and p=59 give 3 >= 2,
            // so t is selected. A record with no previous-year row is dropped by the inner join.
            return string.Format(@"[健診_健診データ番号] in (
select t.[健診_健診データ番号] from %table_共通% t
inner join %table_共通% p on %on_個人識別(t,p)% and p.[年度] = t.[年度] - 1
where {0} >= {1})",
                is増加 ? string.Format("t.{0} - p.{0}", c) : string.Format("p.{0} - t.{0}", c),
                差分.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        public override string getタイトル()
        {
            return string.Format("{0}が昨年度から{1}以上{2}", 列名, 差分, is増加 ? "増加" : "減少");
        }
    }

    /// <summary>数値の項目の範囲（いくつかの項目のすべてを満たす）</summary>
    [DataContract(Namespace = "multimarker")]
    public class mm50検索条件_範囲 : mm50検索条件Base
    {
        [DataMember] public List<mm50項目条件_数値> 条件一覧 { get; set; }

        public mm50検索条件_範囲(List<mm50項目条件_数値> 条件一覧)
        {
            this.条件一覧 = 条件一覧;
        }

        public override string getSql()
        {
            // Every range must hold: each child is parenthesized and joined with "and". An empty
            // list gives an empty string.
            return string.Join(" and ", 条件一覧.Select(c => "(" + c.getSql() + ")"));
        }

        public override string getタイトル()
        {
            return string.Join("、", 条件一覧.Select(c => c.getタイトル()));
        }
    }

    /// <summary>マイ条件（名前で保存したもの、または名前のない複数条件そのもの）</summary>
    [DataContract(Namespace = "multimarker")]
    public class mm50検索条件_マイ条件参照 : mm50検索条件Base
    {
        /// <summary>
        /// A saved reference holds only 名前. An unsaved one also holds マイ条件 itself, which takes
        /// priority.
        /// </summary>
        [DataMember] public string 名前 { get; set; }
        [DataMember] public mmマイ条件 マイ条件 { get; set; }

        /// <summary>保存したマイ条件を名前で参照する</summary>
        public mm50検索条件_マイ条件参照(string 名前)
        {
            this.名前 = 名前;
        }

        /// <summary>保存していない複数条件</summary>
        public mm50検索条件_マイ条件参照(mmマイ条件 マイ条件)
        {
            this.名前 = マイ条件.名前;
            this.マイ条件 = マイ条件;
        }

        public mmマイ条件 mmGetマイ条件()
        {
            // When no inline set is held, the file is read again on every call, so SQL always
            // reflects the saved file. doLoad throws for a missing file or an unusable name.
            return マイ条件 ?? mmEngマイ条件.doLoad(名前);
        }

        public override string getSql()
        {
            return mmGetマイ条件().getSql();
        }

        public override string getタイトル()
        {
            // A saved reference shows only its name and does not read the file.
            return マイ条件 == null ? "マイ条件：" + 名前 : マイ条件.getタイトル();
        }
    }

    /// <summary>以前の版の条件（タイトルと SQL の式）</summary>
    [DataContract(Namespace = "multimarker")]
    public class mm50検索条件_旧条件 : mm50検索条件Base
    {
        /// <summary>
        /// Title and SQL are kept verbatim and returned unchanged.
        /// </summary>
        [DataMember] public string タイトル { get; set; }
        [DataMember] public string sql { get; set; }

        public mm50検索条件_旧条件(string タイトル, string sql)
        {
            this.タイトル = タイトル;
            this.sql = sql;
        }

        public override string getSql()
        {
            return sql;
        }

        public override string getタイトル()
        {
            return タイトル;
        }
    }
}
