using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using Zaltetra;

namespace Zaltetra.Journal
{
    /// <summary>
    /// Класс внутреннего источника событий
    /// </summary>
    class JSource
    {
        protected int CaptionID;
        protected int SourceID;
        /// <summary>
        /// Конструктор класса внутреннего источника событий
        /// </summary>
        /// <param name="CaptionID"> ID подписи </param>
        /// <param name="SourceID"> Внутренний id источника событий </param>
        public JSource(int CaptionID, int SourceID)
        {
            this.CaptionID = CaptionID;
            this.SourceID = SourceID;
        }
        public JSource()
        {
        }
        public int GetID()
        {
            return this.SourceID;
        }
        public void Init(int CaptionID, int SourceID)
        {
            this.CaptionID = CaptionID;
            this.SourceID = SourceID;
        }

        public unsafe void GetJournalSourceDesc(JOURNAL_SOURCE_DESC* pDesc)
        {
            pDesc->captionID = this.CaptionID;
            pDesc->sourceID = this.SourceID;
        }

        /// <summary>
        /// The base source does nothing and leaves *pCount unchanged; derived sources fill it in.
        /// </summary>
        public virtual unsafe void GetJournalEvents(SESSION Session, DATETIME StartDT, DATETIME EndDT, uint* pCount, void* pProcessCallBack)
        {
        }
        public virtual unsafe void GetJournalEventDesc(int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {
        }
        public virtual unsafe void GetJournalEventCode(int EventID, DATETIME* pEventDT, long* pCode)
        {
        }
        public virtual unsafe void GetJournalEvents40(SESSION Session, uint* pCount, uint* pIndex, void* pProcessCallBack)
        {
        }
        public virtual unsafe void GetJournalEventDesc40(uint EventIndex, DATETIME* pEventDT, EVENT_VALUE* pValue,
                 uint Count)
        {
        }
    };

    /// <summary>
    /// Класс "Вида информации"
    /// </summary>
    class JEventValue
    {
        /// <summary>
        /// Перечисление типов для параметров - различные способы отображения вида информации параметра в таблице событий
        /// </summary>
        public enum ViewerTypes
        {
            /// <summary>
            /// These values are sent to the host as bytes through GetViewerType, so they must match
            /// the host's viewer codes.
            /// </summary>
            Int64TextBox = 0x0,
            DoubleTextBox = 0x1,
            StringTextBox = 0x2,
            DateTimePicker = 0x3,
            ListBox = 0x4
        };
        private List<int> items;
        private int CaptionID;
        private string Format;
        private ViewerTypes vt;
        /// <summary>
        /// Конструктор класса "Вида информации"
        /// </summary>
        /// <param name="captionID"> ID подписи </param>
        /// <param name="format"> Текстовый формат параметра </param>
        /// <param name="vt"> Тип параметра </param>
        public JEventValue(int captionID, string format, JEventValue.ViewerTypes vt)
        {
            CaptionID = captionID;
            Format = format;
            this.vt = vt;
            items = new List<int>();
        }

        /// <summary>
        /// Метод добавления элемента списка "Вида информации", который отображается в ComboBox в качестве выбора в параметре
        /// </summary>
        /// <param name="ItemCaptionID"> ID подписи для элемента списка </param>
        /// <returns></returns>
        public int AddItem(int ItemCaptionID)
        {
            items.Add(ItemCaptionID);
            // Returns the 1-based count, while GetEventValueItemDesc takes a 0-based index.
            return items.Count;
        }
        public unsafe void GetEventValueDesc(EVENT_VALUE_DESC* pDesc)
        {
            pDesc->captionID = CaptionID;
            pDesc->type = GetViewerType(vt);
            pDesc->count = items.Count;
            Tools.StrToWchar(Format, pDesc->DateFormat);
        }
        public unsafe void GetEventValueItemDesc(int ItemID, int* pCaptionID)
        {
            // Only the upper bound is checked; a negative ItemID throws, and an index that is too
            // large leaves *pCaptionID unchanged.
            if (ItemID < items.Count)
            {
                (*pCaptionID) = items[ItemID];
            }
        }
        /// <summary>
        /// Unknown enum values fall back to 0, the Int64 text box.
        /// </summary>
        static byte GetViewerType(ViewerTypes vt)
        {
            switch (vt)
            {
                case ViewerTypes.Int64TextBox:
                    return 0;
                case ViewerTypes.DoubleTextBox:
                    return 1;
                case ViewerTypes.StringTextBox:
                    return 2;
                case ViewerTypes.DateTimePicker:
                    return 3;
                case ViewerTypes.ListBox:
                    return 4;
            }
            return 0;
        }
    };

