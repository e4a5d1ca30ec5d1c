/*
 * Builds event-journal and command definitions for a meter and fills the unmanaged buffers that
 * display each journal entry. Factory methods build a JJournal: they add its columns (JEventValue,
 * each with a caption and a viewer type) and attach a source. Each source keeps a list of events.
 * JournalUpUBreakU and JournalYearBreak fill their list in GetJournalEvents from
 * JournalSpodes.ReadRange, so that call must come before GetJournalEventDesc or
 * GetJournalEventCode look entries up by EventID. Each description method writes values in the
 * same order as its journal's columns. The last two classes build a command item with a flags
 * editor and data items for current readings.
 */
using System;
using Zaltetra.Journal;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Data.SqlClient;
using Zaltetra;
using Zaltetra.Config;
using Zaltetra.Command;
using Zaltetra.Data;



namespace dlms_vers_v3
{
    /// <summary>
    /// Shows each entry as four text values: two captions looked up from the first two values, the
    /// third value as a number, and the fourth as a time passed through SecToDT.
    /// </summary>
    class JournalCommEvents : JournalSpodes
    {

        /// <summary>
        /// The list is cleared on construction, so each source starts empty. captID is the caption
        /// base for the first value.
        /// </summary>
        public JournalCommEvents(int CaptionID, int SourceID, string obis, int valCnt, int maxEvents, int captID)
        {
            Init(CaptionID, SourceID);
            this.list = new JournalEventList();
            this.list.ClearList();
            this.obis = obis;
            this.ValueCnt = valCnt;
            this.MaxEvent = maxEvents;
            this.CaptEventId = captID;

        }

        /// <summary>
        /// Writes the entry time to pEventDT and the four values as text in pValue[0] to pValue[3].
        /// </summary>
        unsafe public override void GetJournalEventDesc(int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {

            JournalEvent jEvent = this.list.GetEvent(EventID);

            Tools.SetDateToBuffer(pEventDT, jEvent.DT);
            int typeOddChanel = (int)jEvent.Values[0];
            // A first value of 0 or less leaves pValue[0]'s string as the caller passed it. For
            // example, 1 gives caption CaptEventId and 3 gives CaptEventId + 2.
            if (typeOddChanel >= 1)
            {
                Tools.StrToWchar(Tools.GetCaption(typeOddChanel + this.CaptEventId - 1), pValue->s);
            }

            // The second value is offset by a fixed 4109, so a value of 2 looks up caption 4111.
            Tools.StrToWchar(Tools.GetCaption((int)jEvent.Values[1] + 4109), (pValue + 1)->s);
            Tools.StrToWchar(jEvent.Values[2].ToString(), (pValue + 2)->s);
            Tools.StrToWchar(JournalSpodes.SecToDT(jEvent.Values[3]), (pValue + 3)->s);

        }

    }

    /// <summary>
    /// Shows each entry as 16 two-byte flag items built from one bit mask, followed by a time text
    /// in item 16. The caller's buffer therefore needs at least 17 EVENT_VALUE slots.
    /// </summary>
    class JournalInOutEvents2 : JournalSpodes
    {

        public JournalInOutEvents2(int CaptionID, int SourceID, string obis, int valCnt, int maxEvents, int captID)
        {
            Init(CaptionID, SourceID);
            this.list = new JournalEventList();
            this.list.ClearList();
            this.obis = obis;
            this.ValueCnt = valCnt;
            this.MaxEvent = maxEvents;
            this.CaptEventId = captID;
        }

        unsafe public override void GetJournalEventDesc(int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {
            JournalEvent jEvent = this.list.GetEvent(EventID);

            Tools.SetDateToBuffer(pEventDT, jEvent.DT);
            // Only bits 0 to 15 of the mask are read, and higher bits are ignored.
            int t = (int)jEvent.Values[0];
            for (int i = 0; i < 16; i++)
            {
                // Bit i of the mask drives item i with inverted sense: its first byte is 1 when
                // the bit is clear, and its second is 1 when it is set. For t = 5, items 0 and 2
                // get 0, 1, and the rest get 1, 0.
                byte j = (byte)(~(t >> i) & 1);
                ((byte*)(pValue + i)->VBuffer)[0] = j;
                ((byte*)(pValue + i)->VBuffer)[1] = (byte)((j == 0) ? 1 : 0);
            }

            // The second value becomes the time text of the seventeenth item.
            Tools.StrToWchar(JournalSpodes.SecToDT(jEvent.Values[1]), (pValue + 16)->s);
        }

    }

