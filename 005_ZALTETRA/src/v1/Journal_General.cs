/*
 * Collects read journal records into an event list and answers event queries from that list.
 * CreateJournal must run first: it clears the SKOP flag, starts an empty list and copies four
 * parameter bytes into an unmanaged buffer that the object owns. SetReadData appends each read
 * record, and GetJournalEventCode later finds events there by ID. GetJournalEvents chooses the
 * state or the threshold read path from the sign of pointpos, and Dispose frees the buffer.
 */
using System;
using System.Runtime.InteropServices;
using Zaltetra;
using Zaltetra.Journal;


namespace v1
{    
	partial class Journal_General:

    	JSource,
    	IDisposable
	{
        
        public bool ReadSKOP;

        public event EqualSkopEventHandler OnEqualSkopEvent;

        [return: MarshalAs(UnmanagedType.U1)]
        protected bool raise_OnEqualSkopEvent(Int32 value0)
        {
        	// With no subscriber the answer is false; otherwise the handler's return value is
        	// passed through.
        	if (OnEqualSkopEvent != null)
                return OnEqualSkopEvent(value0);
			return false;
        }

        public event GetJournalEventDescEventHandler OnGetJournalEventDesc;

        protected unsafe void raise_OnGetJournalEventDesc(JournalEvent value0, DATETIME* value1, EVENT_VALUE* value2,  UInt32 value3)
        {
        	if (OnGetJournalEventDesc != null)
                OnGetJournalEventDesc(value0, value1, value2, value3);
        }

        /// <summary>
        /// Four-byte unmanaged copy of the caller's parameters, allocated in CreateJournal and
        /// freed in Dispose.
        /// </summary>
        protected unsafe byte* param  = null;
        protected int pointpos;
        protected uint lastIndex = 0;
        protected JournalEventList list;
        protected int maxCount;
        protected bool isHexContent;

        private unsafe void ReleaseParam()
        {
            Marshal.FreeHGlobal((IntPtr)this.param);
        }

        public unsafe void CreateJournal(byte* param, int pointpos, int maxCount, [MarshalAs(UnmanagedType.U1)] bool isHexContent)
        {
            ReadSKOP = false;

        	list = new JournalEventList();
        	list.ClearList();

            // The caller's bytes are copied, not kept, so the caller may release its buffer after
            // this call; it must hold at least four bytes.
            this.param =(byte*)Marshal.AllocHGlobal(4);
            this.pointpos = pointpos;
            for (int i = 0; i < 4; i++)
                this.param[i] = param[i]; //копирование параметров

            this.maxCount = maxCount;
            this.isHexContent = isHexContent;

        }



        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SetReadData(DateTime dt, int numbVal, DateTime dtEnd, uint identification, uint event_or_content, UInt64 switch_reason, UInt32* pCount, void* pProcessCallBack)
        {

            list.AddEvent(dt, numbVal, dtEnd, identification, event_or_content, switch_reason, pCount, pProcessCallBack);

            return true;
            
        
        }


        public override unsafe void GetJournalEvents(SESSION Session, DATETIME StartDT, DATETIME EndDT, UInt32* pCount, void* pProcessCallBack)
        {
            // A negative point position selects states, registrations and subarchive choice; zero
            // or above selects thresholds.
            if (this.pointpos < 0)
            {
                //Состояния и поток регистраций и выбор субархива
                ReadStatesJournalEvents(Session, StartDT, EndDT, pCount, pProcessCallBack);
            }
            else
            {
                //Пороги
                ReadLimJournalEvents(Session, StartDT, EndDT, pCount, pProcessCallBack);
            }
        }

        public override unsafe void GetJournalEventCode(int EventID, DATETIME* pEventDT, long* pCode)
        {
     		// EventID must name an event in the list. The code puts SourceID in the second byte,
     		// so SourceID 3 gives 0x300 (768).
     		DateTime dt = list.GetEvent(EventID).GetDT();
     		Zaltetra.Tools.SetDateToBuffer(pEventDT, dt);
        	
			*pCode = (uint)(SourceID << 8);//вид события     	

        }

        public override unsafe void GetJournalEvents40(SESSION Session, UInt32* pCount, UInt32* pIndex, void* pProcessCallBack)
        {
            //не используется в РД
        }

        #region Destructor & IDisposable Support

        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // Nulling param means a second Dispose frees nothing, since FreeHGlobal ignores a
                // zero pointer.
                Marshal.FreeHGlobal((IntPtr)this.param);
                this.param = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

    }
}
