using dlms_vers_v1;
using dlms_vers_v2;
using dlms_vers_v3;
using Zaltetra;

    class SupportMeters
    {
        private static ce208smpC2 Meterce208smpC2D = new ce208smpC2();
        private static ce208SmpS7 MeterCe208SmpS7D = new ce208SmpS7();
        private static Ce208Spodes MeterCe208SpodesD = new Ce208Spodes();
        private static Ce208Dlmsv1 MeterCe208DlmsV1D = new Ce208Dlmsv1();
        private static Ce208Spds1_9 MeterCe208Spodes1_9 = new Ce208Spds1_9();
        private static Ce307_2 MeterCe307 = new Ce307_2();
        private static Ce308Smp MeterCe308Smp = new Ce308Smp();
        private static Ce207_2 MeterCe207 = new Ce207_2();
        private static Ce308Spodes MeterCe308Spodes = new Ce308Spodes();
        private static Ce308Spds1_9 MeterCe308Spodes1_9 = new Ce308Spds1_9();
        private static Ce308Egypt MeterCe308Egypt = new Ce308Egypt();
        private static Ce208Teltavan MeterCe208Teltavan = new Ce208Teltavan();

        /// <summary>
        /// The device IDs the host is given (GetSupportDeviceDescription): each meter's place in
        /// Meters (Module1.DeviceDescs names them in the same order). The journals of 4 and 5 are read
        /// by index (JournalSpodes).
        /// </summary>
        internal static readonly int[] DeviceIDs = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
        private static IMeter[] Meters = { Meterce208smpC2D, MeterCe208SmpS7D, MeterCe208SpodesD, MeterCe208DlmsV1D, MeterCe208Spodes1_9, MeterCe307,
            MeterCe308Smp, MeterCe207, MeterCe308Spodes, MeterCe308Spodes1_9, MeterCe308Egypt, MeterCe208Teltavan };
        private static bool[] Built = new bool[Meters.Length];

        /// <summary>
        /// The meter of the device ID, its sections built before its first use; null for an ID the
        /// module does not know.
        /// </summary>
        public static IMeter GetMeter(int DeviceID)
        {
            if (DeviceID < 0 || DeviceID >= Meters.Length)
            {
                return null;
            }
            if (!Built[DeviceID])
            {
                InitMeter(Meters[DeviceID]);
                Built[DeviceID] = true;
            }
            return Meters[DeviceID];
        }

        /// <summary>
        /// Every section is built before CreateFuncSection, since function groups link ids from the
        /// command, config and state sections.
        /// </summary>
        private static void InitMeter(IMeter meter)
        {
            meter.CreateCommandSection();
            meter.CreateConfigSection();
            meter.CreateDataSection();
            meter.CreateInfoSection();
            meter.CreateJournalSection();
            meter.CreateStateSection();
            meter.CreateTimeSection();
            meter.CreateFuncSection();
        }
    }
