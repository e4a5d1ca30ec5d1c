using System;
using Zaltetra;
using Zaltetra.Journal;
using static ce308.Prot;

namespace v1
{
    /// <summary>
    /// A whole log cache of the meter: numbCash 1 the write cache, 2 the event cache, 0 both in
    /// one. Record i (1 the newest) is read as GELUP(numbCash,i): "cash-log-rec,time,hex8,hex32"
    /// (see Journal_ElPL), an answer of one number ends the cache. Events are the records within
    /// the range, each shown with its cash and record numbers, its log's caption and its content
    /// (decoded by the meter's version, read first from SCSD_()).
    /// </summary>
    partial class JournalCash
    {
        public JournalCash(int CaptionID, int SourceID, int numbCash)
            : base(CaptionID, SourceID)
        {
            this.list = new Zaltetra.Journal.JournalEventList();
            this.numbCash = numbCash;
        }

        public override unsafe void GetJournalEvents(SESSION Session, DATETIME StartDT, DATETIME EndDT, uint* pCount, void* pProcessCallBack)
        {
            list.ClearList();
            OpenSession(Session);
            dll.Read("SCSD_()");
            dll.Info.Skop = new ce308.CSSD(dll.valuesArr[0]);
            DateTime start = Tools.ToDateTime(StartDT), end = Tools.ToDateTime(EndDT);
            for (int i = 1; ; i++)
            {
                dll.ReadAllWithError(string.Format("GELUP({0},{1})", numbCash, i));
                string[] fields = dll.valuesArr.Count > 0 ? dll.valuesArr[0].Split(',') : new string[] { "ERR" };
                uint cashhex = 0;
                int loghex = 0, rechex = 0;
                if (fields[0].Contains("ERR") || ParseNumbersAndReturnIsLast(fields[0], &cashhex, &loghex, &rechex) || fields.Length < 3)
                    break;
                DateTime dt = Tools.ParseStp32hex(fields[1]);
                if (dt < start)
                    break;
                if (dt <= end)
                    SetReadData(cashhex, loghex, dt, rechex, Tools.HexParse(fields[2]), fields.Length > 3 ? fields[3] : "");
            }
            *pCount = (uint)list.GetCount();
        }

        /// <summary>
        /// The write journal: log caption, writer, phase, value written, record and cash numbers;
        /// the event journal: cash number, log caption, record number, content; the whole cache:
        /// cash number, log caption, content, record number, writer, phase.
        /// </summary>
        public override unsafe void GetJournalEventDesc(int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {
            Zaltetra.Journal.JournalEvent ev = list.GetEvent(EventID);
            Tools.SetDateToBuffer(pEventDT, ev.GetDT());
            int log = ev.GetNumbVal();
            byte hex8 = (byte)ev.Gethex8();
            string caption = Tools.GetCaption(numbCash == 1 ? GetJournalWriteCaption(log) : GetJournalEventCaption(log));
            string text = numbCash == 1 ? ev.Gethex32() : GetJournalEventA32Transcript(log, hex8, ev.Gethex32());
            switch (numbCash)
            {
                case 1:
                    Tools.StrToWchar(caption, pValue[0].s);
                    SetItems(pValue[1], 6, hex8 >> 6);
                    SetItems(pValue[2], 4, -1);
                    Tools.StrToWchar(text, pValue[3].s);
                    *(long*)pValue[4].VBuffer = ev.GetRecordNumber();
                    *(long*)pValue[5].VBuffer = ev.GetCashhex();
                    break;

                case 2:
                    *(long*)pValue[0].VBuffer = ev.GetCashhex();
                    Tools.StrToWchar(caption, pValue[1].s);
                    *(long*)pValue[2].VBuffer = ev.GetRecordNumber();
                    Tools.StrToWchar(text, pValue[3].s);
                    break;

                default:
                    *(long*)pValue[0].VBuffer = ev.GetCashhex();
                    Tools.StrToWchar(caption, pValue[1].s);
                    Tools.StrToWchar(text, pValue[2].s);
                    *(long*)pValue[3].VBuffer = ev.GetRecordNumber();
                    SetItems(pValue[4], 6, hex8 >> 6);
                    SetItems(pValue[5], 4, -1);
                    break;
            }
        }

        private static unsafe void SetItems(EVENT_VALUE value, int count, int index)
        {
            for (int i = 0; i < count; i++)
                ((byte*)value.VBuffer)[i] = (byte)(i == index ? 1 : 0);
        }
    }
}
