/*
 * Holds the tariff switch type GRAF and the day-profile and season pages of the tariff editor.
 * GRAF is one switch (an hour, a minute and a tariff) with tests for an empty switch and for a
 * time left without a tariff. CGrfParameter checks lists of switches and connects the day-profile
 * parameters to Calendar for reading and writing. CGrfItem builds 32 day-profile parameters of 16
 * time and tariff pairs, and CSesonsItem builds 12 season parameters whose handlers live in
 * CSesParameter. In both, the tarification number chooses between the read-only active calendar
 * and the writable passive one.
 */
using Zaltetra;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using static Zaltetra.Tools;
using Zaltetra.Config;
using System.Windows.Forms;

namespace dlms_vers_v1
{
    partial class GRAF
    {
        /// <summary>
        /// hh and mm are the switch time and tt the tariff; a tt of 0 means no tariff, which the
        /// checks and Calendar.Day rely on.
        /// </summary>
        public int tt, hh, mm;

        public GRAF(int hh, int mm, int tt)
        {
            this.hh = hh; this.mm = mm; this.tt = tt;
        }

        public GRAF(string data)
        {
            if (data == "")
            {
                this.hh = 0;
                this.mm = 0;
                this.tt = 0;
                return;
            }
            // Fields are taken by position after splitting on any of the four separators, so
            // "7:30,2" and "7.30.2" both give 7, 30 and tariff 2. Fewer than three fields make the
            // index throw, and a field that is not a number makes int.Parse throw.
            string[] s = data.Split(new char[] { ':', '-', '.', ',' });
            this.hh = int.Parse(s[0]);
            this.mm = int.Parse(s[1]);
            this.tt = int.Parse(s[2]);
        }

        public GRAF() {
        }

        /// <summary>
        /// The hour and minute of the time value and the tariff of the other; a value the host
        /// does not give counts as 0.
        /// </summary>
        public unsafe void GetFromValue(VALUE* tariff, VALUE* time)
        {
            // DateTime.MinValue has hour and minute 0, so a missing time becomes 0:00.
            DateTime t = time == null ? DateTime.MinValue : dlms_vers_v3.CfgValue.GetDate(time);
            this.hh = t.Hour;
            this.mm = t.Minute;
            this.tt = tariff == null ? 0 : (int)dlms_vers_v3.CfgValue.GetLong(tariff);
        }

