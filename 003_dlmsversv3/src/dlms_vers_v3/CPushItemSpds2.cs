/*
 * Builds configuration pages for a meter's push setup: a settings group, a communication-window
 * group and a group of filter-bit parameters. The page is either this class's own item or, through
 * CreateItemEgypt, a plain ConfigItem with a different bit layout. Settings and window parameters
 * all point at one push setup object and address its class 40 attributes; the port and filter
 * parameters address class 1 attribute 2. Handlers that share an attribute, such as the eight
 * window fields, read the current value first and change only their own field before writing.
 * Editors are registered on the item before the parameters that refer to them by index.
 */
using Zaltetra;
using System.Runtime.InteropServices;
using dlms_vers;
using Zaltetra.Config;

namespace dlms_vers_v3
{
    partial class CPushItemSpds2 : ConfigItem
    {
        public CPushItemSpds2(int idItem, int captionID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
        {
            // Becomes true only after all three group builders return; otherwise finally disposes
            // the partly built item and the exception continues outward.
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
        /// Builds the same settings and window groups as the constructor, but on a plain ConfigItem
        /// and with the fifteen-parameter filter group of CreateGroupPushBitsEgypt instead of the
        /// thirteen of CreateGroupPushBits.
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
            // The port editor and handlers come from CPushItem, so the port here uses the same
            // class 1 attribute 2 access and the same caption 20116 as that page.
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
            // Transport, retries, repetition delay, randomisation interval and the object list all
            // share this OBIS code; their handlers tell them apart only by the class 40 attribute
            // number.
            var transportConfigParametr = new ConfigParametr(20854, ParameterAccessType.ReadWrite, -1, "0.0.25.9.0.255");
            transportConfigParametr.AddEditor(editorIndex);
            configGroup.AddParametr(transportConfigParametr);
            transportConfigParametr.OnRead += TransportReadValue;
            transportConfigParametr.OnWrite += TransportWriteValue;
            // Retries accept 1 to 255. The 0 to 255 range below is registered once and shared by
            // both repetition delay and randomisation interval.
            var retriesRange = new IntegerEditor(1L, 255L);
            var editorIndex4 = item.AddEditor(retriesRange);
            var delayRange = new IntegerEditor(0L, 255L);
            var editorIndex3 = item.AddEditor(delayRange);
            // Three flags in the same order as PushClasses and PushObjects, so flag j in the
            // editor is bit j in the object-list handlers.
            var pushObjectEditor = new FlagsEditor();
            pushObjectEditor.AddItem(22599, 1);
            pushObjectEditor.AddItem(22600, 1);
            pushObjectEditor.AddItem(22601, 1);
            var editorIndex2 = item.AddEditor(pushObjectEditor);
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
            // Time-of-day editor used by the start-time and end-time parameters.
            var dateTimeEditor = new DateTimeEditor("HH:mm:ss");
            var editorIndex = item.AddEditor(dateTimeEditor);
            var configGroup = new ConfigGroup(20870);
            item.AddGroup(configGroup);
            configGroup.AddValue(6002);
            var editorData = new ListEditor();
            editorData.AddItem(20872, 1);
            editorData.AddItem(20873, 0);
            item.AddEditor(editorData);
            // Day list: value 255 first, then captions 40001 to 40031 as days 1 to 31 (num -
            // 40000), then values 254 and 253.
            var z = new ListEditor();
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
            // Month list: value 0, then captions 1640 to 1651 as months 1 to 12 (num2 - 1639),
            // then value 255.
            var z2 = new ListEditor();
            z2.AddItem(4276, 0);
            var num2 = 1640u;
            do
            {
                z2.AddItem((int)num2, (int)(num2 - 1639));
                num2 += 1u;
            } while (num2 <= 1651u);
            z2.AddItem(20469, 255);
            var editorIndex3 = item.AddEditor(z2);
            // Year list: values 2000 and 65535, then captions 42010 to 42065 mapped to 2010 to
            // 2065 by subtracting 40000; these are added to z3 after its index has been taken.
            var z3 = new ListEditor();
            z3.AddItem(4276, 2000);
            z3.AddItem(4272, 65535);
            var editorIndex4 = item.AddEditor(z3);
            var num3 = 42010u;
            do
            {
                z3.AddItem((int)num3, (int)(num3 - 40000));
                num3 += 1u;
            } while (num3 <= 42065u);
            // The eight parameters must keep this order. The window handlers take ParameterID / 4
            // as start (0) or end (1) and ParameterID % 4 as day, month, year or time, so the
            // fifth parameter, 20878, is the end day.
            var configParametr = new ConfigParametr(20874, ParameterAccessType.ReadWrite, 0, "0.0.25.9.0.255");
            configParametr.AddEditor(editorIndex2);
            // Only the start-day parameter gets the day-in-month check, which runs before the
            // write is executed.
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

        /// <summary>
        /// num runs 0 to 13 but skips 10, giving thirteen parameters with captions 22900 to 22909
        /// and 22911 to 22913.
        /// </summary>
        private static unsafe void CreateGroupPushBits(ConfigItem item)
        {
            var editorIndex = CPushItem.CreateEditorCheck(item);
            var configGroup = new ConfigGroup(20117);
            item.AddGroup(configGroup);
            configGroup.AddValue(6002);
            var num = 0;
            do
            {
                if (num != 10)
                {
                    var configParametr = new ConfigParametr(num + 22900, ParameterAccessType.ReadWrite, 0, "0.0.97.98.10.255");
                    // Both handlers remap positions from 10 upward, so bit 10 is never addressed
                    // from this group.
                    configParametr.OnRead += FilterReadValue307;
                    configParametr.OnWrite += FilterWriteValue307;
                    configParametr.AddEditor(editorIndex);
                    configGroup.AddParametr(configParametr);
                }
                num++;
            } while (num < 14);
        }

        /// <summary>
        /// Transport choices carry values 0, 1 and 5; TransportWriteValue stores these as item 0 of
        /// attribute 3.
        /// </summary>
        private static int CreateEditorTransport(ConfigItem item)
        {
            var editorData = new ListEditor();
            editorData.AddItem(20855, 0);
            editorData.AddItem(20856, 1);
            editorData.AddItem(20860, 5);
            return item.AddEditor(editorData);
        }

        /// <summary>
        /// Fourteen parameters for bits 0 to 13 come first, then a fifteenth (caption 22927) that
        /// the Egypt handlers send to bit 27.
        /// </summary>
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
            // Registered after the loop, so it becomes the fifteenth parameter of the group.
            var configParametr2 = new ConfigParametr(22927, ParameterAccessType.ReadWrite, 0, "0.0.97.98.10.255");
            configParametr2.OnRead += FilterReadValueEgypt;
            configParametr2.OnWrite += FilterWriteValueEgypt;
            configParametr2.AddEditor(editorIndex);
            configGroup.AddParametr(configParametr2);
        }

        /// <summary>
        /// The push setup (class 40): its objects (attribute 2), transport (3, the first of
        /// the send destination), communication window (4), randomisation interval (5), retries
        /// (6) and repetition delay (7).
        /// </summary>
        static unsafe void ReadNumber(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, byte attr)
        {
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, sender.ObisCode, 40, attr).IntValue);
        }

