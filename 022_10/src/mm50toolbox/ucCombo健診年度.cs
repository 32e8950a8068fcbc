/*
 * UserControl wrapping one ComboBox that fills it and allows choosing only from its list, with no
 * typing. The constructor builds this layout and adds no items.
 */
using System.Windows.Forms;

namespace mm50toolbox
{
    /// <summary>
    /// 健診年度を選ぶコンボ（026 の絞り込み画面の隠れた年度欄に置かれる）
    /// </summary>
    public class ucCombo健診年度 : UserControl
    {
        private ComboBox comboBox1;

        public ucCombo健診年度()
        {
            this.comboBox1 = new ComboBox();
            this.comboBox1.Dock = DockStyle.Fill;
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Name = "comboBox1";
            this.Controls.Add(this.comboBox1);
            this.Name = "ucCombo健診年度";
        }
    }
}
