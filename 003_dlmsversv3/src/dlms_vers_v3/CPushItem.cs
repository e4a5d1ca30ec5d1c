/*
 * Builds a configuration page for push settings with two groups: one port parameter and fourteen
 * filter parameters. Every handler reads or writes attribute 2 of a class 1 object at the
 * parameter's OBIS code through CfgValue. The port handlers move the whole value. The filter
 * handlers treat that value as a word of bits, so each filter parameter reads or changes only its
 * own bit and leaves the others as the meter holds them.
 */
using Zaltetra;
using System.Runtime.InteropServices;
using Zaltetra.Config;

namespace dlms_vers_v3
{
    partial class CPushItem : ConfigItem
    {
        public CPushItem(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
        {
            // Becomes true only once Init and CreateV1Group both return; if either throws, the
            // finally block disposes the half-built item and the exception still propagates.
            var flag = false;
            try
            {
                Init(idItem, captID, visible);
                CreateV1Group(this);
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        public unsafe static void CreateV1Group(ConfigItem item)
        {
            // Both editors are registered on the item before any parameter exists, because the
            // parameters below refer to them only by the returned index.
            var editorIndexPort = CreateEditorPort(item);
            var editorIndex = CreateEditorCheck(item);
            var configGroupPort = new ConfigGroup(20116);
            item.AddGroup(configGroupPort);
            configGroupPort.AddValue(6002);
            var portConfigParametr = new ConfigParametr(20116, ParameterAccessType.ReadWrite, -1, "0.0.96.5.3.255");
            portConfigParametr.OnRead += PortReadValue;
            portConfigParametr.OnWrite += PortWriteValue;
            portConfigParametr.AddEditor(editorIndexPort);
            configGroupPort.AddParametr(portConfigParametr);
            var configGroupFilterWord = new ConfigGroup(20117);
            item.AddGroup(configGroupFilterWord);
            configGroupFilterWord.AddValue(6002);
            // Fourteen parameters, captions 22900 to 22913, share one OBIS code and the 1/0
            // editor; they differ only in caption and in the request's ParameterID, which the
            // filter handlers use as the bit number.
            var num = 0;
            do
            {
                var configParametr = new ConfigParametr(num + 22900, ParameterAccessType.ReadWrite, 0, "0.0.97.98.10.255");
                configParametr.OnRead += FilterReadValue;
                configParametr.OnWrite += FilterWriteValue;
                configParametr.AddEditor(editorIndex);
                configGroupFilterWord.AddParametr(configParametr);
                num++;
            } while (num < 14);
        }

        public static int CreateEditorPort(ConfigItem item)
        {
            var editorData = new ListEditor();
            var num = 0;
            do
            {
                // Maps captions 5002 to 5005 to port values 0 to 3, the numbers PortWriteValue
                // stores.
                editorData.AddItem(num + 5002, num);
                num++;
            } while (num < 4);
            return item.AddEditor(editorData);
        }

        public static int CreateEditorCheck(ConfigItem item)
        {
            var editorData = new ListEditor();
            editorData.AddItem(20350, 1);
            editorData.AddItem(20351, 0);
            return item.AddEditor(editorData);
        }

        /// <summary>
        /// The port the meter sends its push messages on (a data object, 0 to 3).
        /// </summary>
        internal static unsafe void PortReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, sender.ObisCode, 1, 2).IntValue);
        }

        internal static unsafe void PortWriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.WriteSameType(Session, sender.ObisCode, 1, 2, CfgValue.GetLong(configRequest.GetValue(0)));
        }

        /// <summary>
        /// Each filter parameter is one bit of the filter word, the parameter's index its number.
        /// </summary>
        private static unsafe void FilterReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Shift and mask give one bit: with a stored word of 5 (binary 101) and ParameterID 2,
            // (5 >> 2) & 1 yields 1.
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, sender.ObisCode, 1, 2).IntValue >> configRequest.ParameterID & 1);
        }

        private static unsafe void FilterWriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Read-modify-write: the current word with this bit cleared, so other parameters' bits
            // survive. For word 0b1010, ParameterID 1 and entered value 0, mask is 0b1000, and
            // that is what gets written back.
            long mask = CfgValue.Read(Session, sender.ObisCode, 1, 2).IntValue & ~(1L << configRequest.ParameterID);
            // Only the low bit of the entered value is used; it is shifted into place and merged
            // with mask.
            CfgValue.WriteSameType(Session, sender.ObisCode, 1, 2, mask | (CfgValue.GetLong(configRequest.GetValue(0)) & 1) << configRequest.ParameterID);
        }
    }
}
