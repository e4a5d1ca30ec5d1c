/*
 * Builds a page with one read-write parameter that sets whether the meter saves its
 * self-diagnostic log every day. The constructor adds a group holding this parameter, whose lookup
 * editor offers the values 0 and 1. The read handler copies the meter's value into value 0, and
 * the write handler sends value 0 back. CreateItem is a factory that returns a new page.
 */
using Zaltetra;
using System;
using System.Runtime.InteropServices;
using static Zaltetra.Tools;
using Zaltetra.Config;
using System.Windows.Forms;

namespace dlms_vers_v3
{
    partial class CSelfLogSettings : ConfigItem
    {
        public CSelfLogSettings(Int32 idItem, Int32 captionID, [MarshalAs(UnmanagedType.U1)] bool visible)
        {
            // Set only after the group is built; if anything throws, the finally block disposes
            // the partly built item and the exception still propagates.
            bool bDispose = false;
            try
            {
                Init(idItem, captionID, visible);
                AddGroupSelfLogSaveEveryDay();
                bDispose = true;
            }
            finally
            {
                if (!bDispose)
                    Dispose(true);
            }
        }

        public static ConfigItem CreateItem(Int32 idItem, Int32 captionID, [MarshalAs(UnmanagedType.U1)] bool visible)
        {
            return new CSelfLogSettings(idItem, captionID, visible);
        }

        unsafe void AddGroupSelfLogSaveEveryDay()
        {
            ConfigParametr tmpParam;
            ConfigGroup tmpGroup = new ConfigGroup(23454);
            AddGroup(tmpGroup);
            tmpGroup.AddValue(6002);
            Int32 lookupTableCode = AddEditorSelfLogSaveEveryDay();
            tmpParam = new ConfigParametr(23454, ParameterAccessType.ReadWrite, 0, "");
            tmpParam.OnRead += this.ReadSelfLogSaveEveryDay;
            tmpParam.OnWrite += this.WriteSelfLogSaveEveryDay;
            tmpParam.AddEditor(lookupTableCode);
            tmpGroup.AddParametr(tmpParam);
        }

        /// <summary>
        /// Whether the meter saves its self-diagnostic log every day: a data object (class 1) of
        /// the manufacturer's range holding 0 or 1, written in the type the meter holds.
        /// </summary>
        const string SelfLogSaveEveryDayObis = "0.0.96.128.0.255";

        private unsafe void ReadSelfLogSaveEveryDay(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Attribute 2 of the class 1 object is read as an integer and shown as the chosen
            // table value.
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, SelfLogSaveEveryDayObis, 1, 2).IntValue);
        }

        private unsafe void WriteSelfLogSaveEveryDay(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.WriteSameType(Session, SelfLogSaveEveryDayObis, 1, 2, CfgValue.GetLong(configRequest.GetValue(0)));
        }

        private int AddEditorSelfLogSaveEveryDay()
        {
            ConfigEditorLookupTable tmpTable = new ConfigEditorLookupTable();
            // Values 0 and 1 are the only ones with a caption; any other value the meter holds has
            // none.
            tmpTable.AddItem(23455, 0);
            tmpTable.AddItem(23456, 1);
            return this.AddEditor(tmpTable);
        }
    }
}
