/*
 * Builds a relay configuration page for a meter, along with the handlers that move its values to
 * and from the meter's DLMS/COSEM objects. The constructor chooses which groups to add from the
 * relay index. Each Add* method first registers its editors with AddEditor, then creates
 * ConfigParametr entries that carry the relay index in Tag and hook static read, write and check
 * handlers. At run time a handler turns Tag and the request's ParameterID into an OBIS code, class
 * and attribute, then reads the object; a write patches only the requested part and writes the
 * whole value back. Every before-read hook, and most before-execute hooks, clear the static
 * ReadАvailabilityRelay flag.
 */
using Zaltetra;
using Zaltetra.Config;
using dlms_vers;
using static dlms_vers.Prot;
namespace dlms_vers_v3
{
    /// <summary>
    /// The relay a relay page is for: 0 the load relay, 1 to 4 the relays that follow, under the
    /// names the meters use.
    /// </summary>
    internal enum RELAY_INDEXES
    {
        /// <summary>
        /// Names on one line share a value, so a case label RELAY2 also matches RELE2,
        /// Relay_2_Index and the other aliases of 2. For a value with several names, ToString may
        /// return any one of them.
        /// </summary>
        RELE_LOAD = 0, Relay_Common_Index = 0, RI_EXTERNAL = 0, Spodes = 0, RELAY_MANAGMENT_RELEASE = 0,
        RELAY1 = 1, RELE1 = 1, Relay1 = 1, RI_1 = 1, Relay_1_Index = 1, RELAY_MANAGEMENT_LOAD_DISCONNECTION_A_PHASE = 1,
        RELAY2 = 2, RELE2 = 2, Relay2 = 2, RI_2 = 2, Relay_2_Index = 2, RELAY_MANAGEMENT_LOAD_DISCONNECTION_B_PHASE = 2,
        RELAY3 = 3, RELE3 = 3, Relay3 = 3, RI_3 = 3, Relay_3_Index = 3, RELAY_MANAGEMENT_LOAD_DISCONNECTION_C_PHASE = 3,
        RELAY4 = 4, RELE4 = 4, Relay4 = 4, RI_4 = 4, Relay_4_Index = 4, RELAY_MANAGMENT_EVENT_ALARM = 4
    }

