-- 団体ごとのテーブルとビュー 1 団体分
-- {NNN} は団体番号 3 桁 mm団体.id の 000 書式。mm50団体管理.doCreate団体 が置き換えて上から順に実行する。
-- 文と文のあいだは GO だけの行。テーブルを先にビューを後に作る。ビューは 共通.sql のマスタを参照するものがある。
-- 列の使い手と型の根拠は schema-notes.md。行末の -- NNN はその列を使う部品が 1 つだけのときの部品番号。
create table [mm40_d{NNN}_健診データ] (
    -- 健診データ 1 行が 1 回の健診・Tables.sql健診データ・共通_v の元
    -- 023 の取り込みは mm70_登録_横並び_登録用_v とこの表の両方にある列だけを入れる
    -- 管理・年度は 023 が実施年月日の 3 か月前の年に更新する
    [健診_健診データ番号] int identity(1,1) not null primary key,
    [年度] int null,
    [健診回数] int null,
    [実施年月日] datetime null,
    [健診_作成日時] datetime null,                      -- 023
    [健診_更新日時] datetime null,                      -- 023
    -- 個人・個人識別キー mm40_団体.団体_個人識別キー に使う列を含む
    [個人番号] nvarchar(20) null,
    [個人_保険者番号] nvarchar(8) null,
    [個人_被保険者証等記号] nvarchar(20) null,
    [個人_被保険者証等番号] nvarchar(20) null,
    [個人_名前カナ] nvarchar(100) null,
    [個人_名前漢字] nvarchar(100) null,
    [個人_性別] int null,
    [個人_生年月日] datetime null,
    [個人_年度末年齢] int null,
    [個人_郵便番号] nvarchar(8) null,
    [個人_住所] nvarchar(256) null,
    [個人_電話] nvarchar(20) null,
    [個人_電話２] nvarchar(20) null,                    -- 023
    [個人_電話３] nvarchar(20) null,                    -- 023
    [個人_受診券整理番号] nvarchar(11) null,
    [個人_受診券有効期限] datetime null,                -- 023
    [個人_利用券整理番号] nvarchar(11) null,
    [個人_利用券有効期限] datetime null,                -- 023
    [個人_家族コード] nvarchar(10) null,
    [個人_分類１] nvarchar(40) null,
    [個人_分類２] nvarchar(40) null,
    [個人_分類３] nvarchar(40) null,
    [個人_地区名] nvarchar(60) null,                    -- 026
    [個人_整理用番号１] nvarchar(20) null,
    [個人_整理用番号２] nvarchar(20) null,
    -- 取り込み 023・健診_備考 は mm70_登録_設定割当 の割当先
    [保険者名] nvarchar(30) null,                       -- 023
    [健診機関番号] nvarchar(10) null,                   -- 023
    [保存年月日] nvarchar(8) null,                      -- 023
    [健診_備考１] nvarchar(100) null,                   -- 023
    [健診_備考２] nvarchar(100) null,                   -- 023
    [健診_備考３] nvarchar(100) null,                   -- 023
    [健診_備考４] nvarchar(100) null,                   -- 023
    [健診_備考５] nvarchar(100) null,                   -- 023
    [健診_備考６] nvarchar(100) null,                   -- 023
    [健診_備考７] nvarchar(100) null,                   -- 023
    [健診_備考８] nvarchar(100) null,                   -- 023
    [健診_備考９] nvarchar(100) null,                   -- 023
    [健診_備考１０] nvarchar(100) null,                 -- 023
    [健診_備考１１] nvarchar(100) null,                 -- 023
    [健診_備考１２] nvarchar(100) null,                 -- 023
    [健診_備考１３] nvarchar(100) null,                 -- 023
    [健診_備考１４] nvarchar(100) null,                 -- 023
    [健診_備考１５] nvarchar(100) null,                 -- 023
    [健診_備考１６] nvarchar(100) null,                 -- 023
    [健診_備考１７] nvarchar(100) null,                 -- 023
    [健診_備考１８] nvarchar(100) null,                 -- 023
    [健診_備考１９] nvarchar(100) null,                 -- 023
    [健診_備考２０] nvarchar(100) null,                 -- 023
    -- 身体計測
    [身長] decimal(4,1) null,
    [体重] decimal(4,1) null,
    [ＢＭＩ] decimal(4,1) null,
    [腹囲] decimal(4,1) null,
    -- 血圧・番号つきとその他は 024
    [収縮期血圧] int null,
    [拡張期血圧] int null,
    [収縮期血圧１] int null,                            -- 024
    [収縮期血圧２] int null,                            -- 024
    [収縮期血圧その他] int null,                        -- 024
    [拡張期血圧１] int null,                            -- 024
    [拡張期血圧２] int null,                            -- 024
    [拡張期血圧その他] int null,                        -- 024
    -- 脂質
    [中性脂肪] int null,
    [ＨＤＬコレステロール] int null,
    [ＬＤＬコレステロール] int null,
    [ｎｏｎ－ＨＤＬコレステロール] int null,
    [総コレステロール] int null,                        -- 024
    -- 肝機能
    [ＡＳＴ] int null,
    [ＡＬＴ] int null,
    [γ－ＧＴ] int null,
    -- 血糖・ＨｂＡ１ｃ は測定値 平成24年度までは JDS・ＨｂＡ１ｃ_ＮＧＳＰ は判定結果
    [血糖食後空腹区分] nvarchar(10) null,
    [空腹時血糖] int null,
    [随時血糖] int null,
    [ＨｂＡ１ｃ] decimal(3,1) null,
    [ＨｂＡ１ｃ_ＪＤＳ] decimal(3,1) null,              -- 024
    -- 尿検査・コード 1 － 2 ± 3 ＋ 4 ＋＋ 5 ＋＋＋
    [尿糖] int null,
    [尿蛋白] int null,
    [尿潜血] int null,
    [生理中] int null,
    -- 腎機能・尿酸・計算した eGFR は判定結果の 腎機能_ｅＧＦＲ
    [血清尿酸] decimal(3,1) null,
    [血清クレアチニン] decimal(4,2) null,
    [ｅＧＦＲ] decimal(4,1) null,
    -- 貧血
    [ヘマトクリット値] decimal(3,1) null,
    [血色素量] decimal(3,1) null,
    [貧血検査実施理由] nvarchar(256) null,              -- 016
    -- 心電図
    [心電図所見の有無] int null,                        -- 022
    [心電図所見１] nvarchar(100) null,
    [心電図所見２] nvarchar(100) null,
    [心電図所見３] nvarchar(100) null,
    [心電図判定] nvarchar(256) null,                    -- 023
    [心電図実施理由] nvarchar(256) null,                -- 016
    -- 眼底・分類はコード
    [眼底検査_キースワグナー分類] int null,
    [眼底検査_シェイエ分類Ｈ] int null,
    [眼底検査_シェイエ分類Ｓ] int null,                 -- 016
    [眼底検査_実施理由] nvarchar(256) null,             -- 016
    -- 問診・服薬と喫煙は 1 あり 2 なし
    [服薬１_血圧] int null,
    [服薬２_血糖] int null,
    [服薬３_脂質] int null,
    [服薬１_血圧_薬剤] nvarchar(256) null,              -- 016
    [服薬２_血糖_薬剤] nvarchar(256) null,              -- 016
    [服薬３_脂質_薬剤] nvarchar(256) null,              -- 016
    [喫煙] int null,
    [喫煙数] int null,                                  -- 023
    -- 診察と所見 016
    [具体的な既往歴] nvarchar(256) null,                -- 016
    [自覚症状所見] nvarchar(256) null,                  -- 016
    [他覚症状所見] nvarchar(256) null,                  -- 016
    [医師の診断] nvarchar(256) null,                    -- 016
    [健康診断を実施した医師の氏名] nvarchar(256) null   -- 016 023
)
GO
create table [mm40_d{NNN}_判定結果] (
    -- 判定結果 健診データ 1 行に 0 か 1 行・Tables.sql判定結果
    -- 判定 mm70Plg判定 が書く・共通_v で健診データに左結合する
    -- キー
    [判定結果_健診データ番号] int not null primary key,
    -- 判定が求める値
    [個人_健診日年齢] int null,                         -- 016
    [ＨｂＡ１ｃ_ＮＧＳＰ] decimal(3,1) null,
    [腎機能_ｅＧＦＲ] decimal(4,1) null,
    [腎機能_ステージ] int null,                         -- 007
    -- 危険因子ごとの判定値 0〜10・4 以上に色がつく・mm70_d{NNN}_危険因子判定結果_v にも出る
    [危険因子_ＢＭＩ判定] int null,
    [危険因子_腹囲判定] int null,
    [危険因子_中性脂肪判定] int null,
    [危険因子_ＨＤＬコレステロール判定] int null,
    [危険因子_ＬＤＬコレステロール判定] int null,
    [危険因子_ｎｏｎ－ＨＤＬコレステロール判定] int null, -- 022
    [危険因子_ＡＳＴ判定] int null,
    [危険因子_ＡＬＴ判定] int null,
    [危険因子_γ－ＧＴ判定] int null,
    [危険因子_収縮期血圧判定] int null,
    [危険因子_拡張期血圧判定] int null,
    [危険因子_血圧分類判定] int null,                   -- 022
    [危険因子_尿酸判定] int null,
    [危険因子_血糖判定] int null,
    [危険因子_ＨｂＡ１ｃ判定] int null,
    [危険因子_尿糖判定] int null,
    [危険因子_尿蛋白判定] int null,
    [危険因子_尿潜血判定] int null,
    [危険因子_クレアチニン判定] int null,
    [危険因子_ｅＧＦＲ判定] int null,
    [危険因子_ヘマトクリット判定] int null,
    [危険因子_血色素判定] int null,
    [危険因子_眼底ＫＷ分類判定] int null,
    [危険因子_眼底Ｈ判定] int null,
    [危険因子_眼底Ｓ判定] int null,
    [危険因子_メタボリック判定] int null,
    [危険因子_階層化判定] int null,
    [危険因子_脳心血管リスク判定] int null,             -- 020
    [危険因子_危険因子個数] int null,                   -- 020
    -- メタボリック判定と階層化
    [メタボ_判定結果] nvarchar(20) null,
    [階層化_結果] nvarchar(20) null,
    [階層化_ステップ４] int null,
    [階層化_ステップ４_治療中] int null,                -- 007
    [階層化_受診勧奨] int null,                         -- 007
    -- 血圧分類
    [血圧_分類] nvarchar(20) null,                      -- 022
    [血圧_分類コード] int null,                         -- 025
    -- 脳心血管リスク 025・リスク判定は 020 も
    [脳心血管_リスク判定] nvarchar(20) null,
    [脳心血管_リスク層コード] int null,                 -- 025
    [脳心血管_年齢] int null,                           -- 025
    [脳心血管_喫煙] int null,                           -- 025
    [脳心血管_脂質異常症] int null,                     -- 025
    [脳心血管_肥満] int null,                           -- 025
    [脳心血管_若年心血管病家族歴] int null,             -- 025
    [脳心血管_メタボ] int null,                         -- 025
    [脳心血管_糖尿病] int null,                         -- 025
    [脳心血管_臓器障害_脳] int null,                    -- 025
    [脳心血管_臓器障害_心臓] int null,                  -- 025
    [脳心血管_臓器障害_腎臓] int null,                  -- 025
    [脳心血管_臓器障害_血管] int null,                  -- 025
    [脳心血管_臓器障害_眼底] int null,                  -- 025
    [脳心血管_降圧目標] nvarchar(20) null,              -- 025
    [脳心血管_降圧目標値オーバー] int null,             -- 025
    -- 重症化予防 020
    [重症化_因子数] int null,                           -- 020
    [重症化_メタボ] int null,                           -- 020
    [重症化_血圧] int null,                             -- 020
    [重症化_血糖] int null,                             -- 020
    [重症化_脂質] int null,                             -- 020
    [重症化_心電図] int null,                           -- 020
    [重症化_腎臓] int null,                             -- 020
    -- 昨年度の保健指導 012
    [昨年度_保健指導_実施時点コード] int null           -- 012
)
GO
create table [mm40_d{NNN}_保健指導連携データ] (
    -- 特定保健指導の結果 健診データ 1 行に 0 か 1 行・Tables.sql保健指導連携データ
    -- 012 が FKAC165 の CSV から書く・003 は 保健指導_実施時点コード を読む
    [保健指導_健診データ番号] int not null primary key,
    [保健指導_実施時点コード] int null,
    [保健指導_対象者] int null,
    [保健指導_支援レベル] int null,
    [保健指導_指導区分] int null,
    [保健指導_行動変容ステージ] int null,
    [保健指導_コース名] nvarchar(32) null,
    [保健指導_初回_実施日] datetime null,
    [保健指導_初回_実施者] int null,
    [保健指導_初回_実施者氏名] nvarchar(20) null,
    [保健指導_初回_コメント] nvarchar(256) null,
    [保健指導_目標_腹囲] decimal(4,1) null,
    [保健指導_目標_体重] decimal(4,1) null,
    [保健指導_目標_収縮期血圧] int null,
    [保健指導_目標_拡張期血圧] int null,
    [保健指導_評価_実施日] datetime null,
    [保健指導_評価_実施者] int null,
    [保健指導_評価_実施者氏名] nvarchar(20) null,
    [保健指導_評価_腹囲] decimal(4,1) null,
    [保健指導_評価_体重] decimal(4,1) null,
    [保健指導_評価_収縮期血圧] int null,
    [保健指導_評価_拡張期血圧] int null,
    [保健指導_評価_生活改善_食事] int null,
    [保健指導_評価_生活改善_運動] int null,
    [保健指導_評価_生活改善_喫煙] int null,
    [保健指導_評価_確認回数] int null,
    [保健指導_評価_コメント] nvarchar(256) null,
    [保健指導_中断日] datetime null
)
GO
create table [mm40_d{NNN}_栞] (
    -- しおり・Tables.sql栞・020 の一覧が左結合する
    [栞_健診データ番号] int not null primary key,
    [栞_フラグ] int null
)
GO
create table [mm40_d{NNN}_保健指導C] (
    -- 保健指導の対象者 1 人 1 行・Tables保健指導.sql保健指導・020 022 023
    [ID] int identity(1,1) not null primary key,
    [健診ID] int null,
    [保健指導区分] int null
)
GO
create table [mm40_d{NNN}_保健指導明細] (
    -- 保健指導の面接と支援の記録・Tables保健指導.sql保健指導明細・020
    -- 種別 1 初回面接 2 継続支援 3 中間評価 4 と 5 最終評価・020 は 1 と 4 5 だけを見る
    -- 収縮期血圧 拡張期血圧 ポイント は 保健指導一覧_v 022 のため
    [ID] int identity(1,1) not null primary key,
    [保健指導ID] int null,
    [種別] int null,
    [実施日] datetime null,
    [実施者] int null,
    [支援形態] int null,
    [腹囲] decimal(4,1) null,
    [体重] decimal(4,1) null,
    [収縮期血圧] int null,
    [拡張期血圧] int null,
    [ポイント] int null,
    [生活改善_食事] int null,
    [生活改善_運動] int null,
    [生活改善_喫煙] int null
)
GO
create table [mm40_d{NNN}_保健指導目標] (
    -- 保健指導の目標・012 が 明細 を 目標 に置き換えた名前で指すだけで列は見えない
    [ID] int identity(1,1) not null primary key,
    [保健指導ID] int null
)
GO
create table [mm40_d{NNN}_保健指導途中終了] (
    -- 保健指導の途中終了・Tables保健指導.sql保健指導途中終了・020
    [保健指導ID] int not null primary key,
    [中断日] datetime null,
    [中断事由] int null
)
GO
create table [mm50_d{NNN}_健診対象者台帳] (
    -- KDB の被保険者管理台帳を年度を付けて写したもの・004 が名前を作り 005 が消して写す
    -- 005 の写し方は見えない・ここでは台帳の列をそのまま持ち 台帳_年度 を足した
    [台帳_年度] int not null,
    [年度] int not null,
    [地区名] nvarchar(60) null,
    [番号] bigint null,
    [被保険者証記号] nvarchar(40) not null,
    [被保険者証番号] nvarchar(40) not null,
    [介護保険被保険者番号] nvarchar(10) null,
    [氏名] nvarchar(80) null,
    [氏名カナ] nvarchar(80) not null,
    [性別] nvarchar(2) not null,
    [年齢] int null,
    [生年月日] datetime not null,
    [住所] nvarchar(100) null,
    [当該年（健診）] nvarchar(10) null,
    [１年前（健診）] nvarchar(10) null,
    [２年前（健診）] nvarchar(10) null,
    [３年前（健診）] nvarchar(10) null,
    [４年前（健診）] nvarchar(10) null,
    [当該年（医療受診）] nvarchar(12) null,
    [１年前（医療受診）] nvarchar(12) null,
    [２年前（医療受診）] nvarchar(12) null,
    [３年前（医療受診）] nvarchar(12) null,
    [４年前（医療受診）] nvarchar(12) null,
    [当該年（介護認定）] nvarchar(10) null,
    [１年前（介護認定）] nvarchar(10) null,
    [２年前（介護認定）] nvarchar(10) null,
    [３年前（介護認定）] nvarchar(10) null,
    [４年前（介護認定）] nvarchar(10) null,
    [当該年（歯科受診）] nvarchar(12) null,
    [１年前（歯科受診）] nvarchar(12) null,
    [２年前（歯科受診）] nvarchar(12) null,
    [３年前（歯科受診）] nvarchar(12) null,
    [４年前（歯科受診）] nvarchar(12) null,
    [国保取得年月日] datetime null,
    [国保喪失年月日] datetime null,
    [後期取得年月日] datetime null,
    [後期喪失年月日] datetime null,
    [介護資格取得年月日] datetime null,
    [介護資格喪失年月日] datetime null,
    primary key ([台帳_年度], [被保険者証番号], [生年月日], [性別], [氏名カナ])
)
GO
create table [mm70_d{NNN}_疾病管理Ａ] (
    -- 疾病管理連携・006 が KDB の疾病管理一覧から写す・値は 1 か NULL
    [疾病_健診データ番号] int not null primary key,
    [疾病_糖尿病] int null,
    [疾病_高血圧症] int null,
    [疾病_脂質異常症] int null,
    [疾病_高尿酸血症] int null,
    [疾病_脂肪肝] int null,
    [疾病_動脈硬化症] int null,
    [疾病_脳卒中] int null,
    [疾病_脳出血] int null,
    [疾病_脳梗塞] int null,
    [疾病_虚血性心疾患] int null,
    [疾病_狭心症] int null,
    [疾病_心筋梗塞] int null,
    [疾病_慢性腎臓病] int null,
    [疾病_腎症] int null,
    [疾病_網膜症] int null,
    [疾病_神経障害] int null,
    [疾病_要介護状態区分] int null,
    [疾病_１型糖尿病] int null,
    [疾病_歯肉炎・歯周病] int null,
    [疾病_糖尿病投薬治療] int null,
    [疾病_高血圧投薬治療] int null,
    [疾病_脂質異常症投薬治療] int null,
    [疾病_脳卒中投薬治療] int null,
    [疾病_虚血性心疾患投薬治療] int null,
    [疾病_αＧＩ] int null,
    [疾病_ＳＵ剤] int null,
    [疾病_グリニド] int null,
    [疾病_ビグアナイド] int null,
    [疾病_インスリン抵抗] int null,
    [疾病_ＤＰＰ４阻害剤] int null,
    [疾病_インスリン注射] int null,
    [疾病_ＨｂＡ１ｃ検査] int null,
    [疾病_生活習慣病管理料] int null,
    [疾病_栄養指導料] int null,
    [疾病_地域包括診療料等] int null,
    [SYS_疾病_Dummy] int null
)
GO
create table [mm40_d{NNN}_危険因子判定_基準値] (
    -- 判定の基準値・mm70Plg判定 が判定に使い 016 が基準値欄に 024 が基準値の文に出す
    -- 順 1 保健指導判定値 2 受診勧奨判定値・判定は 基準値 以上（ＨＤＬ ｅＧＦＲ 血色素 は 基準値 未満）で該当
    -- 基準値_以下表記 は 基準値 の一つ下の値（130 なら 129）・016 が数にして並べる
    [ルール名] nvarchar(40) not null,
    [順] int not null,
    [基準値] nvarchar(20) not null,
    [基準値_以下表記] nvarchar(20) not null,
    primary key ([ルール名], [順])
)
GO
-- 特定健診の判定値・それのない項目は人間ドック学会の判定区分の値
-- ＨｂＡ１ｃ は JDS 値（016 と判定は +0.4 して NGSP 値にする）・尿と眼底はコード（尿 2 ± 3 ＋・眼底 2 は 1 か Ⅰ 3 は 2 か Ⅱa）
insert into [mm40_d{NNN}_危険因子判定_基準値] ([ルール名], [順], [基準値], [基準値_以下表記]) values
    (N'ＢＭＩ', 1, N'25', N'24.9'),
    (N'腹囲_男性', 1, N'85', N'84.9'),
    (N'腹囲_女性', 1, N'90', N'89.9'),
    (N'中性脂肪', 1, N'150', N'149'), (N'中性脂肪', 2, N'300', N'299'),
    (N'ＨＤＬコレステロール', 1, N'40', N'39'), (N'ＨＤＬコレステロール', 2, N'35', N'34'),
    (N'ＬＤＬコレステロール', 1, N'120', N'119'), (N'ＬＤＬコレステロール', 2, N'140', N'139'),
    (N'ｎｏｎ－ＨＤＬコレステロール', 1, N'150', N'149'), (N'ｎｏｎ－ＨＤＬコレステロール', 2, N'170', N'169'),
    (N'ＡＳＴ', 1, N'31', N'30'), (N'ＡＳＴ', 2, N'51', N'50'),
    (N'ＡＬＴ', 1, N'31', N'30'), (N'ＡＬＴ', 2, N'51', N'50'),
    (N'γ－ＧＴ', 1, N'51', N'50'), (N'γ－ＧＴ', 2, N'101', N'100'),
    (N'収縮期血圧', 1, N'130', N'129'), (N'収縮期血圧', 2, N'140', N'139'),
    (N'拡張期血圧', 1, N'85', N'84'), (N'拡張期血圧', 2, N'90', N'89'),
    (N'尿酸', 1, N'7.1', N'7.0'), (N'尿酸', 2, N'8.0', N'7.9'),
    (N'血糖_空腹時', 1, N'100', N'99'), (N'血糖_空腹時', 2, N'126', N'125'),
    (N'血糖_随時', 1, N'100', N'99'), (N'血糖_随時', 2, N'126', N'125'),
    (N'ＨｂＡ１ｃ', 1, N'5.2', N'5.1'), (N'ＨｂＡ１ｃ', 2, N'6.1', N'6.0'),
    (N'尿糖', 1, N'2', N'1'), (N'尿糖', 2, N'3', N'2'),
    (N'尿蛋白', 1, N'2', N'1'), (N'尿蛋白', 2, N'3', N'2'),
    (N'尿潜血', 1, N'2', N'1'), (N'尿潜血', 2, N'3', N'2'),
    (N'クレアチニン_男性', 1, N'1.01', N'1.00'), (N'クレアチニン_男性', 2, N'1.30', N'1.29'),
    (N'クレアチニン_女性', 1, N'0.71', N'0.70'), (N'クレアチニン_女性', 2, N'1.00', N'0.99'),
    (N'ｅＧＦＲ', 1, N'60', N'59.9'), (N'ｅＧＦＲ', 2, N'45', N'44.9'),
    (N'血色素_男性', 1, N'13.0', N'12.9'), (N'血色素_男性', 2, N'12.0', N'11.9'),
    (N'血色素_女性', 1, N'12.0', N'11.9'), (N'血色素_女性', 2, N'11.0', N'10.9'),
    (N'眼底ＫＷ', 1, N'2', N'1'), (N'眼底ＫＷ', 2, N'3', N'2'),
    (N'眼底Ｈ', 1, N'2', N'1'), (N'眼底Ｈ', 2, N'3', N'2'),
    (N'眼底Ｓ', 1, N'2', N'1'), (N'眼底Ｓ', 2, N'3', N'2')