    /// <summary>
    /// Класс журнала (Содержит: список источников событий, список видов информации журнала)
    /// Журнал подчиняется базовому классу элементов дерева (т.е. может иметь родителя в виде элемента дерева)
    /// </summary>
    class JJournal : TreeItem, IDisposable
    {
        private List<JSource> sourses;
        private List<JEventValue> eventValues;
        private Dictionary<int, int> soursesID;
        /// <summary>
        /// Конструктор журнала с видимой вкладкой (Конструктор без параметра visible)
        /// </summary>
        /// <param name="ID"> Внутренний id журнала </param>
        /// <param name="CaptionID"> ID подписи </param>
        public JJournal(int ID, int CaptionID)
        {
            this.Init(ID, CaptionID, true, ItemType.PAGE, SectionType.JOURNAL);
            sourses = new List<JSource>();
            sourses.Clear();
            // soursesID maps a SourceID to its position in sourses, so the two must always be
            // added to together.
            soursesID = new Dictionary<int, int>(500);
            soursesID.Clear();
            eventValues =
                    new List<JEventValue>();
            eventValues.Clear();
        }

        /// <summary>
        /// Конструктор журнала с параметром visible(видимость вкладки журнала) 
        /// </summary>
        /// <param name="ID"> Внутренний id журнала </param>
        /// <param name="CaptionID"> ID подписи </param>
        /// <param name="visible"> Видимость вкладки в дереве структуры </param>
        public JJournal(int ID, int CaptionID, bool visible)
        {
            this.Init(ID, CaptionID, visible, ItemType.PAGE, SectionType.JOURNAL);
            sourses = new List<JSource>();
            sourses.Clear();
            soursesID = new Dictionary<int, int>(500);
            soursesID.Clear();
            eventValues =
                    new List<JEventValue>();
            eventValues.Clear();
        }

        private void Release()
        {
            this.sourses.Clear();
            this.soursesID.Clear();
            this.eventValues.Clear();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Release();
            }
        }

        /// <summary>
        /// Метод добавления источника событий в журнал
        /// </summary>
        /// <param name="source"> Добавляемый источник событий </param>
        public void AddJSource(JSource source)
        {
            sourses.Add(source);
            // A duplicate SourceID throws from Dictionary.Add after the source is already in the
            // list, leaving an entry that cannot be looked up.
            soursesID.Add(source.GetID(), sourses.Count - 1);
        }

        /// <summary>
        /// Метод добавления вида информации в журнал
        /// </summary>
        /// <param name="eventValue"> Добавляемый вид информации </param>
        public void AddJEventValue(JEventValue eventValue)
        {
            eventValues.Add(eventValue);
        }

        /// <summary>
        /// Метод получения количества источников событий, принадлежащих данному журналу
        /// </summary>
        /// <param name="pCount"> Результат выполнения метода </param>
        public unsafe void GetJournalSourceCount(int* pCount)
        {
            (*pCount) = sourses.Count;
        }

        /// <summary>
        /// Метод получения дескриптора источника журнала событий
        /// </summary>
        /// <param name="Index"> Индекс источника событий </param>
        /// <param name="pDesc"> Результат выполнения метода </param>
        public unsafe void GetJournalSourceDesc(int Index, JOURNAL_SOURCE_DESC* pDesc)
        {
            // A negative Index throws, and one that is too large leaves *pDesc untouched.
            if (Index < sourses.Count)
            {
                sourses[Index].GetJournalSourceDesc(pDesc);
            }
        }
        /// <summary>
        /// Метод получения количества видов информации для журнала событий
        /// </summary>
        /// <param name="pCount"> Результат выполнения метода </param>
        public unsafe void GetEventValueCount(int* pCount)
        {
            (*pCount) = eventValues.Count;
        }

