/*
 * Shows a year-by-year table for one health-guidance record. get保健指導経年表 queries up to three years
 * of that person's checkups, each joined to any guidance linked to it. doShow then pivots the
 * result so each year becomes a column and each field becomes a row, and binds it to
 * dataGridView1. Each call starts by clearing the columns from the previous call.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;


namespace mm50PlgHgUtils
{
    public partial class uc保健指導経年表 : UserControl
    {
        public uc保健指導経年表()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Docking at load makes the grid fill the control whatever size the host gives it.
        /// </summary>
        private void uc保健指導経年表_Load(object sender, EventArgs e)
        {
            this.dataGridView1.Dock = DockStyle.Fill;
        }


        /// <summary>
        /// An mm保健指導ID of 0 leaves an empty grid, because the columns are cleared first and no
        /// query runs.
        /// </summary>
        public void doShow(mm50simple.mm団体 dn, int mm保健指導ID)
        {
            xClear();

            if (mm保健指導ID == 0)
                return;

            DataTable dt = this.get保健指導経年表(dn,mm保健指導ID);

            DataTable dt2 = new DataTable();

            // Column 0 holds the field names, followed by one column per year. For example, three
            // years returned give four columns: '*' plus the three year values. A repeated year
            // value would make Columns.Add throw, since column names must be unique.
            dt2.Columns.Add("*", typeof(string));

            foreach (DataRow dr in dt.Rows)
            {
                dt2.Columns.Add(dr[0].ToString(), typeof(string));
            }


            // Starting at 1 skips the year column, which already serves as the headers. Columns
            // containing SYS_, such as SYS_健診ID and SYS_dummy, are not shown. Each kept column
            // becomes one row.
            for (int i = 1; i < dt.Columns.Count; i++)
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
            dataGridView1.DataSource = dt2;
            // Widths are set only after binding, because that is when the grid generates its
            // columns from dt2.
            this.dataGridView1.Columns[0].Width = 90;

            foreach( DataGridViewColumn clm in dataGridView1.Columns)
            {
                if (clm.Index > 0)
                    clm.Width = 60;

                clm.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            this.dataGridView1.RowHeadersVisible = false;

            foreach (DataGridViewRow dr in this.dataGridView1.Rows)
            {

                // Only the four change rows (体重変化, 腹囲変化 and the two blood-pressure ones) match;
                // they wrap and are resized to fit their text.
                if (dr.Cells[0].Value.ToString().Contains("変化"))
                {
                    dr.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                    dataGridView1.AutoResizeRow(dr.Index);
                }


            }
        }

        private void xClear()
        {
           dataGridView1.Columns.Clear();

        }

        /// <summary>
        /// mm is the checkup named by the guidance record, and mm2 covers the same person's
        /// checkups with 健診回数 1 or null, from two years earlier up to that year. The left join
        /// keeps years without guidance, leaving their guidance columns empty. Each change value is
        /// the final value minus the checkup value, with '+' added only when the difference is
        /// positive.
        /// </summary>
        private DataTable get保健指導経年表(mm50simple.mm団体 dn,int mm保健指導ID )
        {
string sql66 = @"
                with 
                mm健診履歴 as 
                (
                    select
                        mm2.[健診_健診データ番号],
                        mm2.[年度],
                        mm2.[体重], mm2.[腹囲], mm2.[収縮期血圧], mm2.[拡張期血圧]
                    from
                        {table_健診} mm
                    inner join 
                        {table_健診} mm2
                     on {sqlOn個人識別項目} --個人識別項目
                    where
                     mm.[健診_健診データ番号] = (select [健診ID] from {table_保健指導} where [id] = {id})	-- 保健指導ID
                    and
                     isnull(mm2.[健診回数], 1) = 1 
                    and
                     mm2.[年度] between mm.[年度] - 2 and mm.[年度]     -- ミニ経年表とあわせて3年分
                )
                select
                    mmh.年度 [年度], 
                    mmh.健診_健診データ番号 [SYS_健診ID], 
                    ho.保健指導レベル,
                    case ho.進捗状況
                        when 1 then '未実施'
                        when 2 then '支援中'
                        when 3 then '支援中'
                        when 4 then '実施済'
                        when 9 then '途中終了'
                    end [進捗状況],
                    case when ho.初回面接 is not NULL then '○' end [初回面接], 
                    case when ho.中間評価 is not NULL then '○' end [中間評価], 
                    case when ho.最終評価 is not NULL then '○' end [最終評価], 
                    ho.ポイント,
                    case when ho.[最終体重] - mmh.[体重] > 0 then '+' else '' end + cast(ho.[最終体重] - mmh.[体重] as varchar) as [体重変化],
                    case when ho.[最終腹囲] - mmh.[腹囲] > 0 then '+' else '' end + cast(ho.[最終腹囲] - mmh.[腹囲] as varchar) as [腹囲変化],
                    case when ho.[最終収縮期血圧] - mmh.[収縮期血圧] > 0 then '+' else '' end + cast(ho.[最終収縮期血圧] - mmh.[収縮期血圧] as varchar) as [収縮期血圧変化],
                    case when ho.[最終拡張期血圧] - mmh.[拡張期血圧] > 0 then '+' else '' end + cast(ho.[最終拡張期血圧] - mmh.[拡張期血圧] as varchar) as [拡張期血圧変化],
                    NULL [SYS_dummy]
                from 
                    mm健診履歴 [mmh]
                left outer join
                    {table_保健指導一覧_v} ho
                 on mmh.健診_健診データ番号 = ho.健診ID
                order by mmh.[年度]
                ";

            sql66 = sql66.Replace("{table_保健指導一覧_v}", this.sql保健指導一覧_v(dn));
            sql66 = sql66.Replace("{table_健診}", dn.Tables.sql健診データ);
            sql66 = sql66.Replace("{sqlOn個人識別項目}", mm50simple.mm個人識別.sqlOn個人識別キー(dn, "mm", "mm2"));
            sql66 = sql66.Replace("{table_保健指導}", dn.Tables保健指導.sql保健指導);
            sql66 = sql66.Replace("{id}", mm保健指導ID.ToString());

            DataTable dt = mm50simple.mm40Database.doSqlQuery(sql66);

            return dt;

        }

        /// <summary>
        /// Renames every 保健指導C in the guidance table SQL to 保健指導一覧_v; text without that name is
        /// returned unchanged.
        /// </summary>
        private string sql保健指導一覧_v(mm50simple.mm団体 dn)
        {
            string rc = dn.Tables保健指導.sql保健指導;
            rc = rc.Replace("保健指導C", "保健指導一覧_v");
            return rc;
        }

    }
}
