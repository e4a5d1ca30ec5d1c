// Stand-in for the DevExpress grid (GridControl, GridView) over a DataGridView bound to DataSource; ExportToXlsx writes through ClosedXML.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraGrid
{
	public class GridControl : DataGridView
	{
		public GridControl()
		{
			AllowUserToAddRows = false;
		}

		public BaseView MainView { get; set; }
		public object MenuManager { get; set; }
		public List<BaseView> ViewCollection { get; } = new List<BaseView>();

		/// <summary>
		/// A column bound to a DataTable column shows that column's caption.
		/// </summary>
		protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
		{
			DataTable table = DataSource as DataTable;
			if (table != null && table.Columns.Contains(e.Column.DataPropertyName))
				e.Column.HeaderText = table.Columns[e.Column.DataPropertyName].Caption;
			base.OnColumnAdded(e);
		}

		/// <summary>
		/// Writes the visible columns in their shown order: the captions in the first row, then
		/// one row of cell values a grid row.
		/// </summary>
		public void ExportToXlsx(string filePath, XlsxExportOptionsEx options)
		{
			List<DataGridViewColumn> columns = Columns.Cast<DataGridViewColumn>()
				.Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
			using (XLWorkbook book = new XLWorkbook())
			{
				IXLWorksheet sheet = book.Worksheets.Add("Sheet1");
				for (int c = 0; c < columns.Count; c++)
				{
					sheet.Cell(1, c + 1).SetValue(columns[c].HeaderText);
					for (int r = 0; r < Rows.Count; r++)
					{
						object value = Rows[r].Cells[columns[c].Index].Value;
						if (value != null && !(value is DBNull))
							sheet.Cell(r + 2, c + 1).SetValue(value);
					}
				}
				book.SaveAs(filePath);
			}
		}
	}
}

namespace DevExpress.XtraGrid.Views.Base
{
	public abstract class BaseView : Component, ISupportInitialize
	{
		public GridControl GridControl { get; set; }
		public string Name { get; set; }

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}
}

namespace DevExpress.XtraGrid.Views.Grid
{
	public enum GridMultiSelectMode
	{
		RowSelect,
		CellSelect
	}

	public class GridView : BaseView
	{
		public GridView()
		{
			OptionsSelection = new GridOptionsSelection(this);
			OptionsBehavior = new GridOptionsBehavior(this);
		}

		public GridOptionsSelection OptionsSelection { get; }
		public GridOptionsBehavior OptionsBehavior { get; }

		public DataGridViewColumnCollection Columns
		{
			get { return GridControl.Columns; }
		}

		/// <summary>
		/// The indexes of the selected rows, in ascending order.
		/// </summary>
		public int[] GetSelectedRows()
		{
			return GridControl.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();
		}

		/// <summary>
		/// In this stub, fieldName is matched against the DataGridView column's Name and rowHandle
		/// is the plain row index, whereas DevExpress finds the column by its FieldName and uses
		/// its own row handles.
		/// </summary>
		public object GetRowCellValue(int rowHandle, string fieldName)
		{
			return GridControl.Rows[rowHandle].Cells[fieldName].Value;
		}
	}

	public class GridOptionsSelection
	{
		private readonly GridView view;

		internal GridOptionsSelection(GridView view)
		{
			this.view = view;
		}

		public bool MultiSelect
		{
			get { return view.GridControl.MultiSelect; }
			set { view.GridControl.MultiSelect = value; }
		}

		public GridMultiSelectMode MultiSelectMode
		{
			get { return view.GridControl.SelectionMode == DataGridViewSelectionMode.FullRowSelect ? GridMultiSelectMode.RowSelect : GridMultiSelectMode.CellSelect; }
			set { view.GridControl.SelectionMode = value == GridMultiSelectMode.RowSelect ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect; }
		}
	}

	public class GridOptionsBehavior
	{
		private readonly GridView view;

		internal GridOptionsBehavior(GridView view)
		{
			this.view = view;
		}

		public bool Editable
		{
			get { return !view.GridControl.ReadOnly; }
			set { view.GridControl.ReadOnly = !value; }
		}
	}
}

namespace DevExpress.XtraPrinting
{
	public class XlsxExportOptionsEx
	{
		public DevExpress.Export.ExportType ExportType { get; set; }
	}
}

namespace DevExpress.Export
{
	public enum ExportType
	{
		WYSIWYG
	}
}
