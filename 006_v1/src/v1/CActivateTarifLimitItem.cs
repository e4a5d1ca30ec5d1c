using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// Whether the tariff limits are active and the date they take effect from: the fields 0 and 1
    /// of LMACT.
    /// </summary>
    unsafe class CActivateTarifLimitItem : CFieldsItem
    {
        const string Name = "LMACT";

        public CActivateTarifLimitItem(int ID)
        {
            bool success = false;
            try
            {
                Init(ID, 2171, true);
                AddFieldsGroup(2172, 2173, Name, -1, AddEditors(new CheckEditor(), new DateTimeEditor("dd.MM.yy HH:mm")), CDoubleDeConfigParametr.GetToReadParam);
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
