/*
 * A combo box for typing a condition value that can also offer the column's existing values.
 * doShow sets the group, the column and the starting text; the first drop-down after that queries
 * the group's shared view and fills the list, which is then kept until the group or column is set
 * again.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Norrevo.Multimarker.mm50Colums;

namespace mm70toolbox項目条件
{
	/// <summary>
	/// 値の入力（その列に団体のデータにある値から選ぶこともできる）
	/// </summary>
	public partial class uc値選択 : UserControl
	{
		mm50simple.mm団体 xActive団体;
		mm50列情報 xActive列情報;
		/// <summary>
		/// Both setters clear this flag, so the next drop-down reloads the list.
		/// </summary>
		bool x読込済み = false;

		public uc値選択()
		{
			InitializeComponent();
		}

		public mm50simple.mm団体 mmActive団体
		{
			get { return xActive団体; }
			set { xActive団体 = value; x読込済み = false; }
		}

		public mm50列情報 mmActive列情報
		{
			get { return xActive列情報; }
			set { xActive列情報 = value; x読込済み = false; }
		}

		/// <summary>入力された値</summary>
		public override string Text
		{
			get { return combo値 == null ? "" : combo値.Text; }
			set { if (combo値 != null) combo値.Text = value; }
		}

		public void doShow(mm50simple.mm団体 dn, mm50列情報 ci, object value)
		{
			mmActive団体 = dn;
			mmActive列情報 = ci;
			combo値.Items.Clear();
			if (value is DateTime)
			{
				Text = ((DateTime)value).ToString("yyyy/M/d");
			}
			else
			{
				Text = (value == null) ? "" : value.ToString();
			}
		}

		/// <summary>開くときに、その列の値を団体のデータから読む</summary>
		private void combo値_DropDown(object sender, EventArgs e)
		{
			if (x読込済み || xActive団体 == null || xActive列情報 == null)
			{
				return;
			}
			// The typed text is saved and written back after the items are replaced, so reloading
			// the list leaves it as entered.
			string t = combo値.Text;
			// The column name has its closing brackets doubled; at most 100 sorted values are
			// offered.
			string sql = string.Format("select distinct top 100 [{0}] from [{1}] where [{0}] is not null order by [{0}]",
				xActive列情報.列名.Replace("]", "]]"), xActive団体.Tables.sql共通);
			DataTable dt = mm50simple.mm40Database.doSqlQuery(sql);
			combo値.Items.Clear();
			combo値.Items.AddRange(dt.Rows.Cast<DataRow>()
				.Select(r => r[0] is DateTime ? ((DateTime)r[0]).ToString("yyyy/M/d") : r[0].ToString())
				.Cast<object>().ToArray());
			combo値.Text = t;
			x読込済み = true;
		}
	}
}
