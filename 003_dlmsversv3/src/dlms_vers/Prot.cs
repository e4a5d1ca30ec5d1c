/*
 * Prot keeps one shared Protocol instance and turns a meter's push message into a message box.
 * CheckPush takes a PushValue from that instance and looks up the session's PushParam with
 * GetParamFromList. It splits the value on '|' and picks the device name, push state and push
 * filter fields at the positions of their OBIS codes in that PushParam. It masks the state with
 * the filter and turns each set bit into a caption line.
 */
using System;
using System.Collections.Generic;

namespace dlms_vers
{
    public partial class Prot
    {
        public static Protocol dll = new Protocol();
        static List<PushParam> PushParamList = new List<PushParam>(10);


        public static void ReadPushSettings(SESSION Session)
        {
        }

        /// <summary>
        /// BitArray over one int gives 32 bits with the lowest bit first, so bit i adds caption
        /// 22900 + i. For example, mask 5 sets bits 0 and 2 and yields captions 22900 and 22902,
        /// each followed by CRLF.
        /// </summary>
        static string GetPushCaptionByMask(int currentValue)
        {
            string Result = "";
            int[] maskMsg = new int[] { currentValue };
            System.Collections.BitArray msg = new System.Collections.BitArray(maskMsg);
            for (int i = 0; i < msg.Length; i++)
            {
                if (msg[i])
                {
                    Result += Zaltetra.Tools.GetCaption(22900 + i) + "\r\n";
                }
            }
            return Result;
        }

        /// <summary>
        /// Процедура для проверки наличия на счетчике PUSH сообщений
        /// </summary>
        /// <param name="Session">Текущая рабочая сессия для опроса</param>
        public static void CheckPush(SESSION Session)
        {
           
            PushParam pushparam;
            PushValue pushval = dll.CheckPush(Session);
            if (pushval != null)
            {
                string devID = "";
                string msg = "";
                string[] arrVal = null;
                int iInst, iState, iFilter;
                pushparam = GetParamFromList(Session);
                if (pushparam != null)
                {
                    try
                    {
                        arrVal = pushval.Value.Split('|');
                        iInst = pushparam.GetIndexInParam(CeX07_Obises.CeX07.LDN.Obis);
                        iState = pushparam.GetIndexInParam(CeX07_Obises.CeX07.PUSH_STATE.Obis);
                        iFilter = pushparam.GetIndexInParam(CeX07_Obises.CeX07.PUSH_FILTER.Obis);

                        // A negative index means the OBIS code is not in the push parameters, and
                        // the length check covers an answer with fewer fields than expected.
                        if (iInst >= 0 && arrVal.Length > iInst)
                            devID = arrVal[iInst];
                        int iPush = 0;
                        // If the state field is missing or not numeric, iPush stays 0 and no
                        // caption is added.
                        if (iState >= 0 && arrVal.Length > iState)
                            int.TryParse(arrVal[iState], out iPush);
                        if (iFilter >= 0 && arrVal.Length > iFilter)
                        {
                            int iMask = 0; ;
                            // The filter applies only when it parses. For example, state 6 with
                            // filter 3 leaves 2, which gives caption 22901.
                            if (int.TryParse(arrVal[iFilter], out iMask))
                            {
                                iPush = iPush & iMask;
                            }
                        }
                        msg += GetPushCaptionByMask(iPush);
                    }
                    catch (Exception ex)
                    {
                        // A failure while parsing shows the raw push text together with the
                        // exception message.
                        System.Windows.Forms.MessageBox.Show(
                                                pushval.Value + "\r\n" + ex.Message, "Cообщение от счетчика");
                    }


                    // This box is still shown after a failure, with whatever msg and devID were
                    // filled in by then, possibly empty.
                    System.Windows.Forms.MessageBox.Show(
                            pushval.Dt.ToString() + "\r\n" + msg, "Cообщение от " + devID);

                }
            }
        }
    }
}
