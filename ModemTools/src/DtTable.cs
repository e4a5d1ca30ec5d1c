/*
 * Wraps a DataTable with a matching array of column descriptors, plus a caption, theme and tag.
 * The constructor adds one table column per descriptor and can pre-create rows, filling only the
 * first column from the given strings. Clear pairs descriptor i with table column i. Dispose
 * releases the table and is also run by the finalizer.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;

namespace ModemTools {
  public class DtTable {
    public DataTable Dt;
    public DtColumn[] DtColumns;
    public string Caption = "";
    public TableTheme Theme = TableTheme.Usual;
    public object Tag;

    public DtTable(DtColumn[] columns = null, int rowsN = 0, string[] rows = null, string caption = "") {
      Caption = caption;
      Dt = new DataTable();
      DtColumns = columns;
      // With no descriptors the table has no columns, and rowsN and rows are ignored.
      if(columns == null) return;
      for (int i = 0; i < DtColumns.Length; i++) this.AddColumnToTable(DtColumns[i].DataType, DtColumns[i].Field, DtColumns[i].Caption);
      for(int i = 0; i < rowsN; i++) {
        DataRow newRow = Dt.NewRow();
        if(rows != null) {
          // rows needs at least rowsN entries, one per created row.
          newRow[0] = rows[i];
        }
        Dt.Rows.Add(newRow);
      }
    }
    ~DtTable() {
      this.Dispose();
    }
    public void Clear() {
      for(int i = 0; i < Dt.Columns.Count; i++) {
        // Assumes DtColumns has an entry for every table column, in the same order.
        if(DtColumns[i].ClearableFl) {
          for(int j = 0; j < Dt.Rows.Count; j++) {
            Dt.Rows[j][i] = "";
          }
        }
      }
    }
    public void Dispose() {
      // After the first call Dt is null, so later calls, including the finalizer's, return here.
      if(Dt == null) return;
      DtColumns = null;
      Dt.Clear();
      Dt.Dispose();
      Dt = null;
    }
    public static DataColumn AddColumnToTable(DataTable table, string dataType, string columnName, string caption, bool makeUnequeCaptionFl = false, bool readOnly = false, bool unique = false, bool autoIncrement = false, bool primaryKey = false) {
      if(makeUnequeCaptionFl) caption = MakeUnequeColCaption(table, caption);
      // dataType is a type name resolved by Type.GetType, such as "System.String".
      DataColumn column = new DataColumn {
        DataType = System.Type.GetType(dataType),
        ColumnName = columnName,
        Caption = caption,
        ReadOnly = readOnly,
        Unique = unique,
        AutoIncrement = autoIncrement
      };
      table.Columns.Add(column);
      if(primaryKey) {
        DataColumn[] cols = { column };
        // Replaces any existing primary key with this one column.
        table.PrimaryKey = cols;
      }
      return column;
    }
    public DataColumn AddColumnToTable(string dataType, string columnName, string caption, bool makeUnequeCaptionFl = false, bool readOnly = false, bool unique = false, bool autoIncrement = false, bool primaryKey = false) {
      return AddColumnToTable(Dt, dataType, columnName, caption, makeUnequeCaptionFl, readOnly, unique, autoIncrement, primaryKey);
    }
    public DataRow AddNewRow() {
      return Dt.Rows.Add();
    }
    public static string MakeUnequeColCaption(DataTable dt, string cap) {
      int h = 0;
      string retStr = cap;
      for(int i = 0; i < dt.Columns.Count; i++) {
        if(retStr == dt.Columns[i].Caption) {
          retStr = cap + " (" + ++h + ")";
          // Restarting at -1 rescans every column after each rename, so with captions "A" and "A
          // (1)" present, "A" becomes "A (2)".
          i = -1;
        }
      }
      return retStr;
    }
  }
}
