using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// The dates of the change to summer and to winter time: the fields 0 and 1 of TSUWI, dates
    /// "dd.MM.yy HH:mm:ss"; the first parameter reads TSUWI for both (CDTParametr).
    /// </summary>
    unsafe class CDTItem : CFieldsItem
    {
        const string Name = "TSUWI";

        public CDTItem(int ID, int captionID, bool visible)
        {
            bool success = false;
            try
            {
                Init(ID, captionID, visible);
                int dateEditor = AddEditor(new DateTimeEditor("dd.MM.yy HH:mm"));
                AddFieldsGroup(captionID + 1, captionID + 2, Name, -1, new[] { dateEditor, dateEditor }, CDTParametr.GetToReadParam);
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
