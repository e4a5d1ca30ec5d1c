/*
 * Bundles the inputs for editing network nodes. These are a source DataRow, an operation type,
 * module ID strings, and two IntPar lists for meter and meter-modem IDs. The constructor stores
 * the row and starts all three lists empty, and leaves OperType at its default.
 */
using System.Collections.Generic;
using System.Data;

namespace ModemTools
{
    public class EditNodesInDbPars
    {
        public List<string> modulesIds;
        public OPER_TYPE OperType;
        public DataRow RowData;
        public List<IntPar> MetersIds;
        public List<IntPar> MeterModemsIds;

        public EditNodesInDbPars(DataRow rowData)
        {
            modulesIds = new List<string>();
            RowData = rowData;
            MetersIds = new List<IntPar>();
            MeterModemsIds = new List<IntPar>();
        }
    }
}
