using System.Runtime.InteropServices;
using dlms_vers;
using Zaltetra.Config;

namespace dlms_vers_v3
{
    partial class CPushItemSpds2 : ConfigItem
    {
        /// <summary>
        /// Same guard as in CPushItem: if any group fails to build, the partly built item is
        /// disposed.
        /// </summary>
        public CPushItemSpds2(int idItem, int captionID, [MarshalAs(UnmanagedType.U1)] bool visible)
        {
            var flag = false;
            try
            {
                Init(idItem, captionID, visible);
                CreateGroupSettings(this);
                CreateGroupCommonWindow(this);
                CreateGroupPushBits(this);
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

        /// <summary>
        /// This variant builds a plain ConfigItem with no dispose guard, and its last group is the
        /// Egypt bit set.
        /// </summary>
        public static ConfigItem CreateItemEgypt(int idItem, int captionID, [MarshalAs(UnmanagedType.U1)] bool visible)
        {
            var configItem = new ConfigItem();
            configItem.Init(idItem, captionID, visible);
            CreateGroupSettings(configItem);
            CreateGroupCommonWindow(configItem);
            CreateGroupPushBitsEgypt(configItem);
            return configItem;
        }

        private unsafe static void CreateGroupSettings(ConfigItem item)
        {
            var editorIndexPort = CPushItem.CreateEditorPort(item);
            var editorIndex = CreateEditorTransport(item);
            var configGroup = new ConfigGroup(20864);
            item.AddGroup(configGroup);
            configGroup.AddValue(6002);
            var portConfigParametr = new ConfigParametr(20116, ParameterAccessType.ReadWrite, -1, "0.0.96.5.3.255");
            portConfigParametr.OnRead += CPushItem.PortReadValue;
            portConfigParametr.OnWrite += CPushItem.PortWriteValue;
            portConfigParametr.AddEditor(editorIndexPort);
            configGroup.AddParametr(portConfigParametr);
            var transportConfigParametr = new ConfigParametr(20854, ParameterAccessType.ReadWrite, -1, "0.0.25.9.0.255");
            transportConfigParametr.AddEditor(editorIndex);
            configGroup.AddParametr(transportConfigParametr);
            transportConfigParametr.OnRead += TransportReadValue;
            transportConfigParametr.OnWrite += TransportWriteValue;
            // Retries must be between 1 and 255; the delay range starts at 0 and is shared by
            // repetition delay and the randomisation start interval.
            var retriesRange = new r(1L, 255L);
            var editorIndex4 = item.AddEditor(retriesRange);
            var delayRange = new r(0L, 255L);
            var editorIndex3 = item.AddEditor(delayRange);
            var pushObjectEditor = new z();
            pushObjectEditor.AddItem(22599, 1);
            pushObjectEditor.AddItem(22600, 1);
            pushObjectEditor.AddItem(22601, 1);
            var editorIndex2 = item.AddEditor(pushObjectEditor);
            // Retries, delay, randomisation and the push object list all use the same object as
            // the transport parameter, and each has its own read and write handler.
            var numberOfRetriesConfigParametr = new ConfigParametr(20867, ParameterAccessType.ReadWrite, -1, "0.0.25.9.0.255");
            numberOfRetriesConfigParametr.AddEditor(editorIndex4);
            configGroup.AddParametr(numberOfRetriesConfigParametr);
            numberOfRetriesConfigParametr.OnRead += NumberOfRetriesReadValue;
            numberOfRetriesConfigParametr.OnWrite += NumberOfRetriesWriteValue;
            var repetitionDelayConfigParametr = new ConfigParametr(20868, ParameterAccessType.ReadWrite, -1, "0.0.25.9.0.255");
            repetitionDelayConfigParametr.AddEditor(editorIndex3);
            configGroup.AddParametr(repetitionDelayConfigParametr);
            repetitionDelayConfigParametr.OnRead += RepetitionDelayReadValue;
            repetitionDelayConfigParametr.OnWrite += RepetitionDelayWriteValue;
            var randomisationStartIntervalConfigParametr = new ConfigParametr(20869, ParameterAccessType.ReadWrite, -1, "0.0.25.9.0.255");
            randomisationStartIntervalConfigParametr.AddEditor(editorIndex3);
            configGroup.AddParametr(randomisationStartIntervalConfigParametr);
            randomisationStartIntervalConfigParametr.OnRead += RandomisationStartIntervalReadValue;
            randomisationStartIntervalConfigParametr.OnWrite += RandomisationStartIntervalWriteValue;
            var pushObjectListConfigParametr = new ConfigParametr(22598, ParameterAccessType.ReadWrite, -1, "0.0.25.9.0.255");
            pushObjectListConfigParametr.AddEditor(editorIndex2);
            configGroup.AddParametr(pushObjectListConfigParametr);
            pushObjectListConfigParametr.OnRead += PushObjectListReadValue;
            pushObjectListConfigParametr.OnWrite += PushObjectListWriteValue;
        }

        private unsafe static void CreateGroupCommonWindow(ConfigItem item)
        {
            var dateTimeEditor = new DateTimeEditor("HH:mm:ss");
            var editorIndex = item.AddEditor(dateTimeEditor);
            var configGroup = new ConfigGroup(20870);
            item.AddGroup(configGroup);
            configGroup.AddValue(6002);
            // This editor is added but its index is discarded, so no parameter below uses it; the
            // indexes of the editors added after it still move up by one.
            var editorData = new aa();
            editorData.AddItem(20872, 1);
            editorData.AddItem(20873, 0);
            item.AddEditor(editorData);
            // Day choices: 20478 maps to 255, ids 40001 to 40031 map to 1 to 31, and 20458 and
            // 20459 map to 254 and 253.
            var z = new aa();
            z.AddItem(20478, 255);
            var num = 40001u;
            do
            {
                z.AddItem((int)num, (int)(num - 40000));
                num += 1u;
            } while (num <= 40031u);
            z.AddItem(20458, 254);
            z.AddItem(20459, 253);
            var editorIndex2 = item.AddEditor(z);
            // Month choices: 4276 maps to 0, ids 1640 to 1651 map to 1 to 12, and 20469 maps to
            // 255.
            var z2 = new aa();
            z2.AddItem(4276, 0);
            var num2 = 1640u;
            do
            {
                z2.AddItem((int)num2, (int)(num2 - 1639));
                num2 += 1u;
            } while (num2 <= 1651u);
            z2.AddItem(20469, 255);
            var editorIndex3 = item.AddEditor(z2);
            var z3 = new aa();
            z3.AddItem(4276, 2000);
            z3.AddItem(4272, 65535);
            // The index is taken before the loop adds more items, so it depends on the editor
            // keeping items added after registration. The loop maps ids 42010 to 42065 to 2010 to
            // 2065, after the choices 2000 and 65535.
            var editorIndex4 = item.AddEditor(z3);
            var num3 = 42010u;
            do
            {
                z3.AddItem((int)num3, (int)(num3 - 40000));
                num3 += 1u;
            } while (num3 <= 42065u);
            // The eight parameters form two windows of four fields each: day, month, year and
            // time. Only the first has a before-execute handler.
            var configParametr = new ConfigParametr(20874, ParameterAccessType.ReadWrite, 0, "0.0.25.9.0.255");
            configParametr.AddEditor(editorIndex2);
            configParametr.OnBeforeExecute += СommunicationWindowBeforeWriteValue;
            configParametr.OnRead += СommunicationWindowReadValue;
            configParametr.OnWrite += СommunicationWindowtWriteValue;
            configGroup.AddParametr(configParametr);
            var configParametr2 = new ConfigParametr(20875, ParameterAccessType.ReadWrite, 0, "0.0.25.9.0.255");
            configParametr2.AddEditor(editorIndex3);
            configParametr2.OnRead += СommunicationWindowReadValue;
            configParametr2.OnWrite += СommunicationWindowtWriteValue;
            configGroup.AddParametr(configParametr2);
            var configParametr3 = new ConfigParametr(20876, ParameterAccessType.ReadWrite, 0, "0.0.25.9.0.255");
            configParametr3.AddEditor(editorIndex4);
            configParametr3.OnRead += СommunicationWindowReadValue;
            configParametr3.OnWrite += СommunicationWindowtWriteValue;
            configGroup.AddParametr(configParametr3);
            var configParametr4 = new ConfigParametr(20877, ParameterAccessType.ReadWrite, 0, "0.0.25.9.0.255");
            configParametr4.AddEditor(editorIndex);
            configParametr4.OnRead += СommunicationWindowReadValue;
            configParametr4.OnWrite += СommunicationWindowtWriteValue;
            configGroup.AddParametr(configParametr4);
            var configParametr5 = new ConfigParametr(20878, ParameterAccessType.ReadWrite, 0, "0.0.25.9.0.255");
            configParametr5.AddEditor(editorIndex2);
            configParametr5.OnRead += СommunicationWindowReadValue;
            configParametr5.OnWrite += СommunicationWindowtWriteValue;
            configGroup.AddParametr(configParametr5);
            var configParametr6 = new ConfigParametr(20879, ParameterAccessType.ReadWrite, 0, "0.0.25.9.0.255");
            configParametr6.AddEditor(editorIndex3);
            configParametr6.OnRead += СommunicationWindowReadValue;
            configParametr6.OnWrite += СommunicationWindowtWriteValue;
            configGroup.AddParametr(configParametr6);
            var configParametr7 = new ConfigParametr(20880, ParameterAccessType.ReadWrite, 0, "0.0.25.9.0.255");
            configParametr7.AddEditor(editorIndex4);
            configParametr7.OnRead += СommunicationWindowReadValue;
            configParametr7.OnWrite += СommunicationWindowtWriteValue;
            configGroup.AddParametr(configParametr7);
            var configParametr8 = new ConfigParametr(20881, ParameterAccessType.ReadWrite, 0, "0.0.25.9.0.255");
            configParametr8.AddEditor(editorIndex);
            configParametr8.OnRead += СommunicationWindowReadValue;
            configParametr8.OnWrite += СommunicationWindowtWriteValue;
            configGroup.AddParametr(configParametr8);
        }

        private static unsafe void CreateGroupPushBits(ConfigItem item)
        {
            var editorIndex = CPushItem.CreateEditorCheck(item);
            var configGroup = new ConfigGroup(20117);
            item.AddGroup(configGroup);
            configGroup.AddValue(6002);
            var num = 0;
            do
            {
                // Bit 10 is skipped, so this layout has 13 filter bits instead of 14.
                if (num != 10)
                {
                    var configParametr = new ConfigParametr(num + 22900, ParameterAccessType.ReadWrite, 0, "0.0.97.98.10.255");
                    configParametr.OnRead += FilterReadValue307;
                    configParametr.OnWrite += FilterWriteValue307;
                    configParametr.AddEditor(editorIndex);
                    configGroup.AddParametr(configParametr);
                }
                num++;
            } while (num < 14);
        }

        private static int CreateEditorTransport(ConfigItem item)
        {
            var editorData = new aa();
            // The stored transport values are 0, 1 and 5, not a continuous range.
            editorData.AddItem(20855, 0);
            editorData.AddItem(20856, 1);
            editorData.AddItem(20860, 5);
            return item.AddEditor(editorData);
        }

        private static unsafe void CreateGroupPushBitsEgypt(ConfigItem item)
        {
            var editorIndex = CPushItem.CreateEditorCheck(item);
            var configGroup = new ConfigGroup(20117);
            item.AddGroup(configGroup);
            configGroup.AddValue(6002);
            var num = 0;
            do
            {
                var configParametr = new ConfigParametr(num + 22900, ParameterAccessType.ReadWrite, 0, "0.0.97.98.10.255");
                configParametr.OnRead += FilterReadValueEgypt;
                configParametr.OnWrite += FilterWriteValueEgypt;
                configParametr.AddEditor(editorIndex);
                configGroup.AddParametr(configParametr);
                num++;
            } while (num < 14);
            // The Egypt layout adds one more bit, id 22927, after the fourteen standard bits.
            var configParametr2 = new ConfigParametr(22927, ParameterAccessType.ReadWrite, 0, "0.0.97.98.10.255");
            configParametr2.OnRead += FilterReadValueEgypt;
            configParametr2.OnWrite += FilterWriteValueEgypt;
            configParametr2.AddEditor(editorIndex);
            configGroup.AddParametr(configParametr2);
        }
    }
}
