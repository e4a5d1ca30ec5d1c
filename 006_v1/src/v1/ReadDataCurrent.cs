using System;
using System.Collections.Generic;
using System.Globalization;
using Zaltetra;
using Zaltetra.Data;
using static ce308.Prot;

namespace v1
{
    /// <summary>
    /// The current energies: channels A+, A-, R+, R- (PE, PI, QE, QI), each read as "ECRxx()"
    /// answering the sum and tariffs 1 to 8 in turn, in kWh.
    /// </summary>
    internal class ReadDataCurrent
    {
        internal static readonly string[] Channels = new string[] { "PE", "PI", "QE", "QI" };

        public ReadDataCurrent()
        {
        }

        public unsafe DataItem CreateItemCuba(int id, int captID)
        {
            DataItem item = new DataItem(id, captID, true);
            item.InitDataItem(true, false, 4, 6, 1);
            AddEnergies(item);
            item.OnGetData += new GetDataItemEventHandler(GetCurrentData);
            return item;
        }

        /// <summary>
        /// The sum and tariffs 1 to 8 (captions 1200 to 1208), the four energy channels.
        /// </summary>
        internal static void AddEnergies(DataItem item)
        {
            for (int index = 0; index < 9; index++)
            {
                item.AddTarif(index + 1200);
            }
            for (int i = 0; i < 4; i++)
            {
                item.AddMC(new DataMC(1100 + i, 3, i + 1, 10, false));
            }
        }

        private unsafe void GetCurrentData(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            OpenSession(Session, IsOpenSes);
            for (int mcid = 0; mcid < 4; mcid++)
            {
                List<CData> channel = datas.FindAll(d => d.MCID == mcid);
                if (channel.Count > 0)
                {
                    dll.ReadAllWithError(string.Format("ECR{0}()", Channels[mcid]));
                    SetValues(channel, dll.valuesArr, 0);
                }
            }
        }

        internal static unsafe void OpenSession(SESSION Session, bool* IsOpenSes)
        {
            if (!*IsOpenSes)
            {
                dll.OpenSesWhithIdentif(Session, true);
                *IsOpenSes = true;
            }
        }

        /// <summary>
        /// Gives each value its tariff's answer, from first on: the value and state 0 where the
        /// meter answered a number, the state left as it was otherwise.
        /// </summary>
        internal static unsafe void SetValues(List<CData> datas, List<string> values, int first)
        {
            foreach (CData data in datas)
            {
                double value;
                int index = first + data.TariffID;
                if (index < values.Count && double.TryParse(values[index], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                {
                    ((DATA*)data.pdata)->Value = value;
                    ((DATA*)data.pdata)->State = 0;
                }
            }
        }
    }
}
