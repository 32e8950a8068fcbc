-- kdb_{no}_xxx_ReportsAggregated_A: the table that 003 (kdbEng_Factory.doSQLTableCreate_KDBReport(no, "xxx")) creates,
-- copied from 003 DbOp___ObjNms.cs until 003 is in the build.
CREATE TABLE [multimarker].[dbo].[kdb_{no}_xxx_ReportsAggregated_A](
--CommonColumns
	        [xxx_サロゲートキー] [int] IDENTITY(1,1) NOT NULL,

	        [xxx_地区名] [nvarchar](60) NULL,

--個人一意識別キー
--NOT NULL
	        [xxx_被保険者証記号] [nvarchar](40) NOT NULL,
	        [xxx_被保険者証番号] [nvarchar](40) NOT NULL,
	        [xxx_介護保険被保険者番号] [nvarchar](10) NULL,
	        [xxx_氏名] [nvarchar](80) NULL,
--NOT NULL
	        [xxx_氏名カナ] [nvarchar](80) NOT NULL,
	        [xxx_性別] [int] NOT NULL,
	        [xxx_年齢] [int] NULL,
	        [xxx_生年月日] [datetime] NOT NULL,

--健診(MMデータを採用する(KDBデータは保持しない))
	        [xxx_Multimarker_健診データ] [nvarchar](2) NULL,

--保健指導(MMデータを採用する(KDBデータは保持しない))
	        [xxx_Multimarker_保健指導] [nvarchar](2) NULL,

--健診(MMデータを採用する(健診回数 = 1の健診_健診データ番号))
	        [xxx_Multimarker_健診データ番号] [int] NULL,

--レセプト
--疾病管理一覧
	        [xxx_高血圧症] [nvarchar](2) NULL,
	        [xxx_脂質異常症] [nvarchar](2) NULL,
	        [xxx_高尿酸血症] [nvarchar](2) NULL,
	        [xxx_糖尿病] [nvarchar](2) NULL,
	        [xxx_脂肪肝] [nvarchar](2) NULL,
	        [xxx_心筋梗塞] [nvarchar](2) NULL,
	        [xxx_狭心症] [nvarchar](2) NULL,
	        [xxx_脳出血] [nvarchar](2) NULL,
	        [xxx_脳梗塞] [nvarchar](2) NULL,
	        [xxx_動脈硬化症] [nvarchar](2) NULL,
	        [xxx_網膜症] [nvarchar](2) NULL,
	        [xxx_腎症] [nvarchar](2) NULL,
	        [xxx_神経障害] [nvarchar](2) NULL,
	        [xxx_地域包括診療料等] [nvarchar](2) NULL,
	        [xxx_１型糖尿病] [nvarchar](2) NULL,
	        [xxx_慢性腎臓病] [nvarchar](2) NULL,
	        [xxx_歯肉炎・歯周病] [nvarchar](2) NULL,

--Self
--レセ表記_脳血管疾患(レセ表記_脳疾患)と同じ内容
	        [xxx_脳卒中] [nvarchar](2) NULL,
	        [xxx_虚血性心疾患] [nvarchar](2) NULL,

--要介護（支援）者突合状況
	        [xxx_受診年月（腎不全）] [nvarchar](2) NULL,
	        [xxx_受診年月（筋・骨格疾患）] [nvarchar](2) NULL,
	        [xxx_受診年月（認知症）] [nvarchar](2) NULL,

--様式１－１
--疾病管理一覧に属している列を採用するので、不採用
	        --[xxx_虚血性心疾患] [nvarchar](2) NULL,
	        [xxx_（再）バイパス・ステント手術] [nvarchar](2) NULL,
	        [xxx_大動脈疾患] [nvarchar](2) NULL,
--疾病管理一覧に属している列を採用するので、不採用
	        --[xxx_脳血管疾患] [nvarchar](2) NULL,
	        [xxx_動脈閉塞性疾患] [nvarchar](2) NULL,

--様式２－２
	        [xxx_人工透析] [nvarchar](2) NULL,
	        [xxx_インスリン療法] [nvarchar](2) NULL,

--薬剤
--疾病管理一覧
	        [xxx_αＧＩ] [nvarchar](2) NULL,
	        [xxx_ＳＵ剤] [nvarchar](2) NULL,
	        [xxx_グリニド] [nvarchar](2) NULL,
	        [xxx_ビグアナイド] [nvarchar](2) NULL,
	        [xxx_インスリン抵抗] [nvarchar](2) NULL,
	        [xxx_ＤＰＰ４阻害剤] [nvarchar](2) NULL,
	        [xxx_インスリン注射] [nvarchar](2) NULL,
	        [xxx_HｂA１ｃ検査] [nvarchar](2) NULL,
	        [xxx_生活習慣病管理料] [nvarchar](2) NULL,
	        [xxx_栄養指導料] [nvarchar](2) NULL,
	        [xxx_脳卒中投薬治療] [nvarchar](2) NULL,
	        [xxx_高血圧症投薬治療] [nvarchar](2) NULL,
	        [xxx_脂質異常症投薬治療] [nvarchar](2) NULL,
	        [xxx_虚血性心疾患投薬治療] [nvarchar](2) NULL,
	        [xxx_糖尿病投薬治療] [nvarchar](2) NULL,

--被保険者管理台帳
	        [xxx_KDB_健診] [nvarchar](10) NULL,
	        [xxx_KDB_医療受診] [nvarchar](12) NULL,
	        [xxx_KDB_介護認定] [nvarchar](10) NULL,
	        [xxx_KDB_歯科受診] [nvarchar](12) NULL,

--CSVに存在しない項目
	        [xxx_作成日時] [datetime] NULL,
	        [xxx_更新日時] [datetime] NULL,

--CSVに存在しない項目
--kdbTablesとの架け橋
	        [xxx_年度一意識別キー] [int] NOT NULL,

--CSVに存在しない項目
	        [xxx_国保有資格者] [nvarchar](2) NULL,

--CSVに存在しない項目
--昨年度と命名しているが、過去に1度でも当該疾病レセプトが存在すれば『○』を格納する
--※[xxx_年度一意識別キー]の年度がカレントレコード未満の集合を対象に
	        --[xxx_疾病_糖尿病_昨年度] [nvarchar](2) NULL,--[xxx_糖尿病]
	        --[xxx_疾病_脳卒中_昨年度] [nvarchar](2) NULL,--[xxx_脳卒中]
	        --[xxx_疾病_虚血性心疾患_昨年度] [nvarchar](2) NULL,--[xxx_虚血性心疾患]
	        --[xxx_疾病_高血圧症_昨年度] [nvarchar](2) NULL,--[xxx_高血圧症]
	        --[xxx_疾病_脂質異常症_昨年度] [nvarchar](2) NULL,--[xxx_脂質異常症]
	        --[xxx_疾病_慢性腎臓病_昨年度] [nvarchar](2) NULL--[xxx_慢性腎臓病]
	        [疾病_糖尿病_昨年度] [nvarchar](2) NULL,--[xxx_糖尿病]
	        [疾病_脳卒中_昨年度] [nvarchar](2) NULL,--[xxx_脳卒中]
	        [疾病_虚血性心疾患_昨年度] [nvarchar](2) NULL,--[xxx_虚血性心疾患]
	        [疾病_高血圧症_昨年度] [nvarchar](2) NULL,--[xxx_高血圧症]
	        [疾病_脂質異常症_昨年度] [nvarchar](2) NULL,--[xxx_脂質異常症]
	        [疾病_慢性腎臓病_昨年度] [nvarchar](2) NULL--[xxx_慢性腎臓病]
)
