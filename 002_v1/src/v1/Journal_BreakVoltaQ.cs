/*
 * Formats outage events from a journal into display text. The constructor registers caption and
 * source, starts an empty event list and stores the log number, write flag and maximum count.
 * GetText combines the outage kind with a duration string that SecToDT builds from the event's hex
 * fields.
 */
using static ce308.Prot;

namespace v1
{
    class Journal_BreakVoltaQ : Journal_ElPL
    {
        public Journal_BreakVoltaQ(int CaptionID, int SourceID, int logNumber, bool isWriteJournal, int maxCount)
            : base()
        {
            this.Init(CaptionID, SourceID);

            this.list = new Zaltetra.Journal.JournalEventList();
            this.list.ClearList();

            this.logNumber = logNumber;
            this.isWriteJournal = isWriteJournal;
            this.maxCount = maxCount;

            this.IsReadCssd = true;

        }

        /// <summary>
        /// для разбора строки даты-времени
        /// </summary>
        /// <returns></returns>
        public static string SecToDT(ulong sec, ulong ms)
        {
            ulong hours = sec / 3600;
            // For example, sec 3725 gives hours 1, min 2 and s 5, which prints as "1:02:05". Hours
            // are not wrapped at 24 or zero-padded.
            ulong min = (sec - hours * 3600) / 60;
            ulong s = sec - (sec / 60) * 60;
            // The milliseconds part is shown only from V4 version 6 on. It uses at least three
            // digits, so 250 prints as ".250".
            if (dll.Info.Skop.V4 >= 6)
            {
                return string.Format("{0}:{1:D2}:{2:D2}.{3:D3}", hours, min, s, ms);
            }
            return string.Format("{0}:{1:D2}:{2:D2}", hours, min, s);
        }

        /// <summary>
        /// The kind of the outage and, after caption 7865, its duration: hex32 seconds and, from
        /// V4 version 6, hex8 hundredths.
        /// </summary>
        protected override string GetText(Zaltetra.Journal.JournalEvent ev)
        {
            // The hundredths field is multiplied by 10 to get milliseconds, so 25 becomes 250.
            return Module1.FormatOutage((byte)ev.Gethex8(), "") + "; " + ce308.Service.GetCaption(7865) + " " + SecToDT((ulong)Zaltetra.Tools.HexParse(ev.Gethex32()), (ulong)ev.Gethex8() * 10);
        }
    }
}
