/*
 * Builds an accounting configuration page as a ConfigItem. The constructor registers list and
 * integer editors and gets back their IDs. It then binds each ConfigParametr to an OBIS code, an
 * editor ID and a pair of read and write handlers. Most handlers come from СAccountingItem1_9
 * through the delegate fields; ReadPrfSort and WritePrfSort are local. The constructor builds only
 * the balance, maximum power and limit groups. The other AddGroup* methods add more groups when
 * called, and AddGroupBilingDate, AddGroupTaver, AddGroupFC and AddGroupLineRes first need an
 * editor ID from a Create*Editor call.
 */
using System;
using System.Runtime.InteropServices;
using Zaltetra;
using Zaltetra.Config;

namespace dlms_vers_v3
{
    unsafe partial class CAccountingItem2 : ConfigItem
    {
        /// <summary>
        /// The same settings as the accounting page of СAccountingItem1_9, by its handlers.
        /// </summary>
        ConfigParametr.ExecuteValueHandler ReadTaverValue = СAccountingItem1_9.ReadTaverValue;
        ConfigParametr.ExecuteValueHandler WriteTaverValue = СAccountingItem1_9.WriteTaverValue;
        ConfigParametr.ExecuteValueHandler ReadMidValue = СAccountingItem1_9.ReadMidValue;
        ConfigParametr.ExecuteValueHandler WriteMidValue = СAccountingItem1_9.WriteMidValue;
        ConfigParametr.ExecuteValueHandler ReadValueDirection = СAccountingItem1_9.ReadValueDirection;
        ConfigParametr.ExecuteValueHandler WriteValueDirection = СAccountingItem1_9.WriteValueDirection;
        ConfigParametr.ExecuteValueHandler ReadValueTransf = СAccountingItem1_9.ReadValueTransf;
        ConfigParametr.ExecuteValueHandler WriteValueTransf = СAccountingItem1_9.WriteValueTransf;
        ConfigParametr.ExecuteValueHandler ReadBalansValue = СAccountingItem1_9.ReadBalansValue;
        ConfigParametr.ExecuteValueHandler WriteBalansValue = СAccountingItem1_9.WriteBalansValue;
        ConfigParametr.ExecuteValueHandler ReadConnectionValue = СAccountingItem1_9.ReadConnectionValue;
        ConfigParametr.ExecuteValueHandler WriteConnectionValue = СAccountingItem1_9.WriteConnectionValue;
        ConfigParametr.ExecuteValueHandler ReadLineResValue = СAccountingItem1_9.ReadLineResValue;
        ConfigParametr.ExecuteValueHandler WriteLineResValue = СAccountingItem1_9.WriteLineResValue;
        /// <summary>
        /// The LimIMin pair serves the constructor's limit parameter, and LimIMinWriteValue also
        /// handles writes of the second power-control parameter.
        /// </summary>
        ConfigParametr.ExecuteValueHandler LimIMinReadValue = СAccountingItem1_9.LimIMinReadValue;
        ConfigParametr.ExecuteValueHandler LimIMinWriteValue = СAccountingItem1_9.LimIMinWriteValue;
        ConfigParametr.ExecuteValueHandler FictReadValue = СAccountingItem1_9.FictReadValue;
        ConfigParametr.ExecuteValueHandler FictWriteValue = СAccountingItem1_9.FictWriteValue;

        /// <summary>
        /// Integer editor limited to 1..60; the constructor passes its ID to the maximum power
        /// parameter, and it may also be passed to AddGroupTaver.
        /// </summary>
        int CreateTaverEditor()
        {
            return base.AddEditor(new IntegerEditor(1, 60));
        }

