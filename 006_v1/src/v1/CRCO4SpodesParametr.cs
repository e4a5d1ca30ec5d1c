/*
 * Maps the load relay's parameters onto fields of its RCOnn answer. The name comes from the
 * parameter's index and the field from its caption. Reading, taking a field out and writing all go
 * through ParamValue with that name and field. The CheckRele handlers run as group checks: each
 * opens the session, sends its REL_ query and sets isStopByGroup from the answer.
 */
using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;
using static ce308.Prot;

namespace v1
{
    /// <summary>
    /// The load relay's settings in its RCOnn (nn the relay, from 01): the mode (3120) is field 0,
    /// the acknowledgement flags (3122) field 2 and the switching algorithm (10635) field 3. The
    /// group checks skip a relay's groups on a meter that has not got the relay: it answers
    /// REL_2(), REL_3() or REL_4() with "ERR".
    /// </summary>
    unsafe class CRCO4SpodesParametr
    {
        static string Name(ConfigParametr sender)
        {
            // The relay number is paramIndex0 + 1, so index 0 gives RCO01 and index 3 gives RCO04.
            return string.Format("RCO{0:D2}", sender.paramIndex0 + 1);
        }

        static int Field(ConfigParametr sender)
        {
            // Only captions 3120 and 3122 are matched; every other caption, 10635 among them,
            // falls to field 3.
            switch (ParamValue.Caption(sender))
            {
                case 3120:
                    return 0;
                case 3122:
                    return 2;
                default:
                    return 3;
            }
        }

        public static List<string> GetToReadParam(ConfigParametr sender, SESSION Session, int ConfigID, int GroupID, int ParameterID, Dictionary<string, IntPtr> cValueList, void* pProcessCallBack)
        {
            return ParamValue.ToRead(cValueList, ConfigID, GroupID, ParameterID, Name(sender));
        }

        public static void ReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ParamValue.Read(sender, Session, configRequest, pProcessCallBack);
        }

        public static void SetReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ParamValue.SetField(configRequest.GetValue(0), Name(sender), Field(sender));
        }

        public static void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* value = configRequest.GetValue(0);
            ParamValue.WriteField(value, Name(sender), Field(sender), ParamValue.GetText(value));
        }

        static void CheckRele(ConfigGroup sender, SESSION Session, string name)
        {
            // The module session is opened on the host's session before the query, so the protocol
            // talks to that meter.
            ModuleSession.Open(Session);
            dll.ReadAllWithError(name);
            // The group stops when the meter answers nothing, or when its first value contains
            // ERR. For example, an answer "ERR" to REL_3() stops the group and its parameters are
            // not read.
            sender.isStopByGroup = dll.valuesArr.Count == 0 || dll.valuesArr[0].Contains("ERR");
        }

        /// <summary>
        /// The Action, ConfigID, GroupID, value list and callback arguments go unused; only the
        /// query name differs between the three checks.
        /// </summary>
        public static void CheckRele2Аvailability(ConfigGroup sender, SESSION Session, byte Action, int ConfigID, int GroupID, Dictionary<string, IntPtr> cValueList, void* pProcessCallBack)
        {
            CheckRele(sender, Session, "REL_2()");
        }

        public static void CheckRele3Аvailability(ConfigGroup sender, SESSION Session, byte Action, int ConfigID, int GroupID, Dictionary<string, IntPtr> cValueList, void* pProcessCallBack)
        {
            CheckRele(sender, Session, "REL_3()");
        }

        public static void CheckReleLoadАvailability(ConfigGroup sender, SESSION Session, byte Action, int ConfigID, int GroupID, Dictionary<string, IntPtr> cValueList, void* pProcessCallBack)
        {
            CheckRele(sender, Session, "REL_4()");
        }
    }
}
