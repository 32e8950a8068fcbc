-- The 2023 check-ups of persons.sql for 008's 対象者表: A at CKD stage Ⅲ (fasting glucose 140, urine protein +),
-- C at stage Ⅳ (HbA1c 6.8, eGFR 25) and with diabetes in an earlier year's KDB receipts (中断).
update [mm40_d{NNN}_健診データ] set [空腹時血糖] = 140, [尿蛋白] = 3 where [年度] = 2023 and [個人_被保険者証等番号] = N'0001'
GO
insert into [mm40_d{NNN}_判定結果] ([判定結果_健診データ番号], [ＨｂＡ１ｃ_ＮＧＳＰ], [腎機能_ｅＧＦＲ])
select [健診_健診データ番号], 6.8, 25 from [mm40_d{NNN}_健診データ] where [個人_被保険者証等番号] = N'0003'
GO
update [multimarker].[dbo].[kdb_{no}_xxx_ReportsAggregated_A] set [疾病_糖尿病_昨年度] = N'○' where [xxx_被保険者証番号] = N'0003'
