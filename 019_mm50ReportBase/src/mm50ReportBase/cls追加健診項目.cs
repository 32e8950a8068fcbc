/*
 * Holds one extra health-check item to print on a report: the report data column to read and the
 * fixed text shown in its reference-value field.
 */
namespace mm50ReportBase {
    public abstract partial class mmPlugin帳票Base {
        /// <summary>
        /// 帳票に追加で印字する健診項目（帳票のデータの列）
        /// </summary>
        public class cls追加健診項目 {
            /// <summary>帳票のデータ（mm40_dNNN_帳票_v）の列名</summary>
            public string データ項目 { get; set; }

            /// <summary>基準値の欄に印字する文字</summary>
            public string 基準値テキスト { get; set; }

            public cls追加健診項目(string データ項目, string 基準値テキスト) {
                this.データ項目 = データ項目;
                this.基準値テキスト = 基準値テキスト;
            }
        }
    }
}
