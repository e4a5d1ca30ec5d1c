/*
 * Sets up the two channel-profile data items and supplies the data-info callback that reads the
 * averaging period and channel settings from the meter. Both item builders add the same six
 * channels and the same info handlers, and differ only in the data handler. ReadTaver stores its
 * result in static fields and reads only while DataSection.readMC is not true. Every instance and
 * both items therefore share one reading. SetValue turns a profile value's quality bits and
 * timestamp into the stored value and state flags, and GetDLMSState maps a result code to a
 * quality bit.
 */
using System;
using System.Runtime.InteropServices;
using Zaltetra;
using Zaltetra.Data;
using ce308;

namespace v1
{
    partial class ReadDataPrfSpds
    {
        /// <summary>
        /// Set by whichever Create call ran last, then passed to ReadTaver to choose PROFI() or
        /// PROFI(1).
        /// </summary>
        bool spodes;
        public ReadDataPrfSpds()
        {
            spodes = false;
        }

        public unsafe DataItem CreateItem(int id, int captID, [MarshalAs(UnmanagedType.U1)] bool spodes)
        {
            this.spodes = spodes;
            DataItem item = new DataItem(id, captID, true);
            item.InitDataItem(false, false, 1, 1, 30);
            item.AddTarif(6002);
            // Channels are added in this order: 7916 first, then 7911 to 7915.
            item.AddMC(new DataMC(7916/*ID_PRF_SPODES_TAVER_ParmID*/, 3, 1, 10, true));
            item.AddMC(new DataMC(7911/*ID_PRF_SPODES_0_ParmID*/, 3, 1, 10, true));
            item.AddMC(new DataMC(7912/*ID_PRF_SPODES_1_ParmID*/, 3, 1, 10, true));
            item.AddMC(new DataMC(7913/*ID_PRF_SPODES_2_ParmID*/, 3, 1, 10, true));
            item.AddMC(new DataMC(7914/*ID_PRF_SPODES_3_ParmID*/, 3, 1, 10, true));
            item.AddMC(new DataMC(7915/*ID_PRF_SPODES_4_ParmID*/, 3, 1, 10, true));

            for (int i = 0; i < 6; i++)
            {
                // The loop expects MCList to hold at least six entries; the same GetProfMCInfo
                // handler serves each of them.
                item.MCList[i].OnGetMCInfo += new GetMCInfoEventHandler(GetProfMCInfo);
            }

            item.OnGetData += GetProfData;
            item.OnGetDataInfo += GetProfDataInfo;
            return item;
        }

        public unsafe DataItem CreateItemProfil25(int id, int captID, [MarshalAs(UnmanagedType.U1)] bool spodes)
        {
            this.spodes = spodes;
            DataItem item = new DataItem(id, captID, true);
            item.InitDataItem(false, false, 1, 1, 30);
            item.AddTarif(6002);
            item.AddMC(new DataMC(7916/*ID_PRF_SPODES_TAVER_ParmID*/, 3, 1, 10, true));
            item.AddMC(new DataMC(7911/*ID_PRF_SPODES_0_ParmID*/, 3, 1, 10, true));
            item.AddMC(new DataMC(7912/*ID_PRF_SPODES_1_ParmID*/, 3, 1, 10, true));
            item.AddMC(new DataMC(7913/*ID_PRF_SPODES_2_ParmID*/, 3, 1, 10, true));
            item.AddMC(new DataMC(7914/*ID_PRF_SPODES_3_ParmID*/, 3, 1, 10, true));
            item.AddMC(new DataMC(7915/*ID_PRF_SPODES_4_ParmID*/, 3, 1, 10, true));

            for (int i = 0; i < 6; i++)
            {
                item.MCList[i].OnGetMCInfo += new GetMCInfoEventHandler(GetProfMCInfo);
            }

            // GetProf25Data is the only handler that differs from CreateItem.
            item.OnGetData += GetProf25Data;
            item.OnGetDataInfo += GetProfDataInfo;
            return item;
        }

        #region Read
        static int taver = 0;
        /// <summary>
        /// Eight slots, of which ReadTaver fills only 0 to 5; the values persist across calls and
        /// instances.
        /// </summary>
        static byte[] profConfigfVal = new byte[8] { 0, 0, 0, 0, 0, 0, 0, 0 };
        static string[] profObis = new string[8] { "", "", "", "", "", "", "", "" }; //Зачатки профилографа

        private unsafe void ReadTaver(SESSION Session, bool* IsOpenSes, [MarshalAs(UnmanagedType.U1)] bool needClose, [MarshalAs(UnmanagedType.U1)] bool spodes)
        {
            // Once readMC is true, later callers reuse taver and profConfigfVal without opening a
            // session.
            if (DataSection.readMC != true)
            {
                if (*IsOpenSes == false)
                {
                    Prot.dll.OpenSesWhithIdentif(Session, true/*WithOutPass*/);
                    *IsOpenSes = true;
                }
                if (spodes)
                    Prot.dll.Read("PROFI()");
                else
                    Prot.dll.Read("PROFI(1)");

                // The first answer value is split on any of four separators. Field 0 is TAVER and
                // fields 1 to 6 are channel settings, all parsed as hex without a prefix; fewer
                // than seven fields throws.
                string[] taverArr = Prot.dll.valuesArr[0].Split(':', '-', '.', ',');

                //читаем TAVER
                taver = Int32.Parse(taverArr[0], System.Globalization.NumberStyles.AllowHexSpecifier);

                for (int i = 0; i < 6; i++)
                {
                    int dataPrfConfig = Int32.Parse(taverArr[i + 1], System.Globalization.NumberStyles.AllowHexSpecifier);
                    // The cast keeps only the low byte, so "1FF" is stored as 255.
                    profConfigfVal[i] = (byte)dataPrfConfig;
                }

                // The session is closed only when the caller asks and it is open; *IsOpenSes
                // reports which state the caller gets back.
                if (*IsOpenSes == true && needClose)
                {
                    Prot.dll.CloseSes();
                    *IsOpenSes = false;
                }
                DataSection.readMC = true;
            }
        }
        #endregion Read

