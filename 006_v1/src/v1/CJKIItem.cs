/*
 * Builds a configuration item and, in its constructor, adds five groups: a two-choice CDWIN flag,
 * five DEP values each with its own range editor, two WTI values sharing one range editor, and two
 * WEN and two WTR values with each pair sharing a checklist editor. Every parameter gets read,
 * write, read-list and set-read-data handlers from helper classes; CDWIN takes its read list from
 * CDWIN_Sync_Parametr. Each builder registers its editors with the base item, attaches the
 * returned ID to the parameter, then adds the finished group. If initialisation throws, the base
 * is disposed before the exception leaves the constructor.
 */
using System;
using Zaltetra;
using Zaltetra.Config;

namespace v1
{
    partial class CJKIItem : ConfigItem
    {
        public CJKIItem(Int32 idItem)
        {
            // Becomes true only after Init and InitItem both return; the finally block uses it to
            // tell a failed construction from a finished one without catching the exception.
            bool flag = false;
            try
            {
                // Init runs before InitItem, so the base item is set up before any editor or group
                // is added to it; 0x1658 is the same value (5720) that CJkiSpdsItem passes.
                base.Init(idItem, 0x1658, true);
                this.InitItem();
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    // Reached only when Init or InitItem threw; the base is disposed and the
                    // exception keeps propagating, so no half-built item reaches the caller.
                    base.Dispose(true);
                }
            }
        }
        /// <summary>
        /// The season change group: whether the meter changes to summer and winter time, CDWIN
        /// 0 (no) or 1 (yes).
        /// </summary>
        private unsafe void AddCDWinGr()
        {
            // Each AddItem pairs an entry ID with the number stored when that entry is chosen.
            IntegerEditor editor = new IntegerEditor();
            editor.AddItem(0x1692, 0L);
            editor.AddItem(0x1693, 1L);
            ConfigGroup group = new ConfigGroup(0x1690);
            // Every group in this class passes 0x1772 here except WEN and WTR, which pass 0x1774.
            group.AddValue(0x1772);
            ConfigParametr cdwinParametr = new ConfigParametr(0x1691, 2, -1, "CDWIN", -1);
            cdwinParametr.OnRead += new ConfigParametr.ExecuteValueHandler(CHexParametr.ReadValue);
            cdwinParametr.OnWrite += new ConfigParametr.ExecuteValueHandler(CHexParametr.WriteValue);
            // Only the read list differs from the DEP and WTI parameters: CDWIN_Sync_Parametr
            // yields CDWIN(), while reading, writing and setting read data use the same
            // CHexParametr handlers.
            cdwinParametr.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CDWIN_Sync_Parametr.GetToReadParam);
            cdwinParametr.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CHexParametr.SetReadValue);
            // base.AddEditor registers the editor with the item and returns an int ID; the
            // parameter keeps that ID, not the editor object.
            cdwinParametr.AddEditor(base.AddEditor(editor));
            group.AddParametr(cdwinParametr);
            base.AddGroup(group);
        }
        private unsafe void AddDEPGR()
        {
            ConfigParametr dep05Parametr;
            ConfigGroup group = new ConfigGroup(0x1694);
            group.AddValue(0x1772);
            // Each DEP parameter gets its own editor built from a pair of limits: DEP01 0 and 0x63
            // (99), DEP02 0 and 0x27 (39), DEP03 0 and 9, DEP06 1 and 20, DEP05 0 and 12.
            IntegerEditor dep01Editor = new IntegerEditor(0L, 0x63L);
            ConfigParametr dep01Parametr = new ConfigParametr(0x1695, 2, -1, "DEP01", -1);
            dep01Parametr.OnRead += new ConfigParametr.ExecuteValueHandler(CHexParametr.ReadValue);
            dep01Parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(CHexParametr.WriteValue);
            dep01Parametr.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CHexParametr.GetToReadParam);
            dep01Parametr.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CHexParametr.SetReadValue);
            dep01Parametr.AddEditor(base.AddEditor(dep01Editor));
            group.AddParametr(dep01Parametr);
            IntegerEditor dep02Editor = new IntegerEditor(0L, 0x27L);
            ConfigParametr dep02Parametr = new ConfigParametr(0x1696, 2, -1, "DEP02", -1);
            dep02Parametr.OnRead += new ConfigParametr.ExecuteValueHandler(CHexParametr.ReadValue);
            dep02Parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(CHexParametr.WriteValue);
            dep02Parametr.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CHexParametr.GetToReadParam);
            dep02Parametr.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CHexParametr.SetReadValue);
            dep02Parametr.AddEditor(base.AddEditor(dep02Editor));
            group.AddParametr(dep02Parametr);
            IntegerEditor dep03Editor = new IntegerEditor(0L, 9L);
            ConfigParametr dep03Parametr = new ConfigParametr(0x1697, 2, -1, "DEP03", -1);
            dep03Parametr.OnRead += new ConfigParametr.ExecuteValueHandler(CHexParametr.ReadValue);
            dep03Parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(CHexParametr.WriteValue);
            dep03Parametr.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CHexParametr.GetToReadParam);
            dep03Parametr.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CHexParametr.SetReadValue);
            dep03Parametr.AddEditor(base.AddEditor(dep03Editor));
            group.AddParametr(dep03Parametr);
            IntegerEditor dep06Editor = new IntegerEditor(1L, 20L);
            ConfigParametr dep06Parametr = new ConfigParametr(0x169a, 2, -1, "DEP06", -1);
            // DEP06 is the only parameter in this class with paramIndex3 set, here to 1.
            dep06Parametr.paramIndex3 = 1;
            dep06Parametr.OnRead += new ConfigParametr.ExecuteValueHandler(CHexParametr.ReadValue);
            dep06Parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(CHexParametr.WriteValue);
            dep06Parametr.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CHexParametr.GetToReadParam);
            dep06Parametr.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CHexParametr.SetReadValue);
            dep06Parametr.AddEditor(base.AddEditor(dep06Editor));
            group.AddParametr(dep06Parametr);
            IntegerEditor dep05Editor = new IntegerEditor(0L, 12L);
            // DEP05 is added after DEP06, so the group holds its parameters in the order DEP01,
            // DEP02, DEP03, DEP06, DEP05.
            dep05Parametr = new ConfigParametr(0x1699, 2, -1, "DEP05", -1);
            dep05Parametr.OnRead += new ConfigParametr.ExecuteValueHandler(CHexParametr.ReadValue);
            dep05Parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(CHexParametr.WriteValue);
            dep05Parametr.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CHexParametr.GetToReadParam);
            dep05Parametr.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CHexParametr.SetReadValue);
            dep05Parametr.AddEditor(base.AddEditor(dep05Editor));
            group.AddParametr(dep05Parametr);
            base.AddGroup(group);
        }
        private unsafe void AddWTIGroup()
        {
            ConfigParametr wti02Parametr;
            ConfigGroup group = new ConfigGroup(0x169b);
            group.AddValue(0x1772);
            // One editor with limits 5 and 30 is registered once and its ID given to both WTI01
            // and WTI02, so a change to it changes both parameters.
            IntegerEditor editor = new IntegerEditor(5L, 30L);
            int eID = base.AddEditor(editor);
            ConfigParametr wti01Parametr = new ConfigParametr(0x169c, 2, -1, "WTI01", -1);
            wti01Parametr.OnRead += new ConfigParametr.ExecuteValueHandler(CHexParametr.ReadValue);
            wti01Parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(CHexParametr.WriteValue);
            wti01Parametr.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CHexParametr.GetToReadParam);
            wti01Parametr.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CHexParametr.SetReadValue);
            wti01Parametr.AddEditor(eID);
            group.AddParametr(wti01Parametr);
            wti02Parametr = new ConfigParametr(0x169d, 2, -1, "WTI02", -1);
            wti02Parametr.OnRead += new ConfigParametr.ExecuteValueHandler(CHexParametr.ReadValue);
            wti02Parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(CHexParametr.WriteValue);
            wti02Parametr.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CHexParametr.GetToReadParam);
            wti02Parametr.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CHexParametr.SetReadValue);
            wti02Parametr.AddEditor(eID);
            group.AddParametr(wti02Parametr);
            base.AddGroup(group);
        }
        private unsafe void AddWENGroup()
        {
            ConfigParametr wen02Parametr;
            Int32 num;
            ConfigGroup group = new ConfigGroup(0x169e);
            group.AddValue(0x1774);
            CheckListEditor maskEditor = new CheckListEditor();
            num = 0;
            // The do-while runs for num 0 to 3, adding four entries 0x169F to 0x16A2, each with
            // value 1; masking with 0xffff keeps the ID in 16 bits and leaves these values as they
            // are.
            do
            {
                maskEditor.AddItem((num + 0x169f) & 0xffff, 1L);
                num++;
            }
            while (num < 4);
            // The same checklist editor ID is shared by WEN01 and WEN02.
            int eID = base.AddEditor(maskEditor);
            ConfigParametr wen01Parametr = new ConfigParametr(0x16a6, 2, -1, "WEN01", -1);
            // WEN01 and WEN02 use the CWENParametr handlers for all four events instead of the hex
            // handlers.
            wen01Parametr.OnRead += new ConfigParametr.ExecuteValueHandler(CWENParametr.ReadValue);
            wen01Parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(CWENParametr.WriteValue);
            wen01Parametr.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CWENParametr.GetToReadParam);
            wen01Parametr.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CWENParametr.SetReadValue);
            wen01Parametr.AddEditor(eID);
            group.AddParametr(wen01Parametr);
            wen02Parametr = new ConfigParametr(0x16a7, 2, -1, "WEN02", -1);
            wen02Parametr.OnRead += new ConfigParametr.ExecuteValueHandler(CWENParametr.ReadValue);
            wen02Parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(CWENParametr.WriteValue);
            wen02Parametr.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CWENParametr.GetToReadParam);
            wen02Parametr.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CWENParametr.SetReadValue);
            wen02Parametr.AddEditor(eID);
            group.AddParametr(wen02Parametr);
            base.AddGroup(group);
        }
        private unsafe void AddWTRGroup()
        {
            ConfigParametr wtr02Parametr;
            Int32 num;
            ConfigGroup group = new ConfigGroup(0x16f8);
            group.AddValue(0x1774);
            CheckListEditor maskEditor = new CheckListEditor();
            num = 0;
            do
            {
                // num runs 0 to 10, giving eleven entries 0x16F9 to 0x1703; the two AddItem calls
                // below continue the run with 0x1704 and 0x1705, for thirteen entries in all, each
                // with value 1.
                maskEditor.AddItem((num + 0x16f9) & 0xffff, 1L);
                num++;
            }
            while (num < 11);
            maskEditor.AddItem(0x1704, 1L);
            maskEditor.AddItem(0x1705, 1L);
            Int32 eID = base.AddEditor(maskEditor);
            // WTR01 and WTR02 take parameter IDs 0x16A6 and 0x16A7, the same IDs as WEN01 and
            // WEN02, inside group 0x16F8 instead of 0x169E; their handlers come from CWTRParametr.
            ConfigParametr wtr01Parametr = new ConfigParametr(0x16a6, 2, -1, "WTR01", -1);
            wtr01Parametr.OnRead += new ConfigParametr.ExecuteValueHandler(CWTRParametr.ReadValue);
            wtr01Parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(CWTRParametr.WriteValue);
            wtr01Parametr.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CWTRParametr.GetToReadParam);
            wtr01Parametr.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CWTRParametr.SetReadValue);
            wtr01Parametr.AddEditor(eID);
            group.AddParametr(wtr01Parametr);
            wtr02Parametr = new ConfigParametr(0x16a7, 2, -1, "WTR02", -1);
            wtr02Parametr.OnRead += new ConfigParametr.ExecuteValueHandler(CWTRParametr.ReadValue);
            wtr02Parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(CWTRParametr.WriteValue);
            wtr02Parametr.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CWTRParametr.GetToReadParam);
            wtr02Parametr.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CWTRParametr.SetReadValue);
            wtr02Parametr.AddEditor(eID);
            group.AddParametr(wtr02Parametr);
            base.AddGroup(group);
        }
        private void InitItem()
        {
            // Called from the constructor after Init; groups are added to the item in this order,
            // CDWIN first and WTR last.
            this.AddCDWinGr();
            this.AddDEPGR();
            this.AddWTIGroup();
            this.AddWENGroup();
            this.AddWTRGroup();
        }
    }
}
