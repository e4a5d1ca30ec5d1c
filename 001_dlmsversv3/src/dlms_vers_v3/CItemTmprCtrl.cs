/*
 * Config item with one group that holds two temperature limits and a time setting, each bound to a
 * meter object by its OBIS code. The private constructor registers editors on the item, builds the
 * group and its parameters, and hooks the read and write handlers that a parameter calls with the
 * session and request. The limits go through IC3Parametr; the time goes through CfgValue on the
 * value itself.
 */
using Zaltetra.Config;

namespace dlms_vers_v3
{
    partial class CItemTmprCtrl : ConfigItem
    {
        public static ConfigItem CreateItem(int idItem, int captionID, bool visible)
        {
            return new CItemTmprCtrl(idItem, captionID, visible);
        }

        private unsafe CItemTmprCtrl(int idItem, int captionID, bool visible)
        {
            // Set to true only after every step has run. If any step throws, the finally block
            // disposes the half-built item, and the exception still propagates to the caller.
            bool bNoError = false;
            try
            {
                Init(idItem, captionID, visible);

                // AddEditor returns an index, and parameters refer to editors by that index. This
                // lets the F1 editor serve both limits while the 0–255 editor serves the time.
                int editInt255idx = AddEditor(new ConfigEditorLongFormat(0, 255));
                int idxEditF1 = AddEditor(new ConfigEditorDoubleFormat(-100000, 100000, "F1"));

                ConfigGroup heatLogGroup = new ConfigGroup(24129);
                AddGroup(heatLogGroup);

                heatLogGroup.AddValue(24092);

                // The two limits differ only in caption and in the fifth OBIS group (0 and 1); the
                // time entry below uses 2.
                ConfigParametr limTmpr = new ConfigParametr(24130, ParameterAccessType.ReadWrite, -1, "0.0.135.190.0.255");
                limTmpr.OnRead += new ConfigParametr.ExecuteValueHandler(ReadTmprLim);
                limTmpr.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteTmprLim);
                limTmpr.AddEditor(idxEditF1);
                heatLogGroup.AddParametr(limTmpr);

                ConfigParametr limTmprH = new ConfigParametr(24131, ParameterAccessType.ReadWrite, -1, "0.0.135.190.1.255");
                limTmprH.OnRead += new ConfigParametr.ExecuteValueHandler(ReadTmprLim);
                limTmprH.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteTmprLim);
                limTmprH.AddEditor(idxEditF1);
                heatLogGroup.AddParametr(limTmprH);

                ConfigParametr limTime = new ConfigParametr(24132, ParameterAccessType.Write, -1, "0.0.135.190.2.255");
                limTime.OnRead += new ConfigParametr.ExecuteValueHandler(ReadTmprTime);
                limTime.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteTmprTime);
                limTime.AddEditor(editInt255idx);
                heatLogGroup.AddParametr(limTime);

                bNoError = true;
            }
            finally
            {
                if (!bNoError)
                    Dispose(true);
            }
        }

        /// <summary>
        /// The temperature limits are registers (class 3) shown with their scaler; the time over
        /// the limit is a data object.
        /// </summary>
        private static unsafe void ReadTmprLim(ConfigParametr sender, Zaltetra.SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            IC3Parametr.ReadValue(sender, Session, configRequest, pProcessCallBack);
        }

        private static unsafe void WriteTmprLim(ConfigParametr sender, Zaltetra.SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            IC3Parametr.WriteValue(sender, Session, configRequest, pProcessCallBack);
        }

        private static unsafe void ReadTmprTime(ConfigParametr sender, Zaltetra.SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Reads the object with CfgValue.Read, passing 1 and 2, and stores its IntValue as a
            // long in the request's first value.
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, sender.ObisCode, 1, 2).IntValue);
        }

        private static unsafe void WriteTmprTime(ConfigParametr sender, Zaltetra.SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Takes the long from the request's first value and writes it to the same object
            // through CfgValue.WriteSameType, with the same 1 and 2 as the read.
            CfgValue.WriteSameType(Session, sender.ObisCode, 1, 2, CfgValue.GetLong(configRequest.GetValue(0)));
        }
    }
}
