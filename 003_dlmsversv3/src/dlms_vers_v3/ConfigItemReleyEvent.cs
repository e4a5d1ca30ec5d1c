/*
 * Builds the relay events page. One group links each of six limiters' two actions to the relay
 * script they run; the other links each register-monitor bit to the relays whose masks hold it.
 * ParameterID chooses the limiter or the monitor bit. The handlers read the COSEM attribute,
 * change only the requested part and write the whole value back. If either group fails to build,
 * the constructor's finally block disposes the item.
 */
using Zaltetra;
using Zaltetra.Config;

namespace dlms_vers_v3
{
    internal partial class ConfigItemReleyEvent : ConfigItem
    {
        private static bool ReadАvailabilityRelay;
        private static bool IsRelayАvailable;
        public ConfigItemReleyEvent(int idItem, int captionID, bool visible, bool egypt)
        {
            bool initSucceeded = false;
            try
            {
                base.Init(idItem, captionID, visible);
                AddGroupLims();
				AddGroupRegisterMonitor(egypt);
                initSucceeded = true;
            }
            finally
            {
                if (!initSucceeded)
                {
                    base.Dispose(true);
                }
            }
        }
        public static ConfigItem CreateItem(int idItem, int captionID, bool visible, bool egypt = false)
        {
 
            return new ConfigItemReleyEvent(idItem, captionID, visible, egypt);
        }
        private unsafe void AddGroupLims()
        {
            ConfigEditorEnumSource aa;
            ConfigParametr pp;
            ConfigGroup gg = new ConfigGroup(23392);
            AddGroup(gg);
            gg.AddValue(10634);
            gg.AddValue(10638);
            aa = new ConfigEditorEnumSource();
            // The value -1 means no script; the others match ReadValueLimiter's n = script[4] -
            // 200, so 2 stands for 0.0.10.0.202.255.
            aa.AddItem(23401, -1);
            aa.AddItem(23402, 0);
            aa.AddItem(23403, 1);
            aa.AddItem(23404, 2);
            aa.AddItem(23405, 3);
            aa.AddItem(23407, 5);
            int enum_2 = AddEditor(aa);
            int limitCounter = 0;
            do
            {
                // Captions run from 10609 to 10614, and ParameterID 0 to 5 indexes Limiters, so no
                // OBIS code is given here.
                pp = new ConfigParametr(limitCounter + 10609, ParameterAccessType.ReadWrite, -1);
                pp.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueLimiter);
                pp.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueLimiter);
                // Two editors for the two actions: over the threshold first, then under it.
                pp.AddEditor(enum_2);
                pp.AddEditor(enum_2);
                gg.AddParametr(pp);
                ++limitCounter;
            }
            while (limitCounter < 6);
        }

		/// <summary>
		/// The six limiters, by parameter, and the relays' register-monitor masks by flag (load
		/// relay, S1 to S3).
		/// </summary>
		static readonly CosemConst.CosemObjectM[] Limiters = { CeX07_Obises.CeX07.LIMITER1, CeX07_Obises.CeX07.LIMITER2, CeX07_Obises.CeX07.LIMITER3, CeX07_Obises.CeX07.LIMITER4, CeX07_Obises.CeX07.LIMITER5, CeX07_Obises.CeX07.LIMITER6 };
		/// <summary>
		/// Flag j of a register-monitor value stands for Monitors[j]: bit 0 for the load relay,
		/// then S1 to S3.
		/// </summary>
		static readonly CosemConst.CosemObjectM[] Monitors = { CeX07_Obises.CeX07.REGISTR_MONITOR_REL_LOAD, CeX07_Obises.CeX07.REGISTR_MONITOR_REL_S1, CeX07_Obises.CeX07.REGISTR_MONITOR_REL_S2, CeX07_Obises.CeX07.REGISTR_MONITOR_REL_S3 };

		/// <summary>
		/// The limiter's actions (class 71, attribute 11): over and under the threshold, each the
		/// relay script table it runs (0.0.10.0.200+n.255 gives n), -1 for none.
		/// </summary>
		private static unsafe void ReadValueLimiter(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
		{
			CosemConst.CosemObjectM limiter = Limiters[configRequest.ParameterID];
			string obis = limiter.Obis.ToString();
			dlms_vers.VARVALUE_CS actions = CfgValue.Read(Session, obis, 71, 11);
			for (int i = 0; i < 2; i++)
			{
				byte[] script = actions.Items[i].Items[0].Bytes;
				// Only a script whose third group is 10 and fifth is 200 to 205 counts.
				// 0.0.10.0.203.255 reads as 3; anything else reads as -1.
				CfgValue.SetLong(configRequest.GetValue(i), script[2] == 10 && script[4] >= 200 && script[4] <= 205 ? script[4] - 200 : -1);
			}
		}

		private static unsafe void WriteValueLimiter(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
		{
			CosemConst.CosemObjectM limiter = Limiters[configRequest.ParameterID];
			string obis = limiter.Obis.ToString();
			dlms_vers.VARVALUE_CS actions = CfgValue.Read(Session, obis, 71, 11);
			for (int i = 0; i < 2; i++)
			{
				VALUE* value = configRequest.GetValue(i);
				if (value == null)
					continue;
				long n = CfgValue.GetLong(value);
				// n = 2 writes 0.0.10.0.202.255 with item 1 set to 1, while a negative n writes
				// six zero bytes with item 1 set to 0.
				actions.Items[i].Items[0].Bytes = n < 0 ? new byte[6] : new byte[] { 0, 0, 10, 0, (byte)(200 + n), 255 };
				actions.Items[i].Items[1].IntValue = n < 0 ? 0 : 1;
			}
			System.Collections.Generic.List<System.IntPtr> memory = new System.Collections.Generic.List<System.IntPtr>();
			CfgValue.Write(Session, obis, 71, 11, CfgValue.Copy(actions, memory), memory);
		}

		/// <summary>
		/// Register monitor n (the parameter) acts on the relays whose mask holds bit n.
		/// </summary>
		private static unsafe void ReadValueRegisterMonitor(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
		{
			long flags = 0;
			for (int j = 0; j < Monitors.Length; j++)
				flags |= (CfgValue.Read(Session, Monitors[j].Obis.ToString(), (byte)Monitors[j].Ic, 2).IntValue >> configRequest.ParameterID & 1) << j;
			CfgValue.SetLong(configRequest.GetValue(0), flags);
		}

		private static unsafe void WriteValueRegisterMonitor(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
		{
			long flags = CfgValue.GetLong(configRequest.GetValue(0));
			for (int j = 0; j < Monitors.Length; j++)
			{
				// Each relay's mask has bit ParameterID cleared and then set from flag j. Flags 5
				// with ParameterID 1 set bit 1 in the load and S2 masks and clear it in S1 and S3.
				long mask = CfgValue.Read(Session, Monitors[j].Obis.ToString(), (byte)Monitors[j].Ic, 2).IntValue & ~(1L << configRequest.ParameterID);
				CfgValue.WriteSameType(Session, Monitors[j].Obis.ToString(), (byte)Monitors[j].Ic, 2, mask | (flags >> j & 1) << configRequest.ParameterID);
			}
		}
		private unsafe void AddGroupRegisterMonitor(bool egypt)
		{
			ConfigParametr pp;
			ConfigGroup gg = new ConfigGroup(23391);
			AddGroup(gg);
			gg.AddValue(10634);
			// Four flags, one for each Monitors entry and in the same order, which is the order
			// WriteValueRegisterMonitor uses for flags bit j.
			ConfigEditorByteFlags aa = new ConfigEditorByteFlags();
			aa.AddItem(23402, 1);
			aa.AddItem(23403, 1);
			aa.AddItem(23404, 1);
			aa.AddItem(23405, 1);
			// With egypt set there are three monitor parameters (captions 23173 to 23175),
			// otherwise two, so ParameterID covers bits 0 to 2 or 0 to 1.
			int masksCount = egypt ? 3 : 2;
			int bitMask = AddEditor(aa);
			int i = 0;
			do
			{
				pp = new ConfigParametr(i + 23173, ParameterAccessType.ReadWrite, 0);
				pp.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueRegisterMonitor);
				pp.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueRegisterMonitor);
				pp.AddEditor(bitMask);
				gg.AddParametr(pp);
				++i;
			}
			while (i < masksCount);
		}
	}
}
