using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Journal;
using static dlms_vers.Prot;
using dlms_vers;

namespace dlms_vers_v3
{
    /// <summary>
    /// Reading of a SPODES event profile (class 7, attribute 2): each entry's first column is its
    /// time, the other columns are the event's values in capture order. A number goes to Values
    /// and FloatValues at the same place; a text or date-time column goes to TextValue instead.
    /// </summary>
    partial class JournalSpodes
    {
        public JournalSpodes()
        {
        }

        public JournalSpodes(int CaptionID, int SourceID, string obis, int valCnt, int firstCaptEventId, int maxEvent) // Конструктор
        {
            Init(CaptionID, SourceID);
            list = new JournalEventList();
            //чистка накопленного списка 
            list.ClearList();
            this.obis = obis;
            this.ValueCnt = valCnt;
            this.MaxEvent = maxEvent;
            this.CaptEventId = firstCaptEventId;
        }

        // чтение журнала за интервал дат одним запросом
        protected unsafe void GetJournalEventsByRange(SESSION Session, DATETIME StartDT, DATETIME EndDT, uint* pCount, void* pProcessCallBack)
        {
            BeginRead(Session);
            AddEntries(ReadRange(Session, obis, StartDT, EndDT), 1, StartDT, EndDT);
            *pCount = (uint)list.GetCount();
        }

        // записи профиля за интервал дат; сеанс открывается, если журнал его еще не открыл
        internal static unsafe VARVALUE_CS ReadRange(SESSION Session, string obis, DATETIME StartDT, DATETIME EndDT)
        {
            OpenSession(Session);
            ACCESS_SELECTOR sel = new ACCESS_SELECTOR();
            sel.Selector = 1;
            sel.From = StartDT;
            sel.To = EndDT;
            return new VARVALUE_CS(dll.dlms_GetData(Session, obis, 7, 2, &sel)->VarValue);
        }

        internal static void OpenSession(SESSION Session)
        {
            if (!JournalSection.isOpenSes)
            {
                dll.dlms_OpenSession(Session);
                JournalSection.isOpenSes = true;
            }
        }

        // чтение журнала по номерам записей, от последней к первой, пока записи не старше начала интервала
        protected unsafe void GetJournalEventsByIndex(SESSION Session, DATETIME StartDT, DATETIME EndDT, uint* pCount, void* pProcessCallBack)
        {
            BeginRead(Session);
            lastIndex = dll.dlms_GetData(Session, obis, 7, 7)->Prof_EntriesInUse;
            uint step = MaxReadByIndex > 0 ? (uint)MaxReadByIndex : Math.Max(lastIndex, 1);
            DateTime start = Tools.ToDateTime(StartDT);
            for (uint last = lastIndex; last >= 1; last = last > step ? last - step : 0)
            {
                ACCESS_SELECTOR sel = new ACCESS_SELECTOR();
                sel.Selector = 2;
                sel.FromEntry = last > step ? last - step + 1 : 1;
                sel.ToEntry = last;
                VARVALUE_CS rows = new VARVALUE_CS(dll.dlms_GetData(Session, obis, 7, 2, &sel)->VarValue);
                AddEntries(rows, (int)sel.FromEntry, StartDT, EndDT);
                if (rows.Items.Length > 0 && CfgValue.ToDate(rows.Items[0].Items[0].Bytes) < start)
                    break;
            }
            *pCount = (uint)list.GetCount();
        }

        private unsafe void BeginRead(SESSION Session)
        {
            list.ClearList();
            OpenSession(Session);
            if (ReadSpdsVers)
                SpdsVers = dll.GetSpdsVers(Session);
            if (ReadScop)
            {
                dll.Info.Skop = dll.GetSkop(Session);
                V0 = dll.Info.Skop.V0;
                V1 = dll.Info.Skop.V1;
            }
            if (NeedLoadCaptureObj)
                LoadCaptureObjects(Session);
        }

        // журнал, которому нужны объекты захвата профиля, загружает их здесь
        protected virtual void LoadCaptureObjects(SESSION Session)
        {
        }

        // профиль журнала как объект COSEM (класс 7)
        protected CosemConst.CosemObjectM ProfileObject()
        {
            string[] g = obis.Split('.');
            return new CosemConst.CosemObjectM(7, new CosemConst.ObisCodeM(int.Parse(g[0]), int.Parse(g[1]), int.Parse(g[2]), int.Parse(g[3]), int.Parse(g[4]), int.Parse(g[5])), 0);
        }

        // Entries are taken from the last to the first and each put in front, so the list runs
        // from the oldest event to the newest.
        private void AddEntries(VARVALUE_CS rows, int firstEntry, DATETIME StartDT, DATETIME EndDT)
        {
            for (int i = rows.Items.Length - 1; i >= 0; i--)
            {
                VARVALUE_CS[] cols = rows.Items[i].Items;
                List<long> values = new List<long>();
                List<double> floatValues = new List<double>();
                List<string> texts = new List<string>();
                for (int c = 1; c < cols.Length; c++)
                {
                    if (cols[c].Bytes != null && cols[c].Type != DLMS_TYPE.BitString)
                    {
                        texts.Add(cols[c].Bytes.Length == 12 && cols[c].Type == DLMS_TYPE.OctetString ? CfgValue.ToDate(cols[c].Bytes).ToString("dd.MM.yyyy HH:mm:ss") : cols[c].Display(true));
                        continue;
                    }
                    values.Add(cols[c].IntValue);
                    floatValues.Add(cols[c].DoubleValue);
                }
                DateTime dt = CfgValue.ToDate(cols[0].Bytes);
                if (Accept(dt, firstEntry + i, values, floatValues, string.Join("; ", texts)))
                    list.AddEvent(new JournalEvent(dt, firstEntry + i, values, floatValues, string.Join("; ", texts)), Tools.ToDateTime(StartDT), Tools.ToDateTime(EndDT));
            }
        }

        protected virtual bool Accept(DateTime dt, int numbVal, List<long> valuesArray, List<double> floatValuesArray, string textValue)
        {
            return true;
        }
    }

    partial class JournalSpodesWIthFilter
    {
        // событие попадает в журнал, когда его пропускает каждый фильтр
        protected override bool Accept(DateTime dt, int numbVal, List<long> valuesArray, List<double> floatValuesArray, string textValue)
        {
            if (OnFilter != null)
            {
                foreach (EventFilter filter in OnFilter.GetInvocationList())
                {
                    if (!filter(dt, numbVal, valuesArray, floatValuesArray, textValue))
                        return false;
                }
            }
            return true;
        }
    }

    partial class JournalSpodesEventBits
    {
        // Each of the three list items is one bit of the event word (the first value): its byte is
        // 1 when the bit is set.
        public unsafe override void GetJournalEventDesc(int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {
            JournalEvent ev = list.GetEvent(EventID);
            Zaltetra.Tools.SetDateToBuffer(pEventDT, ev.DT);
            byte* bits = (byte*)pValue[0].VBuffer;
            for (int i = 0; i < 3; i++)
                bits[i] = (byte)((ev.Values[0] >> i) & 1);
            Zaltetra.Tools.StrToWchar(SecToDT(ev.Values.Length > 1 ? ev.Values[1] : 0), pValue[1].s);
        }
    }
}
