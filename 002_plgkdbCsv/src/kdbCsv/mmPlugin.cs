/*
 * Holds the state that Program fills before FormMain runs: the selected organisation, a
 * checkup-year date, and the active insurer with its number and name. Version, title and
 * description come from mm50DllUtils, and doInit and doShow do nothing.
 */
using KdbCsvDataHealth;
using mm50simple;
using System;
using System.Windows.Forms;
using Norrevo.Multimarker.Utils;


namespace kdbCsv
{
    public class mmPlugin : mmPluginBase
    {
        #region property
        public int Status
        {
            get { return xStatus; }
        }

        public String Version
        {
            get
            {
                return mm50DllUtils.myAppVersion();
            }
        }

        /// <summary>
        /// Status returns this value, and no code in this class changes it from 0.
        /// </summary>
        internal int xStatus = 0;
        internal mm50simple.mm団体 xActive団体 = null;
        /// <summary>
        /// Program sets this to default(DateTime) rather than to a real year.
        /// </summary>
        internal DateTime x健診年度;
        #endregion

        #region methods
        public override void doInit()
        {
        }

        public override void doShow(mmPluginParameter pa)
        {
        }

        public String タイトル
        {
            get
            {
                return mm50DllUtils.myAppTitle();
            }
        }

        public String 説明
        {
            get
            {
                return mm50DllUtils.myAppDescription();
            }
        }
        public bool Enabled => true;

        internal kdbsimple.kdb保険者 xkdbActive保険者 = null;
        internal String xkdbActive保険者番号 = string.Empty;
        internal String xkdbActive保険者名 = string.Empty;
        #endregion
    }
}
