using Zaltetra.Config;
namespace dlms_vers_v3
{
    internal partial class CItem_x07_Relay : ConfigItem
    {
        /// <summary>
        /// Static flags are shared by every relay item of this class, so clearing them from any
        /// relay affects all of them. The names contain a non-Latin letter, so retyping them with a
        /// Latin A gives a different identifier.
        /// </summary>
        private int RelayIndex;
        private static bool ReadАvailabilityRelay, IsRelayАvailable;
        /// <summary>
        /// Builds the relay page for one relay. If any group builder throws, the finally block
        /// disposes the half-built item before the exception propagates.
        /// </summary>
        public CItem_x07_Relay(int idItem, int captionID, bool visible, RELAY_INDEXES relayIndex)
        {
            bool initSucceeded = false;
            try
            {
                base.Init(idItem, captionID, visible);
                RelayIndex = (int)relayIndex;
                // Index 0 is the load relay. It gets only disconnect mode and arbitrator groups,
                // with no mode or output groups.
                if ((int)relayIndex == 0)
                {
                    AddGroupReleyDisconnectMode();
                    AddGroupArbitrator();
                    initSucceeded = true;
                }
                else
                {
                    switch (relayIndex)
                    {
                        // Relays 2 and 3 use the reduced mode list that has no value 1.
                        case RELAY_INDEXES.RELAY2:
                        case RELAY_INDEXES.RELAY3:
                            AddGroupReleModeSign();
                            AddGroupOutMode();
                            AddGroupReleyDisconnectMode();
                            AddGroupArbitrator();
                            initSucceeded = true;
                            break;
                        default:
                            AddGroupReleMode();
                            AddGroupOutMode();
                            AddGroupReleyDisconnectMode();
                            AddGroupArbitrator();
                            initSucceeded = true;
                            break;
                    }
                }
            }
            finally
            {
                // Runs only when an exception skipped setting initSucceeded, so a constructor that
                // completes never disposes.
                if (!initSucceeded)
                {
                    base.Dispose(true);
                }
            }
        }
        /// <summary>
        /// Factory wrapper, so callers can register the item without naming this class.
        /// </summary>
        public static ConfigItem CreateItem(int idItem, int captionID, bool visible, RELAY_INDEXES relayIndex)
        {
            return new CItem_x07_Relay(idItem, captionID, visible, relayIndex);
        }
        /// <summary>
        /// Enum for disconnect control mode. Values 0..6 map to captions 10760..10766, then
        /// 129..134 map to 10768..10773. Values 7..128 are not offered.
        /// </summary>
        private int AddEditorDisconnectIcMode()
        {
            ConfigEditorEnumSource aa = new ConfigEditorEnumSource();
            int counter = 0;
            // The do/while runs exactly 7 times: counter 0 gives caption 10760, counter 6 gives
            // caption 10766.
            do
            {
                aa.AddItem(counter + 10760, counter);
                counter++;
            }
            while (counter < 7);
            aa.AddItem(10768, 129);
            aa.AddItem(10769, 130);
            aa.AddItem(10770, 131);
            aa.AddItem(10771, 132);
            aa.AddItem(10772, 133);
            aa.AddItem(10773, 134);
            return AddEditor(aa);
        }
        /// <summary>
        /// Relay mode choices 0, 1 and 2, plus 255 with caption 22425.
        /// </summary>
        private int AddEditorRelayMode()
        {
            ConfigEditorEnumSource aa = new ConfigEditorEnumSource();
            aa.AddItem(23217, 0);
            aa.AddItem(23218, 1);
            aa.AddItem(23219, 2);
            aa.AddItem(22425, 255);
            return AddEditor(aa);
        }
        /// <summary>
        /// Values 1..8 get captions 20417..20424, for example value 3 gets caption 20419. Value 255
        /// reuses caption 22425.
        /// </summary>
        private int AddEditorTmMode()
        {
            ConfigEditorEnumSource aa = new ConfigEditorEnumSource();
            int counter = 1;
            do
            {
                aa.AddItem(counter + 20416, counter);
                counter++;
            }
            while (counter <= 8);
            aa.AddItem(22425, 255);
            return AddEditor(aa);
        }
        private int AddEditorNormalOpen()
        {
            ConfigEditorEnumSource aa = new ConfigEditorEnumSource();
            aa.AddItem(23150, 0);
            aa.AddItem(23151, 1);
            return AddEditor(aa);
        }
        /// <summary>
        /// Single read/write parameter with choices 1 and 2. Both the read and the write first
        /// clear the shared availability flag.
        /// </summary>
        private unsafe void AddGroupAlgorithm()
        {
            ConfigParametr bb;
            ConfigEditorEnumSource aa;
            ConfigGroup cc = new ConfigGroup(10635);
            AddGroup(cc);
            cc.AddValue(6002);
            aa = new ConfigEditorEnumSource();
            aa.AddItem(10636, 1);
            aa.AddItem(10637, 2);
            int enum_ = AddEditor(aa);
            bb = new ConfigParametr(10635, ParameterAccessType.ReadWrite, -1, "0.0.164.170.4.255");
            bb.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(ResetReleАvailability);
            bb.OnBeforeRead += new ConfigParametr.ExecuteValueHandler(ResetReleАvailability);
            bb.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueAlgorithm);
            bb.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueAlgorithm);
            bb.AddEditor(enum_);
            cc.AddParametr(bb);
        }
        /// <summary>
        /// Output mode for this relay. The caption is offset by the index, so relay 1 gets caption
        /// 20438. Tag carries the index to the read and write handlers.
        /// </summary>
        private unsafe void AddGroupOutMode()
        {
            ConfigParametr bb;
            ConfigEditorEnumSource aa = new ConfigEditorEnumSource();
            aa.AddItem(20442, 0);
            aa.AddItem(20443, 1);
            int enum_ = AddEditor(aa);
            ConfigGroup cc = new ConfigGroup(20511);
            AddGroup(cc);
            cc.AddValue(6002);
            // All relays share the same register address. The handlers tell relays apart only
            // through Tag.
            bb = new ConfigParametr(RelayIndex + 20437, ParameterAccessType.ReadWrite, 2, "0.0.96.3.2.255");
            bb.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueDiscrOut);
            bb.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueDiscrOut);
            bb.Tag = RelayIndex;
            bb.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(ResetReleАvailability);
            bb.OnBeforeRead += new ConfigParametr.ExecuteValueHandler(ResetReleАvailability);
            bb.AddEditor(enum_);
            cc.AddParametr(bb);
        }
        /// <summary>
        /// Builds read-only state parameters. Choice 255 in each enum carries its own caption,
        /// separate from the real states.
        /// </summary>
        private unsafe void AddGroupState()
        {
            ConfigParametr item;
            ConfigEditorEnumSource aa = new ConfigEditorEnumSource();
            aa.AddItem(23234, 0);
            aa.AddItem(23235, 1);
            aa.AddItem(23237, 2);
            // Value 4 is added before 3, so the list shows them in that order.
            aa.AddItem(23241, 4);
            aa.AddItem(23240, 3);
            aa.AddItem(10636, 5);
            aa.AddItem(23242, 255);
            int enum_3 = AddEditor(aa);
            ConfigEditorEnumSource aa2 = new ConfigEditorEnumSource();
            aa2.AddItem(20442, 0);
            aa2.AddItem(20443, 1);
            aa2.AddItem(23243, 255);
            int enum_2 = AddEditor(aa2);
            ConfigEditorEnumSource aa3 = new ConfigEditorEnumSource();
            aa3.AddItem(23234, 0);
            aa3.AddItem(23235, 1);
            aa3.AddItem(23243, 255);
            int enum_1 = AddEditor(aa3);
            ConfigEditorBitMask aa4 = new ConfigEditorBitMask();
            int counter = 0;
            // Three bit-mask entries with captions 23173..23175, each added with value 1.
            do
            {
                aa4.AddItem(counter + 23173, 1);
                counter++;
            }
            while (counter < 3);
            int bitMask = AddEditor(aa4);
            ConfigGroup cc = new ConfigGroup(23236);
            AddGroup(cc);
            cc.AddValue(6002);
            item = new ConfigParametr(23239, ParameterAccessType.Read, 1, "");
            item.OnBeforeRead += new ConfigParametr.ExecuteValueHandler(ResetReleАvailability);

            // The load relay (index 0) reads its state through a different handler than the other
            // relays.
            if (RelayIndex == 0)
            {
                item.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueStateRelayLoad);
            }
            else
            {
                item.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueState);
            }

            item.Tag = RelayIndex;
            item.AddEditor(enum_3);
            cc.AddParametr(item);
            item = new ConfigParametr(23246, ParameterAccessType.Read, 1, "");
            item.OnBeforeRead += new ConfigParametr.ExecuteValueHandler(ResetReleАvailability);
			if (RelayIndex == 0)
			{
				item.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueStateRelayLoad);
			}
			else
			{
				item.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueState);
			}
			item.Tag = RelayIndex;
            item.AddEditor(enum_1);
            cc.AddParametr(item);
            item = new ConfigParametr(23238, ParameterAccessType.Read, 1, "");
            item.OnBeforeRead += new ConfigParametr.ExecuteValueHandler(ResetReleАvailability);
            if (RelayIndex == 0)
            {
                item.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueStateRelayLoad);
            }
            else
            {
                item.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueState);
            }

            item.Tag = RelayIndex;
            item.AddEditor(enum_2);
            cc.AddParametr(item);
            // Length -1 with an empty address: the value comes entirely from ReadValueStateEvent.
            item = new ConfigParametr(23247, ParameterAccessType.Read, -1, "");
            item.OnBeforeRead += new ConfigParametr.ExecuteValueHandler(ResetReleАvailability);
            item.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueStateEvent);
            item.Tag = RelayIndex;
            item.AddEditor(bitMask);
            cc.AddParametr(item);
            // This editor is registered but no parameter in this group uses it. Editor indices
            // returned later by AddEditor still count it.
            ConfigEditorIP iptableEditor = new ConfigEditorIP(0L, 10L);
            AddEditor(iptableEditor);
        }
        /// <summary>
        /// Mode list for relays 2 and 3: the same as AddEditorRelayMode but without value 1.
        /// </summary>
        private unsafe void AddGroupReleModeSign()
        {
            ConfigParametr item;
            ConfigEditorEnumSource aa2 = new ConfigEditorEnumSource();
            aa2.AddItem(23217, 0);
            aa2.AddItem(23219, 2);
            aa2.AddItem(22425, 255);
            int enum_1 = AddEditor(aa2);
            // Group caption is offset by the index, for example relay 2 gets 23230.
            ConfigGroup cc3 = new ConfigGroup(RelayIndex + 23228);
            AddGroup(cc3);
            cc3.AddValue(6002);
            // The second address field is RelayIndex - 1, so relay 2 reads "0.1.96.4.2.255" and
            // relay 3 reads "0.2.96.4.2.255".
            item = new ConfigParametr(23216, ParameterAccessType.ReadWrite, 0, string.Format("0.{0}.96.4.2.255", RelayIndex - 1));
            item.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueTmMode34);
            item.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueTmMode34);
            // Writes pass through CheckReleModeWrite rather than the plain availability reset.
            item.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(CheckReleModeWrite);
            item.OnBeforeRead += new ConfigParametr.ExecuteValueHandler(ResetReleАvailability);
            item.AddEditor(enum_1);
            item.Tag = RelayIndex;
            cc3.AddParametr(item);
        }
        /// <summary>
        /// Two parameters share one register address and one pair of handlers, relay mode and TM
        /// mode. Only the first one has a pre-write check.
        /// </summary>
        private unsafe void AddGroupReleMode()
        {
            ConfigParametr item, item2;
            int enum_1 = AddEditorRelayMode();
            int enumTm = AddEditorTmMode();
            ConfigGroup cc2 = new ConfigGroup(RelayIndex + 23228);
            AddGroup(cc2);
            cc2.AddValue(6002);
            // Relay 1 maps to "0.0.96.4.2.255"; each higher index raises the second field by one.
            item = new ConfigParametr((int)23216, ParameterAccessType.ReadWrite, 0, string.Format("0.{0}.96.4.2.255", RelayIndex - 1));
            item.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueTmMode);
            item.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueTmMode);
            item.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(CheckTMModeWrite);
            item.OnBeforeRead += new ConfigParametr.ExecuteValueHandler(ResetReleАvailability);
            item.AddEditor(enum_1);
            item.Tag = RelayIndex;
            cc2.AddParametr(item);
            item2 = new ConfigParametr((int)23225, ParameterAccessType.ReadWrite, 0, string.Format("0.{0}.96.4.2.255", RelayIndex - 1));
            item2.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueTmMode);
            item2.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueTmMode);
            item2.OnBeforeRead += new ConfigParametr.ExecuteValueHandler(ResetReleАvailability);
            item2.Tag = RelayIndex;
            item2.AddEditor(enumTm);
            cc2.AddParametr(item2);
        }
        /// <summary>
        /// Disconnect mode is added for every relay. The normally-open setting is added only for
        /// indices other than 0.
        /// </summary>
        private unsafe void AddGroupReleyDisconnectMode()
        {
            ConfigParametr item, item2;
            ConfigGroup cc;
            int enum_2;
            int enum_1 = AddEditorDisconnectIcMode();
            cc = new ConfigGroup(23227);
            AddGroup(cc);
            cc.AddValue(6002);
            item2 = new ConfigParametr((int)10718, ParameterAccessType.ReadWrite, 0, "");
            item2.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueRelayDisconnectIcMode);
            item2.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueRelayDisconnectIcMode);
            item2.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(ResetReleАvailability);
            item2.OnBeforeRead += new ConfigParametr.ExecuteValueHandler(ResetReleАvailability);
            item2.Tag = RelayIndex;
            item2.AddEditor(enum_1);
            cc.AddParametr(item2);
            if (RelayIndex != 0)
            {
                enum_2 = AddEditorNormalOpen();
                // All relays share this address. Tag selects which relay the handlers act on.
                item = new ConfigParametr((int)23152, ParameterAccessType.ReadWrite, -1, "0.0.96.4.4.255");
                item.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueNormalOpen);
                item.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueNormalOpen);
                item.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(ResetReleАvailability);
                item.OnBeforeRead += new ConfigParametr.ExecuteValueHandler(ResetReleАvailability);
                item.Tag = RelayIndex;
                item.AddEditor(enum_2);
                cc.AddParametr(item);
            }
        }
        /// <summary>
        /// Six demand-limit parameters (captions 10609..10614), each paired by position with one of
        /// the OBIS addresses below. The array length and the loop bound of 6 must stay equal.
        /// </summary>
        private unsafe void AddGroupLimsForRelayLoad()
        {
            ConfigParametr item;
            string[] OBIS_DEMAND_LIMIT;
            int counter_7;
            ConfigGroup cc = new ConfigGroup(10608);
            AddGroup(cc);
            cc.AddValue(10632);
            cc.AddValue(10633);
            int enumLimiter;
            ConfigEditorEnumSource aa = new ConfigEditorEnumSource();
            aa.AddItem(10603, 0);
            aa.AddItem(10604, 1);
            enumLimiter = AddEditor(aa);
            // Index i in this array belongs to caption 10609 + i.
            OBIS_DEMAND_LIMIT = new string[]
            {
                "0.0.17.0.0.255",
                "0.0.17.0.1.255",
                "0.0.17.0.2.255",
                "0.0.17.0.3.255",
                "0.0.17.0.4.255",
                "0.0.17.0.5.255",
            };
            counter_7 = 0;
            do
            {
                item = new ConfigParametr(counter_7 + 10609, ParameterAccessType.ReadWrite, -1, OBIS_DEMAND_LIMIT[counter_7]);
                item.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(ResetReleАvailability);
                item.OnBeforeRead += new ConfigParametr.ExecuteValueHandler(ResetReleАvailability);
                item.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueLimiter);
                item.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueLimiter);
				// Each parameter takes two editor slots, and both use the same enum.
				item.AddEditor(enumLimiter);
				item.AddEditor(enumLimiter);
                item.Tag = RelayIndex;
                cc.AddParametr(item);
                ++counter_7;
            }
            while (counter_7 < 6);
            // Three filter parameters (captions 23173..23175). Writes go through CheckValueFilter
            // first.
            int counter = 0;
            do
            {
                item = new ConfigParametr((int)counter + 23173, ParameterAccessType.ReadWrite, 0);
                item.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueFilter);
                item.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueFilter);
                item.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(CheckValueFilter);
                item.OnBeforeRead += new ConfigParametr.ExecuteValueHandler(ResetReleАvailability);
                item.Tag = RelayIndex;
                item.AddEditor(enumLimiter);
                item.AddEditor(enumLimiter);
                cc.AddParametr(item);
                ++counter;
            }
            while (counter < 3);
        }
        /// <summary>
        /// Three signal filters share captions 23173..23175 with the load-relay filters but use
        /// different handlers, and the choices are 1 then 0.
        /// </summary>
        private unsafe void AddGroupLimsForRelaySignal()
        {
            ConfigParametr item;
            int counter;
            ConfigEditorEnumSource aa;
            ConfigGroup cc = new ConfigGroup(23226);
            AddGroup(cc);
            cc.AddValue(6002);
            aa = new ConfigEditorEnumSource();
            aa.AddItem(23211, 1);
            aa.AddItem(23210, 0);
            int enumLimiter = AddEditor(aa);
            counter = 0;
            do
            {
                item = new ConfigParametr((int)counter + 23173, ParameterAccessType.ReadWrite, 0);
                item.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueFilterSignal);
                item.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueFilterSignal);
                item.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(ResetReleАvailability);
                item.OnBeforeRead += new ConfigParametr.ExecuteValueHandler(ResetReleАvailability);
                item.Tag = RelayIndex;
                item.AddEditor(enumLimiter);
                cc.AddParametr(item);
                ++counter;
            }
            while (counter < 3);
        }
        /// <summary>
        /// Eight arbitrator rules (captions 23253..23260), each with five editor slots: two on/off,
        /// two single-bit selectors, one numeric.
        /// </summary>
        private unsafe void AddGroupArbitrator()
        {
            ConfigParametr item;
            ConfigGroup cc = new ConfigGroup(23248);
            AddGroup(cc);
            cc.AddValue(23251);
            cc.AddValue(23252);
            cc.AddValue(23249);
            cc.AddValue(23250);
            cc.AddValue(23302);
            int counter1, counter2, captionCounter;
            ConfigEditorEnumSource aa = new ConfigEditorEnumSource();
            aa.AddItem(23300, 1);
            aa.AddItem(23301, 0);
            int enum_1 = AddEditor(aa);
            // Value 0 gets caption 23458, then each single bit gets the next caption: 1→23459,
            // 2→23460, ... 32768→23474.
            ConfigEditorEnumSource aa2 = new ConfigEditorEnumSource();
            aa2.AddItem(23458, 0);
            counter1 = 1;
            captionCounter = 23459;
            // counter1 doubles until it becomes 65536, which ends the loop, giving 16 bit entries.
            do
            {
                aa2.AddItem(captionCounter, counter1);
                captionCounter++;
                counter1 <<= 1;
            }
            while (counter1 < 32769);
            int enum_2 = AddEditor(aa2);
            // Numeric range editor from 0 to 10, used as the fifth editor of every rule.
            ConfigEditorIP iptableEditor = new ConfigEditorIP(0L, 10L);
            int iptable = AddEditor(iptableEditor);
            counter2 = 0;
            do
            {
                item = new ConfigParametr((int)counter2 + 23253, ParameterAccessType.ReadWrite, 20, "");
                item.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueArbitrator);
                item.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueArbitrator);
                item.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(ResetReleАvailability);
                item.OnBeforeRead += new ConfigParametr.ExecuteValueHandler(ResetReleАvailability);
                item.AddEditor(enum_1);
                item.AddEditor(enum_1);
                item.AddEditor(enum_2);
                item.AddEditor(enum_2);
                item.AddEditor(iptable);
                item.Tag = RelayIndex;
                cc.AddParametr(item);
                ++counter2;
            }
            while (counter2 < 8);
        }
        /// <summary>
        /// Write-only command offering choices 1 and 2. It has no read handler, so nothing is read
        /// back.
        /// </summary>
        private unsafe void AddGroupDirect()
        {
            ConfigParametr item;
            ConfigEditorEnumSource aa;
            ConfigGroup cc = new ConfigGroup(23233);
            AddGroup(cc);
            cc.AddValue(6002);
            aa = new ConfigEditorEnumSource();
            aa.AddItem(23244, 1);
            aa.AddItem(23245, 2);
            int enumType = AddEditor(aa);
            item = new ConfigParametr(23233, ParameterAccessType.Write, -1, "");
            item.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(ResetReleАvailability);
            item.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueDirect);
            item.Tag = RelayIndex;
            item.AddEditor(enumType);
            cc.AddParametr(item);
        }
        /// <summary>
        /// Shared handler for before-read and before-write events. It clears the static flag for
        /// every instance, not just the sender.
        /// </summary>
        private static unsafe void ResetReleАvailability(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ReadАvailabilityRelay = false;
        }
    }
}
