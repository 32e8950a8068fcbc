using System.ComponentModel;
using System.Windows.Forms;

namespace kdbPlg受診状況
{
    partial class FormExtractor
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private IContainer components = null;

        private System.Windows.Forms.Label lblDesc;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Panel pnlLeft;

        private System.Windows.Forms.Label lblpl保険者番号;
        private System.Windows.Forms.Label lbl保険者番号;
        private mm50toolbox.ucHelp ucHelp1;
        private System.Windows.Forms.Label lblplVersion;

        private System.Windows.Forms.Label lblEmblem;
        private System.Windows.Forms.Label lblpl年度;
        private System.Windows.Forms.Label lblpl保険者名;
        private System.Windows.Forms.Label lbl保険者名;
        private System.Windows.Forms.Button btnエクセル出力;
        private System.Windows.Forms.DataGridView dgvExtractor;

        private System.Windows.Forms.Label lbl年度;
        private System.Windows.Forms.Label lbl地区;
        private System.Windows.Forms.Label lblpl地区;
        private System.Windows.Forms.Label lbl件数;
        private System.Windows.Forms.Panel pnlPastCircleExplanation;
        private System.Windows.Forms.Label lblpce健診_しろまる;
        private System.Windows.Forms.Label lblpce医療受診_くろまる;
        private System.Windows.Forms.Label lblpce医療受診_しろまる;
        private System.Windows.Forms.Label lblpce健診_くろまる;
        private System.Windows.Forms.Label lblpce介護認定_くろまる;
        private System.Windows.Forms.Label lblpce介護認定_しろまる;
        private System.Windows.Forms.Label lblpce歯科受診_しろまる;
        private System.Windows.Forms.PictureBox picpce;
        private System.Windows.Forms.Label lblpl絞り込み条件;
        private System.Windows.Forms.TextBox txt絞り込み条件;
        private System.Windows.Forms.Button btnKDB疾病管理一覧;
        private System.Windows.Forms.Button btnMM詳細;


        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDesc = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.lblpl絞り込み条件 = new System.Windows.Forms.Label();
            this.lblpl地区 = new System.Windows.Forms.Label();
            this.lblpl年度 = new System.Windows.Forms.Label();
            this.lblpl保険者名 = new System.Windows.Forms.Label();
            this.lblplVersion = new System.Windows.Forms.Label();
            this.lblpl保険者番号 = new System.Windows.Forms.Label();
            this.lbl保険者番号 = new System.Windows.Forms.Label();
            this.ucHelp1 = new mm50toolbox.ucHelp();
            this.lbl保険者名 = new System.Windows.Forms.Label();
            this.btnエクセル出力 = new System.Windows.Forms.Button();
            this.dgvExtractor = new System.Windows.Forms.DataGridView();
            this.lbl年度 = new System.Windows.Forms.Label();
            this.lbl地区 = new System.Windows.Forms.Label();
            this.lbl件数 = new System.Windows.Forms.Label();
            this.pnlPastCircleExplanation = new System.Windows.Forms.Panel();
            this.lblpce歯科受診_しろまる = new System.Windows.Forms.Label();
            this.lblpce介護認定_くろまる = new System.Windows.Forms.Label();
            this.lblpce介護認定_しろまる = new System.Windows.Forms.Label();
            this.lblpce医療受診_くろまる = new System.Windows.Forms.Label();
            this.lblpce医療受診_しろまる = new System.Windows.Forms.Label();
            this.lblpce健診_くろまる = new System.Windows.Forms.Label();
            this.lblpce健診_しろまる = new System.Windows.Forms.Label();
            this.txt絞り込み条件 = new System.Windows.Forms.TextBox();
            this.btnKDB疾病管理一覧 = new System.Windows.Forms.Button();
            this.btnMM詳細 = new System.Windows.Forms.Button();
            this.picpce = new System.Windows.Forms.PictureBox();
            this.lblEmblem = new System.Windows.Forms.Label();
            this.pnlLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvExtractor)).BeginInit();
            this.pnlPastCircleExplanation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picpce)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDesc
            // 
            this.lblDesc.AutoSize = true;
            this.lblDesc.Location = new System.Drawing.Point(84, 48);
            this.lblDesc.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(53, 19);
            this.lblDesc.TabIndex = 59;
            this.lblDesc.Text = "(説明)";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Meiryo UI", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblTitle.Location = new System.Drawing.Point(72, 0);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(176, 41);
            this.lblTitle.TabIndex = 58;
            this.lblTitle.Text = "（タイトル）";
            // 
            // pnlLeft
            // 
            this.pnlLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlLeft.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.pnlLeft.Controls.Add(this.lblpl絞り込み条件);
            this.pnlLeft.Controls.Add(this.lblpl地区);
            this.pnlLeft.Controls.Add(this.lblpl年度);
            this.pnlLeft.Controls.Add(this.lblpl保険者名);
            this.pnlLeft.Controls.Add(this.lblplVersion);
            this.pnlLeft.Controls.Add(this.lblpl保険者番号);
            this.pnlLeft.Location = new System.Drawing.Point(0, 88);
            this.pnlLeft.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(80, 472);
            this.pnlLeft.TabIndex = 64;
            // 
            // lblpl絞り込み条件
            // 
            this.lblpl絞り込み条件.AutoSize = true;
            this.lblpl絞り込み条件.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblpl絞り込み条件.Location = new System.Drawing.Point(-2, 100);
            this.lblpl絞り込み条件.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblpl絞り込み条件.Name = "lblpl絞り込み条件";
            this.lblpl絞り込み条件.Size = new System.Drawing.Size(80, 17);
            this.lblpl絞り込み条件.TabIndex = 77;
            this.lblpl絞り込み条件.Text = "絞り込み条件";
            // 
            // lblpl地区
            // 
            this.lblpl地区.AutoSize = true;
            this.lblpl地区.Location = new System.Drawing.Point(-2, 50);
            this.lblpl地区.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblpl地区.Name = "lblpl地区";
            this.lblpl地区.Size = new System.Drawing.Size(39, 19);
            this.lblpl地区.TabIndex = 76;
            this.lblpl地区.Text = "地区";
            // 
            // lblpl年度
            // 
            this.lblpl年度.AutoSize = true;
            this.lblpl年度.Location = new System.Drawing.Point(-2, 75);
            this.lblpl年度.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblpl年度.Name = "lblpl年度";
            this.lblpl年度.Size = new System.Drawing.Size(39, 19);
            this.lblpl年度.TabIndex = 75;
            this.lblpl年度.Text = "年度";
            // 
            // lblpl保険者名
            // 
            this.lblpl保険者名.AutoSize = true;
            this.lblpl保険者名.Location = new System.Drawing.Point(-2, 25);
            this.lblpl保険者名.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblpl保険者名.Name = "lblpl保険者名";
            this.lblpl保険者名.Size = new System.Drawing.Size(69, 19);
            this.lblpl保険者名.TabIndex = 74;
            this.lblpl保険者名.Text = "保険者名";
            // 
            // lblplVersion
            // 
            this.lblplVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblplVersion.AutoSize = true;
            this.lblplVersion.Location = new System.Drawing.Point(-2, 452);
            this.lblplVersion.Name = "lblplVersion";
            this.lblplVersion.Size = new System.Drawing.Size(60, 19);
            this.lblplVersion.TabIndex = 73;
            this.lblplVersion.Text = "0.0.0.0";
            // 
            // lblpl保険者番号
            // 
            this.lblpl保険者番号.AutoSize = true;
            this.lblpl保険者番号.Location = new System.Drawing.Point(-2, 0);
            this.lblpl保険者番号.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblpl保険者番号.Name = "lblpl保険者番号";
            this.lblpl保険者番号.Size = new System.Drawing.Size(84, 19);
            this.lblpl保険者番号.TabIndex = 46;
            this.lblpl保険者番号.Text = "保険者番号";
            // 
            // lbl保険者番号
            // 
            this.lbl保険者番号.AutoSize = true;
            this.lbl保険者番号.Location = new System.Drawing.Point(84, 88);
            this.lbl保険者番号.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl保険者番号.Name = "lbl保険者番号";
            this.lbl保険者番号.Size = new System.Drawing.Size(81, 19);
            this.lbl保険者番号.TabIndex = 69;
            this.lbl保険者番号.Text = "12345678";
            // 
            // ucHelp1
            // 
            this.ucHelp1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ucHelp1.BackColor = System.Drawing.Color.Transparent;
            this.ucHelp1.Location = new System.Drawing.Point(736, 0);
            this.ucHelp1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ucHelp1.mmHelpPath = ".";
            this.ucHelp1.mmTitle = "保健指導_進捗";
            this.ucHelp1.Name = "ucHelp1";
            this.ucHelp1.Size = new System.Drawing.Size(48, 48);
            this.ucHelp1.TabIndex = 82;
            // 
            // lbl保険者名
            // 
            this.lbl保険者名.AutoSize = true;
            this.lbl保険者名.Location = new System.Drawing.Point(84, 113);
            this.lbl保険者名.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl保険者名.Name = "lbl保険者名";
            this.lbl保険者名.Size = new System.Drawing.Size(189, 19);
            this.lbl保険者名.TabIndex = 87;
            this.lbl保険者名.Text = "保険者名保険者名保険者名";
            // 
            // btnエクセル出力
            // 
            this.btnエクセル出力.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnエクセル出力.Location = new System.Drawing.Point(681, 514);
            this.btnエクセル出力.Name = "btnエクセル出力";
            this.btnエクセル出力.Size = new System.Drawing.Size(96, 40);
            this.btnエクセル出力.TabIndex = 92;
            this.btnエクセル出力.Text = "エクセル出力";
            this.btnエクセル出力.UseVisualStyleBackColor = true;
            this.btnエクセル出力.Click += new System.EventHandler(this.btnエクセル出力_Click);
            // 
            // dgvExtractor
            // 
            this.dgvExtractor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvExtractor.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvExtractor.Location = new System.Drawing.Point(0, 214);
            this.dgvExtractor.Name = "dgvExtractor";
            this.dgvExtractor.RowTemplate.Height = 21;
            this.dgvExtractor.Size = new System.Drawing.Size(784, 292);
            this.dgvExtractor.TabIndex = 98;
            this.dgvExtractor.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvExtractor_CellClick);
            // 
            // lbl年度
            // 
            this.lbl年度.AutoSize = true;
            this.lbl年度.Location = new System.Drawing.Point(84, 163);
            this.lbl年度.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl年度.Name = "lbl年度";
            this.lbl年度.Size = new System.Drawing.Size(79, 19);
            this.lbl年度.TabIndex = 99;
            this.lbl年度.Text = "XXXX年度";
            // 
            // lbl地区
            // 
            this.lbl地区.AutoSize = true;
            this.lbl地区.Location = new System.Drawing.Point(84, 138);
            this.lbl地区.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl地区.Name = "lbl地区";
            this.lbl地区.Size = new System.Drawing.Size(99, 19);
            this.lbl地区.TabIndex = 100;
            this.lbl地区.Text = "地区地区地区";
            // 
            // lbl件数
            // 
            this.lbl件数.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl件数.AutoSize = true;
            this.lbl件数.Font = new System.Drawing.Font("Meiryo UI", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbl件数.Location = new System.Drawing.Point(84, 526);
            this.lbl件数.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl件数.Name = "lbl件数";
            this.lbl件数.Size = new System.Drawing.Size(165, 30);
            this.lbl件数.TabIndex = 101;
            this.lbl件数.Text = "12345678件";
            // 
            // pnlPastCircleExplanation
            // 
            this.pnlPastCircleExplanation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlPastCircleExplanation.Controls.Add(this.lblpce歯科受診_しろまる);
            this.pnlPastCircleExplanation.Controls.Add(this.lblpce介護認定_くろまる);
            this.pnlPastCircleExplanation.Controls.Add(this.lblpce介護認定_しろまる);
            this.pnlPastCircleExplanation.Controls.Add(this.lblpce医療受診_くろまる);
            this.pnlPastCircleExplanation.Controls.Add(this.lblpce医療受診_しろまる);
            this.pnlPastCircleExplanation.Controls.Add(this.lblpce健診_くろまる);
            this.pnlPastCircleExplanation.Controls.Add(this.lblpce健診_しろまる);
            this.pnlPastCircleExplanation.Location = new System.Drawing.Point(442, 84);
            this.pnlPastCircleExplanation.Name = "pnlPastCircleExplanation";
            this.pnlPastCircleExplanation.Size = new System.Drawing.Size(341, 130);
            this.pnlPastCircleExplanation.TabIndex = 102;
            // 
            // lblpce歯科受診_しろまる
            // 
            this.lblpce歯科受診_しろまる.AutoSize = true;
            this.lblpce歯科受診_しろまる.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblpce歯科受診_しろまる.Location = new System.Drawing.Point(0, 72);
            this.lblpce歯科受診_しろまる.Name = "lblpce歯科受診_しろまる";
            this.lblpce歯科受診_しろまる.Size = new System.Drawing.Size(220, 17);
            this.lblpce歯科受診_しろまる.TabIndex = 11;
            this.lblpce歯科受診_しろまる.Text = "[歯科受診◯]歯科レセプトが存在した人";
            // 
            // lblpce介護認定_くろまる
            // 
            this.lblpce介護認定_くろまる.AutoSize = true;
            this.lblpce介護認定_くろまる.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblpce介護認定_くろまる.Location = new System.Drawing.Point(0, 108);
            this.lblpce介護認定_くろまる.Name = "lblpce介護認定_くろまる";
            this.lblpce介護認定_くろまる.Size = new System.Drawing.Size(270, 17);
            this.lblpce介護認定_くろまる.TabIndex = 10;
            this.lblpce介護認定_くろまる.Text = "[介護認定●]◯のうち、介護給付の実績がある人";
            // 
            // lblpce介護認定_しろまる
            // 
            this.lblpce介護認定_しろまる.AutoSize = true;
            this.lblpce介護認定_しろまる.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblpce介護認定_しろまる.Location = new System.Drawing.Point(0, 90);
            this.lblpce介護認定_しろまる.Name = "lblpce介護認定_しろまる";
            this.lblpce介護認定_しろまる.Size = new System.Drawing.Size(194, 17);
            this.lblpce介護認定_しろまる.TabIndex = 9;
            this.lblpce介護認定_しろまる.Text = "[介護認定◯]介護認定を受けた人";
            // 
            // lblpce医療受診_くろまる
            // 
            this.lblpce医療受診_くろまる.AutoSize = true;
            this.lblpce医療受診_くろまる.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblpce医療受診_くろまる.Location = new System.Drawing.Point(0, 54);
            this.lblpce医療受診_くろまる.Name = "lblpce医療受診_くろまる";
            this.lblpce医療受診_くろまる.Size = new System.Drawing.Size(340, 17);
            this.lblpce医療受診_くろまる.TabIndex = 8;
            this.lblpce医療受診_くろまる.Text = "[医療受診●]◯のうち、生活習慣病と判断したレセプトを持つ人";
            // 
            // lblpce医療受診_しろまる
            // 
            this.lblpce医療受診_しろまる.AutoSize = true;
            this.lblpce医療受診_しろまる.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblpce医療受診_しろまる.Location = new System.Drawing.Point(0, 36);
            this.lblpce医療受診_しろまる.Name = "lblpce医療受診_しろまる";
            this.lblpce医療受診_しろまる.Size = new System.Drawing.Size(220, 17);
            this.lblpce医療受診_しろまる.TabIndex = 7;
            this.lblpce医療受診_しろまる.Text = "[医療受診◯]医療レセプトが存在した人";
            // 
            // lblpce健診_くろまる
            // 
            this.lblpce健診_くろまる.AutoSize = true;
            this.lblpce健診_くろまる.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblpce健診_くろまる.Location = new System.Drawing.Point(0, 18);
            this.lblpce健診_くろまる.Name = "lblpce健診_くろまる";
            this.lblpce健診_くろまる.Size = new System.Drawing.Size(257, 17);
            this.lblpce健診_くろまる.TabIndex = 6;
            this.lblpce健診_くろまる.Text = "[健　　　診●]◯のうち、保健指導を実施した人";
            // 
            // lblpce健診_しろまる
            // 
            this.lblpce健診_しろまる.AutoSize = true;
            this.lblpce健診_しろまる.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblpce健診_しろまる.Location = new System.Drawing.Point(0, 0);
            this.lblpce健診_しろまる.Name = "lblpce健診_しろまる";
            this.lblpce健診_しろまる.Size = new System.Drawing.Size(180, 17);
            this.lblpce健診_しろまる.TabIndex = 5;
            this.lblpce健診_しろまる.Text = "[健　　　診◯]健診を受診した人";
            // 
            // txt絞り込み条件
            // 
            this.txt絞り込み条件.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txt絞り込み条件.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txt絞り込み条件.Location = new System.Drawing.Point(87, 189);
            this.txt絞り込み条件.Name = "txt絞り込み条件";
            this.txt絞り込み条件.ReadOnly = true;
            this.txt絞り込み条件.Size = new System.Drawing.Size(322, 17);
            this.txt絞り込み条件.TabIndex = 104;
            this.txt絞り込み条件.Text = "d.[性別] = 1 and d.[年齢] between 60 and 69 and d.[当該年（医療受診）] = \'●\' and ((" +
    "d.[当該年（健診）] = \'○\') or (d.[当該年（健診）] = \'●\'))";
            // 
            // btnKDB疾病管理一覧
            // 
            this.btnKDB疾病管理一覧.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnKDB疾病管理一覧.Location = new System.Drawing.Point(577, 514);
            this.btnKDB疾病管理一覧.Name = "btnKDB疾病管理一覧";
            this.btnKDB疾病管理一覧.Size = new System.Drawing.Size(96, 40);
            this.btnKDB疾病管理一覧.TabIndex = 105;
            this.btnKDB疾病管理一覧.Text = "KDB";
            this.btnKDB疾病管理一覧.UseVisualStyleBackColor = true;
            this.btnKDB疾病管理一覧.Click += new System.EventHandler(this.btnKDB疾病管理一覧_Click);
            // 
            // btnMM詳細
            // 
            this.btnMM詳細.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMM詳細.Location = new System.Drawing.Point(472, 514);
            this.btnMM詳細.Name = "btnMM詳細";
            this.btnMM詳細.Size = new System.Drawing.Size(96, 40);
            this.btnMM詳細.TabIndex = 106;
            this.btnMM詳細.Text = "詳細";
            this.btnMM詳細.UseVisualStyleBackColor = true;
            this.btnMM詳細.Click += new System.EventHandler(this.btnMM詳細_Click);
            // 
            // picpce
            // 
            this.picpce.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picpce.Image = global::kdbPlg受診状況.Properties.Resources.Warning_yellow_7231_16x16_cyan;
            this.picpce.Location = new System.Drawing.Point(411, 87);
            this.picpce.Name = "picpce";
            this.picpce.Size = new System.Drawing.Size(32, 33);
            this.picpce.TabIndex = 103;
            this.picpce.TabStop = false;
            // 
            // lblEmblem
            // 
            this.lblEmblem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this.lblEmblem.Font = new System.Drawing.Font("MS UI Gothic", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblEmblem.Image = global::kdbPlg受診状況.Properties.Resources.Settings;
            this.lblEmblem.Location = new System.Drawing.Point(0, 0);
            this.lblEmblem.Name = "lblEmblem";
            this.lblEmblem.Size = new System.Drawing.Size(80, 80);
            this.lblEmblem.TabIndex = 86;
            this.lblEmblem.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FormExtractor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.btnMM詳細);
            this.Controls.Add(this.btnKDB疾病管理一覧);
            this.Controls.Add(this.txt絞り込み条件);
            this.Controls.Add(this.picpce);
            this.Controls.Add(this.pnlPastCircleExplanation);
            this.Controls.Add(this.lbl件数);
            this.Controls.Add(this.lbl地区);
            this.Controls.Add(this.lbl年度);
            this.Controls.Add(this.dgvExtractor);
            this.Controls.Add(this.btnエクセル出力);
            this.Controls.Add(this.lbl保険者名);
            this.Controls.Add(this.lblEmblem);
            this.Controls.Add(this.ucHelp1);
            this.Controls.Add(this.lbl保険者番号);
            this.Controls.Add(this.lblDesc);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.pnlLeft);
            this.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormExtractor";
            this.Text = "＊＊＊";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.pnlLeft.ResumeLayout(false);
            this.pnlLeft.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvExtractor)).EndInit();
            this.pnlPastCircleExplanation.ResumeLayout(false);
            this.pnlPastCircleExplanation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picpce)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
