/*
 * Collects the condition for the device-sort summary query in a dialog whose inputs are laid out
 * by the "Dev_DevSortTotalQc" style code. Radio buttons named "Dept" and "DevSort" pick the
 * grouping. LevelEnable turns on the level-range spinners of the chosen grouping and turns off the
 * other pair, both on load and whenever a radio button is checked. OK builds the condition string
 * and closes only if that succeeds, after which the caller reads QueryCondition.
 */
namespace ZENLEREX.Client.Dev
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	
	/// <summary>
	/// Dev_DevSortTotalQc 的摘要说明。
	/// </summary>
	public class Dev_DevSortTotalQc : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		public Dev_DevSortTotalQc()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.DefaultButton.Name = "DefaultButton";
			this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
			this.OkButton.Name = "OkButton";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// Dev_DevSortTotalQc
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.InputControlsStylesCode = "Dev_DevSortTotalQc";
			this.Name = "Dev_DevSortTotalQc";
			this.StateExplain = false;
			this.Text = "设备分类汇总查询条件";
			this.Load += new System.EventHandler(this.Dev_DevSortTotalQc_Load);
			this.RadioButtonCheckedChanged += new System.EventHandler(this.Dev_DevSortTotalQc_RadioButtonCheckedChanged);

		}
		#endregion

		#region 事件
		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			// Restores the input controls to their defaults.
			this.InputControlResume();
		}

		private void OkButton_Click(object sender, System.EventArgs e)
		{
			// A false result keeps the dialog open so the user can correct the input.
			if(this.CreateQueryConditionString())
			{
				Close();
			}
		}
		#endregion

		private void Dev_DevSortTotalQc_RadioButtonCheckedChanged(object sender, System.EventArgs e)
		{
			ZENLEREX.Win.UserControl.MyRadioButton mb = (ZENLEREX.Win.UserControl.MyRadioButton)sender;
			// Only the button that became checked drives the enable state. An unchecked sender
			// leaves the spinners as they are.
			if(mb.Checked)
				LevelEnable(mb);
		}

		private void Dev_DevSortTotalQc_Load(object sender, System.EventArgs e)
		{
			// Dept is checked first, then DevSort. If neither is checked, the spinners keep their
			// initial enabled state.
			ZENLEREX.Win.UserControl.MyRadioButton mbDept = (ZENLEREX.Win.UserControl.MyRadioButton)this.FindControl("Dept");
			if(mbDept.Checked)
				LevelEnable(mbDept);
			else
			{
				ZENLEREX.Win.UserControl.MyRadioButton mbDevSort = (ZENLEREX.Win.UserControl.MyRadioButton)this.FindControl("DevSort");
				if(mbDevSort.Checked)
					LevelEnable(mbDevSort);
			}
		}

		private void LevelEnable(ZENLEREX.Win.UserControl.MyRadioButton checkedButton)
		{
			// The controls are looked up by name, so these four names must match the controls
			// produced by the input style layout.
			ZENLEREX.Win.UserControl.HNumericUpDown deptCodeLevelBegin = (ZENLEREX.Win.UserControl.HNumericUpDown)this.FindControl("DeptCodeLevelBegin");
			ZENLEREX.Win.UserControl.HNumericUpDown deptCodeLevelEnd = (ZENLEREX.Win.UserControl.HNumericUpDown)this.FindControl("DeptCodeLevelEnd");
			ZENLEREX.Win.UserControl.HNumericUpDown devSortCodeLevelBegin = (ZENLEREX.Win.UserControl.HNumericUpDown)this.FindControl("DevSortCodeLevelBegin");
			ZENLEREX.Win.UserControl.HNumericUpDown devSortCodeLevelEnd = (ZENLEREX.Win.UserControl.HNumericUpDown)this.FindControl("DevSortCodeLevelEnd");
			// Any button not named "Dept" is treated as the device-sort choice. Exactly one
			// spinner pair is enabled after each call.
			if(checkedButton.Name == "Dept")
			{
				deptCodeLevelBegin.Enabled = true;
				deptCodeLevelEnd.Enabled = true;
				devSortCodeLevelBegin.Enabled = false;
				devSortCodeLevelEnd.Enabled = false;
			} 
			else
			{
				deptCodeLevelBegin.Enabled = false;
				deptCodeLevelEnd.Enabled = false;
				devSortCodeLevelBegin.Enabled = true;
				devSortCodeLevelEnd.Enabled = true;
			}
		}

	}
}
