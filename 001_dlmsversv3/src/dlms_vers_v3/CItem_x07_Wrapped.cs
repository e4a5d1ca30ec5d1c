/*
 * Builds the page for OBIS 0.0.135.210.0.255 with the same layout as CItem_x07_Dstp: one group of
 * four 0/1 parameters that share a list editor and this class's HldcTcpReadValue and
 * HldcTcpWriteValue handlers, which CItem_x07_Dstp also uses.
 */
using System.Runtime.InteropServices;
using Zaltetra;
using Zaltetra.Config;

namespace dlms_vers_v3
{
    partial class CItem_x07_Wrapped : ConfigItem
    {
        public CItem_x07_Wrapped(int idItem, int captionID, [MarshalAs(UnmanagedType.U1)] bool visible)
        {
            bool mblnSuccess = false;
            try
            {
                base.Init(idItem, captionID, visible);
                ConfigGroup group = new ConfigGroup(0x5a72);
                base.AddGroup(group);
                group.AddValue(0x1772);
                int editorID = this.CreateEditorHLDCWRAPED();
                int index = 0;
                // Parameter IDs run from 0x100E to 0x1011, the same IDs as in CItem_x07_Dstp.
                do
                {
                    ConfigParametr parametr = new ConfigParametr((index + 0x100e), ParameterAccessType.ReadWrite, 2, "0.0.135.210.0.255");
                    parametr.OnRead += new ConfigParametr.ExecuteValueHandler(HldcTcpReadValue);
                    parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(HldcTcpWriteValue);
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

        private int CreateEditorHLDCWRAPED()
        {
            ListEditor ae = new ListEditor();
            ae.AddItem(0x4ed5, (long)0);
            ae.AddItem(0x4ed6, (long)1);
            return base.AddEditor(ae);
        }
    }
}
