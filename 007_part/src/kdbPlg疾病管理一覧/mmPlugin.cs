/*
 * Plugin entry point for the per-person view. doShow stores the group, the checkup year, the
 * chosen insurer and the two launch arguments, then creates FormMain and keeps it in xFormMain.
 * When the host passes a parent form, the window is shown owned by that form. Otherwise it is only
 * created, and the caller is left to run xFormMain.
 */
using System;
using System.Windows.Forms;
using kdbsimple;

namespace kdbPlg疾病管理一覧
{
    //インターフェース
    public class mmPlugin : mm50simple.mmPluginBase
    {
        //内部情報（ゲッター）
        public int Status { get { return this.xStatus; } }
        public string Version { get { return Norrevo.Multimarker.Utils.mm50DllUtils.myAppVersion(); } }

        public override void doInit()
        {
        }

        /// <summary>
        /// args[0]：起動元（"Multimarker" なら args[1] は健診データ番号、"KDB" なら ReportsAggregated のサロゲートキー）
        /// </summary>
        public override void doShow(mm50simple.mmPluginParameter pa)
        {
            //団体を取得する
            this.xActive団体 = pa.団体;
            this.x健診年度 = pa.健診年度;

            //保険者の取得
            kdb保険者 r = (kdb保険者)pa.obj;
            this.xkdbActive保険者番号 = r.保険者番号;
            this.xkdbActive保険者名 = r.保険者名;

            //対象者
            this.xSoftware = pa.args[0];
            this.xSurrogateKey = pa.args[1];

            //メインウィンドウ（親フォームがなければ呼び出し側が Application.Run する）
            FormMain pu = new FormMain();
            pu.mmActivePlugin = this;
            // Kept in a public field so a caller with no parent form can still reach the form and
            // run it.
            this.xFormMain = pu;
            if (pa.親フォーム != null)
            {
                pu.Show(pa.親フォーム);
            }
        }

        public string タイトル { get { return Norrevo.Multimarker.Utils.mm50DllUtils.myAppTitle(); } }
        public string 説明 { get { return Norrevo.Multimarker.Utils.mm50DllUtils.myAppDescription(); } }

        //変数
        public Form xFormMain = null;
        internal int xStatus = 0;
        internal mm50simple.mm団体 xActive団体 = null;
        internal DateTime x健診年度 = new DateTime();
        internal string xkdbActive保険者番号 = string.Empty;
        internal string xkdbActive保険者名 = string.Empty;
        internal string xSoftware = string.Empty;
        internal string xSurrogateKey = string.Empty;
    }
}
