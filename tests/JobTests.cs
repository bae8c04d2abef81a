/*
 * Drives the list form and its condition dialog through their controls, checking the shown rows,
 * the condition strings and which inputs are enabled. A dialog opened with ShowDialog blocks the
 * test inside a modal loop, so WhenOpened arms a timer beforehand that finds the modal form and
 * answers it. Expected rows come from AppServer's data. Shown renders them as comma-separated
 * cells, with | after OriginalValue closing each row.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Dev;

public class JobTests
{
	static Control Find(Control form, string name)
	{
		// Searches nested controls and takes the first match; no match throws
		// IndexOutOfRangeException.
		return form.Controls.Find(name, true)[0];
	}

	static void Invoke(object target, Type type, string method, EventArgs e)
	{
		// Protected On... methods are reached by reflection. Invoke dispatches virtually, so an
		// override in the form runs.
		type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { e });
	}

	static void Click(Form list, string text)
	{
		// OnButtonClick raises ButtonClick as a real click would. Buttons are matched by Text, and
		// a text with no match does nothing.
		ToolBar bar = (ToolBar)Find(list, "toolBarBase");
		foreach (ToolBarButton b in bar.Buttons)
			if (b.Text == text)
				Invoke(bar, typeof(ToolBar), "OnButtonClick", new ToolBarButtonClickEventArgs(b));
	}

	// Answers the next form that opens modally, as a user would.
	static Timer WhenOpened(Action<Form> answer)
	{
		// A Windows Forms Timer ticks through the message loop that ShowDialog runs, so it fires
		// while the test waits. It stops before answering, so only one form is answered.
		Timer t = new Timer();
		t.Tick += delegate
		{
			foreach (Form f in Application.OpenForms)
				if (f.Modal)
				{
					t.Stop();
					answer(f);
					return;
				}
		};
		t.Start();
		// Returned so a test can stop it when no modal form should open.
		return t;
	}

	static string Shown(Form list)
	{
		DataGridView g = (DataGridView)Find(list, "gridQuery1");
		string s = "";
		foreach (DataGridViewRow r in g.Rows)
			foreach (DataGridViewColumn c in g.Columns)
				if (c.Visible)
					s += r.Cells[c.Index].Value + (c.Name == "OriginalValue" ? "|" : ",");
		return s;
	}

	/// <summary>
	/// Show rather than ShowDialog keeps control in the test while Load still builds the inputs.
	/// </summary>
	static Dev_DevSortTotalQc Dialog()
	{
		Dev_DevSortTotalQc qc = new Dev_DevSortTotalQc();
		qc.Show();
		return qc;
	}

	[Fact]
	public void LoadAsksTheConditionAndQueriesByCategory()
	{
		Dev_DevSortTotalList list = new Dev_DevSortTotalList();
		WhenOpened(delegate(Form qc)
		{
			((RadioButton)Find(qc, "DevSort")).Checked = true;
			((NumericUpDown)Find(qc, "DevSortCodeLevelBegin")).Value = 2;
			((Button)Find(qc, "OkButton")).PerformClick();
		});
		list.Show();
		// Level 2 keeps only four-character category codes; 0101 has two devices totalling 230000.
		Assert.Equal("0101,机床,2,230000|0102,起重设备,1,12000|0201,计算机,2,11000|", Shown(list));
		Assert.Equal("按设备分类 设备分类编码起始级次：2 设备分类编码终止级次：2", ((DataGridView)Find(list, "BrowseRowQueryCondition"))[0, 0].Value);
		// Closing the dialog without OK leaves the earlier condition and rows, and
		// DevSortCodeLevelEnd stays at its default 2.
		Form closed = null;
		WhenOpened(delegate(Form qc) { closed = qc; qc.Close(); });
		Click(list, "查询");
		Assert.True(closed.IsDisposed);
		Assert.Equal("Dept=False;DevSort=True;DevSortCodeLevelBegin=2;DevSortCodeLevelEnd=2", list.QueryCondition);
		Assert.Equal("0101,机床,2,230000|0102,起重设备,1,12000|0201,计算机,2,11000|", Shown(list));
		list.Close();
	}

	[Fact]
	public void ShowFormQueryRunsAtLoadAndRefreshRerunsTheCondition()
	{
		Dev_DevSortTotalList list = new Dev_DevSortTotalList();
		list.QueryCondition = "Dept=True;DevSort=False;DeptCodeLevelBegin=1;DeptCodeLevelEnd=2";
		list.ShowFormQuery = true;
		bool asked = false;
		// The guard records any dialog that opens. Stopping it after Show checks that
		// ShowFormQuery ran QueryCondition without asking.
		Timer guard = WhenOpened(delegate(Form qc) { asked = true; qc.Close(); });
		list.Show();
		guard.Stop();
		// Levels 1 to 2 keep codes of two to four characters. Department 01 totals its devices
		// under 0101 (5000) and 0102 (12000), giving 17000.
		Assert.Equal("01,行政部,2,17000|0101,办公室,1,5000|0102,后勤科,1,12000|02,生产部,3,236000|0201,一车间,3,236000|", Shown(list));
		list.QueryCondition = "Dept=True;DevSort=False;DeptCodeLevelBegin=1;DeptCodeLevelEnd=1";
		// Refresh reruns whatever QueryCondition holds, so narrowing to level 1 leaves only 01 and
		// 02.
		Click(list, "刷新");
		Assert.Equal("01,行政部,2,17000|02,生产部,3,236000|", Shown(list));
		Assert.False(asked);
		list.Close();
	}

	[Fact]
	public void HelpShowsHelpAndEscClosesTheList()
	{
		Dev_DevSortTotalList list = new Dev_DevSortTotalList();
		list.ShowFormQuery = true;
		list.Show();
		string help = null;
		WhenOpened(delegate(Form box) { help = box.Text; box.Close(); });
		Click(list, "帮助");
		Assert.Equal("帮助", help);
		// Escape goes through the overridden OnKeyDown, and Close on a form opened with Show
		// disposes it.
		Invoke(list, typeof(Form), "OnKeyDown", new KeyEventArgs(Keys.Escape));
		Assert.True(list.IsDisposed);
	}

	[Fact]
	public void CheckedGroupingEnablesOnlyItsRangeAndDefaultRestores()
	{
		Dev_DevSortTotalQc qc = Dialog();
		// Dept is the default grouping, so only its range boxes start enabled.
		Assert.True(Find(qc, "DeptCodeLevelEnd").Enabled);
		Assert.False(Find(qc, "DevSortCodeLevelBegin").Enabled);
		((RadioButton)Find(qc, "DevSort")).Checked = true;
		((NumericUpDown)Find(qc, "DevSortCodeLevelEnd")).Value = 3;
		Assert.False(Find(qc, "DeptCodeLevelBegin").Enabled);
		Assert.True(Find(qc, "DevSortCodeLevelEnd").Enabled);
		((Button)Find(qc, "DefaultButton")).PerformClick();
		// Default restores every style default: the Dept choice, which disables the DevSort range
		// again, and DevSortCodeLevelEnd back at 2.
		Assert.True(((RadioButton)Find(qc, "Dept")).Checked);
		Assert.Equal(2, ((NumericUpDown)Find(qc, "DevSortCodeLevelEnd")).Value);
		Assert.False(Find(qc, "DevSortCodeLevelBegin").Enabled);
		qc.Close();
	}

	[Fact]
	public void OkBuildsTheConditionOrRefusesABeginAboveItsEnd()
	{
		Dev_DevSortTotalQc qc = Dialog();
		((NumericUpDown)Find(qc, "DeptCodeLevelBegin")).Value = 3;
		((Button)Find(qc, "OkButton")).PerformClick();
		// A Begin of 3 above an End of 2 is refused. No condition is set, and the dialog stays
		// open with the caption in ErrorLabel.
		Assert.Null(qc.QueryCondition);
		Assert.True(qc.Visible);
		Assert.Contains("部门编码起始级次", Find(qc, "ErrorLabel").Text);
		((NumericUpDown)Find(qc, "DeptCodeLevelBegin")).Value = 2;
		((Button)Find(qc, "OkButton")).PerformClick();
		Assert.Equal("Dept=True;DevSort=False;DeptCodeLevelBegin=2;DeptCodeLevelEnd=2", qc.QueryCondition);
		Assert.Equal("按部门 部门编码起始级次：2 部门编码终止级次：2", qc.TitleCondition);
		// Once a valid condition is built, the dialog ends disposed.
		Assert.True(qc.IsDisposed);
	}
}
