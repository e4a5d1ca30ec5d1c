using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Data;
using CeX07_Obises;

namespace dlms_vers_v3
{
    partial class ReadDataCurrent1_9
    {
        // The meters' forms without visible: the item is shown.
        public DataItem CreateItem(int id, int captID)
        {
            return CreateItem(id, captID, true);
        }

        public DataItem CreateItemSpec(int id, int captID)
        {
            return CreateItemSpec(id, captID, true);
        }

        /// <summary>
        /// The tariff captions of CreateItem in their order (TariffID is the position): the sum
        /// and tariffs 1 to 4, the emergency tariff, phases A, B and C.
        /// </summary>
        internal static readonly int[] SummTariffs = { 1200, 1201, 1202, 1203, 1204, 1220, 1211, 1212, 1213 };

        static readonly CosemConst.CosemObjectM[] AvariaObises = { CeX07.ENERGY_A_PLUS_AVARIA, CeX07.ENERGY_A_MINUS_AVARIA, CeX07.ENERGY_R_PLUS_AVARIA, CeX07.ENERGY_R_MINUS_AVARIA };
        static readonly CosemConst.CosemObjectM[] LepObises = { CeX07.ENERGY_LEP_SUMM, CeX07.ENERGY_LEP_T1, CeX07.ENERGY_LEP_T2, CeX07.ENERGY_LEP_T3, CeX07.ENERGY_LEP_T4 };
        static readonly CosemConst.CosemObjectM[] TransObises = { CeX07.ENERGY_TRANS_SUMM, CeX07.ENERGY_TRANS_T1, CeX07.ENERGY_TRANS_T2, CeX07.ENERGY_TRANS_T3, CeX07.ENERGY_TRANS_T4 };

        /// <summary>
        /// The energy register of channel mcid (A+, A-, R+, R-) for the tariff caption: 1200 to
        /// 1208 the sum and tariffs 1 to 8, 1220 the emergency tariff, 1211 to 1213 phases A to C.
        /// </summary>
        internal static string GetSummObis(int mcid, int tariffCaption)
        {
            int c = mcid + 1;
            if (tariffCaption == 1220)
                return AvariaObises[mcid].Obis.ToString();
            if (tariffCaption >= 1211 && tariffCaption <= 1213)
                return string.Format("1.0.{0}.8.0.255", c + 20 * (tariffCaption - 1210));
            return string.Format("1.0.{0}.8.{1}.255", c, tariffCaption - 1200);
        }

        /// <summary>
        /// Current energies by tariff, in kWh (kvarh); a register the meter lacks stays unread.
        /// </summary>
        internal unsafe void GetCurrSummChanel(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            for (int i = 0; i < datas.Count; i++)
                if (datas[i].TariffID < SummTariffs.Length)
                    ReadEnergy(GetSummObis(datas[i].MCID, SummTariffs[datas[i].TariffID]), Session, datas[i], IsOpenSes);
        }

        /// <summary>
        /// Energies of the line losses (channel 0) and of the transformer losses (channel 1) by
        /// tariff.
        /// </summary>
        unsafe void GetCurrSpecChanel(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                CosemConst.CosemObjectM[] obises = (datas[i].MCID == 0) ? LepObises : TransObises;
                if (datas[i].MCID < 2 && datas[i].TariffID < obises.Length)
                    ReadEnergy(obises[datas[i].TariffID].Obis.ToString(), Session, datas[i], IsOpenSes);
            }
        }

        static unsafe void ReadEnergy(string obis, SESSION Session, CData data, bool* IsOpenSes)
        {
            double value;
            if (SpodesDataQual1_9.ReadRegister(Session, obis, 3, IsOpenSes, out value))
            {
                data.Value = value;
                data.pdata->State = 0;
            }
        }
    }
}