GO
create view [mm40_d{NNN}_共通_v] as
-- 共通ビュー・健診データ全列と判定結果全列と文字にした列・Tables.sql共通
-- 判定結果がまだない健診データも出す。列名は重ならない。SYS_ で始まる列は持たない 部品が別名で作る
select
    k.*,
    h.*,
    case k.[個人_性別] when 1 then N'男' when 2 then N'女' end as [個人_性別_テキスト],
    case k.[尿糖] when 1 then N'－' when 2 then N'±' when 3 then N'＋' when 4 then N'＋＋' when 5 then N'＋＋＋' when 6 then N'＋＋＋＋' end as [尿糖_テキスト],
    case k.[尿蛋白] when 1 then N'－' when 2 then N'±' when 3 then N'＋' when 4 then N'＋＋' when 5 then N'＋＋＋' when 6 then N'＋＋＋＋' end as [尿蛋白_テキスト],
    case k.[尿潜血] when 1 then N'－' when 2 then N'±' when 3 then N'＋' when 4 then N'＋＋' when 5 then N'＋＋＋' when 6 then N'＋＋＋＋' end as [尿潜血_テキスト],
    case k.[眼底検査_キースワグナー分類] when 1 then N'0' when 2 then N'Ⅰ' when 3 then N'Ⅱa' when 4 then N'Ⅱb' when 5 then N'Ⅲ' when 6 then N'Ⅳ' end as [眼底検査_キースワグナー分類_テキスト],
    case k.[眼底検査_シェイエ分類Ｈ] when 1 then N'0' when 2 then N'1' when 3 then N'2' when 4 then N'3' when 5 then N'4' end as [眼底検査_シェイエ分類Ｈ_テキスト],
    case k.[眼底検査_シェイエ分類Ｓ] when 1 then N'0' when 2 then N'1' when 3 then N'2' when 4 then N'3' when 5 then N'4' end as [眼底検査_シェイエ分類Ｓ_テキスト]
