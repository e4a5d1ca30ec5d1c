/*
 * Edits the tariff limits of one of two tariff lists as 15 limit parameters of three values each
 * (use flag, limit, price) plus one over-limit price parameter, all served by the device command
 * LENTR. Reads share the static Limits array and ReadCount: a before-read hook zeroes ReadCount,
 * the first parameter read fills up to 16 entries, and later parameters only copy their own entry
 * out of Limits. Slot 0 holds the over-limit price and slot n + 1 serves limit parameter n. Writes
 * send one LENTR command per parameter with device entries numbered from 1, so Limits[k] matches
 * device entry k + 1. Because this state is static, every instance shares it.
 */
using System;
using System.Collections.Generic;
using Zaltetra;
using System.Windows.Forms;
using Zaltetra.Config;
using static ce308.Prot;

namespace v1
{
    partial class CTarifLimitsItem : ConfigItem
    {
        /// <summary>
        /// Number of entries held in Limits for the current pass, 0 to 16. It is also the slot the
        /// next parsed entry goes to, and reads stop asking the device once it is above 0
        /// (over-limit price) or reaches 16 (limits).
        /// </summary>
        static int ReadCount = 0;

        /// <summary>
        /// Slot 0 is the over-limit price and slots 1 to 15 belong to the limit parameters. A slot
        /// stays null until a read or BeforeWrite fills it, and a null slot leaves its parameter's
        /// values untouched.
        /// </summary>
        static LimTarifValue[] Limits = new LimTarifValue[16];

        /// <summary>
        /// List selector for this item. Nonzero picks name 20182 and parameter type LST07TARIFLMT;
        /// zero picks name 20181 and LLQTARIFLMT.
        /// </summary>
        int tarificationNumb;

