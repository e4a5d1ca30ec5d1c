using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// The settings of one of the meter's ports (1 COM1, 2 COM2, 3 GPRS): its speed, a choice of
    /// the list, and its timeout in seconds, the fields 0 and 1 of SPDnn (nn the port).
    /// </summary>
    unsafe class CCommSpodesItem : CFieldsItem
    {
        public CCommSpodesItem(int ID, int port, int captionID)
        {
            bool success = false;
            try
            {
                Init(ID, captionID, true);
                ComboBoxEditor speed = new ComboBoxEditor();
                int[] bauds = { 300, 600, 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200 };
                for (int i = 0; i < bauds.Length; i++)
                    speed.AddItem(4130 + i, i);
                AddFieldsGroup(4129, 4140, string.Format("SPD{0:D2}", port), port, AddEditors(speed, new IntegerEditor(1, 255)), CDoubleDeConfigParametr.GetToReadParam);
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