from [mm40_d{NNN}_健診データ] k
left outer join [mm40_d{NNN}_判定結果] h on h.[判定結果_健診データ番号] = k.[健診_健診データ番号]
GO
create view [mm40_d{NNN}_帳票_v] as
-- 帳票の印刷対象・018 が 検索対象 として帳票プラグイン 013 から 016 に渡す・共通ビューと同じ列
select * from [mm40_d{NNN}_共通_v]
GO
create view [mm70_d{NNN}_危険因子判定結果_v] as
-- 危険因子の判定値・026 が 危険因子_健診データ番号 で健診データに結合する
select
    [判定結果_健診データ番号] as [危険因子_健診データ番号],
    [危険因子_ＢＭＩ判定],
    [危険因子_腹囲判定],
    [危険因子_中性脂肪判定],
    [危険因子_ＨＤＬコレステロール判定],
    [危険因子_ＬＤＬコレステロール判定],
    [危険因子_ｎｏｎ－ＨＤＬコレステロール判定],
    [危険因子_ＡＳＴ判定],
    [危険因子_ＡＬＴ判定],
    [危険因子_γ－ＧＴ判定],
    [危険因子_収縮期血圧判定],
    [危険因子_拡張期血圧判定],
    [危険因子_血圧分類判定],
    [危険因子_尿酸判定],
    [危険因子_血糖判定],
    [危険因子_ＨｂＡ１ｃ判定],
    [危険因子_尿糖判定],
    [危険因子_尿蛋白判定],
    [危険因子_尿潜血判定],
    [危険因子_クレアチニン判定],
    [危険因子_ｅＧＦＲ判定],
    [危険因子_ヘマトクリット判定],
    [危険因子_血色素判定],
    [危険因子_眼底ＫＷ分類判定],
    [危険因子_眼底Ｈ判定],
    [危険因子_眼底Ｓ判定],
    [危険因子_メタボリック判定],
    [危険因子_階層化判定],
    [危険因子_脳心血管リスク判定],
    [危険因子_危険因子個数]
