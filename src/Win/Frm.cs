/*
 * Provides the base forms of a query screen. FrmList shows a toolbar, a condition strip and a
 * result grid, and FrmQueryConditionInput builds input controls from style rows and turns their
 * values into a condition string. Both take their layout from InputControlsStyles.xml through
 * CommonProcess.InputControlsStyles, keyed by InputControlsStylesCode, so that code must be set
 * before the form loads. The dialog produces a QueryCondition of the form Name=Value;... and a
 * readable TitleCondition. FrmList.QueryOperation sends its own QueryCondition with
 * ServerQueryOperationObjectCode to AppServer.Query and copies the returned table into gridQuery1
 * by column name.
 */
namespace ZENLEREX.Win.Frm
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;
	using C1.Win.C1FlexGrid;
	using ZENLEREX.Win.UserControl;

	/// <summary>
	/// 查询列表窗体基类：工具栏、查询条件栏(TitleBar)与查询结果表格。
	/// </summary>
	public class FrmList : Form
	{
		protected ToolBar toolBarBase = new ToolBar();
		protected ImageList imageListBase = new ImageList();
		protected Panel TitleBar = new Panel();
		protected C1FlexGrid BrowseRowQueryCondition = new C1FlexGrid();
		protected C1FlexGrid gridQuery1 = new C1FlexGrid();
		public string InputControlsStylesCode { get; set; }
		public string QueryReturnTableName { get; set; }
		public string ServerQueryOperationObjectCode { get; set; }
		public string QueryCondition { get; set; }
		public DataSet QueryReturnAllInfo { get; set; }
		public bool ShowFormQuery { get; set; }

		public FrmList()
		{
			toolBarBase.ImageList = imageListBase;
			TitleBar.Dock = DockStyle.Top;
			TitleBar.Height = 48;
			BrowseRowQueryCondition.Name = "BrowseRowQueryCondition";
			BrowseRowQueryCondition.Dock = gridQuery1.Dock = DockStyle.Fill;
			BrowseRowQueryCondition.Columns.Add("QueryCondition", "查询条件");
			// A Rows.Count of 2 includes the fixed header row, so the condition strip holds one
			// data row.
			BrowseRowQueryCondition.Rows.Count = 2;
			TitleBar.Controls.Add(BrowseRowQueryCondition);
			// Docking is laid out from the last control in the collection back to the first. The
			// toolbar and then the title bar take the top, and gridQuery1, added first, fills
			// whatever space remains.
			Controls.AddRange(new Control[] { gridQuery1, TitleBar, toolBarBase });
			// KeyPreview lets OnKeyDown see F1 even while a grid or the toolbar has focus.
			KeyPreview = true;
		}

		protected override void OnLoad(EventArgs e)
		{
			// Columns are added before base.OnLoad raises Load, so a Load handler that queries
			// already finds the named columns that QueryOperation fills.
			foreach (DataRow r in CommonProcess.InputControlsStyles(InputControlsStylesCode))
				gridQuery1.Columns.Add((string)r["Name"], (string)r["Caption"]);
			base.OnLoad(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// The help text comes from Help/<form Name>.txt under the application folder, and
			// File.ReadAllText throws if that file is missing.
			if (e.KeyCode == Keys.F1)
				MessageBox.Show(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help/" + Name + ".txt")), "帮助");
			base.OnKeyDown(e);
		}

		/// <summary>
		/// 由应用服务器执行查询，结果表按列名填入 gridQuery1。
		/// </summary>
		public void QueryOperation()
		{
			// The whole DataSet is kept in QueryReturnAllInfo, but only the table named
			// QueryReturnTableName is shown. Tables[name] gives null for an unknown name.
			QueryReturnAllInfo = ZENLEREX.Server.AppServer.Query(ServerQueryOperationObjectCode, QueryCondition);
			DataTable t = QueryReturnAllInfo.Tables[QueryReturnTableName];
			// Dropping to zero rows first discards the previous result's cells before the grid is
			// sized to the new row count.
			gridQuery1.RowCount = 0;
			gridQuery1.RowCount = t.Rows.Count;
			// Only grid columns whose Name matches a result column are filled. Other grid columns
			// stay empty, and result columns without a grid column are ignored.
			foreach (DataGridViewColumn c in gridQuery1.Columns)
				if (t.Columns.Contains(c.Name))
					for (int i = 0; i < t.Rows.Count; i++)
						gridQuery1[c.Index, i].Value = t.Rows[i][c.Name];
		}
	}

	/// <summary>
	/// 查询条件录入窗体基类：按样式设置生成录入控件，生成查询条件串。
	/// </summary>
	public class FrmQueryConditionInput : Form
	{
		protected Button DefaultButton = new Button();
		protected Button OkButton = new Button();
		protected StatusBar StateBar = new StatusBar();
		protected Label ErrorLabel = new Label();
		/// <summary>
		/// Filled in OnLoad. InputControlResume and CreateQueryConditionString both enumerate it,
		/// so they need the form loaded first.
		/// </summary>
		DataRowCollection styles;
		public string InputControlsStylesCode { get; set; }
		public string QueryCondition { get; set; }
		public string TitleCondition { get; set; }
		public event EventHandler RadioButtonCheckedChanged;

		public bool StateExplain
		{
			set { StateBar.Visible = value; }
		}

		public FrmQueryConditionInput()
		{
			DefaultButton.Text = "默认";
			DefaultButton.Location = new Point(160, 192);
			OkButton.Text = "确定";
			OkButton.Location = new Point(250, 192);
			ErrorLabel.Name = "ErrorLabel";
			ErrorLabel.SetBounds(10, 166, 330, 20);
			ErrorLabel.ForeColor = Color.Red;
			StateBar.Text = "请输入查询条件";
			Controls.AddRange(new Control[] { DefaultButton, OkButton, ErrorLabel, StateBar });
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		protected override void OnLoad(EventArgs e)
		{
			styles = CommonProcess.InputControlsStyles(InputControlsStylesCode);
			int y = 8;
			// A row with a null Max becomes a radio button; any other row becomes a numeric box
			// with its caption label to the left. Rows step 26 pixels down, starting at y = 8.
			foreach (DataRow r in styles)
			{
				Control c;
				if (r.IsNull("Max"))
				{
					// All radio buttons share the form as parent, so checking one unchecks the
					// others.
					MyRadioButton rb = new MyRadioButton();
					rb.CheckedChanged += new EventHandler(MyRadioButton_CheckedChanged);
					rb.Text = (string)r["Caption"];
					rb.SetBounds(10, y, 300, 24);
					c = rb;
				}
				else
				{
					HNumericUpDown nd = new HNumericUpDown();
					nd.Minimum = decimal.Parse((string)r["Min"]);
					nd.Maximum = decimal.Parse((string)r["Max"]);
					nd.SetBounds(190, y, 60, 24);
					Label l = new Label();
					l.Text = (string)r["Caption"];
					l.SetBounds(10, y + 3, 180, 20);
					Controls.Add(l);
					c = nd;
				}
				c.Name = (string)r["Name"];
				Controls.Add(c);
				y += 26;
			}
			// Defaults are applied before Load handlers run. Setting Checked raises
			// CheckedChanged, so a RadioButtonCheckedChanged subscriber already reacts to the
			// default choice.
			InputControlResume();
			base.OnLoad(e);
		}

		private void MyRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (RadioButtonCheckedChanged != null)
				RadioButtonCheckedChanged(sender, e);
		}

		public Control FindControl(string name)
		{
			// Searches only the form's direct children and gives null for an unknown name.
			return Controls[name];
		}

		/// <summary>
		/// 全部录入控件恢复样式设置中的默认值。
		/// </summary>
		public void InputControlResume()
		{
			// Rows are applied in style order, so a later radio whose Default is True unchecks an
			// earlier one.
			foreach (DataRow r in styles)
			{
				Control c = FindControl((string)r["Name"]);
				if (c is MyRadioButton)
					((MyRadioButton)c).Checked = bool.Parse((string)r["Default"]);
				else
					((HNumericUpDown)c).Value = decimal.Parse((string)r["Default"]);
			}
		}

		/// <summary>
		/// 由可用的录入控件生成 QueryCondition(名称=值;…)与 TitleCondition；起始级次大于终止级次时返回 false。
		/// </summary>
		public bool CreateQueryConditionString()
		{
			string query = "", title = "";
			foreach (DataRow r in styles)
			{
				string name = (string)r["Name"];
				Control c = FindControl(name);
				// Disabled controls, for example the range boxes of the grouping not chosen, are
				// left out of both strings.
				if (!c.Enabled)
					continue;
				// A box whose name ends in Begin is compared with the box named with Begin
				// replaced by End. On failure, QueryCondition and TitleCondition keep their old
				// values.
				if (name.EndsWith("Begin") && ((HNumericUpDown)c).Value > ((HNumericUpDown)FindControl(name.Replace("Begin", "End"))).Value)
				{
					ErrorLabel.Text = r["Caption"] + "不能大于终止级次";
					return false;
				}
				// Radios give True or False, and numeric boxes give their decimal text. Example:
				// Dept checked, DevSort unchecked and a Dept range of 2 to 2 give
				// Dept=True;DevSort=False;DeptCodeLevelBegin=2;DeptCodeLevelEnd=2. The title is
				// 按部门 部门编码起始级次：2 部门编码终止级次：2, because an unchecked radio adds no title text and a
				// checked one adds only its caption.
				string value = c is MyRadioButton ? ((MyRadioButton)c).Checked.ToString() : ((HNumericUpDown)c).Value.ToString();
				query += ";" + name + "=" + value;
				if (value != "False")
					title += " " + r["Caption"] + (value == "True" ? "" : "：" + value);
			}
			// Substring(1) drops the leading semicolon. With no enabled control, query is empty
			// and Substring throws ArgumentOutOfRangeException.
			QueryCondition = query.Substring(1);
			TitleCondition = title.Trim();
			return true;
		}
	}

	/// <summary>
	/// 公共处理。
	/// </summary>
	public class CommonProcess
	{
		/// <summary>
		/// 把值写入容器内浏览行表格的指定列。
		/// </summary>
		public void BrowseRowData(Control container, string column, string value)
		{
			// Only the container's direct children are searched. A grid inside a panel, as
			// BrowseRowQueryCondition sits inside TitleBar, needs that panel passed as the
			// container.
			foreach (Control c in container.Controls)
				if (c is C1FlexGrid)
					((C1FlexGrid)c)[column, 0].Value = value;
		}

		/// <summary>
		/// 读取随程序发布的样式设置中某样式代码的各行(录入控件或表格列)。
		/// </summary>
		public static DataRowCollection InputControlsStyles(string code)
		{
			// The XML is read again on every call. Without a schema every inferred column is a
			// string, hence the string casts and Parse calls in the forms. A code with no table
			// gives null from Tables[code], and the Rows access then throws.
			DataSet ds = new DataSet();
			ds.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InputControlsStyles.xml"));
			return ds.Tables[code].Rows;
		}
	}
}