        public string GetWriteValue()
        {
            return String.Format("({0}:{1},{2})",hh, mm, tt);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool isnull()
        {
            // Only 0:00 with no tariff is empty; 0:00 with a tariff is a real switch at midnight.
            return (hh == 0 && mm == 0 && tt == 0);
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public bool isError()
        {
            // Example: 8:00 with tariff 0 is an error, while 0:00 with tariff 0 is empty and not
            // an error.
            return ((hh != 0 || mm != 0) && tt == 0);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(GRAF x, GRAF y)
        {
            // Compares the three fields; both operands must be non-null, since their fields are
            // read without a null test.
            return ((x.hh == y.hh) && (x.mm == y.mm) && (x.tt == y.tt));
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(GRAF x, GRAF y)
        {
            return !(x == y);
        }
    }


    partial class CGrfParameter
    {
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsAllGrfNull(int ConfigID, int GroupID, Dictionary<String, IntPtr> cValueList)
        {
            // 32 is the number of day-profile parameters CGrfItem creates; the first profile
            // holding any switch ends the loop with false.
            for (int i = 0; i < 32; i++)
            {
                if (!IsTarifAllNull(ConfigID, GroupID, i, cValueList))
                    return false;

            }

            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsAllNull(List<GRAF> grfsList)
        {
            // An empty list counts as all null.
            for (int i = 0; i < grfsList.Count; i++)
            {
                if (!grfsList[i].isnull())
                    return false;

            }
            return true;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsErrorInGrf(List<GRAF> grfList)
        {
            GRAF tmp1, tmp2;
            // Each non-empty switch is compared with every later one; a conflict needs both to be
            // non-empty, with the same hour and minute but different tariffs. Example: 8:00 tariff
            // 1 with 8:00 tariff 2 gives true, while 8:00 tariff 1 twice gives false.
            for (int i = 0; i < grfList.Count - 1; i++)
            {
                tmp1 = grfList[i];
                if (tmp1.isnull())
                    continue;
                for (int j = i + 1; j < grfList.Count; j++)
                {
                    tmp2 = grfList[j];

                    if ((!tmp2.isnull()) && (tmp1.hh == tmp2.hh) && (tmp1.mm == tmp2.mm) && (tmp1.tt != tmp2.tt))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe static bool IsTarifAllNull(int ConfigID, int GroupID, int GrfID, Dictionary<String, IntPtr> cValueList)
        {
            GRAF tmpGRF = new GRAF();
            // A profile's 32 values are 16 pairs: even index i is the time and i + 1 the tariff,
            // matching the editor order in CGrfItem.
            for (int i = 0; i < 32; i += 2)
            {
                VALUE* pValue = ConfigSection.GetValueFomDict(cValueList, ConfigID, GroupID, GrfID, i);

                // A missing time value makes the profile count as not null, while a missing tariff
                // counts as 0 through GetFromValue.
                if (pValue == null)
                    return false;

                VALUE* pValueNext = ConfigSection.GetValueFomDict(cValueList, ConfigID, GroupID, GrfID, i + 1);

                tmpGRF.GetFromValue(pValueNext, pValue);

                if (!tmpGRF.isnull())
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Day profile p: its 16 switches.
        /// </summary>
        public static unsafe void ReadActivValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Attribute 5 holds the active day profiles; ParameterID chooses both the profile
            // entry and the request parameter to fill, starting from value 0.
            Calendar.ShowSwitches(Calendar.Switches(Calendar.Read(Session, 5), configRequest.ParameterID), configRequest, configRequest.ParameterID, 0);
        }

        public static unsafe void ReadPasivValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Same as the active read, but from attribute 9, the passive day profiles.
            Calendar.ShowSwitches(Calendar.Switches(Calendar.Read(Session, 9), configRequest.ParameterID), configRequest, configRequest.ParameterID, 0);
        }

        /// <summary>
        /// A switch with a time and no tariff, or two tariffs at one time, stop the write.
        /// </summary>
        public static unsafe void BeforeWrite(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CheckSwitches(Calendar.TakeSwitches(configRequest, 0), configRequest.ParameterID);
        }

        public static void CheckSwitches(List<GRAF> switches, int parameterID)
        {
            // The message numbers profiles from 1, so ParameterID 0 is reported as profile 1.
            if (switches.Exists(g => g.isError()) || IsErrorInGrf(switches))
                throw new Exception(String.Format("Суточное расписание {0}: ошибка в тарифах", parameterID + 1));
        }

        /// <summary>
        /// Day profile p (day number p + 1) into the passive calendar.
        /// </summary>
        public static unsafe void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            List<GRAF> switches = Calendar.TakeSwitches(configRequest, 0);
            // The profile keeps its table position: it replaces entry ParameterID of attribute 9,
            // and its day id is ParameterID + 1, so entry 0 gets day id 1.
            Calendar.WriteEntry(Session, 9, configRequest.ParameterID, m => Calendar.Day(configRequest.ParameterID + 1, switches, m));
        }
    }


    class CGrfItem : ConfigItem
    {
        int tarificationNumb;

        public unsafe CGrfItem(int ID, int tarificationNumb)
        {
            bool bDispose = false;
            try
            {
                this.tarificationNumb = tarificationNumb;
                Init(ID, 883, true);

                ConfigParametr tmpParam;
                ConfigGroup group;
                int jj;
                uint kk, ii; //счётчики
                DateTimeEditor time = new DateTimeEditor("HH:mm");
                int FullTimeHM = AddEditor(time);

                ConfigEditorLookupTable table = new ConfigEditorLookupTable();
                // Tariff values 0 to 4 with captions 700 to 704; 0 is the "no tariff" value that
                // isError and Calendar.Day test.
                for (int i = 0; i < 5; i++)
                    table.AddItem(i + 700, i);
                int mmhhT = AddEditor(table);

                group = new ConfigGroup(883);

                int vvv = 821;
                ii = 16;
                // Sixteen pairs of column captions, from 800 with 821 up to 815 with 836, one pair
                // for each time and tariff value of a parameter.
                do
                {
                    group.AddValue(vvv - 21);
                    group.AddValue(vvv);
                    vvv++;
                    ii--;
                } while (ii > 0);

                kk = 32;
                do
                {
                    // Tarification number 0 makes every profile read-only and read from the active
                    // table; any other number makes them writable and read from the passive table.
                    // The write and check handlers are attached in both cases.
                    if (tarificationNumb == 0)
                        tmpParam = new ConfigParametr(346, Zaltetra.Config.ParameterAccessType.Read, 0);
                    else
                        tmpParam = new ConfigParametr(346, Zaltetra.Config.ParameterAccessType.ReadWrite, 0);

                    if (tarificationNumb == 0)
                        tmpParam.OnRead += CGrfParameter.ReadActivValue;
                    else
                        tmpParam.OnRead += CGrfParameter.ReadPasivValue;
                    tmpParam.OnWrite += CGrfParameter.WriteValue;
                    tmpParam.OnBeforeExecute += CGrfParameter.BeforeWrite;

                    // Sixteen time and tariff editor pairs give the 32 values per parameter that
                    // ShowSwitches and TakeSwitches address as 2i and 2i + 1.
                    jj = 16;
                    do
                    {
                        tmpParam.AddEditor(FullTimeHM);
                        tmpParam.AddEditor(mmhhT);
                        jj--;
                    } while (jj > 0);

                    group.AddParametr(tmpParam);
                    kk--;
                } while (kk > 0);

                AddGroup(group);
                bDispose = true;
            }
            finally
            {
                if (!bDispose)
                    Dispose(true);
            }
        }
    }

    class CSesonsItem : ConfigItem
    {
        int tarificationNumb;


        /// <summary>
        /// The form the meters that are not SPODES call.
        /// </summary>
        public CSesonsItem(int ID, int tarificationNumb) : this(ID, tarificationNumb, false)
        {
        }

        public unsafe CSesonsItem(int ID, int tarificationNumb, [MarshalAs(UnmanagedType.U1)]bool isSpodes)
        {
            bool bDispose = false;
            try
            {
                this.tarificationNumb = tarificationNumb;
                Init(ID, 884, true);

                ConfigParametr tmpParam;
                ConfigGroup group;
                uint iCount, kk, ii;
                int ee, dd;
                DateTimeEditor date = new DateTimeEditor("dd.MM");
                dd = AddEditor(date);

                ConfigEditorLookupTable table = new ConfigEditorLookupTable();
                table.AddItem(700, 0);
                ee = 310;
                ii = 32;
                // Adds values 1 to 32 with captions 310 to 341, one for each day-profile number;
                // value 0 with caption 700 means none.
                do
                {
                    table.AddItem(ee, ee - 309);
                    ee++;
                    ii--;
                } while (ii > 0);

                int kkk = AddEditor(table);

                // The check editor becomes value 0, the in-use flag that CSesParameter tests
                // first.
                CheckEditor check = new CheckEditor();
                int lll = AddEditor(check);


                group = new ConfigGroup(884);
                group.AddValue(6003);

                // Nine columns (one caption before the loop and 600 to 607 in it), matching the
                // nine editors of each season parameter.
                for (int i = 0; i < 8; i++)
                    group.AddValue(i + 600);

                // Twelve seasons, the same number as CSesParameter.count.
                kk = 12;
                do
                {
                    // Same read-only or writable split as in CGrfItem, but here the check and
                    // write handlers are attached only for a non-zero tarification number, and
                    // isSpodes chooses the write handler.
                    if (tarificationNumb == 0)
                        tmpParam = new ConfigParametr(346, Zaltetra.Config.ParameterAccessType.Read, 1);
                    else
                        tmpParam = new ConfigParametr(346, Zaltetra.Config.ParameterAccessType.ReadWrite, 1);

                    if (tarificationNumb == 0)
                    {
                        tmpParam.OnRead += CSesParameter.ReadActivValue;
                    }
                    else
                    {
                        tmpParam.OnRead += CSesParameter.ReadPasivValue;
                        if (isSpodes)
                        {
                            tmpParam.OnBeforeExecute += CSesParameter.BeforeWrite;
                            tmpParam.OnWrite += CSesParameter.WriteValue;
                        }
                        else
                        {
                            tmpParam.OnBeforeExecute += CSesParameter.BeforeWrite;
                            tmpParam.OnWrite += CSesParameter.WriteValue_DLMSv1;
                        }
                    }

                    // Editor order sets value order: 0 is in use, 1 the start date, and 2 to 8 the
                    // seven day profiles, the indexes CSesParameter reads.
                    tmpParam.AddEditor(lll);

                    tmpParam.AddEditor(dd);

                    iCount = 7;
                    do
                    {
                        tmpParam.AddEditor(kkk);
                        iCount--;
                    } while (iCount > 0);

                    group.AddParametr(tmpParam);
                    kk--;
                } while (kk > 0);

                AddGroup(group);
                bDispose = true;
            }
            finally
            {
                if (!bDispose)
                    Dispose(true);
            }
        }
    }
}
