namespace mm60PlgSv連合会取り込み
{
    /// <summary>
    /// Has no fields or state; every member is a static method returning a string, so calls can
    /// come in any order. The only dependency is in the database: the view needs its two source
    /// tables to exist first.
    /// </summary>
    class clsCreateTable
    {
        /// <summary>
        /// Returns a single CREATE TABLE with every column nullable and no key or index, so rows
        /// are accepted in any order and duplicate records are kept as given. Running the script
        /// again on the same database fails, because the table name already exists.
        /// </summary>
        public static string getFKAC131TableSql()
        {
            // Dates are split into a one-character era column and an int column, such as 生年月日元号
            // plus 生年月日. That pair has the same shape as the two arguments of mm和暦変換. dummy is the
            // last column, so every real column line above it ends with a comma. 判定結果Ａ and 判定結果Ｂ
            // are varchar(1) here but int in the 横並び table.
            return @"
                CREATE TABLE [mm70_登録_FKAC131](
                    [保険者番号]        int,
                    [ファイル通番]      int,
                    [レコード通番]      int,
                    [保険者名]          nvarchar(30),
                    [実施年月日自元号]  varchar(1),
                    [実施年月日自]      int,
                    [実施年月日至元号]  varchar(1),
                    [実施年月日至]      int,
                    [被保険者証記号]    nvarchar(20),
                    [被保険者証番号]    nvarchar(20),
                    [個人番号]          varchar(20),
                    [データ管理番号１]  bigint,
                    [氏名カナ]          nvarchar(100),
                    [被保険者名漢字]    nvarchar(50),
                    [通称名使用フラグ]  int,
                    [通称名カナ]        nvarchar(40),
                    [通称名漢字]        nvarchar(40),
                    [性別]              int,
                    [性別名称]          nvarchar(1),
                    [生年月日元号]      varchar(1),
                    [生年月日]          int,
                    [年齢]              int,
                    [行政区コード]      varchar(10),
                    [行政区名称]        nvarchar(20),
                    [地区統計用コード]  varchar(10),
                    [地区名称]          nvarchar(20),
                    [郵便番号]          varchar(8),
                    [電話番号]          varchar(20),
                    [詳細健診有無区分]  int,
                    [詳細健診実施区分]  nvarchar(1),
                    [受診勧奨判定区分]  int,
                    [受診勧奨対象者]    nvarchar(1),
                    [判定結果Ａ]        varchar(1),
                    [判定結果Ｂ]        varchar(1),
                    [服薬１]            int,
                    [服薬２]            int,
                    [服薬３]            int,
                    [服薬有無]          nvarchar(1),
                    [受診日元号]        varchar(1),
                    [受診日]            int,
                    [健診機関番号]      bigint,
                    [広域連合番号]      int,
                    [受診券整理番号]    bigint,
                    [支援相当該当区分]  int,
                    [dummy]             int
                ) ON [PRIMARY]
            ";
        }
        /// <summary>
        /// Returns CREATE TABLE followed by CREATE NONCLUSTERED INDEX in one string. Both the table
        /// name and the index name are fixed, so a second run against the same database collides on
        /// existing names.
        /// </summary>
        public static string getFKAC163TableSql()
        {
            // Each row holds one test item of one checkup. 検査項目コード identifies the item, and
            // 結果情報タイプ decides which of 測定値, 検査結果コード or 実施理由・所見 the view reads as the result. 測定値
            // is numeric(10, 3): ten digits in total with three after the point, so the largest
            // magnitude is 9999999.999. The index orders rows by データ管理番号１, then 健診実施年月日, then
            // 検査項目コード, the key columns the view exposes. ALLOW_PAGE_LOCKS = OFF leaves only row
            // and table locks.
            return @"
                CREATE TABLE [mm70_登録_FKAC163](
                    [保険者番号]              int,
                    [広域連合番号]            int,
                    [被保険者証記号]          nvarchar(20),
                    [被保険者証番号]          nvarchar(20),
                    [生年月日元号]            varchar(1),
                    [生年月日]                varchar(8),
                    [性別]                    int,
                    [個人番号]                varchar(20),
                    [データ管理番号１]        bigint,
                    [受診券整理番号]          bigint,
                    [健診実施年月日]          varchar(8),
                    [健診機関コード]          varchar(10),
                    [ＣＤＡセクションコード]  varchar(5),
                    [検査項目コード]          varchar(17),
                    [実施未実施区分コード]    varchar(1),
                    [測定不可能区分コード]    varchar(1),
                    [一連検査グループコード]  varchar(17),
                    [結果情報タイプ]          varchar(2),
                    [検査結果コード]          varchar(2),
                    [実施理由・所見]          nvarchar(128),
                    [測定値]                  numeric(10, 3),
                    [検査法コード]            varchar(10),
                    [基準下限値]              numeric(10, 3),
                    [基準上限値]              numeric(10, 3),
                    [結果解釈コード]          varchar(1),
                    [食後経過時間]            int,
                    [判断医師氏名]            nvarchar(32),
                    [健診実施保険者]          int,
                    [受診券整理番号２]        bigint,
                    [利用券発行保険者]        int,
                    [利用券整理番号２]        bigint,
                    [dummy]                   int
                 )
                CREATE NONCLUSTERED INDEX [mm70_登録_FKAC163_index] ON [mm70_登録_FKAC163]
                (
                    [データ管理番号１],
                    [健診実施年月日],
                    [検査項目コード]
                )WITH (STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, IGNORE_DUP_KEY = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = OFF) ON [PRIMARY]
            ";
        }
        /// <summary>
        /// Returns the same columns and index layout as the FKAC163 script under different table
        /// and index names. A column change made to one script must be made to the other.
        /// mm70_登録_健診結果_v combines the two with UNION ALL, which needs matching column positions
        /// and compatible types.
        /// </summary>
        public static string getFKAC164TableSql()
        {
            // 生年月日 and 健診実施年月日 are varchar(8) text, not int with an era column as in
            // mm70_登録_FKAC131. The view therefore casts 健診実施年月日 to datetime directly, without
            // mm和暦変換.
            return @"
                CREATE TABLE [mm70_登録_FKAC164](
                    [保険者番号]              int,
                    [広域連合番号]            int,
                    [被保険者証記号]          nvarchar(20),
                    [被保険者証番号]          nvarchar(20),
                    [生年月日元号]            varchar(1),
                    [生年月日]                varchar(8),
                    [性別]                    int,
                    [個人番号]                varchar(20),
                    [データ管理番号１]        bigint,
                    [受診券整理番号]          bigint,
                    [健診実施年月日]          varchar(8),
                    [健診機関コード]          varchar(10),
                    [ＣＤＡセクションコード]  varchar(5),
                    [検査項目コード]          varchar(17),
                    [実施未実施区分コード]    varchar(1),
                    [測定不可能区分コード]    varchar(1),
                    [一連検査グループコード]  varchar(17),
                    [結果情報タイプ]          varchar(2),
                    [検査結果コード]          varchar(2),
                    [実施理由・所見]          nvarchar(128),
                    [測定値]                  numeric(10, 3),
                    [検査法コード]            varchar(10),
                    [基準下限値]              numeric(10, 3),
                    [基準上限値]              numeric(10, 3),
                    [結果解釈コード]          varchar(1),
                    [食後経過時間]            int,
                    [判断医師氏名]            nvarchar(32),
                    [健診実施保険者]          int,
                    [受診券整理番号２]        bigint,
                    [利用券発行保険者]        int,
                    [利用券整理番号２]        bigint,
                    [dummy]                   int
                 )
                CREATE NONCLUSTERED INDEX [mm70_登録_FKAC164_index] ON [mm70_登録_FKAC164]
                (
                    [データ管理番号１],
                    [健診実施年月日],
                    [検査項目コード]
                )WITH (STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, IGNORE_DUP_KEY = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = OFF) ON [PRIMARY]
            ";
        }
        /// <summary>
        /// Returns a CREATE TABLE in which most columns are NOT NULL, so an INSERT that omits any
        /// of them or passes NULL fails. The nullable ones are the optional texts (住所２, the name
        /// columns, 備考, 保険者電話番号 and similar), 広域連合番号, and the six 血清クレアチニン columns, which have no
        /// constraint. No key or index is declared, so duplicate rows are stored.
        /// </summary>
        public static string getTKAB051TableSql()
        {
            // For each examination type the columns repeat as an 個別 set and a 集団 set of 負担区分, 負担額
            // and 負担率. 基本項目, 貧血 and 心電図 also carry 同時実施額, and 人間ドック also carries 上限額. An INSERT
            // without a column list must supply values in exactly this order. Each date is kept
            // three ways: 西暦年, a コード, and 元号 plus an int.
            return @"
                CREATE TABLE [mm70_登録_TKAB051](
                    [保険者番号]                      int           NOT NULL ,
                    [ファイル通番]                    int           NOT NULL ,
                    [レコード通番]                    int           NOT NULL ,
                    [郵便番号]                        varchar(8)    NOT NULL ,
                    [住所外字フラグ]                  varchar(1)    NOT NULL ,
                    [住所１]                          nvarchar(100) NOT NULL ,
                    [住所２]                          nvarchar(50)           ,
                    [受診者氏名カナ]                  nvarchar(100)          ,
                    [被保険者名漢字]                  nvarchar(50)           ,
                    [被保険者名漢字外字フラグ]        int           NOT NULL ,
                    [通称名使用フラグ]                int           NOT NULL ,
                    [通称名カナ]                      nvarchar(40)           ,
                    [通称名漢字]                      nvarchar(40)           ,
                    [通称名漢字外字フラグ]            int           NOT NULL ,
                    [被保険者証記号]                  nvarchar(20)           ,
                    [被保険者証番号]                  nvarchar(20)  NOT NULL ,
                    [個人番号]                        varchar(20)   NOT NULL ,
                    [データ管理番号１]                bigint        NOT NULL ,
                    [備考１]                          nvarchar(40)           ,
                    [備考２]                          nvarchar(40)           ,
                    [交付西暦年]                      int           NOT NULL ,
                    [交付年月日コード]                int           NOT NULL ,
                    [交付年月日元号]                  nvarchar(2)   NOT NULL ,
                    [交付年月日]                      int           NOT NULL ,
                    [受診券整理番号]                  bigint        NOT NULL ,
                    [性別]                            int           NOT NULL ,
                    [性別名称]                        nvarchar(1)   NOT NULL ,
                    [生年月日西暦年]                  int           NOT NULL ,
                    [生年月日コード]                  int           NOT NULL ,
                    [生年月日元号]                    nvarchar(2)   NOT NULL ,
                    [生年月日]                        int           NOT NULL ,
                    [年齢]                            int           NOT NULL ,
                    [有効期限西暦年]                  int           NOT NULL ,
                    [有効期限コード]                  int           NOT NULL ,
                    [有効期限元号]                    nvarchar(2)   NOT NULL ,
                    [有効期限]                        int           NOT NULL ,
                    [基本項目個別負担区分]            int           NOT NULL ,
                    [基本項目個別負担額]              int           NOT NULL ,
                    [基本項目個別同時実施額]          int           NOT NULL ,
                    [基本項目個別負担率]              int           NOT NULL ,
                    [基本項目集団負担区分]            int           NOT NULL ,
                    [基本項目集団負担額]              int           NOT NULL ,
                    [基本項目集団同時実施額]          int           NOT NULL ,
                    [基本項目集団負担率]              int           NOT NULL ,
                    [貧血個別負担区分]                int           NOT NULL ,
                    [貧血個別負担額]                  int           NOT NULL ,
                    [貧血個別同時実施額]              int           NOT NULL ,
                    [貧血個別負担率]                  int           NOT NULL ,
                    [貧血集団負担区分]                int           NOT NULL ,
                    [貧血集団負担額]                  int           NOT NULL ,
                    [貧血集団同時実施額]              int           NOT NULL ,
                    [貧血集団負担率]                  int           NOT NULL ,
                    [心電図個別負担区分]              int           NOT NULL ,
                    [心電図個別負担額]                int           NOT NULL ,
                    [心電図個別同時実施額]            int           NOT NULL ,
                    [心電図個別負担率]                int           NOT NULL ,
                    [心電図集団負担区分]              int           NOT NULL ,
                    [心電図集団負担額]                int           NOT NULL ,
                    [心電図集団同時実施額]            int           NOT NULL ,
                    [心電図集団負担率]                int           NOT NULL ,
                    [眼底個別負担区分]                int           NOT NULL ,
                    [眼底個別負担額]                  int           NOT NULL ,
                    [眼底個別負担率]                  int           NOT NULL ,
                    [眼底集団負担区分]                int           NOT NULL ,
                    [眼底集団負担額]                  int           NOT NULL ,
                    [眼底集団負担率]                  int           NOT NULL ,
                    [生活機能チェック個別負担区分]    int           NOT NULL ,
                    [生活機能チェック個別負担額]      int           NOT NULL ,
                    [生活機能チェック個別負担率]      int           NOT NULL ,
                    [生活機能チェック集団負担区分]    int           NOT NULL ,
                    [生活機能チェック集団負担額]      int           NOT NULL ,
                    [生活機能チェック集団負担率]      int           NOT NULL ,
                    [生活機能検査個別負担区分]        int           NOT NULL ,
                    [生活機能検査個別負担額]          int           NOT NULL ,
                    [生活機能検査個別負担率]          int           NOT NULL ,
                    [生活機能検査集団負担区分]        int           NOT NULL ,
                    [生活機能検査集団負担額]          int           NOT NULL ,
                    [生活機能検査集団負担率]          int           NOT NULL ,
                    [追加項目個別負担区分]            int           NOT NULL ,
                    [追加項目個別負担額]              int           NOT NULL ,
                    [追加項目個別負担率]              int           NOT NULL ,
                    [追加項目集団負担区分]            int           NOT NULL ,
                    [追加項目集団負担額]              int           NOT NULL ,
                    [追加項目集団負担率]              int           NOT NULL ,
                    [人間ドック個別負担区分]          int           NOT NULL ,
                    [人間ドック個別負担額]            int           NOT NULL ,
                    [人間ドック個別負担率]            int           NOT NULL ,
                    [人間ドック個別上限額]  int           NOT NULL ,
                    [人間ドック集団負担区分]          int           NOT NULL ,
                    [人間ドック集団負担額]            int           NOT NULL ,
                    [人間ドック集団負担率]            int           NOT NULL ,
                    [人間ドック集団上限額]  int           NOT NULL ,
                    [公印区分]                        nvarchar(4)            ,
                    [保険者所在地]                    nvarchar(40)  NOT NULL ,
                    [住所漢字外字フラグ]              int           NOT NULL ,
                    [保険者電話番号]                  varchar(15)            ,
                    [保険者名称]                      nvarchar(30)  NOT NULL ,
                    [保険者名漢字外字フラグ]          int           NOT NULL ,
                    [契約とりまとめ機関名]            nvarchar(29)           ,
                    [支払代行機関番号]                bigint        NOT NULL ,
                    [支払代行機関名]                  nvarchar(20)  NOT NULL ,
                    [裁量区分]                        int           NOT NULL ,
                    [広域連合番号]                    int                    ,
                    [市町村名]                        nvarchar(30)           ,
                    [再発行事由]                      int           NOT NULL ,
                    [国保組合区分]                    int           NOT NULL ,
                    [集合契約参加都道府県]            nvarchar(64)           ,
                    [血清クレアチニン個別負担区分]    int,
                    [血清クレアチニン個別負担額]      int,
                    [血清クレアチニン個別負担率]      int,
                    [血清クレアチニン集団負担区分]    int,
                    [血清クレアチニン集団負担額]      int,
                    [血清クレアチニン集団負担率]      int,
                    [dummy]                           int
                )
            ";
        }
        /// <summary>
        /// Returns the same column list as the TKAB051 script, NOT NULL rules included, under the
        /// name mm70_登録_TKAB061. As there, no key or index is declared.
        /// </summary>
        public static string getTKAB061TableSql()
        {
            // The two scripts are separate literals, so a column added to one table is not added
            // to the other. They stay identical only if both strings are edited.
            return @"
                CREATE TABLE [mm70_登録_TKAB061](
                    [保険者番号]                      int           NOT NULL ,
                    [ファイル通番]                    int           NOT NULL ,
                    [レコード通番]                    int           NOT NULL ,
                    [郵便番号]                        varchar(8)    NOT NULL ,
                    [住所外字フラグ]                  varchar(1)    NOT NULL ,
                    [住所１]                          nvarchar(100) NOT NULL ,
                    [住所２]                          nvarchar(50)           ,
                    [受診者氏名カナ]                  nvarchar(100)          ,
                    [被保険者名漢字]                  nvarchar(50)           ,
                    [被保険者名漢字外字フラグ]        int           NOT NULL ,
                    [通称名使用フラグ]                int           NOT NULL ,
                    [通称名カナ]                      nvarchar(40)           ,
                    [通称名漢字]                      nvarchar(40)           ,
                    [通称名漢字外字フラグ]            int           NOT NULL ,
                    [被保険者証記号]                  nvarchar(20)           ,
                    [被保険者証番号]                  nvarchar(20)  NOT NULL ,
                    [個人番号]                        varchar(20)   NOT NULL ,
                    [データ管理番号１]                bigint        NOT NULL ,
                    [備考１]                          nvarchar(40)           ,
                    [備考２]                          nvarchar(40)           ,
                    [交付西暦年]                      int           NOT NULL ,
                    [交付年月日コード]                int           NOT NULL ,
                    [交付年月日元号]                  nvarchar(2)   NOT NULL ,
                    [交付年月日]                      int           NOT NULL ,
                    [受診券整理番号]                  bigint        NOT NULL ,
                    [性別]                            int           NOT NULL ,
                    [性別名称]                        nvarchar(1)   NOT NULL ,
                    [生年月日西暦年]                  int           NOT NULL ,
                    [生年月日コード]                  int           NOT NULL ,
                    [生年月日元号]                    nvarchar(2)   NOT NULL ,
                    [生年月日]                        int           NOT NULL ,
                    [年齢]                            int           NOT NULL ,
                    [有効期限西暦年]                  int           NOT NULL ,
                    [有効期限コード]                  int           NOT NULL ,
                    [有効期限元号]                    nvarchar(2)   NOT NULL ,
                    [有効期限]                        int           NOT NULL ,
                    [基本項目個別負担区分]            int           NOT NULL ,
                    [基本項目個別負担額]              int           NOT NULL ,
                    [基本項目個別同時実施額]          int           NOT NULL ,
                    [基本項目個別負担率]              int           NOT NULL ,
                    [基本項目集団負担区分]            int           NOT NULL ,
                    [基本項目集団負担額]              int           NOT NULL ,
                    [基本項目集団同時実施額]          int           NOT NULL ,
                    [基本項目集団負担率]              int           NOT NULL ,
                    [貧血個別負担区分]                int           NOT NULL ,
                    [貧血個別負担額]                  int           NOT NULL ,
                    [貧血個別同時実施額]              int           NOT NULL ,
                    [貧血個別負担率]                  int           NOT NULL ,
                    [貧血集団負担区分]                int           NOT NULL ,
                    [貧血集団負担額]                  int           NOT NULL ,
                    [貧血集団同時実施額]              int           NOT NULL ,
                    [貧血集団負担率]                  int           NOT NULL ,
                    [心電図個別負担区分]              int           NOT NULL ,
                    [心電図個別負担額]                int           NOT NULL ,
                    [心電図個別同時実施額]            int           NOT NULL ,
                    [心電図個別負担率]                int           NOT NULL ,
                    [心電図集団負担区分]              int           NOT NULL ,
                    [心電図集団負担額]                int           NOT NULL ,
                    [心電図集団同時実施額]            int           NOT NULL ,
                    [心電図集団負担率]                int           NOT NULL ,
                    [眼底個別負担区分]                int           NOT NULL ,
                    [眼底個別負担額]                  int           NOT NULL ,
                    [眼底個別負担率]                  int           NOT NULL ,
                    [眼底集団負担区分]                int           NOT NULL ,
                    [眼底集団負担額]                  int           NOT NULL ,
                    [眼底集団負担率]                  int           NOT NULL ,
                    [生活機能チェック個別負担区分]    int           NOT NULL ,
                    [生活機能チェック個別負担額]      int           NOT NULL ,
                    [生活機能チェック個別負担率]      int           NOT NULL ,
                    [生活機能チェック集団負担区分]    int           NOT NULL ,
                    [生活機能チェック集団負担額]      int           NOT NULL ,
                    [生活機能チェック集団負担率]      int           NOT NULL ,
                    [生活機能検査個別負担区分]        int           NOT NULL ,
                    [生活機能検査個別負担額]          int           NOT NULL ,
                    [生活機能検査個別負担率]          int           NOT NULL ,
                    [生活機能検査集団負担区分]        int           NOT NULL ,
                    [生活機能検査集団負担額]          int           NOT NULL ,
                    [生活機能検査集団負担率]          int           NOT NULL ,
                    [追加項目個別負担区分]            int           NOT NULL ,
                    [追加項目個別負担額]              int           NOT NULL ,
                    [追加項目個別負担率]              int           NOT NULL ,
                    [追加項目集団負担区分]            int           NOT NULL ,
                    [追加項目集団負担額]              int           NOT NULL ,
                    [追加項目集団負担率]              int           NOT NULL ,
                    [人間ドック個別負担区分]          int           NOT NULL ,
                    [人間ドック個別負担額]            int           NOT NULL ,
                    [人間ドック個別負担率]            int           NOT NULL ,
                    [人間ドック個別上限額]  int           NOT NULL ,
                    [人間ドック集団負担区分]          int           NOT NULL ,
                    [人間ドック集団負担額]            int           NOT NULL ,
                    [人間ドック集団負担率]            int           NOT NULL ,
                    [人間ドック集団上限額]  int           NOT NULL ,
                    [公印区分]                        nvarchar(4)            ,
                    [保険者所在地]                    nvarchar(40)  NOT NULL ,
                    [住所漢字外字フラグ]              int           NOT NULL ,
                    [保険者電話番号]                  varchar(15)            ,
                    [保険者名称]                      nvarchar(30)  NOT NULL ,
                    [保険者名漢字外字フラグ]          int           NOT NULL ,
                    [契約とりまとめ機関名]            nvarchar(29)           ,
                    [支払代行機関番号]                bigint        NOT NULL ,
                    [支払代行機関名]                  nvarchar(20)  NOT NULL ,
                    [裁量区分]                        int           NOT NULL ,
                    [広域連合番号]                    int                    ,
                    [市町村名]                        nvarchar(30)           ,
                    [再発行事由]                      int           NOT NULL ,
                    [国保組合区分]                    int           NOT NULL ,
                    [集合契約参加都道府県]            nvarchar(64)           ,
                    [血清クレアチニン個別負担区分]    int,
                    [血清クレアチニン個別負担額]      int,
                    [血清クレアチニン個別負担率]      int,
                    [血清クレアチニン集団負担区分]    int,
                    [血清クレアチニン集団負担額]      int,
                    [血清クレアチニン集団負担率]      int,
                    [dummy]                           int
                )
            ";
        }
        /// <summary>
        /// Returns a table plus an index on データ管理番号１ and 健診実施年月日 only. Unlike the FKAC163/FKAC164
        /// index it has no test-item column, so it orders rows per person and checkup date rather
        /// than per item.
        /// </summary>
        public static string getFKAC171TableSql()
        {
            return @"
                CREATE TABLE [mm70_登録_FKAC171](
                    [保険者番号]              int,
                    [広域連合番号]            int,
                    [被保険者証記号]          nvarchar(20),
                    [被保険者証番号]          nvarchar(20),
                    [氏名カナ]                nvarchar(100),
                    [氏名漢字]                nvarchar(50),
                    [通称名使用フラグ]        int,
                    [通称名カナ]              nvarchar(40),
                    [通称名漢字]              nvarchar(40),
                    [生年月日元号]            varchar(1),
                    [生年月日]                varchar(8),
                    [性別]                    int,
                    [個人番号]                varchar(20),
                    [郵便番号]                varchar(8),
                    [住所]                    nvarchar(50),
                    [番地]                    nvarchar(50),
                    [方書]                    nvarchar(50),
                    [電話番号１]              varchar(20),
                    [電話番号２]              varchar(20),
                    [電話番号３]              varchar(20),
                    [行政区コード]            varchar(10),
                    [地区統計用コード]        varchar(10),
                    [（発送用）郵便番号]      varchar(8),
                    [（発送用）住所]          nvarchar(50),
                    [（発送用）番地]          nvarchar(50),
                    [（発送用）方書]          nvarchar(50),
                    [（発送用）電話番号]      varchar(20),
                    [データ管理番号１]        bigint,
                    [受診券整理番号]          bigint,
                    [健診実施年月日]          varchar(8),
                    [健診機関コード]          varchar(10),
                    /* {variable_item} */
                    [健診実施保険者]          int,
                    [受診券整理番号２]        bigint,
                    [利用券発行保険者]        int,
                    [利用券整理番号２]        bigint,
                    [dummy]                   int
                 )
                CREATE NONCLUSTERED INDEX [mm70_登録_FKAC171_index] ON [mm70_登録_FKAC171]
                (
                    [データ管理番号１],
                    [健診実施年月日]
                )WITH (STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, IGNORE_DUP_KEY = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = OFF) ON [PRIMARY]
            ";
        }
        /// <summary>
        /// Returns a table whose clustered primary key is 項目コード, so each code can appear only once,
        /// and with IGNORE_DUP_KEY off an insert of an existing code fails. 項目コード is varchar(17),
        /// the same width as 検査項目コード in the FKAC163/FKAC164 tables. The second statement adds a
        /// non-unique index on ＣＳＶ表示名, so several codes may share one display name.
        /// </summary>
        public static string getFKAC171SettingTableSql()
        {
            // ＣＳＶ表示名 is nullable, and because its index is not unique any number of rows may have
            // NULL there.
            return @"
                CREATE TABLE [mm70_登録_FKAC171_設定](
                    [項目コード]   varchar(17)  not null,
                    [ＣＳＶ表示名] varchar(100)         ,
                    [dummy]        int
                 CONSTRAINT [PK_mm70_登録_FKAC171_設定] PRIMARY KEY CLUSTERED 
                (
                    [項目コード]
                )ON [PRIMARY]) ON [PRIMARY];
                CREATE NONCLUSTERED INDEX [mm70_登録_FKAC171_設定_index] ON [mm70_登録_FKAC171_設定]
                (
                    [ＣＳＶ表示名]
                );
            ";
        }
        /// <summary>
        /// Returns a table whose rows locate a value by 行番号, 列番号, 列名 and サイズ, with up to 500
        /// characters each in ログ and 補足. id is an identity column, so the server numbers rows
        /// itself and inserts must leave it out unless IDENTITY_INSERT is enabled. The index on
        /// fileKey then 連番 is not unique, so many rows may share one pair.
        /// </summary>
        public static string getLogTableSql()
        {
            // fileKey is nvarchar(10), the same type and width as fileKey in mm70_登録_設定ファイル, so
            // the two can be joined without conversion. No foreign key links them, so a row here
            // can name a fileKey that has no row in that table.
            return @"
                CREATE TABLE [mm70_登録_ログ読み込み](
                    [id]         int identity NOT NULL ,
                    [fileKey]    nvarchar(10)          ,
                    [連番]       int                   ,
                    [行番号]     int                   ,
                    [列番号]     int                   ,
                    [列名]       varchar(50)           ,
                    [サイズ]     int                   ,
                    [ログ]       nvarchar(500)         ,
                    [補足]       nvarchar(500)         ,
                    [SYS_DUMMY]  int
                )
                CREATE NONCLUSTERED INDEX [mm70_登録_ログ読み込み_index] ON [mm70_登録_ログ読み込み]
                (
                    [fileKey],
                    [連番]
                )WITH (STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, IGNORE_DUP_KEY = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = OFF) ON [PRIMARY]
            ";
        }
        /// <summary>
        /// Returns a table with a unique index on fileKey. With IGNORE_DUP_KEY = OFF, a second row
        /// with the same fileKey fails. A SQL Server unique index also lets only one row hold NULL
        /// in fileKey. 保険者番号 is bigint here, while the data tables declare a column of that name as
        /// int.
        /// </summary>
        public static string getSettingTableSql()
        {
            // 状態 and 件数 are plain ints with no default or CHECK constraint, so any integer or NULL
            // is accepted.
            return @"
                CREATE TABLE [mm70_登録_設定ファイル](
                    [fileKey]     nvarchar(10),
                    [ファイル名]  nvarchar(256),
                    [状態]        int,
                    [保険者番号]  bigint,
                    [作成日時]    datetime,
                    [件数]        int,
                    [データ種別]  varchar(20),
                    [読み込み日]  datetime,
                    [dummy]       int
                )
                CREATE UNIQUE INDEX [UQ_mm70_登録_設定ファイル] ON [mm70_登録_設定ファイル]
                (
                    [fileKey]
                )WITH (STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, IGNORE_DUP_KEY = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = OFF) ON [PRIMARY]
            ";
        }
        /// <summary>
        /// Returns the table together with two seed INSERT statements in the same batch. 列名 is the
        /// clustered primary key, so inserting either seed row again into a table that already has
        /// it fails with a duplicate key.
        /// </summary>
        public static string getSettingMapTableSql()
        {
            // The seeded 列名 values 行政区名称 and 地区名称 are also column names in mm70_登録_FKAC131. Each
            // seed row starts with the same value in 割当列 and 推奨列. no is neither an identity nor
            // unique, and the seed uses 3 and 4.
            return @"
                CREATE TABLE [mm70_登録_設定割当](
                    [no]      int                   ,
                    [列名]    nvarchar(50) NOT NULL ,
                    [割当列]  varchar(20)           ,
                    [推奨列]  varchar(20)           ,
                    [dummy]   int
                 CONSTRAINT [PK_mm70_登録_設定割当] PRIMARY KEY CLUSTERED 
                (
                    [列名]
                )WITH (PAD_INDEX  = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                ) ON [PRIMARY];

                -- 初期投入データ
                INSERT INTO [mm70_登録_設定割当] ([no], [列名], [割当列], [推奨列]) VALUES (3, '行政区名称',     '個人_分類１',   '個人_分類１'  );
                INSERT INTO [mm70_登録_設定割当] ([no], [列名], [割当列], [推奨列]) VALUES (4, '地区名称',       '個人_分類２',   '個人_分類２'  );
            ";
        }
        /// <summary>
        /// Returns a table with one row per 保険者番号, データ管理番号１ and 健診実施年月日, enforced by the clustered
        /// primary key. Those three columns become NOT NULL, and a duplicate triple fails the
        /// insert. 生年月日 and 健診実施年月日 are datetime here, so era-coded int dates such as those in
        /// mm70_登録_FKAC131 must be converted first. mm和暦変換 has the matching argument shape.
        /// </summary>
        public static string getYokonarabiTableSql()
        {
            return @"
                CREATE TABLE [mm70_登録_横並び](
                    [保険者番号]        int,
                    [保険者名]          nvarchar(30),
                    [被保険者証記号]    nvarchar(20),
                    [被保険者証番号]    nvarchar(20),
                    [個人番号]          varchar(20),
                    [データ管理番号１]  bigint,
                    [氏名カナ]          nvarchar(100),
                    [被保険者名漢字]    nvarchar(50),
                    [性別]              int,
                    [生年月日]          datetime,
                    [年齢]              int,
                    [行政区名称]        nvarchar(20),
                    [地区名称]          nvarchar(20),
                    [郵便番号]          varchar(8),
                    [電話番号]          varchar(20),
                    [電話番号２]        varchar(20),
                    [電話番号３]        varchar(20),
                    [住所]              nvarchar(256),
                    [判定結果Ａ]        int,
                    [判定結果Ｂ]        int,
                    [支援相当該当区分]  int,
                    [健診実施年月日]    datetime,
                    [健診機関番号]      bigint,
                    [受診券整理番号]    varchar(11),
                    [利用券整理番号]    varchar(11),
                    /* {variable_item} */
                    [新規重複]          nvarchar(2),
                    [終端]              int
                 CONSTRAINT [PK_mm70_登録_横並び] PRIMARY KEY CLUSTERED 
                (
                    [保険者番号], [データ管理番号１], [健診実施年月日]
                )WITH (PAD_INDEX  = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                ) ON [PRIMARY];
            ";
        }
        /// <summary>
        /// Returns a CREATE VIEW. SQL Server requires that statement to be alone in its batch, and
        /// this string holds nothing else. mm70_登録_FKAC163 and mm70_登録_FKAC164 must already exist,
        /// because the view reads both.
        /// </summary>
        public static string getKenshinKKViewSql()
        {
            // Rows from both tables with 実施未実施区分コード equal to 0 are combined by UNION ALL, which
            // keeps duplicates. The varchar code columns are compared with the integer 0, so SQL
            // Server converts them to int. v is decided top to bottom: 測定不可能区分コード = 0 gives NULL
            // before any type check; 'PQ' returns 測定値 as text (5.200 gives '5.200'); 'CO' or 'CD'
            // returns 検査結果コード; 'ST' returns 実施理由・所見; any other type gives NULL. dt casts the
            // eight-character 健診実施年月日 to datetime.
            return @"
                create view mm70_登録_健診結果_v 
                as
                select
                 データ管理番号１,
                 cast(健診実施年月日 as datetime) dt,
                 検査項目コード,結果情報タイプ,
                 case 
                  when [測定不可能区分コード] = 0 then NULL
                  when [結果情報タイプ] = 'PQ' then cast(測定値 as varchar)
                  when [結果情報タイプ] in ('CO', 'CD') then cast([検査結果コード] as varchar)
                  when [結果情報タイプ] = 'ST' then [実施理由・所見]
                  else NULL 
                 end v
                from (
                 select データ管理番号１,健診実施年月日,検査項目コード,測定不可能区分コード,結果情報タイプ,測定値,検査結果コード,[実施理由・所見] from mm70_登録_FKAC163 where 実施未実施区分コード = 0
                 union all
                 select データ管理番号１,健診実施年月日,検査項目コード,測定不可能区分コード,結果情報タイプ,測定値,検査結果コード,[実施理由・所見] from mm70_登録_FKAC164 where 実施未実施区分コード = 0
                ) t0
            ";
        }
        public static string getWarekiChangeSql()
        {
            // Trace for 'H' and 300415: @d = 15, @m = 4, @y = 30 + 1988 = 2018, and '2018/4/15' is
            // cast to datetime. Letters and digits share offsets: 'H'/'4' add 1988, 'S'/'3' 1925,
            // 'T'/'2' 1911, 'M'/'1' 1867, and '5' alone adds 2018. An unmatched code leaves @y
            // NULL, so the concatenated string and the result are NULL. % 100 keeps only two year
            // digits, so 1300415 behaves like 300415. A month or day of 0 makes the cast raise an
            // error.
            return @"
                create function mm和暦変換(@wareki varchar, @rzdate int)
                returns datetime
                as
                begin
                 declare @g int;
                 declare @y int;
                 declare @m int;
                 declare @d int;

                 set @d = @rzdate % 100;
                 set @m = (@rzdate / 100) % 100;
                 set @y = (@rzdate / 10000) % 100;
                 set @y = case 
                 when @wareki = 'H' then @y + 1988
                 when @wareki = 'S' then @y + 1925
                 when @wareki = 'T' then @y + 1911 
                 when @wareki = 'M' then @y + 1867 
                 when @wareki = '4' then @y + 1988
                 when @wareki = '3' then @y + 1925 
                 when @wareki = '2' then @y + 1911 
                 when @wareki = '1' then @y + 1867 
                 when @wareki = '5' then @y + 2018
                 end  
                 return cast(
                     cast(@y as varchar)
                  + '/' + cast(@m as varchar)
                  + '/' + cast(@d as varchar) as datetime)
                end
            ";
        }
        public static string getZeroPaddingSql()
        {
            // LEN ignores trailing spaces, so 'ab ' with @n = 4 counts as length 2 and becomes
            // '00ab '. A NULL @str makes the comparison unknown, so the ELSE branch returns NULL.
            // An @n of zero or less also returns @str as is. Input longer than 256 characters is
            // cut to 256 by the parameter type before the function body runs.
            return @"
                create function mmゼロ埋め(@str varchar(256), @n int) returns varchar(256)
                as
                begin
                return case 
                  when len(@str) < @n then REPLICATE('0', @n - len(@str)) + @str
                  else @str
                 end;
                end
            ";
        }
    }
}
