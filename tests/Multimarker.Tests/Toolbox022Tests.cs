/*
 * Checks that ucVersion shows the file version of the test assembly that calls doShow. It also
 * checks that ucHelp, with a 32-pixel icon, reports a missing help PDF in a message box, giving
 * the path built from the startup folder, ".\ヘルプ" and the title.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using mm50toolbox;
using Xunit;

namespace Multimarker.Tests
{
    public class Toolbox022Tests
    {
        [Fact]
        public void ucVersion_shows_the_calling_assemblys_file_version()
        {
            var uc = new ucVersion();
            uc.doShow();
            // The expected value is the AssemblyFileVersion attribute of this test assembly.
            var expected = ((AssemblyFileVersionAttribute)Attribute.GetCustomAttribute(typeof(Toolbox022Tests).Assembly, typeof(AssemblyFileVersionAttribute))).Version;
            Assert.Equal(expected, Ui.Field<Label>(uc, "label1").Text);
        }

        [Fact]
        public void ucHelp_looks_for_the_help_pdf_under_the_help_folder_and_says_so_when_missing()
        {
            var uc = new ucHelp { mmTitle = "存在しないヘルプ", mmIconSize = ucHelp.mmSize_e.mmSize32 };
            Assert.Equal(32, uc.Width);
            // The click handler is invoked directly, and the message box it opens is answered OK
            // and recorded.
            var ui = Ui.Run(() => Ui.Click(uc, "pictureBox2_Click"), Ui.Answer(DialogResult.OK));
            string message = Assert.Single(ui.Messages);
            Assert.StartsWith("ヘルプファイルが見つかりません。", message);
            // Path.Combine keeps ".\" as written, so the expected path contains it literally.
            string expected = Path.Combine(Application.StartupPath, @".\ヘルプ", "存在しないヘルプ.pdf");
            Assert.Contains(expected, message);
        }
    }
}
