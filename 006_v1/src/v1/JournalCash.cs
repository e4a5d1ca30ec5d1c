/*
 * Journal source for the device's journals: it maps journal numbers to caption IDs and event text,
 * parses the separator-joined number strings the device returns, and builds three journal
 * definitions. Each static factory creates a JJournal with one JournalCash source, passing 0, 1 or
 * 2 as the third argument, and adds its event value columns in its own order. Parsed records go
 * through SetReadData into list, and GetJournalEventCode reads them back by EventID to give the
 * date and a code of hex8 plus SourceID * 256. OpenSession opens the session only once per value
 * of the shared JournalSection.isOpenSes flag.
 */
using System;
using System.Windows.Forms;
using Zaltetra.Journal;
using Zaltetra;
using Zaltetra.Config;
using static ce308.Prot;
using ce308;
namespace v1
{
    partial class JournalCash : Zaltetra.Journal.JSource
    {
        protected uint lastIndex = 0,
            IndexXX = 0,
            COUNTXX = 0;
        /// <summary>
        /// Holds the parsed events. SetReadData appends to it, and GetJournalEventCode looks events
        /// up by EventID.
        /// </summary>
        protected Zaltetra.Journal.JournalEventList list;

        public override unsafe void GetJournalEventCode(int EventID, DATETIME* pEventDT, Int64* pCode)
        {
            Zaltetra.Journal.JournalEvent ev = list.GetEvent(EventID);
            DateTime dt = ev.GetDT();
            // The code keeps hex8 below SourceID * 256. For example, hex8 5 with SourceID 2 gives
            // 5 + 512 = 517.
            Tools.SetDateToBuffer(pEventDT, dt);
            *pCode = ((UInt32)ev.Gethex8() + SourceID * 256);
        }
        public override unsafe void GetJournalEvents40(SESSION Session, uint* pCount, uint* pIndex, void* pProcessCallBack)
        {
            
        }