        static unsafe void WriteNumber(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, byte attr)
        {
            CfgValue.WriteSameType(Session, sender.ObisCode, 40, attr, CfgValue.GetLong(configRequest.GetValue(0)));
        }

        /// <summary>
        /// The retries, repetition delay and randomisation interval handlers only pick attribute 6,
        /// 7 or 5 and pass it to ReadNumber or WriteNumber.
        /// </summary>
        private static unsafe void NumberOfRetriesReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ReadNumber(sender, Session, configRequest, 6);
        }

        private static unsafe void NumberOfRetriesWriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            WriteNumber(sender, Session, configRequest, 6);
        }

        private static unsafe void RepetitionDelayReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ReadNumber(sender, Session, configRequest, 7);
        }

        private static unsafe void RepetitionDelayWriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            WriteNumber(sender, Session, configRequest, 7);
        }

        private static unsafe void RandomisationStartIntervalReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ReadNumber(sender, Session, configRequest, 5);
        }

        private static unsafe void RandomisationStartIntervalWriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            WriteNumber(sender, Session, configRequest, 5);
        }

        private static unsafe void TransportReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Attribute 3 is read as a structure, and only its first item is shown.
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, sender.ObisCode, 40, 3).Items[0].IntValue);
        }

        private static unsafe void TransportWriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // The whole structure is read back so that every item except the first is written
            // unchanged.
            VARVALUE_CS destination = CfgValue.Read(Session, sender.ObisCode, 40, 3);
            destination.Items[0].IntValue = CfgValue.GetLong(configRequest.GetValue(0));
            // Passed to CfgValue.Copy and then to Write together with Copy's result, so both calls
            // share one list of IntPtr.
            System.Collections.Generic.List<System.IntPtr> memory = new System.Collections.Generic.List<System.IntPtr>();
            CfgValue.Write(Session, sender.ObisCode, 40, 3, CfgValue.Copy(destination, memory), memory);
        }

        /// <summary>
        /// The objects a push may carry, one flag each: the push setup itself, the logical device
        /// name and the clock.
        /// </summary>
        static readonly int[] PushClasses = { 40, 1, 8 };
        /// <summary>
        /// Must stay parallel to PushClasses: index j pairs a class with its logical name, and j is
        /// also the flag bit.
        /// </summary>
        static readonly byte[][] PushObjects = { new byte[] { 0, 0, 25, 9, 0, 255 }, new byte[] { 0, 0, 42, 0, 0, 255 }, new byte[] { 0, 0, 1, 0, 0, 255 } };

        private static unsafe void PushObjectListReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Each array entry is a structure whose item 0 is the class id and item 1 the logical
            // name. An entry matching table row j sets bit j, and any other entry is ignored. For
            // example, a list holding only the clock entry yields flags 4.
            long flags = 0;
            foreach (VARVALUE_CS entry in CfgValue.Read(Session, sender.ObisCode, 40, 2).Items)
                for (int j = 0; j < PushClasses.Length; j++)
                    if (entry.Items[0].IntValue == PushClasses[j] && System.Linq.Enumerable.SequenceEqual(entry.Items[1].Bytes, PushObjects[j]))
                        flags |= 1L << j;
            CfgValue.SetLong(configRequest.GetValue(0), flags);
        }

        private static unsafe void PushObjectListWriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Bits 0 to 2 select table rows and higher bits are ignored; for flags 5 the new array
            // holds the push setup and clock entries, in table order.
            long flags = CfgValue.GetLong(configRequest.GetValue(0));
            System.Collections.Generic.List<System.IntPtr> memory = new System.Collections.Generic.List<System.IntPtr>();
            System.Collections.Generic.List<VarValue> list = new System.Collections.Generic.List<VarValue>();
            // Each entry is a four-item structure: class id, logical name, attribute index (1 for
            // the class 40 object, 2 for the others) and a data index of 0.
            for (int j = 0; j < PushClasses.Length; j++)
                if ((flags >> j & 1) != 0)
                    list.Add(CfgValue.Items(DLMS_TYPE.Structure, new VarValue[] { CfgValue.Num(DLMS_TYPE.LongUnsigned, PushClasses[j]), CfgValue.Bytes(DLMS_TYPE.OctetString, PushObjects[j], memory), CfgValue.Num(DLMS_TYPE.Integer, PushClasses[j] == 40 ? 1 : 2), CfgValue.Num(DLMS_TYPE.LongUnsigned, 0) }, memory));
            // The whole array is replaced, so entries that are not in the table are not kept.
            CfgValue.Write(Session, sender.ObisCode, 40, 2, CfgValue.Items(DLMS_TYPE.Array, list.ToArray(), memory), memory);
        }

        /// <summary>
        /// The first communication window: parameters 0 to 3 its start (day, month, year, time),
        /// 4 to 7 its end.
        /// </summary>
        private static unsafe void СommunicationWindowReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VARVALUE_CS windows = CfgValue.Read(Session, sender.ObisCode, 40, 4);
            // With no window configured, the value is left unset.
            if (windows.Items.Length == 0)
                return;
            // b is the date-time string. Bytes 0 and 1 hold the year, high byte first; byte 2
            // holds the month and byte 3 the day; bytes 5 to 7 hold hour, minute and second.
            byte[] b = windows.Items[0].Items[configRequest.ParameterID / 4].Bytes;
            VALUE* value = configRequest.GetValue(0);
            switch (configRequest.ParameterID % 4)
            {
                case 0: CfgValue.SetLong(value, b[3]); break;
                case 1: CfgValue.SetLong(value, b[2]); break;
                // The year is rebuilt high byte first, matching the split in the write handler.
                case 2: CfgValue.SetLong(value, b[0] << 8 | b[1]); break;
                // An hour, minute or second out of range, such as the byte 255, becomes 0 so a
                // valid DateTime can be built. The date 2000-01-01 only carries the time.
                default: CfgValue.SetDate(value, new System.DateTime(2000, 1, 1, b[5] > 23 ? 0 : b[5], b[6] > 59 ? 0 : b[6], b[7] > 59 ? 0 : b[7])); break;
            }
        }

        private static unsafe void СommunicationWindowtWriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            System.Collections.Generic.List<System.IntPtr> memory = new System.Collections.Generic.List<System.IntPtr>();
            VARVALUE_CS windows = CfgValue.Read(Session, sender.ObisCode, 40, 4);
            // Templates used when the meter has no window yet: the start carries 00:00:00 and the
            // end 23:59:59 in bytes 5 to 7, and the switch below fills in the field being edited.
            byte[][] times = { new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0, 0, 0, 0xFF, 0x80, 0, 0xFF }, new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 23, 59, 59, 0xFF, 0x80, 0, 0xFF } };
            // An existing first window is used as the starting point, so its other fields keep
            // their current values.
            if (windows.Items.Length > 0)
                times = new byte[][] { windows.Items[0].Items[0].Bytes, windows.Items[0].Items[1].Bytes };
            // b is one of the two arrays in times itself, so the switch below changes what gets
            // written.
            byte[] b = times[configRequest.ParameterID / 4];
            VALUE* value = configRequest.GetValue(0);
            switch (configRequest.ParameterID % 4)
            {
                case 0: b[3] = (byte)CfgValue.GetLong(value); break;
                case 1: b[2] = (byte)CfgValue.GetLong(value); break;
                // The year is split high byte first: 2024 gives bytes 0x07 and 0xE8.
                case 2: b[0] = (byte)(CfgValue.GetLong(value) >> 8); b[1] = (byte)CfgValue.GetLong(value); break;
                // Only hour, minute and second are taken from the entered time; its date is
                // ignored.
                default: System.DateTime t = CfgValue.GetDate(value); b[5] = (byte)t.Hour; b[6] = (byte)t.Minute; b[7] = (byte)t.Second; break;
            }
            // The array written back holds just this one window, built from the two strings, one
            // of which has just been edited.
            VarValue window = CfgValue.Items(DLMS_TYPE.Structure, new VarValue[] { CfgValue.Bytes(DLMS_TYPE.OctetString, times[0], memory), CfgValue.Bytes(DLMS_TYPE.OctetString, times[1], memory) }, memory);
            CfgValue.Write(Session, sender.ObisCode, 40, 4, CfgValue.Items(DLMS_TYPE.Array, new VarValue[] { window }, memory), memory);
        }

        /// <summary>
        /// A day given by number must exist in the month given by number.
        /// </summary>
        private static unsafe void СommunicationWindowBeforeWriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* day = configRequest.GetValue(0, 0), month = configRequest.GetValue(1, 0);
            // Only a month of 1 to 12 with a day of at most 31 is checked, so list values such as
            // 253 to 255 pass. Year 2000 is a leap year, so 29 February is accepted. For example,
            // day 31 with month 4 exceeds 30 and throws, which stops the write.
            if (day != null && month != null && CfgValue.GetLong(month) >= 1 && CfgValue.GetLong(month) <= 12
                && CfgValue.GetLong(day) <= 31 && CfgValue.GetLong(day) > System.DateTime.DaysInMonth(2000, (int)CfgValue.GetLong(month)))
            {
                throw new System.Exception("Такого дня нет в выбранном месяце");
            }
        }

        /// <summary>
        /// The filter word's bits: this layout has no bit 10; the Egypt layout adds bit 27.
        /// </summary>
        private static unsafe void FilterReadValue307(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Positions from 10 upward move up one bit: ParameterID 10 reads bit 11, and 12 reads
            // bit 13.
            int p = configRequest.ParameterID;
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.ReadBit(Session, sender.ObisCode, 1, 2, p < 10 ? p : p + 1));
        }

        private static unsafe void FilterWriteValue307(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            int p = configRequest.ParameterID;
            CfgValue.WriteBit(Session, sender.ObisCode, 1, 2, p < 10 ? p : p + 1, CfgValue.GetLong(configRequest.GetValue(0)));
        }

        private static unsafe void FilterReadValueEgypt(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            int p = configRequest.ParameterID;
            // ParameterID 0 to 13 map to the bit of the same number; anything from 14 upward, here
            // only the fifteenth parameter, maps to bit 27.
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.ReadBit(Session, sender.ObisCode, 1, 2, p < 14 ? p : 27));
        }

        private static unsafe void FilterWriteValueEgypt(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            int p = configRequest.ParameterID;
            CfgValue.WriteBit(Session, sender.ObisCode, 1, 2, p < 14 ? p : 27, CfgValue.GetLong(configRequest.GetValue(0)));
        }
    }
}
