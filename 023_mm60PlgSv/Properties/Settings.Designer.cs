namespace mm60PlgSv連合会取り込み.Properties {

    /// <summary>ユーザーごとの設定（新規と重複の判定方法、選んだファイル）</summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        /// <summary>新規と重複の判定方法（1:個人番号、2:個人情報、それ以外:団体の個人識別キー）</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int SettingMode {
            get {
                return ((int)(this["SettingMode"]));
            }
            set {
                this["SettingMode"] = value;
            }
        }

        /// <summary>取り込むファイル（前回選んだもの）</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection SelectFiles {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["SelectFiles"]));
            }
            set {
                this["SelectFiles"] = value;
            }
        }
    }
}
