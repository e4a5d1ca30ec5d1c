/*
 * Describes one data page to the host and dispatches reads for it. InitDataItem sets the value and
 * period layout and creates the tariff and MC lists, so it must run before the descriptors,
 * AddTarif or AddMC are used. GetDataInfo fills the host's entry for this item, either from the
 * stored layout or through OnGetDataInfo. GetData and GetData40 either split the batch by MCID and
 * pass each part to its DataMC, or hand the whole batch to one handler. AddMC numbers each DataMC
 * by its position, which GetMCInfo and the MCID filters rely on.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Zaltetra.Data
{
    public class DataItem: TreeItem
    {

        public event GetDataItemEventHandler OnGetData;
        public event GetDataInfoEventHandler OnGetDataInfo;
        public event GetDataItem40EventHandler OnGetData40;
        public event GetDataLastIndexEventHandler OnGetDataLastIndex;

        public List<DataMC> MCList;
        private List<int> TarifsList;

        private byte EditType;
        private byte ValueType;
        private byte PeriodType;
        private UInt16 PeriodCount;
        private bool isFixedPeriod;
        /// <summary>
        /// When true, GetData and GetData40 split the batch per DataMC instead of raising OnGetData
        /// or OnGetData40.
        /// </summary>
        private bool readByMC;

        public DataItem(int id, int captionID, bool visible)
        {
            Init(id, captionID, visible, ItemType.PAGE, SectionType.DATA);
        }

        /// <summary>
        /// Sets nothing, so InitDataItem must still run before the lists are used.
        /// </summary>
        public DataItem()
        {
        }



        public void InitDataItem(bool isFixedPeriod, bool readByMC, sbyte ValueType, byte PeriodType, UInt16 PeriodCount)
        {
            this.ValueType = (byte)ValueType;
            this.PeriodType = PeriodType;
            this.PeriodCount = PeriodCount;
            this.isFixedPeriod = isFixedPeriod;
            this.readByMC = readByMC;

            TarifsList = new List<int>();
            MCList = new List<DataMC>();
        }

        /// <summary>
        /// The form for values of the present moment (period type 6, one period).
        /// </summary>
        public void InitDataItem(bool isFixedPeriod, bool readByMC, sbyte ValueType)
        {
            InitDataItem(isFixedPeriod, readByMC, ValueType, 6, 1);
        }

        public unsafe void GetDataDesc(DATA_DESC* pDesc)
        {
            pDesc->MCCount = MCList.Count;
            pDesc->TarifCount = TarifsList.Count;
            pDesc->PeriodType = PeriodType;
            pDesc->IsFixedPeriod = (isFixedPeriod?(sbyte)0:(sbyte)1);
            pDesc->ValueType = ValueType;
            pDesc->PeriodCount = PeriodCount;

        }
        public unsafe void GetMCDesc(int Index, MC_DESC* pDesc)
        {
            pDesc->CaptionID = MCList[Index].GetCaptionID();
            pDesc->MCID = MCList[Index].MCID;
        }
        /// <summary>
        /// The tariff ID is its position in TarifsList, in the order AddTarif was called.
        /// </summary>
        public unsafe void GetTariffDesc(int Index, TARIFF_DESC* pDesc)
        {
            pDesc->TariffID = Index;
            pDesc->CaptionID = TarifsList[Index];
        }

        public unsafe void GetDataInfo(SESSION Session, DATA_INFO* pDataInfo, uint Count, bool* IsOpenSes)
        {
            uint I = 0;
            if (0 < Count)
            {
                do
                {
                    DATA_INFO* pDataInfoCurr = (DATA_INFO*)(pDataInfo + I);

                    if (pDataInfoCurr->DataID == itemID)
                    {
                        break;
                    }
                    else
                    {
                        I++;
                    }
                } while (I < Count);
            }
            if (I < Count)
            {
                DATA_INFO* pDataInfoCurr = (DATA_INFO*)(pDataInfo + I);
                // A fixed-period item answers from the values given to InitDataItem. Otherwise
                // OnGetDataInfo fills the entry, and nothing is written when no handler is set.
                if (isFixedPeriod)
                {
                    pDataInfoCurr->ValueType = this.ValueType;
                    pDataInfoCurr->PeriodType = this.PeriodType;
                    pDataInfoCurr->PeriodCount = this.PeriodCount;
                }
                else
                {
                    if (OnGetDataInfo != null)
                    {
                         OnGetDataInfo(Session, (DATA_INFO*)(pDataInfo + I), IsOpenSes );
                    }
                }
           }
        }

        public unsafe void GetMCInfo(SESSION Session, List<IntPtr> mcInfos, void* pProcessCallBack, bool* isOpenSes)
        {
            ModuleSession.SetCloseByError();
            int i = 0;
            if (0 < mcInfos.Count)
                { do
                    {
                        // Each entry's MCID indexes MCList directly, so it must be a position
                        // assigned by AddMC; a larger one throws ArgumentOutOfRangeException.
                        MC_INFO* pMCInfoCur = (MC_INFO*)mcInfos[i].ToPointer();
                        MCList[pMCInfoCur->MCID].GetMCInfo(Session, isOpenSes, pMCInfoCur);
                        i++;
                    } while (i < mcInfos.Count);
                }
        }

        public uint GetDataLastIndex()
        {
            if (OnGetDataLastIndex != null)
            {
                return OnGetDataLastIndex();
            }
            return 0;
        }

        /// <summary>
        /// FindAll calls FindMCID and FindMCID40 with only the entity, so they read the wanted MCID
        /// from here. GetData and GetData40 set it before each FindAll.
        /// </summary>
        static int mcIsCurr = 0;
        [return: MarshalAs(UnmanagedType.U1)]
        private static bool FindMCID(CData entity)
        {
            return entity.MCID == mcIsCurr;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        private static bool FindMCID40(CData40 entity)
        {
            return entity.MCID == mcIsCurr;
        }

        public unsafe void GetData(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            ModuleSession.SetCloseByError();
            // Example: entries with MCID 0, 2, 2 and three MCs give MC 0 one entry and MC 2 two,
            // while MC 1 gets no call. An entry whose MCID is at or past MCList.Count reaches no
            // MC.
            if (readByMC)
            {
                int I = 0;
                if (0 < MCList.Count)
                {
                    do
                    {
                        mcIsCurr = I;
                        List<CData> datas2 = datas.FindAll(FindMCID);

                        if (datas2.Count > 0)
                        {
                            MCList[I].GetData(Session, datas2, pProcessCallBack, IsOpenSes);
                        }

                        I++;
                    } while (I < MCList.Count);
                }
            }
            else
            {
                // Without a handler, the batch is left as it came.
                if (OnGetData != null)
                {
                    OnGetData(Session, datas, pProcessCallBack, IsOpenSes);
                }
            }
        }
        /// <summary>
        /// Same split as GetData over CData40 entries, ending in each DataMC's GetData40 or in
        /// OnGetData40.
        /// </summary>
        public unsafe void GetData40(SESSION Session, List<CData40> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            ModuleSession.SetCloseByError();
            if (readByMC)
            {
                int I = 0;
                if (0 < MCList.Count)
                {
                    do
                    {
                        mcIsCurr = I;

                        List<CData40> datas2 = datas.FindAll(FindMCID40);
                        if (datas2.Count > 0)
                        {
                            MCList[I].GetData40(Session, datas2, pProcessCallBack, IsOpenSes);
                        }

                        I++;
                    } while (I < MCList.Count);
                }
            }
            else
            {
                if (OnGetData40 != null)
                {
                    OnGetData40(Session, datas, pProcessCallBack, IsOpenSes);
                }
            }
        }

        public void AddTarif(int TarifCaptionID)
        {
            TarifsList.Add(TarifCaptionID);
        }
        /// <summary>
        /// Sets MCID to the list position before adding, so MCID matches the index used by
        /// GetMCDesc, GetMCInfo and the MCID filters.
        /// </summary>
        public void AddMC(DataMC mc)
        {
            mc.MCID = MCList.Count;
            MCList.Add(mc);
        }

    }
}
