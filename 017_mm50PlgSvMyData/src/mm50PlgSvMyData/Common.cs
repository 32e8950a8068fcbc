/*
 * Holds in-memory row types and SQL Server DDL templates for three tables: a category table, a
 * per-category item detail table, and a base data table keyed by 健診データ番号. The row constructors
 * copy named columns from a DataRow into string fields. The templates keep the placeholders
 * {table}, {prefix} and {健診データ} unreplaced, so callers must substitute them before running the
 * SQL. The base table's foreign-key template needs the table to exist first, and its CHECK
 * CONSTRAINT statement refers to the constraint by the same generated name.
 */
using mm50toolbox;
using System.Collections.Generic;
using System.Data;

namespace mm50PlgSvMyData
{
    /// <summary>
    /// One row of the category table. Every column is held as a string, including the integer 番号,
    /// and each field defaults to empty.
    /// </summary>
    class clsマイデータ管理
    {
        internal string マイ管_番号 = string.Empty;
        internal string マイ管_カテゴリ名 = string.Empty;
        internal string マイ管_略称 = string.Empty;
        internal string マイ管_説明 = string.Empty;
        internal string マイ管_ＭＭテーブル名 = string.Empty;
        internal string マイ管_ＣＲＥＡＴＥＴＡＢＬＥ = string.Empty;

        internal clsマイデータ管理() { }

        /// <summary>
        /// Each value goes through ToString, so a DBNull column becomes an empty string. A column
        /// name missing from the row makes the indexer throw.
        /// </summary>
        internal clsマイデータ管理(DataRow dr)
        {
            マイ管_番号 = dr["マイ管_番号"].ToString();
            マイ管_カテゴリ名 = dr["マイ管_カテゴリ名"].ToString();
            マイ管_略称 = dr["マイ管_略称"].ToString();
            マイ管_説明 = dr["マイ管_説明"].ToString();
            マイ管_ＭＭテーブル名 = dr["マイ管_ＭＭテーブル名"].ToString();
            マイ管_ＣＲＥＡＴＥＴＡＢＬＥ = dr["マイ管_ＣＲＥＡＴＥＴＡＢＬＥ"].ToString();
        }

