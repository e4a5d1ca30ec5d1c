using System;
using CosemConst;
using Zaltetra;
using Zaltetra.Command;
using CeX07 = CeX07_Obises.CeX07;

namespace dlms_vers_v3
{
    internal class RelayDirectCommandValue : CommandValue
    {
        /// <summary>
        /// Private with no accessor, unlike relayNumber in ResetArbitratorCommandValue.
        /// </summary>
        int _realeyNumb;

        public RelayDirectCommandValue(int CaptionID, int EditorID, int realeyNumb) : base(CaptionID, EditorID)
        {
            _realeyNumb = realeyNumb;
        }

        /// <summary>
        /// The chosen value (1 or 2) is the method of the relay's disconnect control that runs:
        /// 1 remote disconnect, 2 remote reconnect.
        /// </summary>
        public override unsafe int Execute(SESSION Session, COMMAND_VALUE* pValue)
        {
            CosemObjectM[] relays = { CeX07.DISCONNECT_CTRL_REL_S1, CeX07.DISCONNECT_CTRL_REL_S2, CeX07.DISCONNECT_CTRL_REL_S3, CeX07.DISCONNECT_CTRL_REL_S4 };
            return DlmsCommand.Run(Session, delegate { DlmsCommand.Action(Session, relays[_realeyNumb], (byte)DlmsCommand.GetLong(pValue)); });
        }
    }

    internal class ResetArbitratorCommandValue : CommandValue
    {
        public int relayNumber;

        public ResetArbitratorCommandValue(int CaptionID, int EditorID, int relayNumber) : base(CaptionID, EditorID)
        {
            this.relayNumber = relayNumber;
        }

        /// <summary>
        /// Resets (method 2) the arbitrator of the relay that relayNumber names as a
        /// ResetArbitratorType: Ext the load relay, R1..R4 the relays S1..S4, All every one of them
        /// that the meter holds.
        /// </summary>
        public override unsafe int Execute(SESSION Session, COMMAND_VALUE* pValue)
        {
            CosemObjectM[] arbitrators = { CeX07.ARBITRATOR_REL_LOAD, CeX07.ARBITRATOR_CTRL_REL_S1, CeX07.ARBITRATOR_CTRL_REL_S2, CeX07.ARBITRATOR_CTRL_REL_S3, CeX07.ARBITRATOR_CTRL_REL_S4 };
            return DlmsCommand.Run(Session, delegate
            {
                if ((ResetArbitratorType)relayNumber != ResetArbitratorType.All)
                {
                    DlmsCommand.Action(Session, arbitrators[relayNumber - 1], 2);
                    return;
                }
                foreach (CosemObjectM arbitrator in arbitrators)
                {
                    if (DlmsCommand.Holds(Session, arbitrator))
                        DlmsCommand.Action(Session, arbitrator, 2);
                }
            });
        }
    }

    /// <summary>
    /// Relay load on (1) or off (0): remote reconnect or disconnect of the load relay.
    /// </summary>
    internal class RelayLoadCommandValue : CommandValue
    {
        public RelayLoadCommandValue(int CaptionID, int EditorID) : base(CaptionID, EditorID)
        {
        }

        public override unsafe int Execute(SESSION Session, COMMAND_VALUE* pValue)
        {
            return DlmsCommand.Run(Session, delegate { DlmsCommand.Action(Session, CeX07.DISCONNECT_CTRL_REL_LOAD, (byte)(DlmsCommand.GetLong(pValue) == 1 ? 2 : 1)); });
        }
    }

    /// <summary>
    /// Resets (method 1) the register monitors of the relays S1..S4 that the meter holds.
    /// </summary>
    internal class ClearRegisterMonitorValue : CommandValue
    {
        public ClearRegisterMonitorValue(int CaptionID, int EditorID) : base(CaptionID, EditorID)
        {
        }

        public override unsafe int Execute(SESSION Session, COMMAND_VALUE* pValue)
        {
            CosemObjectM[] monitors = { CeX07.REGISTR_MONITOR_REL_S1, CeX07.REGISTR_MONITOR_REL_S2, CeX07.REGISTR_MONITOR_REL_S3, CeX07.REGISTR_MONITOR_REL_S4 };
            return DlmsCommand.Run(Session, delegate
            {
                foreach (CosemObjectM monitor in monitors)
                {
                    if (DlmsCommand.Holds(Session, monitor))
                        DlmsCommand.Action(Session, monitor, 1);
                }
            });
        }
    }

    /// <summary>
    /// Sets the counters ticked in the editor to zero: the first flag the load relay's operation
    /// counter, the second the configuration counter.
    /// </summary>
    internal class CntResetCommandValue : CommandValue
    {
        public CntResetCommandValue(int CaptionID, int EditorID) : base(CaptionID, EditorID)
        {
        }

