using System;
using System.Reflection;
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
            var label = (System.Windows.Forms.Label)typeof(ucVersion).GetField("label1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(uc);
            var expected = ((AssemblyFileVersionAttribute)Attribute.GetCustomAttribute(typeof(Toolbox022Tests).Assembly, typeof(AssemblyFileVersionAttribute))).Version;
            Assert.Equal(expected, label.Text);
        }
    }
}
