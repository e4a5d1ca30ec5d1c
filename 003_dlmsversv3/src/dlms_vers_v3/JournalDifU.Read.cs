/*
 * The two constructors differ only in their list: JournalDifU gets a JournalEventDiffList and
 * JournalDataMonths a plain JournalEventList, each after Init.
 */
using Zaltetra.Journal;

namespace dlms_vers_v3
{
    partial class JournalDifU
    {
        public JournalDifU(int CaptionID, int SourceID)
        {
            Init(CaptionID, SourceID);
            _list = new JournalEventDiffList();
        }
    }

    partial class JournalDataMonths
    {
        public JournalDataMonths(int CaptionID, int SourceID)
        {
            Init(CaptionID, SourceID);
            _list = new JournalEventList();
        }
    }
}
