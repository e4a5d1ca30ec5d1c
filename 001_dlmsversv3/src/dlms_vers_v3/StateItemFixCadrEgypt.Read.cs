using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;
using CeX07 = CeX07_Obises.CeX07;

namespace dlms_vers_v3
{
    /// <summary>
    /// The text viewer of the fix-stop frame page (up to 50 characters).
    /// </summary>
    class IndicatorDispatcher : StringEditor
    {
        public IndicatorDispatcher(long minLength, long maxLength) : base(minLength, maxLength)
        {
        }
    }

    /// <summary>
    /// Captions the state pages name: B6002 the value, B412 the date and time.
    /// </summary>
    static class Items
    {
        public const int B6002 = 6002;
        public const int B412 = 412;
    }

    partial class StateItemFixCadrEgypt
    {
        /// <summary>
        /// The fix-stop frame: the last entry of its profile (STOP_CADR, scalers in
        /// STOP_CADR_SCALE). Parameter k shows item k of the list: the frame's time for the clock,
        /// else the item's column scaled by its scaler and divided by the item's divisor; an item
        /// the profile lacks, or a parameter past the list, stays empty.
        /// </summary>
        private unsafe static void FixCadrReadExecute(CosemConst.ItemWithCosemObj[] items, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes)
        {
            StateValue.Open(Session, IsOpenSes);
            PrfCaptureObjects prf = new PrfCaptureObjects();
            prf.LoadCaptureList(Session, CeX07.STOP_CADR, CeX07.STOP_CADR_SCALE);
            dlms_vers.VARVALUE_CS rows = new dlms_vers.VARVALUE_CS(dlms_vers.Prot.dll.dlms_GetData(Session, CeX07.STOP_CADR.Obis.ToString(), 7, 2)->VarValue);
            if (rows.Items.Length == 0)
                return;
            dlms_vers.VARVALUE_CS frame = rows.Items[rows.Items.Length - 1];
            foreach (IntPtr p in values)
            {
                int k = StateValue.Parametr(p);
                int col = k < items.Length ? GetIndexInPrf(items[k], prf.captureList) : -1;
                if (col < 0 || col >= frame.Items.Length)
                    continue;
                if (items[k].CosemObj == CeX07.CLOCK)
                {
                    StateValue.SetDate(p, frame.Items[col]);
                    continue;
                }
                int scaler = prf.captureScalersList != null && col < prf.captureScalersList.Count ? prf.captureScalersList[col].Scaler : 0;
                double value = frame.Items[col].DoubleValue * Math.Pow(10, scaler) / items[k].Scaler;
                StateValue.SetText(p, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
        }
    }
}