        public unsafe CTarifLimitsItem(int ID, int tarificationNumb) 
        {
            try
            {
                this.tarificationNumb = tarificationNumb;
                int nameID;
                if (tarificationNumb != 0)
                    nameID = 20182;
                else
                    nameID = 20181;
                Init(ID, nameID, true);
                ConfigParametr param, param1;
                ConfigGroup gr, gr1;

                // Editors are registered once and shared by index. Limits take whole numbers from
                // 0 to 1000000, and prices take two decimals in the same range.
                NumEditor numEd = new NumEditor(0, 1000000);
                int numEdID = AddEditor(numEd);

                DoubleEditor dblEd = new DoubleEditor(0, 1000000, "F2");
                int dblEdID = AddEditor(dblEd);

                int checkEdID = AddEditor(new CheckEditor());

                int x;

                //Тарифные лимиты
                gr = new ConfigGroup(20180);
                AddGroup(gr);
                gr.AddValue(6003);
                gr.AddValue(20183);
                gr.AddValue(20184);

                // Creates 15 parameters. ApplyReadValue maps ParameterID n to Limits[n + 1] and
                // WriteValue maps it to device entry n + 2, so IDs 0 to 14 cover slots 1 to 15.
                for (x = 15; x > 0; x--)
                {
                    param = new ConfigParametr(100, (byte)((tarificationNumb != 0) ? PARAMTYPES.LST07TARIFLMT : PARAMTYPES.LLQTARIFLMT), 0, "", tarificationNumb);
                    // GetToReadParam and SetReadValue serve group reads and ReadValue serves
                    // direct reads. BeforeReadValue and BeforeWrite reset the shared state before
                    // each pass.
                    param.OnRead += ReadValue;
                    param.OnWrite += WriteValue;
                    param.OnGetToRead += GetToReadParam;
                    param.OnSetReadData += SetReadValue;
                    param.OnBeforeRead += BeforeReadValue;
                    param.OnBeforeExecute +=BeforeWrite;
                    // Editors are added in the order of the parameter's values: 0 is the use flag,
                    // 1 the limit and 2 the price, which is how ApplyReadValue and WriteValue
                    // index them.
                    param.AddEditor(checkEdID);
                    param.AddEditor(numEdID);
                    param.AddEditor(dblEdID);
                    gr.AddParametr(param);
                }

                gr1 = new ConfigGroup(20185);
                AddGroup(gr1);
                gr1.AddValue(6002);
                // The over-limit price parameter carries a single double value. It is read from
                // Limits[0] and written as device entry 1.
                param1 = new ConfigParametr(20188, (byte)((tarificationNumb != 0) ? PARAMTYPES.LST07TARIFLMT : PARAMTYPES.LLQTARIFLMT), 0, "", tarificationNumb);
                param1.OnRead += ReadValueOver;
                param1.OnWrite += WriteValueOver;
                param1.OnGetToRead += GetToReadParamOver;
                param1.OnSetReadData += SetReadValueOver;
                param1.OnBeforeRead += BeforeReadValue;
                param1.OnBeforeExecute += BeforeWrite;
                param1.AddEditor(dblEdID);
                gr1.AddParametr(param1);
            }
            catch
            {
                // Disposes the partly built item, then rethrows the same exception with its
                // original stack.
                this.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Returns the group-read command for the whole list. It returns nothing when the
        /// parameter's fTrObhod flag is 1 or all 16 entries are already held, so every limit
        /// parameter asks for the same command until the list is complete.
        /// </summary>
        static unsafe List<string> GetToReadParam(ConfigParametr sender, SESSION Session, int ConfigID, int GroupID, int ParameterID,
            Dictionary<string, IntPtr> cValueList, void* pProcessCallBack)
        {
            List<string> CommandsToRead = new List<string>();
            string command;

            // The parameter's first value is viewed through a CEL_TIME pointer, and a flag value
            // of 1 skips the parameter entirely.
            if (((CEL_TIME*)ConfigSection.GetValueFomDict(cValueList, ConfigID, GroupID, ParameterID, 0))->fTrObhod == 1)
                return CommandsToRead;

            int paramKindIndex = sender.paramIndex0;

            if (ReadCount == 16)
                return CommandsToRead;                
            
            // paramIndex0 0 selects LENTR(1) and any other value selects LENTR() with no argument.
            // ReadLimits makes the same choice, and WriteLimit uses 1 or 0 in the same way.
            if (paramKindIndex == 0)
                command = "LENTR(1)";
            else
                command = "LENTR()";

            CommandsToRead.Add(command);
            return CommandsToRead;            
        }
        
        /// <summary>
        /// Asks for nothing once any entry has been read. Otherwise it asks for the whole list when
        /// a value exists at group 0, parameter 0 of this config, and for entry 1 alone,
        /// LENTR(kind,1,1), when it does not.
        /// </summary>
        static unsafe List<string> GetToReadParamOver(ConfigParametr sender, SESSION Session, int ConfigID, int GroupID, int ParameterID,
            Dictionary<string, IntPtr> cValueList, void* pProcessCallBack)
        {            
            List<string> CommandsToRead = new List<string>();
            string command;
            
            if (((CEL_TIME*)ConfigSection.GetValueFomDict(cValueList, ConfigID, GroupID, ParameterID, 0))->fTrObhod == 1)
                return CommandsToRead;
            if (ReadCount > 0)
                return CommandsToRead;
            int paramKindIndex = sender.paramIndex0;
            if ((ConfigSection.GetValueFomDict(cValueList, ConfigID, 0, 0, 0)) != null)
            {
                if (paramKindIndex == 0)
                    command = "LENTR(1)";
                else
                    command = "LENTR()";
                CommandsToRead.Add(command);
                return CommandsToRead;
            }
            if (paramKindIndex == 0)
                command = "LENTR(1,1,1)";
            else
                command = "LENTR(0,1,1)";
            CommandsToRead.Add(command);
            return CommandsToRead;            
        }

        /// <summary>
        /// Takes the group result for the over-limit price. When the limit parameters have already
        /// filled Limits, it only copies slot 0. Otherwise it stores each LENTR entry in order and
        /// then applies slot 0.
        /// </summary>
        static unsafe void SetReadValueOver(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            int ConfigID = configRequest.ConfigID, GroupID = configRequest.GroupID, ParameterID = configRequest.ParameterID;
            Dictionary<string, IntPtr> cValueList = configRequest.ValueList;
            string[] strArr = null;
            List<string> CommandsToRead0 = new List<string>();

            if (((CEL_TIME*)ConfigSection.GetValueFomDict(cValueList, ConfigID, GroupID, ParameterID, 0))->fTrObhod == 1)
                return;
            int paramKindIndex = sender.paramIndex0;
            if (ReadCount > 0)
            {
                ApplyReadValueOver(ConfigID, GroupID, ParameterID, cValueList, pProcessCallBack);
                return;
            }
            strArr = null;
            if (dll.groupValues.TryGetValue("LENTR", out strArr))
            {
                for (int i = 0; i < strArr.Length; i++)
                {
                    // On an entry holding ERR, the entries after those held are requested, 15 -
                    // ReadCount of them from ReadCount + 1, and SetReadValue parses the new
                    // result. For example, with 3 entries held on list 1 the request is
                    // LENTR(1,4,12). No empty slot is stored for the failed entry here, unlike in
                    // ReadLimits.
                    if (strArr[i].Contains("ERR"))
                    {
                        string kindNumb;
                        if (paramKindIndex == 0)
                            kindNumb = "1";
                        else
                            kindNumb = "0";
                        dll.groupValues.Clear();
                        dll.ReadGroup(Session, string.Format("LENTR({0},{1},{2})", kindNumb, ReadCount + 1, 15 - ReadCount));
                        SetReadValue(sender, Session, configRequest, pProcessCallBack);
                        continue;
                    }
                    Limits[ReadCount++] = new LimTarifValue(strArr[i]);
                }
                ApplyReadValueOver(ConfigID, GroupID, ParameterID, cValueList, pProcessCallBack);
            }
        }

        /// <summary>
        /// Runs before a read pass. Zeroing ReadCount makes the next ReadValue or ReadValueOver
        /// fetch the list again and lets GetToReadParam ask for it.
        /// </summary>
        static unsafe void BeforeReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ReadCount = 0;

        }
        /// <summary>
        /// Runs before a write. Besides zeroing ReadCount, it fills all 16 slots with empty
        /// entries, so no slot is null afterwards.
        /// </summary>
        static unsafe void BeforeWrite(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ReadCount = 0;
            for (int i = 0; i < 16; ++i)
                Limits[i] = new LimTarifValue();
        }

        /// <summary>
        /// Reads the list once in a read (ReadCount 0) and gives the parameter its entry: entry 0
        /// is the over-limit price, the limit parameters follow.
        /// </summary>
        static unsafe void ReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Only the first parameter of a pass reaches the device; the rest find ReadCount above
            // 0 and reuse Limits.
            if (ReadCount == 0)
                ReadLimits(Session, sender.paramIndex0);
            ApplyReadValue(configRequest);
        }

