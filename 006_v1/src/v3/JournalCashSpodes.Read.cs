/*
 * Reads the meter's log cache one record at a time into an event list, keeping records dated
 * within the requested period. It then copies one stored record into the caller's value slots.
 * GetJournalEvents fills the list that GetJournalEventDesc indexes, so it must run first on the
 * same instance.
 */
namespace v3
{
  using static ce308.Prot;
  using System;
  using Zaltetra;
  using Zaltetra.Journal;

  /// <summary>
  /// The SPODES log cache, read as v1.JournalCash reads its own (SCSD_() first) but by
  /// GLLUP(numbCash,i); its one journal shows the cash number, the log caption, the content, the
  /// record number, the writer and the phase.
  /// </summary>
  internal partial class JournalCashSpodes
  {
    public JournalCashSpodes(int CaptionID, int SourceID, int numbCash)
      : base(CaptionID, SourceID)
    {
      this.list = new JournalEventList();
      this.numbCash = numbCash;
    }

    public override unsafe void GetJournalEvents(SESSION Session, DATETIME StartDT, DATETIME EndDT, uint* pCount, void* pProcessCallBack)
    {
      this.list.ClearList();
      this.OpenSession(Session);
      dll.Read("SCSD_()");
      dll.Info.Skop = new ce308.CSSD(dll.valuesArr[0]);
      DateTime start = Tools.ToDateTime(StartDT), end = Tools.ToDateTime(EndDT);
      for (int i = 1; ; i++)
      {
        dll.ReadAllWithError(string.Format("GLLUP({0},{1})", this.numbCash, i));
        // An empty answer becomes a single "ERR" field, so it ends the loop the same way an error
        // answer does.
        string[] fields = dll.valuesArr.Count > 0 ? dll.valuesArr[0].Split(',') : new string[] { "ERR" };
        uint cashhex = 0;
        int loghex = 0, rechex = 0;
        // The field count is checked last, after ParseNumbersAndReturnIsLast has already read
        // fields[0] and filled cashhex, loghex and rechex. A true result from it ends the loop
        // before the record is kept.
        if (fields[0].Contains("ERR") || this.ParseNumbersAndReturnIsLast(fields[0], &cashhex, &loghex, &rechex) || (fields.Length < 3))
        {
          break;
        }
        DateTime dt = Tools.ParseStp32hex(fields[1]);
        // The first record dated before start ends reading, so no later index is requested even if
        // it holds a newer date.
        if (dt < start)
        {
          break;
        }
        // Records after end are skipped, but the loop still goes on to i+1.
        if (dt <= end)
        {
          this.SetReadData(cashhex, loghex, dt, rechex, Tools.HexParse(fields[2]), (fields.Length > 3) ? fields[3] : "");
        }
      }
      *pCount = (uint) this.list.GetCount();
    }

    public override unsafe void GetJournalEventDesc(int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
    {
      JournalEvent jEvent = this.list.GetEvent(EventID);
      Tools.SetDateToBuffer(pEventDT, jEvent.GetDT());
      int hex8 = jEvent.Gethex8();
      *((long*) pValue[0].VBuffer) = jEvent.GetCashhex();
      Tools.StrToWchar(Tools.GetCaption(this.GetJournalEventCaption(jEvent.GetNumbVal())), pValue[1].s);
      Tools.StrToWchar(this.GetJournalEventA32Transcript(jEvent.GetNumbVal(), hex8, jEvent.Gethex32()), pValue[2].s);
      *((long*) pValue[3].VBuffer) = jEvent.GetRecordNumber();
      // Slot 4 gets six flag bytes with exactly one set to 1. Its index is the top two bits of
      // hex8's low byte, so only 0 to 3 occur; for example, a low byte of 0xC5 (197) gives 197 >>
      // 6 = 3.
      for (int i = 0; i < 6; i++)
      {
        ((byte*) pValue[4].VBuffer)[i] = (byte) ((i == (((byte) hex8) >> 6)) ? 1 : 0);
      }
      for (int i = 0; i < 4; i++)
      {
        ((byte*) pValue[5].VBuffer)[i] = 0;
      }
    }
  }
}
