/*
 * Shows one person's cardiovascular risk stratification panel from the first row of a DataTable.
 * It colors the risk-factor and organ-damage boxes, shows blood pressure next to its target,
 * highlights the matching blood-pressure class and risk stratum headers, and bolds the one cell of
 * the 3-row by 6-column risk grid where they meet. The constructor wraps the designer labels in
 * 1-based arrays. doShow calls Form_Init first, so each call starts from reset colors and fonts
 * before marking the new values.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using mm50simple;

namespace mm70Plg個人詳細
{
     public partial class uc心血管リスク層別化 : UserControl
    {
        /// <summary>
        /// Palette read by Form_Init and doShow: the background color, the neutral bgNull, the
        /// marked bgMark, and the low, medium and high grid colors.
        /// </summary>
        mm詳細色設定 mm詳細色 = new mm詳細色設定();

        /// <summary>
        /// These arrays are 1-based and slot 0 is never filled. Sizes 7, 4 and 19 therefore hold 6
        /// blood-pressure headers, 3 stratum headers and 18 grid cells, so the codes read in doShow
        /// can be used directly as indices.
        /// </summary>
        private Label[] label脳血管リスク_血圧Array = new Label[7];
        private Label[] label脳血管リスク_層別Array = new Label[4];
        private Label[] label脳血管リスク_表Array = new Label[19];
        public uc心血管リスク層別化()
        {
            // Must run before the XSet methods, because the designer fields they copy stay null
            // until InitializeComponent creates them.
            InitializeComponent();

            XSetlabel脳血管リスク_血圧Array();
            XSetlabel脳血管リスク_層別Array();
            XSetlabel脳血管リスク_表Array();

        }

        /// <summary>
        /// Resets every box to its neutral state. doShow only adds marks and bold, so without this
        /// reset the marks from a previously shown person would remain.
        /// </summary>
        private void Form_Init()
        {
            //強制背景色
            this.BackColor = this.mm詳細色.advBackGroundColorLeft;

            this.label1.Text = "心血管リスク層別化";
            this.label1.ForeColor = this.mm詳細色.lbl判定結果ForeColor;
            this.label1.BackColor = this.mm詳細色.lbl判定結果BackColor;

            //大項目_ 脳血管リスク関連
            this.label脳血管リスク危険因子1.BackColor = this.mm詳細色.bgNull;
            this.label脳血管リスク危険因子2.BackColor = this.mm詳細色.bgNull;
            this.label脳血管リスク危険因子3.BackColor = this.mm詳細色.bgNull;
            this.label脳血管リスク危険因子4.BackColor = this.mm詳細色.bgNull;
            this.label脳血管リスク危険因子5.BackColor = this.mm詳細色.bgNull;
            this.label脳血管リスク危険因子6.BackColor = this.mm詳細色.bgNull;
            this.label脳血管リスク危険因子7.BackColor = this.mm詳細色.bgNull;
            this.label脳血管リスク臓器障害1.BackColor = this.mm詳細色.bgNull;
            this.label脳血管リスク臓器障害2.BackColor = this.mm詳細色.bgNull;
            this.label脳血管リスク臓器障害3.BackColor = this.mm詳細色.bgNull;
            this.label脳血管リスク臓器障害4.BackColor = this.mm詳細色.bgNull;
            this.label脳血管リスク臓器障害5.BackColor = this.mm詳細色.bgNull;
            this.label血圧降圧目標値1.Text = ("");
            this.label血圧降圧目標値2.Text = ("");
            this.label血圧降圧目標値3.Text = ("");
            this.label血圧降圧目標値3.BackColor = this.mm詳細色.bgNull;

            this.label層別化.Text = ("");

            for (int i = 1; i < 7; i++)
            {
                this.label脳血管リスク_血圧Array[i].BackColor = this.mm詳細色.bgNull;
            }
            for (int i = 1; i < 4; i++)
            {
                this.label脳血管リスク_層別Array[i].BackColor = this.mm詳細色.bgNull;
            }

            // Each grid cell gets a fresh regular font, which undoes the bold from an earlier
            // doShow. Its color comes from its fixed text: 低, 中 and 高 map to the low, medium and
            // high palette entries, and the 無 cells get bgNull.
            for (int i = 1; i < 19; i++)
            {
                this.label脳血管リスク_表Array[i].Font = new System.Drawing.Font("MS UI Gothic", 11F, FontStyle.Regular);
                switch (this.label脳血管リスク_表Array[i].Text.ToString())
                {
                    case "低":
                        label脳血管リスク_表Array[i].BackColor = this.mm詳細色.lbl脳血管リスク_表l;
                        break;
                    case "中":
                        label脳血管リスク_表Array[i].BackColor = this.mm詳細色.lbl脳血管リスク_表m;
                        break;
                    case "高":
                        this.label脳血管リスク_表Array[i].BackColor = mm詳細色.lbl脳血管リスク_表h;
                        break;
                    default:
                        this.label脳血管リスク_表Array[i].BackColor = this.mm詳細色.bgNull;
                        break;
                }
            }
        }
        /// <summary>
        /// Reads only rs.Rows[0], so the table must have at least one row. A flag column counts as
        /// set only when its integer value is exactly 1; any other value leaves the box neutral.
        /// </summary>
        public void doShow(DataTable rs)
        {
            this.Form_Init();

            int i = 0, j = 0, k = 0;

            //大項目_ 脳血管リスク関連
            if (mm40Database.sqlCInt(rs.Rows[0]["脳心血管_年齢"]) == 1)
            {
                this.label脳血管リスク危険因子1.BackColor = this.mm詳細色.bgMark;
            }
            if (mm40Database.sqlCInt(rs.Rows[0]["脳心血管_喫煙"]) == 1)
            {
                this.label脳血管リスク危険因子2.BackColor = this.mm詳細色.bgMark;
            }
            if (mm40Database.sqlCInt(rs.Rows[0]["脳心血管_脂質異常症"]) == 1)
            {
                this.label脳血管リスク危険因子3.BackColor = this.mm詳細色.bgMark;
            }
            if (mm40Database.sqlCInt(rs.Rows[0]["脳心血管_肥満"]) == 1)
            {
                this.label脳血管リスク危険因子4.BackColor = this.mm詳細色.bgMark;
            }
            if (mm40Database.sqlCInt(rs.Rows[0]["脳心血管_若年心血管病家族歴"]) == 1)
            {
                this.label脳血管リスク危険因子5.BackColor = this.mm詳細色.bgMark;
            }
            if (mm40Database.sqlCInt(rs.Rows[0]["脳心血管_メタボ"]) == 1)
            {
                this.label脳血管リスク危険因子6.BackColor = this.mm詳細色.bgMark;
            }
            if (mm40Database.sqlCInt(rs.Rows[0]["脳心血管_糖尿病"]) == 1)
            {
                this.label脳血管リスク危険因子7.BackColor = this.mm詳細色.bgMark;
            }
            if (mm40Database.sqlCInt(rs.Rows[0]["脳心血管_臓器障害_脳"]) == 1)
            {
                this.label脳血管リスク臓器障害1.BackColor = this.mm詳細色.bgMark;
            }
            if (mm40Database.sqlCInt(rs.Rows[0]["脳心血管_臓器障害_心臓"]) == 1)
            {
                this.label脳血管リスク臓器障害2.BackColor = this.mm詳細色.bgMark;
            }
            if (mm40Database.sqlCInt(rs.Rows[0]["脳心血管_臓器障害_腎臓"]) == 1)
            {
                this.label脳血管リスク臓器障害3.BackColor = this.mm詳細色.bgMark;
            }
            if (mm40Database.sqlCInt(rs.Rows[0]["脳心血管_臓器障害_血管"]) == 1)
            {
                this.label脳血管リスク臓器障害4.BackColor = this.mm詳細色.bgMark;
            }
            if (mm40Database.sqlCInt(rs.Rows[0]["脳心血管_臓器障害_眼底"]) == 1)
            {
                this.label脳血管リスク臓器障害5.BackColor = this.mm詳細色.bgMark;
            }

            // The stored target has "mmHg未満" removed so only the number shows. The second label
            // joins systolic and diastolic with a slash, e.g. 130/85.
            this.label血圧降圧目標値1.Text = (mm40Database.sqlCString(rs.Rows[0]["脳心血管_降圧目標"]).Replace("mmHg未満", ""));
            this.label血圧降圧目標値2.Text = (mm40Database.sqlCString(rs.Rows[0]["収縮期血圧"]) + "/" + mm40Database.sqlCString(rs.Rows[0]["拡張期血圧"]));
            // Defaults to the achieved wording. Only an over-target flag of 1 marks the box and
            // switches the label to read 降圧目標値オーバー.
            string s = "達成";
            if (mm40Database.sqlCInt(rs.Rows[0]["脳心血管_降圧目標値オーバー"]) == 1)
            {
                this.label血圧降圧目標値3.BackColor = mm詳細色.bgMark;
                s = "オーバー";
            }

            this.label血圧降圧目標値3.Text = ("降圧目標値" + s);

            // j is the risk stratum, which is the grid row (1 to 3), and k is the blood-pressure
            // class, which is the grid column (1 to 6). A code outside those ranges, such as 0,
            // highlights no header and no cell.
            j = mm40Database.sqlCInt(rs.Rows[0]["脳心血管_リスク層コード"]);
            k = mm40Database.sqlCInt(rs.Rows[0]["血圧_分類コード"]);

            for (i = 1; i < 7; i++)
            {

                if (k == i)
                {

                    this.label脳血管リスク_血圧Array[i].BackColor = mm詳細色.bgMark;
                }
            }
            for (i = 1; i < 4; i++)
            {

                if (j == i)
                {
                    this.label脳血管リスク_層別Array[i].BackColor = this.mm詳細色.bgMark;
                }
            }

            // Bolds at most one cell, the one at index m + (n - 1) * 3, because the designer
            // numbers cells down each column. For stratum j = 2 and class k = 5 the index is 2 +
            // 12 = 14, the cell in the fifth column, second row.
            for (int m = 1; m < 4; m++)
            {
                for (int n = 1; n < 7; n++)
                {
                    if (n == k && m == j)
                    {
                        Label cell = label脳血管リスク_表Array[m + (n - 1) * 3];
                        // Derives the bold font from the cell's current font, keeping the family
                        // and size that Form_Init set.
                        cell.Font = new Font(cell.Font, FontStyle.Bold);
                    }
                }
            }

            // The risk judgment text from the row is shown unchanged in the large label.
            this.label層別化.Text = mm40Database.sqlCString(rs.Rows[0]["脳心血管_リスク判定"]);
        }


        private void XSetlabel脳血管リスク_血圧Array()
        {
            this.label脳血管リスク_血圧Array[1] = this.label脳血管リスク_血圧1;
            this.label脳血管リスク_血圧Array[2] = this.label脳血管リスク_血圧2;
            this.label脳血管リスク_血圧Array[3] = this.label脳血管リスク_血圧3;
            this.label脳血管リスク_血圧Array[4] = this.label脳血管リスク_血圧4;
            this.label脳血管リスク_血圧Array[5] = this.label脳血管リスク_血圧5;
            this.label脳血管リスク_血圧Array[6] = this.label脳血管リスク_血圧6;
        }
        private void XSetlabel脳血管リスク_層別Array()
        {
            this.label脳血管リスク_層別Array[1] = this.label脳血管リスク_層別1;
            this.label脳血管リスク_層別Array[2] = this.label脳血管リスク_層別2;
            this.label脳血管リスク_層別Array[3] = this.label脳血管リスク_層別3;
        }
        /// <summary>
        /// Index order follows the designer layout. Cells 1 to 3 form the first blood-pressure
        /// column from top to bottom, 4 to 6 the second, and so on up to 18 in the sixth column.
        /// </summary>
        private void XSetlabel脳血管リスク_表Array()
        {
            this.label脳血管リスク_表Array[1] = this.label脳血管リスク_表1;
            this.label脳血管リスク_表Array[2] = this.label脳血管リスク_表2;
            this.label脳血管リスク_表Array[3] = this.label脳血管リスク_表3;
            this.label脳血管リスク_表Array[4] = this.label脳血管リスク_表4;
            this.label脳血管リスク_表Array[5] = this.label脳血管リスク_表5;
            this.label脳血管リスク_表Array[6] = this.label脳血管リスク_表6;
            this.label脳血管リスク_表Array[7] = this.label脳血管リスク_表7;
            this.label脳血管リスク_表Array[8] = this.label脳血管リスク_表8;
            this.label脳血管リスク_表Array[9] = this.label脳血管リスク_表9;
            this.label脳血管リスク_表Array[10] = this.label脳血管リスク_表10;
            this.label脳血管リスク_表Array[11] = this.label脳血管リスク_表11;
            this.label脳血管リスク_表Array[12] = this.label脳血管リスク_表12;
            this.label脳血管リスク_表Array[13] = this.label脳血管リスク_表13;
            this.label脳血管リスク_表Array[14] = this.label脳血管リスク_表14;
            this.label脳血管リスク_表Array[15] = this.label脳血管リスク_表15;
            this.label脳血管リスク_表Array[16] = this.label脳血管リスク_表16;
            this.label脳血管リスク_表Array[17] = this.label脳血管リスク_表17;
            this.label脳血管リスク_表Array[18] = this.label脳血管リスク_表18;
        }
    }
}
