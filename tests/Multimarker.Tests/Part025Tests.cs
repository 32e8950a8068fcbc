/*
 * Loads the personal-detail plug-in from its DLL, shows P002's 2021 record and checks the
 * risk-stratification control. It checks the title, the 高リスク label, the blood-pressure target
 * labels, and which class and layer cells are highlighted or bold.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using mm50simple;
using mm70Plg個人詳細;
using Xunit;

namespace Multimarker.Tests
{
    [Collection("Database")]
    public class Part025Tests : IDisposable
    {
        /// <summary>
        /// Each test gets a fresh, uniquely named 団体 built by 経年データ.doCreate.
        /// </summary>
        private readonly mm団体 dn = 経年データ.doCreate("詳細町" + Guid.NewGuid().ToString("N").Substring(0, 6));

        public void Dispose()
        {
            // Closes every window hosting the risk control. The list is copied first because
            // closing changes OpenForms.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Controls.OfType<uc心血管リスク層別化>().Any()).ToList()) f.Close();
        }

        [Fact]
        public void the_detail_shows_the_risk_stratification_of_the_record()
        {
            // 花子 2021: blood pressure class 3, risk layer 3, 高リスク
            int id = 経年データ.健診データ番号(dn, "P002", 2021);
            // The plug-in is loaded from the folder given by dllPath.FolderPath(), as the host
            // would load it.
            mmPluginBase plugin = Norrevo.Multimarker.mm50Plugins.Util.doLoadPlugin(mm50simple.拡張.dllPath.FolderPath() + @"\mm70Plg個人詳細.dll");
            plugin.doInit();
            plugin.doShow(new mmPluginParameter { 団体 = dn, args = new[] { id.ToString() } });

            Form f = Application.OpenForms.Cast<Form>().Last();
            uc心血管リスク層別化 uc = f.Controls.OfType<uc心血管リスク層別化>().Single();
            Assert.Equal("個人詳細 - 健診 花子", f.Text);
            Assert.Equal("高リスク", Ui.Field<Label>(uc, "label層別化").Text);
            Assert.Equal("130/80", Ui.Field<Label>(uc, "label血圧降圧目標値1").Text);
            // 2021 has 収縮期 120 + 2·5 = 130 and 拡張期 78 + 2·2 = 82, hence 130/82. Because 130 ≥ 130,
            // the over-target flag was stored as 1.
            Assert.Equal("130/82", Ui.Field<Label>(uc, "label血圧降圧目標値2").Text);
            Assert.Equal("降圧目標値オーバー", Ui.Field<Label>(uc, "label血圧降圧目標値3").Text);
            // The highlight colour (RGB 255, 204, 153) marks the class-3 and layer-3 cells. The
            // class-2 cell must not have it.
            Color mark = Color.FromArgb(255, 204, 153);
            Assert.Equal(mark, Ui.Field<Label>(uc, "label脳血管リスク_血圧3").BackColor);
            Assert.Equal(mark, Ui.Field<Label>(uc, "label脳血管リスク_層別3").BackColor);
            Assert.NotEqual(mark, Ui.Field<Label>(uc, "label脳血管リスク_血圧2").BackColor);
            Assert.True(Ui.Field<Label>(uc, "label脳血管リスク_表9").Font.Bold);      // layer 3 × class 3
            Assert.False(Ui.Field<Label>(uc, "label脳血管リスク_表8").Font.Bold);
        }
    }
}