        public override unsafe int Execute(SESSION Session, COMMAND_VALUE* pValue)
        {
            CosemObjectM[] counters = { CeX07.LOAD_RELAY_COUNTER, CeX07.CONFIGURATION_COUNTER };
            bool[] flags = DlmsCommand.GetFlags(pValue, counters.Length);
            return DlmsCommand.Run(Session, delegate
            {
                for (int i = 0; i < counters.Length; i++)
                {
                    if (flags[i])
                        DlmsCommand.Write(Session, counters[i], 0);
                }
            });
        }
    }

    internal class CntResetCommandValue1_9 : CntResetCommandValue
    {
        public CntResetCommandValue1_9(int CaptionID, int EditorID) : base(CaptionID, EditorID)
        {
        }
    }

    /// <summary>
    /// Clears (profile reset, method 1) the journals ticked in the editor; each flag stands for a
    /// journal caption of CClearLogsCommandItem, whose profile is listed here in the same order.
    /// </summary>
    internal class CClearLogsCommandValue : CommandValue
    {
        static readonly string[] Logs = {
            "0.0.99.98.0.255", "0.0.99.98.1.255", "0.0.99.98.2.255", "0.0.99.98.4.255", "0.0.99.98.5.255",
            "0.0.99.98.6.255", "0.0.99.98.8.255", "0.0.99.98.9.255", "0.0.99.98.10.255", null,
            "0.0.99.98.26.255", "0.0.99.98.27.255", null, "0.0.99.98.12.255", "0.0.99.98.13.255", "0.0.99.98.14.255" };

        public CClearLogsCommandValue(int CaptionID, int EditorID) : base(CaptionID, EditorID)
        {
        }

        public override unsafe int Execute(SESSION Session, COMMAND_VALUE* pValue)
        {
            bool[] flags = DlmsCommand.GetFlags(pValue, Logs.Length);
            return DlmsCommand.Run(Session, delegate
            {
                for (int i = 0; i < Logs.Length; i++)
                {
                    if (flags[i] && Logs[i] != null)
                        DlmsCommand.Action(Session, Logs[i], 7, 1);
                }
            });
        }
    }

    /// <summary>
    /// Sets the push filter (the events the meter pushes) to the flags ticked in the editor; the
    /// editor's items are the bits 22900 + n, with bit 10 left out of the list.
    /// </summary>
    internal class PushCommandValue : CommandValue
    {
        protected int bitCount = 16;

        public PushCommandValue(int CaptionID, int EditorID) : base(CaptionID, EditorID)
        {
        }

        public override unsafe int Execute(SESSION Session, COMMAND_VALUE* pValue)
        {
            bool[] flags = DlmsCommand.GetFlags(pValue, bitCount - 1);
            long mask = 0;
            for (int i = 0; i < flags.Length; i++)
            {
                if (flags[i])
                    mask |= 1L << (i < 10 ? i : i + 1);
            }
            return DlmsCommand.Run(Session, delegate { DlmsCommand.Write(Session, CeX07.PUSH_FILTER, mask); });
        }
    }

    internal class PushCommandValueV1 : PushCommandValue
    {
        public PushCommandValueV1(int CaptionID, int EditorID) : base(CaptionID, EditorID)
        {
            bitCount = 14;
        }
    }

    /// <summary>
    /// Fixes the stop frame now: runs script 1 of the fix-stop frame's script table (the one the
    /// fix-stop frame page's schedule runs, CFixStopCadr).
    /// </summary>
    internal class FixStopCadrCommandValue : CommandValue
    {
        public FixStopCadrCommandValue(int CaptionID, int EditorID) : base(CaptionID, EditorID)
        {
        }

        public override unsafe int Execute(SESSION Session, COMMAND_VALUE* pValue)
        {
            return DlmsCommand.Run(Session, delegate { DlmsCommand.Script(Session, "0.0.10.0.128.255", 1); });
        }
    }

    /// <summary>
    /// A command that the meter runs as a script of its own script table (0.0.10.0.0.255).
    /// </summary>
    internal class ScriptCommandValue : CommandValue
    {
        int script;

        public ScriptCommandValue(int CaptionID, int EditorID, int script) : base(CaptionID, EditorID)
        {
            this.script = script;
        }

        public override unsafe int Execute(SESSION Session, COMMAND_VALUE* pValue)
        {
            return DlmsCommand.Run(Session, delegate { DlmsCommand.Script(Session, "0.0.10.0.0.255", script); });
        }
    }

    /// <summary>
    /// Clears the magnetic field events (script 2).
    /// </summary>
    internal class ClearMagnValue : ScriptCommandValue
    {
        public ClearMagnValue(int CaptionID, int EditorID) : base(CaptionID, EditorID, 2)
        {
        }
    }

