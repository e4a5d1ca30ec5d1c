/*
 * Builds a configuration page with one group of four 0/1 settings, all stored at OBIS
 * 0.0.164.1.0.255 and read and written through the static HldcTcpReadValue and HldcTcpWriteValue
 * handlers of CItem_x07_Wrapped.
 */
using System.Runtime.InteropServices;
using Zaltetra;
using Zaltetra.Config;

namespace dlms_vers_v3
{    
    class CItem_x07_Dstp : ConfigItem
    {
        public CItem_x07_Dstp(int idItem, int captionID, [MarshalAs(UnmanagedType.U1)] bool visible)
        {
            bool mblnSuccess = false;
            try
            {
                base.Init(idItem, captionID, visible);
                ConfigGroup group = new ConfigGroup(0x51DA);
                base.AddGroup(group);
                group.AddValue(0x1772);
                int editorID = this.CreateEditorWriteDstp();
                int index = 0;
                // Four passes give parameter IDs 0x100E to 0x1011, each with third argument 2 and
                // the same list editor (0 under 0x51DB, 1 under 0x51DC).
                do
                {
                    ConfigParametr parametr = new ConfigParametr((index + 0x100e), ParameterAccessType.ReadWrite, 2, "0.0.164.1.0.255");
                    parametr.OnRead += new ConfigParametr.ExecuteValueHandler(CItem_x07_Wrapped.HldcTcpReadValue);
                    parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(CItem_x07_Wrapped.HldcTcpWriteValue);
                    parametr.AddEditor(editorID);
                    group.AddParametr(parametr);
                    index++;
                }
                while (index < 4);
                mblnSuccess = true;
            }
            finally
            {
                if (!mblnSuccess)
                {
                    base.Dispose(true);
                }
            }
        }

        private int CreateEditorWriteDstp()
        {
            ListEditor ae = new ListEditor();
            ae.AddItem(0x51db, (long)0);
            ae.AddItem(0x51dc, (long)1);
            return base.AddEditor(ae);
        }
    }
}
