using Zaltetra;
using Zaltetra.Journal;
using static dlms_vers.Prot;
using dlms_vers;

namespace dlms_vers_v3
{
    partial class JournalSpodesEventBits : JournalSpodes // для журнала событий в 4 байтах
    {

        /// <summary>
        /// Creates an instance with no caption ID, source ID or obis set.
        /// </summary>
        public JournalSpodesEventBits() // Конструктор по умолчанию
        {
            list = new JournalEventList();
            //чистка накопленного списка 
            list.ClearList();
            NeedLoadCaptureObj = false;
        }


        /// <summary>
        /// ValueCnt, MaxEvent and CaptEventId are left at their defaults.
        /// </summary>
        public JournalSpodesEventBits(int CaptionID, int SourceID, string obis) // Конструктор
        {
            Init(CaptionID, SourceID);
            list = new JournalEventList();
            //чистка накопленного списка 
            list.ClearList();
            this.obis = obis;                
        }
    }
}