        private unsafe void GetProfDataInfo(SESSION Session, DATA_INFO* pDataInfo, bool* IsOpenSes)
        {
            ReadTaver(Session, IsOpenSes, true/*закрывать сессию*/, spodes);
            pDataInfo->StAddrMask = 1;
            // FStartDate is filled with the averaging period from ReadTaver.
            pDataInfo->FStartDate = (short)taver;
            pDataInfo->Cnt = 5;//по умолчанию больше 5-и не бывает
        }

        private static unsafe void SetValue(CData data, PrfValue val, DateTime DTcurr, void* pProcessCallBack)
        {
            //устанавливаем данные
            ((DATA*)data.pdata)->Value += val.Value;

            //устанавливаем значение состояния
            if (!ReadDataPrf.IsStateBitSet((uint)val.State, (uint)PRF_QUALITY.ERR_DL) && !ReadDataPrf.IsStateBitSet((uint)val.State, (uint)PRF_QUALITY.ERR_l_))
            {
                // Good data needs both ERR_DL and ERR_l_ clear; each of those bits then sets its
                // own state, so both set gives both.
                ReadDataPrf.SetPrfStateOkData(data);
            }

            if (ReadDataPrf.IsStateBitSet((uint)val.State, (uint)PRF_QUALITY.ERR_DL))
            {
                ReadDataPrf.SetPrfStateNotData(data);
            }

            if (ReadDataPrf.IsStateBitSet((uint)val.State, (uint)PRF_QUALITY.ERR_l_))
            {
                ReadDataPrf.SetPrfStateNotFullData(data);
            }

            // DATA_CORRECT also raises DIAP_CORRECT_Count on val.State, so the check two steps
            // below adds eNonCorrectTimeDiapDamage.
            if (ReadDataPrf.IsStateBitSet((uint)val.State, (uint)PRF_QUALITY.DATA_CORRECT))
            {
                val.State |= (int)PRF_QUALITY.DIAP_CORRECT_Count;
            }
            if (ReadDataPrf.IsStateBitSet((uint)val.State, (uint)PRF_QUALITY.DIAP_CORR))
            {
                ((DATA*)data.pdata)->State |= (int)StateMask.eFullDataLack;
            }
            if (ReadDataPrf.IsStateBitSet((uint)val.State, (uint)PRF_QUALITY.DIAP_CORRECT_Count))
            {
                ((DATA*)data.pdata)->State |= (int)StateMask.eNonCorrectTimeDiapDamage;
            }
            if (ReadDataPrf.IsStateBitSet((uint)val.State, (uint)PRF_QUALITY.DATE_CORRECT))
            {
                ((DATA*)data.pdata)->State |= (int)StateMask.eTimeDamage;
            }
            if (ReadDataPrf.IsStateBitSet((uint)val.State, (uint)PRF_QUALITY.CORR_CURR_DATE))
            {
                ((DATA*)data.pdata)->State |= (int)StateMask.eCorrectCurTimeDamage;
            }

            DateTime DTprf = data.DT, DTcurrDay = new DateTime(DTcurr.Year, DTcurr.Month, DTcurr.Day, 0, 0, 0);
            DTprf = new DateTime(DTprf.Year, DTprf.Month, DTprf.Day, 0, 0, 0);//обнуляем секунды и время для времени профиля
            // With DTcurr at 10:15: a slot two days ahead takes the first branch and gains
            // eTimeDamage and eFullDataLack. A slot at 10:30 today, or at exactly next midnight,
            // takes the else branch. There the state is overwritten with eNonRelevance plus
            // eTimeDamage, which drops every earlier bit.
            if (DTprf != DTcurrDay && DTcurrDay.AddDays(1) != data.DT)
            {
                if (data.DT >= DTcurr)
                {
                    ((DATA*)data.pdata)->State |= (int)StateMask.eTimeDamage;
                    ((DATA*)data.pdata)->State |= (int)StateMask.eFullDataLack;
                }
            }
            else if (data.DT > DTcurr)
            {
                ((DATA*)data.pdata)->State = (int)StateMask.eNonRelevance;
                ((DATA*)data.pdata)->State |= (int)StateMask.eTimeDamage;
            }
        }

        private static uint GetDLMSState(int stat)
        {
            // Codes are 1-based: 1 gives ERR_DLlim, 4 gives ERR_ne, and 0, 5 or any other value
            // gives ERR_DL.
            switch (stat - 1)
            {
                case 0/*DLMS_DATA_ACCESS_RESULT.DATA_ACCESS_RESULT_USER_LIMIT*/:
                    return (uint)PRF_QUALITY.ERR_DLlim;
                case 1/*DLMS_DATA_ACCESS_RESULT.DATA_ACCESS_RESULT_TEMPORARY_FAILURE*/:
                    return (uint)PRF_QUALITY.ERR_l_;
                case 2/*DLMS_DATA_ACCESS_RESULT.eDATA_ACCESS_RESULT_READ_WRITE_DENIED*/:
                    return (uint)PRF_QUALITY.ERR_otA;
                case 3/*DLMS_DATA_ACCESS_RESULT.eDATA_ACCESS_RESULT_OBJECT_UNAVAILABLE*/:
                    return (uint)PRF_QUALITY.ERR_ne;
                default:
                    return (uint)PRF_QUALITY.ERR_DL;
            }
        }
    }
}
