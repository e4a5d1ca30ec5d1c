/*
 * Builds the page that sets when the meter's passive tariff calendar becomes active, and reads and
 * writes that moment as attribute 10 of the activity calendar object. The constructor registers a
 * date editor and a three-way mode table, then adds one parameter whose values are the mode (value
 * 0) and the date (value 1), in the order its editors are added. A read turns the stored time into
 * mode 1 with a date, or into mode 2. The check before a write requires a date for mode 1. The
 * write handler, chosen by isSpodes, writes a time through WriteActivateTime; on the SPODES path,
 * mode 0 runs the calendar's method 1 instead.
 */
using Zaltetra;
using System.Runtime.InteropServices;
using static Zaltetra.Tools;
using Zaltetra.Config;

namespace dlms_vers_v1
{
    partial class CActivateTarifItem : ConfigItem
    {
        /// <summary>
        /// isSpodes only decides which write handler the activation parameter uses.
        /// </summary>
        /// <summary>
        /// The form the meters that are not SPODES call.
        /// </summary>
        public CActivateTarifItem(int ID) : this(ID, false)
        {
        }

        public CActivateTarifItem(int ID, [MarshalAs(UnmanagedType.U1)]bool isSpodes)
        {
            // Set only after every step succeeds; if Init or a later call throws, the finally
            // block disposes the half-built item and the exception still propagates.
            bool bDispose = false;
            try
            {
                Init(ID, 2174, true);

                int timeEditor;
                int activEditor;
                DateTimeEditor tm = new DateTimeEditor("dd.MM.yy");
                timeEditor = AddEditor(tm);

                // Values 0, 1 and 2 are the mode codes that the handlers read with GetLong from
                // value 0.
                ConfigEditorLookupTable table = new ConfigEditorLookupTable();
                table.AddItem(4635, 0);
                table.AddItem(4636, 1);
                table.AddItem(4637, 2);

                activEditor = AddEditor(table);

                AddGroup(CreateGroupActivate(timeEditor, activEditor, isSpodes));

                bDispose = true;
            }
            finally
            {
                if (!bDispose) Dispose(true);
            }
        }

        unsafe ConfigGroup CreateGroupActivate(int EditorTime, int activEditor_ID, [MarshalAs(UnmanagedType.U1)]bool isSpodes)
        {
            ConfigParametr BCD;
            ConfigGroup group = new ConfigGroup(2175);
            group.AddValue(4634);
            group.AddValue(451);

            BCD = new ConfigParametr(4633, ParameterAccessType.ReadWrite, -1);
            BCD.OnRead += this.ReadActivateValue;
            BCD.OnBeforeExecute += this.BeforeWriteValue;
            // Both handlers treat modes 1 and 2 the same way; they differ only in how mode 0
            // reaches the meter.
            if (isSpodes)
                BCD.OnWrite += this.WriteActivateValue;
            else
                BCD.OnWrite += this.WriteActivateValueDlmsV1;
            // Editor order fixes value order: the mode table becomes value 0 and the date editor
            // value 1, which is what the handlers read with GetValue(0) and GetValue(1).
            BCD.AddEditor(activEditor_ID);
            BCD.AddEditor(EditorTime);
            group.AddParametr(BCD);

            return group;
        }

        /// <summary>
        /// A read-only group that shows attribute 10 of the calendar as a plain date, without the
        /// mode.
        /// </summary>
        unsafe ConfigGroup CreateGroupReadDataLastActivate(int EditorTime)
        {
            ConfigParametr tmpParam;
            ConfigGroup group = new ConfigGroup(2176);
            group.AddValue(451);

            tmpParam = new ConfigParametr(2176, ParameterAccessType.Read, -1);
            tmpParam.OnRead += this.ReadDataLastActivateValue;
            tmpParam.AddEditor(EditorTime);
            group.AddParametr(tmpParam);

            return group;
        }

        /// <summary>
        /// The activity calendar; its attribute 10 is the time the passive calendar becomes active.
        /// </summary>
        const string CalendarObis = "0.0.13.0.0.255";

