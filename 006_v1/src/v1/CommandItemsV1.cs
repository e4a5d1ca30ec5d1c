using System;
using System.Globalization;
using Zaltetra;
using Zaltetra.Command;
using Zaltetra.Config;
using static ce308.Prot;

namespace v1
{
    /// <summary>
    /// A command value of the v1 meters: writes to the meter the request made of the value the
    /// host gives (its text: a number in decimal, a text as it is). The caller opens the session;
    /// a request the meter refuses throws.
    /// </summary>
    unsafe class CommandValueV1 : CommandValue
    {
        private Func<string, string> request;

        public CommandValueV1(int CaptionID, int EditorID, Func<string, string> request) : base(CaptionID, EditorID)
        {
            this.request = request;
        }

        public override int Execute(SESSION Session, COMMAND_VALUE* pValue)
        {
            dll.Write(request(GetText(pValue)));
            return 0;
        }

        static string GetText(COMMAND_VALUE* pValue)
        {
            switch (pValue->VType)
            {
                case 1:
                    return (*(double*)pValue->VBuffer).ToString(CultureInfo.InvariantCulture);
                case 3:
                    return new string((char*)pValue->VBuffer, 0, (int)pValue->VSize / 2).TrimEnd('\0');
                default:
                    return (*(long*)pValue->VBuffer).ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// A command page of one value.
        /// </summary>
        public static CommandItem CreateItem(int idItem, int captionID, int valueCaptionID, ConfigEditor editor, Func<string, string> request)
        {
            CommandItem item = new CommandItem(idItem, captionID, true);
            item.AddValue(new CommandValueV1(valueCaptionID, item.AddEditor(editor), request));
            return item;
        }

        /// <summary>
        /// A choice of two: off (0) and on (1).
        /// </summary>
        public static ConfigEditor OffOn(int captionOff, int captionOn)
        {
            ListEditor editor = new ListEditor();
            editor.AddItem(captionOff, 0L);
            editor.AddItem(captionOn, 1L);
            return editor;
        }

        /// <summary>
        /// A command that sends one fixed request: its one choice runs it.
        /// </summary>
        public static CommandItem CreateFixed(int idItem, int captionID, string request)
        {
            ListEditor editor = new ListEditor();
            editor.AddItem(captionID, 1L);
            return CreateItem(idItem, captionID, captionID, editor, v => request);
        }
    }

    /// <summary>
    /// Switches relay n (1 R1, 2 R2, 3 indication, 4 load) off or on: REL_n(0|1).
    /// </summary>
    static class ReleSpodesCommandItem
    {
        public static CommandItem CreateItem(int idItem, int captionID, int relNumb)
        {
            return CommandValueV1.CreateItem(idItem, captionID, 3134, CommandValueV1.OffOn(3107, 3108), v => string.Format("REL_{0}({1})", relNumb, v));
        }
    }

    /// <summary>
    /// Gives relay n the command to open or close: CMDRn(0|1).
    /// </summary>
    static class CMDRSpodesCommandItem
    {
        public static CommandItem CreateItem(int idItem, int captionID, int relNumb)
        {
            return CommandValueV1.CreateItem(idItem, captionID, 3136, CommandValueV1.OffOn(3107, 3108), v => string.Format("CMDR{0}({1})", relNumb, v));
        }
    }

    /// <summary>
    /// Lets the meter's button switch relay n or not: BTNRn(0|1).
    /// </summary>
    static class ReleBtnSpodesCommandItem
    {
        public static CommandItem CreateItem(int idItem, int captionID, int relNumb)
        {
            return CommandValueV1.CreateItem(idItem, captionID, 3116, CommandValueV1.OffOn(3117, 3118), v => string.Format("BTNR{0}({1})", relNumb, v));
        }
    }

    /// <summary>
    /// Sets electronic seal n off or on: ELPLn(0|1).
    /// </summary>
    static class ELPLCommandItem
    {
        public static CommandItem CreateItem(int idItem, int captionID, int valueCaptionID, int elplNumb)
        {
            return CommandValueV1.CreateItem(idItem, captionID, valueCaptionID, CommandValueV1.OffOn(3107, 3108), v => string.Format("ELPL{0}({1})", elplNumb, v));
        }
    }

    /// <summary>
    /// Writes the subscriber's identifier: SUBSC(text).
    /// </summary>
    static class SUBSCCommandItem
    {
        public static CommandItem CreateItem(int idItem, int captionID)
        {
            return CommandValueV1.CreateItem(idItem, captionID, captionID, new StringEditor(0, 32), v => string.Format("SUBSC({0})", v));
        }
    }

    /// <summary>
    /// Puts the meter into the prepaid mode or out of it: the balance field of CDUSE (its third).
    /// </summary>
    static class CDUSECommandItem
    {
        static CommandItem Create(int idItem, int captionID, bool visible, string balance)
        {
            CommandItem item = new CommandItem(idItem, captionID, visible);
            ListEditor editor = new ListEditor();
            editor.AddItem(captionID, 1L);
            item.AddValue(new CDUSEValue(captionID, item.AddEditor(editor), balance));
            return item;
        }

        public static CommandItem CreatePrepeadItem(int idItem, int captionID, bool visible)
        {
            return Create(idItem, captionID, visible, "1");
        }

        public static CommandItem CreatePrepeadCancelItem(int idItem, int captionID, bool visible)
        {
            return Create(idItem, captionID, visible, "0");
        }

        unsafe class CDUSEValue : CommandValue
        {
            string balance;

            public CDUSEValue(int CaptionID, int EditorID, string balance) : base(CaptionID, EditorID)
            {
                this.balance = balance;
            }

            public override int Execute(SESSION Session, COMMAND_VALUE* pValue)
            {
                ParamValue.WriteField(null, "CDUSE", 2, balance);
                return 0;
            }
        }
    }

    /// <summary>
    /// Sends a fixed command such as CMDCT(8).
    /// </summary>
    static class SimpleCommandItem
    {
        public static CommandItem CreateItem(int idItem, int captionID, string request)
        {
            return CommandValueV1.CreateFixed(idItem, captionID, request);
        }
    }

    /// <summary>
    /// Enters a payment: PRPAY(sum).
    /// </summary>
    static class PRPAYCommandItem
    {
        public static CommandItem CreateItem(int idItem, int captionID)
        {
            return CommandValueV1.CreateItem(idItem, captionID, captionID, new NumericEditor(0d, 1000000d, "F2"), v => string.Format("PRPAY({0})", v));
        }
    }

    /// <summary>
    /// Clears the counters of the PLC controller (CNT01, CNT02) and its quality data (PKECL).
    /// </summary>
    static class CNTCommandItem
    {
        public static CommandItem CreateCnt1Item(int idItem, int captionID)
        {
            return CommandValueV1.CreateFixed(idItem, captionID, "CNT01(0)");
        }

        public static CommandItem CreateCnt2Item(int idItem, int captionID)
        {
            return CommandValueV1.CreateFixed(idItem, captionID, "CNT02(0)");
        }

        public static CommandItem CreateClearPKEItem(int idItem)
        {
            return CommandValueV1.CreateFixed(idItem, 7595, "PKECL(0)");
        }
    }

    /// <summary>
    /// Opens the load relay through the meter at once: the fixed request it is given ("!!!!").
    /// </summary>
    static class CloseDirectCommandItem
    {
        public static CommandItem CreateItem(int idItem, int captionID, string request)
        {
            return CommandValueV1.CreateFixed(idItem, captionID, request);
        }
    }

    /// <summary>
    /// Clears the event log and its counter: EVNUM(0).
    /// </summary>
    static class EVNClearCommandItem
    {
        public static CommandItem CreateItem(int idItem, int captionID)
        {
            return CommandValueV1.CreateFixed(idItem, captionID, "EVNUM(0)");
        }
    }
}