        /// <summary>
        /// Метод получения дескриптора вида информации для журнала событий
        /// </summary>
        /// <param name="ValueID"> Индекс вида информации </param>
        /// <param name="pDesc"> Результат выполнения метода </param>
        public unsafe void GetEventValueDesc(int ValueID, EVENT_VALUE_DESC* pDesc)
        {
            this.eventValues[ValueID].GetEventValueDesc(pDesc);
        }

        /// <summary>
        /// Метод получения айди подписи(CaptionID) для вида информации для журнала событий
        /// </summary>
        /// <param name="ValueID">  Индекс вида информации </param>
        /// <param name="ItemID"> Индекс элемента списка вида информации </param>
        /// <param name="pCaptionID"> Результат выполнения метода </param>
        public unsafe void GetEventValueItemDesc(int ValueID, int ItemID, int* pCaptionID)
        {
            this.eventValues[ValueID].GetEventValueItemDesc(ItemID, pCaptionID);
        }
        public unsafe void GetJournalEvents(SESSION Session, int SourceID, DATETIME StartDT, DATETIME EndDT, uint* pCount, void* pProcessCallBack)
        {
            // An unknown SourceID throws KeyNotFoundException.
            int index = soursesID[SourceID];
            sourses[index].GetJournalEvents(Session, StartDT, EndDT, pCount, pProcessCallBack);
        }
        public unsafe void GetJournalEventDesc(int SourceID, int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {
            int index = soursesID[SourceID];
            sourses[index].GetJournalEventDesc(EventID, pEventDT, pValue, Count);
        }
        public unsafe void GetJournalEventCode(int SourceID, int EventID, DATETIME* pEventDT, long* pCode)
        {
            int index = soursesID[SourceID];
            sourses[index].GetJournalEventCode(EventID, pEventDT, pCode);
        }
        public unsafe void GetJournalEvents40(SESSION Session, int SourceID, uint* pCount, uint* pIndex, void* pProcessCallBack)
        {
            int index = soursesID[SourceID];
            sourses[index].GetJournalEvents40(Session, pCount, pIndex, pProcessCallBack);
        }
        public unsafe void GetJournalEventDesc40(int SourceID, uint EventIndex, DATETIME* pEventDT, EVENT_VALUE* pValue,
                 uint Count)
        {
            int index = soursesID[SourceID];
            sourses[index].GetJournalEventDesc40(EventIndex, pEventDT, pValue, Count);
        }
        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    };

    /// <summary>
    /// Класс секции журнала (Содержит список журналов) 
    /// Журнал подчиняется базовому классу элементов дерева (т.е. может иметь родителя в виде элемента дерева)
    /// </summary>
    class JournalSection : SectionDict
    {
        /// <summary>
        /// Static, so it is shared by every section; a source sets it when it opens a session so
        /// the caller closes it afterwards.
        /// </summary>
        public static bool isOpenSes = false;
        public JournalSection()
        {
            bool success = false;
            try
            {
                // Calls Init a second time after the base constructor, which drops the lists that
                // constructor created.
                Init();
                success = true;
            }

            finally
            {
                if (!success)
                {
                    base.Dispose(true);
                }
            }
        }

        private void Release()
        {
            OnDelete();
        }

