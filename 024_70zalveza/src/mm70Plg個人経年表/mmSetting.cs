/*
 * Sex filter settings: doLoad turns both flags on, and getSql maps the two flags to a where
 * fragment on [個人_性別]. doSave does nothing.
 */
namespace mm70Plg個人経年表
{
    class mmSetting
    {
        internal bool 男性;
        internal bool 女性;

        internal void doLoad()
        {
            男性 = true;
            女性 = true;
        }
        internal void doSave()
        {

        }

        internal string getSql()
        {
            string strRet = "";

            if (男性 && 女性)
            {
                strRet = "[個人_性別] in (1,2)";
            }
            else if (男性)
            {
                strRet = "[個人_性別] = 1";
            }
            else if (女性)
            {
                strRet = "[個人_性別] = 2";
            }
            else
            {
                // With neither flag set, "1=0" keeps the clause valid while matching no rows.
                strRet = "1=0";
            }
            return strRet;
        }
    }
}
