using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using mm50simple.拡張;
using System.Data.Odbc;
using mm50ReportBase;
using mm50Report.Properties;
namespace mm50Report
{
    partial class FormMain
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ToolTip toolTip1;
        private System.Windows.Forms.Panel paTitle1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label団体;
        private System.Windows.Forms.Label label健診年度;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ListView LvReports;
        private System.Windows.Forms.ColumnHeader 帳票名;
        private System.Windows.Forms.Label label件数;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button cmdOutputPDF;
        private System.Windows.Forms.Button cmdOutput;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox combo年齢印字形式;
        private System.Windows.Forms.Label lblライセンス管理;
        private Panel panel1;
        private GroupBox group印刷対象;
        private RadioButton radioButton3;
        private RadioButton radioButton2;
        private RadioButton radioButton1;
        private Panel panel印刷数;
        private ComboBox comboHbA1c;
        private Label label1;
        private Panel panel2;
        private Label label5;
        private Button bt設定;
        private mm50toolbox.ucHelp ucHelp1;
        private Panel panelLeft;
        private mm50toolbox.ucVersion ucVersion1;
        private ComboBox combo並び順;
        private Label label6;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager rm = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("ListViewGroup", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("個人帳票（A版）", "rep");
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("生活習慣病予防のための構造図（B版）", "book");
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("75ｇ糖負荷検査", "copy.png");
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("基本健診経年結果一覧", "008_Reminder_48x48_72.png");
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem("頚部エコー検査");
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem("腎帳票１", "rpt構造図");
            System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem("腎帳票２", "rpt構造図2");
            System.Windows.Forms.ListViewItem listViewItem8 = new System.Windows.Forms.ListViewItem("腎帳票３", "rpt構造図3");
            System.Windows.Forms.ListViewItem listViewItem9 = new System.Windows.Forms.ListViewItem("腎帳票４");
            System.Windows.Forms.ListViewItem listViewItem10 = new System.Windows.Forms.ListViewItem("腎帳票５");
            System.Windows.Forms.ListViewItem listViewItem11 = new System.Windows.Forms.ListViewItem("ダミー");
            System.Windows.Forms.ListViewItem listViewItem12 = new System.Windows.Forms.ListViewItem("ダミー");
            imageList1 = new ImageList(components);
            toolTip1 = new ToolTip(components);
            comboHbA1c = new ComboBox();
            cmdOutputPDF = new Button();
            cmdOutput = new Button();
            combo並び順 = new ComboBox();
            this.paTitle1 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label団体 = new System.Windows.Forms.Label();
            this.label健診年度 = new System.Windows.Forms.Label();
            this.lblライセンス管理 = new System.Windows.Forms.Label();
            label件数 = new Label();
            label4 = new Label();
            label2 = new Label();
            combo年齢印字形式 = new ComboBox();
            this.LvReports = new System.Windows.Forms.ListView();
            this.帳票名 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            panel1 = new Panel();
            panelLeft = new Panel();
            ucVersion1 = new mm50toolbox.ucVersion();
            panel2 = new Panel();
            label6 = new Label();
            bt設定 = new Button();
            label5 = new Label();
            label1 = new Label();
            panel印刷数 = new Panel();
            group印刷対象 = new GroupBox();
            radioButton3 = new RadioButton();
            radioButton2 = new RadioButton();
            radioButton1 = new RadioButton();
            ucHelp1 = new mm50toolbox.ucHelp();
            this.paTitle1.SuspendLayout();
            this.panel1.SuspendLayout();
            panelLeft.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel印刷数.SuspendLayout();
            this.group印刷対象.SuspendLayout();
            this.SuspendLayout();
            //
            // imageList1
            //
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(rm.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "rep1");
            this.imageList1.Images.SetKeyName(1, "008_Reminder_48x48_72.png");
            this.imageList1.Images.SetKeyName(2, "book");
            this.imageList1.Images.SetKeyName(3, "rep00");
            this.imageList1.Images.SetKeyName(4, "rep2");
            this.imageList1.Images.SetKeyName(5, "rep");
            this.imageList1.Images.SetKeyName(6, "rep_setting");
            // 
            // comboHbA1c
            // 
            this.comboHbA1c.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboHbA1c.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.comboHbA1c.FormattingEnabled = true;
            this.comboHbA1c.Items.AddRange(new object[] {
            "NGSPのみ",
            "JDSとNGSPを混在"});
            this.comboHbA1c.Location = new System.Drawing.Point(8, 111);
            this.comboHbA1c.Margin = new System.Windows.Forms.Padding(4);
            this.comboHbA1c.Name = "comboHbA1c";
            this.comboHbA1c.Size = new System.Drawing.Size(144, 23);
            this.comboHbA1c.TabIndex = 43;
            this.toolTip1.SetToolTip(this.comboHbA1c, "経年表に印字するHbA1cを\r\n　NGSP値にまとめるか\r\n　JDS値とNGSP値との混在にするか\r\nを指定します。");
            this.comboHbA1c.SelectedIndexChanged += new System.EventHandler(this.comboHbA1c_SelectedIndexChanged);
            // 
            // cmdOutputPDF
            // 
            this.cmdOutputPDF.BackColor = System.Drawing.Color.Transparent;
            this.cmdOutputPDF.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cmdOutputPDF.Image = global::mm50Report.Properties.Resources.FloppyDisk;
            this.cmdOutputPDF.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.cmdOutputPDF.Location = new System.Drawing.Point(656, 464);
            this.cmdOutputPDF.Margin = new System.Windows.Forms.Padding(4);
            this.cmdOutputPDF.Name = "cmdOutputPDF";
            this.cmdOutputPDF.Size = new System.Drawing.Size(128, 48);
            this.cmdOutputPDF.TabIndex = 34;
            this.cmdOutputPDF.Text = "PDF出力";
            this.cmdOutputPDF.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.cmdOutputPDF, "帳票をPDFファイルに出力します。");
            this.cmdOutputPDF.UseVisualStyleBackColor = false;
            this.cmdOutputPDF.Click += new System.EventHandler(this.cmdOutputPDF_Click);
            // 
            // cmdOutput
            // 
            this.cmdOutput.BackColor = System.Drawing.Color.Transparent;
            this.cmdOutput.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cmdOutput.Image = global::mm50Report.Properties.Resources.document;
            this.cmdOutput.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdOutput.Location = new System.Drawing.Point(656, 408);
            this.cmdOutput.Margin = new System.Windows.Forms.Padding(4);
            this.cmdOutput.Name = "cmdOutput";
            this.cmdOutput.Size = new System.Drawing.Size(128, 48);
            this.cmdOutput.TabIndex = 33;
            this.cmdOutput.Text = "プレビュー";
            this.cmdOutput.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.cmdOutput, "帳票をプレビュー・印刷します。");
            this.cmdOutput.UseVisualStyleBackColor = false;
            this.cmdOutput.Click += new System.EventHandler(this.cmdOutput_Click);
            // 
            // combo並び順
            // 
            this.combo並び順.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo並び順.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.combo並び順.FormattingEnabled = true;
            this.combo並び順.Items.AddRange(new object[] {
            "年齢に対して昇順",
            "年齢に対して降順"});
            this.combo並び順.Location = new System.Drawing.Point(8, 159);
            this.combo並び順.Margin = new System.Windows.Forms.Padding(4);
            this.combo並び順.Name = "combo並び順";
            this.combo並び順.Size = new System.Drawing.Size(144, 23);
            this.combo並び順.TabIndex = 47;
            this.toolTip1.SetToolTip(this.combo並び順, "経年表の横軸の並び順を指定できます。");
            // 
            // paTitle1
            // 
            this.paTitle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.paTitle1.Controls.Add(this.label3);
            this.paTitle1.Location = new System.Drawing.Point(0, 0);
            this.paTitle1.Name = "paTitle1";
            this.paTitle1.Size = new System.Drawing.Size(96, 56);
            this.paTitle1.TabIndex = 28;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(37, 15);
            this.label3.TabIndex = 4;
            this.label3.Text = "団体";
            // 
            // label団体
            // 
            this.label団体.AutoSize = true;
            this.label団体.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label団体.Location = new System.Drawing.Point(96, 0);
            this.label団体.Name = "label団体";
            this.label団体.Size = new System.Drawing.Size(46, 16);
            this.label団体.TabIndex = 29;
            this.label団体.Text = "label4";
            // 
            // label健診年度
            // 
            this.label健診年度.AutoSize = true;
            this.label健診年度.Location = new System.Drawing.Point(96, 24);
            this.label健診年度.Name = "label健診年度";
            this.label健診年度.Size = new System.Drawing.Size(39, 15);
            this.label健診年度.TabIndex = 30;
            this.label健診年度.Text = "9999";
            this.label健診年度.Visible = false;
            // 
            // lblライセンス管理
            // 
            this.lblライセンス管理.AutoSize = true;
            this.lblライセンス管理.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblライセンス管理.Location = new System.Drawing.Point(452, 9);
            this.lblライセンス管理.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblライセンス管理.Name = "lblライセンス管理";
            this.lblライセンス管理.Size = new System.Drawing.Size(169, 16);
            this.lblライセンス管理.TabIndex = 37;
            this.lblライセンス管理.Text = "ライセンスされていません。";
            this.lblライセンス管理.Visible = false;
            // 
            // label件数
            // 
            this.label件数.AutoSize = true;
            this.label件数.Font = new System.Drawing.Font("MS UI Gothic", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label件数.Location = new System.Drawing.Point(0, 16);
            this.label件数.Name = "label件数";
            this.label件数.Size = new System.Drawing.Size(63, 33);
            this.label件数.TabIndex = 36;
            this.label件数.Text = "000";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label4.Location = new System.Drawing.Point(0, 0);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(52, 15);
            this.label4.TabIndex = 35;
            this.label4.Text = "印刷数";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label2.Location = new System.Drawing.Point(8, 48);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(91, 15);
            this.label2.TabIndex = 18;
            this.label2.Text = "印字する年齢";
            // 
            // combo年齢印字形式
            // 
            this.combo年齢印字形式.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo年齢印字形式.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.combo年齢印字形式.FormattingEnabled = true;
            this.combo年齢印字形式.Items.AddRange(new object[] {
            "年度末年齢",
            "健診日年齢"});
            this.combo年齢印字形式.Location = new System.Drawing.Point(8, 66);
            this.combo年齢印字形式.Margin = new System.Windows.Forms.Padding(4);
            this.combo年齢印字形式.Name = "combo年齢印字形式";
            this.combo年齢印字形式.Size = new System.Drawing.Size(144, 23);
            this.combo年齢印字形式.TabIndex = 17;
            this.combo年齢印字形式.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // LvReports
            // 
            this.LvReports.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.帳票名});
            this.LvReports.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.LvReports.FullRowSelect = true;
            this.LvReports.GridLines = true;
            listViewGroup1.Header = "ListViewGroup";
            listViewGroup1.Name = "listViewGroup1";
            this.LvReports.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1});
            this.LvReports.HideSelection = false;
            listViewItem1.ToolTipText = "xxx";
            this.LvReports.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4,
            listViewItem5,
            listViewItem6,
            listViewItem7,
            listViewItem8,
            listViewItem9,
            listViewItem10,
            listViewItem11,
            listViewItem12});
            this.LvReports.LargeImageList = this.imageList1;
            this.LvReports.Location = new System.Drawing.Point(0, 0);
            this.LvReports.Margin = new System.Windows.Forms.Padding(4);
            this.LvReports.MultiSelect = false;
            this.LvReports.Name = "LvReports";
            this.LvReports.ShowItemToolTips = true;
            this.LvReports.Size = new System.Drawing.Size(632, 480);
            this.LvReports.SmallImageList = this.imageList1;
            this.LvReports.TabIndex = 4;
            this.LvReports.UseCompatibleStateImageBehavior = false;
            this.LvReports.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listView1_ItemSelectionChanged);
            this.LvReports.SelectedIndexChanged += new System.EventHandler(this.LvReports_SelectedIndexChanged);
            // 
            // 帳票名
            // 
            this.帳票名.Text = "帳票名";
            this.帳票名.Width = 350;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.panel印刷数);
            this.panel1.Controls.Add(this.group印刷対象);
            this.panel1.Controls.Add(this.cmdOutputPDF);
            this.panel1.Controls.Add(this.cmdOutput);
            this.panel1.Controls.Add(this.LvReports);
            this.panel1.Controls.Add(panelLeft);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 48);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(794, 524);
            this.panel1.TabIndex = 38;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // panelLeft
            // 
            panelLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            panelLeft.Controls.Add(this.ucVersion1);
            panelLeft.Location = new System.Drawing.Point(0, 465);
            panelLeft.Name = "panelLeft";
            panelLeft.Size = new System.Drawing.Size(96, 59);
            panelLeft.TabIndex = 46;
            // 
            // ucVersion1
            // 
            this.ucVersion1.Location = new System.Drawing.Point(3, 16);
            this.ucVersion1.Name = "ucVersion1";
            this.ucVersion1.Size = new System.Drawing.Size(78, 40);
            this.ucVersion1.TabIndex = 45;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.combo並び順);
            this.panel2.Controls.Add(label6);
            this.panel2.Controls.Add(this.bt設定);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.comboHbA1c);
            this.panel2.Controls.Add(this.combo年齢印字形式);
            this.panel2.Controls.Add(label1);
            this.panel2.Location = new System.Drawing.Point(632, 105);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(160, 242);
            this.panel2.TabIndex = 44;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.BackColor = System.Drawing.Color.Transparent;
            label6.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            label6.Location = new System.Drawing.Point(8, 139);
            label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(106, 15);
            label6.TabIndex = 46;
            label6.Text = "経年表の並び順";
            // 
            // bt設定
            // 
            this.bt設定.BackColor = System.Drawing.Color.Transparent;
            this.bt設定.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.bt設定.Image = global::mm50Report.Properties.Resources._1382_cogs;
            this.bt設定.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bt設定.Location = new System.Drawing.Point(20, 194);
            this.bt設定.Margin = new System.Windows.Forms.Padding(4);
            this.bt設定.Name = "bt設定";
            this.bt設定.Size = new System.Drawing.Size(128, 40);
            this.bt設定.TabIndex = 40;
            this.bt設定.Text = "設定";
            this.bt設定.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bt設定.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.bt設定.UseVisualStyleBackColor = false;
            this.bt設定.Click += new System.EventHandler(this.cmdSetting_Click);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 8);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(136, 40);
            this.label5.TabIndex = 0;
            this.label5.Text = "設定は団体単位で保存されます。";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.BackColor = System.Drawing.Color.Transparent;
            label1.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            label1.Location = new System.Drawing.Point(8, 93);
            label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(106, 15);
            label1.TabIndex = 42;
            label1.Text = "経年表のHbA1c";
            // 
            // panel印刷数
            // 
            this.panel印刷数.Controls.Add(this.label4);
            this.panel印刷数.Controls.Add(this.label件数);
            this.panel印刷数.Location = new System.Drawing.Point(656, 352);
            this.panel印刷数.Name = "panel印刷数";
            this.panel印刷数.Size = new System.Drawing.Size(136, 48);
            this.panel印刷数.TabIndex = 42;
            // 
            // group印刷対象
            // 
            this.group印刷対象.Controls.Add(this.radioButton3);
            this.group印刷対象.Controls.Add(this.radioButton2);
            this.group印刷対象.Controls.Add(this.radioButton1);
            this.group印刷対象.Location = new System.Drawing.Point(632, -1);
            this.group印刷対象.Name = "group印刷対象";
            this.group印刷対象.Size = new System.Drawing.Size(160, 104);
            this.group印刷対象.TabIndex = 41;
            this.group印刷対象.TabStop = false;
            this.group印刷対象.Text = "印刷する対象";
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Location = new System.Drawing.Point(8, 72);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(110, 19);
            this.radioButton3.TabIndex = 41;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = "すべてのページ";
            this.radioButton3.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(8, 48);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(127, 19);
            this.radioButton2.TabIndex = 40;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "現在のページだけ";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(8, 24);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(140, 19);
            this.radioButton1.TabIndex = 39;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "選択している人だけ";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // ucHelp1
            // 
            this.ucHelp1.BackColor = System.Drawing.Color.Transparent;
            this.ucHelp1.Location = new System.Drawing.Point(744, 0);
            this.ucHelp1.Margin = new System.Windows.Forms.Padding(4);
            this.ucHelp1.mmHelpPath = ".";
            this.ucHelp1.mmIconSize = mm50toolbox.ucHelp.mmSize_e.mmSize48;
            this.ucHelp1.mmTitle = "帳票";
            this.ucHelp1.Name = "ucHelp1";
            this.ucHelp1.Size = new System.Drawing.Size(48, 48);
            this.ucHelp1.TabIndex = 39;
            //
            // FormMain
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(794, 572);
            this.Controls.Add(this.ucHelp1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblライセンス管理);
            this.Controls.Add(this.label健診年度);
            this.Controls.Add(this.label団体);
            this.Controls.Add(this.paTitle1);
            this.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMain";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "帳票印刷";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.reportPrint_FormClosing);
            this.Load += new System.EventHandler(this.reportPrint_Load);
            this.paTitle1.ResumeLayout(false);
            this.paTitle1.PerformLayout();
            this.panel1.ResumeLayout(false);
            panelLeft.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel印刷数.ResumeLayout(false);
            this.panel印刷数.PerformLayout();
            this.group印刷対象.ResumeLayout(false);
            this.group印刷対象.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
