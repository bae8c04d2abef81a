/*
 * Runs the device-sort summary query and shows its result table in the grid, with toolbar buttons
 * for query, refresh, help and exit. QueryButtonOperation is the central path: the condition
 * dialog may supply QueryCondition and a title, then QueryOperation fills QueryReturnAllInfo, and
 * the grid's grouping columns are shown or hidden to match the returned table. On load,
 * ShowFormQuery decides whether to rerun the existing condition or open the dialog first.
 */
namespace ZENLEREX.Client.Dev
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Resources;

	/// <summary>
	/// Dev_DevSortTotalList 的摘要说明。
	/// </summary>
	public class Dev_DevSortTotalList : ZENLEREX.Win.Frm.FrmList
	{
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton RefreshButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton QueryButton;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		public Dev_DevSortTotalList()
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Dev_DevSortTotalList));
			this.RefreshButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.QueryButton = new System.Windows.Forms.ToolBarButton();
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
			this.gridQuery1.Name = "gridQuery1";
			this.gridQuery1.Rows.Count = 2;
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.QueryButton,
																						this.RefreshButton,
																						this.toolBarButton4,
																						this.SysHelpButton,
																						this.ExitButton});
			this.toolBarBase.Name = "toolBarBase";
			this.toolBarBase.Size = new System.Drawing.Size(1152, 43);
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
			this.TitleBar.Name = "TitleBar";
			this.TitleBar.Visible = true;
			// 
			// RefreshButton
			// 
			this.RefreshButton.ImageIndex = 8;
			this.RefreshButton.Tag = "RefreshButton";
			this.RefreshButton.Text = "刷新";
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// SysHelpButton
			// 
			this.SysHelpButton.ImageIndex = 9;
			this.SysHelpButton.Tag = "SysHelpButton";
			this.SysHelpButton.Text = "帮助";
			this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
			// 
			// ExitButton
			// 
			this.ExitButton.ImageIndex = 10;
			this.ExitButton.Tag = "ExitButton";
			this.ExitButton.Text = "退出";
			// 
			// QueryButton
			// 
			this.QueryButton.ImageIndex = 11;
			this.QueryButton.Tag = "QueryButton";
			this.QueryButton.Text = "查询";
			this.QueryButton.ToolTipText = "录入查询条件";
			// 
			// Dev_DevSortTotalList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(592, 323);
			this.InputControlsStylesCode = "Dev_DevSortTotalList";
			this.Name = "Dev_DevSortTotalList";
			this.QueryReturnTableName = "ReturnTable";
			this.ServerQueryOperationObjectCode = "Dev_DevSortTotal_Query";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Dev_DevSortTotalList_KeyDown);
			this.Load += new System.EventHandler(this.Dev_DevSortTotalList_Load);
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

		}
		#endregion

		#region 方法
		//录查询条件数据
		private void QueryButtonOperation(bool bShowDialog)
		{
			// If the dialog closes without producing a condition, the method returns before
			// querying, so the grid keeps its previous result.
			if (bShowDialog)
			{
				Dev_DevSortTotalQc frm = new Dev_DevSortTotalQc();
				frm.ShowDialog();
				// Disposed at once; its condition and title stay readable as plain values.
				frm.Dispose();
				if (frm.QueryCondition != null)
				{
					this.QueryCondition = frm.QueryCondition;
					ZENLEREX.Win.Frm.CommonProcess cp = new ZENLEREX.Win.Frm.CommonProcess();
					cp.BrowseRowData(this.TitleBar,"QueryCondition",frm.TitleCondition);
				}
				else
				{
					return;
				}
			}
			// The refresh and load paths pass false, skipping the dialog and rerunning whatever
			// QueryCondition is already set. If none is set, nothing happens.
			if (this.QueryCondition != null)
			{
				this.QueryOperation();
				// Which key column the returned table holds follows the grouping chosen in the
				// dialog. Each code column is toggled together with its name column, so a table
				// with DeptCode but no DevSortCode shows only the department pair.
				if (this.QueryReturnAllInfo.Tables[this.QueryReturnTableName].Columns["DeptCode"] != null)
				{
					this.gridQuery1.Cols["DeptCode"].Visible = true;	
					this.gridQuery1.Cols["DeptName"].Visible = true;	
				}
				else
				{
					this.gridQuery1.Cols["DeptCode"].Visible = false;	
					this.gridQuery1.Cols["DeptName"].Visible = false;	
				}
				if (this.QueryReturnAllInfo.Tables[this.QueryReturnTableName].Columns["DevSortCode"] != null)
				{
					this.gridQuery1.Cols["DevSortCode"].Visible = true;	
					this.gridQuery1.Cols["DevSortName"].Visible = true;	
				}
				else
				{
					this.gridQuery1.Cols["DevSortCode"].Visible = false;	
					this.gridQuery1.Cols["DevSortName"].Visible = false;	
				}
			}
		}

		#endregion

		#region  ToolBar 事件
		private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Buttons are dispatched on the Tag strings set in InitializeComponent. The separator
			// has no Tag and is ignored here.
			if (e.Button.Tag==null) return ;
			switch(e.Button.Tag.ToString())
			{
				case "QueryButton":
				{
					QueryButtonOperation(true);
					break;
				}
				case "RefreshButton":
				{
					QueryButtonOperation(false);
					break;
				}
				case "SysHelpButton":
				{
					// Help is raised as an F1 key press so it goes through the same path as
					// pressing F1; SendKeys under Mono delivers {F1} as the letter P.
					this.OnKeyDown(new KeyEventArgs(Keys.F1));
					break;
				}
				case "ExitButton":
				{   
					Close();
					break;
				}

			}

		}
		#endregion
		
		#region  form 事件
		private void Dev_DevSortTotalList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Only Escape is handled here. Every other key, including the F1 raised by the help
			// button, passes through unhandled by this method.
			switch (e.KeyCode)
			{
				case Keys.Escape : //esc 退出
				{			
					Close();
					break;
				}

			}
		}

		private void Dev_DevSortTotalList_Load(object sender, System.EventArgs e)
		{
			// When ShowFormQuery is true, the existing condition is rerun without prompting.
			// Otherwise the condition dialog opens first.
			if (this.ShowFormQuery) 
				QueryButtonOperation(false);
			else
				QueryButtonOperation(true);
		}
		#endregion




	}
}
