using System.Data;
using System.Windows.Forms;
using ClosedXML.Excel;

namespace ModemTools
{
	/// <summary>
	/// Export of DtTable tables to an Excel workbook (xlsx) through ClosedXML.
	/// </summary>
	public class ExcelOp
	{
		/// <summary>
		/// TABLE_POS_LIST: the tables stand one under another, each as its caption, a header row
		/// of column captions and its rows, with an empty row between tables.
		/// </summary>
		public enum FillType
		{
			TABLE_POS_LIST
		}

		/// <summary>
		/// Common: all tables go onto one worksheet.
		/// </summary>
		public enum BookmarkExportTypes
		{
			Common
		}

		/// <summary>
		/// Asks for the file, named after caption by default, and writes the tables into it.
		/// </summary>
		public static void ExportExcel(DtTable[] tables, string caption, FillType fillType, BookmarkExportTypes bookmarkType)
		{
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.Filter = Main.EXCEL_FILE + " (*.xlsx)|*.xlsx";
				dlg.DefaultExt = "xlsx";
				dlg.FileName = caption;
				if (dlg.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				ExportExcel(tables, caption, fillType, bookmarkType, dlg.FileName);
			}
		}

		public static void ExportExcel(DtTable[] tables, string caption, FillType fillType, BookmarkExportTypes bookmarkType,
			string fileName)
		{
			using (XLWorkbook wb = new XLWorkbook())
			{
				IXLWorksheet ws = wb.Worksheets.Add(caption == "" ? "1" : caption);
				int row = 1;
				foreach (DtTable table in tables)
				{
					if (table.Caption != "")
					{
						ws.Cell(row, 1).SetValue(table.Caption);
						ws.Cell(row++, 1).Style.Font.Bold = true;
					}
					for (int c = 0; c < table.Dt.Columns.Count; c++)
					{
						ws.Cell(row, c + 1).SetValue(table.Dt.Columns[c].Caption);
						ws.Cell(row, c + 1).Style.Font.Bold = true;
					}
					row++;
					foreach (DataRow dr in table.Dt.Rows)
					{
						for (int c = 0; c < table.Dt.Columns.Count; c++)
						{
							ws.Cell(row, c + 1).SetValue(dr[c].ToString());
						}
						row++;
					}
					row++;
				}
				ws.Columns().AdjustToContents();
				wb.SaveAs(fileName);
			}
		}
	}
}
