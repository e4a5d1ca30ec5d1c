using System;
using System.Collections.Generic;
using CosemConst;
using Zaltetra;
using Zaltetra.Config;
using Zaltetra.State;

namespace dlms_vers_v3
{
    /// <summary>
    /// The text viewer of the general state page (up to 50 characters).
    /// </summary>
    class EdString : StringEditor
    {
        public EdString(long minLength, long maxLength) : base(minLength, maxLength)
        {
        }
    }

    partial class StateGeneral
    {
        public static StateItem GetItem()
        {
            return GetItem(0);
        }

        /// <summary>
        /// The meter's times of operation (0.0.96.8.e.255, seconds), one per group in the order
        /// the groups were added, as H:MM:SS.
        /// </summary>
        static unsafe void GetPeredEventExecute(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes)
        {
            StateValue.Open(Session, IsOpenSes);
            dlms_vers.VARVALUE_CS time = StateValue.Read(Session, OperationTime((StateGroup)sender));
            foreach (IntPtr p in values)
            {
                if (time != null)
                    StateValue.SetText(p, SecToDT((ulong)time.IntValue));
            }
        }

        /// <summary>
        /// The time of operation counter a group of the page shows: E = the group's place among
        /// 10691, 10692, 10693.
        /// </summary>
        internal static unsafe CosemObjectM OperationTime(StateGroup group)
        {
            STATE_GROUP_DESC desc;
            group.GetGroupDesc(&desc);
            return new CosemObjectM(3, new ObisCodeM(0, 0, 96, 8, Math.Max(0, desc.CaptionID - 10691), 255), 0);
        }
    }

    partial class StateGeneral1_9
    {
        static unsafe void GetPeredEventExecute(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes)
        {
            StateValue.Open(Session, IsOpenSes);
            dlms_vers.VARVALUE_CS time = StateValue.Read(Session, StateGeneral.OperationTime((StateGroup)sender));
            foreach (IntPtr p in values)
            {
                if (time != null)
                    StateValue.SetText(p, SecToDT((ulong)time.IntValue));
            }
        }

        /// <summary>
        /// The meter's power off and on: the events its on/off journal (0.0.99.98.2.255) holds,
        /// and the time of the last one.
        /// </summary>
        static unsafe void GetEventExecuteOnOff(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes)
        {
            GetJournalState(Session, "0.0.99.98.2.255", values, IsOpenSes);
        }

        /// <summary>
        /// The meter's reinitialisations: the events of its self-diagnostics journal
        /// (0.0.99.98.4.255) and the time of the last one.
        /// </summary>
        static unsafe void GetEventReinit(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes)
        {
            GetJournalState(Session, "0.0.99.98.4.255", values, IsOpenSes);
        }

        static unsafe void GetJournalState(SESSION Session, string journal, List<IntPtr> values, bool* IsOpenSes)
        {
            StateValue.Open(Session, IsOpenSes);
            DLMSClasses* count = dlms_vers.Prot.dll.dlms_GetDataWithoutErrOnNullData(Session, journal, 7, 7);
            if (count == null)
                return;
            uint entries = count->Prof_EntriesInUse;
            dlms_vers.VARVALUE_CS last = null;
            if (entries > 0)
            {
                dlms_vers.ACCESS_SELECTOR selector = new dlms_vers.ACCESS_SELECTOR { Selector = 2, FromEntry = entries, ToEntry = entries };
                dlms_vers.VARVALUE_CS rows = new dlms_vers.VARVALUE_CS(dlms_vers.Prot.dll.dlms_GetData(Session, journal, 7, 2, &selector)->VarValue);
                last = rows.Items.Length > 0 ? rows.Items[0].Items[0] : null;
            }
            foreach (IntPtr p in values)
            {
                if (StateValue.Parametr(p) == 0)
                    StateValue.SetText(p, entries.ToString());
                else
                    StateValue.SetDate(p, last);
            }
        }
    }
}
