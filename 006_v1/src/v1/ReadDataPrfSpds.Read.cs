using System;
using System.Collections.Generic;
using System.Globalization;
using Zaltetra;
using Zaltetra.Data;
using ce308;

namespace v1
{
    /// <summary>
    /// The profiles: channel 0 is the averaging interval (TAVER of PROFI), channels 1 to 5 the
    /// profiles 0 to 4, a day of profile n read as "PRF0n(DDMMYY)" (the 25-hour form
    /// "PRF0n(DDMMYY,25)" for the day the clock goes back): one answer per interval of TAVER
    /// minutes from midnight, "value" or "value,status" (status: the DLMS access result, see
    /// GetDLMSState). A value stands at its interval's end.
    /// </summary>
    partial class ReadDataPrfSpds
    {
        /// <summary>
        /// A profile channel's quantity is its byte of the profile configuration.
        /// </summary>
        private unsafe void GetProfMCInfo(object sender, SESSION Session, bool* IsOpenSes, MC_INFO* pDesc)
        {
            ReadTaver(Session, IsOpenSes, false, spodes);
            if (pDesc->MCID > 0)
            {
                pDesc->PQType = profConfigfVal[pDesc->MCID];
            }
        }

        private unsafe void GetProfData(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            ReadProfile(Session, datas, pProcessCallBack, IsOpenSes, "");
        }

        private unsafe void GetProf25Data(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            ReadProfile(Session, datas, pProcessCallBack, IsOpenSes, ",25");
        }

        private unsafe void ReadProfile(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes, string form)
        {
            ReadTaver(Session, IsOpenSes, false, spodes);
            if (*IsOpenSes == false)
            {
                Prot.dll.OpenSesWhithIdentif(Session, true);
                *IsOpenSes = true;
            }
            DateTime DTcurr = DateTime.Now;
            Dictionary<string, List<string>> days = new Dictionary<string, List<string>>();
            foreach (CData data in datas)
            {
                if (data.MCID == 0)
                {
                    SetValue(data, new PrfValue(taver, 0), DTcurr, pProcessCallBack);
                    continue;
                }
                DateTime start = data.DT.AddMinutes(-taver);
                string request = string.Format("PRF{0:D2}({1:D2}{2:D2}{3:D2}{4})", data.MCID - 1, start.Day, start.Month, start.Year - 2000, form);
                if (!days.ContainsKey(request))
                {
                    Prot.dll.ReadAllWithError(request);
                    days[request] = new List<string>(Prot.dll.valuesArr);
                }
                int slot = (int)((start - start.Date).TotalMinutes / taver);
                if (slot < days[request].Count && !days[request][slot].Contains("ERR"))
                {
                    string[] fields = days[request][slot].Split(',');
                    int stat = fields.Length > 1 ? int.Parse(fields[1]) : 0;
                    SetValue(data, new PrfValue(double.Parse(fields[0], CultureInfo.InvariantCulture), stat == 0 ? 0 : (int)GetDLMSState(stat)), DTcurr, pProcessCallBack);
                }
                else
                {
                    ReadDataPrf.SetPrfStateNotData(data);
                }
            }
        }
    }
}