    internal class ElPlFixValue : ScriptCommandValue
    {
        public ElPlFixValue(int CaptionID, int EditorID) : base(CaptionID, EditorID, 3)
        {
        }
    }

    internal class ElPlLongFixValue : ScriptCommandValue
    {
        public ElPlLongFixValue(int CaptionID, int EditorID) : base(CaptionID, EditorID, 4)
        {
        }
    }

    internal class LcdTarifClearCommandValue : ScriptCommandValue
    {
        public LcdTarifClearCommandValue(int CaptionID, int EditorID) : base(CaptionID, EditorID, 5)
        {
        }
    }

    internal class MeterClearStartCommandValue : ScriptCommandValue
    {
        public MeterClearStartCommandValue(int CaptionID, int EditorID) : base(CaptionID, EditorID, 6)
        {
        }
    }

    internal class MeterClearCloseCommandValue : ScriptCommandValue
    {
        public MeterClearCloseCommandValue(int CaptionID, int EditorID) : base(CaptionID, EditorID, 7)
        {
        }
    }

    /// <summary>
    /// Limits by tariff off (script 8) and on (script 9).
    /// </summary>
    internal class COffLimTarifCommandValue : ScriptCommandValue
    {
        public COffLimTarifCommandValue(int CaptionID, int EditorID) : base(CaptionID, EditorID, 8)
        {
        }
    }

    internal class COnLimTarifCommandValue : ScriptCommandValue
    {
        public COnLimTarifCommandValue(int CaptionID, int EditorID) : base(CaptionID, EditorID, 9)
        {
        }
    }

    /// <summary>
    /// The command values' calls on the meter.
    /// </summary>
    internal static unsafe class DlmsCommand
    {
        /// <summary>
        /// Runs the command in its own session; 0 when it ran, the error ends the command with the
        /// protocol's text.
        /// </summary>
        public static int Run(SESSION Session, Action command)
        {
            dlms_vers.Prot.dll.dlms_OpenSession(Session);
            try
            {
                command();
            }
            finally
            {
                dlms_vers.Prot.dll.dlms_CloseSession(Session);
            }
            return 0;
        }

        /// <summary>
        /// The host's integer (list choice) value.
        /// </summary>
        public static long GetLong(COMMAND_VALUE* pValue)
        {
            return pValue->VType == 1 ? (long)*(double*)pValue->VBuffer : *(long*)pValue->VBuffer;
        }

        /// <summary>
        /// The flags of a flag list: one byte per item (the host's byte array), non-zero when
        /// ticked.
        /// </summary>
        public static bool[] GetFlags(COMMAND_VALUE* pValue, int count)
        {
            bool[] flags = new bool[count];
            for (int i = 0; i < count && i < pValue->VSize; i++)
                flags[i] = ((byte*)pValue->VBuffer)[i] != 0;
            return flags;
        }

        /// <summary>
        /// Runs a method of the object with an integer parameter (integer(0) where the method takes
        /// none of its own).
        /// </summary>
        public static void Action(SESSION Session, string obis, int ic, byte method, long param = 0, dlms_vers.DLMS_TYPE type = dlms_vers.DLMS_TYPE.Integer)
        {
            VarValue value = new VarValue { llVal = param, type = (byte)type };
            dlms_vers.Prot.dll.dlms_ExecuteAction(Session, obis, (byte)ic, method, &value);
        }

        public static void Action(SESSION Session, CosemObjectM obj, byte method)
        {
            Action(Session, obj.Obis.ToString(), obj.Ic, method);
        }

        /// <summary>
        /// Runs script number script of a script table (class 9, execute).
        /// </summary>
        public static void Script(SESSION Session, string obis, int script)
        {
            Action(Session, obis, 9, 1, script, dlms_vers.DLMS_TYPE.LongUnsigned);
        }

        public static bool Holds(SESSION Session, CosemObjectM obj)
        {
            return dlms_vers.Prot.dll.dlms_GetDataWithoutErrOnNullData(Session, obj.Obis.ToString(), (byte)obj.Ic, 2) != null;
        }

        /// <summary>
        /// Writes n to the object's value (attribute 2) in the type the meter holds it.
        /// </summary>
        public static void Write(SESSION Session, CosemObjectM obj, long n)
        {
            DLMSClasses value = new DLMSClasses();
            value.VarValue.type = dlms_vers.Prot.dll.dlms_GetData(Session, obj.Obis.ToString(), (byte)obj.Ic, 2)->VarValue.type;
            value.VarValue.llVal = n;
            dlms_vers.Prot.dll.dlms_Write(Session, obj.Obis.ToString(), (byte)obj.Ic, 2, &value);
        }
    }
}
