/*
 * Shows a person's checkup results for a given checkup's year and the two years before it, one
 * column per year, and colors cells with high judgment values. doShow runs the query and pivots
 * the result into dt2. It then gathers judgment values from the SYS_ columns, keyed by year and
 * field, binds dt2 to gr経年 and applies the colors.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using mm50simple;
using static mm50simple.実行環境;

namespace mm50toolbox
{
    public partial class uc個人経年表３年分 : UserControl
    {
        public uc個人経年表３年分()
        {
            InitializeComponent();
        }
        private void uc個人経年表３年分_Load(object sender, EventArgs e)
        {
            // While grTemp stays hidden, doShow does not bind the raw query result to it.
            this.grTemp.Visible = false;
           
            this.gr経年.RowHeadersVisible = false;
            this.gr経年.Dock = DockStyle.Fill;
        }
       
        /// <summary>
        /// 健診ID表示
        /// </summary>
        public void doShow(mm団体 dn, int yy, int mmID)
        {
            // Each shown value has a matching SYS_ judgment column that is not displayed. A '薬 '
            // prefix is added when the related 服薬 flag is 1, and isnull turns a missing value into
            // an empty string so the prefix still appears. SYS_階層化 maps step 1 to 7, 2 to 4 and
            // anything else to 1, so only the first two can be colored.
            string sql = @"
                select 
                    年度, 
                    [階層化_結果] as [階層化],
                    case [階層化_ステップ４] when 1 then 7 when 2 then 4 else 1 end as [SYS_階層化],
--                    [保健指導_実施時点コード_テキスト] as [保健指導],
                    [体重],
                    [ＢＭＩ],
                    [危険因子_ＢＭＩ判定] as [SYS_ＢＭＩ],
                    [腹囲],
                    [危険因子_腹囲判定] as [SYS_腹囲] ,

                    isnull(case when 服薬３_脂質 = 1 then '薬 ' end, '') + isnull(cast(中性脂肪 as varchar), '') as [中性脂肪],
                    [危険因子_中性脂肪判定] as [SYS_中性脂肪] ,
                    isnull(case when 服薬３_脂質 = 1 then '薬 ' end, '') + isnull(cast(ＨＤＬコレステロール as varchar), '') as [ＨＤＬコレステロール],
                    [危険因子_ＨＤＬコレステロール判定] as [SYS_ＨＤＬコレステロール] ,
                    [ＡＳＴ],
                    [危険因子_ＡＳＴ判定] as [SYS_ＡＳＴ],
                    [ＡＬＴ],
                    [危険因子_ＡＬＴ判定] as [SYS_ＡＬＴ],
                    [γ－ＧＴ],
                    [危険因子_γ－ＧＴ判定] as [SYS_γ－ＧＴ],

                    血圧_分類 [血圧分類],
                    [危険因子_血圧分類判定] as [SYS_血圧分類] ,
                    isnull(case when 服薬１_血圧 = 1 then '薬 ' end, '') + isnull(cast(収縮期血圧 as varchar), '') as [収縮期血圧],
                    [危険因子_収縮期血圧判定] as [SYS_収縮期血圧] ,
                    isnull(case when 服薬１_血圧 = 1 then '薬 ' end, '') + isnull(cast(拡張期血圧 as varchar), '') as [拡張期血圧],
                    [危険因子_拡張期血圧判定] as [SYS_拡張期血圧] ,
                    血清尿酸 [尿酸],
                    [危険因子_尿酸判定] as [SYS_尿酸] ,

                    [血糖食後空腹区分] as [採血時間],
                    isnull(case when 服薬２_血糖 = 1 then '薬 ' end, '') + isnull(cast([空腹時血糖] as varchar), '') as [空腹時血糖],
                    [危険因子_血糖判定] as [SYS_空腹時血糖] ,
                    isnull(case when 服薬２_血糖 = 1 then '薬 ' end, '') + isnull(cast([随時血糖] as varchar), '') as [随時血糖],
                    [危険因子_血糖判定] as [SYS_随時血糖] ,
                    isnull(case when 服薬２_血糖 = 1 then '薬 ' end, '') + isnull(cast(ＨｂＡ１ｃ_ＮＧＳＰ as varchar), '') as [ＨｂＡ１ｃ_ＮＧＳＰ],
                    [危険因子_ＨｂＡ１ｃ判定] as [SYS_ＨｂＡ１ｃ_ＮＧＳＰ] ,

                    isnull(case when 服薬３_脂質 = 1 then '薬 ' end, '') + isnull(cast(ＬＤＬコレステロール as varchar), '') as [ＬＤＬコレステロール],
                    [危険因子_ＬＤＬコレステロール判定] as [SYS_ＬＤＬコレステロール] ,
                    isnull(case when 服薬３_脂質 = 1 then '薬 ' end, '') + isnull(cast([ｎｏｎ－ＨＤＬコレステロール] as varchar), '') as [ｎｏｎ－ＨＤＬコレステロール],
                    [危険因子_ｎｏｎ－ＨＤＬコレステロール判定] as [SYS_ｎｏｎ－ＨＤＬコレステロール] ,


                    [腎機能_ｅＧＦＲ] as [ｅＧＦＲ],
                    [危険因子_ｅＧＦＲ判定] as [SYS_ｅＧＦＲ] ,
                    [尿糖_テキスト] as [尿糖],
                    [危険因子_尿糖判定] as [SYS_尿糖] ,
                    [尿蛋白_テキスト] as [尿蛋白],
                    [危険因子_尿蛋白判定] as [SYS_尿蛋白] ,
                    [尿潜血_テキスト] as [尿潜血],
                    [危険因子_尿潜血判定] as [SYS_尿潜血] ,

                    case [心電図所見の有無] when 1 then '○' when 2 then '―' end as [心電図所見],
                    case [喫煙] when 1 then '○' when 2 then '―' end [喫煙],

                    [ヘマトクリット値] as [ヘマトクリット],
                    [危険因子_ヘマトクリット判定] as [SYS_ヘマトクリット],
                    [血色素量] as [血色素],
                    [危険因子_血色素判定] as [SYS_血色素],

                    NULL [SYS_DUMMY]
                from
                    %table_共通%
                where
                    年度 between (select 年度 - 2 from %table_健診% where [健診_健診データ番号] = {id}) and (select 年度 from %table_健診% where [健診_健診データ番号] = {id})
                and 
                    [健診回数] = 1
                and
                    (%sql_個人識別%)
                order by [年度]
            ";

            // {id} appears twice in the template, and Replace fills both; the year of that checkup
            // and that year minus 2 bound the range.
            sql = sql.Replace("%table_共通%", dn.Tables.sql共通);
            sql = sql.Replace("%table_健診%", dn.Tables.sql健診データ);
            sql = sql.Replace("{id}", mmID.ToString());

            string sql_個人識別 = mm個人識別.sqlWhere個人識別(dn, mmID);

            // The inserted where clause sits inside parentheses, so any OR it contains stays
            // grouped apart from the other conditions.
            sql = sql.Replace("%sql_個人識別%", sql_個人識別);

            DataTable dt = mm40Database.doSqlQuery(sql);
            
            if( this.grTemp.Visible)
            {
                this.grTemp.DataSource = dt;
            }


            DataTable dt2 = new DataTable();

            // Same pivot as the displayed table: '*' holds field names, then one column per year
            // in query order. The year values in column 0 of dt become the headers, and SYS_
            // columns are left out of the rows.
            dt2.Columns.Add("*", typeof(string));

            foreach(DataRow dr in dt.Rows)
            {
                dt2.Columns.Add(dr[0].ToString(), typeof(string));
            }


            for(int i = 1; i < dt.Columns.Count; i++)
            {
                if (dt.Columns[i].ColumnName.IndexOf("SYS_") == -1)
                {
                    DataRow drx = dt2.NewRow();
                    drx[0] = dt.Columns[i].ColumnName;
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        drx[j + 1] = dt.Rows[j].ItemArray[i];
                    }
                    dt2.Rows.Add(drx);
                }

            }

            // 判定値による色付け

            Dictionary<string, int> hsh判定値 = new Dictionary<string, int>();
            // Keys take the form year + '_' + field; for example, a SYS_腹囲 of 5 in year Y stores
            // Y_腹囲 → 5. Values that do not parse as int, including null (read as an empty string),
            // are skipped, and only values of 4 or more are kept.
            foreach (DataRow dr in dt.Rows)
            {
                string nendo = dr.ItemArray[0].ToString();

                foreach (string item in lst判定付データ値.Keys)
                {
                    if (dt.Columns.Contains("SYS_" + item))
                    {
                        int i判定値 = 0;
                        if( int.TryParse(dr["SYS_" + item].ToString(), out i判定値) == true )
                        {
                          if(  i判定値 >= 4)
                            hsh判定値[nendo + "_" + item] = i判定値;
                        }
                    }
                }

            }

            // ハイライトカラー

            this.gr経年.SuspendLayout();
            // Removes the columns left from an earlier call; turning autosizing off lets the fixed
            // widths hold (90 for labels, 64 for years).
            this.gr経年.Columns.Clear();
            this.gr経年.DataSource = dt2;
            this.gr経年.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            foreach (DataGridViewColumn clm in this.gr経年.Columns)
            {
                clm.SortMode = DataGridViewColumnSortMode.NotSortable;
                clm.Width = clm.Index == 0 ? 90 : 64;
            }
            // Grid column names equal dt2's year strings, so a cell is colored when its year and
            // its row label form a stored key.
            for(int i = 1; i < this.gr経年.Columns.Count; i++)
            {
                string nendo = this.gr経年.Columns[i].Name;

                foreach(DataGridViewRow drx in this.gr経年.Rows)
                {
                    string item = drx.Cells[0].Value.ToString();

                    if (hsh判定値.ContainsKey(nendo + "_" + item))
                    {
                        drx.Cells[i].Style.BackColor = 色設定.mm40判定値色(hsh判定値[nendo + "_" + item]);
                    }
                }


            }
            this.gr経年.ResumeLayout();
        }

        /// <summary>
        /// Only the keys are read here; listed fields with no SYS_ column in the query, such as
        /// 保健指導, 喫煙 and 心電図所見, are never colored.
        /// </summary>
        private Dictionary<string, string> lst判定付データ値 = new Dictionary<string, string>()
            { { "階層化", "t" } ,  
              { "保健指導", "t" },
              { "血圧分類", "t" },
              { "収縮期血圧", "#" },
              { "拡張期血圧", "#" },
              { "ＨｂＡ１ｃ_ＮＧＳＰ", "#" },
              { "空腹時血糖", "#" },
              { "随時血糖", "#" },
              { "ＬＤＬコレステロール", "#" },
              { "ＨＤＬコレステロール", "#" },
              { "中性脂肪", "#" },
              { "尿酸", "#" },
              { "尿蛋白", "t" },
              { "尿潜血", "t" },
              { "尿糖", "t" },
              { "ｅＧＦＲ", "#" },
              { "腹囲", "#" },
              { "ＢＭＩ", "#" },
              { "ＡＳＴ", "#" },
              { "ＡＬＴ", "#" },
              { "γ－ＧＴ", "#" },
              { "血色素", "#" },
              { "喫煙", "t" },
              { "心電図所見", "t" },
              { "ヘマトクリット", "#" }
            };
    }
}