        /// <summary>
        /// Takes the LENTR entries of the last group read that do not hold "ERR" into Limits, then
        /// gives the parameter its entry.
        /// </summary>
        static unsafe void SetReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            string[] strArr;
            if (dll.groupValues.TryGetValue("LENTR", out strArr))
            {
                // Stops at 16 entries so Limits cannot overrun. ERR entries take no slot, so each
                // later entry moves down one slot for every ERR before it.
                for (int i = 0; i < strArr.Length && ReadCount < 16; i++)
                {
                    if (!strArr[i].Contains("ERR"))
                        Limits[ReadCount++] = new LimTarifValue(strArr[i]);
                }
            }
            ApplyReadValue(configRequest);
        }

        /// <summary>
        /// The three values of limit parameter n: its entry n + 1's use, limit and price.
        /// </summary>
        static unsafe void ApplyReadValue(ConfigRequest configRequest)
        {
            LimTarifValue limit = Limits[configRequest.ParameterID + 1];
            // A null slot means this pass has not read the entry, and the parameter's values are
            // left as they were.
            if (limit == null)
                return;
            // The use flag becomes 1 or 0. The price is written in invariant culture so its
            // decimal point is always '.', which matches the double.Parse in WriteValue.
            ParamValue.SetNumber(configRequest.GetValue(0), limit.Used ? 1 : 0);
            ParamValue.SetNumber(configRequest.GetValue(1), limit.Lim);
            ParamValue.SetText(configRequest.GetValue(2), limit.Price.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Direct-read path for the over-limit price. The list is fetched only if no parameter of
        /// this pass has fetched it yet.
        /// </summary>
        static unsafe void ReadValueOver(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            if (ReadCount == 0)
                ReadLimits(Session, sender.paramIndex0);
            ApplyReadValueOver(configRequest.ConfigID, configRequest.GroupID, configRequest.ParameterID, configRequest.ValueList, pProcessCallBack);
        }

        static unsafe void ApplyReadValueOver(int ConfigID, int GroupID, int ParameterID, Dictionary<string, IntPtr> cValueList, void* pProcessCallBack)
        {
            // Nothing is written while slot 0 is null, for example when no entry has been stored
            // in this pass.
            if (Limits[0] != null)
                ParamValue.SetText(ConfigSection.GetValueFomDict(cValueList, ConfigID, GroupID, ParameterID, 0), Limits[0].Price.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Writes entry n of the list: LENTR(list,n,limit,price in hundredths), list 1 for the
        /// first tariff list and 0 for the second, as the reads name them.
        /// </summary>
        static unsafe void WriteLimit(ConfigParametr sender, VALUE* value, int n, int lim, double price)
        {
            // For example, list 1, entry 3, limit 500 and price 2.5 give LENTR(1,3,500,250).
            // Math.Round rounds exact halves to even.
            ParamValue.Write(value, string.Format("LENTR({0},{1},{2},{3})", sender.paramIndex0 == 0 ? 1 : 0, n, lim, (int)Math.Round(price * 100)));
        }

        /// <summary>
        /// Writes limit parameter n as device entry n + 2, since entry 1 is the over-limit price.
        /// For example, ParameterID 0 with the flag set, limit 300 and price "1.50" on list 1 sends
        /// LENTR(1,2,300,150).
        /// </summary>
        static unsafe void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* used = configRequest.GetValue(0);
            // A cleared use flag writes limit 0. Without a flag value, the limit is sent as
            // entered.
            int lim = (used == null || ParamValue.GetNumber(used) != 0) ? (int)ParamValue.GetNumber(configRequest.GetValue(1)) : 0;
            // The command is stored in value 1. The price text must parse in invariant culture or
            // double.Parse throws before anything is written.
            WriteLimit(sender, configRequest.GetValue(1), configRequest.ParameterID + 2, lim, double.Parse(ParamValue.GetText(configRequest.GetValue(2)), System.Globalization.CultureInfo.InvariantCulture));
            // Value 1 carries the command, while values 0 and 2 are given State 1 directly.
            if (used != null)
                used->State = 1;
            configRequest.GetValue(2)->State = 1;
        }

        /// <summary>
        /// Writes the over-limit price as device entry 1 with limit 0. The command replaces the
        /// value the price text was read from.
        /// </summary>
        static unsafe void WriteValueOver(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* value = configRequest.GetValue(0);
            WriteLimit(sender, value, 1, 0, double.Parse(ParamValue.GetText(value), System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Fills Limits from the device. In group mode it fetches the whole list when ReadCount is
        /// 0 and stores entries in order; on an ERR entry it stores an empty slot, requests the
        /// remaining entries and recurses to parse them, and each ERR uses up one slot, so
        /// recursion ends by 16. Otherwise it issues a plain read and fills 16 slots from the
        /// returned values, padding with empty entries.
        /// </summary>
        static void ReadLimits(SESSION Session, int tarifNumb)
        {
            if (dll.IsGroupRead)
            {
                string[] strArr = null;
                if (ReadCount == 0)
                {
                    string command;
                    if (tarifNumb == 0)
                        command = "LENTR(1)";
                    else
                        command = "LENTR()";
                    dll.ReadGroup(Session, command);
                }
                if (dll.groupValues.TryGetValue("LENTR", out strArr))
                {
                    for (int i = 0; i < strArr.Length; i++)
                    {
                        if (strArr[i].Contains("ERR"))
                        {
                            string kindNumb;
                            if (tarifNumb == 0)
                                kindNumb = "1";
                            else
                                kindNumb = "0";
                            // The failed entry is stored empty and skipped, then the entries after
                            // it are requested, 16 - ReadCount of them starting at ReadCount + 1.
                            if (ReadCount >= 16)
                                return;
                            Limits[ReadCount++] = new LimTarifValue();
                            // For example, on list 1 with ERR as the fifth entry: slots 0 to 3 are
                            // filled, slot 4 is stored empty, ReadCount becomes 5, and
                            // LENTR(1,6,11) asks for entries 6 to 16.
                            dll.ReadGroup(Session, string.Format("LENTR({0},{1},{2})", kindNumb, ReadCount + 1, 16 - ReadCount));
                            // The recursive call sees ReadCount above 0, so it parses the new
                            // group result instead of starting the list over.
                            ReadLimits(Session, tarifNumb);
                            return;
                        }
                        // Extra entries beyond 16 are ignored so Limits cannot overrun.
                        if (ReadCount < 16)
                            Limits[ReadCount++] = new LimTarifValue(strArr[i]);
                    }
                }
            }
            else
            {
                string command;
                if (tarifNumb == 0)
                    command = "LENTR(1)";
                else
                    command = "LENTR()";
                dll.Read(command);
                // Always fills 16 slots counting from ReadCount, which both callers guarantee is
                // 0. ReadCount therefore ends at 16, and GetToReadParam asks for nothing more in
                // this pass.
                for (int i = 0; i < 16; i++)
                {
                    if (i < dll.valuesArr.Count)
                        Limits[ReadCount++] = new LimTarifValue(dll.valuesArr[i]);
                    else
                        Limits[ReadCount++] = new LimTarifValue();
                }
            }
        }

    }

}
