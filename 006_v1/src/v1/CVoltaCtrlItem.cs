using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// The voltage control thresholds, lowest and highest voltage in volts: the fields 0 and 1 of
    /// VOLTC.
    /// </summary>
    unsafe class CVoltaCtrlItem : CFieldsItem
    {
        const string Name = "VOLTC";

        public CVoltaCtrlItem(int ID)
        {
            bool success = false;
            try
            {
                Init(ID, 5204, true);
                AddFieldsGroup(5205, 5206, Name, -1, AddEditors(new NumericEditor(0, 400, "F1"), new NumericEditor(0, 400, "F1")), CDoubleDeConfigParametr.GetToReadParam);
                success = true;
            }
            finally
            {
                if (!success)
                    Dispose(true);
            }
        }
    }
}