        public override unsafe void GetJournalEventDesc40(uint EventIndex, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {
            
        }

        protected int numbCash;
        /// <summary>
        /// Opens the session on the first call only. The flag is set after OpenSesWhithIdentif
        /// returns, so if that call throws, the next call tries again.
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
        /// Reads GELUP(1,1) and parses the first field of the first returned value with
        /// Tools.HexParse. For example, "0A-3" yields the parse of "0A". The first value must hold
        /// at least one field.
        /// </summary>
        protected int GetFirstCashNumber()
        {
            dll.Read(string.Format("GELUP(1,1)",numbCash));
            return Tools.HexParse(dll.valuesArr[0].Split(new char[] { '-', '~', '=' }, StringSplitOptions.RemoveEmptyEntries)[0]);
        }
        protected void SetReadData(uint cashhex, int journalNumber, DateTime dt, int recordNumber, int hex8, string hex32)
        {
            list.AddEvent(cashhex, journalNumber, dt, recordNumber, hex8, hex32);
        }
        /// <summary>
        /// Advances *cashhex by one on each call instead of parsing it. Field 0 is parsed into
        /// *loghex and field 1, when present, into *rechex; with only one field, *rechex keeps its
        /// old value. For example, "12~7" fills *loghex from "12" and *rechex from "7".
        /// </summary>
        protected unsafe void ParseNumbers(string numbers, uint* cashhex, int* loghex, int* rechex)
        {
            *cashhex = *cashhex + 1;
            string[] str = numbers.Split(new char[] { '-', '~', '=' }, StringSplitOptions.RemoveEmptyEntries);
            *loghex = Tools.HexParse(str[0]);
            if (str.Length > 1)
                *rechex = Tools.HexParse(str[1]);
        }
        /// <summary>
        /// Parses up to three fields into *cashhex, *loghex and *rechex, leaving absent ones as
        /// they were, and returns true when only one field came back. For example, "5=12-3" fills
        /// all three and returns false, while "5" fills only *cashhex and returns true. A string
        /// made only of separators has no field 0, so str[0] throws.
        /// </summary>
        protected unsafe bool ParseNumbersAndReturnIsLast(string numbers, uint* cashhex, int* loghex, int* rechex)
        {
            string[] str = numbers.Split(new char[] { '-', '~', '=' }, StringSplitOptions.RemoveEmptyEntries);
            string s = str[0];
            *cashhex = (UInt32)Tools.HexParse(s);
            if (str.Length > 1)
                *loghex = Tools.HexParse(str[1]);
            if (str.Length > 2)
                *rechex = Tools.HexParse(str[2]);
            return str.Length == 1;
        }
        protected int ParseCashNumber(string str)
        {
            return Tools.HexParse(str);
        }
        /// <summary>
        /// Maps journal numbers 1 to 34 to their write captions. Any other number falls back to
        /// journalID + 0x7D00, so 40 gives 32040.
        /// </summary>
        private int GetJournalWriteCaption(int journalID)
        {
            switch (journalID)
            {
                case 1:
                    return 4800;

                case 2:
                    return 4801;

                case 3:
                    return 4802;

                case 4:
                    return 4803;

                case 5:
                    return 4804;

                case 6:
                    return 4899;

                case 7:
                    return 3416;

                case 8:
                    return 3417;

                case 9:
                    return 3418;

                case 10:
                    return 4807;

                case 11:
                    return 4808;

                case 12:
                    return 4809;

                case 13:
                    return 3422;

                case 14:
                    return 3423;

                case 15:
                    return 3424;

                case 16:
                    return 3425;

                case 17:
                    return 3426;

                case 18:
                    return 3427;

                case 19:
                    return 3428;

                case 20:
                    return 3429;

                case 21:
                    return 3430;

                case 22:
                    return 3431;

                case 23:
                    return 3432;

                case 24:
                    return 3433;

                case 25:
                    return 3434;

                case 26:
                    return 3435;

                case 27:
                    return 3436;

                case 28:
                    return 3437;

                case 29:
                    return 3438;

                case 30:
                    return 3439;

                case 31:
                    return 3440;

                case 32:
                    return 3441;

                case 33:
                    return 3442;

                case 34:
                    return 3443;
            }
            return journalID + 0x7D00;
        }
        /// <summary>
        /// Builds the text for one event from its hex8 byte and hex32 string, using the Module1
        /// formatter chosen by journal number. Journals 3 and 0x1F give a fixed caption, and
        /// unknown numbers give an empty string.
        /// </summary>
        private string GetJournalEventA32Transcript(int journalID, byte hex8, string hex32)
        {
            switch (journalID)
            {
                case 1:
                    return Module1.FormatFlagsMerged(hex8, hex32, 3560, 5341);

                case 2:
                    return Module1.FormatCaption(hex8, hex32, 3550);

                case 3:
                    return Zaltetra.Tools.GetCaption(5342);

                case 4:
                    return Module1.FormatCaption(hex8, hex32, 5380);

                case 5:
                    return Module1.FormatCaption(hex8, hex32, 7830);

                case 6:
                    return Module1.FormatFlags(hex8, hex32, 7800, 100);

                case 7:
                    return Module1.FormatCaption(hex8, hex32, 7810);

                case 8:
                    return Module1.FormatLineStates(hex8);

                case 9:
                    return Module1.FormatPhaseStates(hex8);

                case 10:
                    return Module1.FormatFlags(hex8, hex32, 7844, 7849);

                case 11:
                    return Module1.FormatLimitDuration(hex8, hex32, 7865, 7857);

                case 12:
                    return Module1.FormatLimitDuration(hex8, hex32, 7865, 7858);

                case 13:
                    return Module1.FormatOutage(hex8, hex32);

                case 14:
                    return Module1.FormatCaption(hex8, hex32, 7830);

                case 15:
                // Journals 15, 16 and 0x15 share the formatter with caption 5350, and journals 5
                // and 14 share the one with 7830.
                case 0x10:
                    return Module1.FormatCaption(hex8, hex32, 5350);

                case 0x11:
                    return Module1.FormatCaption(hex8, hex32, 7880);

                case 0x12:
                    return Module1.FormatFlags(hex8, hex32, 7870, 100);

                case 0x13:
                    return Module1.FormatFlags(hex8, hex32, 7860, 7859);

                case 20:
                    return Module1.FormatCaption(hex8, hex32, 5351);

                case 0x15:
                    return Module1.FormatCaption(hex8, hex32, 5350);

                case 0x16:
                    return Module1.FormatCaption(hex8, hex32, 3570);

                case 0x17:
                    return Module1.FormatCaption(hex8, hex32, 5370);

                case 0x18:
                case 0x19:
                case 0x1a:
                case 0x1b:
                    return Module1.FormatStatusCode(hex8);

                case 0x1c:
                case 0x1d:
                    return Module1.FormatPhaseCounter(hex8, hex32);

                case 30:
                    return Module1.FormatCaption(hex8, hex32, 3575);

                case 0x1f:
                    return Zaltetra.Tools.GetCaption(5342);

                case 0x20:
                    return Module1.FormatFlags(hex8, hex32, 5377, 100);

                // The top two bits of hex8 pick one of four captions starting at 0x1389 (5001).
                // For example, hex8 0xC5 gives 3 and caption 5004.
                case 0x21:
                case 0x22:
                    return Zaltetra.Tools.GetCaption((hex8 >> 6) + 0x1389);
            }
            return "";
        }

        /// <summary>
        /// Event captions for journals 1 to 34, with the same journalID + 0x7D00 fallback as
        /// GetJournalWriteCaption.
        /// </summary>
        private int GetJournalEventCaption(int journalID)
        {
            switch (journalID)
            {
                case 1:
                    return 3460;

                case 2:
                    return 3461;

                case 3:
                    return 3462;

                case 4:
                    return 3463;

                case 5:
                    return 3464;

                case 6:
                    return 3465;

                case 7:
                    return 4835;

                case 8:
                    return 4836;

                case 9:
                    return 4837;

                case 10:
                    return 4838;

                case 11:
                    return 4839;

                case 12:
                    return 4840;

                case 13:
                    return 4841;

                case 14:
                    return 4842;

                case 15:
                    return 4843;

                case 0x10:
                    return 4844;

                case 0x11:
                    return 4845;

                case 0x12:
                    return 4846;

                case 0x13:
                    return 4847;

                case 20:
                    return 4848;

                case 0x15:
                    return 4849;

                case 0x16:
                    return 3481;

                case 0x17:
                    return 4913;

                case 0x18:
                    return 4852;

                case 0x19:
                    return 4853;

                case 0x1a:
                    return 4854;

                case 0x1b:
                    return 4855;

                case 0x1c:
                    return 3487;

                case 0x1d:
                    return 3488;

                case 30:
                    return 3489;

                case 0x1f:
                    return 3490;

                case 0x20:
                    return 3491;

                case 0x21:
                    return 3492;

                case 0x22:
                    return 3493;
            }
            return journalID + 0x7D00;
        }
        /// <summary>
        /// Builds journal 10700 with a JournalCash source whose third argument is 1, plus six
        /// columns.
        /// </summary>
        public static JJournal GetWiteJournal(int id)
        {
            JJournal journal = new JJournal(id, 10700);
            journal.AddJSource(new JournalCash(10700, 0, 1));
            journal.AddJEventValue(new JEventValue(10702, "", JEventValue.ViewerTypes.StringTextBox));
            // List of six captions from 0x1389 to 0x138E (5001 to 5006). The same range holds the
            // captions GetJournalEventA32Transcript gives journals 0x21 and 0x22.
            JEventValue value = new JEventValue(5201, "", JEventValue.ViewerTypes.ListBox);
            for (int i = 0; i < 6; i++)
            {
                value.AddItem(i + 0x1389);
            }
            journal.AddJEventValue(value);
            // List of four captions from 0x139C to 0x139F (5020 to 5023).
            JEventValue value2 = new JEventValue(5200, "", JEventValue.ViewerTypes.ListBox);
            for (int i = 0; i < 4; i++)
            {
                value2.AddItem(i + 0x139c);
            }
            journal.AddJEventValue(value2);
            journal.AddJEventValue(new JEventValue(5202, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            journal.AddJEventValue(new JEventValue(10703, "", JEventValue.ViewerTypes.Int64TextBox));
            return journal;
        }
        /// <summary>
        /// Builds journal 10701 with source argument 2 and four plain columns, without caption
        /// lists.
        /// </summary>
        public static JJournal GetEventJournal(int id)
        {
            JJournal journal = new JJournal(id, 10701);
            journal.AddJSource(new JournalCash(10701, 0, 2));
            journal.AddJEventValue(new JEventValue(10703, "", JEventValue.ViewerTypes.Int64TextBox));
            journal.AddJEventValue(new JEventValue(10702, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            journal.AddJEventValue(new JEventValue(5202, "", JEventValue.ViewerTypes.StringTextBox));
            return journal;
        }
        /// <summary>
        /// Builds journal 10704 with source argument 0. It carries every column of the other two
        /// journals, with the two caption lists last.
        /// </summary>
        public static JJournal GetJournal(int id)
        {
            JJournal journal = new JJournal(id, 10704);
            journal.AddJSource(new JournalCash(10704, 0, 0));
            journal.AddJEventValue(new JEventValue(10703, "", JEventValue.ViewerTypes.Int64TextBox));
            journal.AddJEventValue(new JEventValue(10702, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJEventValue(new JEventValue(5202, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            JEventValue value = new JEventValue(5201, "", JEventValue.ViewerTypes.ListBox);
            for (int i = 0; i < 6; i++)
            {
                value.AddItem(i + 0x1389);
            }
            journal.AddJEventValue(value);
            JEventValue value2 = new JEventValue(5200, "", JEventValue.ViewerTypes.ListBox);
            for (int i = 0; i < 4; i++)
            {
                value2.AddItem(i + 0x139c);
            }
            journal.AddJEventValue(value2);
            return journal;
        }
    }
}
