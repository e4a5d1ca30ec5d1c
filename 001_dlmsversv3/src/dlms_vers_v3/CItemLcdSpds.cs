/*
 * Builds a display-list page. The two factories create the same item for two OBIS codes,
 * 0.0.21.0.1.255 and 0.0.21.0.2.255, and the private constructor adds one group of 32 slots. Each
 * slot's handlers take the slot index from configRequest.ParameterID and work on the whole page
 * array stored at that OBIS. A read fetches the array; a write reads it, changes one entry and
 * writes it all back. BeforeWriteValue, hooked to OnBeforeExecute, rejects a page that an earlier
 * slot already holds.
 */
using System.Runtime.InteropServices;
using Zaltetra;
using Zaltetra.Config;

namespace dlms_vers_v3
{
    partial class CItemLcdSpds : ConfigItem
    {
        public static ConfigItem CreateItemAuto(int idItem, int captionID, [MarshalAs(UnmanagedType.U1)] bool visible)
        {
            return new CItemLcdSpds(idItem, captionID, visible, "0.0.21.0.1.255");
        }

        public static ConfigItem CreateItemHand(int idItem, int captionID, [MarshalAs(UnmanagedType.U1)] bool visible)
        {
            return new CItemLcdSpds(idItem, captionID, visible, "0.0.21.0.2.255");
        }

