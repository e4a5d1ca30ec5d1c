using System.Runtime.InteropServices;
using Zaltetra.Tools;
using Zaltetra.Config;

namespace dlms_vers_v1
{
    partial class CActivateTarifItem : ConfigItem
    {
        /// <summary>
        /// isSpodes only decides which write handler the activation parameter uses.
        /// </summary>
        public CActivateTarifItem(int ID, [MarshalAs(UnmanagedType.U1)]bool isSpodes)
        {
            bool bDispose = false;
            try
            {
                Init(ID, 2174, true);

                int timeEditor;
                int activEditor;
                // Date editor in "dd.MM.yy" format. Its index is passed along as EditorTime.
                DateTimeEditor tm = new DateTimeEditor("dd.MM.yy");
                timeEditor = AddEditor(tm);

                // Three activation modes, values 0 to 2, with captions 4635 to 4637.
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

            BCD = new ConfigParametr(4633, ParameterAccessType.ParameterAccess_ReadWrite, -1);
            BCD.OnRead += this.ReadActivateValue;
            BCD.OnBeforeExecute += this.BeforeWriteValue;
            if (isSpodes)
                BCD.OnWrite += this.WriteActivateValue;
            else
                BCD.OnWrite += this.WriteActivateValueDlmsV1;
            // Editors are added in order: mode first, then date. The handlers may depend on that
            // order.
            BCD.AddEditor(activEditor_ID);
            BCD.AddEditor(EditorTime);
            group.AddParametr(BCD);

            return group;
        }

        /// <summary>
        /// Read-only group for the date of the last activation. Neither constructor shown adds it.
        /// </summary>
        unsafe ConfigGroup CreateGroupReadDataLastActivate(int EditorTime)
        {
            ConfigParametr tmpParam;
            ConfigGroup group = new ConfigGroup(2176);
            group.AddValue(451);

            tmpParam = new ConfigParametr(2176, ParameterAccessType.ParameterAccess_Read, -1);
            tmpParam.OnRead += this.ReadDataLastActivateValue;
            tmpParam.AddEditor(EditorTime);
            group.AddParametr(tmpParam);

            return group;
        }

    }
}
