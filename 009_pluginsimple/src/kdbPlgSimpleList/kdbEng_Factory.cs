/*
 * Static entry points that create or drop the 被保険者管理台帳_疾病_v view for an insurer number, each
 * through a new kdbEngStatistics set up by the number-only doInit; any other view name does
 * nothing.
 */
namespace kdbPlgSimpleList
{
    public static class kdbEng_Factory
    {
        public static void doSQLViewCreate_KDBReport(
                string kdbActive保険者番号,
                string v_TNOnly)
        {
            if (v_TNOnly == "被保険者管理台帳_疾病_v")
            {
                kdbEngStatistics ng = new kdbEngStatistics();
                ng.doInit(kdbActive保険者番号);
                ng.doSQLViewCreate();
            }
        }

        public static void doSQLViewDrop_KDBReport(
                string kdbActive保険者番号, 
                string v_TNOnly)
        {
            if (v_TNOnly == "被保険者管理台帳_疾病_v")
            {
                kdbEngStatistics ng = new kdbEngStatistics();
                ng.doInit(kdbActive保険者番号);
                ng.doSQLViewDrop();
            }
        }
    }
}
