// Stand-in for ComponentOne's C1FlexGrid, which no package registry here serves: a read-only
// DataGridView with only the members that the forms, FrmList and CommonProcess call.
// Rows.Count counts the fixed header row, as the real grid's does; rows wait for the columns,
// since a DataGridView would add a column of its own.
namespace C1.Win.C1FlexGrid
{
	using System.Windows.Forms;

	public class C1FlexGrid : DataGridView
	{
		public C1FlexGrid()
		{
			AllowUserToAddRows = false;
			ReadOnly = true;
			RowHeadersVisible = false;
			AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
		}

		public new RowCollection Rows
		{
			get { return new RowCollection(this); }
		}

		public DataGridViewColumnCollection Cols
		{
			get { return Columns; }
		}

		public class RowCollection
		{
			DataGridView grid;

			public RowCollection(DataGridView grid)
			{
				this.grid = grid;
			}

			public int Count
			{
				set
				{
					if (grid.ColumnCount > 0)
						grid.RowCount = value - 1;
				}
			}
		}
	}
}
