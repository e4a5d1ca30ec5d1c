using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.State;
using static ce308.Prot;

namespace v1
{
    /// <summary>
    /// The current state page: the season and day schedule in force at the meter's date and time
    /// (SEASN: seasons "dd.mm.sunday,monday,...,saturday"; GRFnn: the switch points "hh:mm,tariff"
    /// of day schedule nn), the energy A+ in total and by tariff (ECRPE), the tariff in force and
    /// the next switch. Values: 0 season, 1 day schedule, 2 date and time, 3..7 energies, 8 tariff,
    /// 9 the day's switch points, 10 next switch time, 11 next tariff.
    /// </summary>
    partial class CurrentStateItemSpds
    {
        private static unsafe void GetStateEventExecuteSpds(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes)
        {
            if (!*IsOpenSes)
            {
                ModuleSession.Open(Session);
                *IsOpenSes = true;
            }
            string[] text = new string[12];
            DateTime now = TimeDLMSv1.ReadMeterTime();
            dll.Read("ECRPE()");
            for (int i = 0; i < 5 && i < dll.valuesArr.Count; i++)
                text[3 + i] = dll.valuesArr[i];

            dll.Read("SEASN()");
            List<dlms_vers_v1.SesonValue> sesons = ConvertReadStringToSesons(new List<string>(dll.valuesArr));
            if (sesons.Count > 0)
            {
                sesons.Sort((x, y) => DTForSort(x.mm, x.dd).CompareTo(DTForSort(y.mm, y.dd)));
                // The season begun last by today; before the first start of the year the last
                // season of the year before goes on.
                dlms_vers_v1.SesonValue seson = sesons[sesons.Count - 1];
                foreach (dlms_vers_v1.SesonValue s in sesons)
                {
                    if (DTForSort(s.mm, s.dd) <= DTForSort(now.Month, now.Day))
                        seson = s;
                }
                // gr[0]..gr[5] are Monday..Saturday, gr[6] Sunday.
                int grf = seson.gr[now.DayOfWeek == DayOfWeek.Sunday ? 6 : (int)now.DayOfWeek - 1];
                text[0] = string.Format("{0:D2}.{1:D2}", seson.dd, seson.mm);
                text[1] = grf.ToString();

                dll.Read(string.Format("GRF{0:D2}()", grf));
                List<dlms_vers_v1.GRAF> graf = new List<dlms_vers_v1.GRAF>();
                foreach (string v in dll.valuesArr)
                {
                    dlms_vers_v1.GRAF g = new dlms_vers_v1.GRAF(v);
                    if (!g.isnull())
                        graf.Add(g);
                }
                if (graf.Count > 0)
                {
                    graf.Sort(CompareGRAFByTime);
                    // The tariff of the last switch point passed; before the first one the last
                    // tariff of the day before goes on. The next switch is the first point after
                    // now, else the first point of the next day.
                    dlms_vers_v1.GRAF current = graf[graf.Count - 1], next = graf[0];
                    List<string> points = new List<string>();
                    foreach (dlms_vers_v1.GRAF g in graf)
                    {
                        points.Add(string.Format("{0:D2}:{1:D2} - {2}", g.hh, g.mm, g.tt));
                    }
                    for (int i = graf.Count - 1; i >= 0; i--)
                    {
                        if (graf[i].hh * 60 + graf[i].mm > now.Hour * 60 + now.Minute)
                            next = graf[i];
                    }
                    foreach (dlms_vers_v1.GRAF g in graf)
                    {
                        if (g.hh * 60 + g.mm <= now.Hour * 60 + now.Minute)
                            current = g;
                    }
                    text[8] = current.tt.ToString();
                    text[9] = string.Join("; ", points.ToArray());
                    text[10] = string.Format("{0:D2}:{1:D2}", next.hh, next.mm);
                    text[11] = next.tt.ToString();
                }
            }

            foreach (IntPtr p in values)
            {
                VALUE* value = StateSection.GetValue(p);
                if (value->ValueID == 2)
                    ParamValue.SetDate(value, now);
                else if (text[value->ValueID] != null)
                    ParamValue.SetText(value, text[value->ValueID]);
            }
        }

        /// <summary>
        /// The same page for the meters the module reaches by the same names.
        /// </summary>
        private static unsafe void GetStateEventExecuteDlms(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes)
        {
            GetStateEventExecuteSpds(sender, Session, values, pProcessCallBack, IsOpenSes);
        }
    }
}