        /// <summary>
        /// Base table name. It is kept apart from CREATETABLE, whose {table} placeholder is filled
        /// by the caller.
        /// </summary>
        internal static string ＭＭテーブル名_Base = "マイデータ管理";
        /// <summary>
        /// 番号 is an identity clustered key. カテゴリ名 and 略称 are each unique, so inserting a duplicate
        /// of either is rejected. 略称 allows at most 4 characters.
        /// </summary>
        internal static string CREATETABLE = @"
        CREATE TABLE [dbo].[{table}](
	        [マイ管_番号] [int] IDENTITY(1,1) NOT NULL,
	        [マイ管_カテゴリ名] [nvarchar](40) NOT NULL,
	        [マイ管_略称] [nvarchar](4) NOT NULL,
	        [マイ管_説明] [nvarchar](100) NULL,
	        [マイ管_ＭＭテーブル名] [nvarchar](20) NULL,
	        [マイ管_ＣＲＥＡＴＥＴＡＢＬＥ] [nvarchar](max) NULL,
            CONSTRAINT [PK_{table}_マイ管_番号] PRIMARY KEY CLUSTERED 
        (
	        [マイ管_番号] ASC
        )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY],
            CONSTRAINT [UQ_{table}_マイ管_カテゴリ名] UNIQUE NONCLUSTERED 
        (
	        [マイ管_カテゴリ名] ASC
        )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY],
            CONSTRAINT [UQ_{table}_マイ管_略称] UNIQUE NONCLUSTERED 
        (
	        [マイ管_略称] ASC
        )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
        ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
        ";

    }

    /// <summary>
    /// One row of the item detail table, with every column held as a string.
    /// </summary>
    class clsマイデータ管理詳細
    {
        internal string マイ管詳_番号 = string.Empty;
        internal string マイ管詳_連番 = string.Empty;
        internal string マイ管詳_項目名 = string.Empty;
        internal string マイ管詳_型 = string.Empty;
        internal string マイ管詳_型_文字列 = string.Empty;
        internal string マイ管詳_サイズ = string.Empty;
        internal string マイ管詳_メモ = string.Empty;
        internal string マイ管詳_表示順 = string.Empty;
        internal string マイ管詳_並替印 = string.Empty;

        internal clsマイデータ管理詳細() { }

        /// <summary>
        /// Same mapping rules as the category row: DBNull gives an empty string, and a missing
        /// column throws.
        /// </summary>
        internal clsマイデータ管理詳細(DataRow dr)
        {
            マイ管詳_番号 = dr["マイ管詳_番号"].ToString();
            マイ管詳_連番 = dr["マイ管詳_連番"].ToString();
            マイ管詳_項目名 = dr["マイ管詳_項目名"].ToString();
            マイ管詳_型 = dr["マイ管詳_型"].ToString();
            マイ管詳_型_文字列 = dr["マイ管詳_型_文字列"].ToString();
            マイ管詳_サイズ = dr["マイ管詳_サイズ"].ToString();
            マイ管詳_メモ = dr["マイ管詳_メモ"].ToString();
            マイ管詳_表示順 = dr["マイ管詳_表示順"].ToString();
            マイ管詳_並替印 = dr["マイ管詳_並替印"].ToString();
        }

        internal static string ＭＭテーブル名_Base = "マイデータ管理詳細";
        /// <summary>
        /// The key is (番号, 連番), but 連番 is an identity counter for the whole table, so it rises
        /// across all 番号 values. The UNIQUE constraint on 項目名 also applies to the whole table.
        /// </summary>
        internal static string CREATETABLE = @"
        CREATE TABLE [dbo].[{table}](
	        [マイ管詳_番号] [int] NOT NULL,
	        [マイ管詳_連番] [int] IDENTITY(1,1) NOT NULL,
	        [マイ管詳_項目名] [nvarchar](25) NOT NULL,
	        [マイ管詳_型] [nvarchar](20) NOT NULL,
	        [マイ管詳_型_文字列] [nvarchar](20) NULL,
	        [マイ管詳_サイズ] [nvarchar](10) NULL,
	        [マイ管詳_メモ] [nvarchar](40) NULL,
	        [マイ管詳_表示順] [int] NULL,
	        [マイ管詳_並替印] [nvarchar](1) NULL,
            CONSTRAINT [PK_{table}_マイ管詳_番号_マイ管詳_連番] PRIMARY KEY CLUSTERED 
        (
	        [マイ管詳_番号] ASC,
	        [マイ管詳_連番] ASC
        )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY],
            CONSTRAINT [UQ_{table}_マイ管詳_項目名] UNIQUE NONCLUSTERED 
        (
	        [マイ管詳_項目名] ASC
        )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
        ) ON [PRIMARY]
        ";

    }

    /// <summary>
    /// Has no instance data. It only carries the static SQL templates and column suffixes for the
    /// base data table.
    /// </summary>
    class clsマイデータ_Base
    {
        internal clsマイデータ_Base() { }


        internal static string ＭＭテーブル名_Base = "マイデータ";
        /// <summary>
        /// {prefix} is joined to each column name with an underscore. For example, prefix X gives
        /// X_健診データ番号 as the clustered primary key.
        /// </summary>
        internal static string CREATETABLE = @"
        CREATE TABLE [dbo].[{table}](
	        [{prefix}_健診データ番号] [int] NOT NULL,
	        [{prefix}_作成日時] [datetime] NULL,
	        [{prefix}_更新日時] [datetime] NULL,
            CONSTRAINT [PK_{table}_{prefix}_健診データ番号] PRIMARY KEY CLUSTERED 
        (
	        [{prefix}_健診データ番号] ASC
        )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
        ) ON [PRIMARY]
        ";

        /// <summary>
        /// Links rows to 健診_健診データ番号 in the {健診データ} table. Because of the cascades, deleting or
        /// renumbering a parent row deletes or renumbers the matching rows here.
        /// </summary>
        internal static string ALTERTABLE_FOREIGNKEY_REFERENCES = @"        
            ALTER TABLE [dbo].[{table}]  WITH CHECK ADD  CONSTRAINT [FK_{table}_{prefix}_健診データ番号] FOREIGN KEY([{prefix}_健診データ番号])
            REFERENCES [dbo].[{健診データ}] ([健診_健診データ番号])
            ON UPDATE CASCADE
            ON DELETE CASCADE          
        ";

        /// <summary>
        /// Enables checking of the foreign key added by the previous template, so it must run after
        /// it with the same {table} and {prefix}.
        /// </summary>
        internal static string ALTERTABLE_CHECK_CONSTRAINT = @"        
            ALTER TABLE [dbo].[{table}] CHECK CONSTRAINT [FK_{table}_{prefix}_健診データ番号]                
        ";

        /// <summary>
        /// Suffixes of the three columns CREATETABLE defines, given without the {prefix}_ part.
        /// </summary>
        internal static List<string> FixColumns = new List<string>()
        {
            "健診データ番号",
            "作成日時",
            "更新日時",
        };
    }

}
