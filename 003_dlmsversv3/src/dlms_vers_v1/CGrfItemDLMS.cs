using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using Zaltetra.Tools;
using Zaltetra.Config;
using System.Windows.Forms;

namespace dlms_vers_v1
{
    /// <summary>
    /// Raw ASCII bytes of a week profile name.
    /// </summary>
    class WeekLabel
    {
        public List<byte> Label;
        public WeekLabel()
        {
            this.Label = new List<byte>();
        }

        /// <summary>
        /// Trailing NUL characters and spaces are removed for display.
        /// </summary>
        public override string ToString()
        {
            if (this.Label.Count == 0)
                return "";

            string ss = System.Text.Encoding.ASCII.GetString(this.Label.ToArray());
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
            this.SetWeekLabel(Encoding.ASCII.GetBytes(str));
        }

        public void SetFromString(string value)
        {
            this.SetWeekLabel(Encoding.ASCII.GetBytes(value));
        }

        /// <summary>
        /// The caller's buffer must hold at least Label.Count bytes. Nothing here checks its size.
        /// </summary>
        public unsafe void GetWeekLabel(byte* buffer, int* len)
        {
            *len = this.Label.Count;
            for (int i = 0; i < this.Label.Count; i++)
            {
                buffer[i] = this.Label[i];
            }
        }

        /// <summary>
        /// Two empty labels never count as equal, so an unnamed season cannot match an unnamed
        /// week.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(WeekLabel other)
        {
            if (this.Label.Count != other.Label.Count)
                return false;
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

        /// <summary>
        /// Always starts with seven day-schedule slots set to 0.
        /// </summary>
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
        /// A week with no name counts as empty, whatever its day schedules hold.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsNull()
        {
            return (this.WeekName.Label.Count == 0);
        }

        /// <summary>
        /// True if any of the seven days has no daily schedule (index 0).
        /// </summary>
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
        /// Marks the season empty and resets its date to 1 January.
        /// </summary>
        public void ApplyNull()
        {
            this.Day = 1;
            this.Month = 1;
            this.IsNull = true;
        }

        /// <summary>
        /// WeekIndex -1 means no week has been matched yet.
        /// </summary>
        public void Init()
        {
            this.IsNull = true;
            this.WeekIndex = -1;
            this.Month = 0;
            this.Day = 0;
            this.WeekName = new WeekLabel();
        }

        /// <summary>
        /// Empty seasons never match by date, so they cannot count as duplicates.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsEqualDate(SesonDlmsValue val)
        {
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

        /// <summary>
        /// An empty string gives 1 January with all schedules 0. In the text, s[2] holds the
        /// seventh schedule (gr[6]) and s[3] to s[8] hold gr[0] to gr[5]. Fewer than nine parts
        /// throws.
        /// </summary>
        public SesonValue(String str)
        {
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

        /// <summary>
        /// Both 1.1 and 0.0 count as empty dates. Only gr[0] to gr[5] are checked, so gr[6] does
        /// not affect the result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool isnull()
        {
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

        /// <summary>
        /// An empty season, or any day with schedule 0, counts as an error.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool isError()
        {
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

    partial class CSesParameter
    {
        public static int firstIndex = 1;
        public static int count = 12;



        /// <summary>
        /// Links each non-empty season to the first week with the same name. A season with no match
        /// is turned into an empty season.
        /// </summary>
        public static void ApplyWeekToSeson(List<SesonDlmsValue> sesonsList, List<WeekSheduleValue> weeksList)
        {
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
