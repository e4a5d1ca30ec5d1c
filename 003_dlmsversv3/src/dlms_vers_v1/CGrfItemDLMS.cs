/*
 * Models and writes the meter's activity calendar for the tariff pages. WeekLabel,
 * WeekSheduleValue, SesonDlmsValue and SesonValue hold names, weeks and seasons taken from
 * calendar entries or from the editor's text, and ApplyWeekToSeson joins seasons to weeks by name.
 * Calendar reads a whole calendar attribute and builds season, week and day entries. It changes a
 * table by reading all of it, replacing one entry and writing the full array back. CSesParameter
 * reads a season together with the days of the week it names; on a write it stores week p and then
 * season p, both named by the number p + 1.
 */
using Zaltetra;
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using static Zaltetra.Tools;
using Zaltetra.Config;
using System.Windows.Forms;

namespace dlms_vers_v1
{
    class WeekLabel
    {
        /// <summary>
        /// Raw name bytes as the meter holds them; trailing NUL and space bytes are kept here and
        /// trimmed only by ToString.
        /// </summary>
        public List<byte> Label;
        public WeekLabel()
        {
            this.Label = new List<byte>();
        }

        public override string ToString()
        {
            if (this.Label.Count == 0)
                return "";

            string ss = System.Text.Encoding.ASCII.GetString(this.Label.ToArray());
            // Example: the bytes of "1" followed by two NULs give "1".
            return ss.TrimEnd(new char[] { Convert.ToChar(0), ' ' });
        }

        private void SetWeekLabel(byte[] b)
        {
            this.Label.Clear();
            this.Label.AddRange(b);
        }

        public unsafe void SetWeekLabel(byte* buffer, int len)
        {
            this.Label.Clear();

            for (int i = 0; i < len; i++)
            {
                this.Label.Add(buffer[i]);
            }
        }

        public unsafe void SetFromWchar(char* value)
        {
            string str = Zaltetra.Tools.ToString(value);
            // Encoding.ASCII turns any character outside ASCII into '?', so such a name does not
            // come back unchanged.
            this.SetWeekLabel(Encoding.ASCII.GetBytes(str));
        }

        public void SetFromString(string value)
        {
            this.SetWeekLabel(Encoding.ASCII.GetBytes(value));
        }

