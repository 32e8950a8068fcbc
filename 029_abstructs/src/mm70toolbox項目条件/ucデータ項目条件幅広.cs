/*
 * A WinForms user control that edits one filter condition on a data column. It shows one of four
 * stacked panels (text, number, date, or a prompt when no column is set) according to the column's
 * type. Setting mm列情報 picks the panel and passes the current group and column to that panel's
 * value pickers. doShow loads an existing condition into the combos and pickers, and get項目条件 reads
 * them back into a text, date or numeric condition, throwing ApplicationException with a
 * user-facing message on missing or invalid input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Norrevo.Multimarker.mm50Colums;

namespace mm70toolbox項目条件
{
	public partial class ucデータ項目条件幅広 : UserControl
	{
		// 入力Panel
		Dictionary<string, Panel> diPanel;

		internal mm50simple.mm団体 mmActive団体 { get; set; }
		mm50列情報 xActive列情報;

		public ucデータ項目条件幅広()
		{
			InitializeComponent();

			// The keys must match the strings xShowPanel picks, because it shows only the panel
			// whose key equals its choice.
			diPanel = new Dictionary<string, Panel>
			{
				{ "text", panelText},
				{ "number", panelNumber},
				{ "date", panelDate},
				{ "NG", panelNG},
			};

			// panelNumberの位置をそろえる
			foreach (Panel p in diPanel.Values)
			{
				if (p != panelNumber)
				{
					p.Location = panelNumber.Location;
				}
				// Every panel fills the control at the same spot, so only visibility decides which
				// panel the user sees.
				p.Dock = DockStyle.Fill;
			}

			// Each combo is bound to a list of KeyValuePair, so Key is the label shown and
			// SelectedValue yields the mmOp_e that get項目条件 casts back. This replaces the items set
			// in the designer.
			var v1 = new Dictionary<string, mm50項目条件.mmOp_e>
			{
				{ "と等しい", mm50項目条件.mmOp_e.mm等しい},
				{ "と等しくない", mm50項目条件.mmOp_e.mm等しくない},
				{ "を含む", mm50項目条件.mmOp_e.mm含む},
				{ "を含まない", mm50項目条件.mmOp_e.mm含まない},
			};

			comboText.DisplayMember = "Key";
			comboText.ValueMember = "Value";
			comboText.DataSource = v1.ToList();
			comboText.SelectedIndex = 0;

			var v2 = new Dictionary<string, mm50項目条件.mmOp_e>
			{
				{ "と等しい", mm50項目条件.mmOp_e.mm等しい},
				{ "と等しくない", mm50項目条件.mmOp_e.mm等しくない},
				{ "以上", mm50項目条件.mmOp_e.mm以上},
			};

			combo以上.DisplayMember = "Key";
			combo以上.ValueMember = "Value";
			combo以上.DataSource = v2.ToList();
			// Index 0 is "と等しい", so combo以上_SelectedIndexChanged leaves the upper-bound combo and
			// picker disabled at start.
			combo以上.SelectedIndex = 0;

			var v3 = new Dictionary<string, mm50項目条件.mmOp_e>
			{
				{ "以下", mm50項目条件.mmOp_e.mm以下},
				{ "未満", mm50項目条件.mmOp_e.mmより小さい},
			};

			combo未満.DisplayMember = "Key";
			combo未満.ValueMember = "Value";
			combo未満.DataSource = v3.ToList();
			combo未満.SelectedIndex = 0;

			// "から" maps to mm以上 and means the date range starts at picker 1, with picker 2 as an
			// optional end.
			var v4 = new Dictionary<string, mm50項目条件.mmOp_e>
			{
				{ "から", mm50項目条件.mmOp_e.mm以上},
				{ "と等しい", mm50項目条件.mmOp_e.mm等しい},
			};

			combo期間.DisplayMember = "Key";
			combo期間.ValueMember = "Value";
			combo期間.DataSource = v4.ToList();
			combo期間.SelectedIndex = 0;

		}

		private void uc項目条件幅広_Load(object sender, EventArgs e)
		{

		}

		public mm50列情報 mm列情報
		{
			get
			{
				return xActive列情報;
			}
			set
			{
				xActive列情報 = value;
				// Setting the column switches the visible panel at once, and null shows the NG
				// prompt.
				xShowPanel(xActive列情報);
			}
		}

		public void doShow(mm50simple.mm団体 dn, mm50項目条件 cond)
		{
			mmActive団体 = dn;
			// With no condition, only the pickers are cleared. The column and the visible panel
			// stay as they were.
			if (cond == null)
			{
				uc値選択1.doShow(dn, null, "");
				uc値選択2.doShow(dn, null, "");

				uc値選択テキスト.doShow(dn, null, "");
				uc値選択日付1.doShow(dn, null, "");
				uc値選択日付2.doShow(dn, null, "");
				return;
			}

			mm列情報 = mmColumnsUtils.mmGet列情報(dn, cond.ColumnName);
			if (mm列情報.isText())
			{
				comboText.SelectedValue = cond.Op;
				uc値選択テキスト.doShow(dn, mm列情報, cond.v1);
			}
			else if (mm列情報.isDate())
			{
				// Any date operator other than equality is shown as "から". An mm以下 condition stores
				// its single bound in v1, so that value moves to the end picker and the start is
				// left blank.
				combo期間.SelectedValue = (cond.Op == mm50項目条件.mmOp_e.mm等しい) ? mm50項目条件.mmOp_e.mm等しい : mm50項目条件.mmOp_e.mm以上;
				object d1 = cond.v1;
				object d2 = cond.v2;
				if (cond.Op == mm50項目条件.mmOp_e.mm以下)
				{
					d1 = null;
					d2 = cond.v1;
				}
				uc値選択日付1.doShow(dn, mm列情報, d1);
				uc値選択日付2.doShow(dn, mm列情報, d2);
			}
			else
			{
				object v1 = cond.v1;
				object v2 = cond.v2;

				// Two-sided operators are split back into two combos: mm範囲 becomes 以上 with 以下, and
				// mm以上未満 becomes 以上 with 未満. A one-sided upper bound is moved into the second
				// picker.
				switch(cond.Op)
				{
					case mm50項目条件.mmOp_e.mm範囲:
						combo以上.SelectedValue = mm50項目条件.mmOp_e.mm以上;
						combo未満.SelectedValue = mm50項目条件.mmOp_e.mm以下;
						break;
					case mm50項目条件.mmOp_e.mm以上未満:
						combo以上.SelectedValue = mm50項目条件.mmOp_e.mm以上;
						combo未満.SelectedValue = mm50項目条件.mmOp_e.mmより小さい;
						break;
					case mm50項目条件.mmOp_e.mmより小さい:
					case mm50項目条件.mmOp_e.mm以下:
						combo以上.SelectedValue = mm50項目条件.mmOp_e.mm以上;
						combo未満.SelectedValue = cond.Op;
						v1 = null;
						v2 = cond.v1;
						break;
					default:
						combo以上.SelectedValue = cond.Op;
						break;
				}

				uc値選択1.doShow(dn, mm列情報, v1);
				uc値選択2.doShow(dn, mm列情報, v2);
			}
		}

		void xShowPanel(mm50列情報 ci)
		{
			string t = "NG";
			if (ci != null)
			{
				if (ci.isText())
				{
					t = "text";
				}
				else if (ci.isDate())
				{
					t = "date";
				}
				else
				{
					t = "number";
				}
			}

			foreach (string s in diPanel.Keys)
			{
				diPanel[s].Visible = (s == t);
				if (s == t)
				{
					// Only the pickers on the panel being shown receive the current group and
					// column.
					foreach (uc値選択 u in diPanel[s].Controls.Cast<Control>().Where(x => x is uc値選択))
					{
						u.mmActive団体 = mmActive団体;
						u.mmActive列情報 = ci;
					}
				}
			}

		}

		public mm50項目条件 get項目条件()
		{
			var ci = mm列情報;
			if (ci == null)
			{
				throw new ApplicationException("データ項目を選んでください");
			}
			if (ci.isText())
			{
				// Text conditions need a non-blank trimmed value and keep the operator chosen in
				// comboText.
				var t = uc値選択テキスト.Text.Trim();
				if (t == "")
				{
					throw new ApplicationException("値を入力してください");
				}

				var r = new mm50項目条件_文字列(ci.列名, (mm50項目条件.mmOp_e)comboText.SelectedValue, t);
				return r;
			}
			else if (ci.isDate())
			{
				object[] vs = new object[2];
				var ss = new string[] { uc値選択日付1.Text, uc値選択日付2.Text };
				for (int i = 0; i < ss.Length; i++)
				{
					if (ss[i] != "")
					{
						DateTime wd;
						// Dates must match "yyyy/M/d" exactly. An empty picker is skipped and its
						// slot stays null.
						if (DateTime.TryParseExact(ss[i], "yyyy/M/d", null, System.Globalization.DateTimeStyles.AssumeLocal, out wd) == false)
						{
							throw new ApplicationException(string.Format("{0}は日付ではありません。日付を指定してください。", ss[i]));
						}
						vs[i] = wd;
					}
				}
				if (vs[0] == null && vs[1] == null)
				{
					throw new ApplicationException("値を入力してください");
				}

				var r = new mm50項目条件_日付();
				r.ColumnName = ci.列名;
				var op = (mm50項目条件.mmOp_e)combo期間.SelectedValue;
				switch(op)
				{
					case mm50項目条件.mmOp_e.mm等しい:
						if (vs[0] == null)
						{
							throw new ApplicationException("値を入力してください");
						}
						r.Op = op;
						r.v1 = vs[0];
						break;
					// With both dates set, the result is mm範囲. With only the start set, it is
					// mm以上. With only the end set, it is mm以下 with the end in v1, which is the
					// case doShow reverses.
					case mm50項目条件.mmOp_e.mm以上:
						if (vs[0] != null && vs[1] != null)
						{
							r.Op = mm50項目条件.mmOp_e.mm範囲;
							r.v1 = vs[0];
							r.v2 = vs[1];
						}
						else if (vs[0] != null)
						{
							r.Op = mm50項目条件.mmOp_e.mm以上;
							r.v1 = vs[0];
						}
						else
						{
							r.Op = mm50項目条件.mmOp_e.mm以下;
							r.v1 = vs[1];
						}
						break;
					default:
						throw new ApplicationException("使用できない演算子が指定されました：" + op.ToString());
				}

				return r;
			}
			else
			{
				var ss = new string[] { uc値選択1.Text, uc値選択2.Text };
				for(int i = 0; i < 2; i++)
				{
					if (ss[i] != "")
					{
						decimal d;
						// Input is parsed with the invariant culture and Float style, then
						// rewritten as a plain decimal string. For example, "1e3" becomes "1000".
						if (decimal.TryParse(ss[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) == false)
						{
							throw new ApplicationException("数値を指定してください");
						}
						ss[i] = d.ToString();
					}
				}
				var v1 = ss[0];
				var v2 = ss[1];
				if (v1 == "" && v2 == "")
				{
					throw new ApplicationException("値を入力してください");
				}

				mm50項目条件.mmOp_e uo = (mm50項目条件.mmOp_e)combo以上.SelectedValue;
				mm50項目条件.mmOp_e uu = (mm50項目条件.mmOp_e)combo未満.SelectedValue;

				var r = new mm50項目条件_数値();
				r.ColumnName = ci.列名;


				switch(uo)
				{
					case mm50項目条件.mmOp_e.mm等しい:
					case mm50項目条件.mmOp_e.mm等しくない:
						if (v1 == "")
						{
							throw new ApplicationException("値を入力してください");
						}
						r.Op = uo;
						r.v1 = v1;
						break;
					case mm50項目条件.mmOp_e.mm以上:
						if (v1 != "" && v2 != "")
						{
							// For example, 10 以上 and 20 未満 gives mm以上未満 with v1=10 and v2=20. Only
							// 20 未満 falls through to the else branch and gives mmより小さい with v1=20.
							r.Op = (uu == mm50項目条件.mmOp_e.mm以下) ? mm50項目条件.mmOp_e.mm範囲 : mm50項目条件.mmOp_e.mm以上未満;
							r.v1 = v1;
							r.v2 = v2;
						}
						else if (v1 != "")
						{
							r.Op = uo;
							r.v1 = v1;
						}
						else
						{
							r.Op = uu;
							r.v1 = v2;
						}
						break;
					default:
						throw new ApplicationException("使用できない演算子が指定されました：" + uo.ToString());
				}
				return r;

			}
		}

		private void panelNumber_Paint(object sender, PaintEventArgs e)
		{

		}

		private void combo以上_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The upper bound only applies when the lower operator is "以上". The check compares
			// display text, not the bound value.
			bool b = (combo以上.Text == "以上");
			combo未満.Enabled = b;
			uc値選択2.Enabled = b;

		}

		private void combo期間_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The end date is only editable in range mode; with "と等しい" only the first picker is
			// used.
			bool b = (combo期間.Text == "から");
			uc値選択日付2.Enabled = b;
		}
	}
}
