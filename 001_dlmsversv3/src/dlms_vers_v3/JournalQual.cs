/*
 * Builds journal descriptions for one source, JournalQual, which reads OBIS 0.0.99.98.9.255 with
 * three values per event. Both factories create a JJournal holding a list-box value with 11
 * entries (caption 10419, then 10400 to 10409), a string text-box value and a new JournalQual
 * source. CreateJournal fixes the caption id at 10009 and visibility at true, while
 * CreateJournal_1_9 takes both as parameters.
 */
using System;
using Zaltetra.Journal;

namespace dlms_vers_v3
{
	internal class JournalQual : JournalSpodes
	{
		public JournalQual(Int32 CaptionID, Int32 SourceID, String obis, Int32 valCnt)
		{
			Init(CaptionID, SourceID);
			list = new Zaltetra.Journal.JournalEventList();
			list.ClearList();
			this.obis = obis;
			this.ValueCnt = valCnt;
		}


		public static JJournal CreateJournal(int idItem)
		{
			var J = new JJournal(idItem, 10009, true);
			var je = new JEventValue(10200, "", JEventValue.ViewerTypes.ListBox);
			je.AddItem(10419);
			for (int i = 0; i < 10; i++)
			{
				je.AddItem(i + 10400);
			}
			var je1 = new JEventValue(10204, "", JEventValue.ViewerTypes.StringTextBox);
			J.AddJEventValue(je);
			J.AddJEventValue(je1);
			J.AddJSource(new JournalQual(10002, 0, "0.0.99.98.9.255", 3));
			return J;
		}
		public static JJournal CreateJournal_1_9(int idItem, int captID, bool visible)
		{
			var J = new JJournal(idItem, captID, visible);
			var je = new JEventValue(10200, "", JEventValue.ViewerTypes.ListBox);
			je.AddItem(10419);
			for (int i = 0; i < 10; i++)
			{
				je.AddItem(i + 10400);
			}
			var je1 = new JEventValue(10204, "", JEventValue.ViewerTypes.StringTextBox);
			J.AddJEventValue(je);
			J.AddJEventValue(je1);
			J.AddJSource(new JournalQual(10002, 0, "0.0.99.98.9.255", 3));
			return J;
		}
	}
}