        /// <summary>
        /// The caller's buffer must hold at least Label.Count bytes; the length is written first,
        /// and no terminator is added.
        /// </summary>
        public unsafe void GetWeekLabel(byte* buffer, int* len)
        {
            *len = this.Label.Count;
            for (int i = 0; i < this.Label.Count; i++)
            {
                buffer[i] = this.Label[i];
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(WeekLabel other)
        {
            if (this.Label.Count != other.Label.Count)
                return false;
            // Two empty labels are never equal, so in ApplyWeekToSeson a season with no week name
            // cannot match an unnamed week.
            if (this.Label.Count == 0)
                return false;

            for (int i = 0; i < this.Label.Count; i++)
            {
                if (Label[i] != other.Label[i])
                    return false;
            }
            return true;
        }
    }

    partial class WeekSheduleValue
    {
        public WeekLabel WeekName;
        /// <summary>
        /// Seven day-profile ids; 0 means no profile, which IsNotSetGrf reports.
        /// </summary>
        public List<Int32> DailyShedules;

        public unsafe WeekSheduleValue(DLMSClasses* dlms_un, int index, [MarshalAs(UnmanagedType.U1)]bool isPassive)
        {
            this.InitArrays();
            if (isPassive)
                this.SetPassive(dlms_un, index);
            else
                this.SetActive(dlms_un, index);
        }

        public WeekSheduleValue()
        {
            this.InitArrays();
        }

        public void InitArrays()
        {
            this.WeekName = new WeekLabel();
            this.DailyShedules = new List<Int32>();
            uint i = 7;
            do
            {
                DailyShedules.Add(0);
                i--;
            } while (i > 0);
        }

        /// <summary>
        /// Entry index of a week profile table (class 20, attribute 4 active or 8 passive): its
        /// name and the day profiles of Monday to Sunday; no entry leaves the week empty.
        /// </summary>
        public unsafe void SetActive(DLMSClasses* dlms_un, int index)
        {
            // SetPassive calls this too; whether the active or the passive table is used depends
            // on which attribute the caller read into dlms_un.
            dlms_vers.VARVALUE_CS table = new dlms_vers.VARVALUE_CS(dlms_un->VarValue);
            // An absent table, or an index past its end, leaves the name empty and the days 0, so
            // IsNull reports true.
            if (table.Items == null || index >= table.Items.Length)
                return;
            this.WeekName.SetFromString(System.Text.Encoding.ASCII.GetString(table.Items[index].Items[0].Bytes));
            for (int i = 0; i < 7; i++)
                this.DailyShedules[i] = (int)table.Items[index].Items[i + 1].IntValue;
        }

        public unsafe void SetPassive(DLMSClasses* dlms_un, int index)
        {
            this.SetActive(dlms_un, index);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsNull()
        {
            return (this.WeekName.Label.Count == 0);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsNotSetGrf()
        {
            for (int i = 0; i < 7; i++)
            {
                if (DailyShedules[i] == 0)
                    return true;
            }
            return false;
        }

    }

    partial class SesonDlmsValue
    {
        public WeekLabel WeekName;
        public Int32 Month;
        public Int32 Day;
        public bool IsNull;
        /// <summary>
        /// IsNull stays true until SetActive finds an entry, and WeekIndex stays -1 until
        /// ApplyWeekToSeson finds a week of the same name.
        /// </summary>
        public Int32 WeekIndex;


        public unsafe SesonDlmsValue(DLMSClasses* dlms_un, int index, [MarshalAs(UnmanagedType.U1)]bool isPassive)
        {
            this.Init();
            if (isPassive)
                this.SetPassive(dlms_un, index);
            else
                this.SetActive(dlms_un, index);
        }

        public SesonDlmsValue()
        {
            this.Init();
        }

        /// <summary>
        /// Entry index of a season profile (class 20, attribute 3 active or 7 passive): the day
        /// and month it starts and the name of its week; no entry leaves the season empty.
        /// </summary>
        public unsafe void SetActive(DLMSClasses* dlms_un, int index)
        {
            dlms_vers.VARVALUE_CS table = new dlms_vers.VARVALUE_CS(dlms_un->VarValue);
            if (table.Items == null || index >= table.Items.Length)
                return;
            // The start is a date-time octet string whose bytes 2 and 3 are the month and the day,
            // the layout Calendar.Season writes.
            byte[] start = table.Items[index].Items[1].Bytes;
            this.Month = start[2];
            this.Day = start[3];
            this.WeekName.SetFromString(System.Text.Encoding.ASCII.GetString(table.Items[index].Items[2].Bytes));
            this.IsNull = false;
        }

        public unsafe void SetPassive(DLMSClasses* dlms_un, int index)
        {
            this.SetActive(dlms_un, index);
        }

        public void ApplyNull()
        {
            // Puts an unmatched or empty season on 1 January, a date that SesonValue.isnull also
            // treats as empty.
            this.Day = 1;
            this.Month = 1;
            this.IsNull = true;
        }

        public void Init()
        {
            this.IsNull = true;
            this.WeekIndex = -1;
            this.Month = 0;
            this.Day = 0;
            this.WeekName = new WeekLabel();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsEqualDate(SesonDlmsValue val)
        {
            // Empty seasons never share a date, not even with each other.
            if (this.IsNull)
                return false;
            if (val.IsNull)
                return false;
            if (this.Day == val.Day && this.Month == val.Month)
                return true;
            return false;
        }
    }

    class SesonValue
    {
        public int dd, mm;
        public int[] gr;

        public SesonValue(String str)
        {
            // gr holds seven day-profile ids; the text form lists the seventh right after the
            // date.
            this.gr = new int[7];
            if (str == "")
            {
                this.dd = 1; this.mm = 1;
                for (int i = 0; i < 7; i++)
                {
                    this.gr[i] = 0;
                }
                return;
            }
            char[] chs = new char[4];
            chs[0] = ':';
            chs[1] = '-';
            chs[2] = '.';
            chs[3] = ',';
            // Fields are the day, the month, then the seventh id, then ids 1 to 6. Example:
            // "01.03.5,1,2,3,4,5,6" gives 1 March, gr[6] = 5 and gr[0] to gr[5] = 1 to 6. Fewer
            // than nine fields make the index throw.
            String[] s = str.Split(chs);
            this.dd = int.Parse(s[0]);
            this.mm = int.Parse(s[1]);
            int temp = 0;
            do
            {
                this.gr[temp] = int.Parse(s[temp + 3]);
                temp++;
            } while (temp < 6);

            this.gr[6] = int.Parse(s[2]);
        }

        public SesonValue()
        {
            this.gr = new int[7];

            for (int i = 0; i < 7; i++)
            {
                this.gr[i] = 0;
            }
        }

        public void SetNull()
        {
            this.dd = 0;
            this.mm = 0;
            for (int i = 0; i < 7; i++)
                this.gr[i] = 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool isnull()
        {
            // A season is empty when it starts on 1 January or on 0/0 and its first six ids are 0;
            // gr[6] is not checked, so 1 January with only the seventh id set still counts as
            // empty.
            if ((dd == 1 && mm == 1) || (dd == 0 && mm == 0))
            {
                for (int i = 0; i < 6; i++)
                {
                    if (this.gr[i] > 0)
                        return false;
                }
                return true;
            }

            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool isError()
        {
            // An empty season, or any day without a profile, is an error.
            if (this.isnull())
                return true;

            for (int i = 0; i < 7; i++)
            {
                if (this.gr[i] == 0)
                    return true;
            }

            return false;
        }
    }

    /// <summary>
    /// The activity calendar (class 20) behind the tariff pages: season profiles (attribute 3
    /// active, 7 passive), week profiles (4, 8) and day profiles (5, 9); a day's switch runs the
    /// tariff script table with the tariff as selector. Only the passive tables are written.
    /// </summary>
    static class Calendar
    {
        public const string Obis = "0.0.13.0.0.255";
        public const string TariffScript = "0.0.10.0.100.255";

        public static dlms_vers.VARVALUE_CS[] Read(SESSION Session, byte attr)
        {
            // A missing table is read as an empty array, so callers can index and loop without a
            // null test.
            return dlms_vers_v3.CfgValue.Read(Session, Obis, 20, attr).Items ?? new dlms_vers.VARVALUE_CS[0];
        }

        /// <summary>
        /// Replaces entry index of the table (appends it when the table is shorter); a null entry
        /// removes it.
        /// </summary>
        public static void WriteEntry(SESSION Session, byte attr, int index, Func<List<IntPtr>, VarValue> entry)
        {
            // Every entry, old or new, is built in memory tracked by this list, which Write
            // receives along with the array.
            List<IntPtr> memory = new List<IntPtr>();
            List<VarValue> items = new List<VarValue>();
            // Existing entries are copied so that the whole table can be sent back; the attribute
            // is always written as a complete array.
            foreach (dlms_vers.VARVALUE_CS item in Read(Session, attr))
                items.Add(dlms_vers_v3.CfgValue.Copy(item, memory));
            // Removal comes first, so the new entry lands in the freed slot. Example with 3
            // entries: index 1 replaces entry 1, and index 5 appends at position 3. A null entry
            // at index 1 removes entry 1, and entries 2 and later move down one place.
            if (index < items.Count)
                items.RemoveAt(index);
            if (entry != null)
                items.Insert(Math.Min(index, items.Count), entry(memory));
            dlms_vers_v3.CfgValue.Write(Session, Obis, 20, attr, dlms_vers_v3.CfgValue.Items(dlms_vers.DLMS_TYPE.Array, items.ToArray(), memory), memory);
        }

        /// <summary>
        /// The name of season or week index: its number in ASCII.
        /// </summary>
        public static byte[] Name(int index)
        {
            // Index 0 gives the single byte of "1", and index 11 the bytes of "12".
            return System.Text.Encoding.ASCII.GetBytes((index + 1).ToString());
        }

        /// <summary>
        /// A season starting on the day and month, of every year, with the week of the name.
        /// </summary>
        public static VarValue Season(int index, DateTime start, byte[] week, List<IntPtr> memory)
        {
            // Bytes 2 and 3 carry the month and the day, the bytes that SesonDlmsValue.SetActive
            // and CSesParameter.ReadValue read back; the other bytes are fixed.
            byte[] time = { 0xFF, 0xFF, (byte)start.Month, (byte)start.Day, 0xFF, 0, 0, 0, 0xFF, 0x80, 0x00, 0xFF };
            return dlms_vers_v3.CfgValue.Items(dlms_vers.DLMS_TYPE.Structure, new VarValue[] { dlms_vers_v3.CfgValue.Bytes(dlms_vers.DLMS_TYPE.OctetString, Name(index), memory), dlms_vers_v3.CfgValue.Bytes(dlms_vers.DLMS_TYPE.OctetString, time, memory), dlms_vers_v3.CfgValue.Bytes(dlms_vers.DLMS_TYPE.OctetString, week, memory) }, memory);
        }

        public static VarValue Week(byte[] name, int[] days, List<IntPtr> memory)
        {
            // Item 0 is the name and items 1 to 7 are the day ids; days must hold at least seven
            // values.
            VarValue[] items = new VarValue[8];
            items[0] = dlms_vers_v3.CfgValue.Bytes(dlms_vers.DLMS_TYPE.OctetString, name, memory);
            for (int i = 0; i < 7; i++)
                items[i + 1] = dlms_vers_v3.CfgValue.Num(dlms_vers.DLMS_TYPE.Unsigned, days[i]);
            return dlms_vers_v3.CfgValue.Items(dlms_vers.DLMS_TYPE.Structure, items, memory);
        }

        /// <summary>
        /// A day profile of the switches that have a tariff, in order of time.
        /// </summary>
        public static VarValue Day(int dayId, List<GRAF> switches, List<IntPtr> memory)
        {
            List<VarValue> items = new List<VarValue>();
            // Sorts the caller's list in place by minutes since midnight, so 18:00 (1080) comes
            // after 7:00 (420).
            switches.Sort((a, b) => (a.hh * 60 + a.mm).CompareTo(b.hh * 60 + b.mm));
            foreach (GRAF g in switches)
            {
                // Switches with tariff 0 produce no action. Example: 18:00 tariff 2, 7:00 tariff 1
                // and 12:00 tariff 0 give two actions, 7:00 then 18:00.
                if (g.tt == 0)
                    continue;
                // Each action holds the start time as hour, minute and two zero bytes, the script
                // table as the bytes of TariffScript, and the tariff as the selector.
                items.Add(dlms_vers_v3.CfgValue.Items(dlms_vers.DLMS_TYPE.Structure, new VarValue[] {
                    dlms_vers_v3.CfgValue.Bytes(dlms_vers.DLMS_TYPE.OctetString, new byte[] { (byte)g.hh, (byte)g.mm, 0, 0 }, memory),
                    dlms_vers_v3.CfgValue.Bytes(dlms_vers.DLMS_TYPE.OctetString, new byte[] { 0, 0, 10, 0, 100, 255 }, memory),
                    dlms_vers_v3.CfgValue.Num(dlms_vers.DLMS_TYPE.LongUnsigned, g.tt) }, memory));
            }
            // The entry pairs the day id with its array of actions; if no switch has a tariff, an
            // empty array is written.
            return dlms_vers_v3.CfgValue.Items(dlms_vers.DLMS_TYPE.Structure, new VarValue[] { dlms_vers_v3.CfgValue.Num(dlms_vers.DLMS_TYPE.Unsigned, dayId), dlms_vers_v3.CfgValue.Items(dlms_vers.DLMS_TYPE.Array, items.ToArray(), memory) }, memory);
        }

        /// <summary>
        /// The switches of day profile entry index (none when there is no such entry).
        /// </summary>
        public static List<GRAF> Switches(dlms_vers.VARVALUE_CS[] days, int index)
        {
            List<GRAF> list = new List<GRAF>();
            // Item 1 of a day entry is its action array; an action's item 0 gives hour and minute
            // in its first two bytes, and item 2 gives the tariff.
            if (index < days.Length)
                foreach (dlms_vers.VARVALUE_CS action in days[index].Items[1].Items)
                    list.Add(new GRAF(action.Items[0].Bytes[0], action.Items[0].Bytes[1], (int)action.Items[2].IntValue));
            return list;
        }

        /// <summary>
        /// Fills the 16 time and tariff pairs from value first on; unused pairs are 0:00 with no
        /// tariff.
        /// </summary>
        public static unsafe void ShowSwitches(List<GRAF> switches, ConfigRequest configRequest, int parameterID, int first)
        {
            for (int i = 0; i < 16; i++)
            {
                // Switches beyond the sixteenth are not shown.
                GRAF g = i < switches.Count ? switches[i] : new GRAF(0, 0, 0);
                // The date part is a fixed 1 January 2000; only hour and minute carry the switch
                // time.
                dlms_vers_v3.CfgValue.SetDate(configRequest.GetValue(parameterID, first + 2 * i), new DateTime(2000, 1, 1, g.hh, g.mm, 0));
                dlms_vers_v3.CfgValue.SetLong(configRequest.GetValue(parameterID, first + 2 * i + 1), g.tt);
            }
        }

        /// <summary>
        /// The pairs from value first on that the host gives, the pair without its time read as
        /// 0:00.
        /// </summary>
        public static unsafe List<GRAF> TakeSwitches(ConfigRequest configRequest, int first)
        {
            List<GRAF> list = new List<GRAF>();
            for (int i = 0; i < 16; i++)
            {
                GRAF g = new GRAF(0, 0, 0);
                g.GetFromValue(configRequest.GetValue(first + 2 * i + 1), configRequest.GetValue(first + 2 * i));
                // Empty pairs are skipped, so the list keeps the host's order and can be shorter
                // than 16; Calendar.Day sorts it later.
                if (!g.isnull())
                    list.Add(g);
            }
            return list;
        }
    }

    partial class CSesParameter
    {
        public static int firstIndex = 1;
        /// <summary>
        /// count equals the twelve season parameters that CSesonsItem builds.
        /// </summary>
        public static int count = 12;

        /// <summary>
        /// Season p with the days of its week (values: in use, start, Monday to Sunday).
        /// </summary>
        static unsafe void ReadValue(SESSION Session, ConfigRequest configRequest, byte seasonAttr, byte weekAttr)
        {
            dlms_vers.VARVALUE_CS[] seasons = Calendar.Read(Session, seasonAttr), weeks = Calendar.Read(Session, weekAttr);
            int p = configRequest.ParameterID;
            // A season past the end of the table is shown as not in use, and its other values are
            // left as the host had them.
            if (p >= seasons.Length)
            {
                dlms_vers_v3.CfgValue.SetLong(configRequest.GetValue(0), 0);
                return;
            }
            byte[] start = seasons[p].Items[1].Bytes;
            dlms_vers_v3.CfgValue.SetLong(configRequest.GetValue(0), 1);
            // The year 2000 only carries day and month; being a leap year, it also allows 29
            // February.
            dlms_vers_v3.CfgValue.SetDate(configRequest.GetValue(1), new DateTime(2000, start[2], start[3]));
            // Weeks are matched to the season by their name bytes. With no match, the seven days
            // are left unset; if several weeks match, the last one wins.
            foreach (dlms_vers.VARVALUE_CS week in weeks)
                if (System.Linq.Enumerable.SequenceEqual(week.Items[0].Bytes, seasons[p].Items[2].Bytes))
                    for (int i = 0; i < 7; i++)
                        dlms_vers_v3.CfgValue.SetLong(configRequest.GetValue(i + 2), week.Items[i + 1].IntValue);
        }

        public static unsafe void ReadActivValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ReadValue(Session, configRequest, 3, 4);
        }

        public static unsafe void ReadPasivValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ReadValue(Session, configRequest, 7, 8);
        }

        /// <summary>
        /// A season in use needs a day profile for each day of its week.
        /// </summary>
        public static unsafe void BeforeWrite(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* use = configRequest.GetValue(0);
            // A missing flag or 0 skips the checks, so a season being removed needs no days.
            if (use == null || dlms_vers_v3.CfgValue.GetLong(use) == 0)
                return;
            for (int i = 0; i < 7; i++)
            {
                VALUE* day = configRequest.GetValue(i + 2);
                if (day == null || dlms_vers_v3.CfgValue.GetLong(day) == 0)
                    throw new Exception(String.Format("Сезон {0}: не задано суточное расписание", configRequest.ParameterID + 1));
            }
        }

        /// <summary>
        /// Season p and its week p into the passive calendar; a season not in use is removed.
        /// </summary>
        public static unsafe void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            int p = configRequest.ParameterID;
            // A season not in use loses only its season entry; week p stays in the week table.
            if (dlms_vers_v3.CfgValue.GetLong(configRequest.GetValue(0)) == 0)
            {
                Calendar.WriteEntry(Session, 7, p, null);
                return;
            }
            int[] days = new int[7];
            for (int i = 0; i < 7; i++)
                days[i] = (int)dlms_vers_v3.CfgValue.GetLong(configRequest.GetValue(i + 2));
            // The week goes in before the season, so the week the season names is already in
            // attribute 8 when the season is written; for p = 0 both are named "1".
            Calendar.WriteEntry(Session, 8, p, m => Calendar.Week(Calendar.Name(p), days, m));
            DateTime start = dlms_vers_v3.CfgValue.GetDate(configRequest.GetValue(1));
            Calendar.WriteEntry(Session, 7, p, m => Calendar.Season(p, start, Calendar.Name(p), m));
        }

        /// <summary>
        /// The older meters hold the same tables.
        /// </summary>
        public static unsafe void WriteValue_DLMSv1(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            WriteValue(sender, Session, configRequest, pProcessCallBack);
        }



        public static void ApplyWeekToSeson(List<SesonDlmsValue> sesonsList, List<WeekSheduleValue> weeksList)
        {
            // Empty seasons are skipped. A season's WeekIndex becomes the position of the first
            // week whose name matches; a season with no matching week is made empty and moved to 1
            // January.
            for (int i = 0; i < sesonsList.Count; i++)
            {
                if (!sesonsList[i].IsNull)
                {
                    for (int j = 0; j < weeksList.Count; j++)
                    {

                        if (sesonsList[i].WeekName.Equals(weeksList[j].WeekName))
                        {
                            sesonsList[i].WeekIndex = j;
                            break;
                        }
                    }

                    if (sesonsList[i].WeekIndex < 0)
                    {
                        sesonsList[i].IsNull = true;
                        sesonsList[i].ApplyNull();
                    }
                }
            }
        }
    }
}
