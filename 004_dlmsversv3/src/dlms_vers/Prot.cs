/*
 * Turns a meter push message into a text notice for the user. CheckPush asks the shared Protocol
 * instance for a push value and splits its text on '|'. It locates the sender, state and filter
 * fields at the positions the session's PushParam gives for their OBIS codes. It then shows a
 * message box with one caption per set bit of the filtered state mask.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Information;
using dlms_vers;


namespace dlms_vers
{
    public partial class Prot
    {        
        /// <summary>
        /// One Protocol instance shared by every static method here.
        /// </summary>
        public static Protocol dll = new Protocol();
        private static List<PushParam> PushParamList = new List<PushParam>(10);

        #region PUSH
        public static void ReadPushSettings(SESSION Session)
        {
        }


        /// <summary>
        /// Each set bit i of the 32-bit value adds caption 22900 + i plus a line break, lowest bit
        /// first: a mask of 5 sets bits 0 and 2 and yields captions 22900 and 22902.
        /// </summary>
        private static string GetPushCaptionByMask(Int32 currentValue)
        {
            string retVal = "";
            System.Collections.BitArray ba = new System.Collections.BitArray(new int[] { currentValue });

            for (int i = 0; i < ba.Length; i++)
            {
                if (ba[i])
                {
                    retVal = retVal + Tools.GetCaption(22900 + i) + "\r\n";
                }
            }
            return retVal;
        }


        public static void CheckPush(SESSION Session)
        {
            PushValue pv = dll.CheckPush(Session);
            
            if (pv != null)
            {
                string pushCaption = "", sender = "";
                string[] str = null;
                PushParam pParam;
                Exception exp = null;
                Int32
                    iLDN = -1,
                    iState = -1,
                    iFilter = -1;

                pushCaption = "";
                sender = "";

                pParam = GetParamFromList(Session);
                if (pParam != null)
                {
                    try
                    {
                        str = pv.Value.Split(new[] { '|' });
                        iLDN = pParam.GetIndexInParam(CeX07_Obises.CeX07.LDN.Obis);
                        iState = pParam.GetIndexInParam(CeX07_Obises.CeX07.PUSH_STATE.Obis);
                        iFilter = pParam.GetIndexInParam(CeX07_Obises.CeX07.PUSH_FILTER.Obis);

                        if (iLDN >= 0 && str.Length > iLDN) sender = str[iLDN];

                        Int32 iMask = 0, iFiltr = 0;

                        // A missing or unparsable state field leaves the mask at 0, and an
                        // unparsable filter leaves the mask unfiltered. Example: state 6 and
                        // filter 4 give 6 & 4 = 4, which is bit 2 only.
                        if (iState >= 0 && str.Length > iState) Int32.TryParse(str[iState], out iMask);
                        if (iFilter >= 0 && str.Length > iFilter)
                            if (Int32.TryParse(str[iFilter], out iFiltr))
                                iMask &= iFiltr;

                        pushCaption = pushCaption +  GetPushCaptionByMask(iMask);
                    }
                    catch (Exception exp1)
                    {
                        exp = exp1;
                        System.Windows.Forms.MessageBox.Show(pv.Value + "\r\n" + exp.Message, "Cообщение от счетчика");
                    }
                    // Runs after the try block even when it failed; in that case it shows whatever
                    // sender and captions were set before the exception.
                    System.Windows.Forms.MessageBox.Show(pv.Dt.ToString() + "\r\n" + pushCaption, "Cообщение от " + sender);
                }
            }
        }
        #endregion
    }
}
