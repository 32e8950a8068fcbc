/*
 * Lets the user pick one column of a group's shared view from a drop-down list, and reports each
 * change through onChange with the chosen column info, or null when nothing is selected. doShow
 * binds the list to the column infos and then selects the requested column by name.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Norrevo.Multimarker.mm50Colums;

namespace mm70toolbox項目条件
{
	/// <summary>
	/// データ項目（団体の共通ビューの列）を選ぶ
	/// </summary>
	public partial class uc選択列名 : UserControl
	{
		public class mmEventArgsColumn : EventArgs
		{
			public mm50列情報 列情報;

			public mmEventArgsColumn(mm50列情報 ci)
			{
				列情報 = ci;
			}
		}

		public delegate void onChangeHandler(object sender, mmEventArgsColumn e);

		/// <summary>選んだ列が変わった</summary>
		public event onChangeHandler onChange;

		public uc選択列名()
		{
			InitializeComponent();
		}

		/// <summary>団体の列を並べ、列名を選ぶ</summary>
		public void doShow(mm50simple.mm団体 dn, string 列名)
		{
			var L = new mm50列情報管理_共通ビュー(dn);
			combo列名.DisplayMember = "列名";
			combo列名.DataSource = L.di列情報.Values.ToList();
			// Binding the DataSource can already select the first item and raise onChange before
			// this line selects the requested column.
			mmSelectedColumn = L.mmGet列情報(列名);
		}

		/// <summary>選んだ列（null は選んでいない）</summary>
		public mm50列情報 mmSelectedColumn
		{
			get
			{
				return combo列名.SelectedItem as mm50列情報;
			}
			set
			{
				if (value == null)
				{
					combo列名.SelectedIndex = -1;
					return;
				}
				// Matched by name because value may be another instance; when nothing matches, the
				// selection is cleared.
				var ci = combo列名.Items.Cast<mm50列情報>().FirstOrDefault(x => x.列名 == value.列名);
				combo列名.SelectedItem = ci;
			}
		}

		private void combo列名_SelectedIndexChanged(object sender, EventArgs e)
		{
			onChange?.Invoke(this, new mmEventArgsColumn(mmSelectedColumn));
		}
	}
}
