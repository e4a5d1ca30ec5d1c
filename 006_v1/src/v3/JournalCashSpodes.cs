/*
 * Supplies one journal source whose events are held in a JournalEventList. Rows are added through
 * SetReadData and later looked up by ID in GetJournalEventCode, which writes the event date and a
 * code built from the event's hex8 and SourceID into caller buffers. Helpers open the device
 * session only while a shared flag is false, read the first number through dll.Read, and split
 * text such as "a-b=c" on '-', '~' and '=' into hex fields. Caption and transcript lookups map
 * journal numbers 1 to 0x22 to caption IDs or formatted text. GetJournal assembles the journal
 * with this source and its value columns.
 */
namespace v3
{
  using static ce308.Prot;
  using System;
  using Zaltetra;
  using Zaltetra.Journal;

  internal partial class JournalCashSpodes : JSource
  {
    protected uint lastIndex;
    /// <summary>
    /// Event store filled by SetReadData and read by GetJournalEventCode; it must be assigned
    /// before either of them runs.
    /// </summary>
    protected JournalEventList list;
    protected int numbCash;
    protected uint IndexXX;
    protected uint COUNTXX;

    /// <summary>
    /// The code is hex8 plus SourceID * 0x100, cast to uint and then widened to long, so the
    /// written value always lies between 0 and uint.MaxValue. For example, hex8 0x1A with SourceID
    /// 3 gives 0x31A.
    /// </summary>
    public override unsafe void GetJournalEventCode(int EventID, DATETIME* pEventDT, long* pCode)
    {
      JournalEvent jEvent = this.list.GetEvent(EventID);
      DateTime currentDateTime = jEvent.GetDT();
      Tools.SetDateToBuffer(pEventDT, currentDateTime);
      *((long*) pCode) = (long) ((uint) (((int) jEvent.Gethex8()) + (this.SourceID * 0x100)));
    }

    public override unsafe void GetJournalEvents40(SESSION Session, uint* pCount, uint* pIndex, void* pProcessCallBack)
    {
    }