        /// <summary>
        /// The load profile's sort method (class 7, attribute 5): 0 first in first out (1), 1
        /// last in first out (2).
        /// </summary>
        unsafe void ReadPrfSort(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Reads attribute 5 of class 7 at the fixed OBIS, ignoring sender.ObisCode, and shifts
            // the value down by one, so a meter value of 2 shows as 1.
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, "1.0.99.1.0.255", 7, 5).IntValue - 1);
        }

        unsafe void WritePrfSort(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Adds the one back before writing the value as an enum, so UI choice 0 is sent as 1
            // and a read followed by a write leaves the meter value unchanged.
            CfgValue.Write(Session, "1.0.99.1.0.255", 7, 5, dlms_vers.DLMS_TYPE.Enum, CfgValue.GetLong(configRequest.GetValue(0)) + 1);
        }

        public CAccountingItem2(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible, [MarshalAs(UnmanagedType.U1)] bool egypt)
        {
            bool mblnSuccess = false;
            // If any step below throws, mblnSuccess stays false and the finally block disposes the
            // partly built item before the exception leaves the constructor.
            try
            {
                base.Init(idItem, captID, visible);
                this.AddGroupBalans208();
                this.CreateBillingDayEditor();
                int editor_ID = this.CreateTaverEditor();
                int zoneEditorID = this.CreateZoneEditor();
                // Groups are registered in call order: balance first, then maximum power, then the
                // limit group built below.
                this.AddGroupMaxPower(zoneEditorID, editor_ID);
                // The 0..255 editor (0xFF) is attached only to the limit parameter.
                IntegerEditor limitEditor = new IntegerEditor(0L, 0xffL);
                int limitEditorID = base.AddEditor(limitEditor);
                ConfigGroup group = new ConfigGroup(0x5a4e);
                group.AddValue(0x1772);
                base.AddGroup(group);
                ConfigParametr parametr = new ConfigParametr(0x4fbb, ParameterAccessType.ReadWrite, 1, "1.0.141.35.0.255");
                parametr.OnRead += new ConfigParametr.ExecuteValueHandler(this.LimIMinReadValue);
                parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(this.LimIMinWriteValue);
                parametr.AddEditor(limitEditorID);
                group.AddParametr(parametr);
                mblnSuccess = true;
            }
            finally
            {
                if (!mblnSuccess)
                {
                    base.Dispose(true);
                }
            }
        }

        public int CreateDirectionEditor()
        {
            // Each call registers a new 0/1 editor, so AddGroupBalans208 and AddGroupСonnection
            // each get their own copy.
            ListEditor ae = new ListEditor();
            ae.AddItem(0x6d61, (long)0);
            ae.AddItem(0x6d62, (long)1);
            return base.AddEditor(ae);
        }

        public int CreateBillingDayEditor()
        {
            ListEditor ae = new ListEditor();
            // The first entry maps caption 0x822 to 254 (0xFE).
            ae.AddItem(0x822, (long)0xfeL);
            // There are 27 passes (num 0 to 0x1A), each adding the value num + 2 under caption
            // 0x9C42 + num: num 0 gives 2 under 0x9C42, and num 26 gives 28 under 0x9C5C.
            for (int num = 0; num <= 0x1a; num++)
            {
                ae.AddItem(0x9c42 + num, (int)(0x9c42 + num - 0x9c40));
            }
            return base.AddEditor(ae);
        }

        public int CreateFCEditor()
        {
            // Integer range 1 to 50000 (0xC350).
            IntegerEditor ew = new IntegerEditor(1L, 0xc350L);
            return base.AddEditor(ew);
        }

        public int CreateZoneEditor()
        {
            ListEditor ae = new ListEditor();
            ae.AddItem(0x112e, (long)1);
            ae.AddItem(0x112f, (long)0);
            return base.AddEditor(ae);
        }

        public int CreateLineResEditor()
        {
            FlagsEditor z = new FlagsEditor(0.0, 10000.0, "F3");
            return base.AddEditor(z);
        }

        public void AddGroupBilingDate(int dayEditorr_ID)
        {
            ConfigGroup group = new ConfigGroup(0x29dc);
            group.AddValue(0x29dd);
            // The IC22DateParametr handlers read and write the billing date at 0.0.15.0.0.255; the
            // group is added to the item only after its parameter is in it.
            ConfigParametr parametr = new ConfigParametr(0x29c6, ParameterAccessType.ReadWrite, -1, "0.0.15.0.0.255");
            parametr.OnRead += new ConfigParametr.ExecuteValueHandler(IC22DateParametr.ReadValue);
            parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(IC22DateParametr.WriteValue);
            parametr.AddEditor(dayEditorr_ID);
            group.AddParametr(parametr);
            base.AddGroup(group);
        }

        public void AddGroupTaver(int eTAVER_ID)
        {
            ConfigGroup group = new ConfigGroup(0x11a8);
            group.AddValue(0x1772);
            base.AddGroup(group);
            // Group and parameter share the ID 0x11A8; the editor is whatever ID the caller
            // passes, such as the one from CreateTaverEditor.
            ConfigParametr parametr = new ConfigParametr(0x11a8, ParameterAccessType.ReadWrite, -1, "1.0.0.8.4.255");
            parametr.OnRead += new ConfigParametr.ExecuteValueHandler(this.ReadTaverValue);
            parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(this.WriteTaverValue);
            parametr.AddEditor(eTAVER_ID);
            group.AddParametr(parametr);
        }

        public void AddGroupFC(int eFC_ID)
        {
            ConfigGroup group = new ConfigGroup(0x1198);
            group.AddValue(0x1772);
            int index = 0;
            // The loop runs twice: index 0 binds ID 0x232E to 1.0.0.4.2.255, and index 1 binds
            // 0x232F to 1.0.0.4.3.255. Both use the same editor and the IC1Unsigned16Parametr
            // handlers.
            do
            {
                string obis;
                if (index == 0)
                {
                    obis = "1.0.0.4.2.255";
                }
                else
                {
                    obis = "1.0.0.4.3.255";
                }
                ConfigParametr parametr = new ConfigParametr((index + 0x232e), ParameterAccessType.Read, -1, obis);
                parametr.OnRead += new ConfigParametr.ExecuteValueHandler(IC1Unsigned16Parametr.ReadValue);
                parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(IC1Unsigned16Parametr.WriteValue);
                parametr.AddEditor(eFC_ID);
                group.AddParametr(parametr);
                index++;
            }
            while (index < 2);
            ListEditor ae = new ListEditor();
            ae.AddItem(0x2977, (long)0);
            ae.AddItem(0x2978, (long)1);
            int editor_id = base.AddEditor(ae);
            // The transformation choice (0 or 1, captions 0x2977 and 0x2978) uses OBIS
            // 0.0.135.220.0.255, the same code as the direction parameters, but goes through the
            // Transf handler pair.
            ConfigParametr p = new ConfigParametr(0x5844, ParameterAccessType.ReadWrite, -1, "0.0.135.220.0.255");
            p.OnRead += new ConfigParametr.ExecuteValueHandler(this.ReadValueTransf);
            p.OnWrite += new ConfigParametr.ExecuteValueHandler(this.WriteValueTransf);
            p.AddEditor(editor_id);
            group.AddParametr(p);
            base.AddGroup(group);
        }

        public void AddGroupMaxPower(int eZone_ID, int eTAVER_ID)
        {
            String obis;
            ConfigGroup group = new ConfigGroup(0x112c);
            group.AddValue(0x1772);
            base.AddGroup(group);
            obis = "1.0.1.4.0.255";
            // The maximum power value at 1.0.1.4.0.255 goes through the Mid handler pair and is
            // edited with the 1..60 editor whose ID the constructor passes as eTAVER_ID.
            ConfigParametr parametr = new ConfigParametr(0x29c0, ParameterAccessType.ReadWrite, -1, obis);
            parametr.OnRead += new ConfigParametr.ExecuteValueHandler(this.ReadMidValue);
            parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(this.WriteMidValue);
            parametr.AddEditor(eTAVER_ID);
            group.AddParametr(parametr);
        }

        public void AddGroupBalans208()
        {
            string str;
            int editor_ID = this.CreateBalansCtrlEditor();
            int directionEditorID = this.CreateBalansDirectionEditor();
            this.CreateBalansSettEditor();
            ConfigGroup group = new ConfigGroup(0x1716);
            group.AddValue(0x1772);
            base.AddGroup(group);
            str = "0.0.164.180.2.255";

            // Both balance parameters bind 0.0.164.180.2.255 with the same handler pair and third
            // argument 0. Only their IDs (0x1719 and 0x0D51) and editors differ, so the shared
            // handlers receive both.
            ConfigParametr parametr3 = new ConfigParametr(0x1719, ParameterAccessType.ReadWrite, 0, str);
            parametr3.OnRead += new ConfigParametr.ExecuteValueHandler(this.ReadBalansValue);
            parametr3.OnWrite += new ConfigParametr.ExecuteValueHandler(this.WriteBalansValue);
            parametr3.AddEditor(editor_ID);
            group.AddParametr(parametr3);


            ConfigParametr parametr2 = new ConfigParametr(0xd51, ParameterAccessType.ReadWrite, 0, str);
            parametr2.OnRead += new ConfigParametr.ExecuteValueHandler(this.ReadBalansValue);
            parametr2.OnWrite += new ConfigParametr.ExecuteValueHandler(this.WriteBalansValue);
            parametr2.AddEditor(directionEditorID);
            group.AddParametr(parametr2);

            // A direction parameter at 0.0.135.220.0.255 closes the group, using a fresh editor
            // from CreateDirectionEditor.
            ConfigParametr parametr = new ConfigParametr(0x3B7, ParameterAccessType.ReadWrite, -1, "0.0.135.220.0.255");
            parametr.OnRead += new ConfigParametr.ExecuteValueHandler(this.ReadValueDirection);
            parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(this.WriteValueDirection);
            parametr.AddEditor(this.CreateDirectionEditor());
            group.AddParametr(parametr);
        }

        public void AddGroupLineRes(int eLineRes_ID)
        {
            ConfigGroup group = new ConfigGroup(0x4fbd);
            group.AddValue(0x1772);
            // Group and parameter share the ID 0x4FBD; the caller supplies the editor, such as the
            // 0..10000 one from CreateLineResEditor.
            ConfigParametr parametr = new ConfigParametr(0x4fbd, ParameterAccessType.ReadWrite, -1, "1.0.0.10.2.255");
            parametr.OnRead += new ConfigParametr.ExecuteValueHandler(this.ReadLineResValue);
            parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(this.WriteLineResValue);
            parametr.AddEditor(eLineRes_ID);
            group.AddParametr(parametr);
            base.AddGroup(group);
        }

        public void AddGroupСonnection()
        {
            ConfigGroup group = new ConfigGroup(0x3c0);
            group.AddValue(0x1772);
            base.AddGroup(group);
            // Connection mode at 0.0.164.180.3.255, edited with a new 0/1 list from
            // CreateСonnectionEditor.
            ConfigParametr parametr2 = new ConfigParametr(0x171e, ParameterAccessType.ReadWrite, -1, "0.0.164.180.3.255");
            parametr2.OnRead += new ConfigParametr.ExecuteValueHandler(this.ReadConnectionValue);
            parametr2.OnWrite += new ConfigParametr.ExecuteValueHandler(this.WriteConnectionValue);
            parametr2.AddEditor(this.CreateСonnectionEditor());
            group.AddParametr(parametr2);

            // This is the same direction parameter (ID 0x3B7, same OBIS and handlers) as in
            // AddGroupBalans208, so calling both methods puts it in two groups.
            ConfigParametr parametr = new ConfigParametr(0x3B7, ParameterAccessType.ReadWrite, -1, "0.0.135.220.0.255");
            parametr.OnRead += new ConfigParametr.ExecuteValueHandler(this.ReadValueDirection);
            parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(this.WriteValueDirection);
            parametr.AddEditor(this.CreateDirectionEditor());
            group.AddParametr(parametr);
        }

        public void AddGroupPowepCtrl()
        {
            ConfigGroup group = new ConfigGroup(0x5911);
            group.AddValue(0x1772);
            base.AddGroup(group);

            // One 0..500 editor serves both parameters of this group.
            FlagsEditor editor = new FlagsEditor(0.0, 500.0, "F3");
            int editorID = base.AddEditor(editor);

            // This parameter has an empty OBIS, and both its reads and its writes go through the
            // Fict handlers.
            ConfigParametr parametr = new ConfigParametr(0x5912, ParameterAccessType.ReadWrite, -1, "");
            parametr.OnRead += new ConfigParametr.ExecuteValueHandler(this.FictReadValue);
            parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(this.FictWriteValue);
            parametr.AddEditor(editorID);
            group.AddParametr(parametr);

            // This parameter has the OBIS string "1"; reads use FictReadValue, but writes go
            // through LimIMinWriteValue.
            ConfigParametr parametr1 = new ConfigParametr(0x5913, ParameterAccessType.ReadWrite, -1, "1");
            parametr1.OnRead += new ConfigParametr.ExecuteValueHandler(this.FictReadValue);
            parametr1.OnWrite += new ConfigParametr.ExecuteValueHandler(this.LimIMinWriteValue);
            parametr1.AddEditor(editorID);
            group.AddParametr(parametr1);
        }

        public void AddGroupPrfSort()
        {
            ConfigGroup group = new ConfigGroup(0x5e3e);
            group.AddValue(0x1772);
            base.AddGroup(group);
            ListEditor ae = new ListEditor();
            ae.AddItem(0x5e3f, (long)0);
            ae.AddItem(0x5e40, (long)1);
            int editor_id = base.AddEditor(ae);
            // The empty OBIS is never used, because ReadPrfSort and WritePrfSort address
            // 1.0.99.1.0.255 directly.
            ConfigParametr parametr = new ConfigParametr(0x5e3e, ParameterAccessType.ReadWrite, 0, "");
            parametr.OnRead += new ConfigParametr.ExecuteValueHandler(this.ReadPrfSort);
            parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(this.WritePrfSort);
            parametr.AddEditor(editor_id);
            group.AddParametr(parametr);
        }

        public int CreateСonnectionEditor()
        {
            ListEditor ae = new ListEditor();
            ae.AddItem(0x171f, (long)0);
            ae.AddItem(0x1720, (long)1);
            return base.AddEditor(ae);
        }

        public int CreateBalansCtrlEditor()
        {
            ListEditor ae = new ListEditor();
            // Value 0 has caption 0x1718 and value 1 has 0x1717, the reverse of the ID order in
            // the other two-entry lists.
            ae.AddItem(0x1718, (long)0);
            ae.AddItem(0x1717, (long)1);
            return base.AddEditor(ae);
        }

        public int CreateBalansDirectionEditor()
        {
            ListEditor ae = new ListEditor();
            ae.AddItem(0xd74, (long)0);
            ae.AddItem(0xd75, (long)1);
            return base.AddEditor(ae);
        }

        public int CreateBalansSettEditor()
        {
            ListEditor ae = new ListEditor();
            ae.AddItem(0x171b, (long)0);
            ae.AddItem(0x171c, (long)1);
            return base.AddEditor(ae);
        }
    }
}
