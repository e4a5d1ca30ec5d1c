using Zaltetra.Config;

namespace dlms_vers_v3
{
    internal partial class ConfigItemReleyEvent : ConfigItem
    {
        /// <summary>
        /// These statics are separate from those of CItem_x07_Relay, even though they have the same
        /// names.
        /// </summary>
        private static bool ReadАvailabilityRelay;
        private static bool IsRelayАvailable;
        /// <summary>
        /// If either group builder throws, the partly built item is disposed and the exception
        /// propagates.
        /// </summary>
        public ConfigItemReleyEvent(int idItem, int captionID, bool visible, bool egypt)
        {
            bool initSucceeded = false;
            try
            {
                base.Init(idItem, captionID, visible);
                AddGroupLims();
				// egypt decides only how many register-monitor parameters are created.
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
        public static ConfigItem CreateItem(int idItem, int captionID, bool visible, bool egypt)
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
            // Choices go from -1 to 5, with 4 left out.
            aa.AddItem(23401, -1);
            aa.AddItem(23402, 0);
            aa.AddItem(23403, 1);
            aa.AddItem(23404, 2);
            aa.AddItem(23405, 3);
            aa.AddItem(23407, 5);
            int enum_2 = AddEditor(aa);
            int limitCounter = 0;
            // Six limit parameters, captions 10609..10614, each with two slots on the same enum.
            do
            {
                pp = new ConfigParametr(limitCounter + 10609, ParameterAccessType.ReadWrite, -1);
                pp.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueLimiter);
                pp.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueLimiter);
                pp.AddEditor(enum_2);
                pp.AddEditor(enum_2);
                gg.AddParametr(pp);
                ++limitCounter;
            }
            while (limitCounter < 6);
        }
		private unsafe void AddGroupRegisterMonitor(bool egypt)
		{
			ConfigParametr pp;
			ConfigGroup gg = new ConfigGroup(23391);
			AddGroup(gg);
			gg.AddValue(10634);
			ConfigEditorByteFlags aa = new ConfigEditorByteFlags();
			aa.AddItem(23402, 1);
			aa.AddItem(23403, 1);
			aa.AddItem(23404, 1);
			aa.AddItem(23405, 1);
			// The do/while runs at least once, so 2 or 3 parameters are created, with captions
			// from 23173.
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
