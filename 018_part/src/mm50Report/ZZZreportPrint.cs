/*
 * Holds the settings for one report run in private fields behind plain get/set properties: 団体番号,
 * 年度, 健診回数, the three 所属 levels, 性別, the two age bounds, 検索条件 and 並び順. It also creates its own
 * FormMain when constructed. The display, preview, PDF and settings-screen methods are public
 * entry points on the same object.
 */
using System.Windows.Forms;

namespace mm50Report
{
    class ZZZreportPrint
    {
        /// <summary>
        /// Until a setter runs, the string fields stay null and the int fields stay 0, the C# field
        /// defaults.
        /// </summary>
        private string p_str団体番号;
        private string p_str年度;
        private int p_int健診回数;
        private string p_str所属１;
        private string p_str所属２;
        private string p_str所属３;
        private int p_int性別;
        /// <summary>
        /// Nothing ties the two bounds together: setting 年齢下限 to 60 and 年齢上限 to 20 stores both
        /// values as given.
        /// </summary>
        private int p_int年齢下限;
        private int p_int年齢上限;
        private string p_str検索条件;
        private string p_str並び順;
        private FormMain frmMain;

        #region プロパティ
        /// <summary>
        /// Each property reads and writes its field directly, so null, empty or out-of-range values
        /// pass through unchanged.
        /// </summary>
        public string 団体番号
        {
            get { return p_str団体番号; }
            set { this.p_str団体番号 = value; }
        }
        public string 年度
        {
            get { return p_str年度; }
            set { this.p_str年度 = value; }
        }
        public int 健診回数
        {
            get { return p_int健診回数; }
            set { this.p_int健診回数 = value; }
        }
        public string 所属１
        {
            get { return p_str所属１; }
            set { this.p_str所属１ = value; }
        }
        public string 所属２
        {
            get { return p_str所属２; }
            set { this.p_str所属２ = value; }
        }
        public string 所属３
        {
            get { return p_str所属３; }
            set { this.p_str所属３ = value; }
        }
        public int 性別
        {
            get { return p_int性別; }
            set { this.p_int性別 = value; }
        }
        public int 年齢下限
        {
            get { return p_int年齢下限; }
            set { this.p_int年齢下限 = value; }
        }
        public int 年齢上限
        {
            get { return p_int年齢上限; }
            set { this.p_int年齢上限 = value; }
        }
        public string 検索条件
        {
            get { return p_str検索条件; }
            set { this.p_str検索条件 = value; }
        }
        public string 並び順
        {
            get { return p_str並び順; }
            set { this.p_str並び順 = value; }
        }
        #endregion

        /// <summary>
        /// Every ZZZreportPrint builds its own FormMain here, so frmMain is not null after
        /// construction and is not shared between instances.
        /// </summary>
        public ZZZreportPrint()
        {
            frmMain = new FormMain();
        }

        #region 帳票の表示 showWindow(int type)
        /// <summary>
        /// type is a plain int, and nothing in this class limits its values.
        /// </summary>
        public void showWindow(int type)
        {
        }
        #endregion

        #region プレビュー表示 doPreview()
        public void doPreview()
        {
        }
        #endregion

        #region PDF出力 doOutputPDF()
        public void doOutputPDF()
        {
        }
        #endregion

        #region 設定画面の表示　doShowSettingForm()
        public void doShowSettingForm()
        {
        }
        #endregion
    }
}
