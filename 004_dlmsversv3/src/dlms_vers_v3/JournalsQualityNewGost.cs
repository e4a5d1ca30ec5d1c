/*
 * Factory methods that build the voltage-quality journal definitions. Each one creates a JJournal,
 * adds its display columns in order, and attaches one source object that reads the events. The
 * column order and formats set here must match what each source writes per event.
 */
using System;
using Zaltetra.Journal;
using Zaltetra;

namespace dlms_vers_v3 {
	//! @ingroup Parametrization
	//! @brief Определения журналов качества напряжения и ток для 208ГОСТ :)
	class JournalsQualityNewGost
	{
		/// <summary>
		/// Columns are a date, a two-option list (20020, 20021), and six double columns with
		/// captions 20009 to 20014. They read from a JournalDifU source with caption 20000.
		/// </summary>
		public static JJournal CreateJournalDiffU_208(int idItem, int captID, bool visible)
		{
			uint idJ;

			JJournal journal = new JJournal(idItem, captID, visible);
			JEventValue jEvvaluueDT = new JEventValue( /*CAPTION_DATETIME*/20017, "", JEventValue.ViewerTypes.DateTimePicker);
			journal.AddJEventValue(jEvvaluueDT);
			JEventValue jEventtypenaprjag = new JEventValue(20019, "", JEventValue.ViewerTypes.ListBox);
			jEventtypenaprjag.AddItem(20020 /*CAPTION_SINUSOIDAL*/);
			jEventtypenaprjag.AddItem(20021 /*CAPTION_INTERHARMONIC*/);
			journal.AddJEventValue(jEventtypenaprjag);
			String[] valBit = { "F2", "F3", "F3", "F3", "F3", "F3", "F2" };
			// Six passes use valBit[0] to valBit[5], so the first double column is F2 and the next
			// five are F3.
			for (idJ = 0; idJ < 6; idJ++)
			{
				journal.AddJEventValue(new JEventValue(((int)idJ) + 20009,
				 valBit[idJ], JEventValue.ViewerTypes.DoubleTextBox));
			}

			journal.AddJSource(new JournalDifU(20000, 0));
			return journal;
		}
		/// <summary>
		/// Adds a six-option list (20003 to 20008) ahead of the two-option list. It then adds seven
		/// double columns, 20009 to 20015, where the seventh takes the F2 format from valBit[6].
		/// </summary>
		public static JJournal CreateJournalDiffU_308(int idItem, int captID, bool visible)
		{
			uint idJ;

			JJournal journal = new JJournal(idItem, captID, visible);
			JEventValue jEvvaluueDT = new JEventValue(/*CAPTION_DATETIME*/20017, "", JEventValue.ViewerTypes.DateTimePicker);
			journal.AddJEventValue(jEvvaluueDT);
			int i;
			JEventValue jEventtypenaprjag = new JEventValue(/*CAPTION_CURRENT*/20018, "", JEventValue.ViewerTypes.ListBox);
			for ( i = 0; i < 6; i++)
			{
				jEventtypenaprjag.AddItem(/*20003 CAPTION_3P3W*/i + 20003);
			}
			journal.AddJEventValue(jEventtypenaprjag);
			JEventValue jEventtypetoka = new JEventValue(/*CAPTION_DC_VOLTAGE*/20019, "", JEventValue.ViewerTypes.ListBox);
			jEventtypetoka.AddItem(20020 /*CAPTION_SINUSOIDAL*/);
			jEventtypetoka.AddItem(20021 /*CAPTION_INTERHARMONIC*/);
			journal.AddJEventValue(jEventtypetoka);
			String [] valBit = {"F2", "F3", "F3", "F3", "F3", "F3", "F2"};
			for (idJ = 0; idJ < 7; idJ++)
			{
				journal.AddJEventValue(new JEventValue(((int)idJ) + 20009,
				 valBit[idJ], JEventValue.ViewerTypes.DoubleTextBox));
			}

			journal.AddJSource(new JournalDifU(20000, 0));
			return journal;
		}
		public static JJournal CreateJournalUpU(int idItem, int captID, bool visible)
		{

			uint idJ;

			JJournal journal = new JJournal(idItem, captID, visible);
			JEventValue jEvvaluueDT = new JEventValue(/*CAPTION_DATETIME*/20017, "", JEventValue.ViewerTypes.DateTimePicker);
			journal.AddJEventValue(jEvvaluueDT);
			String[] valBit = { "F3", "F3", "F3", "F3", "F3", "F2" };
			// Four columns, 20010 to 20013, take valBit[0] to valBit[3], which are all F3. Column
			// 20022 is added separately with F2.
			for (idJ = 0; idJ < 4; idJ++)
			{
				journal.AddJEventValue(new JEventValue(
				  (int)(20010 + idJ),
				  valBit[idJ], JEventValue.ViewerTypes.DoubleTextBox));
			}
			journal.AddJEventValue(new JEventValue(
				  20022,
				  "F2", JEventValue.ViewerTypes.DoubleTextBox));

			journal.AddJSource(new JournalUpUBreakU(20001, 0, "0.0.99.98.26.255"));
			return journal;
		}
		/// <summary>
		/// Only a date column, read from object 0.0.99.98.27.255.
		/// </summary>
		public static JJournal CreateJournalBreakU(int idItem, int captID, bool visible)
		{
			JJournal journal = new JJournal(idItem, captID, visible);
			journal.AddJEventValue(new JEventValue(/*CAPTION_DATETIME*/20017, "", JEventValue.ViewerTypes.DateTimePicker));

			journal.AddJSource(new JournalUpUBreakU(20002, 0, "0.0.99.98.27.255"));
			return journal;
		}    
		
		/// <summary>
		/// Break times and break counts read the same object 0.0.99.98.28.255. They differ only in
		/// caption, viewer type (string versus Int64) and the last source argument, 0 versus 1.
		/// </summary>
		public static JJournal CreateJournalBreakTimes(int idItem, int captID, bool visible)
		{
			JJournal journal = new JJournal(idItem, captID, visible);
			journal.AddJEventValue(new JEventValue(20038, "", JEventValue.ViewerTypes.StringTextBox));

			journal.AddJSource(new JournalYearBreak(20036, 0, "0.0.99.98.28.255", 0));
			return journal;
		}

		public static JJournal CreateJournalBreakCounts(int idItem, int captID, bool visible)
		{
			JJournal journal = new JJournal(idItem, captID, visible);
			journal.AddJEventValue(new JEventValue(20039, "", JEventValue.ViewerTypes.Int64TextBox));

			journal.AddJSource(new JournalYearBreak(20037, 0, "0.0.99.98.28.255", 1));
			return journal;
		}
	}
}
