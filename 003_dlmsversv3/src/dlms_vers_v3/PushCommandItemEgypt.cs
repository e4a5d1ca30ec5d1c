using System.Runtime.InteropServices;
using Zaltetra;
using Zaltetra.Command;
using CeX07 = CeX07_Obises.CeX07;

namespace dlms_vers_v3
{
    /// <summary>
    /// The push filter command of the Egypt layout: the flags 22900 to 22913 (bits 0 to 13, none
    /// left out) and 22927 (bit 27), as CPushItemSpds2.CreateItemEgypt's filter group shows them.
    /// </summary>
    class PushCommandItemEgypt : CommandItem
    {
        public static CommandItem CreateItem(int id, int captionID, [MarshalAs(UnmanagedType.U1)] bool visible)
        {
            Zaltetra.Config.FlagsEditor cz = new Zaltetra.Config.FlagsEditor();
            for (int i = 0; i < 14; i++)
            {
                cz.AddItem(22900 + i, 1);
            }
            cz.AddItem(22927, 1);
            CommandItem Item = new CommandItem(id, captionID, visible);
            Item.AddValue(new PushCommandValueEgypt(20153, Item.AddEditor(cz)));
            return Item;
        }
    }

    /// <summary>
    /// Sets the push filter (CeX07.PUSH_FILTER) to the ticked flags: flag i is bit i, the last
    /// flag bit 27.
    /// </summary>
    internal class PushCommandValueEgypt : CommandValue
    {
        public PushCommandValueEgypt(int CaptionID, int EditorID) : base(CaptionID, EditorID)
        {
        }

        public override unsafe int Execute(SESSION Session, COMMAND_VALUE* pValue)
        {
            bool[] flags = DlmsCommand.GetFlags(pValue, 15);
            long mask = 0;
            for (int i = 0; i < flags.Length; i++)
            {
                if (flags[i])
                    mask |= 1L << (i < 14 ? i : 27);
            }
            return DlmsCommand.Run(Session, delegate { DlmsCommand.Write(Session, CeX07.PUSH_FILTER, mask); });
        }
    }
}