from [mm40_d{NNN}_判定結果]
GO
create view [mm40_d{NNN}_危険因子判定_基準値_v] as
-- 判定の基準値・016 がルール名ごとに 0 から 2 行読む・行がなければ 016 は基準値欄を空にする
select [ルール名], [順], [基準値], [基準値_以下表記] from [mm40_d{NNN}_危険因子判定_基準値]
GO
create view [mm40_d{NNN}_危険因子判定項目_v] as
-- 危険因子判定の対象の検査項目 帳票_v の列 とその判定値の列 判定結果の列・019 の cls危険因子判別 が読み 016 が色をつける
select N'ＢＭＩ' as [データ項目], N'危険因子_ＢＭＩ判定' as [判定列名]
union all select N'腹囲', N'危険因子_腹囲判定'
union all select N'中性脂肪', N'危険因子_中性脂肪判定'
union all select N'ＨＤＬコレステロール', N'危険因子_ＨＤＬコレステロール判定'
union all select N'ＬＤＬコレステロール', N'危険因子_ＬＤＬコレステロール判定'
union all select N'ｎｏｎ－ＨＤＬコレステロール', N'危険因子_ｎｏｎ－ＨＤＬコレステロール判定'
union all select N'ＡＳＴ', N'危険因子_ＡＳＴ判定'
union all select N'ＡＬＴ', N'危険因子_ＡＬＴ判定'
union all select N'γ－ＧＴ', N'危険因子_γ－ＧＴ判定'
union all select N'収縮期血圧', N'危険因子_収縮期血圧判定'
union all select N'拡張期血圧', N'危険因子_拡張期血圧判定'
union all select N'血清尿酸', N'危険因子_尿酸判定'
union all select N'空腹時血糖', N'危険因子_血糖判定'
union all select N'随時血糖', N'危険因子_血糖判定'
union all select N'ＨｂＡ１ｃ', N'危険因子_ＨｂＡ１ｃ判定'
union all select N'ＨｂＡ１ｃ_ＮＧＳＰ', N'危険因子_ＨｂＡ１ｃ判定'
union all select N'尿糖', N'危険因子_尿糖判定'
union all select N'尿蛋白', N'危険因子_尿蛋白判定'
union all select N'尿潜血', N'危険因子_尿潜血判定'
union all select N'血清クレアチニン', N'危険因子_クレアチニン判定'
union all select N'ｅＧＦＲ', N'危険因子_ｅＧＦＲ判定'
union all select N'ヘマトクリット値', N'危険因子_ヘマトクリット判定'
union all select N'血色素量', N'危険因子_血色素判定'
union all select N'眼底検査_キースワグナー分類', N'危険因子_眼底ＫＷ分類判定'
union all select N'眼底検査_シェイエ分類Ｈ', N'危険因子_眼底Ｈ判定'
union all select N'眼底検査_シェイエ分類Ｓ', N'危険因子_眼底Ｓ判定'
union all select N'メタボ_判定結果', N'危険因子_メタボリック判定'
union all select N'階層化_結果', N'危険因子_階層化判定'
GO
create view [mm40_d{NNN}_保健指導一覧_v] as
-- 保健指導の進み具合 対象者 1 人 1 行・012 は名前だけ・022 が 健診ID で結合して読む
-- 進捗状況 1 未実施 2 初回面接済み 3 中間評価済み 4 最終評価済み 9 途中終了・022 は 2 と 3 を支援中と出す
-- 最終 の値は 020 と同じく 種別 4 か 5 で実施日のある最初の明細から
select
    c.[ID],
    c.[健診ID],
    (select max(m.[title]) from [mm40_optHg_m保健指導区分_v] m where m.[id] = c.[保健指導区分]) as [保健指導レベル],
    case
        when exists (select * from [mm40_d{NNN}_保健指導途中終了] b where b.[保健指導ID] = c.[ID]) then 9
        when exists (select * from [mm40_d{NNN}_保健指導明細] d where d.[保健指導ID] = c.[ID] and d.[種別] in (4, 5) and d.[実施日] is not null) then 4
        when exists (select * from [mm40_d{NNN}_保健指導明細] d where d.[保健指導ID] = c.[ID] and d.[種別] = 3 and d.[実施日] is not null) then 3
        when exists (select * from [mm40_d{NNN}_保健指導明細] d where d.[保健指導ID] = c.[ID] and d.[種別] = 1 and d.[実施日] is not null) then 2
        else 1
    end as [進捗状況],
    (select min(d.[実施日]) from [mm40_d{NNN}_保健指導明細] d where d.[保健指導ID] = c.[ID] and d.[種別] = 1) as [初回面接],
    (select min(d.[実施日]) from [mm40_d{NNN}_保健指導明細] d where d.[保健指導ID] = c.[ID] and d.[種別] = 3) as [中間評価],
    (select min(d.[実施日]) from [mm40_d{NNN}_保健指導明細] d where d.[保健指導ID] = c.[ID] and d.[種別] in (4, 5)) as [最終評価],
    (select sum(d.[ポイント]) from [mm40_d{NNN}_保健指導明細] d where d.[保健指導ID] = c.[ID] and d.[実施日] is not null) as [ポイント],
    f.[体重] as [最終体重],
    f.[腹囲] as [最終腹囲],
    f.[収縮期血圧] as [最終収縮期血圧],
    f.[拡張期血圧] as [最終拡張期血圧]
