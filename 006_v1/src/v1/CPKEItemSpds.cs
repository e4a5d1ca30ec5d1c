using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// The power quality settings: nominal voltage in volts, allowed deviation in percent and
    /// averaging interval in minutes, the fields 0, 1 and 2 of PKEPR.
    /// </summary>
    unsafe class CPKEItemSpds : CFieldsItem
    {
        const string Name = "PKEPR";

        public CPKEItemSpds(int ID)
        {
            bool success = false;
            try
            {
                Init(ID, 4567, true);
                AddFieldsGroup(4568, 4569, Name, -1, AddEditors(new NumericEditor(0, 400, "F1"), new NumericEditor(0, 20, "F1"), new IntegerEditor(1, 60)), CDoubleDeConfigParametr.GetToReadParam);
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
