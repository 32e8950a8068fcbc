/*
 * Maps a KDB report number to its engine and runs doInit with the insurer number. It then creates
 * or drops that report's SQL tables. The number xxx goes to the aggregated-reports engine; the six
 * listed numbers go to the disease-management list engines.
 */
namespace KdbCsvDataHealth
{
    public static class kdbEng_Factory
    {
        /// <summary>
        /// Always creates the main table, and creates the temp table too when temp is true. doInit
        /// runs before any create call because the base create methods read Prefix, PrefixTableName
        /// and mmTableList.
        /// </summary>
        public static void doSQLTableCreate_KDBReport(string kdbActive保険者番号, string 帳票No, bool temp = false)
        {
            kdbEng_000_Base obj = null;

            if (帳票No != "xxx")
            {
                if (帳票No == "058")
                    obj = new kdbEng_058_疾病管理一覧_糖尿病();
                if (帳票No == "059")
                    obj = new kdbEng_059_疾病管理一覧_脳卒中();
                if (帳票No == "060")
                    obj = new kdbEng_060_疾病管理一覧_虚血性心疾患();
                if (帳票No == "066")
                    obj = new kdbEng_066_疾病管理一覧_高血圧症();
                if (帳票No == "067")
                    obj = new kdbEng_067_疾病管理一覧_脂質異常症();
                if (帳票No == "068")
                    obj = new kdbEng_068_疾病管理一覧_慢性腎臓病();

                obj.doInit(kdbActive保険者番号);
                obj.doSQLTableCreate();
                if (temp == true)
                    obj.doSQLTableCreate_Temp();
            }
            else if (帳票No == "xxx")
            {
                // The xxx branch uses its own typed variable but keeps the same init-then-create
                // order.
                kdbEng_xxx_ReportsAggregated obj2 = null;

                obj2 = new kdbEng_xxx_ReportsAggregated();
                obj2.doInit(kdbActive保険者番号);
                obj2.doSQLTableCreate();
                if (temp == true)
                    obj2.doSQLTableCreate_Temp();
            }
        }

        /// <summary>
        /// Both flags default to false, so a call with neither flag set only removes the
        /// older-generation table. doSQLTableDrop_OldGeneration runs on every call whatever the
        /// flags say, after the main and temp drops.
        /// </summary>
        public static void doSQLTableDrop_KDBReport(string kdbActive保険者番号, string 帳票No, bool 本table = false, bool temp = false)
        {
            kdbEng_000_Base obj = null;

            if (帳票No != "xxx")
            {
                if (帳票No == "058")
                    obj = new kdbEng_058_疾病管理一覧_糖尿病();
                if (帳票No == "059")
                    obj = new kdbEng_059_疾病管理一覧_脳卒中();
                if (帳票No == "060")
                    obj = new kdbEng_060_疾病管理一覧_虚血性心疾患();
                if (帳票No == "066")
                    obj = new kdbEng_066_疾病管理一覧_高血圧症();
                if (帳票No == "067")
                    obj = new kdbEng_067_疾病管理一覧_脂質異常症();
                if (帳票No == "068")
                    obj = new kdbEng_068_疾病管理一覧_慢性腎臓病();

                obj.doInit(kdbActive保険者番号);
                if (本table == true)
                    obj.doSQLTableDrop();
                if (temp == true)
                    obj.doSQLTableDrop_Temp();
                obj.doSQLTableDrop_OldGeneration();
            }
            else if (帳票No == "xxx")
            {
                kdbEng_xxx_ReportsAggregated obj2 = null;

                obj2 = new kdbEng_xxx_ReportsAggregated();
                obj2.doInit(kdbActive保険者番号);
                if (本table == true)
                    obj2.doSQLTableDrop();
                if (temp == true)
                    obj2.doSQLTableDrop_Temp();
                obj2.doSQLTableDrop_OldGeneration();
            }
        }
    }
}
