/*
 * A JournalSpodes that carries an OnFilter event of type EventFilter, plus a ready-made filter,
 * ReleyFilter, that matches that delegate.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Zaltetra;
using Zaltetra.Journal;

namespace dlms_vers_v3
{
    partial class JournalSpodesWIthFilter : JournalSpodes
    {
        public delegate bool EventFilter(DateTime dt, int numbVal, List<long> valuesArray, List<double> floatValuesArray, string textValue);
        public event EventFilter OnFilter;

        public JournalSpodesWIthFilter( int CaptionID, int SourceID, string obis, int valCnt, int firstCaptEventId, int maxEvent )// Конструктор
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

        // Конструктор по умолчанию
        public JournalSpodesWIthFilter()
        {
            list = new JournalEventList();
            //чистка накопленного списка 
            list.ClearList();
        }        

        /// <summary>
        /// Keeps events whose first value is above 2 and is neither 16 nor 17: 3 passes, 2 and 16
        /// fail, and an empty list fails. The U1 attribute makes the returned bool one byte wide
        /// when marshalled to native code.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ReleyFilter(DateTime dt, int numbVal, List<long> valuesArray, List<double> floatValuesArray, string textValue)
        {
            if (valuesArray.Count > 0 && valuesArray[0] > 2)
            {
                if (valuesArray[0] != 16 && valuesArray[0] != 17)
                    return true;
                return false;
            }
            return false;
        }

    }
}