from [mm40_d{NNN}_保健指導C] c
left outer join [mm40_d{NNN}_保健指導明細] f on f.[ID] = (select min(d.[ID]) from [mm40_d{NNN}_保健指導明細] d where d.[保健指導ID] = c.[ID] and d.[種別] in (4, 5) and d.[実施日] is not null)
GO
create view [mm50_d{NNN}_前年度_v] as
-- 今年度の健診と同じ人の前年度の健診・012 の昨年度実施の更新が使う・どちらも健診回数 1
-- 同じ人は 021 の既定の個人識別キー 個人_被保険者証等記号 個人_被保険者証等番号 個人_生年月日 で見る
-- 団体ごとの個人識別キーには従わない・schema-notes.md の未決事項を参照
select
    k0.[健診_健診データ番号] as [今年度_健診データ番号],
    k1.[健診_健診データ番号] as [昨年度_健診データ番号]
from [mm40_d{NNN}_健診データ] k0
inner join [mm40_d{NNN}_健診データ] k1
    on k1.[年度] = k0.[年度] - 1
    and k1.[健診回数] = 1
    and k1.[個人_被保険者証等記号] = k0.[個人_被保険者証等記号]
    and k1.[個人_被保険者証等番号] = k0.[個人_被保険者証等番号]
    and k1.[個人_生年月日] = k0.[個人_生年月日]
where k0.[健診回数] = 1
GO
