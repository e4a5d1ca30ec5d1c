using dlms_vers_v1;
using dlms_vers_v2;
using dlms_vers_v3;
using Designer;
using Zaltetra;

    class SupportMeters
    {
        private static ce208smpC2 Meterce208smpC2D = new ce208smpC2();
        private static ce208SmpS7 MeterCe208SmpS7D = new ce208SmpS7();
        private static Ce208Spodes MeterCe208SpodesD = new Ce208Spodes();
        private static Ce208Dlmsv1 MeterCe208DlmsV1D = new Ce208Dlmsv1();
        private static Ce208Spds1_9 MeterCe208Spodes1_9 = new Ce208Spds1_9();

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
