/*
 * Checks that doLoadPlugin loads a built DLL from the startup folder and returns its mmPlugin
 * class. A missing DLL gives an ApplicationException whose message contains the full path.
 */
using System;
using System.IO;
using System.Windows.Forms;
using mm50simple;
using Xunit;

namespace Multimarker.Tests
{
    public class StartTests
    {
        [Fact]
        public void doLoadPlugin_returns_the_plugin_class_of_a_built_dll()
        {
            mmPluginBase plugin = Norrevo.Multimarker.mm50Plugins.Util.doLoadPlugin(Path.Combine(Application.StartupPath, "mm50Sv団体管理.dll"));
            Assert.Equal("mm50Sv団体管理.mmPlugin", plugin.GetType().FullName);
        }

        [Fact]
        public void doLoadPlugin_of_a_missing_dll_says_which_file()
        {
            string path = Path.Combine(Application.StartupPath, "ない.dll");
            var ex = Assert.Throws<ApplicationException>(() => Norrevo.Multimarker.mm50Plugins.Util.doLoadPlugin(path));
            Assert.Contains(path, ex.Message);
        }
    }
}
