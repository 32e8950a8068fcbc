using kdbsimple;
using System;
using Norrevo.Multimarker.ExcelLib;
using Norrevo.Multimarker.Utils;
using System.Windows.Forms;
using mm50simple;

namespace KdbCsvDataHealth {
    /// <summary>
    /// プラグイン
    /// </summary>
    public class mmPlugin : mmPluginBase {
        /// <summary>
        /// プラグイン状態
        /// </summary>
        public int Status {
            // Returns xStatus, the plugin result, which starts at 0.
            get { return xStatus;}
        }
        /// <summary>
        /// バージョン
        /// </summary>
        public string Version {
            // Version, title and description all come from mm50DllUtils rather than being held in
            // this class.
            get { return mm50DllUtils.myAppVersion();}
        }


        /// <summary>
        /// Nothing is prepared on init, and doShow below does nothing either.
        /// </summary>
        public override void doInit() { }
		/// <summary>
		/// 表示
		/// </summary>
		/// <param name="pa">プラグイン呼び出しパラメータ情報</param>
		public override void doShow(mmPluginParameter pa) { }

        /// <summary>
        /// タイトル
        /// </summary>
        public string タイトル {
            get { return mm50DllUtils.myAppTitle() ;}
        }

        /// <summary>
        /// 説明
        /// </summary>
        public string 説明 {
            get { return mm50DllUtils.myAppDescription() ;}
        }

        /// <summary>
        /// 実行可能かどうか(true:実行可能)
        /// </summary>
        public bool Enabled {
            // The plugin always reports itself as executable.
            get { return true;}
        }
        #region プラグイン用定義
        /// <summary>
        /// プラグインの処理結果
        /// </summary>
        internal int xStatus = 0;
        /// <summary>
        /// メイン動作保険者
        /// </summary>
        internal mm50simple.mm団体 xActive団体 = null;
        /// <summary>
        /// 健診年度
        /// </summary>
        internal DateTime x健診年度 = new DateTime();
        /// <summary>
        /// KDBで使用する保険者の情報を保持
        /// </summary>
        internal kdb保険者 xkdbActive保険者 = null;
        /// <summary>
        /// KDBで使用する保険者番号
        /// </summary>
        internal string xkdbActive保険者番号 = string.Empty;
        /// <summary>
        /// KDBで使用する保険者名
        /// </summary>
        internal string xkdbActive保険者名 = string.Empty;
        #endregion
    }
}
