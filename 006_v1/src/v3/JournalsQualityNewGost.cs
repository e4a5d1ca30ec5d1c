/*
 * Static factories that each assemble one quality journal: each creates a JJournal with an ID and
 * caption, adds its value columns and attaches one reading source. Numeric columns are paired with
 * "F2" or "F3" strings from a per-method array, and loops assign consecutive caption IDs. No state
 * is kept between calls, so each call returns a new journal.
 */
namespace v3
{
  using Zaltetra;
  using Zaltetra.Journal;

  internal class JournalsQualityNewGost
  {
    /// <summary>
    /// 208 layout: a date column, a two-item list, six numeric columns 20009 to 20014 paired with
    /// the first six strings of textArray1, a three-item list and an Int64 column 0x1400, all read
    /// by JournalDifU.
    /// </summary>
    public static JJournal CreateJournalDiffU_208(int idItem)
    {
      JJournal item = new JJournal(idItem, 20000, true);
      item.AddJEventValue(new JEventValue(20017, "", JEventValue.ViewerTypes.DateTimePicker));
      JEventValue value2 = new JEventValue(20019, "", JEventValue.ViewerTypes.ListBox);
      value2.AddItem(20020);
      value2.AddItem(20021);
      item.AddJEventValue(value2);
      string[] textArray1 = new string[] { "F2", "F3", "F3", "F3", "F3", "F3", "F2" };
      for (int i = 0; i < 6; i++)
      {
        item.AddJEventValue(new JEventValue(i + 20009, textArray1[i], JEventValue.ViewerTypes.DoubleTextBox));
      }
      JEventValue value3 = new JEventValue(20028, "", JEventValue.ViewerTypes.ListBox);
      value3.AddItem(20029);
      value3.AddItem(20030);
      value3.AddItem(20031);
      item.AddJEventValue(value3);
      item.AddJEventValue(new JEventValue(0x1400, "", JEventValue.ViewerTypes.Int64TextBox));
      item.AddJSource(new JournalDifU(20000, 0));
      return item;
    }

    /// <summary>
    /// 308 layout: like the 208 layout, but with an extra six-item list (20003 to 20008) after the
    /// date and a seventh numeric column, 20015, so all seven strings of textArray1 are used.
    /// </summary>
    public static JJournal CreateJournalDiffU_308(int idItem)
    {
      JJournal item = new JJournal(idItem, 20000, true);
      item.AddJEventValue(new JEventValue(20017, "", JEventValue.ViewerTypes.DateTimePicker));
      JEventValue value2 = new JEventValue(20018, "", JEventValue.ViewerTypes.ListBox);
      for (int i = 0; i < 6; i++)
      {
        value2.AddItem(i + 20003);
      }
      item.AddJEventValue(value2);
      JEventValue value3 = new JEventValue(20019, "", JEventValue.ViewerTypes.ListBox);
      value3.AddItem(20020);
      value3.AddItem(20021);
      item.AddJEventValue(value3);
      string[] textArray1 = new string[] { "F2", "F3", "F3", "F3", "F3", "F3", "F2" };
      for (int j = 0; j < 7; j++)
      {
        item.AddJEventValue(new JEventValue(j + 20009, textArray1[j], JEventValue.ViewerTypes.DoubleTextBox));
      }
      JEventValue value4 = new JEventValue(20028, "", JEventValue.ViewerTypes.ListBox);
      value4.AddItem(20029);
      value4.AddItem(20030);
      value4.AddItem(20031);
      item.AddJEventValue(value4);
      item.AddJEventValue(new JEventValue(0x1400, "", JEventValue.ViewerTypes.Int64TextBox));
      item.AddJSource(new JournalDifU(20000, 0));
      return item;
    }

    /// <summary>
    /// Timestamp as text, then four numeric columns 20010 to 20013 paired with the first four "F3"
    /// strings, then 20022 with "F2". The source reads "LLQ07" with true as its last argument,
    /// where CreateJournalBreakU passes "LLQ08" and false.
    /// </summary>
    public static JJournal CreateJournalUpU(int idItem)
    {
      JJournal item = new JJournal(idItem, 20001, true);
      item.AddJEventValue(new JEventValue(20017, "", JEventValue.ViewerTypes.StringTextBox));
      string[] textArray1 = new string[] { "F3", "F3", "F3", "F3", "F3", "F2" };
      for (int i = 0; i < 4; i++)
      {
        item.AddJEventValue(new JEventValue(i + 20010, textArray1[i], JEventValue.ViewerTypes.DoubleTextBox));
      }
      item.AddJEventValue(new JEventValue(20022, "F2", JEventValue.ViewerTypes.DoubleTextBox));
      item.AddJSource(new JournalUpUBreakU(20001, 0, "LLQ07", true));
      return item;
    }

    public static JJournal CreateJournalBreakU(int idItem)
    {
      JJournal item = new JJournal(idItem, 20002, true);
      item.AddJEventValue(new JEventValue(20017, "", JEventValue.ViewerTypes.StringTextBox));
      item.AddJSource(new JournalUpUBreakU(20002, 0, "LLQ08", false));
      return item;
    }

    /// <summary>
    /// The Time and Count factories share the 20024 and 0x1400 columns and the same "LLQ09" source
    /// arguments except the last one. They differ in the first column (text 0x11e0 here, Int64
    /// 0x11e1 for Count) and in that last argument, 0 here and 1 for Count.
    /// </summary>
    public static JJournal CreateJournalMonthsViolationTime(int idItem)
    {
      JJournal item = new JJournal(idItem, 20023, true);
      item.AddJEventValue(new JEventValue(0x11e0, "", JEventValue.ViewerTypes.StringTextBox));
      item.AddJEventValue(new JEventValue(20024, "", JEventValue.ViewerTypes.StringTextBox));
      item.AddJEventValue(new JEventValue(0x1400, "", JEventValue.ViewerTypes.Int64TextBox));
      item.AddJSource(new JournalMonthsViolation(20002, 0, "LLQ09", 0));
      return item;
    }

    public static JJournal CreateJournalMonthsViolationCount(int idItem)
    {
      JJournal item = new JJournal(idItem, 20025, true);
      item.AddJEventValue(new JEventValue(0x11e1, "", JEventValue.ViewerTypes.Int64TextBox));
      item.AddJEventValue(new JEventValue(20024, "", JEventValue.ViewerTypes.StringTextBox));
      item.AddJEventValue(new JEventValue(0x1400, "", JEventValue.ViewerTypes.Int64TextBox));
      item.AddJSource(new JournalMonthsViolation(20002, 0, "LLQ09", 1));
      return item;
    }
  }
}
