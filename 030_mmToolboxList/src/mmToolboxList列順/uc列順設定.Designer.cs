namespace mmToolboxList列順
{
    partial class uc列順設定
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.uc項目編集1 = new mmToolboxList列順.uc項目編集();
            this.text名前 = new System.Windows.Forms.TextBox();
            this.list並び = new System.Windows.Forms.ListBox();
            this.label列 = new System.Windows.Forms.Label();
            this.list列 = new System.Windows.Forms.ListBox();
            this.bt上 = new System.Windows.Forms.Button();
            this.bt下 = new System.Windows.Forms.Button();
            this.bt加える = new System.Windows.Forms.Button();
            this.bt外す = new System.Windows.Forms.Button();
            this.label項目 = new System.Windows.Forms.Label();
            this.list項目 = new System.Windows.Forms.ListBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // uc項目編集1
            // 
            this.uc項目編集1.Location = new System.Drawing.Point(8, 8);
            this.uc項目編集1.Name = "uc項目編集1";
            this.uc項目編集1.Size = new System.Drawing.Size(339, 36);
            this.uc項目編集1.TabIndex = 0;
            this.uc項目編集1.onClickEdit += new mmToolboxList列順.uc項目編集.onClickHandle(this.uc項目編集1_onClickEdit);
            this.uc項目編集1.onClickAdd += new mmToolboxList列順.uc項目編集.onClickHandle(this.uc項目編集1_onClickAdd);
            this.uc項目編集1.onClickReName += new mmToolboxList列順.uc項目編集.onClickHandle(this.uc項目編集1_onClickReName);
            this.uc項目編集1.onClickCopy += new mmToolboxList列順.uc項目編集.onClickHandle(this.uc項目編集1_onClickCopy);
            this.uc項目編集1.onClickDelete += new mmToolboxList列順.uc項目編集.onClickHandle(this.uc項目編集1_onClickDelete);
            // 
            // text名前
            // 
            this.text名前.Location = new System.Drawing.Point(8, 48);
            this.text名前.Name = "text名前";
            this.text名前.Size = new System.Drawing.Size(339, 27);
            this.text名前.TabIndex = 1;
            this.toolTip1.SetToolTip(this.text名前, "追加・名前変更の名前");
            // 
            // list並び
            // 
            this.list並び.FormattingEnabled = true;
            this.list並び.ItemHeight = 19;
            this.list並び.Location = new System.Drawing.Point(8, 84);
            this.list並び.Name = "list並び";
            this.list並び.Size = new System.Drawing.Size(339, 460);
            this.list並び.TabIndex = 2;
            this.list並び.SelectedIndexChanged += new System.EventHandler(this.list並び_SelectedIndexChanged);
            // 
            // label列
            // 
            this.label列.AutoSize = true;
            this.label列.Location = new System.Drawing.Point(360, 56);
            this.label列.Name = "label列";
            this.label列.Size = new System.Drawing.Size(69, 19);
            this.label列.TabIndex = 3;
            this.label列.Text = "表示する列";
            // 
            // list列
            // 
            this.list列.FormattingEnabled = true;
            this.list列.ItemHeight = 19;
            this.list列.Location = new System.Drawing.Point(360, 84);
            this.list列.Name = "list列";
            this.list列.Size = new System.Drawing.Size(240, 460);
            this.list列.TabIndex = 4;
            // 
            // bt上
            // 
            this.bt上.Image = global::mmToolboxList列順.Properties.Resources.f12_SortUpArrowBlue;
            this.bt上.Location = new System.Drawing.Point(608, 84);
            this.bt上.Name = "bt上";
            this.bt上.Size = new System.Drawing.Size(32, 32);
            this.bt上.TabIndex = 5;
            this.toolTip1.SetToolTip(this.bt上, "上へ");
            this.bt上.Click += new System.EventHandler(this.bt上_Click);
            // 
            // bt下
            // 
            this.bt下.Image = global::mmToolboxList列順.Properties.Resources.f12_SortDownArrowBlue;
            this.bt下.Location = new System.Drawing.Point(608, 124);
            this.bt下.Name = "bt下";
            this.bt下.Size = new System.Drawing.Size(32, 32);
            this.bt下.TabIndex = 6;
            this.toolTip1.SetToolTip(this.bt下, "下へ");
            this.bt下.Click += new System.EventHandler(this.bt下_Click);
            // 
            // bt加える
            // 
            this.bt加える.Image = global::mmToolboxList列順.Properties.Resources.arrow_back_color_32xMD;
            this.bt加える.Location = new System.Drawing.Point(608, 204);
            this.bt加える.Name = "bt加える";
            this.bt加える.Size = new System.Drawing.Size(32, 32);
            this.bt加える.TabIndex = 7;
            this.toolTip1.SetToolTip(this.bt加える, "表示する列に加えます");
            this.bt加える.Click += new System.EventHandler(this.bt加える_Click);
            // 
            // bt外す
            // 
            this.bt外す.Image = global::mmToolboxList列順.Properties.Resources.arrow_Forward_color_32xMD;
            this.bt外す.Location = new System.Drawing.Point(608, 244);
            this.bt外す.Name = "bt外す";
            this.bt外す.Size = new System.Drawing.Size(32, 32);
            this.bt外す.TabIndex = 8;
            this.toolTip1.SetToolTip(this.bt外す, "表示する列から外します");
            this.bt外す.Click += new System.EventHandler(this.bt外す_Click);
            // 
            // label項目
            // 
            this.label項目.AutoSize = true;
            this.label項目.Location = new System.Drawing.Point(648, 56);
            this.label項目.Name = "label項目";
            this.label項目.Size = new System.Drawing.Size(69, 19);
            this.label項目.TabIndex = 9;
            this.label項目.Text = "データ項目";
            // 
            // list項目
            // 
            this.list項目.FormattingEnabled = true;
            this.list項目.ItemHeight = 19;
            this.list項目.Location = new System.Drawing.Point(648, 84);
            this.list項目.Name = "list項目";
            this.list項目.Size = new System.Drawing.Size(240, 460);
            this.list項目.TabIndex = 10;
            // 
            // uc列順設定
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.list項目);
            this.Controls.Add(this.label項目);
            this.Controls.Add(this.bt外す);
            this.Controls.Add(this.bt加える);
            this.Controls.Add(this.bt下);
            this.Controls.Add(this.bt上);
            this.Controls.Add(this.list列);
            this.Controls.Add(this.label列);
            this.Controls.Add(this.list並び);
            this.Controls.Add(this.text名前);
            this.Controls.Add(this.uc項目編集1);
            this.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "uc列順設定";
            this.Size = new System.Drawing.Size(896, 560);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private mmToolboxList列順.uc項目編集 uc項目編集1;
        private System.Windows.Forms.TextBox text名前;
        private System.Windows.Forms.ListBox list並び;
        private System.Windows.Forms.Label label列;
        private System.Windows.Forms.ListBox list列;
        private System.Windows.Forms.Button bt上;
        private System.Windows.Forms.Button bt下;
        private System.Windows.Forms.Button bt加える;
        private System.Windows.Forms.Button bt外す;
        private System.Windows.Forms.Label label項目;
        private System.Windows.Forms.ListBox list項目;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