    public override unsafe void GetJournalEventDesc40(uint EventIndex, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
    {
    }

    /// <summary>
    /// Opens the session with identification only while JournalSection.isOpenSes is false; because
    /// that flag is static, later calls skip the open. The flag is set only after
    /// OpenSesWhithIdentif returns, so a call that throws leaves it false and the next call tries
    /// again.
    /// </summary>
    protected void OpenSession(SESSION session)
    {
      if (!JournalSection.isOpenSes)
      {
        dll.OpenSesWhithIdentif(session, true);
        JournalSection.isOpenSes = true;
      }
    }

    /// <summary>
    /// Takes the first value that dll.Read left in valuesArr, splits it on '-', '~' and '=' with
    /// empty pieces dropped, and hex-parses the first piece, so "0A-3" yields the parse of "0A". An
    /// empty or separator-only value leaves no piece, and indexing [0] throws.
    /// </summary>
    protected int GetFirstCashNumber()
    {
      dll.Read(string.Format("GLLUP(1,1)", this.numbCash));
      return Tools.HexParse(dll.valuesArr[0].Split(new char[] { '-', '~', '=' }, StringSplitOptions.RemoveEmptyEntries)[0]);
    }

    /// <summary>
    /// Appends one row to list as given; callers pass the already parsed numbers, the date, hex8
    /// and hex32.
    /// </summary>
    protected void SetReadData(uint cashhex, int journalNumber, DateTime dt, int recordNumber, int hex8, string hex32)
    {
      this.list.AddEvent(cashhex, journalNumber, dt, recordNumber, hex8, hex32);
    }

    /// <summary>
    /// Unlike ParseNumbersAndReturnIsLast, this puts the first piece into loghex and the second
    /// into rechex, while cashhex is not parsed but raised by one through an int view of the
    /// pointer. rechex keeps its old value when there is only one piece; "04-1F", for example, sets
    /// loghex from "04" and rechex from "1F" and adds 1 to *cashhex.
    /// </summary>
    protected unsafe void ParseNumbers(string numbers, uint* cashhex, int* loghex, int* rechex)
    {
      string[] strArray = numbers.Split(new char[] { '-', '~', '=' }, StringSplitOptions.RemoveEmptyEntries);
      *((int*) cashhex) = *((int*) cashhex) + 1;
      *((int*) loghex) = Tools.HexParse(strArray[0]);
      if (strArray.Length > 1)
      {
        *((int*) rechex) = Tools.HexParse(strArray[1]);
      }
    }

    /// <summary>
    /// Fills cashhex, loghex and rechex from up to three pieces in that order, leaving any field
    /// without a piece unchanged, and returns true only when exactly one piece was found. "05"
    /// gives true, while "05-01-0A" fills all three and gives false. MarshalAs U1 returns the bool
    /// as a single byte.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    protected unsafe bool ParseNumbersAndReturnIsLast(string numbers, uint* cashhex, int* loghex, int* rechex)
    {
      string[] strArray = numbers.Split(new char[] { '-', '~', '=' }, StringSplitOptions.RemoveEmptyEntries);
      string hex = strArray[0];
      *((int*) cashhex) = Tools.HexParse(hex);
      if (strArray.Length > 1)
      {
        *((int*) loghex) = Tools.HexParse(strArray[1]);
      }
      if (strArray.Length > 2)
      {
        hex = strArray[2];
        *((int*) rechex) = Tools.HexParse(hex);
      }
      return (strArray.Length == 1);
    }

    protected int ParseCashNumber(string str)
    {
      return Tools.HexParse(str);
    }

    /// <summary>
    /// Maps journal numbers 1 to 0x22 to their caption IDs; any other number falls through to
    /// journalID + 0x7d00, so 0x23 becomes 0x7d23 and 0 becomes 0x7d00.
    /// </summary>
    private int GetJournalWriteCaption(int journalID)
    {
      switch (journalID)
      {
        case 1:
          return 0x12c0;

        case 2:
          return 0x12c1;

        case 3:
          return 0x12c2;

        case 4:
          return 0x12c3;

        case 5:
          return 0x12c4;

        case 6:
          return 0xd57;

        case 7:
          return 0xd58;

        case 8:
          return 0xd59;

        case 9:
          return 0xd5a;

        case 10:
          return 0x12c7;

        case 11:
          return 0x12c8;

        case 12:
          return 0x12c9;

        case 13:
          return 0xd5e;

        case 14:
          return 0xd5f;

        case 15:
          return 0xd60;

        case 0x10:
          return 0xd61;

        case 0x11:
          return 0xd62;

        case 0x12:
          return 0xd63;

        case 0x13:
          return 0xd64;

        case 20:
          return 0xd65;

        case 0x15:
          return 0xd66;

        case 0x16:
          return 0x1316;

        case 0x17:
          return 0x1317;

        case 0x18:
          return 0x1318;

        case 0x19:
          return 0x1319;

        case 0x1a:
          return 0x131a;

        case 0x1b:
          return 0x131b;

        case 0x1c:
          return 0x131c;

        case 0x1d:
          return 0x131d;

        case 30:
          return 0x131e;

        case 0x1f:
          return 0x131f;

        case 0x20:
          return 0x1320;

        case 0x21:
          return 0x1321;

        case 0x22:
          return 0x1322;
      }
      return (journalID + 0x7d00);
    }

    /// <summary>
    /// Chooses per journal number how an event's hex8 and hex32 become text. Journals 3 and 0x1f
    /// ignore both and return a fixed caption, several pass only the low byte of hex8, and unlisted
    /// numbers return an empty string.
    /// </summary>
    private string GetJournalEventA32Transcript(int journalID, int hex8, string hex32)
    {
      switch (journalID)
      {
        case 1:
          return Module1.FormatFlagsMergedV2((byte) hex8, hex32, 0xde8, 0x14dd);

        case 2:
          return Module1.FormatCaptionV2(hex8, hex32, 0xdde);

        case 3:
          return Tools.GetCaption(0x14de);

        case 4:
          return Module1.FormatCaptionV2(hex8, hex32, 0x1504);

        case 5:
          return Module1.FormatCaptionV2(hex8, hex32, 0x1e96);

        case 6:
          return Module1.FormatFlagsV2(hex8, hex32, 0x1e78, 0x14dd);

        case 7:
          return Module1.FormatCaptionV2(hex8, hex32, 0x1e82);

        case 8:
          return Module1.FormatLineStatesV2((byte) hex8);

        case 9:
          return Module1.FormatPhaseStatesV2((byte) hex8);

        case 10:
          return Module1.FormatFlagsV2(hex8, hex32, 0x1ea4, 0x1ea9);

        case 11:
          return Module1.FormatLimitDurationV2(hex8, hex32, 0x1eb9, 0x1eb1);

        case 12:
          return Module1.FormatLimitDurationV2(hex8, hex32, 0x1eb9, 0x1eb2);

        case 13:
          return Module1.FormatOutageV2(hex8, hex32);

        case 14:
          return Module1.FormatCaptionV2(hex8, hex32, 0x1e96);

        case 15:
        case 0x10:
          return Module1.FormatCaptionV2(hex8, hex32, 0x14e6);

        case 0x11:
          return Module1.FormatCaptionV2(hex8, hex32, 0x1ec8);

        case 0x12:
          return Module1.FormatFlagsV2(hex8, hex32, 0x1ebe, 0x14dd);

        case 0x13:
          return Module1.FormatFlagsV2(hex8, hex32, 0x1eb4, 0x1eb3);

        case 20:
          return Module1.FormatCaptionV2(hex8, hex32, 0x14e7);

        case 0x15:
          return Module1.FormatCaptionV2(hex8, hex32, 0x14e6);

        case 0x16:
          return Module1.FormatCaptionV2(hex8, hex32, 0xdf2);

        case 0x17:
          return Module1.FormatCaptionV2(hex8, hex32, 0x14fa);

        case 0x18:
        case 0x19:
        case 0x1a:
        case 0x1b:
          return Module1.FormatStatusCodeV2(hex8);

        case 0x1c:
        case 0x1d:
          return Module1.FormatPhaseCounterV2(hex8, hex32);

        case 30:
          return Module1.FormatCaptionV2(hex8, hex32, 0xdf7);

        case 0x1f:
          return Tools.GetCaption(0x14de);

        case 0x20:
          return Module1.FormatFlagsV2(hex8, hex32, 0x1501, 0x14dd);

        case 0x21:
        case 0x22:
          // Uses the top two bits of hex8's low byte to pick one of four captions starting at
          // 0x1389. hex8 0xC5 gives 0xC5 >> 6 = 3 and caption 0x138c; 0x3F gives 0 and caption
          // 0x1389.
          return Tools.GetCaption((((byte) hex8) >> 6) + 0x1389);
      }
      return "";
    }

    /// <summary>
    /// Same key set and fallback as GetJournalWriteCaption but a separate table of caption IDs;
    /// numbers outside 1 to 0x22 give journalID + 0x7d00.
    /// </summary>
    private int GetJournalEventCaption(int journalID)
    {
      switch (journalID)
      {
        case 1:
          return 0xd84;

        case 2:
          return 0xd85;

        case 3:
          return 0xd86;

        case 4:
          return 0xd87;

        case 5:
          return 0xd88;

        case 6:
          return 0xd89;

        case 7:
          return 0x12e3;

        case 8:
          return 0x12e4;

        case 9:
          return 0x12e5;

        case 10:
          return 0x12e6;

        case 11:
          return 0x12e7;

        case 12:
          return 0x12e8;

        case 13:
          return 0x12e9;

        case 14:
          return 0x12ea;

        case 15:
          return 0x12eb;

        case 0x10:
          return 0x12ec;

        case 0x11:
          return 0x12ed;

        case 0x12:
          return 0x12ee;

        case 0x13:
          return 0x12ef;

        case 20:
          return 0x12f0;

        case 0x15:
          return 0x12f1;

        case 0x16:
          return 0xd99;

        case 0x17:
          return 0x1331;

        case 0x18:
          return 0x12f4;

        case 0x19:
          return 0x12f5;

        case 0x1a:
          return 0x12f6;

        case 0x1b:
          return 0x12f7;

        case 0x1c:
          return 0xd9f;

        case 0x1d:
          return 0xda0;

        case 30:
          return 0xda1;

        case 0x1f:
          return 0xda2;

        case 0x20:
          return 0xda3;

        case 0x21:
          return 0xda4;

        case 0x22:
          return 0xda5;
      }
      return (journalID + 0x7d00);
    }

    /// <summary>
    /// Builds the journal with caption 0x29D0 and one JournalCashSpodes source constructed with
    /// that same ID, then adds six value columns.
    /// </summary>
    public static JJournal GetJournal(int id)
    {
      JJournal item = new JJournal(id, 0x29D0);
      item.AddJSource(new JournalCashSpodes(0x29D0, 0, 0));
      item.AddJEventValue(new JEventValue(0x29cf, "", JEventValue.ViewerTypes.Int64TextBox));
      item.AddJEventValue(new JEventValue(0x29ce, "", JEventValue.ViewerTypes.StringTextBox));
      item.AddJEventValue(new JEventValue(0x1452, "", JEventValue.ViewerTypes.StringTextBox));
      item.AddJEventValue(new JEventValue(0x1400, "", JEventValue.ViewerTypes.Int64TextBox));
      JEventValue value3 = new JEventValue(0x1451, "", JEventValue.ViewerTypes.ListBox);
      // List items 0x1389 to 0x138e; the first four are the same IDs the 0x21/0x22 transcript can
      // pick.
      for (int i = 0; i < 6; i++)
      {
        value3.AddItem(i + 0x1389);
      }
      item.AddJEventValue(value3);
      JEventValue value4 = new JEventValue(0x1450, "", JEventValue.ViewerTypes.ListBox);
      // Four list items, 0x139c to 0x139f.
      for (int j = 0; j < 4; j++)
      {
        value4.AddItem(j + 0x139c);
      }
      item.AddJEventValue(value4);
      return item;
    }
  }
}