        /// <summary>
        /// Mode 1 with the date set in attribute 10, mode 2 when the meter leaves it open.
        /// </summary>
        unsafe void ReadActivateValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            byte[] time = dlms_vers_v3.CfgValue.Read(Session, CalendarObis, 20, 10).Bytes;
            // Only the first two bytes are tested, and OpenTime writes 0xFF there, so a time
            // written in mode 2 reads back as mode 2. A read never reports mode 0; it reports only
            // 1 or 2.
            bool open = time[0] == 0xFF && time[1] == 0xFF;
            dlms_vers_v3.CfgValue.SetLong(configRequest.GetValue(0), open ? 2 : 1);
            if (!open)
                dlms_vers_v3.CfgValue.SetDate(configRequest.GetValue(1), dlms_vers_v3.CfgValue.ToDate(time));
        }

        unsafe void ReadDataLastActivateValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            dlms_vers_v3.CfgValue.SetDate(configRequest.GetValue(0), dlms_vers_v3.CfgValue.ToDate(dlms_vers_v3.CfgValue.Read(Session, CalendarObis, 20, 10).Bytes));
        }

        /// <summary>
        /// Activation at a date needs the date.
        /// </summary>
        unsafe void BeforeWriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* mode = configRequest.GetValue(0);
            // A missing mode skips the check, and modes 0 and 2 need no date.
            if (mode != null && dlms_vers_v3.CfgValue.GetLong(mode) == 1 && configRequest.GetValue(1) == null)
                throw new System.Exception("Не задана дата активации тарифного расписания");
        }

        /// <summary>
        /// Mode 0 activates the passive calendar now (method 1), 1 sets the date of activation,
        /// 2 leaves it open.
        /// </summary>
        unsafe void WriteActivateValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            long mode = dlms_vers_v3.CfgValue.GetLong(configRequest.GetValue(0));
            if (mode == 0)
            {
                VarValue param = dlms_vers_v3.CfgValue.Num(dlms_vers.DLMS_TYPE.Integer, 0);
                dlms_vers.Prot.dll.dlms_ExecuteAction(Session, CalendarObis, 20, 1, &param);
                return;
            }
            // Any mode other than 0 and 1 writes the open time, so 2 and any unexpected value
            // behave alike.
            WriteActivateTime(Session, mode == 1 ? dlms_vers_v3.CfgValue.FromDate(dlms_vers_v3.CfgValue.GetDate(configRequest.GetValue(1))) : OpenTime());
        }

        /// <summary>
        /// The older meters have no activation method: "now" is the meter's present time.
        /// </summary>
        unsafe void WriteActivateValueDlmsV1(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            long mode = dlms_vers_v3.CfgValue.GetLong(configRequest.GetValue(0));
            // For mode 0, the clock object's present time is read, converted to bytes by FromDate
            // and written as attribute 10, the same path the other modes take.
            if (mode == 0)
                WriteActivateTime(Session, dlms_vers_v3.CfgValue.FromDate(dlms_vers.Prot.dll.dlms_ReaIC8(Session, "0.0.1.0.0.255")));
            else
                WriteActivateTime(Session, mode == 1 ? dlms_vers_v3.CfgValue.FromDate(dlms_vers_v3.CfgValue.GetDate(configRequest.GetValue(1))) : OpenTime());
        }

        static byte[] OpenTime()
        {
            // Twelve bytes whose first two are 0xFF, the form ReadActivateValue takes as open.
            return new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x80, 0x00, 0xFF };
        }

        static void WriteActivateTime(SESSION Session, byte[] time)
        {
            // Collects what CfgValue.Bytes allocates for the octet string; the same list goes to
            // Write together with the value built in it.
            System.Collections.Generic.List<System.IntPtr> memory = new System.Collections.Generic.List<System.IntPtr>();
            dlms_vers_v3.CfgValue.Write(Session, CalendarObis, 20, 10, dlms_vers_v3.CfgValue.Bytes(dlms_vers.DLMS_TYPE.OctetString, time, memory), memory);
        }
    }
}