    /// <summary>
    /// Quality journal source with one list column and one time-text column.
    /// </summary>
    class JournalQual : JournalSpodes
    {

        public JournalQual(int CaptionID, int SourceID, string obis, int valCnt)
        {

            Init(CaptionID, SourceID);
            this.list = new JournalEventList();
            this.list.ClearList();
            this.obis = obis;
            this.ValueCnt = valCnt;

        }

        // The parameter number (the first value) marks its item of the list: 1 to 10 the
        // parameters 10400 to 10409, any other number item 0 (10419).
        unsafe public override void GetJournalEventDesc(int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {
            JournalEvent jEvent = this.list.GetEvent(EventID);
            Tools.SetDateToBuffer(pEventDT, jEvent.DT);
            // pValue[0] gets one byte per list item, 11 in all, with exactly one byte set to 1.
            // For example, n = 3 sets items[3]. n = 0 or n = 11 both set items[0].
            long n = jEvent.Values[0];
            byte* items = (byte*)pValue->VBuffer;
            for (int i = 0; i <= 10; i++)
                items[i] = (byte)(i == ((n >= 1 && n <= 10) ? n : 0) ? 1 : 0);
            // An entry with a single value shows the time text for 0.
            Tools.StrToWchar(JournalSpodes.SecToDT(jEvent.Values.Length > 1 ? jEvent.Values[1] : 0), (pValue + 1)->s);
        }

        /// <summary>
        /// Hides the base factory with new and uses a fixed caption 10009 with the journal always
        /// visible. The list column comes before the string column because GetJournalEventDesc
        /// writes the list bytes to pValue[0] and the text to pValue[1]. The list holds 10419 and
        /// then 10400 to 10409, 11 items in the order the description method indexes them.
        /// </summary>
        new public static JJournal CreateJournal(int idItem)
        {
            JJournal j = new JJournal(idItem, 10009, true);

            JEventValue NameParametr = new JEventValue(10200, "", JEventValue.ViewerTypes.ListBox);
            NameParametr.AddItem(10419);
            for (int i = 0; i < 10; i++)
            {
                NameParametr.AddItem(10400 + i);
            }
            JEventValue Value = new JEventValue(10204, "", JEventValue.ViewerTypes.StringTextBox);

            j.AddJEventValue(NameParametr);
            j.AddJEventValue(Value);

            j.AddJSource(new JournalQual(10002, 0, "0.0.99.98.9.255", 3));

            return j;
        }


        /// <summary>
        /// Same journal as CreateJournal, except that the caller chooses the caption and
        /// visibility.
        /// </summary>
        new public static JJournal CreateJournal_1_9(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
        {
            JJournal j = new JJournal(idItem, captID, visible);

            JEventValue NameParametr = new JEventValue(10200, "", JEventValue.ViewerTypes.ListBox);
            NameParametr.AddItem(10419);
            for (int i = 0; i < 10; i++)
            {
                NameParametr.AddItem(10400 + i);
            }
            JEventValue Value = new JEventValue(10204, "", JEventValue.ViewerTypes.StringTextBox);

            j.AddJEventValue(NameParametr);
            j.AddJEventValue(Value);

            j.AddJSource(new JournalQual(10002, 0, "0.0.99.98.9.255", 3));

            return j;
        }

    }


    /// <summary>
    /// Factories for quality journals: voltage deviation, over-voltage, voltage break, and yearly
    /// break time and count.
    /// </summary>
    class JournalsQualityNewGost
    {

        /// <summary>
        /// Columns: a date, a two-item channel-type list, and six numeric columns captioned 20009
        /// to 20014. The six columns take the first six formats of dbl, which are F2 and then F3
        /// five times.
        /// </summary>
        public static JJournal CreateJournalDiffU_208(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
        {
            string[] dbl = { "F2", "F3", "F3", "F3", "F3", "F3", "F2" };
            JJournal j = new JJournal(idItem, captID, visible);


            j.AddJEventValue(new JEventValue(20017, "", JEventValue.ViewerTypes.DateTimePicker));//дата
            JEventValue id_Type_chanel = new JEventValue(20019, "", JEventValue.ViewerTypes.ListBox);
            id_Type_chanel.AddItem(20020);
            id_Type_chanel.AddItem(20021);
            j.AddJEventValue(id_Type_chanel);

            for (int i = 0; i < 6; i++)//0,1,2,3,4, 5
            {
                j.AddJEventValue(new JEventValue(20009 + i, dbl[i], JEventValue.ViewerTypes.DoubleTextBox));
            }

            j.AddJSource(new JournalDifU(20000, 0));
            return j;
        }


        /// <summary>
        /// Adds a phase list (20003 to 20008) after the date. The seven numeric columns are
        /// captioned 20009 to 20015 and use all seven dbl formats, with F2 at both ends.
        /// </summary>
        public static JJournal CreateJournalDiffU_308(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
        {
            string[] dbl = { "F2", "F3", "F3", "F3", "F3", "F3", "F2" };
            JJournal j = new JJournal(idItem, captID, visible);

            j.AddJEventValue(new JEventValue(20017, "", JEventValue.ViewerTypes.DateTimePicker));//дата
            JEventValue Nom_Phase = new JEventValue(20018, "", JEventValue.ViewerTypes.ListBox);
            for (int i = 0; i < 6; i++)//номер фазы
            {
                Nom_Phase.AddItem(20003 + i);
            }
            j.AddJEventValue(Nom_Phase);

            JEventValue id_Type_chanel = new JEventValue(20019, "", JEventValue.ViewerTypes.ListBox);
            id_Type_chanel.AddItem(20020);
            id_Type_chanel.AddItem(20021);
            j.AddJEventValue(id_Type_chanel); //Тип канала

            for (int i = 0; i < 7; i++)//0-6
            {
                j.AddJEventValue(new JEventValue(20009 + i, dbl[i], JEventValue.ViewerTypes.DoubleTextBox));
            }

            j.AddJSource(new JournalDifU(20000, 0));
            return j;
        }


        /// <summary>
        /// Four F3 columns captioned 20010 to 20013 and a last F2 column captioned 20022.
        /// JournalUpUBreakU fills column 0 with the end time and column i with value i - 1, so the
        /// numeric columns take the row's values in order.
        /// </summary>
        public static JJournal CreateJournalUpU(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
        {
            string[] dbl = { "F3", "F3", "F3", "F3", "F3", "F2" };
            JJournal j = new JJournal(idItem, captID, visible);

            j.AddJEventValue(new JEventValue(20017, "", JEventValue.ViewerTypes.DateTimePicker));/*дата*/

            for (int i = 0; i < 4; i++)/*F3, F3, F3, F3, F3, F2*/
            {
                j.AddJEventValue(new JEventValue(20010 + i, dbl[i], JEventValue.ViewerTypes.DoubleTextBox));
            }
            j.AddJEventValue(new JEventValue(20022, dbl[5], JEventValue.ViewerTypes.DoubleTextBox));

            j.AddJSource(new JournalUpUBreakU(20001, 0, "0.0.99.98.26.255"));
            return j;
        }

        /// <summary>
        /// Only the date column is defined. JournalUpUBreakU's description then fills just the end
        /// time and writes no doubles for this journal.
        /// </summary>
        public static JJournal CreateJournalBreakU(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
        {
            JJournal j = new JJournal(idItem, captID, visible);

            j.AddJEventValue(new JEventValue(20017, "", JEventValue.ViewerTypes.DateTimePicker));/*дата*/

            j.AddJSource(new JournalUpUBreakU(20002, 0, "0.0.99.98.27.255"));
            return j;
        }

        /// <summary>
        /// Shares the object 0.0.99.98.28.255 with CreateJournalBreakCounts. Id 0 makes
        /// JournalYearBreak write the time off as text, which matches the StringTextBox column.
        /// </summary>
        public static JJournal CreateJournalBreakTimes(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
        {

            JJournal j = new JJournal(idItem, captID, visible);
            j.AddJEventValue(new JEventValue(20038, "", JEventValue.ViewerTypes.StringTextBox)); //Дата/время
            j.AddJSource(new JournalYearBreak(20036, 0, "0.0.99.98.28.255", 0));
            return j;
        }

        /// <summary>
        /// Id 1 makes the source write the break count as a long, which matches the Int64TextBox
        /// column.
        /// </summary>
        public static JJournal CreateJournalBreakCounts(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
        {

            JJournal j = new JJournal(idItem, captID, visible);
            j.AddJEventValue(new JEventValue(20039, "", JEventValue.ViewerTypes.Int64TextBox)); //Количество
            j.AddJSource(new JournalYearBreak(20037, 0, "0.0.99.98.28.255", 1));
            return j;
        }
    }

    /// <summary>
    /// Source that reads ranged rows holding a start time, an end time and numeric values.
    /// </summary>
    class JournalUpUBreakU : JSource
    {
        protected String _obis;
        protected JournalEventDiffList _list;

        public JournalUpUBreakU(int CaptionID, int SourceID, string obis)
        {
            Init(CaptionID, SourceID);
            _obis = obis;
            _list = new JournalEventDiffList();
        }

        // Each entry: its start, the time it ended (the first date-time column), then its values.
        unsafe public override void GetJournalEvents(SESSION Session, DATETIME StartDT, DATETIME EndDT, uint* pCount, void* pProcessCallBack)
        {
            // Clearing first keeps a repeated read from appending to the previous range.
            _list.ClearList();
            dlms_vers.VARVALUE_CS rows = JournalSpodes.ReadRange(Session, _obis, StartDT, EndDT);
            // Rows are added from last to first.
            for (int i = rows.Items.Length - 1; i >= 0; i--)
            {
                dlms_vers.VARVALUE_CS[] cols = rows.Items[i].Items;
                // end starts equal to start. Only the first date column after column 0 sets it,
                // because later ones fail the end == start test. Columns [s, 1.2, e, 3.4] give
                // start s, end e and values [1.2, 3.4]. If that first date equals s, the next date
                // column is used instead.
                DateTime start = CfgValue.ToDate(cols[0].Bytes), end = start;
                System.Collections.Generic.List<double> values = new System.Collections.Generic.List<double>();
                for (int c = 1; c < cols.Length; c++)
                {
                    if (cols[c].Bytes == null)
                        values.Add(cols[c].DoubleValue);
                    else if (end == start)
                        end = CfgValue.ToDate(cols[c].Bytes);
                }
                _list.AddEvent(new JournalEventDifU(start, end, values.ToArray()));
            }
            *pCount = (uint)_list.GetCount();
        }

        // The date column shows when the event ended, the others its values.
        unsafe public override void GetJournalEventDesc(int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {
            // pValue[0]'s buffer takes a DATETIME and each later slot a double. With Count 6,
            // values 0 to 4 are written.
            JournalEventDifU ev = this._list.GetEvent(EventID);
            Tools.SetDateToBuffer(pEventDT, ev.StartDT);
            Tools.SetDateToBuffer((DATETIME*)pValue->VBuffer, ev.EndDT);
            for (int i = 1; i < Count; i++)
                *(double*)pValue[i].VBuffer = ev.Values[i - 1];
        }

        /// <summary>
        /// The code holds SourceID in bits 8 and up with the low eight bits zero. With SourceID 0,
        /// as in these factories, the code is 0.
        /// </summary>
        unsafe public override void GetJournalEventCode(int EventID, DATETIME* pEventDT, long* pCode)
        {
            *pCode = this.SourceID << 8;
            JournalEventDifU jkEvent = this._list.GetEvent(EventID);
            Tools.SetDateToBuffer(pEventDT, jkEvent.StartDT);
        }
    }

    /// <summary>
    /// Source for yearly break records. _id chooses which figure GetJournalEventDesc shows.
    /// </summary>
    class JournalYearBreak : JSource
    {
        protected int _id;
        protected string _obis;
        protected JournalEventYearBreakList _list;

        public JournalYearBreak(int CaptionID, int SourceID, string obis, int id)
        {
            Init(CaptionID, SourceID);
            _obis = obis;
            _id = id;
            _list = new JournalEventYearBreakList();
        }

        // Each entry: its time, the time the supply was off (seconds) and the number of breaks.
        unsafe public override void GetJournalEvents(SESSION Session, DATETIME StartDT, DATETIME EndDT, uint* pCount, void* pProcessCallBack)
        {
            _list.ClearList();
            dlms_vers.VARVALUE_CS rows = JournalSpodes.ReadRange(Session, _obis, StartDT, EndDT);
            for (int i = rows.Items.Length - 1; i >= 0; i--)
            {
                dlms_vers.VARVALUE_CS[] cols = rows.Items[i].Items;
                // Missing columns default to 0, so a row holding only a date gives a time off of 0
                // and a count of 0.
                _list.AddEvent(new JournalEventYearBreak(CfgValue.ToDate(cols[0].Bytes), cols.Length > 1 ? cols[1].IntValue : 0, cols.Length > 2 ? cols[2].IntValue : 0));
            }
            *pCount = (uint)_list.GetCount();
        }

        // _id 0 shows the time off as hours, minutes and seconds, 1 the number of breaks.
        unsafe public override void GetJournalEventDesc(int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {
            JournalEventYearBreak jEvent = this._list.GetEvent(EventID);
            Tools.SetDateToBuffer(pEventDT, jEvent.Dt);
            if (_id == 0)
                Tools.StrToWchar(JournalSpodes.SecToDT(jEvent.BreakTime), pValue->s);
            else
                *(long*)pValue->VBuffer = jEvent.BreakCount;
        }

        /// <summary>
        /// Builds the same code as JournalUpUBreakU, with the entry's time in pEventDT.
        /// </summary>
        unsafe public override void GetJournalEventCode(int EventID, DATETIME* pEventDT, long* pCode)
        {
            *pCode = this.SourceID << 8;

            JournalEventYearBreak jEvent = this._list.GetEvent(EventID);//возвращает данные из _list события, соответствующего EventID
            Tools.SetDateToBuffer(pEventDT, jEvent.Dt);//Время
        }
    }



    /// <summary>
    /// Builds command items whose one value edits a set of push flags.
    /// </summary>
    class PushCommandItem : CommandItem
    {
        public static CommandItem CreateItem(int id, int captionID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
        {
            // Flags 22900 to 22915 are added with 22910 skipped, which gives 15 flags. The editor
            // handle from AddEditor ties the value caption 20153 to this editor.
            Zaltetra.Config.FlagsEditor cz = new Zaltetra.Config.FlagsEditor();
            for (int i = 0; i < 16; i++)
            {
                if (i != 10)
                {
                    cz.AddItem(22900 + i, 1);
                }
            }
            CommandItem Item = new CommandItem(id, captionID, visible);
            PushCommandValue PushValue = new PushCommandValue(20153, Item.AddEditor(cz));
            Item.AddValue(PushValue);
            return Item;
        }

        /// <summary>
        /// Same as CreateItem with a PushCommandValueV1, but only flags 22900 to 22913, again
        /// without 22910, which gives 13 flags.
        /// </summary>
        public static CommandItem CreateItemV1(int id, int captionID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
        {
            Zaltetra.Config.FlagsEditor cz = new Zaltetra.Config.FlagsEditor();
            for (int i = 0; i < 14; i++)
            {
                if (i != 10)
                {
                    cz.AddItem(22900 + i, 1);
                }
            }
            CommandItem Item = new CommandItem(id, captionID, visible);
            PushCommandValueV1 PushValue = new PushCommandValueV1(20153, Item.AddEditor(cz));
            Item.AddValue(PushValue);
            return Item;
        }
    }



    partial class ReadDataCurrent1_9
    {
        public ReadDataCurrent1_9() { }

        /// <summary>
        /// Tariffs are added in the order 1200 to 1204, 1220, then 1211 to 1213, nine in all.
        /// Channels 1100 to 1103 each get 1 to 4 in the third argument. Read data is handled by
        /// GetCurrSummChanel through OnGetData.
        /// </summary>
        unsafe public DataItem CreateItem(int id, int captID, [MarshalAs(UnmanagedType.U1)] bool visible) 
        {

            DataItem item1 = new DataItem(id, captID, visible);//Чтение тарифных значений DataItem

            item1.InitDataItem(true, false, 4, 6, 1); //инициализация
            for (int i = 0; i < 5; i++)  
            {
                item1.AddTarif(1200 + i);
            }

            item1.AddTarif(1220);

            for (int i = 0; i < 3; i++)
            {
                item1.AddTarif(1211 + i);
            }

            item1.AddMC(new DataMC(1100, 3, 1, 10, false));
            item1.AddMC(new DataMC(1101, 3, 2, 10, false));
            item1.AddMC(new DataMC(1102, 3, 3, 10, false));
            item1.AddMC(new DataMC(1103, 3, 4, 10, false));

            item1.OnGetData += new GetDataItemEventHandler(this.GetCurrSummChanel);//генерация события при прочтении

            return item1;
        }


        /// <summary>
        /// Like CreateItem but with six tariffs (1200 to 1204 and 1220) and two channels, 20400 and
        /// 20401, both with 0 in the third argument. Read data goes through GetCurrSpecChanel.
        /// </summary>
        unsafe public DataItem CreateItemSpec(int id, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
        {
            DataItem item1 = new DataItem(id, captID, visible);

            item1.InitDataItem(true, false, 4, 6, 1);
            for (int i = 0; i < 5; i++)
            {
                item1.AddTarif(1200 + i);
            }

            item1.AddTarif(1220);
            item1.AddMC(new DataMC(20400, 3, 0, 10, false));
            item1.AddMC(new DataMC(20401, 3, 0, 10, false));

            item1.OnGetData += new GetDataItemEventHandler(this.GetCurrSpecChanel);

            return item1;
        }
    }
}
