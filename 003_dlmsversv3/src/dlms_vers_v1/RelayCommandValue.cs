/*
 * Provides two pieces for the first DLMS meters: a command that switches relay 1..4 through its
 * disconnect control, and a state page that shows the meter's current tariff. The command looks up
 * the relay's disconnect-control object by its number and runs the action inside DlmsCommand.Run.
 * The state item builds one group with one value and one parameter, which share a string viewer.
 * The tariff is read only when the host asks for that group's values, through its group event.
 */
using CosemConst;
using Zaltetra;
using Zaltetra.Command;
using CeX07 = CeX07_Obises.CeX07;

namespace dlms_vers_v1
{
    /// <summary>
    /// Relay 1..4 of the first DLMS meters on (1) or off (0): remote reconnect or disconnect of
    /// its disconnect control.
    /// </summary>
    class RelayCommandValue : CommandValue
    {
        /// <summary>
        /// Relay number, 1..4. Execute indexes the four-object table with relay - 1, so relay 1
        /// picks DISCONNECT_CTRL_REL_S1.
        /// </summary>
        protected int relay;

        public RelayCommandValue(int CaptionID, int EditorID, int relay) : base(CaptionID, EditorID)
        {
            this.relay = relay;
        }

        public override unsafe int Execute(SESSION Session, COMMAND_VALUE* pValue)
        {
            CosemObjectM[] relays = { CeX07.DISCONNECT_CTRL_REL_S1, CeX07.DISCONNECT_CTRL_REL_S2, CeX07.DISCONNECT_CTRL_REL_S3, CeX07.DISCONNECT_CTRL_REL_S4 };
            // A value of 1 sends method 2 of the disconnect control (class 70), which is
            // remote_reconnect. Any other value sends method 1, remote_disconnect. Execute returns
            // whatever int DlmsCommand.Run gives for the delegate.
            return dlms_vers_v3.DlmsCommand.Run(Session, delegate { dlms_vers_v3.DlmsCommand.Action(Session, relays[relay - 1], (byte)(dlms_vers_v3.DlmsCommand.GetLong(pValue) == 1 ? 2 : 1)); });
        }
    }

    /// <summary>
    /// The current tariff of the first DLMS meters (page 9510, value 9511, as the v1 meters'
    /// tariff page).
    /// </summary>
    static class StateItemDlmsV1Tarif
    {
        public static unsafe Zaltetra.State.StateItem GetItem(int idItem)
        {
            Zaltetra.State.StateItem item = new Zaltetra.State.StateItem(idItem, 9510, true);
            int viewer = item.AddViewer(Zaltetra.State.StateTools.CreateStringEditor());
            Zaltetra.State.StateGroup group = new Zaltetra.State.StateGroup(9510);
            group.AddValue(9511);
            // The tariff is read only when the host asks for this group's values.
            group.OnGetGroupValue += GetTarifEventExecute;
            Zaltetra.State.StateParametr parametr = new Zaltetra.State.StateParametr(9510, -1);
            parametr.AddViewer(viewer);
            group.AddParametr(parametr);
            item.AddGroup(group);
            return item;
        }

        static unsafe void GetTarifEventExecute(object sender, SESSION Session, System.Collections.Generic.List<System.IntPtr> values, void* pProcessCallBack, bool* IsOpenSes)
        {
            dlms_vers_v3.StateValue.Open(Session, IsOpenSes);
            dlms_vers.VARVALUE_CS tarif = dlms_vers_v3.StateValue.Read(Session, CeX07.CURRENT_TARIF);
            foreach (System.IntPtr p in values)
            {
                // The tariff is read once for all requested values. A read that returns nothing
                // leaves every value unset; otherwise the tariff shows as its integer.
                if (tarif != null)
                    dlms_vers_v3.StateValue.SetText(p, tarif.IntValue.ToString());
            }
        }
    }
}
