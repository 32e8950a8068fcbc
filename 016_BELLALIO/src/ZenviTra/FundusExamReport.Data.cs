/*
 * Drives a fundus exam result notice whose table shows five checkups per person. ReportStart
 * clears the lookup tables and reads the age and key settings, then runs 初期設定, 部品名設定 and 部品初期設定,
 * and loads the print rows. 部品名設定 reads mAgeSetting and 危険因子判定項目, so it must come after
 * GetAgeSetting and after 危険因子判定項目 is assigned. FetchData sets xSex and builds each person's
 * history. The helpers clear old cells, print configured extra items with judgment colors, and
 * mark values taken under medication with 治.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.SectionReportModel;
using mm50ReportBase;
using cls追加健診項目 = mm50ReportBase.mmPlugin帳票Base.cls追加健診項目;

namespace ZenviTra
{
    public partial class FundusExamReport
    {
        /// <summary>
        /// Must be assigned before the report runs, because FetchData and 部品名設定 read its settings.
        /// </summary>
        internal mmPlugin帳票 mmActivePlugin;

        /// <summary>
        /// Group ID. It is passed to every cls経年データ built in FetchData.
        /// </summary>
        private string gID = "";
        private string p_印刷対象 = "";
        private string p_検索条件 = "";
        private string p_検索結果並び順 = "";
        private string p_検索対象 = "";
        private string p_出力開始行 = "";
        private string p_出力終了行 = "";

        /// <summary>印刷する健診（1行が1ページ）</summary>
        private DataTable p_印刷データ;
        private int p_行;
        /// <summary>印刷中の健診</summary>
        private DataRow ds;
        /// <summary>
        /// Printable sex text derived from the row in FetchData.
        /// </summary>
        private string xSex = "";
        /// <summary>1:年度末年齢、2:健診日年齢</summary>
        private int mAgeSetting = 1;
        /// <summary>
        /// Cleared at ReportStart, filled by GetKeySetting, and passed to each cls経年データ.
        /// </summary>
        private List<string> mKeySetting = new List<string>();
        private cls一覧設定HDR 設定情報;
        private cls危険因子判別 危険因子判定項目;
        private cls経年データ 経年データ;

        private ArrayList 表示データ = new ArrayList();
        private Hashtable 閾値1 = new Hashtable();
        private Hashtable 閾値以下1 = new Hashtable();
        private Hashtable 閾値2 = new Hashtable();
        private Hashtable 閾値以下2 = new Hashtable();

        /// <summary>
        /// Ordered control prefixes built by 部品名設定. reset walks it to clear suffixes 0 to 4.
        /// </summary>
        private ArrayList 部品名 = new ArrayList();
        /// <summary>
        /// Three prefixes, so at most the first three configured extra items print.
        /// </summary>
        private ArrayList 追加印字部品名 = new ArrayList { "Fld_CU_追加1_", "Fld_CU_追加2_", "Fld_CU_追加3_" };
        private ArrayList 眼底検査印字部品名 = new ArrayList { "Fld_CU_眼底検査_" };
        /// <summary>部品名 → 帳票のデータの列名</summary>
        private Hashtable 部品名2列名 = new Hashtable();
        /// <summary>部品名 → 治療中かどうかを見る服薬の列名</summary>
        private Hashtable 部品名2治療中必須 = new Hashtable();
        /// <summary>部品名 → 判定値の列名（判定値で色をつける）</summary>
        private Hashtable 部品名2色表示必須 = new Hashtable();

        public FundusExamReport()
        {
            InitializeComponent();
        }

        public string 印刷対象 { set { p_印刷対象 = value; } }
        public string 検索条件 { set { p_検索条件 = value; } }
        public string 検索結果並び順 { set { p_検索結果並び順 = value; } }
        public string 検索対象 { set { p_検索対象 = value; } }
        public string 団体ID { get { return gID; } set { gID = value; } }
        public string 出力開始行 { set { p_出力開始行 = value; } }
        public string 出力終了行 { set { p_出力終了行 = value; } }
        public string 帳票名称 { get { return "眼底検査結果通知書"; } }

        private void FundusExamReport_ReportStart(object sender, EventArgs e)
        {
            // Clearing lets the same instance run again without the list entries piling up from an
            // earlier run.
            表示データ.Clear();
            閾値1.Clear();
            閾値以下1.Clear();
            閾値2.Clear();
            閾値以下2.Clear();
            mKeySetting.Clear();
            GetAgeSetting();
            GetKeySetting();
            初期設定();
            部品名設定();
            部品初期設定();
            p_印刷データ = mmReportLib.get印刷対象データ(p_検索対象, p_検索条件, p_検索結果並び順, p_印刷対象, p_出力開始行, p_出力終了行);
            p_行 = 0;
        }

        private void FundusExamReport_FetchData(object sender, FetchEventArgs eArgs)
        {
            if (p_行 >= p_印刷データ.Rows.Count)
            {
                eArgs.EOF = true;
                return;
            }
            ds = p_印刷データ.Rows[p_行];
            p_行++;
            // "1" becomes 男 and "2" becomes 女. Any other code, empty included, leaves blank.
            switch (mmReportLib.sqlCstr(ds["個人_性別"]))
            {
                case "1": xSex = "男"; break;
                case "2": xSex = "女"; break;
                default: xSex = ""; break;
            }
            // The history count 5 matches the cell suffixes 0 to 4 cleared in reset.
            経年データ = new cls経年データ(gID, p_検索対象, ds, 5, mmActivePlugin.並び順形式, mKeySetting);
            eArgs.EOF = false;
        }

        /// <summary>経年の表の部品と、その列・服薬・判定値の列</summary>
        private void 部品名設定()
        {
            // Clearing first means a rerun adds each prefix only once.
            部品名.Clear();
            部品名2列名.Clear();
            部品名2治療中必須.Clear();
            部品名2色表示必須.Clear();
            x部品("Fld_CU_CheckUpDate_", "実施年月日", null);
            x部品("Fld_CU_Age_", mAgeSetting == 2 ? "個人_健診日年齢" : "個人_年度末年齢", null);
            x部品("Fld_CU_BMI_", "ＢＭＩ", null);
            x部品("Fld_CU_Waist_", "腹囲", null);
            x部品("Fld_CU_SysBP_", "収縮期血圧", "服薬１_血圧");
            x部品("Fld_CU_DiaBP_", "拡張期血圧", "服薬１_血圧");
            x部品("Fld_CU_TG_", "中性脂肪", "服薬３_脂質");
            x部品("Fld_CU_HDL_", "ＨＤＬコレステロール", "服薬３_脂質");
            x部品("Fld_CU_LDL_", "ＬＤＬコレステロール", "服薬３_脂質");
            x部品("Fld_CU_GOT_", "ＡＳＴ", null);
            x部品("Fld_CU_GPT_", "ＡＬＴ", null);
            x部品("Fld_CU_GTP_", "γ－ＧＴ", null);
            // This prefix names Label controls, which reset clears by text only.
            x部品("lbl_採血時間_", "血糖食後空腹区分", null);
            x部品("Fld_CU_BldSugar_", "空腹時血糖", "服薬２_血糖");
            x部品("Fld_CU_HbA1c_", mmActivePlugin.HbA1c経年印字形式 == mmPlugin帳票Base.HbA1c経年印字形式_e.NGSPのみ ? "ＨｂＡ１ｃ_ＮＧＳＰ" : "ＨｂＡ１ｃ", "服薬２_血糖");
            // Urine rows print the text column but look up the judgment under the base item name
            // given as the fourth argument.
            x部品("Fld_CU_UrinSugar_", "尿糖_テキスト", null, "尿糖");
            x部品("Fld_CU_UrinProt_", "尿蛋白_テキスト", null, "尿蛋白");
            x部品("Fld_CU_尿潜血_", "尿潜血_テキスト", null, "尿潜血");
            x部品("Fld_CU_UrinAcid_", "血清尿酸", null);
            x部品("Fld_CU_Crenia_", "血清クレアチニン", null);
            x部品("Fld_CU_EyeJudge_", "眼底検査_シェイエ分類Ｈ", null);
            x部品("Fld_CU_血圧服薬_", "服薬１_血圧", null);
            x部品("Fld_CU_血糖服薬_", "服薬２_血糖", null);
            x部品("Fld_CU_脂質服薬_", "服薬３_脂質", null);
            x部品("Fld_CU_喫煙歴_", "喫煙", null);
            // メタボ and 階層化 get no data column. Their only entry is a place in 部品名 for clearing.
            x部品("Fld_CU_メタボ_", "", null);
            x部品("Fld_CU_階層化_", "", null);
            // Because メタボ has an empty column name, x部品 skipped its judgment lookup. It is added
            // here under メタボ_判定結果.
            if (危険因子判定項目.危険因子項目判定("メタボ_判定結果"))
            {
                部品名2色表示必須["Fld_CU_メタボ_"] = 危険因子判定項目.危険因子判定列名("メタボ_判定結果");
            }
        }

        /// <summary>
        /// Registers one prefix. 判定の項目 defaults to 列名. An empty 列名 adds no column mapping, and a
        /// null 服薬 adds no treatment check. A judgment column is recorded only when 危険因子判定項目
        /// accepts the item, as with 収縮期血圧 paired with 服薬１_血圧.
        /// </summary>
        private void x部品(string name, string 列名, string 服薬, string 判定の項目 = null)
        {
            判定の項目 = 判定の項目 ?? 列名;
            部品名.Add(name);
            if (列名 != "")
            {
                部品名2列名[name] = 列名;
            }
            if (服薬 != null)
            {
                部品名2治療中必須[name] = 服薬;
            }
            if (判定の項目 != "" && 危険因子判定項目.危険因子項目判定(判定の項目))
            {
                部品名2色表示必須[name] = 危険因子判定項目.危険因子判定列名(判定の項目);
            }
        }

        /// <summary>前の人の印字を消す</summary>
        private void reset()
        {
            // Covers suffixes 0 to 4 for every registered, extra and fundus prefix. Each control
            // is type-checked because some prefixes are labels.
            for (int i = 0; i <= 4; i++)
            {
                foreach (string name in 部品名)
                {
                    ARControl c = detail.Controls[name + i.ToString()];
                    if (c is TextBox)
                    {
                        x消す((TextBox)c);
                    }
                    else if (c is Label)
                    {
                        ((Label)c).Text = "";
                    }
                }
                foreach (string name in 追加印字部品名)
                {
                    x消す((TextBox)detail.Controls[name + i.ToString()]);
                }
                foreach (string name in 眼底検査印字部品名)
                {
                    x消す((TextBox)detail.Controls[name + i.ToString()]);
                }
            }
        }

        /// <summary>
        /// Resets text, colors, alignment and style, so colors or marks from the previous person
        /// don't carry over.
        /// </summary>
        private void x消す(TextBox fld)
        {
            fld.Text = "";
            fld.BackColor = Color.Transparent;
            fld.ForeColor = Color.Black;
            fld.Alignment = GrapeCity.ActiveReports.Document.Section.TextAlignment.Left;
            fld.Style = "";
        }

        /// <summary>項目設定表示で追加した項目を、表の下の行に印字する</summary>
        private void 追加印字データ表示()
        {
            for (int k = 0; k < 追加印字部品名.Count; k++)
            {
                string name = 追加印字部品名[k].ToString();
                Label 見出し = (Label)detail.Controls["lbl見出し_" + name];
                見出し.Text = "";
                // Items past the configured count leave their heading and cells blank.
                if (k >= 経年データ.追加印字項目.Count)
                {
                    continue;
                }
                cls追加健診項目 item = 経年データ.追加印字項目[k];
                見出し.Text = item.データ項目;
                for (int i = 0; i < 経年データ.mc_健診日.Count; i++)
                {
                    Hashtable oneYear = 経年データ.mdic_判定値取得[経年データ.mc_健診日[i]];
                    // Checkups fill from the right: index 0 goes to cell 4.
                    TextBox fld = (TextBox)detail.Controls[name + (4 - i).ToString()];
                    // A missing value prints blank. A present value gets a leading space.
                    fld.Text = oneYear.ContainsKey(item.データ項目) ? " " + oneYear[item.データ項目].ToString() : "";
                    // Coloring applies only to items the risk-factor checker judges.
                    if (危険因子判定項目.危険因子項目判定(item.データ項目))
                    {
                        表示色設定(oneYear, 危険因子判定項目.危険因子判定列名(item.データ項目), fld);
                    }
                }
            }
        }

        /// <summary>服薬中の検査値に印をつける</summary>
        private void 治療中設定(Hashtable pOneYear, string pField, TextBox fld)
        {
            // pField must be a prefix registered with a medication column, because a missing entry
            // yields null and ToString would throw.
            string 服薬 = 部品名2治療中必須[pField].ToString();
            // 治 is added only when the medication flag is "1" and the cell isn't blank. For
            // example, 135 with 服薬１_血圧 = "1" becomes 治135.
            if (pOneYear.ContainsKey(服薬) && pOneYear[服薬].ToString() == "1" && fld.Text.Trim() != "")
            {
                fld.Text = "治" + fld.Text;
            }
        }
    }
}
