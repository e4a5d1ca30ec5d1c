using CosemConst;
using Zaltetra;
using Zaltetra.Command;
using CeX07 = CeX07_Obises.CeX07;

namespace dlms_vers_v1
{
    /// <summary>
    /// The meter's button for relay 1..4 of the first DLMS meters on (1) or off (0): the control
    /// mode (attribute 4) of the relay's disconnect control (class 70, 0.k.96.3.10.255). Modes 1
    /// and 2 let the button disconnect, 3 and 4 are the same without it; a meter's remote
    /// reconnection (mode 2, 4 direct) stays as it is.
    /// </summary>
    class ReleBtnCommandValue : RelayCommandValue
    {
        public ReleBtnCommandValue(int CaptionID, int EditorID, int relay) : base(CaptionID, EditorID, relay)
        {
        }

        public override unsafe int Execute(SESSION Session, COMMAND_VALUE* pValue)
        {
            CosemObjectM[] relays = { CeX07.DISCONNECT_CTRL_REL_S1, CeX07.DISCONNECT_CTRL_REL_S2, CeX07.DISCONNECT_CTRL_REL_S3, CeX07.DISCONNECT_CTRL_REL_S4 };
            string obis = relays[relay - 1].Obis.ToString();
            bool on = dlms_vers_v3.DlmsCommand.GetLong(pValue) == 1;
            return dlms_vers_v3.DlmsCommand.Run(Session, delegate
            {
                long mode = dlms_vers_v3.CfgValue.Read(Session, obis, 70, 4).IntValue;
                dlms_vers_v3.CfgValue.WriteSameType(Session, obis, 70, 4, mode == 2 || mode == 4 ? (on ? 2 : 4) : (on ? 1 : 3));
            });
        }
    }
}
