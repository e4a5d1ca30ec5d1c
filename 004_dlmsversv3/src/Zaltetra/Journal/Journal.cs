/*
 * Models journal sources and the value columns of journal events for a native host. JSource holds
 * a caption and a source identifier, which it copies into a JOURNAL_SOURCE_DESC. Its virtual
 * event-reading methods have empty bodies here and leave their outputs untouched unless a subclass
 * overrides them. JEventValue describes one event value: its caption, its format text, its viewer
 * kind, and an ordered list of caption IDs for list entries, which the host reads by zero-based
 * position.
 */
using System;
using System.Collections.Generic;

namespace Zaltetra.Journal
{
    class JSource
    {
        // Fields
        protected int CaptionID;
        protected int SourceID;

        // Methods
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

        /// <summary>
        /// Sets the same two fields as the two-argument constructor, so an instance made with the
        /// empty constructor can be filled in later.
        /// </summary>
        public void Init(int CaptionID, int SourceID)
        {
            this.CaptionID = CaptionID;
            this.SourceID = SourceID;
        }



        // Methods
        public unsafe void GetJournalSourceDesc(JOURNAL_SOURCE_DESC* pDesc)
        {
            pDesc->CaptionID = this.CaptionID;
            pDesc->SourceID = this.SourceID;
        }

        public virtual unsafe void GetJournalEvents(SESSION Session, DATETIME StartDT,  DATETIME EndDT, uint* pCount, void* pProcessCallBack)
        {
        }

        public virtual unsafe void GetJournalEventDesc(int EventID, DATETIME* pEventDT,  EVENT_VALUE* pValue, uint Count)
        {
        }

        public virtual unsafe void GetJournalEventCode(int EventID, DATETIME* pEventDT, long* pCode)
        {
        }

        public virtual unsafe void GetJournalEvents40(SESSION Session, uint* pCount, uint* pIndex, void* pProcessCallBack)
        {
        }

        public virtual unsafe void GetJournalEventDesc40(uint EventIndex, DATETIME* pEventDT,  EVENT_VALUE* pValue, uint Count)
        {
        }
    }

    class JEventValue
    {
        public enum ViewerTypes : int
        {
            Int64TextBox,
            DoubleTextBox,
            StringTextBox,
            DateTimePicker,
            ListBox
        }

        // Fields
        private List<int> items;
        private int CaptionID;
        private string Format;
        private JEventValue.ViewerTypes vt;




        // Methods
        public JEventValue(int captionID, string format, JEventValue.ViewerTypes vt)
        {
            this.CaptionID = captionID;
            this.Format = format;
            this.vt = vt;
            items = new List<int>();
        }

        /// <summary>
        /// Returns the count after adding, which is one more than the zero-based position
        /// GetEventValueItemDesc expects: the first item returns 1 but is read as ItemID 0.
        /// </summary>
        public int AddItem(int ItemCaptionID)
        {
            this.items.Add(ItemCaptionID);
            return this.items.Count;
        }

        public unsafe void GetEventValueDesc(EVENT_VALUE_DESC* pDesc)
        {
            pDesc->CaptionID = this.CaptionID;
            pDesc->ViewerType = GetViewerType(this.vt);
            pDesc->ListItemCount = this.items.Count;
            Tools.StrToWchar(this.Format, pDesc->StringFormat);
        }

        /// <summary>
        /// An ItemID at or past the count leaves *pCaptionID unchanged, while a negative ItemID
        /// passes the check and the list indexer throws.
        /// </summary>
        public unsafe void GetEventValueItemDesc(int ItemID, int* pCaptionID)
        {
            if (ItemID < this.items.Count)
            {
                *pCaptionID = this.items[ItemID];
            }
        }

        /// <summary>
        /// Maps each enum member to its declaration position, 0 through 4; any value outside the
        /// enum falls through to 0, the same code as Int64TextBox.
        /// </summary>
        private static byte GetViewerType(JEventValue.ViewerTypes vt)
        {
            switch (vt)
            {
                case JEventValue.ViewerTypes.Int64TextBox:
                    return 0;

                case JEventValue.ViewerTypes.DoubleTextBox:
                    return 1;

                case JEventValue.ViewerTypes.StringTextBox:
                    return 2;

                case JEventValue.ViewerTypes.DateTimePicker:
                    return 3;

                case JEventValue.ViewerTypes.ListBox:
                    return 4;
            }
            return 0;
        }
    }

}
