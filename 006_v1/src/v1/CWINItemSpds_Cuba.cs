/*
 * Builds the season change page from two groups, each holding value 6002 and one parameter. The
 * first is CDWIN, an on/off choice handled as a hexadecimal parameter. The second is the change
 * hour, handled by this class's own handlers: SetReadValueCDP takes field 0 and WriteValueCDP
 * writes "CDP03(hour)". Both parameters get their read lists from shared GetToReadParam handlers,
 * and ParamValue.Read fetches them.
 */
using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// The season change page: whether the meter changes to summer and winter time (CDWIN 0 or
    /// 1) and the hour it changes at (CDP03).
    /// </summary>
    unsafe class CWINItemSpds_Cuba : ConfigItem
    {
        public CWINItemSpds_Cuba(int ID)
        {
            // success turns true only after the last group is added, so if any step throws, the
            // finally block disposes the half-built item.
            bool success = false;
            try
            {
                Init(ID, 5472, true);
                IntegerEditor onOff = new IntegerEditor();
                // The two choices are stored as 0 and 1, which CDWIN's hexadecimal handlers read
                // and write as they are.
                onOff.AddItem(0x1692, 0L);
                onOff.AddItem(0x1693, 1L);
                ConfigGroup group = new ConfigGroup(5473);
                group.AddValue(6002);
                // Parameter type 2 is GT_sparity, read and write.
                ConfigParametr cdwin = new ConfigParametr(5474, 2, -1, "CDWIN", -1);
                cdwin.OnRead += new ConfigParametr.ExecuteValueHandler(CHexParametr.ReadValue);
                cdwin.OnWrite += new ConfigParametr.ExecuteValueHandler(CHexParametr.WriteValue);
                // The read list comes from CDWIN_Sync_Parametr, while the read, write and set
                // handlers are CHexParametr's.
                cdwin.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CDWIN_Sync_Parametr.GetToReadParam);
                cdwin.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CHexParametr.SetReadValue);
                cdwin.AddEditor(AddEditor(onOff));
                group.AddParametr(cdwin);
                AddGroup(group);

                group = new ConfigGroup(5475);
                group.AddValue(6002);
                ConfigParametr hour = new ConfigParametr(5476, 2, -1, "CDP", 3);
                hour.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueCDP);
                hour.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueCDP);
                hour.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CCDPParametr.GetToReadParam);
                hour.OnSetReadData += new ConfigParametr.ExecuteValueHandler(SetReadValueCDP);
                // The hour editor allows only 0 to 23.
                hour.AddEditor(AddEditor(new IntegerEditor(0, 23)));
                group.AddParametr(hour);
                AddGroup(group);
                success = true;
            }
            finally
            {
                if (!success)
                    Dispose(true);
            }
        }

        static string Name(ConfigParametr sender)
        {
            // Unlike RCTnn and RTPnn, the index is not shifted by one, so paramIndex0 of 3 gives
            // CDP03.
            return string.Format("CDP{0:D2}", sender.paramIndex0);
        }

        static void ReadValueCDP(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ParamValue.Read(sender, Session, configRequest, pProcessCallBack);
        }

        static void SetReadValueCDP(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ParamValue.SetField(configRequest.GetValue(0), Name(sender), 0);
        }

        static void WriteValueCDP(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* value = configRequest.GetValue(0);
            // The hour goes out as a number, not text: hour 5 sends CDP03(5).
            ParamValue.Write(value, string.Format("{0}({1})", Name(sender), ParamValue.GetNumber(value)));
        }
    }
}
