using System;
using System.Windows.Forms;
using mm50simple;

namespace mm70toolbox検索条件
{
    /// <summary>
    /// 検索条件を作る部品（タブに置くユーザーコントロール）の基底クラス
    /// </summary>
    public abstract class uc検索部品Base : UserControl
    {
        /// <summary>対象の団体</summary>
        public mm団体 mmActive団体 { get; set; }

        /// <summary>対象の健診年度（4 月 1 日）。年度を指定しないときは default(DateTime)</summary>
        public DateTime mm健診年度 { get; set; }

        /// <summary>一度だけの初期化</summary>
        public abstract void doInit();

        /// <summary>団体・年度と、表示する条件（null は既定）</summary>
        public abstract void doShow(mm団体 dn, DateTime 健診年度, mm50検索条件Base scn);

        /// <summary>入力された検索条件。入力が足りないときは ApplicationException</summary>
        public abstract mm50検索条件Base mmGet検索条件();
    }
}