        private unsafe CItemLcdSpds(int idItem, int captionID, [MarshalAs(UnmanagedType.U1)] bool visible, string obis)
        {
            bool mblnSuccess = false;
            try
            {
                base.Init(idItem, captionID, visible);
                ListEditor ae = new ListEditor();
                // Slot 0's editor holds a single entry, so that slot can only be set to 0.
                ae.AddItem(0x5da1, (long)0);
                int editorID = base.AddEditor(ae);

                ae = new ListEditor();
                // In the list for the other slots, caption 300 maps to -1, which LcdSpdsWriteValue
                // treats as the end of the list; the entries after it are page numbers 1 to 97.
                ae.AddItem(300, -1L);
                ae.AddItem(0x5da2, (long)1);
                ae.AddItem(0x5da3, (long)2);
                ae.AddItem(0x5da4, (long)3);
                ae.AddItem(0x5da5, (long)4);
                ae.AddItem(0x5da6, (long)5);
                ae.AddItem(0x5da7, (long)6);
                ae.AddItem(0x5da8, (long)7);
                ae.AddItem(0x5da9, (long)8);
                ae.AddItem(0x5daa, (long)9);
                ae.AddItem(0x5dab, (long)10);
                ae.AddItem(0x5dac, (long)11);
                ae.AddItem(0x5dad, (long)12);
                ae.AddItem(0x5dae, (long)13);
                ae.AddItem(0x5daf, (long)14);
                ae.AddItem(0x5db0, (long)15);
                ae.AddItem(0x5db1, (long)16);
                ae.AddItem(0x5db2, (long)17);
                ae.AddItem(0x5db3, (long)18);
                ae.AddItem(0x5db4, (long)19);
                ae.AddItem(0x5db5, (long)20);
                ae.AddItem(0x5db6, (long)21);
                ae.AddItem(0x5db7, (long)22);
                ae.AddItem(0x5db8, (long)23);
                ae.AddItem(0x5db9, (long)24);
                ae.AddItem(0x5dba, (long)25);
                ae.AddItem(0x5dbb, (long)26);
                ae.AddItem(0x5dbc, (long)27);
                ae.AddItem(0x5dbd, (long)28);
                ae.AddItem(0x5dbe, (long)29);
                ae.AddItem(0x5dbf, (long)30);
                ae.AddItem(0x5dc0, (long)31);
                ae.AddItem(0x5dc1, (long)32);
                ae.AddItem(0x5dc2, (long)33);
                ae.AddItem(0x5dc3, (long)34);
                ae.AddItem(0x5dc4, (long)35);
                // Pages 1 to 35 use captions 0x5DA1 + n, pages 36 to 42 jump to 0x5E15 to 0x5E1B,
                // and pages 43 to 97 use 0x5DB3 + n; for example, page 43 has caption 0x5DDE.
                ae.AddItem(0x5e15, (long)36);
                ae.AddItem(0x5e16, (long)37);
                ae.AddItem(0x5e17, (long)38);
                ae.AddItem(0x5e18, (long)39);
                ae.AddItem(0x5e19, (long)40);
                ae.AddItem(0x5e1a, (long)41);
                ae.AddItem(0x5e1b, (long)42);
                
                ae.AddItem(0x5dde, (long)43);
                ae.AddItem(0x5ddf, (long)44);
                ae.AddItem(0x5de0, (long)45);
                
                ae.AddItem(0x5de1, (long)46);
                ae.AddItem(0x5de2, (long)47);
                ae.AddItem(0x5de3, (long)48);
                ae.AddItem(0x5de4, (long)49);
                ae.AddItem(0x5de5, (long)50);
                ae.AddItem(0x5de6, (long)51);
                ae.AddItem(0x5de7, (long)52);
                ae.AddItem(0x5de8, (long)53);
                ae.AddItem(0x5de9, (long)54);
                ae.AddItem(0x5dea, (long)55);
                ae.AddItem(0x5deb, (long)56);
                ae.AddItem(0x5dec, (long)57);
                ae.AddItem(0x5ded, (long)58);
                ae.AddItem(0x5dee, (long)59);
                ae.AddItem(0x5def, (long)60);
                ae.AddItem(0x5df0, (long)61);
                ae.AddItem(0x5df1, (long)62);
                ae.AddItem(0x5df2, (long)63);
                ae.AddItem(0x5df3, (long)64);
                ae.AddItem(0x5df4, (long)65);
                ae.AddItem(0x5df5, (long)66);
                ae.AddItem(0x5df6, (long)67);
                ae.AddItem(0x5df7, (long)68);
                ae.AddItem(0x5df8, (long)69);
                ae.AddItem(0x5df9, (long)70);
                ae.AddItem(0x5dfa, (long)71);
                ae.AddItem(0x5dfb, (long)72);
                ae.AddItem(0x5dfc, (long)73);
                ae.AddItem(0x5dfd, (long)74);
                ae.AddItem(0x5dfe, (long)75);
                ae.AddItem(0x5dff, (long)76);
                ae.AddItem(0x5e00, (long)77);
                ae.AddItem(0x5e01, (long)78);
                ae.AddItem(0x5e02, (long)79);
                ae.AddItem(0x5e03, (long)80);
                ae.AddItem(0x5e04, (long)81);
                ae.AddItem(0x5e05, (long)82);
                ae.AddItem(0x5e06, (long)83);
                ae.AddItem(0x5e07, (long)84);
                ae.AddItem(0x5e08, (long)85);
                ae.AddItem(0x5e09, (long)86);
                ae.AddItem(0x5e0a, (long)87);
                ae.AddItem(0x5e0b, (long)88);
                ae.AddItem(0x5e0c, (long)89);
                ae.AddItem(0x5e0d, (long)90);
                ae.AddItem(0x5e0e, (long)91);
                ae.AddItem(0x5e0f, (long)92);
                ae.AddItem(0x5e10, (long)93);
                ae.AddItem(0x5e11, (long)94);
                ae.AddItem(0x5e12, (long)95);
                ae.AddItem(0x5e13, (long)96);
                ae.AddItem(0x5e14, (long)97);


                int listEditorID = base.AddEditor(ae);
                ConfigGroup group = new ConfigGroup(0x5d9f);
                base.AddGroup(group);
                group.AddValue(0x5e1c);
                int index = 0;
                do
                {
                    // The 32 passes (0x20) add parameters that all carry ID 100; the handlers tell
                    // them apart by configRequest.ParameterID, which they use as the slot index.
                    ConfigParametr parametr = new ConfigParametr(100, ParameterAccessType.ReadWrite, 0, obis);
                    parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(this.LcdSpdsWriteValue);
                    parametr.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(this.BeforeWriteValue);
                    parametr.OnRead += new ConfigParametr.ExecuteValueHandler(this.LcdSpdsReadValue);
                    if (index == 0)
                    {
                        parametr.AddEditor(editorID);
                    }
                    else
                    {
                        parametr.AddEditor(listEditorID);
                    }
                    group.AddParametr(parametr);
                    index++;
                }
                while (index < 0x20);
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

        /// <summary>
        /// The display list (a data object holding an array of page numbers): slot p is its
        /// page p, -1 past its end.
        /// </summary>
        private unsafe void LcdSpdsReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Attribute 2 of class 1 is read again for every slot. For example, a meter array [0,
            // 5, 7] gives slot 1 the value 5 and slot 3 the value -1.
            dlms_vers.VARVALUE_CS[] pages = CfgValue.Read(Session, sender.ObisCode, 1, 2).Items;
            int p = configRequest.ParameterID;
            // A slot past the array's end reads -1, the same value as the end entry in the slot
            // editor.
            CfgValue.SetLong(configRequest.GetValue(0), p < pages.Length ? pages[p].IntValue : -1);
        }

        /// <summary>
        /// A page in slot p replaces the list's page p (or follows its last); -1 ends the list
        /// there.
        /// </summary>
        private unsafe void LcdSpdsWriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // The current array is copied item by item into pages, and memory is passed to each
            // Copy call and later to Items and Write, so the rebuilt array can be edited and then
            // written whole.
            System.Collections.Generic.List<System.IntPtr> memory = new System.Collections.Generic.List<System.IntPtr>();
            System.Collections.Generic.List<VarValue> pages = new System.Collections.Generic.List<VarValue>();
            foreach (dlms_vers.VARVALUE_CS page in CfgValue.Read(Session, sender.ObisCode, 1, 2).Items)
                pages.Add(CfgValue.Copy(page, memory));
            int p = configRequest.ParameterID;
            long value = CfgValue.GetLong(configRequest.GetValue(0));
            // Starting from [0, 5, 7]: writing 9 to slot 1 gives [0, 9, 7]; writing 9 to slot 5
            // appends it, giving [0, 5, 7, 9] with no gap; writing -1 to slot 1 cuts the list to
            // [0]; writing -1 to slot 5 removes nothing, because Min clamps the start to the
            // count.
            if (value < 0)
                pages.RemoveRange(System.Math.Min(p, pages.Count), pages.Count - System.Math.Min(p, pages.Count));
            else if (p < pages.Count)
                pages[p] = CfgValue.Num(dlms_vers.DLMS_TYPE.Unsigned, value);
            else
                pages.Add(CfgValue.Num(dlms_vers.DLMS_TYPE.Unsigned, value));
            // The array is written back whole, so after a cut the later slots read -1 on the next
            // read.
            CfgValue.Write(Session, sender.ObisCode, 1, 2, CfgValue.Items(dlms_vers.DLMS_TYPE.Array, pages.ToArray(), memory), memory);
        }

        /// <summary>
        /// A page is shown once in a list.
        /// </summary>
        private unsafe void BeforeWriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* value = configRequest.GetValue(0);
            // Null values and values of 0 or less (the empty slot 0 or the end marker -1) are not
            // checked, so they may repeat.
            if (value == null || CfgValue.GetLong(value) <= 0)
                return;
            // Only slots before this one are compared, so a repeated page is rejected at its later
            // slot: 5 in slots 1 and 3 throws when slot 3 is checked.
            for (int q = 0; q < configRequest.ParameterID; q++)
            {
                VALUE* other = configRequest.GetValue(q, 0);
                if (other != null && CfgValue.GetLong(other) == CfgValue.GetLong(value))
                    throw new System.Exception("Страница уже есть в списке индикации");
            }
        }
    }
}
