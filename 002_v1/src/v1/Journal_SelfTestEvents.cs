/*
 * Builds a journal over a new, emptied event list. Each event is turned into text by passing its
 * 8-bit and 32-bit values, with the two stored caption IDs, to a shared flag formatter.
 */
namespace v1
{
	internal class Journal_SelfTestEvents : Journal_ElPL
	{
		private int capt_V0;

		private int capt_none;

		public Journal_SelfTestEvents(int CaptionID, int SourceID, int logNumber, int capt_V0, bool isWriteJournal, int capt_none, int maxCount)
		{
			Init(CaptionID, SourceID);
			list = new Zaltetra.Journal.JournalEventList();
			((Zaltetra.Journal.JournalEventList)list).ClearList();
			this.logNumber = logNumber;
			this.capt_V0 = capt_V0;
			this.isWriteJournal = isWriteJournal;
			this.capt_none = capt_none;
			this.maxCount = maxCount;
		}

		public Journal_SelfTestEvents(int CaptionID, int SourceID, int logNumber, int capt_V0, bool isWriteJournal, int maxCount)
		{
			Init(CaptionID, SourceID);
			list = new Zaltetra.Journal.JournalEventList();
			((Zaltetra.Journal.JournalEventList)list).ClearList();
			this.logNumber = logNumber;
			this.capt_V0 = capt_V0;
			this.isWriteJournal = isWriteJournal;
			// When no caption argument is given, capt_none falls back to a fixed default.
			capt_none = 5341;
			this.maxCount = maxCount;
		}

		protected override string GetText(Zaltetra.Journal.JournalEvent ev)
		{
			// The (byte) cast keeps only the low eight bits of the Gethex8 result.
			return Module1.FormatFlagsMerged((byte)ev.Gethex8(), ev.Gethex32(), capt_V0, capt_none);
		}
	}
}