        /// <summary>
        /// An unknown JournalID makes GetItem return null, and the call then throws; an item that
        /// is not a JJournal throws InvalidCastException.
        /// </summary>
        public unsafe void GetJournalSourceCount(int JournalID, int* pCount)
        {
            ((JJournal)GetItem(JournalID)).GetJournalSourceCount(pCount);
        }
        public unsafe void GetJournalSourceDesc(int JournalID, int Index, JOURNAL_SOURCE_DESC* pDesc)
        {
            ((JJournal)GetItem(JournalID)).GetJournalSourceDesc(Index, pDesc);
        }
        public unsafe void GetEventValueCount(int JournalID, int* pCount)
        {
            ((JJournal)GetItem(JournalID)).GetEventValueCount(pCount);
        }
        public unsafe void GetEventValueDesc(int JournalID, int ValueID, EVENT_VALUE_DESC* pDesc)
        {
            ((JJournal)GetItem(JournalID)).GetEventValueDesc(ValueID, pDesc);
        }
        public unsafe void GetEventValueItemDesc(int JournalID, int ValueID, int ItemID, int* pCaptionID)
        {
            ((JJournal)GetItem(JournalID)).GetEventValueItemDesc(ValueID, ItemID, pCaptionID);
        }
        public unsafe void GetJournalEvents(SESSION Session, int JournalID, int SourceID, DATETIME StartDT, DATETIME EndDT, uint* pCount, void* pProcessCallBack)
        {
            // Both flags are reset before the read, so a session opened during an earlier call is
            // not closed twice.
            isOpenSes = false;
            ModuleSession.SetCloseByError();
            ((JJournal)GetItem(JournalID)).GetJournalEvents(Session, SourceID, StartDT, EndDT, pCount, pProcessCallBack);

            // The session is closed only when the source reported opening it, and only if the read
            // returns normally; an exception skips the close.
            if (isOpenSes)
            {
                ModuleSession.Close(Session);
            }
        }
        public unsafe void GetJournalEventDesc(int JournalID, int SourceID, int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {
            ((JJournal)GetItem(JournalID)).GetJournalEventDesc(SourceID, EventID, pEventDT, pValue, Count);
        }

        public unsafe void GetJournalEventCode(int JournalID, int SourceID, int EventID, DATETIME* pEventDT, long* pCode)
        {
            ((JJournal)GetItem(JournalID)).GetJournalEventCode(SourceID, EventID, pEventDT, pCode);
        }
        public unsafe void GetJournalEvents40(SESSION Session, int JournalID, int SourceID, uint* pCount, uint* pIndex, void* pProcessCallBack)
        {
            isOpenSes = false;
            ModuleSession.SetCloseByError();
            ((JJournal)GetItem(JournalID)).GetJournalEvents40(Session, SourceID, pCount, pIndex, pProcessCallBack);
            if (isOpenSes)
            {
                ModuleSession.Close(Session);
            }
        }
        public unsafe void GetJournalEventDesc40(int JournalID, int SourceID, uint EventIndex, DATETIME* pEventDT,
                 EVENT_VALUE* pValue, uint Count)
        {
            ((JJournal)GetItem(JournalID)).GetJournalEventDesc40(SourceID, EventIndex, pEventDT, pValue, Count);
        }

        /// <summary>
        /// Функция получения дескриптора журнала из списка
        /// </summary>
        /// <param name="CommandID"> ID журнала в списке </param>
        /// <param name="ItemDesc"> Дескриптор элемента </param>
        public unsafe void GetItemDescription(int CommandID, ITEM_DESC* ItemDesc)
        {
            ((JJournal)GetItem(CommandID)).GetItemDescription(ItemDesc);
        }

        /// <summary>
        /// Функция получения дескриптора журнала из списка
        /// </summary>
        /// <param name="CommandID"> ID журнала в списке </param>
        /// <param name="ItemDesc"> Дескриптор элемента </param>
        public unsafe void GetItemDescription40(int CommandID, ITEM_DESC40* ItemDesc)
        {
            ((JJournal)GetItem(CommandID)).GetItemDescription40(ItemDesc);
        }

        private JJournal GetJournal(int ID)
        {
            return (JJournal)GetItem(ID);
        }
        #region IDisposable Members

        /// <summary>
        /// Marked so that corrupted-state exceptions raised during release can still be caught.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Releases the lists here, and the finally block still runs the base release
                    // even if this one throws.
                    this.Release();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
                base.Dispose(false);
        }
        #endregion
    };
}
