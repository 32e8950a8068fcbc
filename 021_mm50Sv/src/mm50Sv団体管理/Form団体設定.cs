/*
 * Modal dialog that collects the fields of a new 団体, checks them, and creates it through
 * mm50団体管理.doCreate団体. On success the returned number goes to rz団体ID, rzStatus becomes 1 and the
 * form closes. Any exception, whether from validation or from creation, is shown in a message box
 * and the dialog stays open for correction. Callers read rzStatus after the dialog closes; closing
 * with the title bar leaves it at its initial 0, like Cancel.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using mm50simple;

namespace mm50Sv団体管理
{
    /// <summary>
    /// 団体の作成
    /// </summary>
    public class Form団体設定 : Form
    {
        private Label lb名称;
        private TextBox tx名称;
        private Label lb説明;
        private TextBox tx説明;
        private Label lb保険者番号;
        private TextBox tx保険者番号;
        private Label lb出力先フォルダ;
        private TextBox tx出力先フォルダ;
        private Button bt参照;
        private Label lb個人識別キー;
        private TextBox tx個人識別キー;
        private Button btOk;
        private Button btCancel;

        /// <summary>0:新規作成。OK の後は作成した団体の番号</summary>
        public int rz団体ID { get; set; }

        /// <summary>1:OK、0:キャンセル</summary>
        public int rzStatus { get; private set; }

        public Form団体設定()
        {
            InitializeComponent();
        }

        private void bt参照_Click(object sender, EventArgs e)
        {
            // SelectedPath is seeded from the text box, so the dialog opens at the folder already
            // entered; cancelling leaves the text unchanged.
            using (var fd = new FolderBrowserDialog { SelectedPath = this.tx出力先フォルダ.Text })
            {
                if (fd.ShowDialog(this) == DialogResult.OK)
                {
                    this.tx出力先フォルダ.Text = fd.SelectedPath;
                }
            }
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            try
            {
                string 名称 = this.tx名称.Text.Trim();
                string 保険者番号 = this.tx保険者番号.Text.Trim();
                if (名称.Length == 0)
                {
                    // Validation throws instead of returning, so every message, including errors
                    // from doCreate団体, reaches the single catch with the same title.
                    throw new ApplicationException("名称を入力してください。");
                }
                // An empty number passes, because All over no characters is true; "1234567a"
                // fails. char.IsDigit accepts any Unicode decimal digit, so full-width digits also
                // pass.
                if (保険者番号.Length > 8 || !保険者番号.All(char.IsDigit))
                {
                    throw new ApplicationException("保険者番号は８桁以内の数字で入力してください。");
                }
                this.rz団体ID = mm50団体管理.doCreate団体(new mm団体
                {
                    名称 = 名称,
                    説明 = this.tx説明.Text.Trim(),
                    保険者番号 = 保険者番号,
                    出力先フォルダ = this.tx出力先フォルダ.Text.Trim(),
                    個人識別キー = this.tx個人識別キー.Text.Trim(),
                });
                // Reached only after doCreate団体 returned, so rzStatus 1 always comes with a valid
                // rz団体ID.
                this.rzStatus = 1;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "団体作成", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            this.rzStatus = 0;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lb名称 = new Label { Text = "名称", Location = new System.Drawing.Point(16, 19), AutoSize = true };
            this.tx名称 = new TextBox { Name = "tx名称", Location = new System.Drawing.Point(144, 16), Size = new System.Drawing.Size(360, 26), TabIndex = 0 };
            this.lb説明 = new Label { Text = "説明", Location = new System.Drawing.Point(16, 55), AutoSize = true };
            this.tx説明 = new TextBox { Name = "tx説明", Location = new System.Drawing.Point(144, 52), Size = new System.Drawing.Size(360, 26), TabIndex = 1 };
            this.lb保険者番号 = new Label { Text = "保険者番号", Location = new System.Drawing.Point(16, 91), AutoSize = true };
            this.tx保険者番号 = new TextBox { Name = "tx保険者番号", Location = new System.Drawing.Point(144, 88), Size = new System.Drawing.Size(120, 26), MaxLength = 8, TabIndex = 2 };
            this.lb出力先フォルダ = new Label { Text = "出力先フォルダ", Location = new System.Drawing.Point(16, 127), AutoSize = true };
            this.tx出力先フォルダ = new TextBox { Name = "tx出力先フォルダ", Location = new System.Drawing.Point(144, 124), Size = new System.Drawing.Size(296, 26), TabIndex = 3 };
            this.bt参照 = new Button { Name = "bt参照", Text = "参照", Location = new System.Drawing.Point(444, 123), Size = new System.Drawing.Size(60, 28), TabIndex = 4 };
            this.lb個人識別キー = new Label { Text = "個人識別キー", Location = new System.Drawing.Point(16, 163), AutoSize = true };
            this.tx個人識別キー = new TextBox { Name = "tx個人識別キー", Location = new System.Drawing.Point(144, 160), Size = new System.Drawing.Size(360, 26), TabIndex = 5,
                Text = "個人_被保険者証等記号+個人_被保険者証等番号+個人_生年月日" };
            this.btOk = new Button { Name = "btOk", Text = "作成する", Location = new System.Drawing.Point(288, 204), Size = new System.Drawing.Size(104, 36), TabIndex = 6 };
            this.btCancel = new Button { Name = "btCancel", Text = "キャンセル", Location = new System.Drawing.Point(400, 204), Size = new System.Drawing.Size(104, 36), TabIndex = 7 };
            this.bt参照.Click += new System.EventHandler(this.bt参照_Click);
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            this.SuspendLayout();
            this.AcceptButton = this.btOk;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(520, 256);
            this.Controls.AddRange(new Control[] { this.lb名称, this.tx名称, this.lb説明, this.tx説明, this.lb保険者番号, this.tx保険者番号,
                this.lb出力先フォルダ, this.tx出力先フォルダ, this.bt参照, this.lb個人識別キー, this.tx個人識別キー, this.btOk, this.btCancel });
            this.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form団体設定";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "団体を作る";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