    internal partial class CItem_x07_Relay : ConfigItem
    {
        /// <summary>
        /// The relay index (0 to 4) is set before any group is added. Every Add* method copies it
        /// into Tag, and several build caption IDs or OBIS codes from it.
        /// </summary>
        private int RelayIndex;
        /// <summary>
        /// These are static, so every instance of this class shares them; ResetReleАvailability
        /// clears ReadАvailabilityRelay no matter which page triggered it.
        /// </summary>
        private static bool ReadАvailabilityRelay, IsRelayАvailable;
        public CItem_x07_Relay(int idItem, int captionID, bool visible, RELAY_INDEXES relayIndex)
        {
            // This flag becomes true only after every chosen group has been added. If any Add*
            // call throws, the finally block disposes the half-built item and the exception still
            // propagates to the caller.
            bool initSucceeded = false;
            try
            {
                base.Init(idItem, captionID, visible);
                // RelayIndex must be assigned before the Add* calls, because they read it for Tag,
                // captions and OBIS codes.
                RelayIndex = (int)relayIndex;
                // The load relay (index 0) gets only the disconnect-mode and arbitrator groups; no
                // output-bit or mode-structure group is built for it.
                if ((int)relayIndex == 0)
                {
                    AddGroupReleyDisconnectMode();
                    AddGroupArbitrator();
                    initSucceeded = true;
                }
                else
                {
                    // Relays 2 and 3 get the signal-relay mode group. Relays 1 and 4, and any
                    // other nonzero index, fall to the default branch with the full mode and
                    // telemetry group.
                    switch (relayIndex)
                    {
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
                if (!initSucceeded)
                {
                    base.Dispose(true);
                }
            }
        }
        public static ConfigItem CreateItem(int idItem, int captionID, bool visible, RELAY_INDEXES relayIndex)
        {
            return new CItem_x07_Relay(idItem, captionID, visible, relayIndex);
        }
        /// <summary>
        /// Disconnect-control modes: values 0 to 6 with captions 10760 to 10766 (counter + 10760),
        /// then values 129 to 134 with captions 10768 to 10773. The returned number is the editor
        /// handle that parameters pass to their own AddEditor.
        /// </summary>
        private int AddEditorDisconnectIcMode()
        {
            ConfigEditorEnumSource aa = new ConfigEditorEnumSource();
            int counter = 0;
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
        private int AddEditorRelayMode()
        {
            ConfigEditorEnumSource aa = new ConfigEditorEnumSource();
            // Mode choices 0, 1, 2 and 255. CheckTMModeWrite treats 2 as the mode that needs a
            // telemetry channel.
            aa.AddItem(23217, 0);
            aa.AddItem(23218, 1);
            aa.AddItem(23219, 2);
            aa.AddItem(22425, 255);
            return AddEditor(aa);
        }
        private int AddEditorTmMode()
        {
            ConfigEditorEnumSource aa = new ConfigEditorEnumSource();
            // Channels 1 to 8 get captions 20417 to 20424 (counter + 20416). The loop stops once
            // counter reaches 9, and 255 is appended last; CheckTMModeWrite rejects that value
            // while the mode is 2.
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
        /// <summary>
        /// Two choices, 0 and 1, which WriteValueNormalOpen stores as a single bit of the
        /// normally-open word.
        /// </summary>
        private int AddEditorNormalOpen()
        {
            ConfigEditorEnumSource aa = new ConfigEditorEnumSource();
            aa.AddItem(23150, 0);
            aa.AddItem(23151, 1);
            return AddEditor(aa);
        }
        /// <summary>
        /// Load management algorithm group: one read-write value at 0.0.164.170.4.255 offering 1 or
        /// 2, read and written as class 1 attribute 2 by the handlers hooked below.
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
        /// The relay's discrete-output bit in the word at 0.0.96.3.2.255. The handlers use Tag - 1
        /// as the bit, so relay 3 maps to bit 2. The 0/1 enum is registered before the group
        /// because the parameter needs its handle.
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
            // The caption depends on the relay, for example 20439 for relay 2.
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
        /// Four read-only parameters whose order matters. ReadValueState picks its object by
        /// ParameterID, the parameter's index in the group. So the first parameter (23239) shows
        /// the control state, the second (23246) the output and the third (23238) the state object.
        /// The fourth reads the monitor mask through ReadValueStateEvent.
        /// </summary>
        private unsafe void AddGroupState()
        {
            ConfigParametr item;
            ConfigEditorEnumSource aa = new ConfigEditorEnumSource();
            aa.AddItem(23234, 0);
            aa.AddItem(23235, 1);
            aa.AddItem(23237, 2);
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
            // Three bit choices, captioned 23173 to 23175, one for each of monitor bits 0 to 2;
            // this matches the & 7 in ReadValueStateEvent.
            ConfigEditorBitMask aa4 = new ConfigEditorBitMask();
            int counter = 0;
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

            // The load relay's reads go through ReadValueStateRelayLoad, which ends in the same
            // ReadValueState with Tag 0.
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
            item = new ConfigParametr(23247, ParameterAccessType.Read, -1, "");
            item.OnBeforeRead += new ConfigParametr.ExecuteValueHandler(ResetReleАvailability);
            item.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueStateEvent);
            item.Tag = RelayIndex;
            item.AddEditor(bitMask);
            cc.AddParametr(item);
            ConfigEditorIP iptableEditor = new ConfigEditorIP(0L, 10L);
            AddEditor(iptableEditor);
        }
        /// <summary>
        /// Mode group for signal relays 2 and 3. It covers only item 0 of the mode structure and
        /// offers 0, 2 and 255 but not 1; CheckReleModeWrite also refuses 1 before a write. The
        /// second OBIS group is RelayIndex - 1, so relay 2 uses 0.1.96.4.2.255.
        /// </summary>
        private unsafe void AddGroupReleModeSign()
        {
            ConfigParametr item;
            ConfigEditorEnumSource aa2 = new ConfigEditorEnumSource();
            aa2.AddItem(23217, 0);
            aa2.AddItem(23219, 2);
            aa2.AddItem(22425, 255);
            int enum_1 = AddEditor(aa2);
            ConfigGroup cc3 = new ConfigGroup(RelayIndex + 23228);
            AddGroup(cc3);
            cc3.AddValue(6002);
            item = new ConfigParametr(23216, ParameterAccessType.ReadWrite, 0, string.Format("0.{0}.96.4.2.255", RelayIndex - 1));
            item.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueTmMode34);
            item.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueTmMode34);
            item.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(CheckReleModeWrite);
            item.OnBeforeRead += new ConfigParametr.ExecuteValueHandler(ResetReleАvailability);
            item.AddEditor(enum_1);
            item.Tag = RelayIndex;
            cc3.AddParametr(item);
        }
        /// <summary>
        /// Mode group for relays 1 and 4. It has two parameters on the same mode structure at
        /// 0.{RelayIndex-1}.96.4.2.255: the first edits item 0 (the mode) and the second edits item
        /// 1 (the telemetry channel). Relay 1 gives 0.0.96.4.2.255 and relay 4 gives
        /// 0.3.96.4.2.255.
        /// </summary>
        private unsafe void AddGroupReleMode()
        {
            ConfigParametr item, item2;
            int enum_1 = AddEditorRelayMode();
            int enumTm = AddEditorTmMode();
            ConfigGroup cc2 = new ConfigGroup(RelayIndex + 23228);
            AddGroup(cc2);
            cc2.AddValue(6002);
            item = new ConfigParametr((int)23216, ParameterAccessType.ReadWrite, 0, string.Format("0.{0}.96.4.2.255", RelayIndex - 1));
            item.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueTmMode);
            item.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueTmMode);
            // Only the mode parameter carries the channel check; the channel parameter below has
            // no before-execute hook.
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
        /// Disconnect-mode group, added for every relay. It edits attribute 4 of the relay's class
        /// 70 object, found from Tag through RelayObis, so no OBIS code is given here.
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
            // Nonzero relays also get a normally-open bit at 0.0.96.4.4.255. It is read and
            // written as bit Tag - 1, in the same way as the discrete outputs.
            if (RelayIndex != 0)
            {
                enum_2 = AddEditorNormalOpen();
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
        /// Limits for the load relay. There are six limiter parameters, captions 10609 to 10614,
        /// each bound to 0.0.17.0.n.255 with two 0/1 values for the actions over and under the
        /// threshold. Then come three filter parameters, captions 23173 to 23175, each with a
        /// disconnect value and a connect value.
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
            OBIS_DEMAND_LIMIT = new string[]
            {
                "0.0.17.0.0.255",
                "0.0.17.0.1.255",
                "0.0.17.0.2.255",
                "0.0.17.0.3.255",
                "0.0.17.0.4.255",
                "0.0.17.0.5.255",
            };
            // The loop runs six times, once for each OBIS in the array; counter_7 both indexes the
            // array and offsets the caption.
            counter_7 = 0;
            do
            {
                item = new ConfigParametr(counter_7 + 10609, ParameterAccessType.ReadWrite, -1, OBIS_DEMAND_LIMIT[counter_7]);
                item.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(ResetReleАvailability);
                item.OnBeforeRead += new ConfigParametr.ExecuteValueHandler(ResetReleАvailability);
                item.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueLimiter);
                item.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueLimiter);
				item.AddEditor(enumLimiter);
				item.AddEditor(enumLimiter);
                item.Tag = RelayIndex;
                cc.AddParametr(item);
                ++counter_7;
            }
            while (counter_7 < 6);
            int counter = 0;
            do
            {
                // No OBIS code is given because the filter handlers build it from Tag with
                // FilterObis.
                item = new ConfigParametr((int)counter + 23173, ParameterAccessType.ReadWrite, 0);
                item.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueFilter);
                item.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueFilter);
                // CheckValueFilter runs before a write and rejects a monitor that would both
                // disconnect and connect the relay.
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
        /// Filter for a signal relay: three parameters with one 0/1 value each, each mapped
        /// straight to filter bit ParameterID, with no disconnect/connect pair.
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
        /// Arbitrator group: eight actor parameters, captions 23253 to 23260. Each has five values,
        /// in the order ReadValueArbitrator fills them: permission for action 0, permission for
        /// action 1, weighting for action 0, weighting for action 1, and the most recent request as
        /// text.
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
            ConfigEditorEnumSource aa2 = new ConfigEditorEnumSource();
            aa2.AddItem(23458, 0);
            // Weightings are 0 and then the powers of two 1, 2, 4 up to 32768, captioned 23459 to
            // 23474. The loop adds while counter1 < 32769, so the shift to 65536 ends it after 16
            // powers.
            counter1 = 1;
            captionCounter = 23459;
            do
            {
                aa2.AddItem(captionCounter, counter1);
                captionCounter++;
                counter1 <<= 1;
            }
            while (counter1 < 32769);
            int enum_2 = AddEditor(aa2);
            // This editor is attached last, as the fifth value, which receives the binary string
            // of the recent request.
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
        /// Direct command: a write-only parameter whose value, 1 or 2, is the method number that
        /// WriteValueDirect invokes on the relay's disconnect control.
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
        /// Hooked as a before-read or before-execute handler. It ignores its arguments and clears
        /// the static flag shared by every instance.
        /// </summary>
        private static unsafe void ResetReleАvailability(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ReadАvailabilityRelay = false;
        }

        /// <summary>
        /// The objects of relay k (sender.Tag): its disconnect control (class 70) and arbitrator
        /// (class 12) at 0.k.96.3.10.255, its state (class 1) there too, its filter (class 3) at
        /// 0.0.25.9.0.k+1, its register-monitor mask and its script table 0.0.10.0.200+k.255.
        /// </summary>
        static string RelayObis(int k)
        {
            // k goes into the second OBIS group: relay 2 gives 0.2.96.3.10.255, and the load relay
            // gives 0.0.96.3.10.255.
            return string.Format("0.{0}.96.3.10.255", k);
        }

        /// <summary>
        /// The filter of relay k is object k + 1, so the load relay uses 0.0.25.9.0.1 and relay 3
        /// uses 0.0.25.9.0.4.
        /// </summary>
        static string FilterObis(int k)
        {
            return string.Format("0.0.25.9.0.{0}", k + 1);
        }

        /// <summary>
        /// Indexed by Tag, so the five entries cover relay indexes 0 to 4 in order; a Tag above 4
        /// throws IndexOutOfRangeException.
        /// </summary>
        static readonly CosemConst.CosemObjectM[] Monitors = { CeX07_Obises.CeX07.REGISTR_MONITOR_REL_LOAD, CeX07_Obises.CeX07.REGISTR_MONITOR_REL_S1, CeX07_Obises.CeX07.REGISTR_MONITOR_REL_S2, CeX07_Obises.CeX07.REGISTR_MONITOR_REL_S3, CeX07_Obises.CeX07.REGISTR_MONITOR_REL_S4 };

        /// <summary>
        /// A plain number of a data object (the load management algorithm).
        /// </summary>
        private static unsafe void ReadValueAlgorithm(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Uses the OBIS code fixed when the parameter was built, unlike the relay handlers,
            // which derive it from Tag.
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, sender.ObisCode, 1, 2).IntValue);
        }

        private static unsafe void WriteValueAlgorithm(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.WriteSameType(Session, sender.ObisCode, 1, 2, CfgValue.GetLong(configRequest.GetValue(0)));
        }

        /// <summary>
        /// Relays 1 to 4 each have one bit (k - 1) in the words of discrete outputs and of
        /// normally open contacts.
        /// </summary>
        private static unsafe void ReadValueDiscrOut(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Tag 1 to 4 gives bits 0 to 3. The constructor adds output and normally-open
            // parameters only for nonzero relays, so Tag is never 0 here.
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.ReadBit(Session, sender.ObisCode, 1, 2, sender.Tag - 1));
        }

        private static unsafe void WriteValueDiscrOut(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.WriteBit(Session, sender.ObisCode, 1, 2, sender.Tag - 1, CfgValue.GetLong(configRequest.GetValue(0)));
        }

        private static unsafe void ReadValueNormalOpen(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // The bit logic is the same; only the object differs, because sender.ObisCode is
            // 0.0.96.4.4.255 for this parameter.
            ReadValueDiscrOut(sender, Session, configRequest, pProcessCallBack);
        }

        private static unsafe void WriteValueNormalOpen(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            WriteValueDiscrOut(sender, Session, configRequest, pProcessCallBack);
        }

        /// <summary>
        /// The state page: the control state (attribute 3), the output (2) and the state object.
        /// </summary>
        private static unsafe void ReadValueState(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            string obis = RelayObis(sender.Tag);
            // ParameterID 0 reads the control state (class 70, attribute 3), 1 reads the output
            // (class 70, attribute 2), and any other value reads the class 1 value at the same
            // OBIS.
            VARVALUE_CS value = configRequest.ParameterID == 0 ? CfgValue.Read(Session, obis, 70, 3) : configRequest.ParameterID == 1 ? CfgValue.Read(Session, obis, 70, 2) : CfgValue.Read(Session, obis, 1, 2);
            CfgValue.SetLong(configRequest.GetValue(0), value.IntValue);
        }

        private static unsafe void ReadValueStateRelayLoad(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // For Tag 0 this reads the objects at 0.0.96.3.10.255.
            ReadValueState(sender, Session, configRequest, pProcessCallBack);
        }

        /// <summary>
        /// The register monitors (bits 0 to 2) that act on the relay.
        /// </summary>
        private static unsafe void ReadValueStateEvent(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Tag picks the relay's register-monitor mask. The & 7 keeps bits 0 to 2, so a mask of
            // 13 (1101 in binary) shows as 5.
            CosemConst.CosemObjectM monitor = Monitors[sender.Tag];
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, monitor.Obis.ToString(), (byte)monitor.Ic, 2).IntValue & 7);
        }

        /// <summary>
        /// Whether the limiter's action over (value 0) and under (value 1) the threshold runs this
        /// relay's script table.
        /// </summary>
        private static unsafe void ReadValueLimiter(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Attribute 11 holds two actions, over the threshold and then under it. Item 0 of each
            // is the referenced script's OBIS as a byte string.
            VARVALUE_CS actions = CfgValue.Read(Session, sender.ObisCode, 71, 11);
            for (int i = 0; i < 2; i++)
            {
                byte[] script = actions.Items[i].Items[0].Bytes;
                // An action counts as this relay's when the script OBIS has 10 in its third group
                // and 200 + Tag in its fifth. Relay 1, for example, looks for 0.0.10.0.201.255;
                // anything else reads as 0.
                CfgValue.SetLong(configRequest.GetValue(i), script[2] == 10 && script[4] == 200 + sender.Tag ? 1 : 0);
            }
        }

        private static unsafe void WriteValueLimiter(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Both actions are read first, only those with a value in the request are replaced,
            // and the whole attribute is written back so an untouched action keeps its script.
            VARVALUE_CS actions = CfgValue.Read(Session, sender.ObisCode, 71, 11);
            for (int i = 0; i < 2; i++)
            {
                if (configRequest.GetValue(i) == null)
                    continue;
                bool on = CfgValue.GetLong(configRequest.GetValue(i)) != 0;
                // On writes script 0.0.10.0.(200+Tag).255 with item 1 set to 1; off writes six
                // zero bytes with item 1 set to 0.
                actions.Items[i].Items[0].Bytes = on ? new byte[] { 0, 0, 10, 0, (byte)(200 + sender.Tag), 255 } : new byte[6];
                actions.Items[i].Items[1].IntValue = on ? 1 : 0;
            }
            // Collects the native buffers that Copy allocates for the structure; the same list is
            // handed to Write with it.
            System.Collections.Generic.List<System.IntPtr> memory = new System.Collections.Generic.List<System.IntPtr>();
            CfgValue.Write(Session, sender.ObisCode, 71, 11, CfgValue.Copy(actions, memory), memory);
        }

        /// <summary>
        /// The relay's filter: register monitor i (the parameter) disconnects the relay with bit
        /// 2i and connects it with bit 2i + 1; a signal relay has one bit, i.
        /// </summary>
        private static unsafe void ReadValueFilter(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Monitor ParameterID owns two filter bits: 2i for disconnect (value 0) and 2i + 1 for
            // connect (value 1). Parameter 2, for example, reads bits 4 and 5.
            for (int j = 0; j < 2; j++)
                CfgValue.SetLong(configRequest.GetValue(j), CfgValue.ReadBit(Session, FilterObis(sender.Tag), 3, 2, 2 * configRequest.ParameterID + j));
        }

        private static unsafe void WriteValueFilter(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Only the values present in the request are written, so a single-sided change leaves
            // the other bit as it is.
            for (int j = 0; j < 2; j++)
                if (configRequest.GetValue(j) != null)
                    CfgValue.WriteBit(Session, FilterObis(sender.Tag), 3, 2, 2 * configRequest.ParameterID + j, CfgValue.GetLong(configRequest.GetValue(j)));
        }

        private static unsafe void CheckValueFilter(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // A missing value counts as not set. Only a request that sets both disconnect and
            // connect to nonzero for one monitor is rejected.
            VALUE* off = configRequest.GetValue(0), on = configRequest.GetValue(1);
            if (off != null && on != null && CfgValue.GetLong(off) != 0 && CfgValue.GetLong(on) != 0)
                throw new System.Exception("Одно событие не может и отключать, и включать реле");
        }

        private static unsafe void ReadValueFilterSignal(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Signal relays use one bit per monitor: parameter i maps to filter bit i.
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.ReadBit(Session, FilterObis(sender.Tag), 3, 2, configRequest.ParameterID));
        }

        private static unsafe void WriteValueFilterSignal(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.WriteBit(Session, FilterObis(sender.Tag), 3, 2, configRequest.ParameterID, CfgValue.GetLong(configRequest.GetValue(0)));
        }

        /// <summary>
        /// The relay's mode settings: a structure whose item 0 is the mode and item 1 the
        /// telemetry channel; a parameter's index is its item.
        /// </summary>
        private static unsafe void ReadValueTmMode(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // ParameterID chooses the structure item: 0 is the mode and 1 is the telemetry
            // channel.
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, sender.ObisCode, 1, 2).Items[configRequest.ParameterID].IntValue);
        }

        private static unsafe void WriteValueTmMode(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // The whole structure is read first so the item not being written keeps its value on
            // the meter.
            VARVALUE_CS mode = CfgValue.Read(Session, sender.ObisCode, 1, 2);
            mode.Items[configRequest.ParameterID].IntValue = CfgValue.GetLong(configRequest.GetValue(0));
            System.Collections.Generic.List<System.IntPtr> memory = new System.Collections.Generic.List<System.IntPtr>();
            CfgValue.Write(Session, sender.ObisCode, 1, 2, CfgValue.Copy(mode, memory), memory);
        }

        private static unsafe void ReadValueTmMode34(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Signal relays share the same structure at 0.{RelayIndex-1}.96.4.2.255; only the
            // checks and offered choices differ.
            ReadValueTmMode(sender, Session, configRequest, pProcessCallBack);
        }

        private static unsafe void WriteValueTmMode34(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            WriteValueTmMode(sender, Session, configRequest, pProcessCallBack);
        }

        /// <summary>
        /// Mode 2 (by telemetry) needs its channel.
        /// </summary>
        private static unsafe void CheckTMModeWrite(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // The write fails only when the mode is 2 and the channel is 255. If either value is
            // missing from the request, the check passes.
            VALUE* mode = configRequest.GetValue(0, 0), channel = configRequest.GetValue(1, 0);
            if (mode != null && CfgValue.GetLong(mode) == 2 && channel != null && CfgValue.GetLong(channel) == 255)
                throw new System.Exception("Для управления по телеметрии не задан канал");
        }

        /// <summary>
        /// A signal relay does not switch the load (mode 1).
        /// </summary>
        private static unsafe void CheckReleModeWrite(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* mode = configRequest.GetValue(0);
            // Used only by the signal-relay mode group, whose enum already lacks the value 1.
            if (mode != null && CfgValue.GetLong(mode) == 1)
                throw new System.Exception("Сигнальное реле не управляет нагрузкой");
        }

        /// <summary>
        /// The disconnect control's mode (class 70, attribute 4).
        /// </summary>
        private static unsafe void ReadValueRelayDisconnectIcMode(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Attribute 4 of the relay's class 70 object; Tag selects the object through
            // RelayObis.
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, RelayObis(sender.Tag), 70, 4).IntValue);
        }

        private static unsafe void WriteValueRelayDisconnectIcMode(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // The value is sent typed as a DLMS enum, carrying the number chosen in the editor,
            // for example 129.
            CfgValue.Write(Session, RelayObis(sender.Tag), 70, 4, DLMS_TYPE.Enum, CfgValue.GetLong(configRequest.GetValue(0)));
        }

        /// <summary>
        /// Disconnects (1) or connects (2) the relay by its disconnect control's method.
        /// </summary>
        private static unsafe void WriteValueDirect(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // The method takes an integer 0 argument. The request value, 1 or 2, is cast to a byte
            // and used as the method number.
            VarValue param = CfgValue.Num(DLMS_TYPE.Integer, 0);
            dll.dlms_ExecuteAction(Session, RelayObis(sender.Tag), 70, (byte)CfgValue.GetLong(configRequest.GetValue(0)), &param);
        }

        /// <summary>
        /// Actor i (the parameter) of the relay's arbitrator (class 12): its permission for
        /// actions 0 and 1 (bits of permissions_table, attribute 3), its weighting of each
        /// (weightings_table, 4) and its most recent request (5) as bits.
        /// </summary>
        private static unsafe void ReadValueArbitrator(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            string obis = RelayObis(sender.Tag);
            // ParameterID is the actor index i, which selects the i-th entry of each table.
            int i = configRequest.ParameterID;
            byte[] permissions = CfgValue.Read(Session, obis, 12, 3).Items[i].Bytes;
            VARVALUE_CS weightings = CfgValue.Read(Session, obis, 12, 4).Items[i];
            for (int j = 0; j < 2; j++)
            {
                // The permission for action j is bit 7 - j of the actor's first byte, since -
                // binds before >> and >> before &. A byte 0xC0 gives 1 and 1; 0x40 gives 0 and 1.
                CfgValue.SetLong(configRequest.GetValue(j), permissions[0] >> 7 - j & 1);
                CfgValue.SetLong(configRequest.GetValue(j + 2), weightings.Items[j].IntValue);
            }
            byte[] recent = CfgValue.Read(Session, obis, 12, 5).Items[i].Bytes;
            // The recent request is shown as eight binary digits, most significant first, so 5
            // becomes 00000101.
            CfgValue.SetText(configRequest.GetValue(4), System.Convert.ToString(recent[0], 2).PadLeft(8, '0'));
        }

        private static unsafe void WriteValueArbitrator(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            string obis = RelayObis(sender.Tag);
            int i = configRequest.ParameterID;
            // Both tables are read whole so the other actors' entries go back unchanged.
            VARVALUE_CS permissions = CfgValue.Read(Session, obis, 12, 3), weightings = CfgValue.Read(Session, obis, 12, 4);
            for (int j = 0; j < 2; j++)
            {
                if (configRequest.GetValue(j) != null)
                    permissions.Items[i].Bytes[0] = (byte)(permissions.Items[i].Bytes[0] & ~(0x80 >> j) | (CfgValue.GetLong(configRequest.GetValue(j)) != 0 ? 0x80 >> j : 0));
                if (configRequest.GetValue(j + 2) != null)
                    weightings.Items[i].Items[j].IntValue = CfgValue.GetLong(configRequest.GetValue(j + 2));
            }
            System.Collections.Generic.List<System.IntPtr> memory = new System.Collections.Generic.List<System.IntPtr>();
            // Both attributes are written even if only one value changed, with permissions first,
            // and they share one memory list.
            CfgValue.Write(Session, obis, 12, 3, CfgValue.Copy(permissions, memory), memory);
            CfgValue.Write(Session, obis, 12, 4, CfgValue.Copy(weightings, memory), memory);
        }
    }
}
