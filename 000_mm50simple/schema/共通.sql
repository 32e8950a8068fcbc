-- 部品が読むが作らない共通のテーブル・データベースを新しく作るとき一度だけ実行する
-- mm40_団体 と kdb_保険者 はコードが作る。文と文のあいだは GO だけの行。
-- どの部品が読むかは schema-notes.md。行はない。区分の値は部品が持ちこむか利用者が入れる。
create table [mm40_帳票共通設定] (
    -- 帳票の団体ごとの設定・016 が 年齢設定 を読む 1 年度末年齢 2 健診日年齢
    -- HbA1c印字形式 と 並び順形式 は 018 の mm帳票共通設定 の置き場所の案 019 の列挙と同じ値
    [団体番号] int not null primary key,
    [年齢設定] int null,
    [HbA1c印字形式] int null,
    [並び順形式] int null
)
GO
create table [mm40_optHg_m保健指導区分_v] (
    -- 保健指導区分・020 は 頭文字 を一覧の保健指導欄に出す・保健指導一覧_v が title を 保健指導レベル にする
    -- 名前は _v だが元の表は見えないのでここでは表
    [id] int not null primary key,
    [title] nvarchar(20) null,
    [頭文字] nvarchar(2) null
)
GO
create table [mm40_optHg_m支援形態] (
    -- 保健指導の支援形態・020 が 最終支援形態 に出す
    [id] int not null primary key,
    [title] nvarchar(40) null
)
GO
create table [mm40_optHg_m中断事由] (
    -- 保健指導の中断事由・020
    [id] int not null primary key,
    [title] nvarchar(40) null
)
GO
create table [mm40_optHg_実施者] (
    -- 保健指導の実施者・020 が 初回実施者 に出す・012 は名前だけ
    [id] int not null primary key,
    [氏名] nvarchar(40) null
)
GO
create table [mm40_optHg_m保健指導レベルD] (
    -- 保健指導レベル・007 が階層化の結果から id 1 2 4 と 10 から 13 を引く
    [id] int not null primary key,
    [title] nvarchar(40) null
)
GO
create table [mm70_m検査項目コード対応] (
    -- JLAC10 の検査項目コードと健診データの列名の対応・023
    -- テーブル名 は 健診データ か 問診・小数点修正パターン 1 丸め 2 100 倍 3 1000 倍
    [項目コード] nvarchar(17) not null primary key,
    [列名] nvarchar(50) null,
    [ＸＭＬ表示名] nvarchar(100) null,
    [順番号] int null,
    [テーブル名] nvarchar(20) null,
    [最大値] decimal(12,3) null,
    [小数点修正パターン] int null
)
GO
create table [mm70_m検査項目コード] (
    -- 検査項目コードの型と区分・023・XMLデータ型 は ST PQ CO CD
    [項目コード] nvarchar(17) not null primary key,
    [XMLデータ型] nvarchar(2) null,
    [区分名称] nvarchar(40) null
)
GO
create table [mm40_検索表示項目] (
    -- MM6 から引き継いだ一覧の表示項目・030 はないときは読まない
    [検索表示項目ＩＤ] int not null primary key,
    [名前] nvarchar(50) null,
    [固定列数] int null
)
GO
create table [mm40_検索表示項目詳細] (
    -- 表示項目の列・030 が 表示 1 の行を 列順 に読む
    [検索表示項目ＩＤ] int not null,
    [列名] nvarchar(50) not null,
    [列順] int null,
    [表示] int null,
    primary key ([検索表示項目ＩＤ], [列名])
)
GO
create table [rz30_突合団体対応] (
    -- レセプトマーカーの団体と健診の団体の対応・020・行がなければ突合はしない
    [団体_ID] int null,
    [健診_団体番号] int null
)
GO
