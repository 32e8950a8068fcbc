using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;

namespace KdbCsvDataHealth.Properties
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance =
            (Settings)Synchronized(new Settings());

        public static Settings Default => defaultInstance;

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string csvFolderPath
        {
            get => (string)this["csvFolderPath"];
            set { this["csvFolderPath"] = value; }
        }
    }
}
